/*
 * Reads and writes a meter's switch-event settings over a serial link and shows them in two grids.
 * On load, the filter grid is filled from the local database, one row per event code. A read
 * session opens the port with settings from sys.cfg and runs a handshake. It can then pull the
 * filter bitmap into that grid, and pull the event log: first its record counts, then its capture
 * columns, which CreatLoadCurveGrid turns into grid columns and the shared units and scales
 * arrays, then the data chunks that DisplayLoadProfile formats through those arrays. Write and
 * config export both serialise the grid's checkboxes with GetFilterString, and the stop field lets
 * the Stop button end a running read loop.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace ELVERIX.ZenleTo
{
    public partial class SwitchEvent : Form
    {
        /// <summary>
        /// Kept as Form but cast to Main_ZenleTo for every log line; the constructor only accepts a
        /// Main_ZenleTo, so those casts hold.
        /// </summary>
        private Form main;
        /// <summary>
        /// Supplies every caption, and turns event codes into descriptions through keys of the form
        /// "SwitchEvent" plus the code.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// FormatData instance used by btnWriteMeter_Click to build the OBIS part of the write
        /// command.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read or write and set by btnStop_Click; the loops see it
        /// only after Application.DoEvents has let the click run.
        /// </summary>
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        /// <summary>
        /// Second FormatData instance, used only by DisplayLoadProfile to decode chunks and format
        /// date-time cells.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Filled by CreatLoadCurveGrid with one unit per capture column, by column order, and read
        /// by DisplayLoadProfile to pick how to format each cell; column 1 of the grid maps to slot
        /// 0.
        /// </summary>
        private string[] units = new string[30];
        /// <summary>
        /// Decimal exponent per capture column, paired with units by index; 0 means the raw value
        /// is shown unchanged.
        /// </summary>
        private int[] scales = new int[30];
        /// <summary>
        /// The two flags enable or disable the Read and Write buttons, so a caller can present this
        /// form as read-only.
        /// </summary>
        public SwitchEvent(Main_ZenleTo m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Columns are looked up by their designer names ("LogFilter", "EventCode", "Description"),
        /// so renaming a designer column breaks this lookup.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("SwitchEvent");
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
        /// Captions are set before LoadFilter, so rows load against the translated grid; both
        /// sections start checked, so a plain Read fetches the filter and the log.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();

            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            // Makes every filter column not sortable, so clicking a header leaves the rows in the
            // order the query gave.
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {
                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        /// <summary>
        /// Builds one grid row per database row where ThreePhase is false, in EventCode order.
        /// </summary>
        private void LoadFilter()
        {
            DataTable dt = database.GetTable("Select * from Filter_SwitchEvent  Where ThreePhase=false Order by EventCode");
            // The counter tracks the row just added; this works because the designer sets
            // AllowUserToAddRows to false, so no new-row placeholder shifts the indexes.
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                gridFilter.Rows.Add();
                // Only the exact text "1" checks the box; any other stored value, including "0" or
                // an empty string, leaves it unchecked.
                if (dr["LogFilter"].ToString() == "1") gridFilter.Rows[i].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[i].Cells["LogFilter"].Value = false;
                gridFilter.Rows[i].Cells["EventCode"].Value = dr["EventCode"].ToString();
                // The description comes from the language table, not from the Filter_SwitchEvent
                // row.
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("SwitchEvent" + dr["EventCode"].ToString());
                i++;
            }
        }
        /// <summary>
        /// Every step logs to the main form, and any failed step logs the protocol error and
        /// returns at once; the finally block still resets the meter, closes the port and restores
        /// the button and cursor.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each setting has a default, so a missing sys.cfg entry still yields a usable value,
            // for example COM1 at 1200 baud.
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baurate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wattingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            int loopnums = Convert.ToInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            uint readTimeout = Convert.ToUInt32(ini.ReadStrValue("COM", "ReadTimeOut", "200"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baurate);
            // PadLeft turns a one-digit address such as "5" into "05"; longer values pass through
            // unchanged.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingtime;
            protocol.WaittingTime = wattingtime;
            protocol.CheckReplySADDR = true;
            protocol.ReadTimeout = readTimeout;
            string result = "";
            FormatData FormatData = new FormatData();
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //Shakehand
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing else is sent unless the handshake succeeds; on failure the result text
                // is also shown in a dialog.
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string readData = string.Empty;
                string cmd = string.Empty;
                string obis = string.Empty;
                string pwd = string.Empty;
                if (ckEventFilter.Checked)
                {
                    // read filiter
                    obis = "0001";
                    pwd = FormatData.OBISToString("0.0.96.11.132.255");
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    // The command is the four-character prefix, the converted OBIS string, and a
                    // four-character suffix that picks which value of the object is read.
                    cmd = obis + pwd + "0200";
                    protocol.MeterCmd = cmd;
                    Application.DoEvents();
                    readData = protocol.Read();
                    if (readData == "" || readData == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // Only the text after the first "04820100" in the reply is used; it holds one
                    // bit per event code.
                    string[] strs = System.Text.RegularExpressions.Regex.Split(readData, "04820100", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    readData = "";
                    // Each hex byte becomes eight binary digits, most significant first; for
                    // example "A0" gives "10100000", so codes 0 and 2 read as set.
                    for (int i = 0; i < strs[1].Length / 2; i++)
                    {
                        byte data = Convert.ToByte(strs[1].Substring(2 * i, 2), 16);
                        readData += Convert.ToString(data, 2).PadLeft(8, '0');
                    }
                    strs[1] = readData;
                    foreach (DataGridViewRow dr in gridFilter.Rows)
                    {
                        // The code is both the row's identity and its bit position, so the box
                        // follows character number code of the bit string, whatever the row order.
                        byte code = Convert.ToByte(dr.Cells["EventCode"].Value.ToString());
                        if (strs[1].Substring(code, 1) == "1") dr.Cells["LogFilter"].Value = true;
                        else dr.Cells["LogFilter"].Value = false;
                    }
                }
                if (ckEventLog.Checked)
                {

                    // The same prefix and OBIS are reused for four reads; the log labels show that
                    // suffixes 0700, 0800, 0300 and then 0200 or 0201 fetch the used count, the
                    // maximum count, the capture columns and the data.
                    obis = "0007";
                    pwd = FormatData.OBISToString("0.0.99.98.2.255");
                    // read used record
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                    cmd = obis + pwd + "0700";
                    protocol.MeterCmd = cmd;
                    Application.DoEvents();
                    readData = protocol.Read();
                    if (readData == "" || readData == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    txtUsedRecord.Text = FormatData.GetDetailData_DLMS(readData);

                    // read max record
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                    cmd = obis + pwd + "0800";
                    protocol.MeterCmd = cmd;
                    Application.DoEvents();
                    readData = protocol.Read();
                    if (readData == "" || readData == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    txtMaxRecord.Text = FormatData.GetDetailData_DLMS(readData);

                    // read load profile capture colum
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                    cmd = obis + pwd + "0300";
                    protocol.MeterCmd = cmd;
                    Application.DoEvents();
                    readData = protocol.Read();
                    if (readData == "" || readData == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }

                    // The decoded capture list is '&'-separated, one entry per column, and each
                    // entry is "classID;obis;attribute", as CreatLoadCurveGrid expects.
                    readData = FormatData.GetDetailData_DLMS(readData);
                    string result1 = readData;
                    string[] str = result1.Split('&');
                    // Must run before any DisplayLoadProfile call, because it rebuilds the columns
                    // and fills units and scales for this session.
                    CreatLoadCurveGrid(str);
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // read load profile
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                    int colCount = str.Length;
                    // The "All data" choice sends the plain 0200 request; the time range instead
                    // sends suffix 0201 followed by a filter condition.
                    if (rbAllData.Checked) cmd = obis + pwd + "0200";
                    else
                    {
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek runs 0 to 6 starting with Sunday; padding gives "00" to "06",
                        // and the replace turns Sunday's "00" into "07", so Monday is "01" and
                        // Sunday "07".
                        string weekday = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Every field is hex: four digits of year, then two each of month, day,
                        // weekday, hour and minute, then ten zeros; for example 13:05 becomes
                        // "0D05".
                        string tFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        weekday = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string tTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                        // The two times are placed between fixed hex segments and a trailing
                        // "0100" to make the filter part of the request.
                        string condition = "010204020412000809060000010000FF0F02120000090C" + tFrom + "090C" + tTo + "0100";
                        cmd = obis + pwd + "0201" + condition;
                    }
                    protocol.MeterCmd = cmd;
                    Application.DoEvents();
                    // ReadLoadProfile clears multiRead through its ref argument when the meter
                    // reports no more chunks, which ends the loop.
                    bool multiRead = true;
                    bool multiFlag = false;
                    int index = 1;
                    stop = false;
                    while (multiRead)
                    {
                        Application.DoEvents();
                        if (stop)
                        {
                            break;
                        }
                        // Only the first request goes out with multiFlag false; each later one has
                        // it true, which asks for the next chunk.
                        if (index == 1) multiFlag = false;
                        else multiFlag = true;
                        readData = protocol.ReadLoadProfile(ref multiRead, multiFlag);
                        if (readData == "" || readData == null)
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        // A bare "0100" reply is treated as having no rows; it ends the read with
                        // a success message and leaves the grid with headers only.
                        if (readData == "0100")
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            return;
                        }
                        // The index lets DisplayLoadProfile strip the length header only from the
                        // first chunk.
                        DisplayLoadProfile(readData, index);
                        index++;
                    }
                   ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Appends the rows of one reply chunk to the event-log grid, formatting each cell by the
        /// unit stored for its column.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string profileData = "";

            if (index == 1)
            {
                // The second byte holds the length; above 128 the code skips (length minus 128)
                // extra bytes, so a value of 0x82 (130) drops the first 8 hex characters, and 0x05
                // drops 4.
                int len = Convert.ToInt16(data.Substring(2, 2), 16); // 数据总长度
                // A zero length means an empty log, so no row is added.
                if (len == 0) return;
                if (len > 128)
                {
                    int tmp = len - 128;
                    data = data.Substring(4 + (tmp * 2));
                }
                else data = data.Substring(4);
            }

            profileData = formatData.GetDetailData_DLMS(data);
            // Rows are '&'-separated and each row's values are ';'-separated, in capture-column
            // order.
            string[] profileDatas = profileData.Split('&');
            for (int i = 0; i < profileDatas.Length; i++) // 行
            {
                // Taken before the add, so it is both the new row's index and, plus one, its
                // running number; after 10 rows the next row shows "11", continuing across chunks.
                int row = gridEventLog.Rows.Count;
                string strData = profileDatas[i];
                string[] colDatas = strData.Split(';');
                string[] rowData = new string[colDatas.Length + 1];
                for (int j = 0; j < colDatas.Length + 1; j++) // 列
                {
                    if (j == 0) rowData[j] = (row + 1).ToString();
                    else
                    {
                        // Units decide the format: DateTime goes through FormatDateTime, status
                        // and version values stay raw, events are translated, and everything else
                        // is scaled; columns without a database match have unit "" and fall to
                        // scaling with exponent 0.
                        if (units[j - 1] == "DateTime")
                        {
                            rowData[j] = formatData.FormatDateTime(colDatas[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status") || units[j-1]=="version")
                        {
                            rowData[j] = colDatas[j - 1];
                        }
                        else if (units[j - 1] == "Event")
                        {
                            rowData[j] = lang.GetLanguage("SwitchEvent" + colDatas[j - 1]);
                            // When the language table has no text for an event code, the raw code
                            // is shown.
                            if (rowData[j] == "") rowData[j] = colDatas[j - 1];
                        }
                        else
                        {
                            rowData[j] = GetProfileData(colDatas[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(rowData);
                // Moving the current cell to the new row scrolls the grid as chunks arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[row].Cells[0];
            }
        }
        /// <summary>
        /// Applies a power-of-ten exponent to an integer reading; for example "12345" with scaler
        /// -2 gives 123.45. The unit is not used, and with scaler 0 the text is returned unchanged
        /// without parsing.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;
            if (scaler != 0)
            {
                value = ((Convert.ToInt64(data)) * Math.Pow(10, scaler)).ToString();
            }
            return value;
        }
        /// <summary>
        /// Formats a decimal code as "0x" plus four hex digits (12 gives "0x000C") and looks it up
        /// in the Event table; when there is no match the formatted code itself is returned.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt.Rows.Count == 0) return code;
            return dt.Rows[0]["Description"].ToString();
        }
        /// <summary>
        /// Rebuilds the event-log columns from the capture list: an "NO." index column, then one
        /// column per entry, titled by its ProfileItems match or by its dotted OBIS text.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int row = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            // An empty first entry means no capture columns, so only the index column is left.
            if (arrary[0] == "") return;
            for (int i = 0; i < row; i++)
            {
                string columnText = "";
                string str = arrary[i];
                string[] str1 = str.Split(';');
                string classID = str1[0];
                string obis = str1[1];
                string tempStr = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            tempStr = tempStr + Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + "-";
                            break;
                        case 1:
                            tempStr = tempStr + Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + ":";
                            break;
                        default:
                            tempStr = tempStr + Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + ".";
                            break;
                    }
                }
                obis = tempStr.Substring(0, (tempStr.Length - 1));
                string atr = str1[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled in each value before it is placed in the query text.
                sql = string.Format(sql, classID.Replace("'", "''"), obis.Replace("'", "''"), atr.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Plain-text columns show the item name alone; measured values get the unit in
                    // brackets, such as "Voltage(V)".
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit=="version") columnText = item;
                    else columnText = item + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Scaler must be an integer text in Int16 range, or Convert.ToInt16 throws.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Unmatched columns get an empty unit and exponent 0, so their values are
                    // shown raw.
                    columnText = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), columnText);

            }
        }
        /// <summary>
        /// Sets the same port and address parameters as a read, then writes the event-filter
        /// bitmap; the finally block resets the meter and closes the port on every exit.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baurate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wattingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            int loopnums = Convert.ToInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            uint readTimeout = Convert.ToUInt32(ini.ReadStrValue("COM", "ReadTimeOut", "200"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baurate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingtime;
            protocol.WaittingTime = wattingtime;
            string result = "";
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //Shakehand
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string obis = string.Empty;
                string writeData = string.Empty;
                int i = 0;
                // The loop runs one step (i = 0). If the filter box is unchecked, the continue
                // skips to i = 1 and nothing is written.
                while (i< 1)
                {
                    Application.DoEvents();
                    if (stop) return;
                    switch (i)
                    {
                        case 0:
                            if (!ckEventFilter.Checked) { i++; continue; }
                            cmd = "0001" + format.OBISToString("0.0.96.11.132.255") + "0200";
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                            writeData = GetFilterString();
                            // WriteOrAction is set to 1 before Write is called, so the protocol
                            // object handles this command as a write.
                            protocol.WriteOrAction = 1;
                            break;
                    }
                    protocol.MeterCmd = cmd;
                    protocol.WriteData = writeData;
                    bool flag = protocol.Write();
                    if (!flag)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    i++;
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Builds the filter payload from the grid: 256 bit positions, one per event code, packed
        /// into 32 hex bytes, followed by a second 32-byte block that is always all zeros here.
        /// </summary>
        private string GetFilterString()
        {
            string result = "";
            string filter = "0".PadLeft(256, '0');
            string printers = "0".PadLeft(256, '0');
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                byte code = Convert.ToByte(dr.Cells["EventCode"].Value.ToString());
                // The bit at position code is set for each checked row; for example a checked code
                // 5 makes the first group "00000100", which becomes byte "04".
                if (Convert.ToBoolean(dr.Cells["LogFilter"].Value)) filter = filter.Substring(0, code) + "1" + filter.Substring(code + 1);
            }
            string filterStr = "";
            // Positions are read eight at a time, most significant bit first, the same order the
            // read path uses to unpack them.
            for (int i = 0; i < 32; i++)
            {
                string str = filter.Substring(8 * i, 8);
                byte b = Convert.ToByte(str, 2);
                filterStr += b.ToString("X2");
            }
            // The first block is added after a fixed prefix, and the second after the same
            // "04820100" marker that the read path splits on.
            result = "010204820100" + filterStr;

            filterStr = "";
            for (int i = 0; i < 32; i++)
            {
                string str = printers.Substring(8 * i, 8);
                byte b = Convert.ToByte(str, 2);
                filterStr += b.ToString("X2");
            }
            result = result + "04820100" + filterStr;
            return result;
        }

        /// <summary>
        /// Exports whatever the event-log grid currently shows; the cursor is restored even if the
        /// export throws.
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
        /// Column 0 is the LogFilter checkbox column, so these two menu items check or uncheck
        /// every filter row.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                dr.Cells[0].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                dr.Cells[0].Value = false;
            }
        }

        /// <summary>
        /// Writes the same filter write as a config file instead of sending it: a "#" header line
        /// with the form title, then one "#*command*payload*label*method" line.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {

            FormatData FormatData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList list = new ArrayList();
                string cmd = string.Empty;
                string readObjInfo = string.Empty;
                string dataCnt = string.Empty;
                list.Add("#" + this.Text);
                string debugInfo = "";
                int i = 0;
                // Same one-step loop as the write; with the filter box unchecked, only the header
                // line is saved.
                while (i < 1)
                {
                    Application.DoEvents();
                    int methodID = 1;
                    switch (i)
                    {
                        case 0:
                            if (!ckEventFilter.Checked) { i++; continue; }
                            readObjInfo = "0001" + FormatData.OBISToString("0.0.96.11.132.255") + "0200";
                            dataCnt = GetFilterString();
                            methodID = 1;
                            debugInfo = ckEventFilter.Text;
                            break;
                    }
                    list.Add("#*" + readObjInfo + "*" + dataCnt + "*" + debugInfo + "*" + methodID.ToString());
                    i++;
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
        /// Only sets the flag; a running read or write stops at its next loop check, and the
        /// finally block then closes the port.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }



    }
}
