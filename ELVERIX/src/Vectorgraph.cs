/*
 * Opens one DLMS session with the serial and meter settings from sys.cfg, reads eleven registers
 * in turn and hands the results to the phasor control. Each register costs two reads, its scaler
 * and then its value. A failed value read leaves that entry at 0 and adds an error line instead of
 * stopping the loop. The finally block resets the meter and closes the port whatever happens.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Reads the meter's instantaneous phase voltages, currents and phase angles and shows them
	/// on the phasor dial.
	/// </summary>
	public class Vectorgraph : DialogForm
	{
		// UA, UB, UC, IA, IB, IC (class 3 registers), then the angles U(L1)-I(L1), U(L2)-I(L2),
		// U(L3)-I(L3), U(L1)-U(L2) and U(L1)-U(L3).
		private static readonly string[] obis = { "1.0.32.7.0.255", "1.0.52.7.0.255", "1.0.72.7.0.255", "1.0.31.7.0.255", "1.0.51.7.0.255",
			"1.0.71.7.0.255", "1.0.81.7.4.255", "1.0.81.7.15.255", "1.0.81.7.26.255", "1.0.81.7.1.255", "1.0.81.7.2.255" };
		/// <summary>
		/// Index-parallel to obis, used only as labels in lbValues.
		/// </summary>
		private static readonly string[] names = { "UA", "UB", "UC", "IA", "IB", "IC", "AUia", "AUib", "AUic", "AUba", "AUca" };
		private MeterControl.OnlineControl onlineControl1;
		private System.Windows.Forms.Label lbValues;

		public Vectorgraph() : base("Vectorgraph", 2)
		{
			onlineControl1 = new MeterControl.OnlineControl { Width = 400, Height = 400 };
			lbValues = new Label { AutoSize = true };
			table.Controls.Add(onlineControl1);
			table.Controls.Add(lbValues);
			AddButton("Close", delegate { this.Close(); });
			this.AcceptButton = AddButton("Read", btnRead_Click);
		}

		/// <summary>
		/// Reads each register's scaler (attribute 3) and value (attribute 2) and shows value * 10^scaler.
		/// </summary>
		private void btnRead_Click(object sender, EventArgs e)
		{
			IniFiles.IniFiles inif = DatabaseFunc.Config();
			Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
			pro.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
			pro.SetCom(inif.ReadStrValue("COM", "COM", "COM1"), Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200")));
			// Both addresses are left-padded to two characters, so a stored 7 becomes 07.
			pro.SetPara(inif.ReadStrValue("Config", "PriAddr", "17").PadLeft(2, '0'), inif.ReadStrValue("Config", "MeterAddr", "").PadLeft(2, '0'), inif.ReadStrValue("Config", "MeterNo", ""));
			pro.Password = inif.ReadStrValue("Config", "Password", ""); pro.HLSkey = null;
			pro.SleeppingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
			pro.WaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
			FormatData format = new FormatData();
			float[] values = new float[obis.Length];
			string RevStr = "";
			try
			{
				this.Cursor = Cursors.WaitCursor;
				lbValues.Text = lang.GetLanguage("ShakeHand") + "......";
				if (!pro.ShakingHand(ref RevStr))
				{
					// The return still runs the finally block, and the dial keeps whatever values
					// it showed before.
					lbValues.Text += lang.GetLanguage("Failure") + "(" + lang.GetLanguage(RevStr) + ")";
					return;
				}
				lbValues.Text = "";
				for (int i = 0; i < obis.Length; i++)
				{
					// Class id 0003 followed by each of the six OBIS fields as two hex digits: for
					// example, 1.0.32.7.0.255 gives 0003 plus 0100200700FF.
					string cmd = "0003";
					foreach (string part in obis[i].Split('.')) cmd += Convert.ToByte(part).ToString("X2");
					pro.MeterCmd = cmd + "0300";
					string scaler = format.GetDetailData_DLMS(pro.Read());
					pro.MeterCmd = cmd + "0200";
					string value = format.GetDetailData_DLMS(pro.Read());
					if (value == "")
					{
						lbValues.Text += names[i] + ": " + lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r\n";
						continue;
					}
					// The first ;-separated field of the scaler text is the power of ten, and an
					// empty scaler counts as 0: a value of 2301 with scaler -1 gives 230.1. The
					// invariant culture keeps the decimal point a dot in any locale.
					values[i] = (float)(double.Parse(value, CultureInfo.InvariantCulture) * Math.Pow(10, scaler == "" ? 0 : Convert.ToInt32(scaler.Split(';')[0])));
					lbValues.Text += names[i] + ": " + values[i].ToString(CultureInfo.InvariantCulture) + "\r\n";
				}
			}
			finally
			{
				pro.ResetMeter();
				pro.CloseCom();
				this.Cursor = Cursors.Default;
			}
			// Reached only after a successful handshake. Each scale is the largest of the three
			// phases but at least 1, so all-zero readings still give a nonzero scale.
			onlineControl1.NominalVoltage = Math.Max(1, Math.Max(values[0], Math.Max(values[1], values[2])));
			onlineControl1.MaximumCurrent = Math.Max(1, Math.Max(values[3], Math.Max(values[4], values[5])));
			onlineControl1.UA = values[0]; onlineControl1.UB = values[1]; onlineControl1.UC = values[2];
			onlineControl1.IA = values[3]; onlineControl1.IB = values[4]; onlineControl1.IC = values[5];
			onlineControl1.AUia = values[6]; onlineControl1.AUib = values[7]; onlineControl1.AUic = values[8];
			onlineControl1.AUba = values[9]; onlineControl1.AUca = values[10];
		}
	}
}
