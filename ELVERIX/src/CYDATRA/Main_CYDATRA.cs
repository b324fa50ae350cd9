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
			AddItem("PowerQualityEvent", (r, w) => new PowerQualityEvent(this, r, w));
			AddItem("ReadDailyBillingProfile", (r, w) => new ReadDailyBillingProfile(this, r));
			AddItem("ReadCurrentProfile", (r, w) => new ReadInsProfile(this, r));
		}
	}
}
