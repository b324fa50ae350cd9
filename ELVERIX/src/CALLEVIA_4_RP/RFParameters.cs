/*
 * Windows Forms window that reads and writes RF parameters on a meter over DLMS. Each parameter is
 * a checkbox and text box pair keyed 500000 to 500032. Both button handlers read port and meter
 * settings from sys.cfg, build a new Protocol object and handshake. They then walk the checked ids
 * in a fixed order, looking up each id's Command_UZ row to build the command from its ClassID, its
 * dotted Obis turned into hex, and its Attribute. Reading decodes each reply into the matching
 * text box, while writing packs the text box contents using the row's DataType and sends it.
 * Progress and failures go to the main window's log, and every run that reaches the handshake ends
 * by resetting the meter and closing the port.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Database;
using System.Data;
using Protocol;
using IniFiles;
using Trial;

namespace ELVERIX.CALLEVIA_4_RP
{
    public partial class RFParameters : System.Windows.Forms.Form
    {
        /// <summary>
        /// Log target for both button handlers; every progress prefix and every Success or Failure
        /// line is written through its WriteLogInRichedit method.
        /// </summary>
        private Form main;
        /// <summary>
        /// Translates the keys used for button captions and log lines (Read, Write, Export,
        /// ShakeHand, Success, Failure) and the protocol's own error strings.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Form-level formatter; the read and write handlers each declare a local FormatData with
        /// the same name, so inside them the local one is used.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the modal error dialog only when a handshake fails; per-parameter failures go to
        /// the log instead.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Checked at the top of every loop pass in both handlers: when true the handler returns
        /// and its finally block still resets the meter and closes the port. Each handler sets it
        /// to false before starting.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// Source of the Command_UZ table, whose row for each parameter id supplies the ClassID,
        /// Obis, Attribute, DataType and Write_YN columns used to address the meter.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from the MeterKind key of the Config section when the form loads; stays empty if
        /// the key is missing.
        /// </summary>
        private string _metertype = "";

        /// <summary>
        /// The caller must pass the main window. It is stored as a Form and cast back to
        /// Main_CALLEVIA_4_RP for logging, so another owner type would fail at that cast.
        /// </summary>
        public RFParameters(Main_CALLEVIA_4_RP m, bool canread, bool canwrite)
        {
            // Must run before the lines below, because it creates the button controls whose
            // Enabled state is set next.
            InitializeComponent();
            main = m;

            // Button availability is fixed by the caller's permissions when the form is created;
            // a read or write only disables its own button while it runs.
            btnReadMeter.Enabled = canread;
            // Permissions are applied once here; the handlers re-enable their own button in
            // finally, and they can only run if the button was enabled to begin with.
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer's button captions with the translations of the Read and Write
        /// keys; called from the Load handler, after the controls exist.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
        }

        #region MemberPara

        /// <summary>
        /// Attached to the form's Load event by the designer, so it runs once when the form is
        /// first shown. Only the meter kind is kept from sys.cfg here; port and meter settings are
        /// read again on each button click.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles Ini = new IniFiles.IniFiles();
            // sys.cfg is looked up in the executable's folder, not the current working directory,
            // and each button handler builds the same path again.
            Ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = Ini.ReadStrValue("Config", "MeterKind", "");

            // The Export caption is translated even though the designer creates that button
            // hidden.
            btnExportCfg.Text = lang.GetLanguage("Export");
        }

        #endregion MemberPara

        #region Read Data


        /// <summary>
        /// Reads every checked parameter in id order and shows each decoded value in its text box.
        /// Settings come from sys.cfg on each click, so edits to that file take effect on the next
        /// read without reopening the form.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles Ini = new IniFiles.IniFiles();
            Ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string _Port = Ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on a non-numeric entry; these conversions run before the try
            // block, so such an entry ends the click before the port is set up or the button is
            // disabled.
            int _BaudRate = Convert.ToInt32(Ini.ReadStrValue("COM", "BaudRate", "1200"));
            int _Sleep = Convert.ToInt32(Ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int _Waitting = Convert.ToInt32(Ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint _LoopNums_Read = Convert.ToUInt32(Ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // A new DLMS protocol object for every click; no session state from an earlier read or
            // write is reused by this form.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(Ini.ReadStrValue("COM", "RS485", "False"));
            string _MeterNo = Ini.ReadStrValue("Config", "MeterNo", "");
            string _PriAddr = Ini.ReadStrValue("Config", "PriAddr", "17");
            string _MeterAddr = Ini.ReadStrValue("Config", "MeterAddr", "");
            string _Password = Ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(_Port, _BaudRate);
            // Both addresses are left-padded to two characters, e.g. PriAddr 5 becomes 05, the
            // default 17 is unchanged, and an empty MeterAddr becomes 00.
            protocol.SetPara(_PriAddr.PadLeft(2, '0'), _MeterAddr.PadLeft(2, '0'), _MeterNo);
            protocol.Password = _Password;
            // Only the configured Password is supplied for the session; HLSkey is left null.
            protocol.HLSkey = null;
            protocol.SleeppingTime = _Sleep;
            protocol.WaittingTime = _Waitting;

            string err = "";
            FormatData format = new FormatData();
            try
            {
                // The wait cursor and the disabled Read button are both undone in finally,
                // whatever path leaves the try block.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                //Shaking hand
                if (!protocol.ShakingHand(ref err))
                {
                    ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    // The log shows the protocol's ReturnErrorInfo while the dialog shows the err
                    // text that ShakingHand filled in. Returning here still runs finally, so the
                    // meter is reset and the port closed after a failed handshake too.
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                else
                {
                    ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sqlcommand = string.Empty;
                string cmd = string.Empty;
                // Index i maps to id 500000 + i and to the controls named ck and txt with that id;
                // for example i = 7 gives id 500007, checkbox ck500007 and text box txt500007. The
                // 33 passes cover 500000 to 500032 in order.
                for (int i = 0; i < 33; i++)
                {
                    // Lets the window repaint and handle queued input between meter requests, so
                    // each log line appears as it is written and a change to stop is seen on the
                    // next pass.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int id = 0;
                    // Each case skips its id when the checkbox is cleared, and otherwise sets the
                    // id and logs the checkbox caption as a progress prefix. Every i from 0 to 32
                    // has a case, so a pass that reaches the query always has a nonzero id.
                    switch (i)
                    {
                        case 0:
                            if (ck500000.Checked == false) continue;
                            id = 500000;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500000.Text + "......");
                            break;
                        case 1:
                            if (ck500001.Checked == false) continue;
                            id = 500001;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500001.Text + "......");
                            break;
                        case 2:
                            if (ck500002.Checked == false) continue;
                            id = 500002;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500002.Text + "......");
                            break;
                        case 3:
                            if (ck500003.Checked == false) continue;
                            id = 500003;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500003.Text + "......");
                            break;
                        case 4:
                            if (ck500004.Checked == false) continue;
                            id = 500004;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500004.Text + "......");
                            break;
                        case 5:
                            if (ck500005.Checked == false) continue;
                            id = 500005;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500005.Text + "......");
                            break;
                        case 6:
                            if (ck500006.Checked == false) continue;
                            id = 500006;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500006.Text + "......");
                            break;
                        case 7:
                            if (ck500007.Checked == false) continue;
                            id = 500007;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500007.Text + "......");
                            break;
                        case 8:
                            if (ck500008.Checked == false) continue;
                            id = 500008;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500008.Text + "......");
                            break;
                        case 9:
                            if (ck500009.Checked == false) continue;
                            id = 500009;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500009.Text + "......");
                            break;
                        case 10:
                            if (ck500010.Checked == false) continue;
                            id = 500010;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500010.Text + "......");
                            break;
                        case 11:
                            if (ck500011.Checked == false) continue;
                            id = 500011;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500011.Text + "......");
                            break;
                        case 12:
                            if (ck500012.Checked == false) continue;
                            id = 500012;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500012.Text + "......");
                            break;
                        case 13:
                            if (ck500013.Checked == false) continue;
                            id = 500013;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500013.Text + "......");
                            break;
                        case 14:
                            if (ck500014.Checked == false) continue;
                            id = 500014;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500014.Text + "......");
                            break;
                        case 15:
                            if (ck500015.Checked == false) continue;
                            id = 500015;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500015.Text + "......");
                            break;
                        case 16:
                            if (ck500016.Checked == false) continue;
                            id = 500016;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500016.Text + "......");
                            break;
                        case 17:
                            if (ck500017.Checked == false) continue;
                            id = 500017;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500017.Text + "......");
                            break;
                        case 18:
                            if (ck500018.Checked == false) continue;
                            id = 500018;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500018.Text + "......");
                            break;
                        case 19:
                            if (ck500019.Checked == false) continue;
                            id = 500019;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500019.Text + "......");
                            break;
                        case 20:
                            if (ck500020.Checked == false) continue;
                            id = 500020;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500020.Text + "......");
                            break;
                        case 21:
                            if (ck500021.Checked == false) continue;
                            id = 500021;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500021.Text + "......");
                            break;
                        case 22:
                            if (ck500022.Checked == false) continue;
                            id = 500022;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500022.Text + "......");
                            break;
                        case 23:
                            if (ck500023.Checked == false) continue;
                            id = 500023;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500023.Text + "......");
                            break;
                        case 24:
                            if (ck500024.Checked == false) continue;
                            id = 500024;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500024.Text + "......");
                            break;
                        case 25:
                            if (ck500025.Checked == false) continue;
                            id = 500025;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500025.Text + "......");
                            break;
                        case 26:
                            if (ck500026.Checked == false) continue;
                            id = 500026;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500026.Text + "......");
                            break;
                        case 27:
                            if (ck500027.Checked == false) continue;
                            id = 500027;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500027.Text + "......");
                            break;
                        case 28:
                            if (ck500028.Checked == false) continue;
                            id = 500028;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500028.Text + "......");
                            break;
                        case 29:
                            if (ck500029.Checked == false) continue;
                            id = 500029;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500029.Text + "......");
                            break;
                        case 30:
                            if (ck500030.Checked == false) continue;
                            id = 500030;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500030.Text + "......");
                            break;
                        case 31:
                            if (ck500031.Checked == false) continue;
                            id = 500031;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500031.Text + "......");
                            break;
                        case 32:
                            if (ck500032.Checked == false) continue;
                            id = 500032;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500032.Text + "......");
                            break;
                    }

                    // The id is an int formatted into the query, so the result is at most the
                    // Command_UZ row whose CmdID equals it.
                    sqlcommand = "Select * From Command_UZ Where CmdID={0}";
                    sqlcommand = string.Format(sqlcommand, id);
                    DataTable dt = database.GetTable(sqlcommand);
                    // With no row the id is skipped and the progress prefix already in the log
                    // gets no Success or Failure ending.
                    if (dt.Rows.Count <= 0) continue;

                    string data = "";
                    sqlcommand = dt.Rows[0]["Obis"].ToString();
                    int cmdid = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // Obis is stored as dotted decimal, and each part becomes two uppercase hex
                    // digits; for example 1.0.1.8.0.255 becomes 0100010800FF. Convert.ToByte
                    // throws on a part that is not a number from 0 to 255, which ends the handler
                    // after finally runs.
                    string[] substrs = sqlcommand.Split('.');
                    sqlcommand = "";
                    for (int j = 0; j < substrs.Length; j++)
                        sqlcommand += Convert.ToByte(substrs[j]).ToString("X2");
                    // ClassID, the hex Obis and Attribute are joined as text with no separators,
                    // so the two columns must already hold the exact text that MeterCmd expects.
                    cmd = dt.Rows[0]["ClassID"].ToString() + sqlcommand + dt.Rows[0]["Attribute"].ToString();
                    protocol.MeterCmd = cmd;
                    data = protocol.Read();


                    // An empty or null reply counts as failure: the protocol error is logged and
                    // the text box keeps whatever it showed before, so a value from an earlier
                    // read can remain on screen.
                    if (data == "" || data == null)
                    {
                        ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Sends the decoded reply to the text box with the same id as the checkbox
                    // chosen in the first switch. Read-only boxes are filled the same way, since
                    // ReadOnly blocks only user edits.
                    switch (i)
                    {
                        case 0:
                            txt500000.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 1:
                            txt500001.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 2:
                            txt500002.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 3:
                            txt500003.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 4:
                            txt500004.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 5:
                            txt500005.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 6:
                            txt500006.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 7:
                            txt500007.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 8:
                            txt500008.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 9:
                            txt500009.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 10:
                            txt500010.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 11:
                            txt500011.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 12:
                            txt500012.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 13:
                            txt500013.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 14:
                            txt500014.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 15:
                            txt500015.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 16:
                            txt500016.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 17:
                            txt500017.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 18:
                            txt500018.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 19:
                            txt500019.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 20:
                            txt500020.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 21:
                            txt500021.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 22:
                            txt500022.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 23:
                            txt500023.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 24:
                            txt500024.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 25:
                            txt500025.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 26:
                            txt500026.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 27:
                            txt500027.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 28:
                            txt500028.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 29:
                            txt500029.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 30:
                            txt500030.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 31:
                            txt500031.Text = format.GetDetailData_DLMS(data);
                            break;
                        case 32:
                            txt500032.Text = format.GetDetailData_DLMS(data);
                            break;
                    }
                }
            }
            finally
            {
                // Runs after normal completion, a failed handshake, a stop, or an exception,
                // resetting the meter before closing the port and only then re-enabling the
                // button.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
        #endregion //Read Data

        #region Write Data

        /// <summary>
        /// Writes each checked writable parameter from its text box to the meter. Settings,
        /// handshake and cleanup follow the read handler step by step; only the loop differs.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles Ini = new IniFiles.IniFiles();
            Ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string _Port = Ini.ReadStrValue("COM", "COM", "COM1");
            int _BaudRate = Convert.ToInt32(Ini.ReadStrValue("COM", "BaudRate", "1200"));
            int _Sleep = Convert.ToInt32(Ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int _Waitting = Convert.ToInt32(Ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint _LoopNums_Read = Convert.ToUInt32(Ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(Ini.ReadStrValue("COM", "RS485", "False"));
            string _MeterNo = Ini.ReadStrValue("Config", "MeterNo", "");
            string _PriAddr = Ini.ReadStrValue("Config", "PriAddr", "17");
            string _MeterAddr = Ini.ReadStrValue("Config", "MeterAddr", "");
            string _Password = Ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(_Port, _BaudRate);
            protocol.SetPara(_PriAddr.PadLeft(2, '0'), _MeterAddr.PadLeft(2, '0'), _MeterNo);
            protocol.Password = _Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = _Sleep;
            protocol.WaittingTime = _Waitting;

            string err = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                //Shaking hand
                if (!protocol.ShakingHand(ref err))
                {
                    ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                else
                {
                    ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sqlcommand = string.Empty;
                string cmd = string.Empty;
                string txt = string.Empty;
                // The 15 passes cover only the ids whose text boxes the designer leaves editable:
                // 500003, 500007 to 500012, 500014, 500016 to 500018 and 500029 to 500032. Checked
                // boxes for other ids, such as 500000, have no effect here.
                for (int i = 0; i < 15; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;

                    int id = 0;
                    // Unlike the read loop, i is a position in that list and not an offset from
                    // 500000; for example i = 7 selects 500014 and i = 11 selects 500029.
                    switch (i)
                    {
                        case 0:
                            if (ck500003.Checked == false) continue;
                            id = 500003;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500003.Text + "......");
                            // The text is taken at this point in each pass, after DoEvents, so
                            // edits made while earlier ids are being written are picked up by
                            // later ones.
                            txt = txt500003.Text;
                            break;
                        case 1:
                            if (ck500007.Checked == false) continue;
                            id = 500007;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500007.Text + "......");
                            txt = txt500007.Text;
                            break;
                        case 2:
                            if (ck500008.Checked == false) continue;
                            id = 500008;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500008.Text + "......");
                            txt = txt500008.Text;
                            break;
                        case 3:
                            if (ck500009.Checked == false) continue;
                            id = 500009;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500009.Text + "......");
                            txt = txt500009.Text;
                            break;
                        case 4:
                            if (ck500010.Checked == false) continue;
                            id = 500010;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500010.Text + "......");
                            txt = txt500010.Text;
                            break;
                        case 5:
                            if (ck500011.Checked == false) continue;
                            id = 500011;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500011.Text + "......");
                            txt = txt500011.Text;
                            break;
                        case 6:
                            if (ck500012.Checked == false) continue;
                            id = 500012;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500012.Text + "......");
                            txt = txt500012.Text;
                            break;
                        case 7:
                            if (ck500014.Checked == false) continue;
                            id = 500014;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500014.Text + "......");
                            txt = txt500014.Text;
                            break;
                        case 8:
                            if (ck500016.Checked == false) continue;
                            id = 500016;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500016.Text + "......");
                            txt = txt500016.Text;
                            break;
                        case 9:
                            if (ck500017.Checked == false) continue;
                            id = 500017;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500017.Text + "......");
                            txt = txt500017.Text;
                            break;
                        case 10:
                            if (ck500018.Checked == false) continue;
                            id = 500018;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500018.Text + "......");
                            txt = txt500018.Text;
                            break;
                        case 11:
                            if (ck500029.Checked == false) continue;
                            id = 500029;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500029.Text + "......");
                            txt = txt500029.Text;
                            break;
                        case 12:
                            if (ck500030.Checked == false) continue;
                            id = 500030;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500030.Text + "......");
                            txt = txt500030.Text;
                            break;
                        case 13:
                            if (ck500031.Checked == false) continue;
                            id = 500031;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500031.Text + "......");
                            txt = txt500031.Text;
                            break;
                        case 14:
                            if (ck500032.Checked == false) continue;
                            id = 500032;
                            ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, ck500032.Text + "......");
                            txt = txt500032.Text;
                            break;
                    }
                    sqlcommand = "Select * From Command_UZ Where CmdID={0}";
                    sqlcommand = string.Format(sqlcommand, id);
                    DataTable dt = database.GetTable(sqlcommand);
                    // As in the read loop, an id without a Command_UZ row is skipped with its
                    // progress prefix left unfinished.
                    if (dt.Rows.Count <= 0) continue;

                    // DataType tells PackDlmsFormatData how to encode the text box contents;
                    // Convert.ToInt16 throws if the column is not a number in the Int16 range.
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sqlcommand = dt.Rows[0]["Obis"].ToString();
                    string[] substrs = sqlcommand.Split('.');
                    sqlcommand = "";
                    for (int j = 0; j < substrs.Length; j++)
                        sqlcommand += Convert.ToByte(substrs[j]).ToString("X2");
                    cmd = dt.Rows[0]["ClassID"].ToString() + sqlcommand + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN is passed to WriteOrAction unchanged; how each value is treated is
                    // decided inside Protocol.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = cmd;
                    // The text is packed exactly as typed, with no trimming or check here; whether
                    // an empty or malformed entry is accepted depends on PackDlmsFormatData.
                    protocol.WriteData = format.PackDlmsFormatData(txt, datatype);
                
                    bool flag = protocol.Write();
                    
                    // A failed write is logged with the protocol's error and the loop moves on, so
                    // one rejected parameter does not stop the others.
                    if (!flag)
                    {
                        ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                  
                    ((Main_CALLEVIA_4_RP)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Same cleanup as the read handler: meter reset, port closed, Write button
                // re-enabled and cursor restored on every exit from the try block.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
        #endregion //Write Data

        /// <summary>
        /// The designer creates the Export button hidden and does not attach this method to its
        /// Click event.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {

            //not value to export

        }

        /// <summary>
        /// Copies the Select all state to every visible CheckBox that is a direct child of panel1,
        /// ckAll itself included; ckAll already holds that value, so setting it raises no second
        /// CheckedChanged.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control ctl in panel1.Controls)
            {
                CheckBox ck = ctl as CheckBox;
                // Hidden checkboxes keep their own state, so a parameter hidden at run time is not
                // swept into a later read or write by Select all.
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }
    }
}
