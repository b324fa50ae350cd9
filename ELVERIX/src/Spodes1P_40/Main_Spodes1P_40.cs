using System;
using System.Windows.Forms;

namespace ELVERIX.Spodes1P_40
{
	/// <summary>
	/// The model window of Spodes1P_40: one menu item for each function form of the folder.
	/// </summary>
	public class Main_Spodes1P_40 : ModelWindow
	{
		public Main_Spodes1P_40()
		{
			AddItem("DeviceInfo", (r, w) => new DeviceInfo(this, r, w));
		}
	}
}
