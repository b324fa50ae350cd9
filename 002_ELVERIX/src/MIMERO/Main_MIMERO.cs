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
		}
	}
}
