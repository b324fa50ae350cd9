/*
 * Reads, writes and exports upper and lower threshold pairs for four meter items: three
 * phase-current thresholds and ambient temperature. Read and write first load serial and
 * addressing settings from sys.cfg and set up a DLMS Protocol object. Each then shakes hands and
 * walks the four items in a fixed order, skipping unchecked ones and building each command from a
 * Command_UZ row looked up by command ID. Export builds the same command strings and packed values
 * without touching the meter and passes them to CfgFile. Read and write share the stop flag, which
 * their loops test before each item; their finally blocks always reset the meter and close the
 * port.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections;
using IniFiles;
using Protocol;
using Database;

namespace ELVERIX.SYVIZA
{
    /// <summary>
    /// Window that edits four threshold pairs; each item has a checkbox that selects it for read,
    /// write or export, and two NumericUpDown boxes (maximum 9999) holding its lower and upper
    /// values.
    /// </summary>
    public class RegisterMonitor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owning main window, stored as Form and cast back to Main_SYVIZA whenever a line goes to
        /// its log; the constructor only accepts a Main_SYVIZA, so those casts hold.
        /// </summary>
        private Form main;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        /// <summary>
        /// Translator for every caption, log message and error text; keys such as "CmdUZ300052" tie
        /// captions to the command IDs used in the loops.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Packer used by write and export to turn the hex value strings into DLMS data; read
        /// decodes replies with its own local FormatData instead.
        /// </summary>
        private FormatData format = new FormatData();        
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of read and write and tested before each of the four items, so a
        /// true value ends the loop with a plain return; export tests it but never clears it.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_UZ rows that give each command ID its Obis text, class ID,
        /// attribute, data type and Write_YN flag.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private System.Windows.Forms.Button btnReadMeter;
                private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        private CheckBox ckPhaseL1Thresholds;
        private NumericUpDown numPhaseL1Thresholds_down;
        private NumericUpDown numPhaseL1Thresholds_up;
        private Label label4;
        private NumericUpDown numAmbientTemperature_up;
        private NumericUpDown numAmbientTemperature_down;
        private CheckBox ckAmbientTemperature;
        private Label label3;
        private NumericUpDown numPhaseL3Thresholds_up;
        private NumericUpDown numPhaseL3Thresholds_down;
        private CheckBox ckPhaseL3Thresholds;
        private Label label2;
        private NumericUpDown numPhaseL2Thresholds_up;
        private NumericUpDown numPhaseL2Thresholds_down;
        private CheckBox ckPhaseL2Thresholds;
        private Label label1;
        private Label label5;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label12;
        private Label lbUp;
        private Label lbDown;
        /// <summary>
        /// Meter type last read from sys.cfg in the read handler's finally block; it decides
        /// whether the phase controls are shown or disabled.
        /// </summary>
        private string _metertype = "";
        /// <summary>
        /// Designer container, null unless assigned; Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// 构造
        /// </summary>
        public RegisterMonitor(Main_SYVIZA m,bool canread,bool canwrite)
        {
            // Controls must exist before the Enabled flags below are set on them.
            InitializeComponent();

            main = m;
            // These rights only set the starting state; the read and write finally blocks set
            // their own button back to enabled.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 获取语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Replaces the designer's English captions with translated ones; called from Load, so
            // translations apply before the form is first shown.
            this.Text = lang.GetLanguage("RegisterMonitor");
            
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            ckAll.Text = lang.GetLanguage("SelectAll");

            ckPhaseL1Thresholds.Text = lang.GetLanguage("CmdUZ300052");
            ckPhaseL2Thresholds.Text = lang.GetLanguage("CmdUZ300053");
            ckPhaseL3Thresholds.Text = lang.GetLanguage("CmdUZ300054");
            ckAmbientTemperature.Text = lang.GetLanguage("CmdUZ300055");

            lbDown.Text = lang.GetLanguage("DownValue");
            lbUp.Text = lang.GetLanguage("UpValue");

        }

        /// <summary>
        /// Load handler, wired in InitializeComponent; sets all captions once.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();

            //如果按键没有Image，按如下设置
            btnExportCfg.Text = lang.GetLanguage("Export");            
        }

        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            //读sys.cfg相关信息
            IniFiles.IniFiles l_iniFiles = new IniFiles.IniFiles();
            // Settings come from sys.cfg next to the executable; each missing key falls back to
            // the default given as the third argument.
            l_iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";

            string strComName = l_iniFiles.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws FormatException on a non-numeric entry; this happens before
            // the try block, so no port has been opened and nothing needs resetting.
            int nBaudRate = Convert.ToInt32(l_iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = Convert.ToInt32(l_iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(l_iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));

            uint nLoopNums = Convert.ToUInt32(l_iniFiles.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared here so a stop request left from an earlier run does not cancel this one.
            stop = false;

            //1通讯初始化
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);//密文通讯模式
            // RS485 is false when the key is absent; Convert.ToBoolean accepts "True" or "False"
            // in any case and throws on other text.
            protocol.RS485 = Convert.ToBoolean(l_iniFiles.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = l_iniFiles.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = l_iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = l_iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = l_iniFiles.ReadStrValue("Config", "Password", "");

            protocol.SetCom(strComName, nBaudRate);
            // Addresses are padded to two digits, so a PriAddr of "1" becomes "01" and an empty
            // MeterAddr becomes "00".
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPassword;
            // No high-level security key is set; only the password from sys.cfg is passed.
            protocol.HLSkey = null;
            protocol.SleeppingTime = nSleeppingTime;
            protocol.WaittingTime = nWaittingTime;

            //2握手
            string strApduResp = "";
            FormatData fmData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;//鼠标状态为等待
                // Disabled while the exchange runs; the finally block re-enables it on every exit
                // path, including a failed handshake or an exception.
                btnReadMeter.Enabled = false;
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake must succeed before any Read; on failure the translated response
                // goes to an error dialog, and the early return still runs the finally block.
                if (!protocol.ShakingHand(ref strApduResp)) //通讯
                {
					((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strApduResp));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");//握手完成

                string CmdText = string.Empty;
                string strObisAttribute = string.Empty;
                int nCycle = 0;
                // tid picks the item in fixed order: 0 is 300052 (L1), 1 is 300053 (L2), 2 is
                // 300054 (L3), 3 is 300055 (ambient temperature); an unchecked item is skipped
                // with continue before any log line is written.
                for (int tid = 0; tid < 4; tid++)
                {
                    // Lets the UI repaint and handle clicks between items, which is the only point
                    // where stop can change during the loop.
                    Application.DoEvents();
                    if (stop) return;
                    #region
                    int ncmd = 0;
                    switch (tid)
                    {
                        case 0:
                            if (ckPhaseL1Thresholds.Checked == false) continue;
                            ncmd = 300052;
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            break;
                        case 1:
                            if (ckPhaseL2Thresholds.Checked == false) continue;
                            ncmd = 300053;
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            break;
                        case 2:
                            if (ckPhaseL3Thresholds.Checked == false) continue;
                            ncmd = 300054;
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            break;
                        case 3:
                            if (ckAmbientTemperature.Checked == false) continue;
                            ncmd = 300055;
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckAmbientTemperature.Text + "......");
                            break;
                        default:
                            continue;
                    }
                    
                    // ncmd is an integer set by the switch above, so the formatted query only ever
                    // holds one of the four IDs.
                    CmdText = "Select * From Command_UZ Where CmdID={0}";
                    CmdText = string.Format(CmdText, ncmd);
                    DataTable UserdataTable = database.GetTable(CmdText);
                    // With no matching row the item is skipped, and the "......" log entry already
                    // written gets no Success or Failure after it.
                    if (UserdataTable.Rows.Count == 0)
                    {
                        continue;
                    }
                    string ObisTmp = "";
                    strObisAttribute = "";
                    // Reset for each item so parts from the previous item never leak into this
                    // command.
                    nCycle = 0;
                    CmdText = UserdataTable.Rows[0]["Obis"].ToString();
                    int _CMDID = Convert.ToInt32(UserdataTable.Rows[0]["CmdID"].ToString());
                    // The trimmed DLT645_2007 column selects how the Obis text becomes the
                    // command: "ROW" drops the last dotted part and appends a computed cycle byte,
                    // and any other value uses every part.
                    switch (UserdataTable.Rows[0]["DLT645_2007"].ToString().Trim())
                    {
                        case "ROW"://平级结构
                            ObisTmp = "";
                            string[] strTmp1 = CmdText.Split('.');
                            // Each dotted part except the last is converted with Convert.ToByte
                            // and written as two hex digits; a part above 255 or non-numeric
                            // throws. The nCycle set in this loop is replaced by the recomputation
                            // below.
                            for (int i = 0; i < strTmp1.Length - 1; i++)
                            {
                                nCycle = (Convert.ToInt32(strTmp1[i]) - 1) + (Convert.ToInt32(strTmp1[strTmp1.Length - 1]) - 1) * (Convert.ToInt32(UserdataTable.Rows[0]["Program"].ToString()));
                                ObisTmp += Convert.ToByte(strTmp1[i]).ToString("X2");
                            }
							strTmp1 = CmdText.Split('.');
                            // Cycle index = (first part − 1) + (second part − 1) × Program.
                            // Example: Obis "3.2" with Program 8 gives ObisTmp "03" and nCycle 2 +
                            // 1 × 8 = 10, appended as "0A" after the attribute.
                            nCycle = (Convert.ToInt32(strTmp1[0]) - 1) + (Convert.ToInt32(strTmp1[1]) - 1) * (Convert.ToInt32(UserdataTable.Rows[0]["Program"].ToString()));
                            strObisAttribute = UserdataTable.Rows[0]["ClassID"].ToString() + ObisTmp + UserdataTable.Rows[0]["Attribute"].ToString() + nCycle.ToString("X2");
                            break;
                        default:
                            ObisTmp = "";
                            string[] strTmp = CmdText.Split('.');
                            // Example: Obis "1.0.99.1.0.255" becomes "0100630100FF", and the
                            // command is ClassID + that + Attribute.
                            for (int i = 0; i < strTmp.Length; i++) ObisTmp += Convert.ToByte(strTmp[i]).ToString("X2");
                            strObisAttribute = UserdataTable.Rows[0]["ClassID"].ToString() + ObisTmp + UserdataTable.Rows[0]["Attribute"].ToString();
                            break;
                    }
                    protocol.MeterCmd = strObisAttribute;
                    // Read sends MeterCmd; an empty or null reply counts as failure, is logged
                    // with the protocol's error text, and the item is skipped.
                    string strRESTORE = protocol.Read();
                    if (strRESTORE == "" || strRESTORE == null)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                        continue;
                    }
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (tid)
                    {
                        case 0:
                            // The first two characters of the reply are replaced with "02" before
                            // decoding; the decoded text is split on ';', with field 0 taken as
                            // the upper value and field 1 as the lower value.
                            strRESTORE = "02" + strRESTORE.Substring(2);
                            string strUp_Down = fmData.GetDetailData_DLMS(strRESTORE);
                            string[] stringssPara = strUp_Down.Split(';');
                            // Convert.ToUInt32 throws on a non-numeric field, and a value above
                            // the box's Maximum of 9999 throws ArgumentOutOfRangeException; either
                            // ends the loop with later items unread, and the finally block still
                            // runs.
                            numPhaseL1Thresholds_down.Value = Convert.ToUInt32(stringssPara[1]);
                            numPhaseL1Thresholds_up.Value = Convert.ToUInt32(stringssPara[0]);
                            break;
                        case 1:
                             strRESTORE = "02" + strRESTORE.Substring(2);
                             strUp_Down = fmData.GetDetailData_DLMS(strRESTORE);
                             stringssPara = strUp_Down.Split(';');
                             numPhaseL2Thresholds_down.Value = Convert.ToUInt32(stringssPara[1]);
                             numPhaseL2Thresholds_up.Value = Convert.ToUInt32(stringssPara[0]);
                            break;
                        case 2:
                             strRESTORE = "02" + strRESTORE.Substring(2);
                             strUp_Down = fmData.GetDetailData_DLMS(strRESTORE);
                             stringssPara = strUp_Down.Split(';');
                             numPhaseL3Thresholds_down.Value = Convert.ToUInt32(stringssPara[1]);
                             numPhaseL3Thresholds_up.Value = Convert.ToUInt32(stringssPara[0]);
                            break;
                        case 3:
                             strRESTORE = "02" + strRESTORE.Substring(2);
                             strUp_Down = fmData.GetDetailData_DLMS(strRESTORE);
                             stringssPara = strUp_Down.Split(';');
                             numAmbientTemperature_down.Value = Convert.ToUInt32(stringssPara[1]);
                             numAmbientTemperature_up.Value = Convert.ToUInt32(stringssPara[0]);
                            break;
                        default:
                            continue;
                    }
                    #endregion
                }
            }
            finally
            {
                // Reset and close run however the try block ends, so the port is released even
                // after an exception.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;//鼠标状态为缺省值
                btnReadMeter.Enabled = true;
                // The meter type is reread after every read attempt, even one whose handshake
                // failed; the default is "HPM03".
                _metertype = l_iniFiles.ReadStrValue("Database", "MeterType", "HPM03");
                // Any type other than "MPR03" disables all four checkboxes and all value boxes,
                // and hides the up and down headings.
                if (_metertype !="MPR03")
                {
                    ckPhaseL1Thresholds.Enabled = false;
                    ckPhaseL2Thresholds.Enabled = false;
                    ckPhaseL3Thresholds.Enabled = false;
                    ckAmbientTemperature.Enabled = false;

                    numPhaseL1Thresholds_down.Enabled = false;
                    numPhaseL2Thresholds_down.Enabled = false;
                    numPhaseL3Thresholds_down.Enabled = false;
                    numAmbientTemperature_down.Enabled = false;

                    numPhaseL1Thresholds_up.Enabled = false;
                    numPhaseL2Thresholds_up.Enabled = false;
                    numPhaseL3Thresholds_up.Enabled = false;
                    numAmbientTemperature_up.Enabled = false;
                    lbDown.Visible = false;
                    lbUp.Visible = false;
                }
                else
                {
                    // For "MPR03" the phase rows hidden by the designer are shown with their "A"
                    // unit labels and the headings. The ambient temperature row is visible from
                    // the start, and the "----" separators label1 to label3 stay hidden.
                    ckPhaseL1Thresholds.Visible = true;
                    ckPhaseL2Thresholds.Visible = true;
                    ckPhaseL3Thresholds.Visible = true;
                    label6.Visible = true;
                    label5.Visible = true;
                    label10.Visible = true;
                    label9.Visible = true;
                    label8.Visible = true;
                    label7.Visible = true;

                    numPhaseL1Thresholds_down.Visible = true;
                    numPhaseL2Thresholds_down.Visible = true;
                    numPhaseL3Thresholds_down.Visible = true;
                   

                    numPhaseL1Thresholds_up.Visible = true;
                    numPhaseL2Thresholds_up.Visible = true;
                    numPhaseL3Thresholds_up.Visible = true;
                    lbDown.Visible = true;
                    lbUp.Visible = true;
                }
            }
        }

        /// <summary>
        /// Writes each checked item's upper and lower values from the form to the meter. It uses
        /// the same sys.cfg setup, handshake, fixed item order and finally cleanup as the read
        /// handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            //读sys.cfg相关信息
            IniFiles.IniFiles l_iniFiles = new IniFiles.IniFiles();
            l_iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";

            string strComName = l_iniFiles.ReadStrValue("COM", "COM", "COM1");
            int nBaudRate = Convert.ToInt32(l_iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = Convert.ToInt32(l_iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(l_iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));

            uint nLoopNums = Convert.ToUInt32(l_iniFiles.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            //1通讯初始化
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);//密文通讯模式
            protocol.RS485 = Convert.ToBoolean(l_iniFiles.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = l_iniFiles.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = l_iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = l_iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = l_iniFiles.ReadStrValue("Config", "Password", "");

            protocol.SetCom(strComName, nBaudRate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime = nSleeppingTime;
            protocol.WaittingTime = nWaittingTime;

            //2握手
            string strApduResp = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;//鼠标状态为等待
                btnWriteMeter.Enabled = false;
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref strApduResp)) //通讯
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strApduResp));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");//握手完成

                string CmdText = string.Empty;
                string strObisAttribute = string.Empty;
                string strWriteData = string.Empty;
                for (int tid = 0; tid < 4; tid++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    #region
                    int ncmd = 0;
                    switch (tid)
                    {
                        case 0:
                            if (ckPhaseL1Thresholds.Checked == false) continue;
                            ncmd = 300052;
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            // Value text is "06", the upper value as eight hex digits, "&", then
                            // "06" and the lower value; up 50 and down 10 give
                            // "0600000032&060000000A". Box values lie in 0 to 9999, so eight
                            // digits always suffice.
                            strWriteData = "06" + Convert.ToUInt32(numPhaseL1Thresholds_up.Value).ToString("X8") + "&" + "06" + Convert.ToUInt32(numPhaseL1Thresholds_down.Value).ToString("X8");
                            break;
                        case 1:
                            if (ckPhaseL2Thresholds.Checked == false) continue;
                            ncmd = 300053;
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            strWriteData = "06" + Convert.ToUInt32(numPhaseL2Thresholds_up.Value).ToString("X8") + "&" + "06" + Convert.ToUInt32(numPhaseL2Thresholds_down.Value).ToString("X8");
                            break;
                        case 2:
                            if (ckPhaseL3Thresholds.Checked == false) continue;
                            ncmd = 300054;
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            strWriteData = "06" + Convert.ToUInt32(numPhaseL3Thresholds_up.Value).ToString("X8") + "&" + "06" + Convert.ToUInt32(numPhaseL3Thresholds_down.Value).ToString("X8");
                            break;
                        case 3:
                            if (ckAmbientTemperature.Checked == false) continue;
                            ncmd = 300055;
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckAmbientTemperature.Text + "......");
                            strWriteData = "06" + Convert.ToUInt32(numAmbientTemperature_up.Value).ToString("X8") + "&" + "06" + Convert.ToUInt32(numAmbientTemperature_down.Value).ToString("X8");
                            break;
                        default:
                            continue;
                    }

                    CmdText = "Select * From Command_UZ Where CmdID={0}";
                    CmdText = string.Format(CmdText, ncmd);
                    DataTable UserdataTable = database.GetTable(CmdText);
                    if (UserdataTable.Rows.Count == 0)
                    {
                        continue;
                    }
                    // Data type from the row, passed to PackDlmsFormatData to pack strWriteData; a
                    // non-numeric column throws.
                    int nDataType = Convert.ToInt16(UserdataTable.Rows[0]["DataType"].ToString());
                    string ObisTmp = "";
                    strObisAttribute = "";
                    CmdText = UserdataTable.Rows[0]["Obis"].ToString();
                    // For "ROW" the last dotted part is dropped as in read, but no cycle byte is
                    // appended, so the written command is ClassID + parts + Attribute only.
                    switch (UserdataTable.Rows[0]["DLT645_2007"].ToString().Trim())
                    {
                        case "ROW"://平级结构
                            ObisTmp = "";
                            string[] strTmp1 = CmdText.Split('.');
                            for (int i = 0; i < strTmp1.Length - 1; i++)
                            {
                                ObisTmp += Convert.ToByte(strTmp1[i]).ToString("X2");
                            }
                            strTmp1 = CmdText.Split('.');
                            strObisAttribute = UserdataTable.Rows[0]["ClassID"].ToString() + ObisTmp + UserdataTable.Rows[0]["Attribute"].ToString();
                            break;
                        default:
                            ObisTmp = "";
                            string[] strTmp = CmdText.Split('.');
                            for (int i = 0; i < strTmp.Length; i++) ObisTmp += Convert.ToByte(strTmp[i]).ToString("X2");
                            strObisAttribute = UserdataTable.Rows[0]["ClassID"].ToString() + ObisTmp + UserdataTable.Rows[0]["Attribute"].ToString();
                            break;
                    }
                    // Write_YN is set as WriteOrAction before Write is called, which sends
                    // MeterCmd with the packed WriteData.
                    protocol.WriteOrAction = Convert.ToInt16(UserdataTable.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = strObisAttribute;
                    protocol.WriteData = format.PackDlmsFormatData(strWriteData, nDataType);
                    bool bWrite = protocol.Write();
                    // A failed write is logged with the protocol's error text and the loop moves
                    // on, so one failure does not block later items.
                    if (bWrite == false)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                        continue;
                    }
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #endregion
                }
            }
            finally
            {
                // Same cleanup as read, without the meter-type check.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;//鼠标状态为缺省值
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 输出(导出)配置文件
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {

            // Builds the export list from the form's values alone; no port is opened and no
            // handshake is made.
            try
            {
                this.Cursor = Cursors.WaitCursor;//鼠标状态为等待
                string CmdText = string.Empty;
                string strObisAttribute = string.Empty;
                string strData = string.Empty;
                string strDataCN = string.Empty;
                ArrayList arrayData = new ArrayList();
                // The first entry is "#" plus the window title, which GetLocalLanguage has already
                // translated.
                arrayData.Add("#" + this.Text);
                for (int tid = 0; tid < 4; tid++)
                {
                    Application.DoEvents();
                    // stop is not cleared here, so it keeps whatever value a read or write left
                    // behind.
                    if (stop) return;
                    int ncmd = 0;
                    switch (tid)
                    {
                        case 0:
                            if (ckPhaseL1Thresholds.Checked == false) continue;
                            ncmd = 300052;
                            // The export frame holds the upper value first, then the lower value,
                            // in the order sent by Write.
                            strData = "06" + Convert.ToUInt32(numPhaseL1Thresholds_up.Value).ToString("X8") + "&" + "06" + Convert.ToUInt32(numPhaseL1Thresholds_down.Value).ToString("X8");
                            strDataCN = ckPhaseL1Thresholds.Text;
                            break;
                        case 1:
                            if (ckPhaseL2Thresholds.Checked == false) continue;
                            ncmd = 300053;
                            strData = "06" + Convert.ToUInt32(numPhaseL2Thresholds_up.Value).ToString("X8") + "&" + "06" + Convert.ToUInt32(numPhaseL2Thresholds_down.Value).ToString("X8");
                            strDataCN = this.ckPhaseL2Thresholds.Text;
                            break;
                        case 2:
                            if (ckPhaseL3Thresholds.Checked == false) continue;
                            ncmd = 300054;
                            strData = "06" + Convert.ToUInt32(numPhaseL3Thresholds_up.Value).ToString("X8") + "&" + "06" + Convert.ToUInt32(numPhaseL3Thresholds_down.Value).ToString("X8");
                            strDataCN = ckPhaseL3Thresholds.Text;
                            break;
                        case 3:
                            if (ckAmbientTemperature.Checked == false) continue;
                            ncmd = 300055;
                            strData = "06" + Convert.ToUInt32(numAmbientTemperature_up.Value).ToString("X8") + "&" + "06" + Convert.ToUInt32(numAmbientTemperature_down.Value).ToString("X8");
                            strDataCN = this.ckAmbientTemperature.Text;
                            break;
                        default:
                            continue;
                    }
                    
                    CmdText = "Select * From Command_UZ Where CmdID={0}";
                    CmdText = string.Format(CmdText, ncmd);
                    DataTable UserdataTable = database.GetTable(CmdText);
                    if (UserdataTable.Rows.Count == 0)
                    {                        
                        continue;
                    }
                    int nDataType = Convert.ToInt16(UserdataTable.Rows[0]["DataType"].ToString());
                    string ObisTmp = "";
                    strObisAttribute = "";
                    CmdText = UserdataTable.Rows[0]["Obis"].ToString();
                    // Unlike read and write, the DLT645_2007 column is not consulted and every
                    // dotted part of Obis is used, so a "ROW" command exports with its last part
                    // included.
                    string[] strTmp = CmdText.Split('.');
                    for (int i = 0; i < strTmp.Length; i++) ObisTmp += Convert.ToByte(strTmp[i]).ToString("X2");
                    strObisAttribute = UserdataTable.Rows[0]["ClassID"].ToString() + ObisTmp + UserdataTable.Rows[0]["Attribute"].ToString();
                    int nWrite_Yn = Convert.ToInt16(UserdataTable.Rows[0]["Write_YN"].ToString());
                    // strData is replaced by its packed form, the same WriteData that write would
                    // send for this item.
                    strData = format.PackDlmsFormatData(strData,nDataType);
                    // Each entry is "#*" + command + "*" + packed data + "*" + checkbox caption +
                    // "*" + Write_YN. There is one entry per checked item that has a Command_UZ
                    // row.
                    arrayData.Add("#*" + strObisAttribute + "*" + strData + "*" + strDataCN + "*" + nWrite_Yn.ToString());
                }
                CfgFile cfg = new CfgFile();
                // The list goes to CfgFile.Save even when it holds only the title line.
                cfg.Save(arrayData);
            }
            finally
            {
                this.Cursor = Cursors.Default;//鼠标状态为缺省值
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void ckAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only CheckBoxes in the group box are touched; the as-cast skips labels and value
            // boxes. ckAll is itself in the group, but setting it to its own value raises no new
            // CheckedChanged.
            foreach (Control control in gbMeterPara.Controls)
            {
                CheckBox ckTmp = control as CheckBox;
                if (ckTmp == null) continue;
                // Hidden checkboxes keep their state, so before a read shows the phase rows only
                // ambient temperature follows Select all; boxes that are disabled but visible are
                // still changed.
                if (ckTmp.Visible)
                    ckTmp.Checked = ckAll.Checked;
            }
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are released only on an explicit Dispose; base.Dispose then
			// frees the form's own resources.
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.lbUp = new System.Windows.Forms.Label();
            this.lbDown = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numAmbientTemperature_up = new System.Windows.Forms.NumericUpDown();
            this.numAmbientTemperature_down = new System.Windows.Forms.NumericUpDown();
            this.ckAmbientTemperature = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numPhaseL3Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL3Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL3Thresholds = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numPhaseL2Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL2Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL2Thresholds = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numPhaseL1Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL1Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL1Thresholds = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbientTemperature_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbientTemperature_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_down)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(71, 18);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.lbUp);
            this.gbMeterPara.Controls.Add(this.lbDown);
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.label11);
            this.gbMeterPara.Controls.Add(this.label10);
            this.gbMeterPara.Controls.Add(this.label9);
            this.gbMeterPara.Controls.Add(this.label8);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.numAmbientTemperature_up);
            this.gbMeterPara.Controls.Add(this.numAmbientTemperature_down);
            this.gbMeterPara.Controls.Add(this.ckAmbientTemperature);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numPhaseL3Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL3Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL3Thresholds);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numPhaseL2Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL2Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL2Thresholds);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numPhaseL1Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL1Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL1Thresholds);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(622, 402);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // lbUp
            // 
            this.lbUp.AutoSize = true;
            this.lbUp.Location = new System.Drawing.Point(387, 140);
            this.lbUp.Name = "lbUp";
            this.lbUp.Size = new System.Drawing.Size(54, 14);
            this.lbUp.TabIndex = 117;
            this.lbUp.Text = "up value";
            this.lbUp.Visible = false;
            // 
            // lbDown
            // 
            this.lbDown.AutoSize = true;
            this.lbDown.Location = new System.Drawing.Point(274, 140);
            this.lbDown.Name = "lbDown";
            this.lbDown.Size = new System.Drawing.Size(70, 14);
            this.lbDown.TabIndex = 116;
            this.lbDown.Text = "down value";
            this.lbDown.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(381, 35);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 14);
            this.label12.TabIndex = 115;
            this.label12.Text = "°C";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(265, 35);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 14);
            this.label11.TabIndex = 114;
            this.label11.Text = "°C";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(460, 261);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(14, 14);
            this.label10.TabIndex = 113;
            this.label10.Text = "A";
            this.label10.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(344, 261);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 14);
            this.label9.TabIndex = 112;
            this.label9.Text = "A";
            this.label9.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(344, 233);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 14);
            this.label8.TabIndex = 111;
            this.label8.Text = "A";
            this.label8.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(460, 233);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 14);
            this.label7.TabIndex = 110;
            this.label7.Text = "A";
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(459, 163);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 14);
            this.label6.TabIndex = 109;
            this.label6.Text = "A";
            this.label6.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(343, 164);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 14);
            this.label5.TabIndex = 108;
            this.label5.Text = "A";
            this.label5.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(280, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 14);
            this.label4.TabIndex = 107;
            this.label4.Text = "----";
            // 
            // numAmbientTemperature_up
            // 
            this.numAmbientTemperature_up.Location = new System.Drawing.Point(311, 31);
            this.numAmbientTemperature_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numAmbientTemperature_up.Name = "numAmbientTemperature_up";
            this.numAmbientTemperature_up.Size = new System.Drawing.Size(64, 22);
            this.numAmbientTemperature_up.TabIndex = 106;
            this.numAmbientTemperature_up.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // numAmbientTemperature_down
            // 
            this.numAmbientTemperature_down.Enabled = false;
            this.numAmbientTemperature_down.Location = new System.Drawing.Point(198, 31);
            this.numAmbientTemperature_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numAmbientTemperature_down.Name = "numAmbientTemperature_down";
            this.numAmbientTemperature_down.ReadOnly = true;
            this.numAmbientTemperature_down.Size = new System.Drawing.Size(64, 22);
            this.numAmbientTemperature_down.TabIndex = 105;
            // 
            // ckAmbientTemperature
            // 
            this.ckAmbientTemperature.AutoSize = true;
            this.ckAmbientTemperature.Location = new System.Drawing.Point(33, 35);
            this.ckAmbientTemperature.Name = "ckAmbientTemperature";
            this.ckAmbientTemperature.Size = new System.Drawing.Size(143, 18);
            this.ckAmbientTemperature.TabIndex = 104;
            this.ckAmbientTemperature.Text = "Ambient temperature";
            this.ckAmbientTemperature.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(359, 261);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 14);
            this.label3.TabIndex = 103;
            this.label3.Text = "----";
            this.label3.Visible = false;
            // 
            // numPhaseL3Thresholds_up
            // 
            this.numPhaseL3Thresholds_up.Location = new System.Drawing.Point(390, 257);
            this.numPhaseL3Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_up.Name = "numPhaseL3Thresholds_up";
            this.numPhaseL3Thresholds_up.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL3Thresholds_up.TabIndex = 102;
            this.numPhaseL3Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_up.Visible = false;
            // 
            // numPhaseL3Thresholds_down
            // 
            this.numPhaseL3Thresholds_down.Location = new System.Drawing.Point(277, 257);
            this.numPhaseL3Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_down.Name = "numPhaseL3Thresholds_down";
            this.numPhaseL3Thresholds_down.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL3Thresholds_down.TabIndex = 101;
            this.numPhaseL3Thresholds_down.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_down.Visible = false;
            // 
            // ckPhaseL3Thresholds
            // 
            this.ckPhaseL3Thresholds.AutoSize = true;
            this.ckPhaseL3Thresholds.Location = new System.Drawing.Point(30, 259);
            this.ckPhaseL3Thresholds.Name = "ckPhaseL3Thresholds";
            this.ckPhaseL3Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL3Thresholds.TabIndex = 100;
            this.ckPhaseL3Thresholds.Text = "Supervision Current phase L3 thresholds";
            this.ckPhaseL3Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL3Thresholds.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(359, 233);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 14);
            this.label2.TabIndex = 99;
            this.label2.Text = "----";
            this.label2.Visible = false;
            // 
            // numPhaseL2Thresholds_up
            // 
            this.numPhaseL2Thresholds_up.Location = new System.Drawing.Point(390, 229);
            this.numPhaseL2Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_up.Name = "numPhaseL2Thresholds_up";
            this.numPhaseL2Thresholds_up.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL2Thresholds_up.TabIndex = 98;
            this.numPhaseL2Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_up.Visible = false;
            // 
            // numPhaseL2Thresholds_down
            // 
            this.numPhaseL2Thresholds_down.Location = new System.Drawing.Point(277, 229);
            this.numPhaseL2Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_down.Name = "numPhaseL2Thresholds_down";
            this.numPhaseL2Thresholds_down.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL2Thresholds_down.TabIndex = 97;
            this.numPhaseL2Thresholds_down.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_down.Visible = false;
            // 
            // ckPhaseL2Thresholds
            // 
            this.ckPhaseL2Thresholds.AutoSize = true;
            this.ckPhaseL2Thresholds.Location = new System.Drawing.Point(30, 231);
            this.ckPhaseL2Thresholds.Name = "ckPhaseL2Thresholds";
            this.ckPhaseL2Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL2Thresholds.TabIndex = 96;
            this.ckPhaseL2Thresholds.Text = "Supervision Current phase L2 thresholds";
            this.ckPhaseL2Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL2Thresholds.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(358, 164);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 14);
            this.label1.TabIndex = 95;
            this.label1.Text = "----";
            this.label1.Visible = false;
            // 
            // numPhaseL1Thresholds_up
            // 
            this.numPhaseL1Thresholds_up.Location = new System.Drawing.Point(389, 160);
            this.numPhaseL1Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_up.Name = "numPhaseL1Thresholds_up";
            this.numPhaseL1Thresholds_up.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL1Thresholds_up.TabIndex = 94;
            this.numPhaseL1Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_up.Visible = false;
            // 
            // numPhaseL1Thresholds_down
            // 
            this.numPhaseL1Thresholds_down.Enabled = false;
            this.numPhaseL1Thresholds_down.Location = new System.Drawing.Point(276, 160);
            this.numPhaseL1Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_down.Name = "numPhaseL1Thresholds_down";
            this.numPhaseL1Thresholds_down.ReadOnly = true;
            this.numPhaseL1Thresholds_down.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL1Thresholds_down.TabIndex = 93;
            this.numPhaseL1Thresholds_down.Visible = false;
            // 
            // ckPhaseL1Thresholds
            // 
            this.ckPhaseL1Thresholds.AutoSize = true;
            this.ckPhaseL1Thresholds.Location = new System.Drawing.Point(29, 162);
            this.ckPhaseL1Thresholds.Name = "ckPhaseL1Thresholds";
            this.ckPhaseL1Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL1Thresholds.TabIndex = 86;
            this.ckPhaseL1Thresholds.Text = "Supervision Current phase L1 thresholds";
            this.ckPhaseL1Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL1Thresholds.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(622, 445);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(622, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(217, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 83;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(114, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // RegisterMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(622, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "RegisterMonitor";
            this.Text = "Register Monitor";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbientTemperature_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbientTemperature_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_down)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
