/*
 * Reads, writes and exports a meter's APN settings over a DLMS serial session, using the check
 * boxes and fields that InitializeComponent lays out. Read and Write work the same way. Each loads
 * port and address settings from sys.cfg, opens a Protocol session with a handshake, then walks 24
 * fixed steps in order. Each step is gated by a check box and tied to a command ID whose class,
 * OBIS code and attribute come from the Command_UZ table. Export walks the same steps and table
 * but builds text lines for CfgFile and never touches the port. The switch-mode combo box decides
 * which check boxes are usable, and its change handler can alter them in the middle of a read.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Protocol;
using Database;
using IniFiles;

namespace ELVERIX.ALVOVIA
{
    public partial class APNParameters : Form
    {
        /// <summary>
        /// Translates captions and log text. Every string shown at run time goes through
        /// GetLanguage, including the switch-mode item texts and the "Failure"/"Success" log words.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Form-level FormatData instance. Read and Write each declare a local one with the same
        /// name that shadows it inside those methods, and Export uses its own instance cf.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails in Read or Write.
        /// </summary>
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Tested at the top of every step in Read, Write and Export, which return at once when it
        /// is true. Read and Write set it to false before opening the session.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Re-entry guard. Application.DoEvents inside the loops lets the user click Read or Write
        /// again while a session is running, and this flag makes that second click return at once.
        /// It is set only inside the try and cleared in the finally, so a sys.cfg parse error
        /// before the try cannot leave it stuck at true. Export does not test it.
        /// </summary>
        bool busy = false;
        /// <summary>
        /// Source of the Command_UZ rows. Read, Write and Export each make one query per checked
        /// step, keyed on that step's command ID.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        string _metertype = "";

        /// <summary>
        /// The owner form is kept in the Form-typed field main and cast back to
        /// Main_ALVOVIA wherever the log is written. The caller's rights only enable or
        /// disable Read and Write. Export stays available because it never opens the port.
        /// </summary>
        public APNParameters(Main_ALVOVIA m, bool canread, bool canwrite)
        {
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Called from MDPara_Load, before any button can be used. The check box captions set here
        /// are the texts that Read and Write later copy into log lines and that Export writes as
        /// command names, so those outputs follow the chosen language.
        /// </summary>
        void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("APNParameters");

            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            ckAll.Text = lang.GetLanguage("SelectAll");

            ckDoubleCardParameters.Text = lang.GetLanguage("CmdUZ500086");
            ckApnSwitch.Text = lang.GetLanguage("CmdUZ500087");
            // Rebuilds the list, replacing the design-time items. Read, Write and Export all map
            // positions 0, 1, 2, 3 to meter codes 0, 1, 3, 4. A new entry must keep that order in
            // all four places.
            cbApnSwitch.Items.Clear();
            cbApnSwitch.Items.Add(lang.GetLanguage("ApnSwitch0"));
            cbApnSwitch.Items.Add(lang.GetLanguage("ApnSwitch1"));
            cbApnSwitch.Items.Add(lang.GetLanguage("ApnSwitch3"));
            cbApnSwitch.Items.Add(lang.GetLanguage("ApnSwitch4"));
            // Setting the index fires cbApnSwitch_SelectedIndexChanged. After load, the single-set
            // group box is therefore enabled and ckAPN_Main is disabled and unchecked until
            // position 3 is picked.
            cbApnSwitch.SelectedIndex = 0;

            // These translated captions are what the log shows for the APN steps 2, 4, 6, 8, 10,
            // 12 and 14, and what Export writes as their names.
            ckAPN1.Text = lang.GetLanguage("1st. APN");
            ckAPN2.Text = lang.GetLanguage("2nd. APN");
            ckAPN3.Text = lang.GetLanguage("3rd. APN");
            ckAPN4.Text = lang.GetLanguage("4th. APN");
            ckAPN5.Text = lang.GetLanguage("5th. APN");
            ckAPN6.Text = lang.GetLanguage("6th. APN");
            ckAPN7.Text = lang.GetLanguage("7th. APN");

            lbUserName_Main.Text = lang.GetLanguage("User name");
            lbUserName1.Text = lang.GetLanguage("User name");
            lbUserName2.Text = lang.GetLanguage("User name");
            lbUserName3.Text = lang.GetLanguage("User name");
            lbUserName4.Text = lang.GetLanguage("User name");
            lbUserName5.Text = lang.GetLanguage("User name");
            lbUserName6.Text = lang.GetLanguage("User name");
            lbUserName7.Text = lang.GetLanguage("User name");

            lbPassword_Main.Text = lang.GetLanguage("Password");
            lbPassword1.Text = lang.GetLanguage("Password");
            lbPassword2.Text = lang.GetLanguage("Password");
            lbPassword3.Text = lang.GetLanguage("Password");
            lbPassword4.Text = lang.GetLanguage("Password");
            lbPassword5.Text = lang.GetLanguage("Password");
            lbPassword6.Text = lang.GetLanguage("Password");
            lbPassword7.Text = lang.GetLanguage("Password");

            ckAPNNumber.Text = lang.GetLanguage("APN number");
            ckAPNTime.Text = lang.GetLanguage("APN communication window time");
            ckDomainName.Text = lang.GetLanguage("APN invalid verify domain name");
            label17.Text = lang.GetLanguage("User name");
            label16.Text = lang.GetLanguage("Password");
            label15.Text = lang.GetLanguage("unit_min.");

            lbMode_Main.Text = lang.GetLanguage("Mode");
            lbMode1.Text = lang.GetLanguage("Mode");
            lbMode2.Text = lang.GetLanguage("Mode");
            lbMode3.Text = lang.GetLanguage("Mode");
            lbMode4.Text = lang.GetLanguage("Mode");
            lbMode5.Text = lang.GetLanguage("Mode");
            lbMode6.Text = lang.GetLanguage("Mode");
            lbMode7.Text = lang.GetLanguage("Mode");

            ckAPN_Main.Text = lang.GetLanguage("Main APN");

            // CmdUZ500050 is the caption key for the single-set APN check box, whose step uses
            // command 500050.
            ckAPN.Text = lang.GetLanguage("CmdUZ500050");
            ckPDP_name.Text = lang.GetLanguage("User name");
            ckPDP_password.Text = lang.GetLanguage("Password");
        }
        /// <summary>
        /// Load handler: translates the form, then gives every mode combo box a default selection.
        /// A combo box left at -1 would be written as mode (-1 + 1) = 0, so the PLMN payload would
        /// end in ",1100".
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            btnExportCfg.Text = lang.GetLanguage("Export");

            cbMode_Main.SelectedIndex = 0;
            cbMode1.SelectedIndex = 0;
            cbMode2.SelectedIndex = 0;
            cbMode3.SelectedIndex = 0;
            cbMode4.SelectedIndex = 0;
            cbMode5.SelectedIndex = 0;
            cbMode6.SelectedIndex = 0;
            cbMode7.SelectedIndex = 0;
        }
        /// <summary>
        /// Reads every checked setting from the meter into the form. It builds a DLMS session from
        /// sys.cfg, shakes hands, then runs the 24 steps. For each checked step that has a
        /// Command_UZ row, it sends the command string to Read and decodes the reply into the
        /// matching controls. A failed step is logged and the loop moves on, so one bad item does
        /// not stop the others.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            // Port and address settings come from sys.cfg in the application folder, with a
            // default passed as the third argument of each call. A non-numeric value makes Convert
            // throw here, before the try, so the port is never opened and busy is left alone.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string Com = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int Sleepping = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int Watting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            // A new DLMS session object is made for each click; nothing from a previous click is
            // reused.
            Protocol.Protocol p1 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p1.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            p1.SetCom(Com, BaudRate);
            // Addresses are left-padded to two characters: "17" stays "17", "5" becomes "05", and
            // an empty MeterAddr becomes "00".
            p1.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p1.Password = Password;
            p1.HLSkey = null;
            p1.SleeppingTime = Sleepping;
            p1.WaittingTime = Watting;

            string errinfo = "";

            FormatData format = new FormatData();

            // From here on, every exit passes through the finally. That includes the early return
            // after a failed handshake and any exception from parsing a reply. The finally resets
            // the meter link, closes the port, restores the cursor and clears busy.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the log line uses ReturnErrorInfo, while the dialog shows errinfo as
                // filled by ShakingHand. No step runs.
                if (!p1.ShakingHand(ref errinfo))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p1.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string cmdinfo = string.Empty;
                // The 24 steps run from -4 to 19 in fixed order. Steps -4 to -1 cover the switch
                // mode and the single-set APN, user name and password. For set n, step 2n is its
                // APN, user name and password triple and step 2n+1 its PLMN and mode pair; n is 0
                // for the main set and 1 to 7 for the numbered sets, so set 3 uses steps 6 and 7.
                // Steps 16 to 19 cover APN count, window time, domain name and the two-card
                // triple.
                for (int i = -4; i < 20; i++)
                {
                    // Pumps the message queue so the log and cursor repaint during a long serial
                    // exchange. This is also what lets a second click arrive, which busy rejects.
                    Application.DoEvents();
                    if (stop) return;

                    int CmdID = 0;
                    switch (i)
                    {
                        // The switch mode runs first, and its result takes effect at once. The
                        // index set below fires cbApnSwitch_SelectedIndexChanged, which can
                        // uncheck ckAPN, ckPDP_name and ckPDP_password, or ckAPN_Main, before
                        // steps -3 to 1 test them in this same pass.
                        case -4: if (!ckApnSwitch.Checked) continue;
                            CmdID = 500087;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckApnSwitch.Text + "......");
                            break;
                        // Steps -3 to -1 each read a single value, which is hex-decoded as a whole
                        // below rather than split.
                        case -3: if (!ckAPN.Checked) continue;
                            CmdID = 500050;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                            break;
                        case -2: if (!ckPDP_name.Checked) continue;
                            CmdID = 500055;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPDP_name.Text + "......");
                            break;
                        case -1: if (!ckPDP_password.Checked) continue;
                            CmdID = 500056;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPDP_password.Text + "......");
                            break;
                        // ckAPN_Main is enabled only at switch position 3 and is skipped by select
                        // all, so steps 0 and 1 run only when the user checks it there.
                        case 0: if (!ckAPN_Main.Checked) continue;
                            CmdID = 500089;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN_Main.Text + "......");
                            break;
                        // Step 1 reads the main set's PLMN and mode and is gated by the same check
                        // box as step 0, so both run or both are skipped. The log shows "PAP" here
                        // instead of a caption.
                        case 1: if (!ckAPN_Main.Checked) continue;
                            CmdID = 500090;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP......");
                            break;
                        case 2: if (!ckAPN1.Checked) continue;
                            CmdID = 500073;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN1.Text + "......");
                            break;
                        case 3: if (!ckAPN1.Checked) continue;
                            CmdID = 500091;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 1......");
                            break;
                        case 4: if (!ckAPN2.Checked) continue;
                            CmdID = 500074;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN2.Text + "......");
                            break;
                        case 5: if (!ckAPN2.Checked) continue;
                            CmdID = 500092;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 2......");
                            break;
                        case 6: if (!ckAPN3.Checked) continue;
                            CmdID = 500075;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN3.Text + "......");
                            break;
                        case 7: if (!ckAPN3.Checked) continue;
                            CmdID = 500093;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 3......");
                            break;
                        case 8: if (!ckAPN4.Checked) continue;
                            CmdID = 500076;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN4.Text + "......");
                            break;
                        case 9: if (!ckAPN4.Checked) continue;
                            CmdID = 500094;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 4......");
                            break;
                        case 10:
                            if (!ckAPN5.Checked) continue;
                            CmdID = 500077;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN5.Text + "......");
                            break;
                        case 11:
                            if (!ckAPN5.Checked) continue;
                            CmdID = 500095;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 5......");
                            break;
                        case 12:
                            if (!ckAPN6.Checked) continue;
                            CmdID = 500078;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN6.Text + "......");
                            break;
                        case 13:
                            if (!ckAPN6.Checked) continue;
                            CmdID = 500096;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 6......");
                            break;
                        case 14:
                            if (!ckAPN7.Checked) continue;
                            CmdID = 500079;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN7.Text + "......");
                            break;
                        case 15:
                            if (!ckAPN7.Checked) continue;
                            CmdID = 500097;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 7......");
                            break;
                        case 16:
                            if (!ckAPNNumber.Checked) continue;
                            CmdID = 500080;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPNNumber.Text + "......");
                            break;
                        case 17:
                            if (!ckAPNTime.Checked) continue;
                            CmdID = 500081;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPNTime.Text + "......");
                            break;
                        case 18:
                            if (!ckDomainName.Checked) continue;
                            CmdID = 500083;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDomainName.Text + "......");
                            break;
                        case 19:
                            if (!ckDoubleCardParameters.Checked) continue;
                            CmdID = 500086;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDoubleCardParameters.Text + "......");
                            break;
                    }

                    // Each checked step looks up its command row; the int ID is formatted straight
                    // into the query text.
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    DataTable dt = database.GetTable(sql);
                    // With no row, the step is skipped silently. The caption and "......" already
                    // written to the log get no Success or Failure after them.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    else
                    {
                        string obis = "";
                        int datalen = 0;

                        // The dotted OBIS text becomes hex, two digits per part: "1.0.2.3.4.255"
                        // becomes "0100020304FF". A part that is not a number or is above 255
                        // makes Convert.ToByte throw, which ends the loop through the finally.
                        sql = dt.Rows[0]["Obis"].ToString();
                        int datatype = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                        string[] id = sql.Split('.');
                        sql = "";
                        for (int j = 0; j < id.Length; j++) sql += Convert.ToByte(id[j]).ToString("X2");
                        // The command string is ClassID, the hex OBIS and Attribute, joined
                        // exactly as stored, with no separator or padding added.
                        cmdinfo = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                        p1.MeterCmd = cmdinfo;
                        string rtn = p1.Read();
                        // An empty or null reply counts as failure. The step is logged in red and
                        // its fields keep whatever they held before.
                        if (rtn == "" || rtn == null)
                        {
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p1.ReturnErrorInfo) + ")\r");
                        }
                        else
                        {
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            switch (i)
                            {
                                case -4:
                                    rtn = format.GetDetailData_DLMS(rtn);
                                    // Meter codes map to combo positions: 0→0, 1→1, 3→2, 4→3. Any
                                    // other reply, including 2, clears the selection with -1,
                                    // which also fires the change handler's non-3 branch.
                                    switch (rtn)
                                    {
                                        case "0":
                                            cbApnSwitch.SelectedIndex = 0;
                                            break;
                                        case "1":
                                            cbApnSwitch.SelectedIndex = 1;
                                            break;
                                        case "3":
                                            cbApnSwitch.SelectedIndex = 2;
                                            break;
                                        case "4":
                                            cbApnSwitch.SelectedIndex = 3;
                                            break;
                                        default:
                                            cbApnSwitch.SelectedIndex = -1;
                                            break;
                                    }
                                    break;
                                // Single-set replies are one hex string, decoded by StrHexToAsc
                                // without splitting.
                                case -3: txtAPN.Text = format.StrHexToAsc(format.GetDetailData_DLMS(rtn));
                                    break;
                                case -2: txtPDP_name.Text = format.StrHexToAsc(format.GetDetailData_DLMS(rtn));
                                    break;
                                case -1: txtPDP_password.Text = format.StrHexToAsc(format.GetDetailData_DLMS(rtn));
                                    break;
                                case 0:
                                    // Structure replies come back as parts joined by ';'. Three
                                    // parts are expected: APN, user name and password, each
                                    // decoded by StrHexToAsc. A reply with fewer parts throws
                                    // IndexOutOfRangeException and ends the read through the
                                    // finally.
                                    string[] sValue = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtAPN_Main.Text = format.StrHexToAsc(sValue[0]);
                                    txtUserName_Main.Text = format.StrHexToAsc(sValue[1]);
                                    txtPassword_Main.Text = format.StrHexToAsc(sValue[2]);
                                    break;
                                case 1:
                                    string[] sValue1 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtPLMN_Main.Text = format.StrHexToAsc(sValue1[0]);
                                    // Mode is one-based on the meter and zero-based in the combo
                                    // box: "1" gives index 0 and "2" gives index 1. "0" gives -1,
                                    // which clears the selection. "3" or more gives an index past
                                    // the two items, and the ComboBox throws.
                                    cbMode_Main.SelectedIndex = Convert.ToInt16(sValue1[1]) - 1;
                                    break;
                                case 2:
                                    string[] sValue2 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtAPN1.Text = format.StrHexToAsc(sValue2[0]);
                                    txtUserName1.Text = format.StrHexToAsc(sValue2[1]);
                                    txtPassword1.Text = format.StrHexToAsc(sValue2[2]);
                                    break;
                                case 3:
                                    string[] sValue3 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtPLMN1.Text = format.StrHexToAsc(sValue3[0]);
                                    cbMode1.SelectedIndex = Convert.ToInt16(sValue3[1]) - 1;
                                    break;
                                case 4:
                                    string[] sValue4 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtAPN2.Text = format.StrHexToAsc(sValue4[0]);
                                    txtUserName2.Text = format.StrHexToAsc(sValue4[1]);
                                    txtPassword2.Text = format.StrHexToAsc(sValue4[2]);
                                    break;
                                case 5:
                                    string[] sValue5 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtPLMN2.Text = format.StrHexToAsc(sValue5[0]);
                                    cbMode2.SelectedIndex = Convert.ToInt16(sValue5[1]) - 1;
                                    break;
                                case 6:
                                    string[] sValue6 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtAPN3.Text = format.StrHexToAsc(sValue6[0]);
                                    txtUserName3.Text = format.StrHexToAsc(sValue6[1]);
                                    txtPassword3.Text = format.StrHexToAsc(sValue6[2]);
                                    break;
                                case 7:
                                    string[] sValue7 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtPLMN3.Text = format.StrHexToAsc(sValue7[0]);
                                    cbMode3.SelectedIndex = Convert.ToInt16(sValue7[1]) - 1;
                                    break;
                                case 8:
                                    string[] sValue8 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtAPN4.Text = format.StrHexToAsc(sValue8[0]);
                                    txtUserName4.Text = format.StrHexToAsc(sValue8[1]);
                                    txtPassword4.Text = format.StrHexToAsc(sValue8[2]);
                                    break;
                                case 9:
                                    string[] sValue9 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtPLMN4.Text = format.StrHexToAsc(sValue9[0]);
                                    cbMode4.SelectedIndex = Convert.ToInt16(sValue9[1]) - 1;
                                    break;
                                case 10:
                                    string[] sValue10 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtAPN5.Text = format.StrHexToAsc(sValue10[0]);
                                    txtUserName5.Text = format.StrHexToAsc(sValue10[1]);
                                    txtPassword5.Text = format.StrHexToAsc(sValue10[2]);
                                    break;
                                case 11:
                                    string[] sValue11 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtPLMN5.Text = format.StrHexToAsc(sValue11[0]);
                                    cbMode5.SelectedIndex = Convert.ToInt16(sValue11[1]) - 1;
                                    break;
                                case 12:
                                    string[] sValue12 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtAPN6.Text = format.StrHexToAsc(sValue12[0]);
                                    txtUserName6.Text = format.StrHexToAsc(sValue12[1]);
                                    txtPassword6.Text = format.StrHexToAsc(sValue12[2]);
                                    break;
                                case 13:
                                    string[] sValue13 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtPLMN6.Text = format.StrHexToAsc(sValue13[0]);
                                    cbMode6.SelectedIndex = Convert.ToInt16(sValue13[1]) - 1;
                                    break;
                                case 14:
                                    string[] sValue14 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtAPN7.Text = format.StrHexToAsc(sValue14[0]);
                                    txtUserName7.Text = format.StrHexToAsc(sValue14[1]);
                                    txtPassword7.Text = format.StrHexToAsc(sValue14[2]);
                                    break;
                                case 15:
                                    string[] sValue15 = format.GetDetailData_DLMS(rtn).Split(';');
                                    txtPLMN7.Text = format.StrHexToAsc(sValue15[0]);
                                    cbMode7.SelectedIndex = Convert.ToInt16(sValue15[1]) - 1;
                                    break;
                                // The control accepts only 0 to 7, so a larger reply makes the
                                // Value setter throw and ends the read.
                                case 16: numAPNNumber.Value = Convert.ToInt16(format.GetDetailData_DLMS(rtn));
                                    break;
                                // The control accepts 0 to 65535, the same range as the ushort
                                // conversion, so any ushort reply fits.
                                case 17: numAPNTime.Value = Convert.ToUInt16(format.GetDetailData_DLMS(rtn));
                                    break;
                                case 18: txtDomainName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(rtn));
                                    break;
                                case 19:
                                    string[] sValue19 = format.GetDetailData_DLMS(rtn).Split(';');
                                    // The two-card reply is split like the other triples: APN,
                                    // user name, password.
                                    txtAPN_2Card.Text = format.StrHexToAsc(sValue19[0]);
                                    txtUserName_2Card.Text = format.StrHexToAsc(sValue19[1]);
                                    txtPassword_2Card.Text = format.StrHexToAsc(sValue19[2]);
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit path, so the port is closed and busy cleared even after a
                // failed handshake or a parse exception.
                p1.ResetMeter();
                p1.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }
        /// <summary>
        /// Sends the checked values to the meter, using the same sys.cfg settings, handshake and
        /// 24-step order as btnReadMeter_Click. Each step builds a text payload from the controls,
        /// looks up its command row, packs the payload with the row's DataType and calls Write. A
        /// failed step is logged and the loop goes on, so earlier successful writes stay in the
        /// meter.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string Com = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int Sleepping = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int Watting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p1 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p1.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            p1.SetCom(Com, BaudRate);
            p1.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p1.Password = Password;
            p1.HLSkey = null;
            p1.SleeppingTime = Sleepping;
            p1.WaittingTime = Watting;

            string errinfo = "";

            FormatData format = new FormatData();

            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p1.ShakingHand(ref errinfo))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p1.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string cmdinfo = string.Empty;
                // Payload text for the current step, rebuilt by each case before the command
                // lookup.
                string data = string.Empty;
                for (int i = -4; i < 20; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int CmdID = 0;
                    switch (i)
                    {
                        // As in Read, the switch mode is the first step.
                        case -4: if (!ckApnSwitch.Checked) continue;
                            CmdID = 500087;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckApnSwitch.Text + "......");
                            // Inverse of the read mapping: positions 0, 1, 2, 3 are sent as 0, 1,
                            // 3, 4.
                            switch (cbApnSwitch.SelectedIndex)
                            {
                                case 0:
                                    data = "0";
                                    break;
                                case 1:
                                    data = "1";
                                    break;
                                case 2:
                                    data = "3";
                                    break;
                                case 3:
                                    data = "4";
                                    break;
                            }
                            break;
                        case -3: if (!ckAPN.Checked) continue;
                            CmdID = 500050;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                            // Single-set values are sent as bare hex text with no length prefix;
                            // PackDlmsFormatData with the row's DataType wraps them below.
                            data = format.AscToStrHex(txtAPN.Text);
                            break;
                        case -2: if (!ckPDP_name.Checked) continue;
                            CmdID = 500055;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPDP_name.Text + "......");
                            data = format.AscToStrHex(txtPDP_name.Text);
                            break;
                        case -1: if (!ckPDP_password.Checked) continue;
                            CmdID = 500056;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPDP_password.Text + "......");
                            data = format.AscToStrHex(txtPDP_password.Text);
                            break;
                        // Main APN steps run only when ckAPN_Main is checked, which the change
                        // handler allows only at switch position 3.
                        case 0: if (!ckAPN_Main.Checked) continue;
                            CmdID = 500089;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN_Main.Text + "......");
                            // Each of the three parts is "09", then the character count as two hex
                            // digits, then the hex text; the parts are joined by commas. An APN
                            // "web" gives "0903" followed by the hex of "web". At the 32-character
                            // limit the count is "20".
                            data = "09" + txtAPN_Main.Text.Length.ToString("X2") + format.AscToStrHex(txtAPN_Main.Text)
                                + ",09" + txtUserName_Main.Text.Length.ToString("X2") + format.AscToStrHex(txtUserName_Main.Text)
                                + ",09" + txtPassword_Main.Text.Length.ToString("X2") + format.AscToStrHex(txtPassword_Main.Text);
                            break;
                        case 1: if (!ckAPN_Main.Checked) continue;
                            CmdID = 500090;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP......");
                            // The PLMN part is built the same way, then ",11" and the one-based
                            // mode as two hex digits. PLMN "12345" with mode index 1 gives "0905",
                            // the hex of "12345", then ",1102". The 6-character limit keeps the
                            // count at "06" or less.
                            data = "09" + txtPLMN_Main.Text.Length.ToString("X2") + format.AscToStrHex(txtPLMN_Main.Text)
                                + ",11" + (cbMode_Main.SelectedIndex + 1).ToString("X2");
                            break;
                        case 2: if (!ckAPN1.Checked) continue;
                            CmdID = 500073;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN1.Text + "......");
                            data = "09" + txtAPN1.Text.Length.ToString("X2") + format.AscToStrHex(txtAPN1.Text)
                                + ",09" + txtUserName1.Text.Length.ToString("X2") + format.AscToStrHex(txtUserName1.Text)
                                + ",09" + txtPassword1.Text.Length.ToString("X2") + format.AscToStrHex(txtPassword1.Text);
                            break;
                        case 3: if (!ckAPN1.Checked) continue;
                            CmdID = 500091;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 1......");
                            data = "09" + txtPLMN1.Text.Length.ToString("X2") + format.AscToStrHex(txtPLMN1.Text)
                                + ",11" + (cbMode1.SelectedIndex + 1).ToString("X2");
                            break;
                        case 4: if (!ckAPN2.Checked) continue;
                            CmdID = 500074;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN2.Text + "......");
                            data = "09" + txtAPN2.Text.Length.ToString("X2") + format.AscToStrHex(txtAPN2.Text)
                                + ",09" + txtUserName2.Text.Length.ToString("X2") + format.AscToStrHex(txtUserName2.Text)
                                + ",09" + txtPassword2.Text.Length.ToString("X2") + format.AscToStrHex(txtPassword2.Text);
                            break;
                        case 5: if (!ckAPN2.Checked) continue;
                            CmdID = 500092;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 2......");
                            data = "09" + txtPLMN2.Text.Length.ToString("X2") + format.AscToStrHex(txtPLMN2.Text)
                                + ",11" + (cbMode2.SelectedIndex + 1).ToString("X2");
                            break;
                        case 6: if (!ckAPN3.Checked) continue;
                            CmdID = 500075;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN3.Text + "......");
                            data = "09" + txtAPN3.Text.Length.ToString("X2") + format.AscToStrHex(txtAPN3.Text)
                                + ",09" + txtUserName3.Text.Length.ToString("X2") + format.AscToStrHex(txtUserName3.Text)
                                + ",09" + txtPassword3.Text.Length.ToString("X2") + format.AscToStrHex(txtPassword3.Text);
                            break;
                        case 7: if (!ckAPN3.Checked) continue;
                            CmdID = 500093;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 3......");
                            data = "09" + txtPLMN3.Text.Length.ToString("X2") + format.AscToStrHex(txtPLMN3.Text)
                                + ",11" + (cbMode3.SelectedIndex + 1).ToString("X2");
                            break;
                        case 8: if (!ckAPN4.Checked) continue;
                            CmdID = 500076;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN4.Text + "......");
                            data = "09" + txtAPN4.Text.Length.ToString("X2") + format.AscToStrHex(txtAPN4.Text)
                                + ",09" + txtUserName4.Text.Length.ToString("X2") + format.AscToStrHex(txtUserName4.Text)
                                + ",09" + txtPassword4.Text.Length.ToString("X2") + format.AscToStrHex(txtPassword4.Text);
                            break;
                        case 9: if (!ckAPN4.Checked) continue;
                            CmdID = 500094;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 4......");
                            data = "09" + txtPLMN4.Text.Length.ToString("X2") + format.AscToStrHex(txtPLMN4.Text)
                                + ",11" + (cbMode4.SelectedIndex + 1).ToString("X2");
                            break;
                        case 10:
                            if (!ckAPN5.Checked) continue;
                            CmdID = 500077;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN5.Text + "......");
                            data = "09" + txtAPN5.Text.Length.ToString("X2") + format.AscToStrHex(txtAPN5.Text)
                                + ",09" + txtUserName5.Text.Length.ToString("X2") + format.AscToStrHex(txtUserName5.Text)
                                + ",09" + txtPassword5.Text.Length.ToString("X2") + format.AscToStrHex(txtPassword5.Text);
                            break;
                        case 11:
                            if (!ckAPN5.Checked) continue;
                            CmdID = 500095;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 5......");
                            data = "09" + txtPLMN5.Text.Length.ToString("X2") + format.AscToStrHex(txtPLMN5.Text)
                                + ",11" + (cbMode5.SelectedIndex + 1).ToString("X2");
                            break;
                        case 12:
                            if (!ckAPN6.Checked) continue;
                            CmdID = 500078;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN6.Text + "......");
                            data = "09" + txtAPN6.Text.Length.ToString("X2") + format.AscToStrHex(txtAPN6.Text)
                                + ",09" + txtUserName6.Text.Length.ToString("X2") + format.AscToStrHex(txtUserName6.Text)
                                + ",09" + txtPassword6.Text.Length.ToString("X2") + format.AscToStrHex(txtPassword6.Text);
                            break;
                        case 13:
                            if (!ckAPN6.Checked) continue;
                            CmdID = 500096;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 6......");
                            data = "09" + txtPLMN6.Text.Length.ToString("X2") + format.AscToStrHex(txtPLMN6.Text)
                                + ",11" + (cbMode6.SelectedIndex + 1).ToString("X2");
                            break;
                        case 14:
                            if (!ckAPN7.Checked) continue;
                            CmdID = 500079;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN7.Text + "......");
                            data = "09" + txtAPN7.Text.Length.ToString("X2") + format.AscToStrHex(txtAPN7.Text)
                                + ",09" + txtUserName7.Text.Length.ToString("X2") + format.AscToStrHex(txtUserName7.Text)
                                + ",09" + txtPassword7.Text.Length.ToString("X2") + format.AscToStrHex(txtPassword7.Text);
                            break;
                        case 15:
                            if (!ckAPN7.Checked) continue;
                            CmdID = 500097;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "PAP 7......");
                            data = "09" + txtPLMN7.Text.Length.ToString("X2") + format.AscToStrHex(txtPLMN7.Text)
                                + ",11" + (cbMode7.SelectedIndex + 1).ToString("X2");
                            break;
                        case 16:
                            if (!ckAPNNumber.Checked) continue;
                            CmdID = 500080;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPNNumber.Text + "......");
                            // The control caps the value at 7, so the byte cast never wraps.
                            data = ((byte)numAPNNumber.Value).ToString();
                            break;
                        case 17:
                            if (!ckAPNTime.Checked) continue;
                            CmdID = 500081;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPNTime.Text + "......");
                            // Maximum is 65535, so the ushort cast keeps the value.
                            data = ((ushort)numAPNTime.Value).ToString();
                            break;
                        case 18:
                            if (!ckDomainName.Checked) continue;
                            CmdID = 500083;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDomainName.Text + "......");
                            data = format.AscToStrHex(txtDomainName.Text);
                            break;
                        case 19:
                            if (!ckDoubleCardParameters.Checked) continue;
                            CmdID = 500086;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDoubleCardParameters.Text + "......");
                            // The two-card triple is packed part by part with PackDlmsFormatData
                            // and type 9 instead of the hand-built prefix used for the other sets.
                            // Like every step, it is then packed again below with the row's
                            // DataType.
                            data = format.PackDlmsFormatData(format.AscToStrHex(txtAPN_2Card.Text), 9) + ","
                                + format.PackDlmsFormatData(format.AscToStrHex(txtUserName_2Card.Text), 9) + ","
                                + format.PackDlmsFormatData(format.AscToStrHex(txtPassword_2Card.Text), 9);
                            break;
                    }

                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    DataTable dt = database.GetTable(sql);
                    // With no row, nothing is sent, and the caption logged above gets no result
                    // after it.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    else
                    {
                        // The row's DataType decides how the whole payload is packed; Read does
                        // not use this column.
                        int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                        sql = dt.Rows[0]["Obis"].ToString();
                        string[] id = sql.Split('.');
                        sql = "";
                        for (int j = 0; j < id.Length; j++) sql += Convert.ToByte(id[j]).ToString("X2");
                        cmdinfo = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                        // The row's Write_YN value is passed to the protocol as WriteOrAction
                        // before the command is sent.
                        p1.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                        p1.MeterCmd = cmdinfo;
                        // MeterCmd and WriteData must both be set before Write, which sends them
                        // as one command.
                        p1.WriteData = format.PackDlmsFormatData(data, datatype);

                        // A false result is logged with the protocol's error text; the step is not
                        // retried.
                        bool rtn = p1.Write();

                        if (!rtn)
                        {
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p1.ReturnErrorInfo) + ")\r");
                        }
                        else
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                }
            }
            finally
            {
                // Runs on every exit path, so the port is closed and busy cleared however the loop
                // ends.
                p1.ResetMeter();
                p1.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }
        /// <summary>
        /// Builds a configuration file from the checked fields without opening the port. It uses
        /// the same 24 steps and payload rules as btnWriteMeter_Click, but each step becomes a text
        /// line instead of a write. It does not test busy, so it can run from a click delivered
        /// during a read or write.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData cf = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Holds one line per checked step that has a Command_UZ row, after the header
                // line. The list goes to CfgFile.Save once, at the end.
                ArrayList cfgfile = new ArrayList();
                string sql = string.Empty;
                string obis = string.Empty;
                string value = string.Empty;

                // The first line is "#" followed by the form's translated title.
                cfgfile.Add("#" + this.Text);
                string cmdname = "";
                // Here the loop variable CmdID holds the step number and i holds the command ID,
                // the reverse of how Read and Write use those names.
                for (int CmdID = -4; CmdID < 20; CmdID++)
                {
                    Application.DoEvents();

                    // A true stop returns before CfgFile.Save, so nothing is saved for that click.
                    if (stop) return;
                    int i = 0;
                    switch (CmdID)
                    {
                        case -4: if (!ckApnSwitch.Checked) continue;
                            i = 500087;
                            cmdname = ckApnSwitch.Text;
                            // Same position-to-code mapping as Write: 0, 1, 2, 3 become 0, 1, 3,
                            // 4.
                            switch (cbApnSwitch.SelectedIndex)
                            {
                                case 0:
                                    value = "0";
                                    break;
                                case 1:
                                    value = "1";
                                    break;
                                case 2:
                                    value = "3";
                                    break;
                                case 3:
                                    value = "4";
                                    break;
                            }
                            break;
                        case -3: if (!ckAPN.Checked) continue;
                            i = 500050;
                            cmdname = ckAPN.Text;
                            value = cf.AscToStrHex(txtAPN.Text);
                            break;
                        case -2: if (!ckPDP_name.Checked) continue;
                            i = 500055;
                            cmdname = ckPDP_name.Text;
                            value = cf.AscToStrHex(txtPDP_name.Text);
                            break;
                        case -1: if (!ckPDP_password.Checked) continue;
                            i = 500056;
                            cmdname = ckPDP_password.Text;
                            value = cf.AscToStrHex(txtPDP_password.Text);
                            break;
                        case 0: if (!ckAPN_Main.Checked) continue;
                            i = 500089;
                            cmdname = ckAPN_Main.Text;
                            // Same prefixing as in Write, so an exported line carries the payload
                            // Write would pack for the same fields.
                            value = "09" + txtAPN_Main.Text.Length.ToString("X2") + cf.AscToStrHex(txtAPN_Main.Text)
                                + ",09" + txtUserName_Main.Text.Length.ToString("X2") + cf.AscToStrHex(txtUserName_Main.Text)
                                + ",09" + txtPassword_Main.Text.Length.ToString("X2") + cf.AscToStrHex(txtPassword_Main.Text);
                            break;
                        case 1: if (!ckAPN_Main.Checked) continue;
                            i = 500090;
                            cmdname = "PAP";
                            value = "09" + txtPLMN_Main.Text.Length.ToString("X2") + cf.AscToStrHex(txtPLMN_Main.Text)
                                + ",11" + (cbMode_Main.SelectedIndex + 1).ToString("X2");
                            break;
                        case 2: if (!ckAPN1.Checked) continue;
                            i = 500073;
                            cmdname = ckAPN1.Text;
                            value = "09" + txtAPN1.Text.Length.ToString("X2") + cf.AscToStrHex(txtAPN1.Text)
                                + ",09" + txtUserName1.Text.Length.ToString("X2") + cf.AscToStrHex(txtUserName1.Text)
                                + ",09" + txtPassword1.Text.Length.ToString("X2") + cf.AscToStrHex(txtPassword1.Text);
                            break;
                        case 3: if (!ckAPN1.Checked) continue;
                            i = 500091;
                            cmdname = "PAP 1";
                            value = "09" + txtPLMN1.Text.Length.ToString("X2") + cf.AscToStrHex(txtPLMN1.Text)
                                + ",11" + (cbMode1.SelectedIndex + 1).ToString("X2");
                            break;
                        case 4: if (!ckAPN2.Checked) continue;
                            i = 500074;
                            cmdname = ckAPN2.Text;
                            value = "09" + txtAPN2.Text.Length.ToString("X2") + cf.AscToStrHex(txtAPN2.Text)
                                + ",09" + txtUserName2.Text.Length.ToString("X2") + cf.AscToStrHex(txtUserName2.Text)
                                + ",09" + txtPassword2.Text.Length.ToString("X2") + cf.AscToStrHex(txtPassword2.Text);
                            break;
                        case 5: if (!ckAPN2.Checked) continue;
                            i = 500092;
                            cmdname = "PAP 2";
                            value = "09" + txtPLMN2.Text.Length.ToString("X2") + cf.AscToStrHex(txtPLMN2.Text)
                                + ",11" + (cbMode2.SelectedIndex + 1).ToString("X2");
                            break;
                        case 6: if (!ckAPN3.Checked) continue;
                            i = 500075;
                            cmdname = ckAPN3.Text;
                            value = "09" + txtAPN3.Text.Length.ToString("X2") + cf.AscToStrHex(txtAPN3.Text)
                                + ",09" + txtUserName3.Text.Length.ToString("X2") + cf.AscToStrHex(txtUserName3.Text)
                                + ",09" + txtPassword3.Text.Length.ToString("X2") + cf.AscToStrHex(txtPassword3.Text);
                            break;
                        case 7: if (!ckAPN3.Checked) continue;
                            i = 500093;
                            cmdname = "PAP 3";
                            value = "09" + txtPLMN3.Text.Length.ToString("X2") + cf.AscToStrHex(txtPLMN3.Text)
                                + ",11" + (cbMode3.SelectedIndex + 1).ToString("X2");
                            break;
                        case 8: if (!ckAPN4.Checked) continue;
                            i = 500076;
                            cmdname = ckAPN4.Text;
                            value = "09" + txtAPN4.Text.Length.ToString("X2") + cf.AscToStrHex(txtAPN4.Text)
                                + ",09" + txtUserName4.Text.Length.ToString("X2") + cf.AscToStrHex(txtUserName4.Text)
                                + ",09" + txtPassword4.Text.Length.ToString("X2") + cf.AscToStrHex(txtPassword4.Text);
                            break;
                        case 9: if (!ckAPN4.Checked) continue;
                            i = 500094;
                            cmdname = "PAP 4";
                            value = "09" + txtPLMN4.Text.Length.ToString("X2") + cf.AscToStrHex(txtPLMN4.Text)
                                + ",11" + (cbMode4.SelectedIndex + 1).ToString("X2");
                            break;
                        case 10:
                            if (!ckAPN5.Checked) continue;
                            i = 500077;
                            cmdname = ckAPN5.Text;
                            value = "09" + txtAPN5.Text.Length.ToString("X2") + cf.AscToStrHex(txtAPN5.Text)
                                + ",09" + txtUserName5.Text.Length.ToString("X2") + cf.AscToStrHex(txtUserName5.Text)
                                + ",09" + txtPassword5.Text.Length.ToString("X2") + cf.AscToStrHex(txtPassword5.Text);
                            break;
                        case 11:
                            if (!ckAPN5.Checked) continue;
                            i = 500095;
                            cmdname = "PAP 5";
                            value = "09" + txtPLMN5.Text.Length.ToString("X2") + cf.AscToStrHex(txtPLMN5.Text)
                                + ",11" + (cbMode5.SelectedIndex + 1).ToString("X2");
                            break;
                        case 12:
                            if (!ckAPN6.Checked) continue;
                            i = 500078;
                            cmdname = ckAPN6.Text;
                            value = "09" + txtAPN6.Text.Length.ToString("X2") + cf.AscToStrHex(txtAPN6.Text)
                                + ",09" + txtUserName6.Text.Length.ToString("X2") + cf.AscToStrHex(txtUserName6.Text)
                                + ",09" + txtPassword6.Text.Length.ToString("X2") + cf.AscToStrHex(txtPassword6.Text);
                            break;
                        case 13:
                            if (!ckAPN6.Checked) continue;
                            i = 500096;
                            cmdname = "PAP 6";
                            value = "09" + txtPLMN6.Text.Length.ToString("X2") + cf.AscToStrHex(txtPLMN6.Text)
                                + ",11" + (cbMode6.SelectedIndex + 1).ToString("X2");
                            break;
                        case 14:
                            if (!ckAPN7.Checked) continue;
                            i = 500079;
                            cmdname = ckAPN7.Text;
                            value = "09" + txtAPN7.Text.Length.ToString("X2") + cf.AscToStrHex(txtAPN7.Text)
                                + ",09" + txtUserName7.Text.Length.ToString("X2") + cf.AscToStrHex(txtUserName7.Text)
                                + ",09" + txtPassword7.Text.Length.ToString("X2") + cf.AscToStrHex(txtPassword7.Text);
                            break;
                        case 15:
                            if (!ckAPN7.Checked) continue;
                            i = 500097;
                            cmdname = "PAP 7";
                            value = "09" + txtPLMN7.Text.Length.ToString("X2") + cf.AscToStrHex(txtPLMN7.Text)
                                + ",11" + (cbMode7.SelectedIndex + 1).ToString("X2");
                            break;
                        case 16:
                            if (!ckAPNNumber.Checked) continue;
                            i = 500080;
                            cmdname = ckAPNNumber.Text;
                            value = ((byte)numAPNNumber.Value).ToString();
                            break;
                        case 17:
                            if (!ckAPNTime.Checked) continue;
                            i = 500081;
                            cmdname = ckAPNTime.Text;
                            value = ((ushort)numAPNTime.Value).ToString();
                            break;
                        case 18:
                            if (!ckDomainName.Checked) continue;
                            i = 500083;
                            cmdname = ckDomainName.Text;
                            value = cf.AscToStrHex(txtDomainName.Text);
                            break;
                        case 19:
                            if (!ckDoubleCardParameters.Checked) continue;
                            i = 500086;
                            cmdname = ckDoubleCardParameters.Text;
                            value = cf.PackDlmsFormatData(cf.AscToStrHex(txtAPN_2Card.Text), 9) + ","
                                + cf.PackDlmsFormatData(cf.AscToStrHex(txtUserName_2Card.Text), 9) + ","
                                + cf.PackDlmsFormatData(cf.AscToStrHex(txtPassword_2Card.Text), 9);
                            break;
                    }

                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, i);
                    DataTable dt = database.GetTable(sql);
                    // Steps without a row produce no line in the file.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    else
                    {
                        // DataType from the row, used for packing just as in Write.
                        int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                        sql = dt.Rows[0]["Obis"].ToString();
                        string[] id = sql.Split('.');
                        sql = "";
                        for (int j = 0; j < id.Length; j++) sql += Convert.ToByte(id[j]).ToString("X2");
                        // Same command string that Read and Write build, here stored in obis.
                        obis = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                        int WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        // Packed the same way Write packs WriteData, so the file holds the bytes
                        // Write would send.
                        value = cf.PackDlmsFormatData(value, datatype);

                        // Line format: "#*", command string, "*", packed value, "*", caption, "*",
                        // Write_YN value. The caption is the translated check box text, so the
                        // same settings export with different names under another language.
                        cfgfile.Add("#*" + obis + "*" + value + "*" + cmdname + "*" + WriteOrAction.ToString());
                    }
                }
                // All collected lines go to CfgFile in a single Save call after the loop.
                CfgFile cfg = new CfgFile();
                cfg.Save(cfgfile);
            }
            finally
            {
                // Only the cursor needs restoring here; there is no port to close.
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Select-all handler. It sets every visible check box that is a direct child of
        /// gbMeterPara to ckAll's state, leaving out ckAPN_Main.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Controls lists direct children only. ckAPN, ckPDP_name and ckPDP_password inside
            // groupBox2, and ckDoubleCardParameters inside groupBox1, are not touched.
            foreach (Control item in gbMeterPara.Controls)
            {
                CheckBox ckSelect = item as CheckBox;
                // ckAll is itself in this list. Setting it to its own value changes nothing and
                // does not raise CheckedChanged again.
                if (ckSelect != null && ckSelect.Visible == true)
                {
                    if (ckSelect.Name.ToString() == "ckAPN_Main") continue;  //特殊处理主APN，默认不允许写入
                    ckSelect.Checked = ckAll.Checked;
                }
            }
        }

        /// <summary>
        /// Keeps the single-set group and the main APN mutually exclusive. Position 3 enables the
        /// main APN and shuts the single-set group; any other position, including -1, does the
        /// reverse. Since unchecked boxes are skipped, this decides which steps Read, Write and
        /// Export run.
        /// </summary>
        private void cbApnSwitch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbApnSwitch.SelectedIndex == 3)
            {
                groupBox2.Enabled = false;
                // Unchecking as well as disabling matters, because Read, Write and Export test
                // Checked, not Enabled.
                ckAPN.Checked = ckPDP_name.Checked = ckPDP_password.Checked = false;
                ckAPN_Main.Enabled = true;
            }
            else
            {
                groupBox2.Enabled = true;
                ckAPN_Main.Enabled = false;
                // For the same reason: a disabled but still checked ckAPN_Main would still run
                // steps 0 and 1.
                ckAPN_Main.Checked = false;
            }
        }
    }
}
