/*
 * Builds the MIMERO menu in call order. Each key is both the menu item's Name and the ItemName
 * that ModelWindow looks up in table Rights, so renaming a key detaches the Rights rows stored for
 * it. The three Read…Profile factories use only the read flag, so the write right has no effect on
 * those forms.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX.MIMERO
{
	/// <summary>
	/// The model window of MIMERO: one menu item for each function form of the folder.
	/// </summary>
	public class Main_MIMERO : ModelWindow
	{
		public Main_MIMERO()
		{
			AddItem("CommunicationEvent", (r, w) => new CommunicationEvent(this, r, w));
			AddItem("IEC_HDLC_Setup", (r, w) => new IEC_HDLC_Setup(this, r, w));
			AddItem("ProgrammingEvent", (r, w) => new ProgrammingEvent(this, r, w));
			AddItem("RFParameters", (r, w) => new RFParameters(this, r, w));
			AddItem("RTC", (r, w) => new RTC(this, r, w));
			AddItem("ReadMonthlyBillingProfile", (r, w) => new ReadMonthlyBillingProfile(this, r));
			AddItem("ReadPowerQualityProfile", (r, w) => new ReadPowerQualityProfile(this, r));
			AddItem("ReadYearlyBillingProfile", (r, w) => new ReadYearlyBillingProfile(this, r));
			AddItem("SelfDiagnosticEvent", (r, w) => new SelfDiagnosticEvent(this, r, w));
			AddItem("SwitchEvent", (r, w) => new SwitchEvent(this, r, w));
			AddItem("TangentExcessEvent", (r, w) => new TangentExcessEvent(this, r, w));
			AddItem("ThresholdValueSetting", (r, w) => new ThresholdValueSetting(this, r, w));
		}
	}
}
