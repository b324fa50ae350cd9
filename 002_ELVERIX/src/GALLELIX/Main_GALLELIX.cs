using System;
using System.Windows.Forms;

namespace ELVERIX.GALLELIX
{
	/// <summary>
	/// The model window of GALLELIX: one menu item for each function form of the folder.
	/// </summary>
	public class Main_GALLELIX : ModelWindow
	{
		public Main_GALLELIX()
		{
		}
	}
}
