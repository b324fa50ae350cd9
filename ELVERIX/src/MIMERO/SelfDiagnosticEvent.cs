/*
 * Reads a meter's self-diagnostic event settings over a DLMS Protocol session, writes them back,
 * and shows the meter's event log. On load, the Event Filter grid is filled from the
 * Filter_SelfDiagnostic table. Reading replaces its tick marks with the bit string the meter
 * returns, and writing or exporting turns the tick marks back into hex text through
 * GetFilterString. Reading the log first fetches the capture column list, which CreatLoadCurveGrid
 * turns into grid columns while filling the shared units and scales arrays; only then are rows
 * passed to DisplayLoadProfile, which formats each field by those arrays. The stop flag, set by
 * the Stop button, is polled between steps, and progress lines go to the owning Main_MIMERO log.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace ELVERIX.MIMERO
{
    public partial class SelfDiagnosticEvent : Form
    {
        /// <summary>
        /// Owning window; every handler casts it back to Main_MIMERO to write progress into its
        /// log, so it must always be that type.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and reset at the start of each read or write. The handlers run on
        /// the UI thread, so they only see it change because they call Application.DoEvents, which
        /// lets the click be processed.
        /// </summary>
        Boolean stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        string _metertype = "";
        FormatData formatData = new FormatData();

        /// <summary>
        /// Unit text and scaler for each capture column, indexed like the ';' fields of a log row;
        /// grid column 0, the row number, has no entry. CreatLoadCurveGrid fills them and
        /// DisplayLoadProfile reads them, so a read must build the columns before any rows are
        /// shown. The arrays are sized for 30 capture columns.
        /// </summary>
        string[] units = new string[30];
        int[] scales = new int[30];

        /// <summary>
        /// canread and canwrite only decide whether the Read and Write buttons start enabled. m
        /// must be the Main_MIMERO that receives the progress lines.
        /// </summary>
        public SelfDiagnosticEvent(Main_MIMERO m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer captions with Language text. The grid headers are found by column
        /// name, so renaming a designer column means changing these lookups too.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("SelfDiagnosticEvent");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventFilter");
            tabControl1.TabPages[1].Text = lang.GetLanguage("EventLog");
            ckEventLog.Text = lang.GetLanguage("EventLog");
            ckEventFilter.Text = lang.GetLanguage("EventFilter");
            gridFilter.Columns["LogFilter"].HeaderText = lang.GetLanguage("LogFilter");
            gridFilter.Columns["EventCode"].HeaderText = lang.GetLanguage("EventCode");
            gridFilter.Columns["Description"].HeaderText = lang.GetLanguage("Description");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }

        /// <summary>
        /// Fills the filter grid and ticks both section checkboxes, so a read covers both sections
        /// by default. It then turns off header sorting, so rows keep the EventCode order from the
        /// query.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            LoadFilter();
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;

            for (int a = 0; a < gridFilter.Columns.Count; a++)
            {
                gridFilter.Columns[a].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Adds one grid row per Filter_SelfDiagnostic record in EventCode order. A stored
        /// LogFilter of "1" ticks the box; any other value, including empty, leaves it clear. The
        /// running index a matches each new row because the grid has no user-added row at the end.
        /// </summary>
        private void LoadFilter()
        {
            DataTable table = database.GetTable("Select * from Filter_SelfDiagnostic Order by EventCode");
            int a = 0;
            foreach (DataRow dr in table.Rows)
            {
                gridFilter.Rows.Add();
                if (dr["LogFilter"].ToString() == "1") gridFilter.Rows[a].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[a].Cells["LogFilter"].Value = false;

                gridFilter.Rows[a].Cells["EventCode"].Value = dr["EventCode"].ToString();
                // The text comes from the language table under SelfDiagnosticEvent plus the code,
                // the same key DisplayLoadProfile uses for Event columns.
                gridFilter.Rows[a].Cells["Description"].Value = lang.GetLanguage("SelfDiagnosticEvent" + dr["EventCode"].ToString());
                a++;
            }
        }

        /// <summary>
        /// Builds a DLMS session from sys.cfg, with defaults for missing keys, and shakes hands. It
        /// then reads the ticked sections in order: filter bits, entries in use, profile entries,
        /// the capture column list, and the log rows. A non-numeric BaudRate or time value makes
        /// Convert throw before the try. Each failed step logs the error and returns, and the
        /// finally block still resets the meter, closes the port and restores the cursor and
        /// button.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ifs.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));

            uint loopNums = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));

            string meterNo = ifs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ifs.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ifs.ReadStrValue("Config", "MeterAddr", "");
            string password = ifs.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, baud);
            // Both addresses are left-padded to two characters, so a stored 5 is sent as 05.
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            pro.Password = password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepingTime;
            pro.WaittingTime = waittingTime;

            string errorInfo = "";
            FormatData format = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the dialog shows the translated errorInfo, while the log
                // line uses pro.ReturnErrorInfo.
                if (!pro.ShakingHand(ref errorInfo))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorInfo));
                    return;
                }
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string readResult = string.Empty;
                string readData = string.Empty;
                string errcode = string.Empty;


                if (ckEventFilter.Checked)
                {
                    errcode = "0001";
                    string obis = format.OBISToString("0.0.96.11.137.255");

                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    // A request is errcode, then the OBIS text from OBISToString, then a
                    // four-digit suffix. This one is logged under the Event Filter caption.
                    readData = errcode + obis + "0200";
                    pro.MeterCmd = readData;
                    // Lets the progress line just written be painted, and a Stop click be handled,
                    // before the blocking Read call.
                    Application.DoEvents();
                    readResult = pro.Read();
                    if (readResult == "" || readResult == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The reply is split on the hex marker 04820100, and only the text after the
                    // first marker is used. Each hex byte then becomes eight binary digits, most
                    // significant first, so 80 gives 10000000 and 01 gives 00000001.
                    string[] arrs = Regex.Split(readResult, "04820100", RegexOptions.IgnoreCase);
                    readResult = "";
                    for (int b = 0; b < arrs[1].Length / 2; b++)
                    {
                        byte bDec = Convert.ToByte(arrs[1].Substring(2 * b, 2), 16);
                        readResult += Convert.ToString(bDec, 2).PadLeft(8, '0');
                    }
                    arrs[1] = readResult;

                    // Each EventCode is used as a character index into that bit string: with a
                    // first byte of 80, code 0 is ticked and codes 1 to 7 are cleared. A code that
                    // does not fit in a byte makes Convert.ToByte throw.
                    foreach (DataGridViewRow dr in gridFilter.Rows)
                    {
                        byte code = Convert.ToByte(dr.Cells["EventCode"].Value.ToString());

                        if (arrs[1].Substring(code, 1) == "1") dr.Cells["LogFilter"].Value = true;
                        else dr.Cells["LogFilter"].Value = false;
                    }
                }

                // Log section: the same errcode and OBIS prefix is sent with different suffixes,
                // and each result is shown as soon as it arrives.
                if (ckEventLog.Checked)
                {
                    errcode = "0007";
                    string obis = format.OBISToString("0.0.99.98.7.255");
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                    readData = errcode + obis + "0700";
                    pro.MeterCmd = readData;
                    Application.DoEvents();
                    readResult = pro.Read();
                    if (readResult == "" || readResult == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // GetDetailData_DLMS turns the raw reply into display text for the read-only
                    // box.
                    txtUsedRecord.Text = format.GetDetailData_DLMS(readResult);

                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                    readData = errcode + obis + "0800";
                    pro.MeterCmd = readData;
                    Application.DoEvents();
                    readResult = pro.Read();
                    if (readResult == "" || readResult == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    txtMaxRecord.Text = format.GetDetailData_DLMS(readResult);

                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                    // The reply logged under Channel is the capture column list. '&' separates the
                    // columns, and ';' separates each column's class id, OBIS hex and attribute.
                    // CreatLoadCurveGrid needs this list before any row arrives.
                    readData = errcode + obis + "0300";
                    pro.MeterCmd = readData;
                    Application.DoEvents();
                    readResult = pro.Read();
                    if (readResult == "" || readResult == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    readResult = format.GetDetailData_DLMS(readResult);

                    string[] arrary = readResult.Split('&');
                    CreatLoadCurveGrid(arrary);
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                    int columns = arrary.Length;
                    // All data sends the plain 0200 suffix. A time range sends 0201, then a fixed
                    // hex prefix and the two encoded times.
                    if (rbAllData.Checked) readData = errcode + obis + "0200";
                    else
                    {
                        int year; int month; int day; string dayOfWeek; string from; string to; string pa; string actualData;
                        year = dtTimeFrom.Value.Year;
                        month = dtTimeFrom.Value.Month;
                        day = dtTimeFrom.Value.Day;
                        // DayOfWeek numbers Sunday as 0, so its two-digit text 00 is replaced with
                        // 07; Monday stays 01.
                        dayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                        // The time is the year as four hex digits, then month, day, weekday, hour
                        // and minute as two hex digits each, then ten zero digits. Month 12 gives
                        // 0C and minute 30 gives 1E; seconds are not sent.
                        from = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        dayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07"); ;

                        to = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                        actualData = "010204020412000809060000010000FF0F02120000090C" + from + "090C" + to + "0100";
                        readData = errcode + obis + "0201" + actualData;
                    }
                    pro.MeterCmd = readData;
                    Application.DoEvents();

                    // loopRead is passed by ref so ReadLoadProfile can end the loop. The first
                    // call gets loopParseFlag false and later calls get true, matching
                    // DisplayLoadProfile, which strips the length header only for block 1.
                    bool loopRead = true;
                    bool loopParseFlag = false;
                    int loopIndex = 1;
                    stop = false;
                    while (loopRead)
                    {
                        Application.DoEvents();
                        // Stop is only seen here, between blocks, so a block that has already been
                        // requested completes first.
                        if (stop)
                        {
                            break;
                        }
                        if (loopIndex == 1) loopParseFlag = false;
                        else loopParseFlag = true;

                        readResult = pro.ReadLoadProfile(ref loopRead, loopParseFlag);
                        if (readResult == "" || readResult == null)
                        {
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        // A reply of exactly 0100 is taken as the end of the data: success is
                        // logged and the method returns, and the rows already shown stay in the
                        // grid.
                        if (readResult == "0100")
                        {
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            return;
                        }

                        DisplayLoadProfile(readResult, loopIndex);
                        loopIndex++;
                    }
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }

            }
            finally
            {
                // Runs on every return path above, including handshake and read failures, so the
                // port is never left open by this handler.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Appends the rows of one returned block to gridEventLog. For block 1 the leading header
        /// is dropped. The byte at hex position 2 is a length; above 0x80 its low part counts
        /// further length bytes, so 82 skips 4 + 2*2 = 8 hex characters, while 10 skips 4. A length
        /// of 0 means an empty log, and nothing is added.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string actualData = "";
            int len;

            if (index == 1)
            {
                len = Convert.ToInt16(data.Substring(2, 2), 16);
                if (len == 0) return;
                if (len > 0x80)
                {
                    int actualLen = len - 0x80;
                    data = data.Substring(4 + actualLen * 2);
                }
                else data = data.Substring(4);
            }

            actualData = formatData.GetDetailData_DLMS(data);
            string[] blocks = actualData.Split('&');
            for (int loop = 0; loop < blocks.Length; loop++)
            {

                // The number shown in column 0 continues from the rows already in the grid, so
                // numbering runs across blocks.
                int rowcount = gridEventLog.Rows.Count;
                string dataContent = blocks[loop];
                string[] arrs = dataContent.Split(';');
                string[] values = new string[arrs.Length + 1];
                // values has one slot more than there are fields; field i goes to slot i + 1 and
                // is formatted by units[i]. DateTime goes through FormatDateTime, and Status or
                // version stays raw text. Event shows its translated description, or the raw code
                // when no translation exists. Channel shows its name, and anything else goes
                // through the scaler.
                for (int array = 0; array < arrs.Length + 1; array++)
                {
                    if (array == 0) values[array] = (rowcount + 1).ToString();
                    else
                    {
                        if (units[array - 1] == "DateTime")
                        {
                            values[array] = formatData.FormatDateTime(arrs[array - 1], true, false);
                        }
                        else if (units[array - 1].Contains("Status") || units[array - 1] == "version")
                        {
                            values[array] = arrs[array - 1];
                        }
                        else if (units[array - 1] == "Event")
                        {
                            values[array] = lang.GetLanguage("SelfDiagnosticEvent" + arrs[array - 1]);
                            if (values[array] == "") values[array] = arrs[array - 1];
                        }
                        else if (units[array - 1] == "Channel")
                        {

                            values[array] = GetChannel(Convert.ToInt16(arrs[array - 1]));
                        }
                        else
                        {
                            values[array] = GetProfileData(arrs[array - 1], scales[array - 1], units[array - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(values);
                // Moving the current cell to the new row scrolls the grid so the latest row stays
                // in view.
                gridEventLog.CurrentCell = gridEventLog.Rows[rowcount].Cells[0];
            }
        }

        /// <summary>
        /// Maps channel numbers 1 to 5 to names; any other value is shown as its number.
        /// </summary>
        private string GetChannel(int v)
        {
            string result = v.ToString();
            switch (v)
            {
                case 1: result = "RS485-1"; break;
                case 2: result = "Optical"; break;
                case 3: result = "PLC"; break;
                case 4: result = "GPRS"; break;
                case 5: result = "RS485-2"; break;
            }
            return result;
        }

        /// <summary>
        /// Multiplies the integer text by ten to the power of the scaler, so 1234 with scaler -2
        /// gives 12.34 and with scaler 1 gives 12340. A scaler of 0 returns the text unchanged;
        /// otherwise text that is not an integer makes Convert.ToInt64 throw.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;
            if (scaler != 0)
            {
                result = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }

            return result;
        }

        /// <summary>
        /// Formats the decimal code as 0x plus four hex digits, so 17 becomes 0x0011, and looks it
        /// up in the Event table. When no row matches, the formatted code is returned instead of a
        /// description.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt.Rows.Count == 0) return code;
            else return dt.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// Rebuilds gridEventLog's columns from the capture list: a NO. column first, then one
        /// column per entry. An empty first entry leaves only the NO. column, and units and scales
        /// keep their values from any earlier read.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int columns = arrary.Length;

            gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int a = 0; a < columns; a++)
            {
                string columnHeader = "";
                string data = arrary[a];
                string[] arrs = data.Split(';');
                string classID = arrs[0]; string obis = arrs[1]; string attribute = "";

                string temp = "";
                for (int l = 0; l < 6; l++)
                {
                    switch (l)
                    {
                        case 0: temp = temp + Convert.ToByte(obis.Substring(l * 2, 2), 16) + "-"; break;
                        case 1: temp = temp + Convert.ToByte(obis.Substring(l * 2, 2), 16) + ":"; break;
                        default: temp = temp + Convert.ToByte(obis.Substring(l * 2, 2), 16) + "."; break;
                    }
                }
                obis = temp.Substring(0, temp.Length - 1);
                attribute = arrs[2];

                string sqlString = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes in the class id and attribute are doubled before they go into the
                // query. The OBIS text is built only from digits and separators.
                sqlString = string.Format(sqlString, classID.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(sqlString);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that name a kind of value rather than a measure (null text, empty,
                    // DateTime, Status, Event, version, Channel) leave the header bare. Any other
                    // unit is appended as item(unit).
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version" || unit == "Channel") columnHeader = item;
                    else columnHeader = item + "(" + unit + ")";
                    units[a] = dt.Rows[0]["Unit"].ToString();
                    // The Scaler column must hold integer text, or Convert.ToInt16 throws.
                    scales[a] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Without a ProfileItems match, the OBIS text becomes the header and the
                    // column shows raw values: an empty unit with scaler 0 passes data through
                    // GetProfileData unchanged.
                    columnHeader = obis;
                    units[a] = "";
                    scales[a] = 0;
                }

                gridEventLog.Columns.Add("Columns" + (a + 1).ToString(), columnHeader);
            }
        }

        /// <summary>
        /// Opens a session the same way as a read, then writes the filter bits when Event Filter is
        /// ticked. The loop has a single case, so with the box cleared nothing is written. A failed
        /// write is only logged, and the finally block still resets the meter and closes the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ifs.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));

            uint loopNums = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));


            string meterNo = ifs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ifs.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ifs.ReadStrValue("Config", "MeterAddr", "");
            string password = ifs.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, baud);
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            pro.Password = password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepingTime;
            pro.WaittingTime = waittingTime;

            string errorInfo = "";
            FormatData format = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref errorInfo))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorInfo));
                    return;
                }
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string writeData = string.Empty;
                string writeResult = string.Empty;
                string classId = string.Empty;
                int writeClass = 0;

                for (int a = 0; a < 1; a++)
                {
                    Application.DoEvents();
                    // Stop is checked before the write; returning here still runs the finally
                    // block.
                    if (stop) return;
                    bool result;
                    switch (a)
                    {
                        case 0:
                            if (!ckEventFilter.Checked) continue;
                            writeData = "0001" + format.OBISToString("0.0.96.11.137.255") + "0200";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                            classId = GetFilterString();
                            writeClass = 1;
                            break;

                    }
                    pro.MeterCmd = writeData;
                    pro.WriteData = classId;
                    pro.WriteOrAction = writeClass;
                    result = pro.Write();
                    if (!result)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    }
                    else ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }


            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Encodes the grid's tick marks as two 256-bit strings, each written as 32 hex bytes. A
        /// ticked code n sets character n of filterA, most significant bit first, while filterB
        /// stays all zero. Ticking codes 0 and 9 gives first bytes 80 and 40. The two halves are
        /// joined behind fixed hex markers.
        /// </summary>
        private string GetFilterString()
        {
            string result = "";
            // A string of 256 zero characters, one for each possible byte-sized event code.
            string filterA = "0".PadLeft(256, '0');
            string filterB = "0".PadLeft(256, '0');
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                byte code = Convert.ToByte(dr.Cells["EventCode"].Value.ToString());
                // The string is rebuilt around position code, so a duplicate code just sets the
                // same character again. A code above 255 makes Convert.ToByte throw.
                if (Convert.ToBoolean(dr.Cells["LogFilter"].Value)) filterA = filterA.Substring(0, code) + "1" + filterA.Substring(code + 1);
            }

            string c = "";
            for (int a = 0; a < 32; a++)
            {
                string b = filterA.Substring(8 * a, 8);
                byte d = Convert.ToByte(b, 2);
                c = c + d.ToString("X2");
            }
            // The same 04820100 marker is what btnReadMeter_Click splits the meter's reply on.
            result = "010204820100" + c;
            c = "";
            for (int a = 0; a < 32; a++)
            {
                string b = filterB.Substring(8 * a, 8);
                byte d = Convert.ToByte(b, 2);
                c = c + d.ToString("X2");
            }
            result = result + "04820100" + c;

            return result;
        }

        /// <summary>
        /// Exports gridEventLog as shown, including the NO. column, through
        /// ExportFileTool.SaveToExcel. The cursor is restored even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridEventLog);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Cells[0] is the Log Filter column by its collection index, which stays the same even if
        /// the user drags columns to a new display position.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                dr.Cells[0].Value = true;
            }
        }

        /// <summary>
        /// Clears every filter tick. Like Select all, this only changes the grid; nothing reaches
        /// the meter until Write or Export is used.
        /// </summary>
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                dr.Cells[0].Value = false;
            }
        }

        /// <summary>
        /// Writes a configuration file instead of talking to the meter. It holds a title line,
        /// then, when Event Filter is ticked, one line of the form #*command*filter
        /// data*name*index. The command and filter data are the same ones btnWriteMeter_Click
        /// sends. With the box cleared, only the title line is saved.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList list = new ArrayList();
                string writeCmd = string.Empty;
                string writeCmds = string.Empty;
                string cmds = string.Empty;

                // The title uses the form caption, which GetLocalLanguage has already translated.
                list.Add("#" + this.Text);

                string name = "";
                int cmdIndex;
                for (int a = 0; a < 1; a++)
                {
                    Application.DoEvents();
                    cmdIndex = 1;
                    switch (a)
                    {

                        case 0:
                            if (!ckEventFilter.Checked) continue;
                            cmds = "0001" + format.OBISToString("0.0.96.11.137.255") + "0200";
                            writeCmds = GetFilterString();
                            cmdIndex = 1;
                            name = ckEventFilter.Text;
                            break;
                    }

                    list.Add("#*" + cmds + "*" + writeCmds + "*" + name + "*" + cmdIndex);
                }

                CfgFile cfg = new CfgFile();
                cfg.Save(list);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag; the running read or write notices it at its next check after
        /// Application.DoEvents.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
