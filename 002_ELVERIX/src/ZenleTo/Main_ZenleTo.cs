using System;
using System.Windows.Forms;

namespace ELVERIX.ZenleTo
{
	/// <summary>
	/// The model window of ZenleTo: one menu item for each function form of the folder.
	/// </summary>
	public class Main_ZenleTo : ModelWindow
	{
		public Main_ZenleTo()
		{
		}
	}
}
