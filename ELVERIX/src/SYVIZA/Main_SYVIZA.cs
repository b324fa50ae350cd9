/*
 * Builds the SYVIZA menu in call order, ten items. Each key doubles as the menu item Name and the
 * ItemName checked in table Rights. The two Read… factories ignore the write flag, and every other
 * form receives both the read and the write flag.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX.SYVIZA
{
	/// <summary>
	/// The model window of SYVIZA: one menu item for each function form of the folder.
	/// </summary>
	public class Main_SYVIZA : ModelWindow
	{
		public Main_SYVIZA()
		{
			AddItem("CommunicationEvent", (r, w) => new CommunicationEvent(this, r, w));
			AddItem("IEC_HDLC_Setup", (r, w) => new IEC_HDLC_Setup(this, r, w));
			AddItem("ProgrammingEvent", (r, w) => new ProgrammingEvent(this, r, w));
			AddItem("ReadEnergyLoadProfile", (r, w) => new ReadEnergyLoadProfile(this, r));
			AddItem("ReadExcessDemandEnergy", (r, w) => new ReadExcessDemandEnergy(this, r));
			AddItem("RegisterMonitor", (r, w) => new RegisterMonitor(this, r, w));
			AddItem("SwitchEvent", (r, w) => new SwitchEvent(this, r, w));
			AddItem("TangentExcessEvent", (r, w) => new TangentExcessEvent(this, r, w));
			AddItem("TeleAlarmLog", (r, w) => new TeleAlarmLog(this, r, w));
			AddItem("TimeChangeEvent", (r, w) => new TimeChangeEvent(this, r, w));
		}
	}
}
