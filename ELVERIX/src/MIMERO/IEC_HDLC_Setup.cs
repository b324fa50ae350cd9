/*
 * Reads the IEC HDLC setup attributes of a meter's optical port and serial port over DLMS and
 * shows each value in the read-only text boxes. On load, labels are localized through Language.
 * The Read button takes its port, timing and address settings from sys.cfg, configures a Protocol
 * object and handshakes with the meter. It then walks sixteen fixed requests, eight per port, and
 * each port's checkbox decides whether its eight requests are sent. Progress and results go to the
 * owning Main_MIMERO log. The Select all checkbox only copies its state to the two port
 * checkboxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Microsoft.Win32;
using IniFiles;
namespace ELVERIX.MIMERO
{
    public partial class IEC_HDLC_Setup : Form
    {
        /// <summary>
        /// Stored as Form and cast to Main_MIMERO for logging; the constructor only accepts a
        /// Main_MIMERO, so the cast holds.
        /// </summary>
        private System.Windows.Forms.Form main;
        /// <summary>
        /// Supplies localized text by key. Unknown keys depend on Language, so the designer
        /// defaults matter only until GetLocalLanguage runs.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Builds the OBIS part of each request and pulls the value out of each DLMS response
        /// string.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked before every request in the read loop; when true the loop returns, and the
        /// finally block still resets the meter and closes the port.
        /// </summary>
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        
        /// <summary>
        /// canread and canwrite set only the initial Enabled state of the two buttons.
        /// </summary>
        public IEC_HDLC_Setup(Main_MIMERO m, bool canread, bool canwrite)
        {
            // Must run first, because it creates the buttons and text boxes that the next lines
            // and every handler touch.
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Handle local language.
        /// </summary>
        private void GetLocalLanguage()
        {
            // Overwrites the designer's fixed English and Chinese captions with text looked up by
            // key, so the form shows the configured language.
            this.Text = lang.GetLanguage("IEC_HDLC_Setup");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            //parameters
            ckAll.Text = lang.GetLanguage("SelectAll");
            ckOpticalPort.Text = lang.GetLanguage("OpticalPort");
            ckSerialPort.Text = lang.GetLanguage("SerialPort");
            
            // Both port group boxes use the same keys, so the optical and serial columns always
            // show identical captions.
            lbcomm_speed1.Text = lang.GetLanguage("comm_speed");
            lbWindow_size_transmit1.Text = lang.GetLanguage("Window_size_transmit");
            lbWindow_size_receive1.Text = lang.GetLanguage("Window_size_receive");
            lbmax_info_field_length_transmit1.Text = lang.GetLanguage("max_info_field_length_transmit");
            lbmax_info_field_length_receive1.Text = lang.GetLanguage("max_info_field_length_receive");
            lbinter_octet_time_out1.Text = lang.GetLanguage("inter_octet_time_out");
            lbinactivity_time_out1.Text = lang.GetLanguage("inactivity_time_out");
            lbdevice_addr1.Text = lang.GetLanguage("device_addr");

            lbcomm_speed2.Text = lang.GetLanguage("comm_speed");
            lbWindow_size_transmit2.Text = lang.GetLanguage("Window_size_transmit");
            lbWindow_size_receive2.Text = lang.GetLanguage("Window_size_receive");
            lbmax_info_field_length_transmit2.Text = lang.GetLanguage("max_info_field_length_transmit");
            lbmax_info_field_length_receive2.Text = lang.GetLanguage("max_info_field_length_receive");
            lbinter_octet_time_out2.Text = lang.GetLanguage("inter_octet_time_out");
            lbinactivity_time_out2.Text = lang.GetLanguage("inactivity_time_out");
            lbdevice_addr2.Text = lang.GetLanguage("device_addr");
             // Unit labels beside the speed, inter-octet and inactivity boxes; they are the only
             // hint of units, since the read values are shown as returned.
             label1.Text= lang.GetLanguage("baud");
             label9.Text = lang.GetLanguage("unit_ms");
            label10.Text= lang.GetLanguage("unit_s");
            label2.Text = lang.GetLanguage("baud");
            label12.Text= lang.GetLanguage("unit_ms");
            label11.Text= lang.GetLanguage("unit_s");          
            
            
        }
        /// <summary>
        /// Wired to Load in the designer, so localization happens once, after construction and
        /// before the form is first shown.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            
        }    

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region get setting para
            // Settings come from sys.cfg in the application folder. A missing key falls back to
            // the default given, for example COM1 and 1200 baud.
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + @"\sys.cfg";
            string portName = f.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric entry throws here, before
            // the cursor or button state is touched and before any port is opened.
            int baudrate = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared at the start of each read so that an earlier stop does not end the new run
            // at once.
            stop = false;
            #endregion 
            // Selects the DLMS protocol; every request below is built in its format.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            #region "2.通讯报文参数"
            // Convert.ToBoolean accepts only "True" or "False" in any letter case and throws on
            // other text.
            p.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));
            //设置通讯端口参数,物理端口、波特率
            string _meterno = f.ReadStrValue("Config", "MeterNo", "");
            // Default primary address is "17" when the key is absent.
            string _priaddr = f.ReadStrValue("Config", "PriAddr", "17");
            string _meteraddr = f.ReadStrValue("Config", "MeterAddr", "");
            string _password = f.ReadStrValue("Config", "Password", "");
            p.SetCom(portName, baudrate);
            // PadLeft gives both addresses at least two characters: "5" becomes "05", an empty
            // meter address becomes "00", and longer strings pass unchanged.
            p.SetPara(_priaddr.PadLeft(2, '0'), _meteraddr.PadLeft(2, '0'), _meterno);
            p.Password = _password;
            // No HLS key is supplied; only Password is set for the association.
            p.HLSkey = null;
            p.SleeppingTime = sleepingtime;
            p.WaittingTime = waittingtime;
            #endregion
            #region "3.业务逻辑代码"
            // Filled by ShakingHand through ref and, on failure, shown translated in the error
            // dialog.
            string returnHSdata = "";
            try
            {
                // The wait cursor and disabled button last for the whole read; the finally block
                // restores both.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                #region HandShake
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure, the translated ReturnErrorInfo is logged in red and a
                // dialog is shown. The return still passes through finally, so the port is reset
                // and closed.
                if (!p.ShakingHand(ref returnHSdata))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnHSdata));
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                string cmd = string.Empty;
                string OBIS = string.Empty;
                // Indexes 0 to 7 read the optical port object and 8 to 15 the serial port object,
                // in the same attribute order. An unchecked port box makes continue skip straight
                // to the next index, so no request is sent for it.
                for (int i = 0; i < 16; i++)
                {
                    // Lets the UI repaint and handle clicks during this blocking loop; stop is
                    // tested right after, so a change made by such a click takes effect before the
                    // next request.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    switch (i)
                    {
                        case 0:
                            if (!ckOpticalPort.Checked) continue;
                            // The request is "0017", which is 23 in hex, then the OBIS part from
                            // OBISToString, then four hex digits. Across the eight cases those
                            // digits run from 0200 to 0900, stepping the attribute number from 2
                            // to 9 with 00 after it.
                            OBIS = "0017" + format.OBISToString("0.0.22.0.0.255") + "0200";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbcomm_speed1.Text + "......");
                            break;
                        case 1:
                            if (!ckOpticalPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.0.22.0.0.255") + "0300";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbWindow_size_transmit1.Text + "......");
                            break;
                        case 2:
                            if (!ckOpticalPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.0.22.0.0.255") + "0400";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbWindow_size_receive1.Text + "......");
                            break;
                        case 3:
                            if (!ckOpticalPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.0.22.0.0.255") + "0500";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_transmit1.Text + "......");
                            break;
                        case 4:
                            if (!ckOpticalPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.0.22.0.0.255") + "0600";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_receive1.Text + "......");
                            break;
                        case 5:
                            if (!ckOpticalPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.0.22.0.0.255") + "0700";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbinter_octet_time_out1.Text + "......");
                            break;
                        case 6:
                            if (!ckOpticalPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.0.22.0.0.255") + "0800";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbinactivity_time_out1.Text + "......");
                            break;
                        case 7:
                            if (!ckOpticalPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.0.22.0.0.255") + "0900";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbdevice_addr1.Text + "......");
                            break;                            
                        case 8:
                            if(!ckSerialPort.Checked)continue;
                            // The serial port uses the same attribute layout on OBIS
                            // 0.1.22.0.0.255, the second instance, instead of 0.0.22.0.0.255.
                            OBIS = "0017" + format.OBISToString("0.1.22.0.0.255")+"0200";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbcomm_speed2.Text + "......");
                            break;
                        case 9:
                             if (!ckSerialPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.1.22.0.0.255")+"0300";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbWindow_size_transmit2.Text + "......");
                            break;
                        case 10:
                             if (!ckSerialPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.1.22.0.0.255") +"0400";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbWindow_size_receive2.Text + "......");;
                            break;
                        case 11:
                            if (!ckSerialPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.1.22.0.0.255") + "0500";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_transmit2.Text + "......");
                            break;
                        case 12:
                            if (!ckSerialPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.1.22.0.0.255") + "0600";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_receive2.Text + "......");
                            break;
                        case 13:
                            if (!ckSerialPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.1.22.0.0.255") + "0700";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbinter_octet_time_out2.Text + "......");
                            break;
                        case 14:
                            if (!ckSerialPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.1.22.0.0.255") + "0800";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbinactivity_time_out2.Text + "......");
                            break;
                        case 15:
                            if (!ckSerialPort.Checked) continue;
                            OBIS = "0017" + format.OBISToString("0.1.22.0.0.255") + "0900";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbdevice_addr2.Text + "......");
                            break;
                    }
                  
                   
                    // MeterCmd must be set before Read, since Read sends whatever request was set
                    // last.
                    p.MeterCmd = OBIS;
                    string result = p.Read();
                    // An empty or null reply is logged as a failure, that box keeps its earlier
                    // text, and the loop moves on to the next item.
                    if (result == "" || result == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            case 0:
                               // The speed comes back as a small code, and the baud rate is 300 ×
                               // 2^code: 0 gives 300, 2 gives 1200, 5 gives 9600. Convert.ToByte
                               // throws on non-numeric text or values above 255. That exception
                               // leaves the loop, and finally still closes the port.
                               byte speed= Convert.ToByte(format.GetDetailData_DLMS(result));
                               // Math.Pow returns a double, whose ToString prints a whole rate
                               // such as 9600 with no decimals.
                               txtcomm_speed1.Text = (300 * Math.Pow(2, speed)).ToString();

                               break;
                            case 1:
                                // All attributes other than speed are shown exactly as
                                // GetDetailData_DLMS returns them, with no conversion or range
                                // check.
                                txtWindow_size_transmit1.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 2:
                               txtWindow_size_receive1.Text = format.GetDetailData_DLMS(result); 
                                break;
                            case 3:
                                txtmax_info_field_length_transmit1.Text = format.GetDetailData_DLMS(result); 
                                break;
                            case 4:
                                txtmax_info_field_length_receive1.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 5:
                                txtinter_octet_time_out1.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 6:
                                txtinactivity_time_out1.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 7:
                                 txtdevice_addr1.Text= format.GetDetailData_DLMS(result);
                                 break;
                            case 8:
                                byte speed1 = Convert.ToByte(format.GetDetailData_DLMS(result));
                                txtcomm_speed2.Text = (300 * Math.Pow(2, speed1)).ToString();
                                break;
                            case 9:
                                txtWindow_size_transmit2.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 10:
                                txtWindow_size_receive2.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 11:
                                txtmax_info_field_length_transmit2.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 12:
                                txtmax_info_field_length_receive2.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 13:
                                txtinter_octet_time_out2.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 14:
                                txtinactivity_time_out2.Text = format.GetDetailData_DLMS(result);
                                break;
                            case 15:
                                 txtdevice_addr2.Text= format.GetDetailData_DLMS(result);
                                 break;
                        }

                    }
                }
            }
            finally
            {
                // Runs on every exit (success, handshake failure, stop or exception), so the meter
                // link is reset and the port closed before the button is re-enabled.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
            #endregion

        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
           
        }
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
             // Only pushes the Select all state to both port boxes. Checking them one by one does
             // not update ckAll.
             ckOpticalPort.Checked = ckAll.Checked;
             ckSerialPort.Checked = ckAll.Checked;
           
        }

      
        }
  }
