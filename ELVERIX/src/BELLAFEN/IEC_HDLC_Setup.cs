/*
 * Reads two groups of link settings, one for an optical port and one for a serial port, from a
 * meter through the DLMS protocol object and shows them in read-only text boxes. When the form
 * loads, GetLocalLanguage replaces the designer captions with translated text. The read handler
 * loads port, timing and addressing settings from sys.cfg, shakes hands with the meter, and then
 * runs a sixteen-step loop: steps 0–7 fill the optical group and steps 8–15 fill the serial group.
 * A group is skipped when its checkbox is off. Each step logs the field's label, sends a read, and
 * on success writes the decoded value into the matching box; ckAll sets both group checkboxes at
 * once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;

namespace ELVERIX.BELLAFEN
{
    /// <summary>
    /// IEC Setup
    /// </summary>
    public partial class IEC_HDLC_Setup : System.Windows.Forms.Form
    {

        #region 变量

        Form main = null;
        /// <summary>
        /// Supplies every translated caption and log word through GetLanguage; the log lines in the
        /// read loop reuse label texts that were already translated at load.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read run and checked once per loop step; when it is true,
        /// the loop returns and the finally block still resets the meter and closes the port.
        /// </summary>
        bool stop = false;


        // 数据库
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);//1.0.8

        private string _metertype = "";// 表类型

        #endregion

        /// <summary>
        ///  构造函数
        /// </summary>
        /// <param name="m">主窗口</param>
        /// <param name="canread">是否允许读取</param>
        /// <param name="canwrite">是否允许写入</param>
        public IEC_HDLC_Setup(Main_BELLAFEN m, bool canread, bool canwrite)
        {
            // Must run first, because it creates the buttons that the next two lines enable or
            // disable.
            InitializeComponent();
            
            // Stored as Form but cast to Main_BELLAFEN for every log call. The constructor only
            // accepts Main_BELLAFEN, so those casts hold.
            this.main = m;
            // These flags only set the starting state. The read handler disables its own button
            // while it runs and re-enables it in finally.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;

            
        }

        /// <summary>
        /// 语言翻译
        /// </summary>
        private void GetLocalLanguage()
        {
            // Runs from the Load handler, after the constructor, so these captions replace the
            // designer texts such as "Select all" and "编程".
            this.Text = lang.GetLanguage("IEC_HDLC_Setup");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("SelectAll");
            this.ckOpticalPort.Text = lang.GetLanguage("OpticalPort");
            this.ckSerialPort.Text = lang.GetLanguage("SerialPort");

            // Both groups use the same language keys, so the optical and serial labels always read
            // alike.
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
            
            // label1, label9 and label10 are the unit captions of the optical group; label2,
            // label12 and label11 on the next lines are the same units for the serial group.
            this.label1.Text = lang.GetLanguage("baud");
            this.label9.Text = lang.GetLanguage("unit_ms");
            this.label10.Text = lang.GetLanguage("unit_s");

             this.label2.Text = lang.GetLanguage("baud");
             this.label12.Text = lang.GetLanguage("unit_ms");
             this.label11.Text = lang.GetLanguage("unit_s");
        }

        

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MDPara_Load(object sender, EventArgs e)
        {
            // Translation is the only work done on load; no meter values are read until the user
            // clicks the read button.
            GetLocalLanguage();

        }

        /// <summary>
        ///  从表中读取参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // 先读取通讯配置信息
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // All communication settings come from sys.cfg in the startup folder; each read
            // supplies a default for a missing key, such as COM1 and 1200 baud.
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string PortName = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on non-numeric text. These conversions run before the try
            // block, so a bad value ends the click before the cursor changes or the port is
            // touched.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));//1.0.9
            int SleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));//1.0.9 增加

            uint Loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Resets the early-exit flag so that a previous run cannot stop this one at its first
            // step.
            stop = false;

            // A new protocol object is built on every click, so no connection state carries over
            // between runs.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            // Convert.ToBoolean accepts "True" or "False" in any letter case; other text throws
            // before the try block.
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        
            string SerialNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");//1.0.9增加 

            // The port is configured here, before the try. Only failures after this point reach
            // the finally block that closes it.
            p.SetCom(PortName, BaudRate);

            // PadLeft widens one-character addresses: a configured "1" becomes "01", the default
            // "17" is unchanged, and an empty MeterAddr becomes "00".
            p.SetPara(PriAddr.PadLeft(2, '0')
                , MeterAddr.PadLeft(2, '0')
                , SerialNo);
            // NNNAAAAAAAAAAAA NNN密码级别AAAAAAAAAAAA主密码


            //1.0.9
            p.Password = Password;
            p.HLSkey = null;//1.0.9 由高级密钥计算
            // Both timing values are handed over as read from the file; their units are whatever
            // Protocol expects.
            p.SleeppingTime = SleepTime;
            p.WaittingTime = WaitTime;


            string DataOut = "";
            // This local hides the format field of the same name; the command building and
            // decoding below use this instance.
            FormatData format = new FormatData();
            try
            {
                // The button is disabled before any meter traffic, so a click processed by
                // DoEvents during the loop cannot start a second run.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");



                // If the handshake fails, the reason is logged in red, DataOut is shown in a
                // dialog, and the method returns. The finally block still calls ResetMeter and
                // CloseCom.
                if (!p.ShakingHand(ref DataOut))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(DataOut));
                    return;//失败
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");



                string MeterCmd = string.Empty;
                string Value = string.Empty;
                bool ShowError = false;

                // There is one iteration per displayed field. The first switch picks the command
                // and logs the label, and the second switch routes the result, so both must keep
                // the same index-to-field mapping.
                for (int i = 0; i < 16; i++)
                {
                    // Lets the form repaint and process clicks between reads, because the whole
                    // loop runs on the UI thread.
                    Application.DoEvents();


                    if (stop) return;

                    int index = 0;

                    // A continue inside this switch skips the read and the display for that step,
                    // so an unchecked group sends no commands.
                    switch (i)
                    {
                        case 0:
                            if (!this.ckOpticalPort.Checked) continue;
                            // Each command is a fixed prefix, the OBIS text converted by
                            // OBISToString, and a four-character suffix. Across cases 0–7 only the
                            // suffix changes, from 0200 to 0900, and that suffix decides which
                            // value lands in which box.
                            MeterCmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0200";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbcomm_speed1.Text + "......");
                            break;
                        case 1:
                            if (!this.ckOpticalPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0300";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbWindow_size_transmit1.Text + "......");
                            break;
                        case 2:
                            if (!this.ckOpticalPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0400";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbWindow_size_receive1.Text + "......");
                            break;
                        case 3:
                            if (!this.ckOpticalPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0500";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_transmit1.Text + "......");
                            break;
                        case 4:
                            if (!this.ckOpticalPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0600";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_receive1.Text + "......");
                            break;
                        case 5:
                            if (!this.ckOpticalPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0700";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbinter_octet_time_out1.Text + "......");
                            break;
                        case 6:
                            if (!this.ckOpticalPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0800";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbinactivity_time_out1.Text + "......");
                            break;
                        case 7:
                            if (!this.ckOpticalPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0900";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbdevice_addr1.Text + "......");
                            break;
                        case 8:
                            if (!this.ckSerialPort.Checked) continue;
                            // The serial cases repeat the optical suffixes but change the second
                            // OBIS group from 0 to 1. Case i and case i+8 therefore fetch the same
                            // setting for the two ports.
                            MeterCmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0200";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbcomm_speed2.Text + "......");
                            break;
                        case 9:
                            if (!this.ckSerialPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0300";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbWindow_size_transmit2.Text + "......");
                            break;
                        case 10:
                            if (!this.ckSerialPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0400";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbWindow_size_receive2.Text + "......");
                            break;
                        case 11:
                            if (!this.ckSerialPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0500";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_transmit2.Text + "......");
                            break;
                        case 12:
                            if (!this.ckSerialPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0600";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbmax_info_field_length_receive2.Text + "......");
                            break;
                        case 13:
                            if (!this.ckSerialPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0700";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbinter_octet_time_out2.Text + "......");
                            break;
                        case 14:
                            if (!this.ckSerialPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0800";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbinactivity_time_out2.Text + "......");
                            break;
                        case 15:
                            if (!this.ckSerialPort.Checked) continue;
                            MeterCmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0900";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbdevice_addr2.Text + "......");
                            break;
                    }
                    // Read is only reached after a successful handshake and before the meter is
                    // reset in finally.
                    p.MeterCmd = MeterCmd;
                    Value = p.Read();
                    // A null or empty reply counts as a failure. The box keeps whatever it showed
                    // before, so old values can remain next to new ones.
                    if (Value == "" || Value == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {

                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        // num is used only for the two speed cases, 0 and 8. Every other case
                        // shows the decoded text as it is.
                        byte num = 0;
                        switch (i)
                        {
                            case 0:
                                // Convert.ToByte throws if the decoded text is not an integer from
                                // 0 to 255. The exception leaves the loop, so the remaining fields
                                // go unread and only the finally block runs.
                                num = Convert.ToByte(format.GetDetailData_DLMS(Value));
                                // The speed is shown as 300 × 2^num. For example, num 0 gives 300,
                                // num 3 gives 2400, and num 5 gives 300 × 32 = 9600.
                                txtcomm_speed1.Text = (300 * Math.Pow(2, num)).ToString();
                                break;
                            case 1:
                                // Window sizes, field lengths, timeouts and addresses are shown
                                // exactly as GetDetailData_DLMS returns them. The ms and s labels
                                // beside the timeout boxes are the only unit given.
                                txtWindow_size_transmit1.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 2:
                                txtWindow_size_receive1.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 3:
                                txtmax_info_field_length_transmit1.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 4:
                                txtmax_info_field_length_receive1.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 5:
                                txtinter_octet_time_out1.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 6:
                                txtinactivity_time_out1.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 7:
                                txtdevice_addr1.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 8:
                                // Same conversion as case 0, applied to the serial group's speed
                                // value.
                                num = Convert.ToByte(format.GetDetailData_DLMS(Value));
                                txtcomm_speed2.Text = (300 * Math.Pow(2, num)).ToString();
                                break;
                            case 9:
                                txtWindow_size_transmit2.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 10:
                                txtWindow_size_receive2.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 11:
                                txtmax_info_field_length_transmit2.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 12:
                                txtmax_info_field_length_receive2.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 13:
                                txtinter_octet_time_out2.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 14:
                                txtinactivity_time_out2.Text = format.GetDetailData_DLMS(Value);
                                break;
                            case 15:
                                txtdevice_addr2.Text = format.GetDetailData_DLMS(Value);
                                break;
                        }

                    }





                }
            }
            finally
            {
                // ResetMeter runs before CloseCom, so the meter is reset while the port is still
                // open. These steps run on success, on a handshake failure, on stop, and on an
                // exception inside the try.
                p.ResetMeter();//1.0.5
                p.CloseCom();
                // Re-enables the button and restores the cursor on every exit path after the try
                // begins.
                this.btnReadMeter.Enabled = true;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// 编程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
           

        }

        /// <summary>
        /// 是否选择所有
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Checking or unchecking ckAll overwrites both group checkboxes, even if the user set
            // them one by one. Changing a group checkbox by hand does not update ckAll.
            ckOpticalPort.Checked = ckAll.Checked;
            ckSerialPort.Checked = ckAll.Checked;
        }
    }
}
