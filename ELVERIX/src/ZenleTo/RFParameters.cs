/*
 * Reads and writes a fixed list of RF module parameters on a meter over a serial link, using the
 * DLMS mode of the Protocol class. Each parameter is a checkbox and textbox pair whose numeric
 * suffix is a CmdID in the Command_UZ table. That row's ClassID, OBIS code and Attribute are
 * joined into the hex command string sent to the meter. Both meter handlers load port and address
 * settings from sys.cfg, handshake, walk the checked items in a fixed order, and log every step
 * through the owning Main_ZenleTo window. A finally block then resets the meter and closes the
 * port. The Select all box sets every visible checkbox on the main panel to its own state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;


namespace ELVERIX.ZenleTo
{
    public class RFParameters : Form
    {
        /// <summary>
        /// Owning window that receives every progress and error line through WriteLogInRichedit. It
        /// is set only in the constructor and must not be null when either meter button is clicked.
        /// </summary>
        Main_ZenleTo main;
        /// <summary>
        /// Translates keys such as "Read", "Success", "Failure" and the protocol's error codes into
        /// display text. Captions and log lines all pass through it.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the modal error dialog when the handshake fails; later per-item failures are only
        /// logged, not shown in a dialog.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each meter handler and tested after Application.DoEvents on
        /// every loop pass. When it is true the handler returns at once, and its finally block
        /// still resets the meter and closes the port.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Supplies the Command_UZ rows that turn a CmdID into ClassID, OBIS, Attribute, DataType
        /// and Write_YN values; the database kind comes from DatabaseFunc.Kind.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from Config/MeterKind in sys.cfg when the form loads, with an empty string when
        /// the key is absent.
        /// </summary>
        private string _metertype = "";
        /// <summary>
        /// Designer container released in Dispose; it stays null unless the designer adds
        /// components to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// InitializeComponent must run before the two Enabled assignments, because the buttons do
        /// not exist until it has created them. canread and canwrite only set the starting state;
        /// each handler re-enables its own button in its finally block after a run.
        /// </summary>
        public RFParameters(Main_ZenleTo m,bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer captions of the two meter buttons with localized text; it is
        /// called from the Load handler, so it runs after InitializeComponent.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

        }
        /// <summary>
        /// Wired to the form's Load event in InitializeComponent. It localizes the captions,
        /// records the meter kind and sets the Export caption, which is set here but not in
        /// GetLocalLanguage.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // The configuration file is sys.cfg in the application's startup folder; both meter
            // handlers build the same path.
            iniFile.IniFileName  = iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = iniFile.ReadStrValue("Config", "MeterKind", "");
            btnExportCfg.Text = lang.GetLanguage("Export");

        }
        /// <summary>
        /// Reads every checked item from the meter in CmdID order 500000 to 500032 and shows each
        /// decoded value in the textbox with the same suffix. One meter session is opened per
        /// click, and items that fail are logged and skipped.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // The defaults apply when a key is missing: port COM1, 1200 baud, SleeppingTime 200
            // and WaittingTime 1500. A non-numeric value makes Convert throw here, before any port
            // is configured.
            string strCom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int nBaudrate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint n = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // A new Protocol object is built for each click, so no session state carries over from
            // an earlier read or write.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only "True" or "False" in any letter case; any other text
            // in the RS485 key throws.
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            // The default primary address is "17" when the key is missing from sys.cfg.
            string strPriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPass = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, nBaudrate);
            // PadLeft(2, '0') gives each address at least two characters: "5" becomes "05", ""
            // becomes "00", and "17" or longer values stay as they are.
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPass;
            // The session is set up with only the password from sys.cfg; the HLS key is explicitly
            // cleared.
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string strResult = "";
            FormatData format = new FormatData();
            // The try starts after the port is configured, so the finally block runs on every path
            // after this point. That includes handshake failure, stop, a thrown conversion and
            // normal completion.
            try
            {
                // Disabling the button keeps a second read from starting while DoEvents pumps
                // clicks during the loop.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // ShakingHand returns false on failure and puts a language key in strResult for
                // the dialog. The return below still goes through the finally block, so the port
                // is closed.
                if (!protocol.ShakingHand(ref strResult))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strResult));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSql = string.Empty;
                string strClassID = string.Empty;
                // Each k from 0 to 32 selects CmdID 500000 + k and its matching ck/txt controls.
                // An unchecked box makes continue skip to the next k, because continue inside a
                // switch acts on the enclosing for loop.
                for (int k = 0; k < 33; k++)
                {
                    // Lets the window repaint the log and handle other messages between meter
                    // requests, which can take up to the configured wait time each.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdID = 0;
                    switch (k)
                    {
                        case 0:
                            if (!ck500000.Checked)
                                continue;
                            cmdID = 500000;
                            main.WriteLogInRichedit(Color.Black, ck500000.Text + "......");
                            break;
                        case 1:
                            if (!ck500001.Checked)
                                continue;
                            cmdID = 500001;
                            main.WriteLogInRichedit(Color.Black, ck500001.Text + "......");
                            break;
                        case 2:
                            if (!ck500002.Checked)
                                continue;
                            cmdID = 500002;
                            main.WriteLogInRichedit(Color.Black, ck500002.Text + "......");
                            break;
                        case 3:
                            if (!ck500003.Checked)
                                continue;
                            cmdID = 500003;
                            main.WriteLogInRichedit(Color.Black, ck500003.Text + "......");
                            break;
                        case 4:
                            if (!ck500004.Checked)
                                continue;
                            cmdID = 500004;
                            main.WriteLogInRichedit(Color.Black, ck500004.Text + "......");
                            break;
                        case 5:
                            if (!ck500005.Checked)
                                continue;
                            cmdID = 500005;
                            main.WriteLogInRichedit(Color.Black, ck500005.Text + "......");
                            break;
                        case 6:
                            if (!ck500006.Checked)
                                continue;
                            cmdID = 500006;
                            main.WriteLogInRichedit(Color.Black, ck500006.Text + "......");
                            break;
                        case 7:
                            if (!ck500007.Checked)
                                continue;
                            cmdID = 500007;
                            main.WriteLogInRichedit(Color.Black, ck500007.Text + "......");
                            break;
                        case 8:
                            if (!ck500008.Checked)
                                continue;
                            cmdID = 500008;
                            main.WriteLogInRichedit(Color.Black, ck500008.Text + "......");
                            break;
                        case 9:
                            if (!ck500009.Checked)
                                continue;
                            cmdID = 500009;
                            main.WriteLogInRichedit(Color.Black, ck500009.Text + "......");
                            break;
                        case 10:
                            if (!ck500010.Checked)
                                continue;
                            cmdID = 500010;
                            main.WriteLogInRichedit(Color.Black, ck500010.Text + "......");
                            break;
                        case 11:
                            if (!ck500011.Checked)
                                continue;
                            cmdID = 500011;
                            main.WriteLogInRichedit(Color.Black, ck500011.Text + "......");
                            break;
                        case 12:
                            if (!ck500012.Checked)
                                continue;
                            cmdID = 500012;
                            main.WriteLogInRichedit(Color.Black, ck500012.Text + "......");
                            break;
                        case 13:
                            if (!ck500013.Checked)
                                continue;
                            cmdID = 500013;
                            main.WriteLogInRichedit(Color.Black, ck500013.Text + "......");
                            break;
                        case 14:
                            if (!ck500014.Checked)
                                continue;
                            cmdID = 500014;
                            main.WriteLogInRichedit(Color.Black, ck500014.Text + "......");
                            break;
                        case 15:
                            if (!ck500015.Checked)
                                continue;
                            cmdID = 500015;
                            main.WriteLogInRichedit(Color.Black, ck500015.Text + "......");
                            break;
                        case 16:
                            if (!ck500016.Checked)
                                continue;
                            cmdID = 500016;
                            main.WriteLogInRichedit(Color.Black, ck500016.Text + "......");
                            break;
                        case 17:
                            if (!ck500017.Checked)
                                continue;
                            cmdID = 500017;
                            main.WriteLogInRichedit(Color.Black, ck500017.Text + "......");
                            break;
                        case 18:
                            if (!ck500018.Checked)
                                continue;
                            cmdID = 500018;
                            main.WriteLogInRichedit(Color.Black, ck500018.Text + "......");
                            break;
                        case 19:
                            if (!ck500019.Checked)
                                continue;
                            cmdID = 500019;
                            main.WriteLogInRichedit(Color.Black, ck500019.Text + "......");
                            break;
                        case 20:
                            if (!ck500020.Checked)
                                continue;
                            cmdID = 500020;
                            main.WriteLogInRichedit(Color.Black, ck500020.Text + "......");
                            break;
                        case 21:
                            if (!ck500021.Checked)
                                continue;
                            cmdID = 500021;
                            main.WriteLogInRichedit(Color.Black, ck500021.Text + "......");
                            break;
                        case 22:
                            if (!ck500022.Checked)
                                continue;
                            cmdID = 500022;
                            main.WriteLogInRichedit(Color.Black, ck500022.Text + "......");
                            break;
                        case 23:
                            if (!ck500023.Checked)
                                continue;
                            cmdID = 500023;
                            main.WriteLogInRichedit(Color.Black, ck500023.Text + "......");
                            break;
                        case 24:
                            if (!ck500024.Checked)
                                continue;
                            cmdID = 500024;
                            main.WriteLogInRichedit(Color.Black, ck500024.Text + "......");
                            break;
                        case 25:
                            if (!ck500025.Checked)
                                continue;
                            cmdID = 500025;
                            main.WriteLogInRichedit(Color.Black, ck500025.Text + "......");
                            break;
                        case 26:
                            if (!ck500026.Checked)
                                continue;
                            cmdID = 500026;
                            main.WriteLogInRichedit(Color.Black, ck500026.Text + "......");
                            break;
                        case 27:
                            if (!ck500027.Checked)
                                continue;
                            cmdID = 500027;
                            main.WriteLogInRichedit(Color.Black, ck500027.Text + "......");
                            break;
                        case 28:
                            if (!ck500028.Checked)
                                continue;
                            cmdID = 500028;
                            main.WriteLogInRichedit(Color.Black, ck500028.Text + "......");
                            break;
                        case 29:
                            if (!ck500029.Checked)
                                continue;
                            cmdID = 500029;
                            main.WriteLogInRichedit(Color.Black, ck500029.Text + "......");
                            break;
                        case 30:
                            if (!ck500030.Checked)
                                continue;
                            cmdID = 500030;
                            main.WriteLogInRichedit(Color.Black, ck500030.Text + "......");
                            break;
                        case 31:
                            if (!ck500031.Checked)
                                continue;
                            cmdID = 500031;
                            main.WriteLogInRichedit(Color.Black, ck500031.Text + "......");
                            break;
                        case 32:
                            if (!ck500032.Checked)
                                continue;
                            cmdID = 500032;
                            main.WriteLogInRichedit(Color.Black, ck500032.Text + "......");
                            break;
                    }
                    // cmdID is an int, so k = 3 yields "Select * From Command_UZ Where
                    // CmdID=500003".
                    strSql = "Select * From Command_UZ Where CmdID={0}";
                    strSql = string.Format(strSql,cmdID);
                    DataTable tabCmd = database.GetTable(strSql);
                    // With no matching row the item is skipped silently, and the "......" log line
                    // written above gets no Success or Failure after it.
                    if (tabCmd.Rows.Count == 0)
                        continue;
                    string temp = "";
                   
                    // The OBIS column holds dot-separated decimal parts, and each becomes two
                    // uppercase hex digits. For example "0.0.96.1.0.255" becomes "0000600100FF". A
                    // part outside 0 to 255 makes Convert.ToByte throw, which ends the whole run
                    // through the finally block.
                    strClassID = tabCmd.Rows[0]["Obis"].ToString();
                    int nCmdID = Convert.ToInt32(tabCmd.Rows[0]["CmdID"].ToString());
                    string[] Obis = strClassID.Split('.'); ;
                    strClassID = "";
                    for (int j = 0; j < Obis.Length; j++)
                        strClassID += Convert.ToByte(Obis[j]).ToString("X2");
                    // The command string is ClassID, then the OBIS hex, then Attribute, each
                    // exactly as stored in the row, with no padding or separators added here.
                    strClassID = tabCmd.Rows[0]["ClassID"].ToString() + strClassID + tabCmd.Rows[0]["Attribute"].ToString();
                    protocol.MeterCmd = strClassID;
                    // An empty or null reply counts as failure. The error is logged, the textbox
                    // keeps its previous value, and the loop moves to the next item.
                    temp = protocol.Read();
                    if (string.IsNullOrEmpty(temp))
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                     // Uses the same k as the first switch to pick the textbox, so both switches
                     // must keep the same k-to-suffix mapping. GetDetailData_DLMS turns the raw
                     // reply into display text.
                     switch(k)
                    {
                        case 0:
                            txt500000.Text = format.GetDetailData_DLMS(temp); 
                            break;
                        case 1:
                           txt500001.Text = format.GetDetailData_DLMS(temp); 
                            break;
                        case 2:
                           txt500002.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 3:
                           txt500003.Text = format.GetDetailData_DLMS(temp); 
                            break;
                        case 4:
                           txt500004.Text = format.GetDetailData_DLMS(temp); 
                            break;
                        case 5:
                            txt500005.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 6:
                            txt500006.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 7:
                           txt500007.Text = format.GetDetailData_DLMS(temp); 
                            break;
                        case 8:
                            txt500008.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 9:
                            txt500009.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 10:
                            txt500010.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 11:
                            txt500011.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 12:
                            txt500012.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 13:
                            txt500013.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 14:
                            txt500014.Text =  format.GetDetailData_DLMS(temp);
                            break;
                        case 15:
                            txt500015.Text =  format.GetDetailData_DLMS(temp);
                            break;
                        case 16:
                            txt500016.Text =  format.GetDetailData_DLMS(temp);
                            break;
                        case 17:
                            txt500017.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 18:
                            txt500018.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 19:
                            txt500019.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 20:
                            txt500020.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 21:
                            txt500021.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 22:
                            txt500022.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 23:
                            txt500023.Text =  format.GetDetailData_DLMS(temp);
                            break;
                        case 24:
                            txt500024.Text =  format.GetDetailData_DLMS(temp);
                            break;
                        case 25:
                            txt500025.Text =  format.GetDetailData_DLMS(temp);
                            break;
                        case 26:
                            txt500026.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 27:
                            txt500027.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 28:
                            txt500028.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 29:
                            txt500029.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 30:
                            txt500030.Text = format.GetDetailData_DLMS(temp);
                            break;
                        case 31:
                            txt500031.Text =  format.GetDetailData_DLMS(temp);
                            break;
                        case 32:
                            txt500032.Text = format.GetDetailData_DLMS(temp);
                            break;
                    }
                }
            }
            finally
            {
                // ResetMeter is called before CloseCom, while the port is still open. The cursor
                // and the button are restored even when an exception leaves the loop.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
 

        }

        /// <summary>
        /// Writes the checked editable items from their textboxes to the meter in one session. The
        /// other items can only be read, and this handler ignores them even when they are checked.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int nBaudrate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint n = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPass = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, nBaudrate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPass;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;


            string strResult = "";
            FormatData format = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref strResult))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strResult));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSql = string.Empty;
                string strData = string.Empty;
                string strClassID = string.Empty;
                // The 15 values of k map to CmdIDs 500003, 500007 to 500012, 500014, 500016 to
                // 500018 and 500029 to 500032. These are the textboxes the designer leaves
                // editable, and a new writable item needs a case here with its suffix.
                for (int k = 0; k < 15; k++)
                {
                    // Same cooperative pause as in the read loop: the UI is serviced and stop is
                    // checked before each item is sent.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdID = 0;
                    switch (k)
                    {
                        case 0:
                            if (!ck500003.Checked)
                                continue;
                            cmdID = 500003;
                            main.WriteLogInRichedit(Color.Black, ck500003.Text + "......");
                            // The textbox text is used exactly as typed, including an empty
                            // string, and its encoding is left to PackDlmsFormatData.
                            strData = txt500003.Text;
                            break;
                        case 1:
                            if (!ck500007.Checked)
                                continue;
                            cmdID = 500007;
                            main.WriteLogInRichedit(Color.Black, ck500007.Text + "......");
                            strData = txt500007.Text;
                            break;
                        case 2:
                            if (!ck500008.Checked)
                                continue;
                            cmdID = 500008;
                            main.WriteLogInRichedit(Color.Black, ck500008.Text + "......");
                            strData = txt500008.Text;
                            break;
                        case 3:
                            if (!ck500009.Checked)
                                continue;
                            cmdID = 500009;
                            main.WriteLogInRichedit(Color.Black, ck500009.Text + "......");
                            strData = txt500009.Text;
                            break;
                        case 4:
                            if (!ck500010.Checked)
                                continue;
                            cmdID = 500010;
                            main.WriteLogInRichedit(Color.Black, ck500010.Text + "......");
                            strData = txt500010.Text;
                            break;
                        case 5:
                            if (!ck500011.Checked)
                                continue;
                            cmdID = 500011;
                            main.WriteLogInRichedit(Color.Black, ck500011.Text + "......");
                            strData = txt500011.Text;
                            break;
                        case 6:
                            if (!ck500012.Checked)
                                continue;
                            cmdID = 500012;
                            main.WriteLogInRichedit(Color.Black, ck500012.Text + "......");
                            strData = txt500012.Text;
                            break;
                        case 7:
                            if (!ck500014.Checked)
                                continue;
                            cmdID = 500014;
                            main.WriteLogInRichedit(Color.Black, ck500014.Text + "......");
                            strData = txt500014.Text;
                            break;
                        case 8:
                            if (!ck500016.Checked)
                                continue;
                            cmdID = 500016;
                            main.WriteLogInRichedit(Color.Black, ck500016.Text + "......");
                            strData = txt500016.Text;
                            break;
                        case 9:
                            if (!ck500017.Checked)
                                continue;
                            cmdID = 500017;
                            main.WriteLogInRichedit(Color.Black, ck500017.Text + "......");
                            strData = txt500017.Text;
                            break;
                        case 10:
                            if (!ck500018.Checked)
                                continue;
                            cmdID = 500018;
                            main.WriteLogInRichedit(Color.Black, ck500018.Text + "......");
                            strData = txt500018.Text;
                            break;
                        case 11:
                            if (!ck500029.Checked)
                                continue;
                            cmdID = 500029;
                            main.WriteLogInRichedit(Color.Black, ck500029.Text + "......");
                            strData = txt500029.Text;
                            break;
                        case 12:
                            if (!ck500030.Checked)
                                continue;
                            cmdID = 500030;
                            main.WriteLogInRichedit(Color.Black, ck500030.Text + "......");
                            strData = txt500030.Text;
                            break;
                        case 13:
                            if (!ck500031.Checked)
                                continue;
                            cmdID = 500031;
                            main.WriteLogInRichedit(Color.Black, ck500031.Text + "......");
                            strData = txt500031.Text;
                            break;
                        case 14:
                            if (!ck500032.Checked)
                                continue;
                            cmdID = 500032;
                            main.WriteLogInRichedit(Color.Black, ck500032.Text + "......");
                            strData = txt500032.Text;
                            break;
                    }
                    strSql = "Select * From Command_UZ Where CmdID={0}";
                    strSql = string.Format(strSql, cmdID);
                    DataTable tabCmd = database.GetTable(strSql);
                    if (tabCmd.Rows.Count == 0)
                        continue;
                    // DataType from the command row tells PackDlmsFormatData how to encode the
                    // text. A missing or non-numeric value throws and ends the run through the
                    // finally block.
                    int dataType = Convert.ToInt16(tabCmd.Rows[0]["DataType"].ToString());
                    strClassID = tabCmd.Rows[0]["Obis"].ToString();
                    string[] Obis = strClassID.Split('.'); ;
                    strClassID = "";
                    for (int j = 0; j < Obis.Length; j++)
                        strClassID += Convert.ToByte(Obis[j]).ToString("X2");
                    strClassID = tabCmd.Rows[0]["ClassID"].ToString() + strClassID + tabCmd.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN value sets the protocol's WriteOrAction mode for this
                    // item only, so items in one run can use different modes.
                    protocol.WriteOrAction = Convert.ToInt16(tabCmd.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = strClassID;
                    // The encoded data and the command string must both be set before Write is
                    // called, because Write takes them from the protocol object.
                    protocol.WriteData = format.PackDlmsFormatData(strData, dataType);
                    // A failed write is logged and the loop goes on to the next checked item, so
                    // one rejected value does not stop the remaining writes.
                    bool Result = protocol.Write();
                    if (!Result)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Same cleanup as the read handler: the meter is reset and the port closed on
                // every exit path, then the cursor and the Write button are restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
            return;
        }



        private void btnExportCfg_Click(object sender, EventArgs e)
        {
             
        }
        

        /// <summary>
        /// Only the direct children of panel1 are visited, and hidden checkboxes are left as they
        /// are. ckAll is itself in panel1 and gets its own value, which does not change Checked and
        /// so raises no second CheckedChanged.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in panel1.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null)
                    if (ck.Visible)
                        ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Standard form disposal: the designer container is released only on an explicit dispose,
        /// and the base class then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each checkbox sits at x 36 and its textbox at x 380 on the same
        /// 24-pixel row, starting at y 83 for suffix 500000. The ReadOnly flags decide which values
        /// the user can edit for writing. The button captions set here are replaced by
        /// GetLocalLanguage when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.ck500010 = new System.Windows.Forms.CheckBox();
            this.ck500009 = new System.Windows.Forms.CheckBox();
            this.ck500008 = new System.Windows.Forms.CheckBox();
            this.ck500007 = new System.Windows.Forms.CheckBox();
            this.ck500006 = new System.Windows.Forms.CheckBox();
            this.ck500005 = new System.Windows.Forms.CheckBox();
            this.ck500004 = new System.Windows.Forms.CheckBox();
            this.ck500003 = new System.Windows.Forms.CheckBox();
            this.ck500002 = new System.Windows.Forms.CheckBox();
            this.ck500001 = new System.Windows.Forms.CheckBox();
            this.txt500000 = new System.Windows.Forms.TextBox();
            this.ck500000 = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt500032 = new System.Windows.Forms.TextBox();
            this.txt500031 = new System.Windows.Forms.TextBox();
            this.txt500030 = new System.Windows.Forms.TextBox();
            this.txt500029 = new System.Windows.Forms.TextBox();
            this.txt500028 = new System.Windows.Forms.TextBox();
            this.txt500027 = new System.Windows.Forms.TextBox();
            this.txt500026 = new System.Windows.Forms.TextBox();
            this.txt500025 = new System.Windows.Forms.TextBox();
            this.txt500024 = new System.Windows.Forms.TextBox();
            this.txt500023 = new System.Windows.Forms.TextBox();
            this.txt500022 = new System.Windows.Forms.TextBox();
            this.txt500021 = new System.Windows.Forms.TextBox();
            this.txt500020 = new System.Windows.Forms.TextBox();
            this.txt500019 = new System.Windows.Forms.TextBox();
            this.txt500018 = new System.Windows.Forms.TextBox();
            this.txt500017 = new System.Windows.Forms.TextBox();
            this.txt500016 = new System.Windows.Forms.TextBox();
            this.txt500015 = new System.Windows.Forms.TextBox();
            this.txt500014 = new System.Windows.Forms.TextBox();
            this.txt500013 = new System.Windows.Forms.TextBox();
            this.txt500012 = new System.Windows.Forms.TextBox();
            this.txt500011 = new System.Windows.Forms.TextBox();
            this.txt500010 = new System.Windows.Forms.TextBox();
            this.txt500009 = new System.Windows.Forms.TextBox();
            this.txt500008 = new System.Windows.Forms.TextBox();
            this.txt500007 = new System.Windows.Forms.TextBox();
            this.txt500006 = new System.Windows.Forms.TextBox();
            this.txt500005 = new System.Windows.Forms.TextBox();
            this.txt500004 = new System.Windows.Forms.TextBox();
            this.txt500003 = new System.Windows.Forms.TextBox();
            this.txt500002 = new System.Windows.Forms.TextBox();
            this.txt500001 = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.ck500032 = new System.Windows.Forms.CheckBox();
            this.ck500031 = new System.Windows.Forms.CheckBox();
            this.ck500030 = new System.Windows.Forms.CheckBox();
            this.ck500029 = new System.Windows.Forms.CheckBox();
            this.ck500028 = new System.Windows.Forms.CheckBox();
            this.ck500027 = new System.Windows.Forms.CheckBox();
            this.ck500026 = new System.Windows.Forms.CheckBox();
            this.ck500025 = new System.Windows.Forms.CheckBox();
            this.ck500024 = new System.Windows.Forms.CheckBox();
            this.ck500023 = new System.Windows.Forms.CheckBox();
            this.ck500022 = new System.Windows.Forms.CheckBox();
            this.ck500021 = new System.Windows.Forms.CheckBox();
            this.ck500020 = new System.Windows.Forms.CheckBox();
            this.ck500019 = new System.Windows.Forms.CheckBox();
            this.ck500011 = new System.Windows.Forms.CheckBox();
            this.ck500018 = new System.Windows.Forms.CheckBox();
            this.ck500012 = new System.Windows.Forms.CheckBox();
            this.ck500017 = new System.Windows.Forms.CheckBox();
            this.ck500013 = new System.Windows.Forms.CheckBox();
            this.ck500016 = new System.Windows.Forms.CheckBox();
            this.ck500014 = new System.Windows.Forms.CheckBox();
            this.ck500015 = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(22, 59);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(71, 18);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // ck500010
            // 
            this.ck500010.AutoSize = true;
            this.ck500010.Location = new System.Drawing.Point(36, 323);
            this.ck500010.Name = "ck500010";
            this.ck500010.Size = new System.Drawing.Size(221, 18);
            this.ck500010.TabIndex = 106;
            this.ck500010.Text = "RF module ending network thresold";
            this.ck500010.UseVisualStyleBackColor = true;
            // 
            // ck500009
            // 
            this.ck500009.AutoSize = true;
            this.ck500009.Location = new System.Drawing.Point(36, 299);
            this.ck500009.Name = "ck500009";
            this.ck500009.Size = new System.Drawing.Size(264, 18);
            this.ck500009.TabIndex = 104;
            this.ck500009.Text = "RF module adding neighbour node thresold";
            this.ck500009.UseVisualStyleBackColor = true;
            // 
            // ck500008
            // 
            this.ck500008.AutoSize = true;
            this.ck500008.Location = new System.Drawing.Point(36, 275);
            this.ck500008.Name = "ck500008";
            this.ck500008.Size = new System.Drawing.Size(240, 18);
            this.ck500008.TabIndex = 102;
            this.ck500008.Text = "RF module sending length of percursor ";
            this.ck500008.UseVisualStyleBackColor = true;
            // 
            // ck500007
            // 
            this.ck500007.AutoSize = true;
            this.ck500007.Location = new System.Drawing.Point(36, 251);
            this.ck500007.Name = "ck500007";
            this.ck500007.Size = new System.Drawing.Size(258, 18);
            this.ck500007.TabIndex = 100;
            this.ck500007.Text = "RF for DCU and on-board conduction power";
            this.ck500007.UseVisualStyleBackColor = true;
            // 
            // ck500006
            // 
            this.ck500006.AutoSize = true;
            this.ck500006.Location = new System.Drawing.Point(36, 227);
            this.ck500006.Name = "ck500006";
            this.ck500006.Size = new System.Drawing.Size(166, 18);
            this.ck500006.TabIndex = 98;
            this.ck500006.Text = "RF module relay message";
            this.ck500006.UseVisualStyleBackColor = true;
            // 
            // ck500005
            // 
            this.ck500005.AutoSize = true;
            this.ck500005.Location = new System.Drawing.Point(36, 203);
            this.ck500005.Name = "ck500005";
            this.ck500005.Size = new System.Drawing.Size(167, 18);
            this.ck500005.TabIndex = 96;
            this.ck500005.Text = "RF module working status";
            this.ck500005.UseVisualStyleBackColor = true;
            // 
            // ck500004
            // 
            this.ck500004.AutoSize = true;
            this.ck500004.Location = new System.Drawing.Point(36, 179);
            this.ck500004.Name = "ck500004";
            this.ck500004.Size = new System.Drawing.Size(112, 18);
            this.ck500004.TabIndex = 94;
            this.ck500004.Text = "RF-DCU address";
            this.ck500004.UseVisualStyleBackColor = true;
            // 
            // ck500003
            // 
            this.ck500003.AutoSize = true;
            this.ck500003.Location = new System.Drawing.Point(36, 155);
            this.ck500003.Name = "ck500003";
            this.ck500003.Size = new System.Drawing.Size(196, 18);
            this.ck500003.TabIndex = 92;
            this.ck500003.Text = "RF module self-checking status";
            this.ck500003.UseVisualStyleBackColor = true;
            // 
            // ck500002
            // 
            this.ck500002.AutoSize = true;
            this.ck500002.Location = new System.Drawing.Point(36, 131);
            this.ck500002.Name = "ck500002";
            this.ck500002.Size = new System.Drawing.Size(130, 18);
            this.ck500002.TabIndex = 90;
            this.ck500002.Text = "RF protocol version";
            this.ck500002.UseVisualStyleBackColor = true;
            // 
            // ck500001
            // 
            this.ck500001.AutoSize = true;
            this.ck500001.Location = new System.Drawing.Point(36, 107);
            this.ck500001.Name = "ck500001";
            this.ck500001.Size = new System.Drawing.Size(206, 18);
            this.ck500001.TabIndex = 88;
            this.ck500001.Text = "RF small board hardware version";
            this.ck500001.UseVisualStyleBackColor = true;
            // 
            // txt500000
            // 
            this.txt500000.Location = new System.Drawing.Point(380, 81);
            this.txt500000.Name = "txt500000";
            this.txt500000.ReadOnly = true;
            this.txt500000.Size = new System.Drawing.Size(122, 22);
            this.txt500000.TabIndex = 87;
            // 
            // ck500000
            // 
            this.ck500000.AutoSize = true;
            this.ck500000.Location = new System.Drawing.Point(36, 83);
            this.ck500000.Name = "ck500000";
            this.ck500000.Size = new System.Drawing.Size(279, 18);
            this.ck500000.TabIndex = 86;
            this.ck500000.Text = "RF through connection board hardware version";
            this.ck500000.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.txt500032);
            this.panel1.Controls.Add(this.txt500031);
            this.panel1.Controls.Add(this.txt500030);
            this.panel1.Controls.Add(this.txt500029);
            this.panel1.Controls.Add(this.txt500028);
            this.panel1.Controls.Add(this.txt500027);
            this.panel1.Controls.Add(this.txt500026);
            this.panel1.Controls.Add(this.txt500025);
            this.panel1.Controls.Add(this.txt500024);
            this.panel1.Controls.Add(this.txt500023);
            this.panel1.Controls.Add(this.txt500022);
            this.panel1.Controls.Add(this.txt500021);
            this.panel1.Controls.Add(this.txt500020);
            this.panel1.Controls.Add(this.txt500019);
            this.panel1.Controls.Add(this.txt500018);
            this.panel1.Controls.Add(this.txt500017);
            this.panel1.Controls.Add(this.txt500016);
            this.panel1.Controls.Add(this.txt500015);
            this.panel1.Controls.Add(this.txt500014);
            this.panel1.Controls.Add(this.txt500013);
            this.panel1.Controls.Add(this.txt500012);
            this.panel1.Controls.Add(this.txt500011);
            this.panel1.Controls.Add(this.txt500010);
            this.panel1.Controls.Add(this.txt500009);
            this.panel1.Controls.Add(this.txt500008);
            this.panel1.Controls.Add(this.txt500007);
            this.panel1.Controls.Add(this.txt500006);
            this.panel1.Controls.Add(this.txt500005);
            this.panel1.Controls.Add(this.txt500004);
            this.panel1.Controls.Add(this.txt500003);
            this.panel1.Controls.Add(this.txt500002);
            this.panel1.Controls.Add(this.txt500001);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.ck500032);
            this.panel1.Controls.Add(this.ckAll);
            this.panel1.Controls.Add(this.ck500031);
            this.panel1.Controls.Add(this.ck500000);
            this.panel1.Controls.Add(this.ck500030);
            this.panel1.Controls.Add(this.txt500000);
            this.panel1.Controls.Add(this.ck500029);
            this.panel1.Controls.Add(this.ck500001);
            this.panel1.Controls.Add(this.ck500028);
            this.panel1.Controls.Add(this.ck500002);
            this.panel1.Controls.Add(this.ck500027);
            this.panel1.Controls.Add(this.ck500003);
            this.panel1.Controls.Add(this.ck500026);
            this.panel1.Controls.Add(this.ck500004);
            this.panel1.Controls.Add(this.ck500025);
            this.panel1.Controls.Add(this.ck500005);
            this.panel1.Controls.Add(this.ck500024);
            this.panel1.Controls.Add(this.ck500006);
            this.panel1.Controls.Add(this.ck500023);
            this.panel1.Controls.Add(this.ck500007);
            this.panel1.Controls.Add(this.ck500022);
            this.panel1.Controls.Add(this.ck500008);
            this.panel1.Controls.Add(this.ck500021);
            this.panel1.Controls.Add(this.ck500009);
            this.panel1.Controls.Add(this.ck500020);
            this.panel1.Controls.Add(this.ck500010);
            this.panel1.Controls.Add(this.ck500019);
            this.panel1.Controls.Add(this.ck500011);
            this.panel1.Controls.Add(this.ck500018);
            this.panel1.Controls.Add(this.ck500012);
            this.panel1.Controls.Add(this.ck500017);
            this.panel1.Controls.Add(this.ck500013);
            this.panel1.Controls.Add(this.ck500016);
            this.panel1.Controls.Add(this.ck500014);
            this.panel1.Controls.Add(this.ck500015);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(734, 878);
            this.panel1.TabIndex = 3;
            // 
            // txt500032
            // 
            this.txt500032.Location = new System.Drawing.Point(380, 849);
            this.txt500032.Name = "txt500032";
            this.txt500032.Size = new System.Drawing.Size(122, 22);
            this.txt500032.TabIndex = 161;
            // 
            // txt500031
            // 
            this.txt500031.Location = new System.Drawing.Point(380, 825);
            this.txt500031.Name = "txt500031";
            this.txt500031.Size = new System.Drawing.Size(122, 22);
            this.txt500031.TabIndex = 160;
            // 
            // txt500030
            // 
            this.txt500030.Location = new System.Drawing.Point(380, 801);
            this.txt500030.Name = "txt500030";
            this.txt500030.Size = new System.Drawing.Size(122, 22);
            this.txt500030.TabIndex = 159;
            // 
            // txt500029
            // 
            this.txt500029.Location = new System.Drawing.Point(380, 777);
            this.txt500029.Name = "txt500029";
            this.txt500029.Size = new System.Drawing.Size(122, 22);
            this.txt500029.TabIndex = 158;
            // 
            // txt500028
            // 
            this.txt500028.Location = new System.Drawing.Point(380, 753);
            this.txt500028.Name = "txt500028";
            this.txt500028.ReadOnly = true;
            this.txt500028.Size = new System.Drawing.Size(122, 22);
            this.txt500028.TabIndex = 157;
            // 
            // txt500027
            // 
            this.txt500027.Location = new System.Drawing.Point(380, 729);
            this.txt500027.Name = "txt500027";
            this.txt500027.ReadOnly = true;
            this.txt500027.Size = new System.Drawing.Size(122, 22);
            this.txt500027.TabIndex = 156;
            // 
            // txt500026
            // 
            this.txt500026.Location = new System.Drawing.Point(380, 705);
            this.txt500026.Name = "txt500026";
            this.txt500026.ReadOnly = true;
            this.txt500026.Size = new System.Drawing.Size(122, 22);
            this.txt500026.TabIndex = 155;
            // 
            // txt500025
            // 
            this.txt500025.Location = new System.Drawing.Point(380, 681);
            this.txt500025.Name = "txt500025";
            this.txt500025.ReadOnly = true;
            this.txt500025.Size = new System.Drawing.Size(122, 22);
            this.txt500025.TabIndex = 154;
            // 
            // txt500024
            // 
            this.txt500024.Location = new System.Drawing.Point(380, 657);
            this.txt500024.Name = "txt500024";
            this.txt500024.ReadOnly = true;
            this.txt500024.Size = new System.Drawing.Size(122, 22);
            this.txt500024.TabIndex = 153;
            // 
            // txt500023
            // 
            this.txt500023.Location = new System.Drawing.Point(380, 633);
            this.txt500023.Name = "txt500023";
            this.txt500023.ReadOnly = true;
            this.txt500023.Size = new System.Drawing.Size(122, 22);
            this.txt500023.TabIndex = 152;
            // 
            // txt500022
            // 
            this.txt500022.Location = new System.Drawing.Point(380, 609);
            this.txt500022.Name = "txt500022";
            this.txt500022.ReadOnly = true;
            this.txt500022.Size = new System.Drawing.Size(122, 22);
            this.txt500022.TabIndex = 151;
            // 
            // txt500021
            // 
            this.txt500021.Location = new System.Drawing.Point(380, 585);
            this.txt500021.Name = "txt500021";
            this.txt500021.ReadOnly = true;
            this.txt500021.Size = new System.Drawing.Size(122, 22);
            this.txt500021.TabIndex = 150;
            // 
            // txt500020
            // 
            this.txt500020.Location = new System.Drawing.Point(380, 561);
            this.txt500020.Name = "txt500020";
            this.txt500020.ReadOnly = true;
            this.txt500020.Size = new System.Drawing.Size(122, 22);
            this.txt500020.TabIndex = 149;
            // 
            // txt500019
            // 
            this.txt500019.Location = new System.Drawing.Point(380, 537);
            this.txt500019.Name = "txt500019";
            this.txt500019.ReadOnly = true;
            this.txt500019.Size = new System.Drawing.Size(122, 22);
            this.txt500019.TabIndex = 148;
            // 
            // txt500018
            // 
            this.txt500018.Location = new System.Drawing.Point(380, 513);
            this.txt500018.Name = "txt500018";
            this.txt500018.Size = new System.Drawing.Size(122, 22);
            this.txt500018.TabIndex = 147;
            // 
            // txt500017
            // 
            this.txt500017.Location = new System.Drawing.Point(380, 489);
            this.txt500017.Name = "txt500017";
            this.txt500017.Size = new System.Drawing.Size(122, 22);
            this.txt500017.TabIndex = 146;
            // 
            // txt500016
            // 
            this.txt500016.Location = new System.Drawing.Point(380, 465);
            this.txt500016.Name = "txt500016";
            this.txt500016.Size = new System.Drawing.Size(122, 22);
            this.txt500016.TabIndex = 145;
            // 
            // txt500015
            // 
            this.txt500015.Location = new System.Drawing.Point(380, 441);
            this.txt500015.Name = "txt500015";
            this.txt500015.ReadOnly = true;
            this.txt500015.Size = new System.Drawing.Size(122, 22);
            this.txt500015.TabIndex = 144;
            // 
            // txt500014
            // 
            this.txt500014.Location = new System.Drawing.Point(380, 417);
            this.txt500014.Name = "txt500014";
            this.txt500014.Size = new System.Drawing.Size(122, 22);
            this.txt500014.TabIndex = 143;
            // 
            // txt500013
            // 
            this.txt500013.Location = new System.Drawing.Point(380, 393);
            this.txt500013.Name = "txt500013";
            this.txt500013.ReadOnly = true;
            this.txt500013.Size = new System.Drawing.Size(122, 22);
            this.txt500013.TabIndex = 142;
            // 
            // txt500012
            // 
            this.txt500012.Location = new System.Drawing.Point(380, 369);
            this.txt500012.Name = "txt500012";
            this.txt500012.Size = new System.Drawing.Size(122, 22);
            this.txt500012.TabIndex = 141;
            // 
            // txt500011
            // 
            this.txt500011.Location = new System.Drawing.Point(380, 345);
            this.txt500011.Name = "txt500011";
            this.txt500011.Size = new System.Drawing.Size(122, 22);
            this.txt500011.TabIndex = 140;
            // 
            // txt500010
            // 
            this.txt500010.Location = new System.Drawing.Point(380, 321);
            this.txt500010.Name = "txt500010";
            this.txt500010.Size = new System.Drawing.Size(122, 22);
            this.txt500010.TabIndex = 139;
            // 
            // txt500009
            // 
            this.txt500009.Location = new System.Drawing.Point(380, 297);
            this.txt500009.Name = "txt500009";
            this.txt500009.Size = new System.Drawing.Size(122, 22);
            this.txt500009.TabIndex = 138;
            // 
            // txt500008
            // 
            this.txt500008.Location = new System.Drawing.Point(380, 273);
            this.txt500008.Name = "txt500008";
            this.txt500008.Size = new System.Drawing.Size(122, 22);
            this.txt500008.TabIndex = 137;
            // 
            // txt500007
            // 
            this.txt500007.Location = new System.Drawing.Point(380, 249);
            this.txt500007.Name = "txt500007";
            this.txt500007.Size = new System.Drawing.Size(122, 22);
            this.txt500007.TabIndex = 136;
            // 
            // txt500006
            // 
            this.txt500006.Location = new System.Drawing.Point(380, 225);
            this.txt500006.Name = "txt500006";
            this.txt500006.ReadOnly = true;
            this.txt500006.Size = new System.Drawing.Size(122, 22);
            this.txt500006.TabIndex = 135;
            // 
            // txt500005
            // 
            this.txt500005.Location = new System.Drawing.Point(380, 201);
            this.txt500005.Name = "txt500005";
            this.txt500005.ReadOnly = true;
            this.txt500005.Size = new System.Drawing.Size(122, 22);
            this.txt500005.TabIndex = 134;
            // 
            // txt500004
            // 
            this.txt500004.Location = new System.Drawing.Point(380, 177);
            this.txt500004.Name = "txt500004";
            this.txt500004.ReadOnly = true;
            this.txt500004.Size = new System.Drawing.Size(122, 22);
            this.txt500004.TabIndex = 133;
            // 
            // txt500003
            // 
            this.txt500003.Location = new System.Drawing.Point(380, 153);
            this.txt500003.Name = "txt500003";
            this.txt500003.Size = new System.Drawing.Size(122, 22);
            this.txt500003.TabIndex = 132;
            // 
            // txt500002
            // 
            this.txt500002.Location = new System.Drawing.Point(380, 129);
            this.txt500002.Name = "txt500002";
            this.txt500002.ReadOnly = true;
            this.txt500002.Size = new System.Drawing.Size(122, 22);
            this.txt500002.TabIndex = 131;
            // 
            // txt500001
            // 
            this.txt500001.Location = new System.Drawing.Point(380, 105);
            this.txt500001.Name = "txt500001";
            this.txt500001.ReadOnly = true;
            this.txt500001.Size = new System.Drawing.Size(122, 22);
            this.txt500001.TabIndex = 130;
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
            this.panel2.Size = new System.Drawing.Size(734, 42);
            this.panel2.TabIndex = 129;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(217, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 83;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = ELVERIX.Properties.Resources.png_1130;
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
            this.btnReadMeter.Image = ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // ck500032
            // 
            this.ck500032.AutoSize = true;
            this.ck500032.Location = new System.Drawing.Point(36, 851);
            this.ck500032.Name = "ck500032";
            this.ck500032.Size = new System.Drawing.Size(215, 18);
            this.ck500032.TabIndex = 128;
            this.ck500032.Text = "RF module enter network thresold ";
            this.ck500032.UseVisualStyleBackColor = true;
            // 
            // ck500031
            // 
            this.ck500031.AutoSize = true;
            this.ck500031.Location = new System.Drawing.Point(36, 827);
            this.ck500031.Name = "ck500031";
            this.ck500031.Size = new System.Drawing.Size(168, 18);
            this.ck500031.TabIndex = 127;
            this.ck500031.Text = "RF module reset to factory";
            this.ck500031.UseVisualStyleBackColor = true;
            // 
            // ck500030
            // 
            this.ck500030.AutoSize = true;
            this.ck500030.Location = new System.Drawing.Point(36, 803);
            this.ck500030.Name = "ck500030";
            this.ck500030.Size = new System.Drawing.Size(168, 18);
            this.ck500030.TabIndex = 126;
            this.ck500030.Text = "RF module install request";
            this.ck500030.UseVisualStyleBackColor = true;
            // 
            // ck500029
            // 
            this.ck500029.AutoSize = true;
            this.ck500029.Location = new System.Drawing.Point(36, 779);
            this.ck500029.Name = "ck500029";
            this.ck500029.Size = new System.Drawing.Size(227, 18);
            this.ck500029.TabIndex = 125;
            this.ck500029.Text = "RF table of neighbour node message";
            this.ck500029.UseVisualStyleBackColor = true;
            // 
            // ck500028
            // 
            this.ck500028.AutoSize = true;
            this.ck500028.Location = new System.Drawing.Point(36, 755);
            this.ck500028.Name = "ck500028";
            this.ck500028.Size = new System.Drawing.Size(233, 18);
            this.ck500028.TabIndex = 124;
            this.ck500028.Text = "RF valid communication time last time";
            this.ck500028.UseVisualStyleBackColor = true;
            // 
            // ck500027
            // 
            this.ck500027.AutoSize = true;
            this.ck500027.Location = new System.Drawing.Point(36, 731);
            this.ck500027.Name = "ck500027";
            this.ck500027.Size = new System.Drawing.Size(205, 18);
            this.ck500027.TabIndex = 123;
            this.ck500027.Text = "RF ending network time last time";
            this.ck500027.UseVisualStyleBackColor = true;
            // 
            // ck500026
            // 
            this.ck500026.AutoSize = true;
            this.ck500026.Location = new System.Drawing.Point(36, 707);
            this.ck500026.Name = "ck500026";
            this.ck500026.Size = new System.Drawing.Size(148, 18);
            this.ck500026.TabIndex = 122;
            this.ck500026.Text = "RF login time last time";
            this.ck500026.UseVisualStyleBackColor = true;
            // 
            // ck500025
            // 
            this.ck500025.AutoSize = true;
            this.ck500025.Location = new System.Drawing.Point(36, 683);
            this.ck500025.Name = "ck500025";
            this.ck500025.Size = new System.Drawing.Size(341, 18);
            this.ck500025.TabIndex = 121;
            this.ck500025.Text = "RF module received the most signal strength last ten time";
            this.ck500025.UseVisualStyleBackColor = true;
            // 
            // ck500024
            // 
            this.ck500024.AutoSize = true;
            this.ck500024.Location = new System.Drawing.Point(36, 659);
            this.ck500024.Name = "ck500024";
            this.ck500024.Size = new System.Drawing.Size(342, 18);
            this.ck500024.TabIndex = 120;
            this.ck500024.Text = "RF module received the least signal strength last ten time";
            this.ck500024.UseVisualStyleBackColor = true;
            // 
            // ck500023
            // 
            this.ck500023.AutoSize = true;
            this.ck500023.Location = new System.Drawing.Point(36, 635);
            this.ck500023.Name = "ck500023";
            this.ck500023.Size = new System.Drawing.Size(336, 18);
            this.ck500023.TabIndex = 119;
            this.ck500023.Text = "RF module received average signal strength last ten time";
            this.ck500023.UseVisualStyleBackColor = true;
            // 
            // ck500022
            // 
            this.ck500022.AutoSize = true;
            this.ck500022.Location = new System.Drawing.Point(36, 611);
            this.ck500022.Name = "ck500022";
            this.ck500022.Size = new System.Drawing.Size(299, 18);
            this.ck500022.TabIndex = 118;
            this.ck500022.Text = "RF module received valid signal strength last time";
            this.ck500022.UseVisualStyleBackColor = true;
            // 
            // ck500021
            // 
            this.ck500021.AutoSize = true;
            this.ck500021.Location = new System.Drawing.Point(36, 587);
            this.ck500021.Name = "ck500021";
            this.ck500021.Size = new System.Drawing.Size(183, 18);
            this.ck500021.TabIndex = 117;
            this.ck500021.Text = "RF module channel message";
            this.ck500021.UseVisualStyleBackColor = true;
            // 
            // ck500020
            // 
            this.ck500020.AutoSize = true;
            this.ck500020.Location = new System.Drawing.Point(36, 563);
            this.ck500020.Name = "ck500020";
            this.ck500020.Size = new System.Drawing.Size(259, 18);
            this.ck500020.TabIndex = 116;
            this.ck500020.Text = "RF module design capacity of install meter";
            this.ck500020.UseVisualStyleBackColor = true;
            // 
            // ck500019
            // 
            this.ck500019.AutoSize = true;
            this.ck500019.Location = new System.Drawing.Point(36, 539);
            this.ck500019.Name = "ck500019";
            this.ck500019.Size = new System.Drawing.Size(246, 18);
            this.ck500019.TabIndex = 115;
            this.ck500019.Text = "RF module valid time of fast auto install";
            this.ck500019.UseVisualStyleBackColor = true;
            // 
            // ck500011
            // 
            this.ck500011.AutoSize = true;
            this.ck500011.Location = new System.Drawing.Point(36, 347);
            this.ck500011.Name = "ck500011";
            this.ck500011.Size = new System.Drawing.Size(207, 18);
            this.ck500011.TabIndex = 107;
            this.ck500011.Text = "RF module saving router thresold";
            this.ck500011.UseVisualStyleBackColor = true;
            // 
            // ck500018
            // 
            this.ck500018.AutoSize = true;
            this.ck500018.Location = new System.Drawing.Point(36, 515);
            this.ck500018.Name = "ck500018";
            this.ck500018.Size = new System.Drawing.Size(307, 18);
            this.ck500018.TabIndex = 114;
            this.ck500018.Text = "RF module sending circle period of fast auto install";
            this.ck500018.UseVisualStyleBackColor = true;
            // 
            // ck500012
            // 
            this.ck500012.AutoSize = true;
            this.ck500012.Location = new System.Drawing.Point(36, 371);
            this.ck500012.Name = "ck500012";
            this.ck500012.Size = new System.Drawing.Size(306, 18);
            this.ck500012.TabIndex = 108;
            this.ck500012.Text = "RF module invalid time thresold  of ending network";
            this.ck500012.UseVisualStyleBackColor = true;
            // 
            // ck500017
            // 
            this.ck500017.AutoSize = true;
            this.ck500017.Location = new System.Drawing.Point(36, 491);
            this.ck500017.Name = "ck500017";
            this.ck500017.Size = new System.Drawing.Size(343, 18);
            this.ck500017.TabIndex = 113;
            this.ck500017.Text = "RF module circle period of command and power-on install";
            this.ck500017.UseVisualStyleBackColor = true;
            // 
            // ck500013
            // 
            this.ck500013.AutoSize = true;
            this.ck500013.Location = new System.Drawing.Point(36, 395);
            this.ck500013.Name = "ck500013";
            this.ck500013.Size = new System.Drawing.Size(297, 18);
            this.ck500013.TabIndex = 109;
            this.ck500013.Text = "RF module invalid time of communication number";
            this.ck500013.UseVisualStyleBackColor = true;
            // 
            // ck500016
            // 
            this.ck500016.AutoSize = true;
            this.ck500016.Location = new System.Drawing.Point(36, 467);
            this.ck500016.Name = "ck500016";
            this.ck500016.Size = new System.Drawing.Size(224, 18);
            this.ck500016.TabIndex = 112;
            this.ck500016.Text = "RF module lock frequency point time";
            this.ck500016.UseVisualStyleBackColor = true;
            // 
            // ck500014
            // 
            this.ck500014.AutoSize = true;
            this.ck500014.Location = new System.Drawing.Point(36, 419);
            this.ck500014.Name = "ck500014";
            this.ck500014.Size = new System.Drawing.Size(294, 18);
            this.ck500014.TabIndex = 110;
            this.ck500014.Text = "RF module valid communication number thresold";
            this.ck500014.UseVisualStyleBackColor = true;
            // 
            // ck500015
            // 
            this.ck500015.AutoSize = true;
            this.ck500015.Location = new System.Drawing.Point(36, 443);
            this.ck500015.Name = "ck500015";
            this.ck500015.Size = new System.Drawing.Size(245, 18);
            this.ck500015.TabIndex = 111;
            this.ck500015.Text = "RF module valid communication number";
            this.ck500015.UseVisualStyleBackColor = true;
            // 
            // RFParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(734, 878);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "RFParameters";
            this.Text = "RF Parameters";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Master checkbox; its CheckedChanged handler copies its state to the other visible
        /// checkboxes in panel1.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Each ck/txt field pair shares a suffix equal to a Command_UZ CmdID, and both meter
        /// handlers address the controls by that suffix.
        /// </summary>
        private System.Windows.Forms.CheckBox ck500000;
        private System.Windows.Forms.TextBox txt500000;
        private System.Windows.Forms.CheckBox ck500005;
        private System.Windows.Forms.CheckBox ck500004;
        private System.Windows.Forms.CheckBox ck500003;
        private System.Windows.Forms.CheckBox ck500002;
        private System.Windows.Forms.CheckBox ck500001;
        private System.Windows.Forms.CheckBox ck500010;
        private System.Windows.Forms.CheckBox ck500009;
        private System.Windows.Forms.CheckBox ck500008;
        private System.Windows.Forms.CheckBox ck500007;
        private System.Windows.Forms.CheckBox ck500006;
        private System.Windows.Forms.CheckBox ck500016;
        private System.Windows.Forms.CheckBox ck500015;
        private System.Windows.Forms.CheckBox ck500014;
        private System.Windows.Forms.CheckBox ck500013;
        private System.Windows.Forms.CheckBox ck500012;
        private System.Windows.Forms.CheckBox ck500011;
        private System.Windows.Forms.CheckBox ck500019;
        private System.Windows.Forms.CheckBox ck500018;
        private System.Windows.Forms.CheckBox ck500017;
        private System.Windows.Forms.CheckBox ck500022;
        private System.Windows.Forms.CheckBox ck500021;
        private System.Windows.Forms.CheckBox ck500020;
        private System.Windows.Forms.CheckBox ck500027;
        private System.Windows.Forms.CheckBox ck500026;
        private System.Windows.Forms.CheckBox ck500025;
        private System.Windows.Forms.CheckBox ck500024;
        private System.Windows.Forms.CheckBox ck500023;
        private System.Windows.Forms.CheckBox ck500032;
        private System.Windows.Forms.CheckBox ck500031;
        private System.Windows.Forms.CheckBox ck500030;
        private System.Windows.Forms.CheckBox ck500029;
        private System.Windows.Forms.CheckBox ck500028;
        /// <summary>
        /// Top-docked strip inside panel1 that holds the Read, Write and hidden Export buttons.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Button btnWriteMeter;
        /// <summary>
        /// Enabled state comes from the constructor's canread flag and is reset to true in the read
        /// handler's finally block.
        /// </summary>
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.TextBox txt500003;
        private System.Windows.Forms.TextBox txt500002;
        private System.Windows.Forms.TextBox txt500001;
        private System.Windows.Forms.TextBox txt500032;
        private System.Windows.Forms.TextBox txt500031;
        private System.Windows.Forms.TextBox txt500030;
        private System.Windows.Forms.TextBox txt500029;
        private System.Windows.Forms.TextBox txt500028;
        private System.Windows.Forms.TextBox txt500027;
        private System.Windows.Forms.TextBox txt500026;
        private System.Windows.Forms.TextBox txt500025;
        private System.Windows.Forms.TextBox txt500024;
        private System.Windows.Forms.TextBox txt500023;
        private System.Windows.Forms.TextBox txt500022;
        private System.Windows.Forms.TextBox txt500021;
        private System.Windows.Forms.TextBox txt500020;
        private System.Windows.Forms.TextBox txt500019;
        private System.Windows.Forms.TextBox txt500018;
        private System.Windows.Forms.TextBox txt500017;
        private System.Windows.Forms.TextBox txt500016;
        private System.Windows.Forms.TextBox txt500015;
        private System.Windows.Forms.TextBox txt500014;
        private System.Windows.Forms.TextBox txt500013;
        private System.Windows.Forms.TextBox txt500012;
        private System.Windows.Forms.TextBox txt500011;
        private System.Windows.Forms.TextBox txt500010;
        private System.Windows.Forms.TextBox txt500009;
        private System.Windows.Forms.TextBox txt500008;
        private System.Windows.Forms.TextBox txt500007;
        private System.Windows.Forms.TextBox txt500006;
        private System.Windows.Forms.TextBox txt500005;
        private System.Windows.Forms.TextBox txt500004;
    }


}
