using System;
using System.Windows.Forms;

namespace ELVERIX.ALVOVIA
{
	/// <summary>
	/// The model window of ALVOVIA: one menu item for each function form of the folder.
	/// </summary>
	public class Main_ALVOVIA : ModelWindow
	{
		public Main_ALVOVIA()
		{
		}
	}
}
