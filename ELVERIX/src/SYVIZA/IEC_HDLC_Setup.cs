/*
 * Reads the HDLC setup values of a meter's optical and serial ports and shows them in read-only
 * text boxes. The read button handler loads port and address settings from sys.cfg beside the
 * executable, configures a DLMS Protocol object and performs a handshake. It then walks sixteen
 * fixed steps, eight per port, skipping the steps of any port whose check box is clear. Each
 * successful reply is parsed by FormatData and written to the matching box, while progress and
 * results go to the log of the Main_SYVIZA form that opened this one. The Select all box drives
 * both port boxes, and the Load event replaces the designer's captions with language lookups.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ELVERIX.SYVIZA
{
    public partial class IEC_HDLC_Setup : Form
    {
        /// <summary>
        /// The designer's Dispose override disposes this only when it is non-null; nothing in the
        /// shown code assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Supplies every caption and every log and dialog text; error codes returned by the
        /// protocol object are also passed through it before display.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked at the top of each loop step. The read handler clears it on entry, so a set
        /// value can only end a read that is already running.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        string _metertype = "";
        private CheckBox ckAll;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        /// <summary>
        /// Held as Form, but every use casts it to Main_SYVIZA, which the constructor's parameter
        /// type guarantees.
        /// </summary>
        private Form main;


        /// <summary>
        /// m is typed as Main_SYVIZA, so the later casts of main back to that type hold for every
        /// form built through this constructor. The write button stays hidden by the designer, so
        /// canwrite only sets its Enabled state.
        /// </summary>
        public IEC_HDLC_Setup(Main_SYVIZA m, Boolean canread,Boolean canwrite)
        {
            InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }
        void GetLocalLanguage()
        {
            // Runs from the Load handler, so the designer's captions are overwritten before the
            // form is first shown. Both panels use the same keys, so a changed translation applies
            // to the optical and serial rows alike.
            this.Text = lang.GetLanguage("IEC_HDLC_Setup");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("SelectAll");
            this.ckOpticalPort.Text  = lang.GetLanguage("OpticalPort");
            this.ckSerialPort.Text = lang.GetLanguage("SerialPort");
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


            // The unit labels sit beside three boxes in each panel: baud next to the speed, ms
            // next to the inter octet timeout and s next to the inactivity timeout.
            this.label1.Text = lang.GetLanguage("baud");
            this.label9.Text = this.lang.GetLanguage("unit_ms");
            this.label10.Text = this.lang.GetLanguage("unit_s");

            this.label2.Text = lang.GetLanguage("baud");
            this.label12.Text = this.lang.GetLanguage("unit_ms");
            this.label11.Text = this.lang.GetLanguage("unit_s");
        }
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {

            // Settings come from sys.cfg in the startup folder. Each ReadStrValue call passes the
            // fallback used when a key is absent, for example COM1 at 1200 baud.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string PortName = ini.ReadStrValue("COM", "COM", "COM1");
            // Numeric settings are parsed with Convert before the try block. A non-numeric entry
            // therefore throws here, before the cursor changes, the button is disabled or any
            // handshake is attempted.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopTimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared so that a value left set by an earlier read does not end this one at once.
            this.stop = false;
            



            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws on any
            // other text.
            p.RS485 =Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string psd = ini.ReadStrValue("Config", "Password", "");

            p.SetCom(PortName, BaudRate);
            // PadLeft(2,'0') widens one-character addresses to two, so "5" becomes "05". The
            // default "17" and longer values pass through unchanged.
            p.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            p.Password = psd;
            p.HLSkey = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;

            string returnstr = "";
            // The try covers everything from the handshake on. The finally block therefore resets
            // the meter, closes the port and restores the cursor and button after success, after
            // an early return (failed handshake or stop) and after an exception.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button matters because DoEvents inside the loop pumps messages,
                // and a second click would otherwise start a nested read on the same port.
                btnReadMeter.Enabled = false;
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure two messages appear: the log gets the protocol's ReturnErrorInfo and
                // the dialog gets the translated returnstr filled in by the handshake. The return
                // then skips every read.
                if (!p.ShakingHand(ref returnstr))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnstr)); //握手失败
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string datastr = string.Empty;
                string read_cmd = string.Empty;
                // Steps 0 to 7 query the optical port object and steps 8 to 15 the serial port
                // object. Within each group the last four characters of the command step from 0200
                // to 0900, so steps i and i+8 read the same field for the two ports and fill the
                // text box in the same row.
                for (int i = 0; i < 16; i++)
                {
                    // Lets the log and the form repaint between reads, each of which blocks on the
                    // port.
                    Application.DoEvents();
                    if (stop) return;
                    switch (i)
                    {

                        case 0:
                            if (this.ckOpticalPort.Checked)
                            {
                                // The command is the fixed prefix, the OBIS code converted by
                                // FormatData, then a four-character suffix. The caption logged
                                // next to it is the translated one, so the log reads in the
                                // current language.
                                read_cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0200";

                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbcomm_speed1.Text + "......");
                            }
                            else
                            {
                                // This continue applies to the for loop, not the switch. An
                                // unchecked port therefore skips the read, the parse and the log
                                // line for that step, and with both boxes clear the loop sends
                                // nothing after the handshake.
                                continue;
                            }
                            break;
                        case 1:
                            if (this.ckOpticalPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0300";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbWindow_size_transmit1.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 2:
                            if (this.ckOpticalPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0400";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbWindow_size_receive1.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 3:
                            if (this.ckOpticalPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0500";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbmax_info_field_length_transmit1.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 4:
                            if (this.ckOpticalPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0600";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbmax_info_field_length_receive1.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 5:
                            if (this.ckOpticalPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0700";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbinter_octet_time_out1.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 6:
                            if (this.ckOpticalPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0800";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbinactivity_time_out1.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 7:
                            if (this.ckOpticalPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0900";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbdevice_addr1.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 8:
                            if (this.ckSerialPort.Checked)
                            {
                                // Only the second OBIS group differs from the optical steps: 0 for
                                // the optical panel and 1 for the serial panel.
                                read_cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0200";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbcomm_speed2.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 9:
                            if (this.ckSerialPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0300";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbWindow_size_transmit2.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 10:
                            if (this.ckSerialPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0400";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbWindow_size_receive2.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 11:
                            if (this.ckSerialPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0500";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbmax_info_field_length_transmit2.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 12:
                            if (this.ckSerialPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0600";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbmax_info_field_length_receive2.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 13:
                            if (this.ckSerialPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0700";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbinter_octet_time_out2.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 14:
                            if (this.ckSerialPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0800";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbinactivity_time_out2.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case 15:
                            if (this.ckSerialPort.Checked)
                            {
                                read_cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0900";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, this.lbdevice_addr2.Text + "......");
                            }
                            else
                            {
                                continue;
                            }
                            break;

                    }
                    // read_cmd always holds this step's command here, because every unchecked case
                    // jumps past this point before the read.
                    p.MeterCmd = read_cmd;
                    datastr = p.Read();
                    // An empty or null reply counts as failure. The reason is logged and the loop
                    // moves on, leaving that box with whatever it held before, so a partial read
                    // can show new and old values side by side.
                    if (datastr == "" || datastr == null)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // Only the two speed steps use dataint.
                    byte dataint;
                    switch (i)
                    {

                        case 0:
                            // The speed reply is an exponent, not a rate: the box shows 300 ×
                            // 2^dataint, so 0 gives 300, 5 gives 9600 and 6 gives 19200.
                            // Convert.ToByte throws if the parsed text is not a whole number from
                            // 0 to 255; the exception leaves the loop, the finally block still
                            // runs and later fields stay unread.
                            dataint = Convert.ToByte(format.GetDetailData_DLMS(datastr));
                            this.txtcomm_speed1.Text = ((Math.Pow(2, dataint)) * 300).ToString();
                            break;
                        case 1:
                            // All fields other than the speed are shown exactly as
                            // GetDetailData_DLMS returns them, with no unit conversion.
                            this.txtWindow_size_transmit1.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 2:
                            this.txtWindow_size_receive1.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 3:
                            this.txtmax_info_field_length_transmit1.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 4:
                            this.txtmax_info_field_length_receive1.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 5:
                            this.txtinter_octet_time_out1.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 6:
                            this.txtinactivity_time_out1.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 7:
                            this.txtdevice_addr1.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 8:
                            // Same exponent rule as step 0, applied to the serial port.
                            dataint = Convert.ToByte(format.GetDetailData_DLMS(datastr));
                            this.txtcomm_speed2.Text = ((Math.Pow(2, dataint)) * 300).ToString();
                            break;
                        case 9:
                            this.txtWindow_size_transmit2.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 10:
                            this.txtWindow_size_receive2.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 11:
                            this.txtmax_info_field_length_transmit2.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 12:
                            this.txtmax_info_field_length_receive2.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 13:
                            this.txtinter_octet_time_out2.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 14:
                            this.txtinactivity_time_out2.Text = format.GetDetailData_DLMS(datastr);
                            break;
                        case 15:
                            this.txtdevice_addr2.Text = format.GetDetailData_DLMS(datastr);
                            break;

                    }

                }

            }
            finally
            {
                // ResetMeter is called before CloseCom. Both run even after a failed handshake or
                // a thrown exception.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                // Re-enabled unconditionally. Reaching this handler already required the button to
                // be enabled, so the constructor's canread choice still holds.
                btnReadMeter.Enabled = true;
            }
        }


        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Both port boxes follow Select all whether it is ticked or cleared. Ticking a port
            // box by hand has no handler and does not update Select all.
            this.ckOpticalPort.Checked = ckAll.Checked;
            this.ckSerialPort.Checked = ckAll.Checked;
        }
 

    }
}
