/*
 * Fills the ZenleTo menu with sixteen items in call order. Each key doubles as the menu item Name
 * and the ItemName checked in table Rights. FirmwareUpgrade receives only the write flag, and the
 * five Read… factories only the read flag.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX.ZenleTo
{
	/// <summary>
	/// The model window of ZenleTo: one menu item for each function form of the folder.
	/// </summary>
	public class Main_ZenleTo : ModelWindow
	{
		public Main_ZenleTo()
		{
			AddItem("AccessControlEvent", (r, w) => new AccessControlEvent(this, r, w));
			AddItem("CommunicationEvent", (r, w) => new CommunicationEvent(this, r, w));
			AddItem("FirmwareUpgrade", (r, w) => new FirmwareUpgrade(this, w));
			AddItem("Limiter", (r, w) => new Limiter(this, r, w));
			AddItem("RFParameters", (r, w) => new RFParameters(this, r, w));
			AddItem("ReadMaximumDemand_LastMonth", (r, w) => new ReadMaximumDemand_LastMonth(this, r));
			AddItem("ReadMeasurementEnergy_LastMonth", (r, w) => new ReadMeasurementEnergy_LastMonth(this, r));
			AddItem("ReadMonthlyBillingProfile", (r, w) => new ReadMonthlyBillingProfile(this, r));
			AddItem("ReadPowerQualityProfile", (r, w) => new ReadPowerQualityProfile(this, r));
			AddItem("ReadYearlyBillingProfile", (r, w) => new ReadYearlyBillingProfile(this, r));
			AddItem("RegisterMonitor", (r, w) => new RegisterMonitor(this, r, w));
			AddItem("SelfDiagnosticEvent", (r, w) => new SelfDiagnosticEvent(this, r, w));
			AddItem("SwitchEvent", (r, w) => new SwitchEvent(this, r, w));
			AddItem("TeleAlarmLog", (r, w) => new TeleAlarmLog(this, r, w));
			AddItem("ThresholdValueSetting", (r, w) => new ThresholdValueSetting(this, r, w));
			// The key Transformer opens TransformerAndTemperature; renaming the key would detach
			// the Rights rows stored under Transformer.
			AddItem("Transformer", (r, w) => new TransformerAndTemperature(this, r, w));
		}
	}
}
