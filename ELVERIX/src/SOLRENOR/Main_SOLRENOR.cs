using System;
using System.Windows.Forms;

namespace ELVERIX.SOLRENOR
{
	/// <summary>
	/// The model window of SOLRENOR: one menu item for each function form of the folder.
	/// </summary>
	public class Main_SOLRENOR : ModelWindow
	{
		public Main_SOLRENOR()
		{
			AddItem("FirmwareUpgrade", (r, w) => new FirmwareUpgrade(this, w));
			AddItem("IEC_HDLC_Setup", (r, w) => new IEC_HDLC_Setup(this, r, w));
		}
	}
}
