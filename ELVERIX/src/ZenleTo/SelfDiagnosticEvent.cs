/*
 * Reads and programs a meter's self-diagnostic event filter and reads its self-diagnostic event
 * log, using the DLMS protocol object and the serial settings in sys.cfg. On load, the filter grid
 * is filled from the Filter_SelfDiagnostic table. Reading does a handshake, then can refresh the
 * filter checkboxes from a bit string in the reply, read the two record counters and the column
 * list, and pull log blocks until the end marker arrives or Stop is pressed. CreatLoadCurveGrid
 * fills the shared units and scales arrays that DisplayLoadProfile uses per column, so columns
 * must be built before any rows arrive. Writing and config export both encode the grid with
 * GetFilterString, and every meter session ends in a finally block that resets the meter, closes
 * the port and restores the buttons and cursor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IniFiles;

using ELVERIX.Properties;
using ELVERIX;

namespace ELVERIX.ZenleTo
{
    public partial class SelfDiagnosticEvent : Form
    {
        private Language lang = new Language();
        /// <summary>
        /// Used by the write path; btnReadMeter_Click and btnExportCfg_Click each declare a local
        /// FormatData of their own instead.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Shared cancel flag: the read and write handlers clear it at start and poll it after
        /// Application.DoEvents, and btnStop_Click sets it while a loop is running.
        /// </summary>
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool((DatabaseFunc.Kind));

        private string _metertype = "";

        /// <summary>
        /// Used by DisplayLoadProfile to decode and format log rows; btnReadMeter_Click hides it
        /// with a local of the same name.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Per-column unit text for the event log grid, indexed from 0 for the first data column
        /// (grid column 1). CreatLoadCurveGrid writes it and DisplayLoadProfile reads it; with 30
        /// slots, a profile may have at most 30 columns.
        /// </summary>
        private string[] units = new string[30];
        /// <summary>
        /// Per-column decimal scaler, paired index for index with units; 0 means the raw value is
        /// shown unchanged.
        /// </summary>
        private int[] scales = new int[30];

        /// <summary>
        /// Kept as Form and cast to Main_ZenleTo wherever a log line is written to the main window.
        /// </summary>
        Form main;
        /// <summary>
        /// SelfDiagnosticEvent构造函数
        /// </summary>
        public SelfDiagnosticEvent(Main_ZenleTo m,bool canread, bool canwrite)
        {
            // Designer texts are replaced by GetLocalLanguage when the form loads, not here.
            InitializeComponent();
            this.main = m;
            // The caller's permissions only set the initial button state; each handler re-enables
            // its own button in its finally block.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region 获取多语言
        /// <summary>
        /// 获取多语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Every caption comes from the Language lookup, so the language file needs entries for
            // all of these keys.
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("SelfDiagnosticEvent");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");

            // Tabs are addressed by position: 0 is the filter page and 1 is the log page,
            // following the order the designer adds them.
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventFilter");
            tabControl1.TabPages[1].Text = lang.GetLanguage("EventLog");

            ckEventLog.Text = lang.GetLanguage("EventLog");
            ckEventFilter.Text = lang.GetLanguage("EventFilter");

            // Columns are looked up by the designer's column names, which LoadFilter and the read
            // path also use.
            gridFilter.Columns["LogFilter"].HeaderText = lang.GetLanguage("LogFilter");
            gridFilter.Columns["EventCode"].HeaderText = lang.GetLanguage("EventCode");
            gridFilter.Columns["Description"].HeaderText = lang.GetLanguage("Description");

            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }
        #endregion

        #region "加载事件"
        /// <summary>
        /// 加载事件
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            //获取多语言
            GetLocalLanguage();

            //加载过滤列表
            LoadFilter();

            // Both sections start selected, so a plain Read fetches the filter and the log.
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;

            // Header clicks cannot re-sort the filter grid, so rows stay in the EventCode order
            // LoadFilter produced.
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {
                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Appends one row per filter record. The counter i is the index of the row just added,
        /// which assumes the grid starts empty; this holds because it runs only from the Load
        /// handler.
        /// </summary>
        private void LoadFilter()
        {
            DataTable dt = database.GetTable("Select * from Filter_SelfDiagnostic Order by EventCode");
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                gridFilter.Rows.Add();
                // Only the stored text "1" gives a checked box; any other value, including empty,
                // gives unchecked.
                if (dr["LogFilter"].ToString() == "1") gridFilter.Rows[i].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[i].Cells["LogFilter"].Value = false;

                gridFilter.Rows[i].Cells["EventCode"].Value = dr["EventCode"].ToString();
                // The description key is "SelfDiagnosticEvent" plus the code, the same key
                // DisplayLoadProfile uses for Event columns.
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("SelfDiagnosticEvent" + dr["EventCode"].ToString());
                i++;
            }
        }
        #endregion

        #region "抄表事件"
        private void btnReadMeter_Click(object sender, EventArgs e)
        {

            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            // Every serial and meter setting comes from sys.cfg in the startup folder, and each
            // read has a fallback default.
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";
            String com = ifs.ReadStrValue("COM", "COM", "COM1");
            int Baudrate = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));
            // Clears any Stop left over from an earlier run so the profile loop below does not
            // quit at once.
            stop = false;


            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));
            string meterno = ifs.ReadStrValue("Config", "MeterNo", "");
            string pri = ifs.ReadStrValue("Config", "PriAddr", "17");
            string meter = ifs.ReadStrValue("Config", "MeterAddr", "");
            string pass = ifs.ReadStrValue("Config", "Password", "");
            pro.SetCom(com, Baudrate);
            // Both address fields are padded to at least two characters, so "5" becomes "05"; an
            // empty MeterAddr becomes "00".
            pro.SetPara(pri.PadLeft(2, '0'), meter.PadLeft(2, '0'), meterno);
            pro.Password = pass;
            pro.HLSkey = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;
            string Command = "";
            FormatData formatData = new FormatData();
            try
            {
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                Command = "";
                // A failed handshake returns at once, and the finally block still resets and
                // closes the port.
                if (!pro.ShakingHand(ref Command))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Command));
                    return;
                }
                else
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string s_Rec = string.Empty;
                string s_Cmd = string.Empty;
                string buffer = string.Empty;
                string index = string.Empty;
                string[] sTmp = new string[30];
                int j;
                byte b, b2;
                // The filter is read with the same command prefix and attribute "0200" that
                // btnWriteMeter_Click writes.
                if (ckEventFilter.Checked)
                {

                    buffer = "0001";
                    index = formatData.OBISToString("0.0.96.11.137.255");
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    s_Rec = buffer + index + "0200";
                    pro.MeterCmd = s_Rec;
                    Application.DoEvents();
                    s_Cmd = pro.Read();
                    if (s_Cmd == "" || s_Cmd == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The reply is split on the marker text, case-insensitively; sTmp[1] is the
                    // hex that follows its first occurrence.
                    sTmp = System.Text.RegularExpressions.Regex.Split(s_Cmd, "04820100", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    s_Cmd = "";
                    // Each pair of hex digits becomes eight binary characters, most significant
                    // bit first, so "A0" becomes "10100000" and codes 0 and 2 count as set.
                    for (j = 0; j < (sTmp[1].Length / 2); j++)
                    {
                        b = Convert.ToByte(sTmp[1].Substring(2 * j, 2), 16);
                        s_Cmd += Convert.ToString(b, 2).PadLeft(8, '0');
                    }
                    sTmp[1] = s_Cmd;

                    foreach (DataGridViewRow dRow in gridFilter.Rows)
                    {
                        // The event code is used as a character index into the bit string, the
                        // same layout GetFilterString builds for writing.
                        b2 = Convert.ToByte(dRow.Cells["EventCode"].Value.ToString());
                        if (sTmp[1].Substring(b2, 1) == "1") dRow.Cells["LogFilter"].Value = true;
                        else dRow.Cells["LogFilter"].Value = false;
                    }
                }

                // With the log unchecked, reading ends here; the early return still goes through
                // the finally block.
                if (ckEventLog.Checked == false)
                    return;

                buffer = "0007";
                index = formatData.OBISToString("0.0.99.98.7.255");
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Attribute "0700" fills the entries-in-use box and "0800" below fills the
                // profile-entries box; both replies are decoded by GetDetailData_DLMS.
                s_Rec = buffer + index + "0700";
                pro.MeterCmd = s_Rec;
                Application.DoEvents();
                s_Cmd = pro.Read();
                if (s_Cmd == "" || s_Cmd == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(s_Cmd);

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                s_Rec = buffer + index + "0800";
                pro.MeterCmd = s_Rec;
                Application.DoEvents();
                s_Cmd = pro.Read();
                if (s_Cmd == "" || s_Cmd == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(s_Cmd);

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Attribute "0300" returns the column list; its decoded text is split on '&' into
                // one entry per column, which CreatLoadCurveGrid turns into grid columns.
                s_Rec = buffer + index + "0300";
                pro.MeterCmd = s_Rec;
                Application.DoEvents();
                s_Cmd = pro.Read();
                if (s_Cmd == "" || s_Cmd == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                s_Cmd = formatData.GetDetailData_DLMS(s_Cmd);
                string sTemp1 = s_Cmd;
                string[] reCols;
                reCols = sTemp1.Split(new char[] { '&' });
                CreatLoadCurveGrid(reCols);
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int iCols = reCols.Length;


                // All data requests attribute "0200" plainly; a time range uses "0201" plus a
                // selector built from the two pickers.
                if (rbAllData.Checked)
                    s_Rec = buffer + index + "0200";
                else
                {
                    int tmpYear;
                    int tmpMonth;
                    int tmpDay;
                    string tmpWeek;
                    string tmpTime1;
                    string tmpTime2;
                    tmpYear = dtTimeFrom.Value.Year;
                    tmpMonth = dtTimeFrom.Value.Month;
                    tmpDay = dtTimeFrom.Value.Day;
                    // DayOfWeek as a number is 0 for Sunday through 6 for Saturday; after padding
                    // to two digits, "00" becomes "07", so Sunday is sent as 07 and the other days
                    // as 01 to 06.
                    tmpWeek = ((Enum)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Fields are hex: four digits of year, then two each for month, day, weekday,
                    // hour and minute, then ten zero characters. For example, month 11 gives "0B"
                    // and minute 30 gives "1E"; seconds from the picker are not sent.
                    tmpTime1 = tmpYear.ToString("X4") + tmpMonth.ToString("X2") + tmpDay.ToString("X2")
                        + tmpWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    tmpYear = dtTimeTo.Value.Year;
                    tmpMonth = dtTimeTo.Value.Month;
                    tmpDay = dtTimeTo.Value.Day;
                    tmpWeek = ((Enum)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    tmpTime2 = tmpYear.ToString("X4") + tmpMonth.ToString("X2") + tmpDay.ToString("X2")
                        + tmpWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Both time strings are placed into a fixed hex template; only tmpTime1 and
                    // tmpTime2 change with the user's choice.
                    string de = "010204020412000809060000010000FF0F02120000090C" + tmpTime1 + "090C" + tmpTime2 + "0100";
                    s_Rec = buffer + index + "0201" + de;
                }
                pro.MeterCmd = s_Rec;
                Application.DoEvents();
                bool bFirst = true;
                bool bContinue = false;
                // Block counter. Block 1 is read with bContinue false and later blocks with true,
                // and DisplayLoadProfile strips a header only when it receives 1.
                int tkID = 1;
                stop = false;
                // ReadLoadProfile clears bFirst through its ref parameter when no more blocks
                // follow, which ends the loop.
                while (bFirst)
                {
                    // Pumps messages so a click on Stop can set the flag that is checked next.
                    Application.DoEvents();
                    if (stop)
                        break;
                    if (tkID == 1)
                        bContinue = false;
                    else
                        bContinue = true;
                    s_Cmd = pro.ReadLoadProfile(ref bFirst, bContinue);
                    if (s_Cmd == "" || s_Cmd == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" is treated as a finished read with nothing more to
                    // show, and is logged as success.
                    if (s_Cmd == "0100")
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(s_Cmd, tkID);
                    tkID++;
                }

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, so the port is
                // always closed and the Read button comes back.
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Appends one grid row per '&amp;'-separated record in a log block. Each row gets a
        /// running number plus one cell per ';'-separated field, formatted by the unit
        /// CreatLoadCurveGrid stored for that column.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string st = "";
            // Only the first block has prefix bytes to strip. The second byte decides how many hex
            // characters to skip: 0 means no data, a value above 0x80 adds (value - 128) further
            // bytes, so 0x82 skips 4 + 2*2 = 8 characters, and any other value skips 4.
            if (index == 1)
            {
                int value = System.Convert.ToInt16(data.Substring(2, 2), 16);
                if (value == 0) return;
                if (value > 0x80)
                {
                    int last = value - 128;
                    data = data.Substring(4 + last * 2);
                }
                else
                    data = data.Substring(4);
            }
            st = formatData.GetDetailData_DLMS(data);


            string sTemp3 = st;
            string[] reRows, reCols;
            int iRow, iCol;

            reRows = sTemp3.Split(new char[] { '&' });
            for (iRow = 0, iCol = 0; iRow < reRows.Length; iRow++)
            {
                // The new row's index is the current row count, so numbering continues across
                // blocks: a grid holding 10 rows labels the next row 11.
                int ii = gridEventLog.Rows.Count;
                string sTemp;
                sTemp = reRows[iRow];
                string sTemp2 = sTemp;
                reCols = sTemp2.Split(new char[] { ';' });
                string[] s = new string[reCols.Length + 1];
                int i;
                for (i = 0; i < reCols.Length + 1; i++)
                {
                    if (i == 0)
                        s[i] = (ii + 1).ToString();
                    else
                    {
                        // Columns whose units are DateTime, Status, version, Event and Channel get
                        // special formatting; any other unit goes through the scaler in
                        // GetProfileData.
                        if (units[i - 1] == "DateTime")
                        {

                            s[i] = formatData.FormatDateTime(reCols[i - 1], true, false);
                        }
                        else if ((units[i - 1].Contains("Status")) || (units[i - 1] == "version"))
                        {
                            s[i] = reCols[i - 1];
                        }
                        else if ((units[i - 1] == "Event"))
                        {
                            // Unknown event codes fall back to the raw code when the language
                            // lookup returns empty text.
                            s[i] = lang.GetLanguage("SelfDiagnosticEvent" + reCols[i - 1]);
                            if (s[i] == "")
                                s[i] = reCols[i - 1];
                        }
                        else if ((units[i - 1] == "Channel"))
                        {
                            s[i] = GetChannel(Convert.ToInt16(reCols[i - 1]));
                        }
                        else
                        {
                            s[i] = GetProfileData(reCols[i - 1], scales[i - 1], units[i - 1]);
                        }                        
                    }
                }
                gridEventLog.Rows.Add(s);
                // Making the newest row current scrolls the grid to it as blocks arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[ii].Cells[0]; 
            }


        }

        /// <summary>
        /// Maps channel numbers 1 to 4 to port names; any other number is returned as its decimal
        /// text.
        /// </summary>
        private string GetChannel(int v)
        {
            string re = v.ToString();
            
            switch (v)
            {
                case 1:
                    re = "RS485";
                    break;
                case 2:
                    re = "Optical";
                    break;
                case 3:
                    re = "PLC";
                    break;
                case 4:
                    re = "GPRS";
                    break;
            }
            return re;
        }

        /// <summary>
        /// A nonzero scaler multiplies the integer value by ten to that power, so "1234" with
        /// scaler -2 gives 12.34. With scaler 0 the text is returned unchanged, so it is not parsed
        /// at all.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string re = data;

            if (scaler != 0)
            {
                re = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }

            return re;
        }

        /// <summary>
        /// The code is written as "0x" plus four upper-case hex digits, so "10" becomes "0x000A".
        /// If the Event table has no match, that formatted code is returned instead of a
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
        /// Rebuilds the log grid's columns from the column list. Each entry holds class id, OBIS
        /// hex and attribute separated by ';', and each entry also sets units[i] and scales[i] for
        /// DisplayLoadProfile.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing the columns first makes a repeated read start from an empty layout.
            gridEventLog.Columns.Clear();
            int X = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");

            // An empty list leaves only the NO. column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < X; i++)
            {
                string name = "";
                string sTemp1 = arrary[i];
                string[] reCols = sTemp1.Split(new char[] { ';' });
                string ClassId = reCols[0];
                string OBIS = reCols[1];
                string OBIS_NEW = "";
                for (int ii = 0; ii < 6; ii++)
                {
                    switch (ii)
                    {
                        case 0:
                            OBIS_NEW = OBIS_NEW + Convert.ToByte(OBIS.Substring(2 * ii, 2), 16) + "-";
                            break;
                        case 1:
                            OBIS_NEW = OBIS_NEW + Convert.ToByte(OBIS.Substring(2 * ii, 2), 16) + ":";
                            break;
                        default:
                            OBIS_NEW = OBIS_NEW + Convert.ToByte(OBIS.Substring(2 * ii, 2), 16) + ".";
                            break;
                    }
                }

                OBIS = OBIS_NEW.Substring(0, OBIS_NEW.Length - 1);
                string Attribute = reCols[2];
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes in class id and attribute are doubled so they stay inside the SQL
                // string literals; the OBIS text is built only from digits and separators.
                strSql = string.Format(strSql, ClassId.Replace("'", "''"), OBIS, Attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(strSql);
                if (dt.Rows.Count != 0)
                {
                    string sUnit = dt.Rows[0]["Unit"].ToString();
                    string sItem = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // These unit values are either empty or formatted specially, so the header
                    // shows the item name alone; other units are appended in parentheses, for
                    // example "Item(kWh)".
                    if (sUnit == "null" || sUnit == "" || sUnit == "DateTime" || (sUnit.Contains("Status")) || sUnit == "Event" || sUnit == "version" || sUnit == "Channel")
                        name = sItem;
                    else
                        name = sItem + "(" + sUnit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no ProfileItems match, the header is the OBIS text, and an empty unit
                    // with scaler 0 means values are shown exactly as decoded.
                    name = OBIS;
                    units[i] = "";
                    scales[i] = 0;
                }

                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), name);
            }
        }
        #endregion

        #region "写表事件"
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {

            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";
            String com = ifs.ReadStrValue("COM", "COM", "COM1");
            int Baudrate = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));

            uint LoopNums = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));
            // Clears Stop so only a click during this write can cancel it.
            stop = false;


            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));
            string meterno = ifs.ReadStrValue("Config", "MeterNo", "");
            string pri = ifs.ReadStrValue("Config", "PriAddr", "17");
            string meter = ifs.ReadStrValue("Config", "MeterAddr", "");
            string pass = ifs.ReadStrValue("Config", "Password", "");
            pro.SetCom(com, Baudrate);
            pro.SetPara(pri.PadLeft(2, '0'), meter.PadLeft(2, '0'), meterno);
            pro.Password = pass;
            pro.HLSkey = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;
            string Command = "";

            try
            {
                btnWriteMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                Command = "";
                if (!pro.ShakingHand(ref Command))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Command));
                    return;
                }
                else
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string s_Rec = string.Empty;
                string s_Cmd = string.Empty;
                string s_Data = string.Empty;
                bool blnRe = false;
                // Runs a single step, case 0, which programs the filter; `continue` skips the
                // write when the filter box is unchecked.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    switch (i)
                    {
                        case 0:
                            if (!ckEventFilter.Checked) continue;
                            s_Rec = "0001" + format.OBISToString("0.0.96.11.137.255") + "0200";
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                            s_Data = GetFilterString();
                            // Set before Write so the protocol object knows which kind of request
                            // to send.
                            pro.WriteOrAction = 1;
                            break;
                    }
                    pro.MeterCmd = s_Rec;
                    pro.WriteData = s_Data;
                    blnRe = pro.Write();

                    if (blnRe == false)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        // A failed step is logged, and the loop goes on rather than ending the
                        // write.
                        continue;
                    }
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Encodes the grid as two 256-bit blocks. The first sets bit `code` for each checked row,
        /// and the second is always zero. Each block becomes 32 bytes, 64 hex digits, behind fixed
        /// hex prefixes.
        /// </summary>
        private string GetFilterString()
        {
            string re = "";
            // PadLeft on "0" gives 256 zero characters, one per possible byte-sized event code
            // from 0 to 255.
            string buffer = "0".PadLeft(256, '0');
            string buffer2 = "0".PadLeft(256, '0');
            foreach (DataGridViewRow dRow in gridFilter.Rows)
            {
                // Convert.ToByte limits codes to 0..255, which keeps the index inside the
                // 256-character buffer.
                byte code = Convert.ToByte(dRow.Cells["EventCode"].Value.ToString());
                if (Convert.ToBoolean(dRow.Cells["LogFilter"].Value))
                    buffer = buffer.Substring(0, code) + "1" + buffer.Substring(code + 1);
            }
            string sTemp = "";
            for (int i = 0; i < 32; i++)
            {
                // Eight characters per byte, most significant first. Checking code 0 alone gives a
                // first byte of "10000000", or "80"; checking code 9 alone gives a second byte of
                // "40".
                string sTemp2 = buffer.Substring(8 * i, 8);
                byte b = Convert.ToByte(sTemp2, 2);
                sTemp += b.ToString("X2");
            }
            re = "010204820100" + sTemp;

            sTemp = "";
            for (int i = 0; i < 32; i++)
            {
                string sTemp2 = buffer2.Substring(8 * i, 8);
                byte b = Convert.ToByte(sTemp2, 2);
                sTemp += b.ToString("X2");
            }
            re += "04820100" + sTemp;
            return re;


        }
        #endregion

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Exports the log grid as currently shown, including its localized headers.
                ExportFileTool.SaveToExcel(gridEventLog);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dRow in gridFilter.Rows)
            {
                // Column 0 is the LogFilter checkbox column, so this and menuClearAll_Click change
                // only the check states.
                dRow.Cells[0].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dRow in gridFilter.Rows)
            {
                dRow.Cells[0].Value = false;
            }
        }

        /// <summary>
        /// Writes the same command and data that btnWriteMeter_Click would send, without contacting
        /// the meter, so it can be replayed from a config file.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData formatData = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;

                ArrayList a = new ArrayList();
                string s_Rec = string.Empty;
                string s_Cmd = "";
                string s_Data = "";

                // The first line is "#" plus the window title; each step then adds a line shaped
                // "#*command*data*name*id".
                a.Add("#" + this.Text);

                string sName = "";
                int iId;
                for (int i = 0; i < 1; i++)
                {

                    Application.DoEvents();
                    iId = 1;
                    switch (i)
                    {
                        case 0:
                            // With the filter unchecked, no step line is added and the file holds
                            // only the title line.
                            if (!ckEventFilter.Checked) continue;
                            s_Rec = "0001" + formatData.OBISToString("0.0.96.11.137.255") + "0200";
                            s_Data = GetFilterString();
                            iId = 1;
                            sName = ckEventFilter.Text;
                            break;

                    }
                    a.Add("#*" + s_Rec + "*" + s_Data + "*" + sName + "*" + iId);


                }


                CfgFile cs = new CfgFile();
                cs.Save(a);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the running loop sees it after its next Application.DoEvents and
            // stops, keeping the rows already shown.
            stop = true;
        }

    }
}
