/*
 * Builds one labelled row per entry of keys, reading each value from sys.cfg. The text before the
 * slash is the section, and the text after it is the key, which also labels the row and names its
 * control. OK writes every control back to the same section and key. When the dialog's owner is a
 * MainFrame, OK also refreshes its port, baud-rate and communication-kind labels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Edits the [COM] keys and the communication keys of [Config] in sys.cfg. The switches are
	/// written as True/False.
	/// </summary>
	public class SetCom : DialogForm
	{
		/// <summary>
		/// The order of this array is the row order in the dialog.
		/// </summary>
		private static readonly string[] keys = { "COM/COM", "COM/BaudRate", "COM/WaittingTime", "COM/SleeppingTime", "COM/ReadTimeOut", "COM/RS485", "COM/CSD_Mode",
			"Config/TCPIP", "Config/AMIServerIP", "Config/AMIPort", "Config/RemoteProtocol", "Config/ModemMode", "Config/TerminalCode", "Config/RemoteComPassword",
			"Config/PriAddr", "Config/MeterAddr", "Config/MeterNo", "Config/Password", "Config/LoopNums", "Config/EncryptKind", "Config/AK", "Config/EK",
			"Config/SystemTitle", "Config/Password_HLS" };
		/// <summary>
		/// Matched on the key part alone, whatever the section; these keys get check boxes instead
		/// of text boxes.
		/// </summary>
		private static readonly string[] switches = { "RS485", "CSD_Mode", "TCPIP" };
		private Dictionary<string, Control> boxes = new Dictionary<string, Control>();

		public SetCom() : base("SetCOM", 4)
		{
			IniFiles.IniFiles inifile = DatabaseFunc.Config();
			foreach (string sectionkey in keys)
			{
				string[] s = sectionkey.Split('/');
				string value = inifile.ReadStrValue(s[0], s[1], "");
				// An empty stored value gives an unchecked box; any other text that is not True or
				// False makes Convert.ToBoolean throw.
				if (Array.IndexOf(switches, s[1]) >= 0)
					boxes[sectionkey] = Row(s[1], new CheckBox { Checked = value != "" && Convert.ToBoolean(value), Name = s[1] });
				else
					boxes[sectionkey] = Row(s[1], new TextBox { Text = value, Name = s[1] });
			}
			AddButton("Cancel", delegate { this.Close(); });
			this.AcceptButton = AddButton("OK", btnOK_Click);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			IniFiles.IniFiles inifile = DatabaseFunc.Config();
			foreach (KeyValuePair<string, Control> box in boxes)
			{
				string[] s = box.Key.Split('/');
				CheckBox check = box.Value as CheckBox;
				inifile.WriteStrValue(s[0], s[1], check != null ? check.Checked.ToString() : box.Value.Text);
			}
			MainFrame main = this.Owner as MainFrame;
			if (main != null)
			{
				main.lbComPort.Text = boxes["COM/COM"].Text;
				main.lbBaudRate.Text = boxes["COM/BaudRate"].Text;
				// Config/TCPIP is a CheckBox here because TCPIP is listed in switches.
				main.lbCommKind.Text = lang.GetLanguage(((CheckBox)boxes["Config/TCPIP"]).Checked ? "TcpipCommunication" : "LocalCommunication");
			}
			this.Close();
		}
	}
}
