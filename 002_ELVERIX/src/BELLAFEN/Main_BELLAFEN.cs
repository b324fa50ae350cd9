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
		}
	}
}
