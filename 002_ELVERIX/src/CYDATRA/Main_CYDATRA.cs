using System;
using System.Windows.Forms;

namespace ELVERIX.CYDATRA
{
	/// <summary>
	/// The model window of CYDATRA: one menu item for each function form of the folder.
	/// </summary>
	public class Main_CYDATRA : ModelWindow
	{
		public Main_CYDATRA()
		{
		}
	}
}
