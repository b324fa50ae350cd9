using System;
using System.Windows.Forms;

namespace ELVERIX.ElveTro
{
	/// <summary>
	/// The model window of ElveTro: one menu item for each function form of the folder.
	/// </summary>
	public class Main_ElveTro : ModelWindow
	{
		public Main_ElveTro()
		{
		}
	}
}
