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
		}
	}
}
