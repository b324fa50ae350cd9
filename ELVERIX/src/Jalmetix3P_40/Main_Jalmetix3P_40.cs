using System;
using System.Windows.Forms;

namespace ELVERIX.Jalmetix3P_40
{
	/// <summary>
	/// The model window of Jalmetix3P_40: one menu item for each function form of the folder.
	/// </summary>
	public class Main_Jalmetix3P_40 : ModelWindow
	{
		public Main_Jalmetix3P_40()
		{
			AddItem("ReadCurrentProfile", (r, w) => new ReadCurrentProfile(this, r));
		}
	}
}
