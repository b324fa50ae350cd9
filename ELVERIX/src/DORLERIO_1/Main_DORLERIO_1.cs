using System;
using System.Windows.Forms;

namespace ELVERIX.DORLERIO_1
{
	/// <summary>
	/// The model window of DORLERIO_1: one menu item for each function form of the folder.
	/// </summary>
	public class Main_DORLERIO_1 : ModelWindow
	{
		public Main_DORLERIO_1()
		{
			AddItem("DeviceInfo", (r, w) => new DeviceInfo(this, r, w));
			AddItem("Limiter", (r, w) => new Limiter(this, r, w));
			AddItem("ReadPowerQualityProfile", (r, w) => new ReadPowerQualityProfile(this, r));
			AddItem("ReadYearlyBillingProfile", (r, w) => new ReadYearlyBillingProfile(this, r));
			AddItem("ThresholdValueSetting", (r, w) => new ThresholdValueSetting(this, r, w));
		}
	}
}
