/*
 * Builds the ALVOVIA model window. Its constructor registers a caption key and a factory for each
 * function form, and every factory passes this window as the form's first argument.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX.ALVOVIA
{
	/// <summary>
	/// The model window of ALVOVIA: one menu item for each function form of the folder.
	/// </summary>
	public class Main_ALVOVIA : ModelWindow
	{
		public Main_ALVOVIA()
		{
			AddItem("APNParameters", (r, w) => new APNParameters(this, r, w));
			AddItem("EtherGateParameter", (r, w) => new EtherGateParameter(this, r, w));
			// FirmwareUpgrade gets only the factory's second argument. NumberOfSagSwell and the
			// five Read...Profile forms get only the first, and all the others get both.
			AddItem("FirmwareUpgrade", (r, w) => new FirmwareUpgrade(this, w));
			AddItem("IEC_HDLC_Setup", (r, w) => new IEC_HDLC_Setup(this, r, w));
			AddItem("NumberOfSagSwell", (r, w) => new NumberOfSagSwell(this, r));
			// The key ModuleInformation opens OtherCommParameters, so a menu key and its form
			// class need not share a name.
			AddItem("ModuleInformation", (r, w) => new OtherCommParameters(this, r, w));
			AddItem("4GParamters", (r, w) => new Parameters_4G(this, r, w));
			AddItem("PeriodOfDemand", (r, w) => new PeriodOfDemand(this, r, w));
			AddItem("PowerQualityEvent", (r, w) => new PowerQualityEvent(this, r, w));
			AddItem("RFParameters", (r, w) => new RFParameters(this, r, w));
			AddItem("RTC", (r, w) => new RTC(this, r, w));
			AddItem("ReadCurrentProfile", (r, w) => new ReadCurrentProfile(this, r));
			AddItem("ReadDailyBillingProfile", (r, w) => new ReadDailyBillingProfile(this, r));
			AddItem("ReadMonthlyBillingProfile", (r, w) => new ReadMonthlyBillingProfile(this, r));
			AddItem("ReadPowerQualityProfile", (r, w) => new ReadPowerQualityProfile(this, r));
			AddItem("ReadYearlyBillingProfile", (r, w) => new ReadYearlyBillingProfile(this, r));
		}
	}
}
