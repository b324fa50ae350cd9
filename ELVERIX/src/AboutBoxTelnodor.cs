/*
 * Shows an About dialog with the VALRENIA text, a line made of ESMCS plus
 * CheckSoftware().getTime(), and an OK button that closes it.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// The program's name and build date.
	/// </summary>
	public class AboutBoxTelnodor : DialogForm
	{
		public AboutBoxTelnodor() : base("About", 2)
		{
			Row("", new Label { Text = lang.GetLanguage("VALRENIA"), AutoSize = true });
			Row("", new Label { Text = "ESMCS " + new Trial.CheckSoftware().getTime(), AutoSize = true });
			AddButton("OK", delegate { this.Close(); });
		}
	}
}
