/*
 * Each button opens the port named in sys.cfg [COM] through OpenModem, runs one modem step and
 * closes the port in finally, so the port is released even if a step throws. Defaults are COM1,
 * 1200 and a wait of 1500.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Dials a number through the modem on the [COM] port and hangs up. The port is closed after
	/// each step so that the meter link can open it.
	/// </summary>
	public class Dial : DialogForm
	{
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.Label lbResult;
		/// <summary>
		/// One modem object serves both buttons and holds an open port only during a click.
		/// </summary>
		private global::Dial.DialClasss modem = new global::Dial.DialClasss();

		public Dial() : base("DialUp", 2)
		{
			txtPhone = Row("PhoneNumber", new TextBox());
			lbResult = Row("", new Label());
			AddButton("Close", delegate { this.Close(); });
			AddButton("HangUp", btnHangUp_Click);
			this.AcceptButton = AddButton("DialUp", btnDialUp_Click);
		}

		private bool OpenModem(out int waittingTime)
		{
			IniFiles.IniFiles inifile = DatabaseFunc.Config();
			waittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
			bool ok = modem.OpenCom(inifile.ReadStrValue("COM", "COM", "COM1"), Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200")), "8;1;N");
			if (!ok) lbResult.Text = lang.GetLanguage("Failure");
			return ok;
		}

		private void btnDialUp_Click(object sender, EventArgs e)
		{
			int waittingTime;
			// When the port fails to open, OpenModem has already shown Failure and nothing needs
			// closing.
			if (!OpenModem(out waittingTime)) return;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Because of &&, DialUp runs only after ATE0 succeeds. Dialing waits twenty times
				// longer, so 1500 gives 30000.
				bool ok = modem.ATE0(waittingTime) && modem.DialUp(waittingTime * 20, txtPhone.Text);
				lbResult.Text = lang.GetLanguage(ok ? "Success" : "Failure");
			}
			finally
			{
				modem.CloseCom();
				this.Cursor = Cursors.Default;
			}
		}

		private void btnHangUp_Click(object sender, EventArgs e)
		{
			int waittingTime;
			if (!OpenModem(out waittingTime)) return;
			try
			{
				lbResult.Text = lang.GetLanguage(modem.HangUp(waittingTime) ? "Success" : "Failure");
			}
			finally
			{
				modem.CloseCom();
			}
		}
	}
}
