/*
 * Builds the BELLAFEN model window by registering a caption key and a factory for each of its ten
 * function forms, every factory passing this window first.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX.BELLAFEN
{
	/// <summary>
	/// The model window of BELLAFEN: one menu item for each function form of the folder.
	/// </summary>
	public class Main_BELLAFEN : ModelWindow
	{
		public Main_BELLAFEN()
		{
			// ClearData gets only the factory's second argument. NumberOfSagSwell and the two
			// Read...Profile forms get only the first, and the rest get both.
			AddItem("ClearData", (r, w) => new ClearData(this, w));
			AddItem("CommunicationEvent", (r, w) => new CommunicationEvent(this, r, w));
			AddItem("ExitLogTangentEvent", (r, w) => new ExitLogTangentEvent(this, r, w));
			AddItem("IEC_HDLC_Setup", (r, w) => new IEC_HDLC_Setup(this, r, w));
			AddItem("NumberOfSagSwell", (r, w) => new NumberOfSagSwell(this, r));
			AddItem("ReadEnergyLoadProfile", (r, w) => new ReadEnergyLoadProfile(this, r));
			AddItem("ReadPowerQualityProfile", (r, w) => new ReadPowerQualityProfile(this, r));
			AddItem("SwitchEvent", (r, w) => new SwitchEvent(this, r, w));
			AddItem("ThresholdValueSetting", (r, w) => new ThresholdValueSetting(this, r, w));
			AddItem("TimeChangeEvent", (r, w) => new TimeChangeEvent(this, r, w));
		}
	}
}
