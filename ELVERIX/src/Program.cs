using System;
using System.Windows.Forms;

namespace ELVERIX
{
	static class Program
	{
		/// <summary>
		/// The trial check first, then the operator login, then the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			if (!new Trial.CheckSoftware().CheckTrialVersion("ESMCS.exe"))
			{
				MessageBox.Show(new Language().GetLanguage("TrialExpired"));
				return;
			}
			new Login().ShowDialog();
			if (Login.flag < 0) return;
			Application.Run(new MainFrame());
		}
	}
}
