/*
 * Reads and writes a meter's programming-event settings over a serial port using the DLMS
 * protocol, and shows the meter's event log. The read button opens a session from settings in
 * sys.cfg and can read the event filter bitmap into the filter grid. It then reads the log's entry
 * counts and capture objects, builds the log grid's columns with CreatLoadCurveGrid, and pages
 * through the log with DisplayLoadProfile. The write button turns the filter grid back into a
 * bitmap with GetFilterString and writes it, and the export-configuration button saves the same
 * value to a config file. CreatLoadCurveGrid must fill the units and scales arrays before
 * DisplayLoadProfile reads them, and the stop flag is checked by the read and write loops.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections;

namespace ELVERIX.MIMERO
{
    public partial class ProgrammingEvent : Form
    {
        /// <summary>
        /// Owning main window; each step of a meter session writes its progress and result to its
        /// log through WriteLogInRichedit.
        /// </summary>
        private Main_MIMERO main;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the stop button and checked between log pages and write steps; the read and write
        /// handlers reset it to false when they start.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Supplies the event filter list and the ProfileItems lookup that gives each log column
        /// its name, unit and scaler.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";

        #region Initial Function

        /// <summary>
        /// canread and canwrite set the starting enabled state of the read and write buttons.
        /// </summary>
        public ProgrammingEvent(Main_MIMERO m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer captions with text for the current language; tab pages are reached
        /// by position, so page 0 must stay the filter tab and page 1 the log tab.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("ProgrammingEvent");
            this.btnExport.Text = lang.GetLanguage("ExportLog");
            this.btnExportCfg.Text = lang.GetLanguage("Export");

            this.btnStop.Text = lang.GetLanguage("Stop");
            this.tabControl1.TabPages[0].Text = lang.GetLanguage("EventFilter");
            this.tabControl1.TabPages[1].Text = lang.GetLanguage("EventLog");

            this.ckEventLog.Text = lang.GetLanguage("EventLog");
            this.ckEventFilter.Text = lang.GetLanguage("EventFilter");
            this.gridFilter.Columns["LogFilter"].HeaderText = lang.GetLanguage("LogFilter");
            this.gridFilter.Columns["EventCode"].HeaderText = lang.GetLanguage("EventCode");
            this.gridFilter.Columns["Description"].HeaderText = lang.GetLanguage("Description");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");

            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.rbAllData.Text = lang.GetLanguage("AllData");
        }

        #endregion

        #region Event

        /// <summary>
        /// Sets the captions first, then loads the filter rows, then ticks both boxes so that a
        /// read or write covers the filter and the log by default. Sorting is turned off on every
        /// filter column so the rows keep the EventCode order that LoadFilter gives them.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            for (int i = 0; i < this.gridFilter.Columns.Count; i++)
            {
                this.gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Adds one filter row per event code from Filter_ProgrammingEvent where SinglePhase is
        /// false, in EventCode order. A stored LogFilter of "1" ticks the box and any other value
        /// clears it; the description is the translation of "ProgrammingEvent" plus the code.
        /// </summary>
        private void LoadFilter()
        {
            DataTable dt = database.GetTable("Select * from Filter_ProgrammingEvent Where SinglePhase=false Order by EventCode");
            // Tracks the row just added; it matches Rows[i] when the grid starts empty, and users
            // cannot add rows themselves.
            int i = 0;
            foreach (DataRow row in dt.Rows)
            {
                gridFilter.Rows.Add();
                if (row["LogFilter"].ToString() == "1") gridFilter.Rows[i].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[i].Cells["LogFilter"].Value = false;
                gridFilter.Rows[i].Cells["EventCode"].Value = row["EventCode"].ToString();
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("ProgrammingEvent" + row["EventCode"].ToString());
                i++;
            }
        }

        /// <summary>
        /// Reads the event filter, the event log or both, as the two boxes say. An empty reply logs
        /// a failure and returns at once, and the finally block then resets the meter, closes the
        /// port and restores the cursor and button.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 参数设置

            // Port and timing settings come from sys.cfg in the startup folder, with defaults such
            // as COM1 at 1200 baud when a key is missing.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int slepptingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            #endregion

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            // Both addresses are left-padded to two characters before SetPara, so a PriAddr of "5"
            // is passed as "05".
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baudRate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = slepptingTime;
            protocol.WaittingTime = waittingTime;

            #region 开始通讯

            string errInfo = "";
            FormatData formatdata = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake must succeed before any read; on failure the error is both logged
                // and shown in a dialog.
                if (!protocol.ShakingHand(ref errInfo))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strData = string.Empty;
                string cmd = string.Empty;
                string classID = string.Empty;

                #region EventFilter

                if (ckEventFilter.Checked)
                {
                    // Each request is the class ID, the hex OBIS text and a four-digit suffix, set
                    // on MeterCmd before Read is called.
                    classID = "0001";
                    string filter_OBIS = formatdata.OBISToString("0.0.96.11.133.255");
                    main.WriteLogInRichedit(Color.Black, this.ckEventFilter.Text + "......");
                    cmd = classID + filter_OBIS + "0200";
                    protocol.MeterCmd = cmd;
                    // DoEvents lets the log line appear and lets a pending click be handled before
                    // the read.
                    Application.DoEvents();
                    strData = protocol.Read();
                    if (strData == "" || strData == null)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #region 处理日志过滤
                    // The reply is split on the literal marker 04820100, ignoring case. The text
                    // after the first marker, up to any second one, is used as the filter bitmap.
                    string[] strArray = Regex.Split(strData, "04820100", RegexOptions.IgnoreCase);
                    strData = "";
                    // Expands each hex byte into eight bits, most significant first, so byte 04
                    // becomes 00000100 and the character at index 5 is 1.
                    for (int j = 0; j < strArray[1].Length / 2; j++)
                    {
                        byte temp = Convert.ToByte(strArray[1].Substring(2 * j, 2), 16);
                        strData = strData + Convert.ToString(temp, 2).PadLeft(8, '0');
                    }
                    strArray[1] = strData;
                    foreach (DataGridViewRow row in gridFilter.Rows)
                    {
                        // Each row's event code indexes the bit string: with the byte above, code
                        // 5 is ticked and codes 0 to 4, 6 and 7 are cleared. Codes must fit in a
                        // byte.
                        byte temp = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                        if (strArray[1].Substring(temp, 1) == "1") row.Cells["LogFilter"].Value = true;
                        else row.Cells["LogFilter"].Value = false;
                    }
                    #endregion
                }
                #endregion

                // Without the Event Log box the method ends here, after the filter part, and the
                // finally block still closes the session.
                if (!ckEventLog.Checked) return;
                #region EventLog

                #region 日志记录数

                // Entries in use, profile entries and the capture objects are read as separate
                // requests on the same class and OBIS code; only the suffix changes.
                classID = "0007";
                string item_OBIS = formatdata.OBISToString("0.0.99.98.3.255");
                main.WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmd = classID + item_OBIS + "0700";
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                strData = protocol.Read();
                if (strData == "" || strData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The decoded reply is shown unchanged in the read-only entries-in-use box.
                txtUsedRecord.Text = formatdata.GetDetailData_DLMS(strData);

                main.WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd = classID + item_OBIS + "0800";
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                strData = protocol.Read();
                if (strData == "" || strData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatdata.GetDetailData_DLMS(strData);

                #endregion

                #region 捕获对象

                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmd = classID + item_OBIS + "0300";//Event capture objects
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                strData = protocol.Read();
                if (strData == "" || strData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded capture list separates objects with & and, within an object, its
                // class ID, OBIS hex and attribute with ;, which is the format CreatLoadCurveGrid
                // splits.
                strData = formatdata.GetDetailData_DLMS(strData);
                string detail = strData;
                string[] arrayProFileItems = detail.Split('&');

                // Rebuilds the log columns and the units and scales arrays; this must happen
                // before any page is shown.
                CreatLoadCurveGrid(arrayProFileItems);

                #endregion
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 事件记录
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                #region 封装数据命令
                int captures = arrayProFileItems.Length;
                // All data reads the whole log with suffix 0200; otherwise suffix 0201 is followed
                // by a range descriptor built from the two pickers.
                if (rbAllData.Checked) cmd = classID + item_OBIS + "0200";
                else
                {
                    int Y = dtTimeFrom.Value.Year;
                    int MO = dtTimeFrom.Value.Month;
                    int D = dtTimeFrom.Value.Day;
                    // Writes the day of week as two digits with Sunday moved to 07: DayOfWeek 0
                    // gives "00", which is replaced by "07", while Monday stays "01".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each time is written in hex: the year in four digits, then month, day, week
                    // day, hour and minute in two each, then fixed zero digits; minute 30 is
                    // written as 1E.
                    string startTime = Y.ToString("X4") + MO.ToString("X2") + D.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    Y = dtTimeTo.Value.Year;
                    MO = dtTimeTo.Value.Month;
                    D = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endTime = Y.ToString("X4") + MO.ToString("X2") + D.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The two picker times are placed after the 090C markers in this fixed
                    // template; the rest of the template is sent as written.
                    string temp = "010204020412000809060000010000FF0F02120000090C" + startTime + "090C" + endTime + "0100";//Range descriptor
                    cmd = classID + item_OBIS + "0201" + temp;
                }

                protocol.MeterCmd = cmd;
                Application.DoEvents();
                #endregion

                bool hasNext = true;
                bool hasHead = false;
                int pagerIndex = 1;

                stop = false;
                while (hasNext)
                {
                    Application.DoEvents();
                    // A stop click, handled during DoEvents, ends paging with the rows shown so
                    // far, and the success line is still written.
                    if (stop)
                    {
                        break;
                    }
                    // The first page is requested with hasHead false and every later page with
                    // true; the loop ends when ReadLoadProfile sets hasNext to false.
                    if (pagerIndex == 1) hasHead = false;
                    else hasHead = true;
                    strData = protocol.ReadLoadProfile(ref hasNext, hasHead);
                    if (strData == "" || strData == null)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else if (strData == "0100")
                    {
                        // A reply of exactly 0100 counts as a finished read with nothing more to
                        // show.
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // pagerIndex tells DisplayLoadProfile whether to strip the length prefix,
                    // which it does for page 1 only.
                    DisplayLoadProfile(strData, pagerIndex);
                    pagerIndex++;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #endregion
            }
            finally
            {
                #region 停表

                // Runs on every exit path, including the early returns, so the port is closed and
                // the buttons usable again.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;

                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Decodes one page of log data and adds one grid row per entry, each starting with a
        /// running row number. It uses the units and scales set by CreatLoadCurveGrid, matched by
        /// column position.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string dd = "";
            if (index == 1)
            {
                // On page 1 the second byte is a length. A value above 128 means that the next
                // (len - 128) bytes hold the count, so 82 gives dataLen 2 and the first 8 hex
                // digits are skipped, while 05 skips only 4. A length of zero adds nothing.
                int len = Convert.ToInt16(data.Substring(2, 2), 16);
                if (len == 0) return;
                if (len > 128)
                {
                    int dataLen = len - 128;
                    data = data.Substring(4 + dataLen * 2);
                }
                else data = data.Substring(4);
            }
            dd = formatData.GetDetailData_DLMS(data);
            string detail = dd;
            // Entries are separated by & and the values within one entry by ;.
            string[] ss = detail.Split('&');

            int rowIndex = 0;
            for (int i = 0; i < ss.Length; i++)
            {
                // Taken before the add, so it is the new row's index and, plus one, its displayed
                // number.
                rowIndex = this.gridEventLog.Rows.Count;
                string temp = ss[i];
                string[] sss = temp.Split(';');
                string[] arryValue = new string[sss.Length + 1];
                for (int j = 0; j < sss.Length + 1; j++)
                {
                    #region Display Data

                    if (j == 0) arryValue[j] = (rowIndex + 1).ToString();
                    else
                    {
                        // Each value is formatted by the unit of its column. DateTime is shown as
                        // a time, Status and version stay raw, Event is translated, and Channel is
                        // named by GetChannel. Any other unit is scaled.
                        if (this.units[j - 1] == "DateTime")
                        {
                            arryValue[j] = formatData.FormatDateTime(sss[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status") || units[j - 1] == "version")
                        {
                            arryValue[j] = sss[j - 1];
                        }
                        else if (units[j - 1] == "Event")
                        {
                            arryValue[j] = lang.GetLanguage("ProgrammingEvent" + sss[j - 1]);
                            // An empty translation falls back to the raw event code.
                            if (arryValue[j] == "") arryValue[j] = sss[j - 1];
                        }
                        else if (units[j - 1] == "Channel")
                        {
                            arryValue[j] = GetChannel(Convert.ToInt16(sss[j - 1]));
                        }
                        else
                        {
                            arryValue[j] = GetProfileData(sss[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }

                    #endregion
                }
                gridEventLog.Rows.Add(arryValue);
                // Moving the current cell to the new row keeps the latest entry in view as pages
                // arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[rowIndex].Cells[0];
            }
        }

        #region Function

        /// <summary>
        /// Maps channel numbers 1 to 5 to interface names; any other number is shown as its digits.
        /// </summary>
        string GetChannel(int v)
        {
            string label = v.ToString();
            switch (v)
            {
                case 1: label = "RS485-1"; break;
                case 2: label = "Optical"; break;
                case 3: label = "PLC"; break;
                case 4: label = "GPRS"; break;
                case 5: label = "RS485-2"; break;
            }
            return label;
        }

        /// <summary>
        /// Applies a power-of-ten scaler to an integer reading: "1234" with scaler -1 gives 123.4
        /// and with scaler 2 gives 123400. A zero scaler returns the text unchanged, so that text
        /// need not be numeric.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string strdata = data;
            if (scaler != 0)
            {
                strdata = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return strdata;
        }

        /// <summary>
        /// Looks up a description by the code written as 0x plus four hex digits, so "17" is looked
        /// up as 0x0011; with no matching row the formatted code itself is returned.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt1 = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt1.Rows.Count == 0) return code;
            else return dt1.Rows[0]["Description"].ToString();
        }
        #region ReadLoaFile

        /// <summary>
        /// Unit and scaler per log column, filled by CreatLoadCurveGrid and read by position in
        /// DisplayLoadProfile; sized for up to 30 capture objects.
        /// </summary>
        string[] units = new string[30];
        int[] scales = new int[30];
        FormatData formatData = new FormatData();
        /// <summary>
        /// Clears the log grid and rebuilds its columns: a NO. column, then one column per capture
        /// object. An empty first item leaves only the NO. column.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int columnCount = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int i = 0; i < columnCount; i++)
            {
                string header = "";

                string mArray = arrary[i];
                string[] subMarry = mArray.Split(';');
                string classid = subMarry[0];
                string obiscode = subMarry[1];
                string Att = "";
                for (int s = 0; s < 6; s++)
                {
                    switch (s)
                    {
                        case 0: Att = Att + Convert.ToByte(obiscode.Substring(2 * s, 2), 16) + "-"; break;
                        case 1: Att = Att + Convert.ToByte(obiscode.Substring(2 * s, 2), 16) + ":"; break;
                        default: Att = Att + Convert.ToByte(obiscode.Substring(2 * s, 2), 16) + "."; break;
                    }
                }
                obiscode = Att.Substring(0, Att.Length - 1);

                string attribute = subMarry[2];

                // A matching ProfileItems row gives the column its translated name, unit and
                // scaler.
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, classid.Replace("'", "''"), obiscode, attribute.Replace("'", "''"));
                DataTable dtItem = database.GetTable(sql);
                if (dtItem.Rows.Count != 0)
                {
                    string unit = dtItem.Rows[0]["Unit"].ToString();
                    string strItem = lang.GetLanguage("proFileItem" + dtItem.Rows[0]["Item"].ToString());
                    // These units are left out of the header; any other unit is added in brackets,
                    // so a unit of kWh gives Name(kWh).
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version" || unit == "Channel") header = strItem;
                    else header = strItem + "(" + unit + ")";
                    units[i] = dtItem.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dtItem.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no match, the header is the OBIS text, the unit is empty and the scaler
                    // is 0, so DisplayLoadProfile shows the raw value.
                    header = obiscode;
                    units[i] = "";
                    scales[i] = 0;
                }

                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), header);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Writes the filter bitmap from the grid to the meter when the Event Filter box is ticked,
        /// with the same sys.cfg settings and session cleanup as the read handler. A failed write
        /// is logged and the loop goes on; the finally block resets the meter and closes the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            #region 参数设置

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int slepptingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            #endregion

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baudRate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = slepptingTime;
            protocol.WaittingTime = waittingTime;

            #region 开始通讯

            string errInfo = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref errInfo))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strData = string.Empty;
                string cmd = string.Empty;
                string classID = string.Empty;
                string propertyValue = string.Empty;

                int i = 0;
                while (i < 1)
                {
                    Application.DoEvents();
                    if (stop) return;
                    switch (i)
                    {
                        case 0:
                            // An unticked box skips this step, and the loop then ends without any
                            // write.
                            if (!ckEventFilter.Checked) { i++; continue; }
                            cmd = "0001" + format.OBISToString("0.0.96.11.133.255") + "0200";
                            main.WriteLogInRichedit(Color.Black, this.ckEventFilter.Text + "......");
                            propertyValue = GetFilterString();
                            protocol.WriteOrAction = 1;
                            break;
                    }
                    protocol.MeterCmd = cmd;
                    protocol.WriteData = propertyValue;
                    bool result = protocol.Write();
                    if (!result)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    i++;
                }
            }
            finally
            {
                #region 停表

                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;

                #endregion
            }
            #endregion
        }

        #region GetDataItem

        /// <summary>
        /// Builds the value written to the meter: a 256-character bit string with a 1 at each
        /// ticked event code, packed into 32 bytes (64 hex digits), followed by a second block of
        /// 32 zero bytes. The read handler expands the first block back with the same bit order.
        /// </summary>
        private string GetFilterString()
        {
            string dd = "";
            string check = "0".PadLeft(256, '0');
            string check1 = "0".PadLeft(256, '0');
            foreach (DataGridViewRow row in this.gridFilter.Rows)
            {
                byte bit = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                // Bit index equals the event code, counted from the most significant bit of the
                // first byte: ticking only code 5 makes the first byte 00000100, written as 04.
                if (Convert.ToBoolean(row.Cells["LogFilter"].Value)) check = check.Substring(0, bit) + "1" + check.Substring(bit + 1);
            }

            #region 处理事件过滤
            string chkstring = "";
            for (int i = 0; i < 32; i++)
            {
                string temp = check.Substring(8 * i, 8);
                byte tt = Convert.ToByte(temp, 2);
                chkstring += tt.ToString("X2");
            }
            // Both blocks end up preceded by 04820100, the marker the read handler splits on;
            // 010204820100 is 0102 followed by that marker.
            dd = "010204820100" + chkstring;

            chkstring = "";
            for (int i = 0; i < 32; i++)
            {
                string temp = check1.Substring(8 * i, 8);
                byte tt = Convert.ToByte(temp, 2);
                chkstring += tt.ToString("X2");
            }
            dd = dd + "04820100" + chkstring;

            #endregion
            return dd;
        }

        #endregion

        /// <summary>
        /// Exports the current log grid to Excel through ExportFileTool; the cursor is restored
        /// even if the export throws.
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
        /// Cells[0] is the LogFilter column; the user reordering columns does not change this
        /// index.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                row.Cells[0].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                row.Cells[0].Value = false;
            }
        }

        /// <summary>
        /// Saves the filter settings as config lines: a # line with the form title, then, when
        /// Event Filter is ticked, a line of the form #*request*value*caption*attribute. The value
        /// is the same string GetFilterString gives for a meter write.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList list = new ArrayList();
                string classID = string.Empty;
                string strDI = string.Empty;
                string value = string.Empty;

                list.Add("#" + this.Text);

                #region OBIS

                string head = "";
                int i = 0;
                while (i < 1)
                {
                    Application.DoEvents();
                    int attribute = 1;
                    switch (i)
                    {
                        case 0:
                            if (!ckEventFilter.Checked) { i++; continue; }
                            classID = "0001";
                            strDI = classID + format.OBISToString("0.0.96.11.133.255") + "0200";
                            value = GetFilterString();
                            attribute = 1;
                            head = ckEventFilter.Text;
                            break;
                        case 1:
                            if (!ckEventLog.Checked) { i++; continue; }
                            classID = "0007";
                            strDI = classID + format.OBISToString("0.0.99.98.3.255") + "0100";
                            value = "0F00";
                            attribute = 2;
                            head = ckEventLog.Text;
                            break;
                    }
                    list.Add("#*" + strDI + "*" + value + "*" + head + "*" + attribute.ToString());
                    i++;
                }

                #endregion

                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(list);

            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag; the running loop sees it at its next DoEvents check, so the current
        /// request finishes first.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        #endregion

    }
}
