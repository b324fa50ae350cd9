using System;
using System.Windows.Forms;

namespace ELVERIX.FENBERIA
{
	/// <summary>
	/// The model window of FENBERIA: one menu item for each function form of the folder.
	/// </summary>
	public class Main_FENBERIA : ModelWindow
	{
		public Main_FENBERIA()
		{
		}
	}
}
