using System;
using System.Windows.Forms;

namespace ELVERIX.FENBERIA
{
	/// <summary>
	/// The model window of FENBERIA: one menu item for each function form of the folder.
	/// </summary>
	public class Main_FENBERIA : ModelWindow
	{
		public Main_FENBERIA()
		{
			AddItem("RFParameters", (r, w) => new RFParameters(this, r, w));
			AddItem("RTC", (r, w) => new RTC(this, r, w));
			AddItem("ReadDailyBillingProfile", (r, w) => new ReadDailyBillingProfile(this, r));
			AddItem("ReadPowerQualityProfile", (r, w) => new ReadPowerQualityProfile(this, r));
			AddItem("Transformer", (r, w) => new TransformerAndTemperature(this, r, w));
		}
	}
}
