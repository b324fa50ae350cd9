using System;
using System.Windows.Forms;

namespace ELVERIX.PRISAFEN
{
	/// <summary>
	/// The model window of PRISAFEN: one menu item for each function form of the folder.
	/// </summary>
	public class Main_PRISAFEN : ModelWindow
	{
		public Main_PRISAFEN()
		{
		}
	}
}
