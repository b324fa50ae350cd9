/*
 * Builds the CALLEVIA_4_RP model window by registering a caption key and a factory for each of its
 * ten function forms, each getting this window first.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX.CALLEVIA_4_RP
{
	/// <summary>
	/// The model window of CALLEVIA_4_RP: one menu item for each function form of the folder.
	/// </summary>
	public class Main_CALLEVIA_4_RP : ModelWindow
	{
		public Main_CALLEVIA_4_RP()
		{
			AddItem("DeviceInfo", (r, w) => new DeviceInfo(this, r, w));
			// The key ModuleInformation builds OtherCommParameters.
			AddItem("ModuleInformation", (r, w) => new OtherCommParameters(this, r, w));
			AddItem("PeriodOfDemand", (r, w) => new PeriodOfDemand(this, r, w));
			AddItem("PowerQualityEvent", (r, w) => new PowerQualityEvent(this, r, w));
			AddItem("RFParameters", (r, w) => new RFParameters(this, r, w));
			AddItem("RTC", (r, w) => new RTC(this, r, w));
			// The two billing profile readers take only the factory's first argument.
			AddItem("ReadDailyBillingProfile", (r, w) => new ReadDailyBillingProfile(this, r));
			AddItem("ReadMonthlyBillingProfile", (r, w) => new ReadMonthlyBillingProfile(this, r));
			AddItem("ThresholdValueSetting", (r, w) => new ThresholdValueSetting(this, r, w));
			// The key Transformer opens TransformerAndTemperature.
			AddItem("Transformer", (r, w) => new TransformerAndTemperature(this, r, w));
		}
	}
}
