using System;
using System.Windows.Forms;

namespace ELVERIX.DORLERIO_1
{
	/// <summary>
	/// The model window of DORLERIO_1: one menu item for each function form of the folder.
	/// </summary>
	public class Main_DORLERIO_1 : ModelWindow
	{
		public Main_DORLERIO_1()
		{
		}
	}
}
