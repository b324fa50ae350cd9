using System;
using System.Windows.Forms;

namespace ELVERIX.PRISAFEN
{
	/// <summary>
	/// The model window of PRISAFEN: one menu item for each function form of the folder.
	/// </summary>
	public class Main_PRISAFEN : ModelWindow
	{
		public Main_PRISAFEN()
		{
			AddItem("DeviceInfo", (r, w) => new DeviceInfo(this, r, w));
			AddItem("DownLoadFileToMeter", (r, w) => new DownLoadFileToMeter(this, w));
			AddItem("PowerQualityEvent", (r, w) => new PowerQualityEvent(this, r, w));
			AddItem("ReadMonthlyBillingProfile", (r, w) => new ReadMonthlyBillingProfile(this, r));
		}
	}
}
