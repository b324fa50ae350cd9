/*
 * Reads and writes a fixed set of 33 RF module parameters on a meter over a serial link, using the
 * Protocol class with DLMS selected. Each parameter is a checkbox and text box pair whose numeric
 * suffix (500000 to 500032) is also the CmdID of a row in the Command_UZ table, and that row
 * supplies the class, OBIS and attribute that make up the meter command. The read handler fills
 * the text boxes of checked items; the write handler sends the text of checked items from a fixed
 * list of 15. Both handlers load port and address settings from sys.cfg, handshake first, log
 * progress to the main window, and always reset the meter and close the port in a finally block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Trial;
using Database;
using Protocol;
using ELVERIX.ALVOVIA;


namespace ELVERIX.ALVOVIA
{
    public partial class RFParameters : Form
    {
        #region 声明
        /// <summary>
        /// Resolves UI captions and log messages by key; every message sent to the main window's
        /// log goes through it.
        /// </summary>
        Language lang =new Language();
        /// <summary>
        /// Form-wide formatter; both meter handlers create and use their own local FormatData
        /// instead of this one.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails, passing the handshake detail string
        /// after translation.
        /// </summary>
        MyDlg dlg =new MyDlg();
        /// <summary>
        /// Cancel flag checked once per loop pass in both handlers; each handler resets it to false
        /// before it starts.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Re-entry guard: because the loops call Application.DoEvents, a second Read or Write
        /// click can be handled mid-run, and this flag makes that click return at once.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// Source of the Command_UZ rows that map each parameter's CmdID to its class, OBIS and
        /// attribute columns.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from the MeterKind key of sys.cfg when the form loads; the meter handlers read
        /// their meter settings from the file themselves.
        /// </summary>
        string _metertype = "";
        /// <summary>
        /// Owning main window, used only as the target for progress and result lines written to its
        /// rich edit log.
        /// </summary>
        private Main_ALVOVIA main;
        #endregion

        #region 构造函数
        /// <summary>
        /// canread and canwrite set the Enabled state of the Read and Write buttons, so a caller
        /// can open the form with either operation blocked.
        /// </summary>
        public RFParameters(Main_ALVOVIA m, bool canread, bool canwrite)
        {
           
            // Must run before the button Enabled lines below, because the button fields are null
            // until the designer code creates them.
            InitializeComponent();

            //主窗口
            main = m;
            //读按钮
            this.btnReadMeter.Enabled = canread;
            //写按钮
            this.btnWriteMeter.Enabled = canwrite;
           
        }
        #endregion

        #region 控件事件
        /// <summary>
        /// Replaces the designer captions of the Read and Write buttons with the strings found for
        /// the keys "Read" and "Write".
        /// </summary>
        private void GetLocalLanguage()
        {


            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
           
        }
        /// <summary>
        /// Load handler (wired in the designer): sets localized captions and picks up the meter
        /// kind from sys.cfg next to the executable.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // sys.cfg is resolved relative to the application's startup folder, not the current
            // working directory.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            // An empty default means _metertype stays empty when the Config section has no
            // MeterKind entry.
            _metertype = ini.ReadStrValue("Config", "MeterKind", "");
            // The Export button is hidden by the designer, so this caption only shows if the
            // button is made visible.
            this.btnExportCfg.Text = lang.GetLanguage("Export");
        }
        /// <summary>
        /// Reads every checked parameter from the meter in index order and shows each decoded value
        /// in the text box with the same number.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Ignores the click while a read or write is in progress; see the busy field.
            if (busy) return;

            #region 抄表
            //create ini file
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings are read again on every click, so edits to sys.cfg take effect without
            // reopening the form.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Defaults when keys are missing: port COM1, 1200 baud, 200 sleep and 1500 wait, in
            // whatever units Protocol uses for these values. A value that is present but not
            // numeric makes Convert.ToInt32 throw before the try block, so busy is never set.
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sp = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wt = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            UInt32 loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Clears any earlier cancel request so that this run starts fresh.
            stop = false;

            // A new Protocol object is built per click, so no connection state carries over
            // between runs.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // The RS485 entry is parsed with Convert.ToBoolean, so only "True" or "False" (any
            // letter case) is accepted; other text throws.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string metertype = ini.ReadStrValue("Config", "MeterNo", "");
            string func = ini.ReadStrValue("Config", "PriAddr", "17");
            string opAdd = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baud);
            // Pads the two address values on the left with zeros to at least two characters: "5"
            // becomes "05", "17" stays "17", and an empty MeterAddr becomes "00"; longer strings
            // pass through unchanged.
            protocol.SetPara(func.PadLeft(2, '0'), opAdd.PadLeft(2, '0'), metertype);
            protocol.Password = password;
            // No high-level security key is set, so the session relies on the password from
            // sys.cfg.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sp;
            protocol.WaittingTime = wt;

            // Receives the handshake detail from ShakingHand; on failure it is translated and
            // shown in the error dialog.
            string shakeinfo = "";
            FormatData format = new FormatData();
            try
            {
                // busy and the wait cursor are set inside the try, so every exit path below,
                // including early returns, clears them in finally.
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                
                // The log line opens with a carriage return and ends with "......", so the Success
                // or Failure text written next lands on the same line.
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the handler logs the error, shows the dialog and returns;
                // finally still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref shakeinfo))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(lang.GetLanguage(shakeinfo));
                    return;
                }                
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            
                string strSql = string.Empty;
                string scode = string.Empty;
                string strResult = string.Empty;
                // One pass per parameter, 0 to 32, matching the 33 checkbox and text box pairs;
                // pass i handles CmdID 500000 + i.
                for (int i = 0; i < 33; i++)
                {
                    // Pumps pending UI messages so the log and text boxes repaint during a long
                    // read, which is also why the busy guard is needed.
                    Application.DoEvents();
                    // If stop has become true while messages were pumped, the handler returns
                    // early and finally still closes the port.
                    if (stop == true)
                        return;
                    // Set by the switch below to the CmdID of this pass, or left at 0 if the
                    // switch matches no case.
                    int intObis = 0;

                    // Each case skips to the next pass when its checkbox is unchecked, otherwise
                    // it records the CmdID and writes the item's label to the log as the start of
                    // a line.
                    switch (i)
                    {
                        case 0:
                            if (ck500000.Checked == false)
                                continue;
                            intObis = 500000;
                            main.WriteLogInRichedit(Color.Black, ck500000.Text + "......");
                            break;
                        case 1:
                            if (ck500001.Checked == false)
                                continue;
                            intObis = 500001;
                            main.WriteLogInRichedit(Color.Black, ck500001.Text + "......");
                            break;
                        case 2:
                            if (ck500002.Checked == false)
                                continue;
                            intObis = 500002;
                            main.WriteLogInRichedit(Color.Black, ck500002.Text + "......");
                            break;
                        case 3:
                            if (ck500003.Checked == false)
                                continue;
                            intObis = 500003;
                            main.WriteLogInRichedit(Color.Black, ck500003.Text + "......");
                            break;
                        case 4:
                            if (ck500004.Checked == false)
                                continue;
                            intObis = 500004;
                            main.WriteLogInRichedit(Color.Black, ck500004.Text + "......");
                            break;
                        case 5:
                            if (ck500005.Checked == false)
                                continue;
                            intObis = 500005;
                            main.WriteLogInRichedit(Color.Black, ck500005.Text + "......");
                            break;
                        case 6:
                            if (ck500006.Checked == false)
                                continue;
                            intObis = 500006;
                            main.WriteLogInRichedit(Color.Black, ck500006.Text + "......");
                            break;
                        case 7:
                            if (ck500007.Checked == false)
                                continue;
                            intObis = 500007;
                            main.WriteLogInRichedit(Color.Black, ck500007.Text + "......");
                            break;
                        case 8:
                            if (ck500008.Checked == false)
                                continue;
                            intObis = 500008;
                            main.WriteLogInRichedit(Color.Black, ck500008.Text + "......");
                            break;
                        case 9:
                            if (ck500009.Checked == false)
                                continue;
                            intObis = 500009;
                            main.WriteLogInRichedit(Color.Black, ck500009.Text + "......");
                            break;
                        case 10:
                            if (ck500010.Checked == false)
                                continue;
                            intObis = 500010;
                            main.WriteLogInRichedit(Color.Black, ck500010.Text + "......");
                            break;
                        case 11:
                            if (ck500011.Checked == false)
                                continue;
                            intObis = 500011;
                            main.WriteLogInRichedit(Color.Black, ck500011.Text + "......");
                            break;
                        case 12:
                            if (ck500012.Checked == false)
                                continue;
                            intObis = 500012;
                            main.WriteLogInRichedit(Color.Black, ck500012.Text + "......");
                            break;
                        case 13:
                            if (ck500013.Checked == false)
                                continue;
                            intObis = 500013;
                            main.WriteLogInRichedit(Color.Black, ck500013.Text + "......");
                            break;
                        case 14:
                            if (ck500014.Checked == false)
                                continue;
                            intObis = 500014;
                            main.WriteLogInRichedit(Color.Black, ck500014.Text + "......");
                            break;
                        case 15:
                            if (ck500015.Checked == false)
                                continue;
                            intObis = 500015;
                            main.WriteLogInRichedit(Color.Black, ck500015.Text + "......");
                            break;
                        case 16:
                            if (ck500016.Checked == false)
                                continue;
                            intObis = 500016;
                            main.WriteLogInRichedit(Color.Black, ck500016.Text + "......");
                            break;
                        case 17:
                            if (ck500017.Checked == false)
                                continue;
                            intObis = 500017;
                            main.WriteLogInRichedit(Color.Black, ck500017.Text + "......");
                            break;
                        case 18:
                            if (ck500018.Checked == false)
                                continue;
                            intObis = 500018;
                            main.WriteLogInRichedit(Color.Black, ck500018.Text + "......");
                            break;
                        case 19:
                            if (ck500019.Checked == false)
                                continue;
                            intObis = 500019;
                            main.WriteLogInRichedit(Color.Black, ck500019.Text + "......");
                            break;
                        case 20:
                            if (ck500020.Checked == false)
                                continue;
                            intObis = 500020;
                            main.WriteLogInRichedit(Color.Black, ck500020.Text + "......");
                            break;
                        case 21:
                            if (ck500021.Checked == false)
                                continue;
                            intObis = 500021;
                            main.WriteLogInRichedit(Color.Black, ck500021.Text + "......");
                            break;
                        case 22:
                            if (ck500022.Checked == false)
                                continue;
                            intObis = 500022;
                            main.WriteLogInRichedit(Color.Black, ck500022.Text + "......");
                            break;
                        case 23:
                            if (ck500023.Checked == false)
                                continue;
                            intObis = 500023;
                            main.WriteLogInRichedit(Color.Black, ck500023.Text + "......");
                            break;
                        case 24:
                            if (ck500024.Checked == false)
                                continue;
                            intObis = 500024;
                            main.WriteLogInRichedit(Color.Black, ck500024.Text + "......");
                            break;
                        case 25:
                            if (ck500025.Checked == false)
                                continue;
                            intObis = 500025;
                            main.WriteLogInRichedit(Color.Black, ck500025.Text + "......");
                            break;
                        case 26:
                            if (ck500026.Checked == false)
                                continue;
                            intObis = 500026;
                            main.WriteLogInRichedit(Color.Black, ck500026.Text + "......");
                            break;
                        case 27:
                            if (ck500027.Checked == false)
                                continue;
                            intObis = 500027;
                            main.WriteLogInRichedit(Color.Black, ck500027.Text + "......");
                            break;
                        case 28:
                            if (ck500028.Checked == false)
                                continue;
                            intObis = 500028;
                            main.WriteLogInRichedit(Color.Black, ck500028.Text + "......");
                            break;
                        case 29:
                            if (ck500029.Checked == false)
                                continue;
                            intObis = 500029;
                            main.WriteLogInRichedit(Color.Black, ck500029.Text + "......");
                            break;
                        case 30:
                            if (ck500030.Checked == false)
                                continue;
                            intObis = 500030;
                            main.WriteLogInRichedit(Color.Black, ck500030.Text + "......");
                            break;
                        case 31:
                            if (ck500031.Checked == false)
                                continue;
                            intObis = 500031;
                            main.WriteLogInRichedit(Color.Black, ck500031.Text + "......");
                            break;
                        case 32:
                            if (ck500032.Checked == false)
                                continue;
                            intObis = 500032;
                            main.WriteLogInRichedit(Color.Black, ck500032.Text + "......");
                            break;
                        default:
                            break;
                    }

                    // CmdID is inserted into the SQL text with string.Format; it is always an
                    // integer chosen by the switch above, never user text.
                    strSql = "Select * From Command_UZ Where CmdID={0}";
                    strSql = string.Format(strSql, intObis);
                    DataTable ob = database.GetTable(strSql);
                    // A CmdID with no Command_UZ row is skipped; the label already logged for it
                    // gets no Success or Failure suffix.
                    if (ob.Rows.Count == 0)
                        continue;

                    string DataCode = "";//数据标识
                    string DataValue = "";//数据内容
                    int CmdId = 0;
                    string Value = "";

                    //捞取OBIS
                    strSql = ob.Rows[0]["Obis"].ToString();
                    // The row's CmdID column is read into CmdId here.
                    CmdId =Convert.ToInt32( ob.Rows[0]["CmdID"].ToString());
                    string[] obis;
                    // The Obis column holds dot-separated decimal bytes; each part becomes two
                    // upper-case hex digits, so "0.0.96.1.0.255" becomes "0000600100FF". A part
                    // that is not numeric, or is greater than 255, makes Convert.ToByte throw out
                    // of the handler after finally runs.
                    obis = strSql.Split('.');
                    Value = "";
                    for (int iterator = 0; iterator < obis.Length; iterator++)
                    {
                        Value = Value + Convert.ToByte(obis[iterator]).ToString("X2");
                    }
                    // The command string is ClassID, then the OBIS hex, then Attribute, joined
                    // with no padding; ClassID "1" and Attribute "2" with the OBIS above give
                    // "10000600100FF2". Column values must already be in the form the meter
                    // expects.
                    scode = ob.Rows[0]["ClassID"].ToString() + Value + ob.Rows[0]["Attribute"].ToString();

                   
                    // Protocol builds the request from MeterCmd, so it is replaced before each
                    // Read; the same Protocol object serves every parameter in the run.
                    protocol.MeterCmd = scode;
                    strResult = protocol.Read();
                    // A null or empty reply counts as a failure: the error is logged, the text box
                    // keeps its old value, and the loop moves on to the next item instead of
                    // stopping.
                    if (strResult == "" || strResult == null)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    // Completes the log line that began with the item's label.
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // Same index-to-control mapping as the first switch: pass i writes the decoded
                    // DLMS value into txt500000 + i.
                    switch (i)
                    {
                        case 0:
                            this.txt500000.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 1:
                            this.txt500001.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 2:
                            this.txt500002.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 3:
                            this.txt500003.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 4:
                            this.txt500004.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 5:
                            this.txt500005.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 6:
                            this.txt500006.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 7:
                            this.txt500007.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 8:
                            this.txt500008.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 9:
                            this.txt500009.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 10:
                            this.txt500010.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 11:
                            this.txt500011.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 12:
                            this.txt500012.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 13:
                            this.txt500013.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 14:
                            this.txt500014.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 15:
                            this.txt500015.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 16:
                            this.txt500016.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 17:
                            this.txt500017.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 18:
                            this.txt500018.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 19:
                            this.txt500019.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 20:
                            this.txt500020.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 21:
                            this.txt500021.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 22:
                            this.txt500022.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 23:
                            this.txt500023.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 24:
                            this.txt500024.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 25:
                            this.txt500025.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 26:
                            this.txt500026.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 27:
                            this.txt500027.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 28:
                            this.txt500028.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 29:
                            this.txt500029.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 30:
                            this.txt500030.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 31:
                            this.txt500031.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        case 32:
                            this.txt500032.Text = format.GetDetailData_DLMS(strResult);
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                // Runs after success, handshake failure, cancel or exception, so the meter session
                // is reset and the serial port closed before the next click can open it again.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
            #endregion
        }
        /// <summary>
        /// Writes the text of each checked writable parameter to the meter, using the data type and
        /// write-or-action flag stored in its Command_UZ row.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Same re-entry guard as the read handler; a click during either operation is ignored.
            if (busy) return;
            #region 编程
            //create ini file
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sp = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wt = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            UInt32 loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            // Protocol setup repeats the read handler step for step, so a change to connection
            // settings must be made in both handlers.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string metertype = ini.ReadStrValue("Config", "MeterNo", "");
            string func = ini.ReadStrValue("Config", "PriAddr", "17");
            string opAdd = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baud);
            // Same zero padding as in the read handler: single-character addresses gain a leading
            // "0".
            protocol.SetPara(func.PadLeft(2, '0'), opAdd.PadLeft(2, '0'), metertype);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sp;
            protocol.WaittingTime = wt;

            string shakeinfo = "";
            FormatData format = new FormatData();
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                // A failed handshake returns before any write is attempted; finally still closes
                // the port.
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref shakeinfo))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(lang.GetLanguage(shakeinfo));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strSql = string.Empty;
                string scode = string.Empty;
                string strValue = string.Empty;
                string Value = string.Empty;

                // 15 passes, one per writable parameter; the list below matches exactly the text
                // boxes that the designer leaves editable (not ReadOnly).
                for (int i = 0; i < 15; i++)
                {
                    Application.DoEvents();
                    if (stop == true)
                        return;
                    int intObis = 0;
                    // Pass i maps to a fixed CmdID: 500003, 500007 to 500012, 500014, 500016 to
                    // 500018, then 500029 to 500032. An unchecked box skips its pass; a checked
                    // one logs its label and captures its text box content as the value to send.
                    switch (i)
                    {
                        case 0:
                            if (ck500003.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500003.Text + "......");
                            intObis = 500003;
                            // Text is taken as typed, with no trimming or checking;
                            // PackDlmsFormatData below decides how it is encoded.
                            Value = txt500003.Text;
                            break;
                        case 1:
                            if (ck500007.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500007.Text + "......");
                            intObis = 500007;
                            Value = txt500007.Text;
                            break;
                        case 2:
                            if (ck500008.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500008.Text + "......");
                            intObis = 500008;
                            Value = txt500008.Text;
                            break;
                        case 3:
                            if (ck500009.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500009.Text + "......");
                            intObis = 500009;
                            Value = txt500009.Text;
                            break;
                        case 4:
                            if (ck500010.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500010.Text + "......");
                            intObis = 500010;
                            Value = txt500010.Text;
                            break;
                        case 5:
                            if (ck500011.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500011.Text + "......");
                            intObis = 500011;
                            Value = txt500011.Text;
                            break;
                        case 6:
                            if (ck500012.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500012.Text + "......");
                            intObis = 500012;
                            Value = txt500012.Text;
                            break;
                        case 7:
                            if (ck500014.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500014.Text + "......");
                            intObis = 500014;
                            Value = txt500014.Text;
                            break;
                        case 8:
                            if (ck500016.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500016.Text + "......");
                            intObis = 500016;
                            Value = txt500016.Text;
                            break;
                        case 9:
                            if (ck500017.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500017.Text + "......");
                            intObis = 500017;
                            Value = txt500017.Text;
                            break;
                        case 10:
                            if (ck500018.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500018.Text + "......");
                            intObis = 500018;
                            Value = txt500018.Text;
                            break;
                        case 11:
                            if (ck500029.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500029.Text + "......");
                            intObis = 500029;
                            Value = txt500029.Text;
                            break;
                        case 12:
                            if (ck500030.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500030.Text + "......");
                            intObis = 500030;
                            Value = txt500030.Text;
                            break;
                        case 13:
                            if (ck500031.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500031.Text + "......");
                            intObis = 500031;
                            Value = txt500031.Text;
                            break;
                        case 14:
                            if (ck500032.Checked == false)
                                continue;
                            main.WriteLogInRichedit(Color.Black, ck500032.Text + "......");
                            intObis = 500032;
                            Value = txt500032.Text;
                            break;
                        default:
                            break;
                    }

                    // Looks up the command row by CmdID, exactly as the read handler does.
                    strSql = "Select * From Command_UZ Where CmdID={0}";
                    strSql = string.Format(strSql, intObis);
                    DataTable tb = database.GetTable(strSql);
                    // A missing row skips the item with no Success or Failure text added to its
                    // log line.
                    if (tb.Rows.Count == 0)
                        continue;

                    // DataType tells PackDlmsFormatData how to encode the typed text; a value that
                    // does not fit Int16 throws out of the handler.
                    int DataType = Convert.ToInt16(tb.Rows[0]["DataType"].ToString());
                    //捞取OBIS
                    strSql = tb.Rows[0]["Obis"].ToString();


                    string[] obis;
                    obis = strSql.Split('.');
                    strValue = "";
                    for (int iterator = 0; iterator < obis.Length; iterator++)
                    {
                        strValue = strValue + Convert.ToByte(obis[iterator]).ToString("X2");
                    }
                    // Command string is built as in the read handler: ClassID, the hex of each
                    // dotted OBIS byte, then Attribute.
                    scode = tb.Rows[0]["ClassID"].ToString() + strValue + tb.Rows[0]["Attribute"].ToString();


                    // Write_YN is copied into WriteOrAction, so the row decides which kind of
                    // request Write sends for this item.
                    protocol.WriteOrAction = Convert.ToInt16(tb.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = scode;
                    // The typed text is packed into DLMS format here, before Write is called,
                    // because Write sends whatever WriteData holds.
                    protocol.WriteData = format.PackDlmsFormatData(Value, DataType);
                    // Each item is written on its own request; a failure is logged and the loop
                    // continues with the next item.
                    bool result = protocol.Write();
                    if (result == false)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");

                    }
                    else
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                }

            }
            finally
            {
                // Same cleanup as the read handler: reset the meter, close the port, restore the
                // cursor and clear busy, whatever path left the try block.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
            #endregion
        }
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Sets every visible checkbox on panel1 to the state of "Select all"; the item checkboxes
        /// are all direct children of panel1, so all of them follow.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // panel1.Controls also holds ckAll itself; assigning ckAll its own state does not
            // change it, so CheckedChanged is not raised again.
            foreach (Control cc in panel1.Controls)
            {
                CheckBox ck = cc as CheckBox;
                // Text boxes, the button panel and other non-checkbox controls are skipped by the
                // as-cast returning null.
                if (ck != null)
                {
                    // Hidden checkboxes keep their current state, so any item hidden at run time
                    // is left out of a select-all.
                    if (ck.Visible == true)
                        ck.Checked = ckAll.Checked;
                }
            }
        }
        #endregion
    }
}
