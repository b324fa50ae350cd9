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
		}
	}
}
