using System;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// The forms' error message: a modal box with the error icon.
	/// </summary>
	public class MyDlg
	{
		public void ErrorDlg(string message)
		{
			MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
