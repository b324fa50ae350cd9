/*
 * Reads a meter's HDLC link settings over DLMS for an optical port and a serial port, and shows
 * them in read-only text boxes. Loading the form translates every caption through Language, and
 * the same label texts are later reused as prefixes in the owner's log during a read. A read takes
 * port settings and meter addressing from sys.cfg in the startup folder, handshakes once, then
 * requests up to sixteen values in a fixed order, skipping the eight of any port whose check box
 * is cleared. The "Select all" box drives both port boxes. Once the handshake starts, the meter is
 * reset and the port closed in a finally block, even when the handshake fails or a reply can't be
 * parsed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;

namespace ELVERIX.ALVOVIA
{
    public partial class IEC_HDLC_Setup : Form
    {
        /// <summary>
        /// Builds the OBIS part of each request and extracts the value from each reply.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Maps keys to display text for captions, log lines and error messages.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Cleared at the start of each read and checked before each of the sixteen requests; when
        /// true the loop returns, and the finally block still closes the port.
        /// </summary>
        private bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        private string _metertype = "";

        private Form main;
        /// <summary>
        /// The owner is stored as a plain Form but cast to Main_ALVOVIA for every log
        /// line, so it must be that type. canread and canwrite only set whether the buttons are
        /// enabled.
        /// </summary>
        public IEC_HDLC_Setup(Main_ALVOVIA m, bool canread, bool canwrite)
        {
            // Must run before the two Enabled lines, because the buttons are created inside
            // InitializeComponent.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// The label texts set here also become the log prefixes in btnReadMeter_Click, so the log
        /// follows the chosen language. The optical (suffix 1) and serial (suffix 2) panels use the
        /// same keys, so their captions always match.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("IEC_HDLC_Setup");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");

            this.ckAll.Text = lang.GetLanguage("SelectAll");
            this.ckOpticalPort.Text = lang.GetLanguage("OpticalPort");
            this.ckSerialPort.Text = lang.GetLanguage("SerialPort");

            #region lb
            this.lbcomm_speed1.Text = lang.GetLanguage("comm_speed");
            this.lbWindow_size_transmit1.Text = lang.GetLanguage("Window_size_transmit");
            this.lbWindow_size_receive1.Text = lang.GetLanguage("Window_size_receive");
            this.lbmax_info_field_length_transmit1.Text = lang.GetLanguage("max_info_field_length_transmit");
            this.lbmax_info_field_length_receive1.Text = lang.GetLanguage("max_info_field_length_receive");
            this.lbinter_octet_time_out1.Text = lang.GetLanguage("inter_octet_time_out");
            this.lbinactivity_time_out1.Text = lang.GetLanguage("inactivity_time_out");
            this.lbdevice_addr1.Text = lang.GetLanguage("device_addr");

            this.lbcomm_speed2.Text = lang.GetLanguage("comm_speed");
            this.lbWindow_size_transmit2.Text = lang.GetLanguage("Window_size_transmit");
            this.lbWindow_size_receive2.Text = lang.GetLanguage("Window_size_receive");
            this.lbmax_info_field_length_transmit2.Text = lang.GetLanguage("max_info_field_length_transmit");
            this.lbmax_info_field_length_receive2.Text = lang.GetLanguage("max_info_field_length_receive");
            this.lbinter_octet_time_out2.Text = lang.GetLanguage("inter_octet_time_out");
            this.lbinactivity_time_out2.Text = lang.GetLanguage("inactivity_time_out");
            this.lbdevice_addr2.Text = lang.GetLanguage("device_addr");

            this.label1.Text = lang.GetLanguage("baud");
            this.label9.Text = lang.GetLanguage("unit_ms");
            this.label10.Text = lang.GetLanguage("unit_s");
            this.label2.Text = lang.GetLanguage("baud");
            this.label12.Text = lang.GetLanguage("unit_ms");
            this.label11.Text = lang.GetLanguage("unit_s");
            #endregion
        }

        /// <summary>
        /// Wired to Load in the designer, so captions are translated once the controls exist and
        /// before any read can log a label.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            
        } 

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // Each value falls back to the third argument when missing: COM1 at 1200 baud, and 200
            // and 1500 for the two timing values copied to ps1 below. A present but non-numeric
            // entry makes Convert throw here, before the try block starts.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol ps1 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            ps1.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            ps1.SetCom(COM, BaudRate);
            // PadLeft pads only to two characters with zeros: a PriAddr of "5" becomes "05", an
            // empty MeterAddr becomes "00", and longer values pass unchanged.
            ps1.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            ps1.Password = Password;
            ps1.HLSkey = null;
            ps1.SleeppingTime = SleeppingTime;
            ps1.WaittingTime = WaittingTime;

            string Error = "";
            // The wait cursor and disabled button set here are undone in the finally block on
            // every exit from the try.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, the log line shows ps1.ReturnErrorInfo while the dialog shows the
                // Error text filled by ShakingHand; the return still runs the finally block.
                if (!ps1.ShakingHand(ref Error))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(ps1.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Error));
                    return;
                }
                else
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // Data and Cmd are reused across iterations; each request overwrites Cmd before it
                // is sent.
                string Data = string.Empty;
                string Cmd = string.Empty;
                // k 0 to 7 address the optical port object 0.0.22.0.0.255 and k 8 to 15 the serial
                // port object 0.1.22.0.0.255. Within each group the command suffix steps from 0200
                // to 0900, one field per step, matching the text boxes from top to bottom. The
                // same k picks the target box in the second switch, so the two switches must stay
                // in step when a field is added or moved.
                for (int k = 0; k < 16; k++)
                {
                    // The whole read runs on the UI thread, so DoEvents is what keeps the form
                    // responsive between requests.
                    Application.DoEvents();
                    if (stop)
                        return;
                    switch (k)
                    {
                        case 0:
                            // In C#, continue inside a switch moves the for loop to the next k, so
                            // an unchecked port gets no log line and no read.
                            if (!ckOpticalPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0200";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbcomm_speed1.Text + "......");
                            break;
                        case 1:
                            if (!ckOpticalPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0300";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbWindow_size_transmit1.Text + "......");
                            break;
                        case 2:
                            if (!ckOpticalPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0400";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbWindow_size_receive1.Text + "......");
                            break;
                        case 3:
                            if (!ckOpticalPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0500";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_transmit1.Text + "......");
                            break;
                        case 4:
                            if (!ckOpticalPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0600";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_receive1.Text + "......");
                            break;
                        case 5:
                            if (!ckOpticalPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0700";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbinter_octet_time_out1.Text + "......");
                            break;
                        case 6:
                            if (!ckOpticalPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0800";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbinactivity_time_out1.Text + "......");
                            break;
                        case 7:
                            if (!ckOpticalPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0900";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbdevice_addr1.Text + "......");
                            break;
                        case 8:
                            if (!ckSerialPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0200";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbcomm_speed2.Text + "......");
                            break;
                        case 9:
                            if (!ckSerialPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0300";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbWindow_size_transmit2.Text + "......");
                            break;
                        case 10:
                            if (!ckSerialPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0400";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbWindow_size_receive2.Text + "......");
                            break;
                        case 11:
                            if (!ckSerialPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0500";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_transmit2.Text + "......");
                            break;
                        case 12:
                            if (!ckSerialPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0600";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_receive2.Text + "......");
                            break;
                        case 13:
                            if (!ckSerialPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0700";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbinter_octet_time_out2.Text + "......");
                            break;
                        case 14:
                            if (!ckSerialPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0800";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbinactivity_time_out2.Text + "......");
                            break;
                        case 15:
                            if (!ckSerialPort.Checked)
                                continue;
                            Cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0900";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbdevice_addr2.Text + "......");
                            break;
                    }
                    // The command chosen by the switch is handed to ps1 before Read sends it.
                    ps1.MeterCmd = Cmd;
                    Data = ps1.Read();
                    // An empty or null reply logs a failure and leaves that text box with whatever
                    // it showed before; the loop goes on to the next field.
                    if (Data == "" || Data == null)
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(ps1.ReturnErrorInfo) + ")\r");
                    else
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        byte input;
                        switch (k)
                        {
                            case 0:
                                // The speed reply is a small code n shown as 300 times 2 to the n
                                // baud: n = 0 gives 300, and n = 6 gives 300 × 64 = 19200. A reply
                                // that Convert.ToByte can't parse throws out of the loop; the
                                // finally block still runs and the later fields are not read.
                                input = Convert.ToByte(format.GetDetailData_DLMS(Data));
                                txtcomm_speed1.Text = (300 * Math.Pow(2, input)).ToString();
                                break;
                            case 1:
                                // The other fields show the text GetDetailData_DLMS returns, with
                                // no conversion; the ms and s labels beside the two timeouts are
                                // fixed captions, not derived from the reply.
                                txtWindow_size_transmit1.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 2:
                                txtWindow_size_receive1.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 3:
                                txtmax_info_field_length_transmit1.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 4:
                                txtmax_info_field_length_receive1.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 5:
                                txtinter_octet_time_out1.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 6:
                                txtinactivity_time_out1.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 7:
                                txtdevice_addr1.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 8:
                                // Same code-to-baud conversion as case 0, for the serial port.
                                input = Convert.ToByte(format.GetDetailData_DLMS(Data));
                                txtcomm_speed2.Text = (300 * Math.Pow(2, input)).ToString();
                                break;
                            case 9:
                                txtWindow_size_transmit2.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 10:
                                txtWindow_size_receive2.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 11:
                                txtmax_info_field_length_transmit2.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 12:
                                txtmax_info_field_length_receive2.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 13:
                                txtinter_octet_time_out2.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 14:
                                txtinactivity_time_out2.Text = format.GetDetailData_DLMS(Data);
                                break;
                            case 15:
                                txtdevice_addr2.Text = format.GetDetailData_DLMS(Data);
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs after success, handshake failure, a stop or an exception: the meter is
                // reset, the port is closed, the cursor is restored and the read button is enabled
                // again.
                ps1.ResetMeter();
                ps1.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies its state to both port boxes, so unchecking it clears both even if they were
        /// checked one by one; changing a port box by hand does not update this box.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            this.ckOpticalPort.Checked = this.ckAll.Checked;
            this.ckSerialPort.Checked = this.ckAll.Checked;
        }
    }
}
