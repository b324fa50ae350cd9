/*
 * A Windows Forms window that reads a meter's switch-event filter and event log over a DLMS serial
 * link, writes the filter back, and exports the results. On load it fills the filter grid from the
 * Filter_SwitchEvent table and applies localized captions. Reading does a handshake and can load
 * the filter bitmap into the checkboxes. If Event Log is checked it then reads two counters and
 * the capture-column list, and pages through log records until the meter reports the end or Stop
 * is pressed. CreatLoadCurveGrid fills the shared units and scales arrays that DisplayLoadProfile
 * later reads, so the columns must be built before any rows are shown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
using System.Text.RegularExpressions;
using ELVERIX.Properties;

namespace ELVERIX.SYVIZA
{
    /// <summary>
    /// The window shows two grids. gridFilter holds one row per event code, with a Log Filter
    /// checkbox; gridEventLog holds the records read from the meter. Each serial session is opened
    /// and closed within a single button handler.
    /// </summary>
    public class SwitchEvent : Form
    {
        private Language lang = new Language();
        /// <summary>
        /// Kept as a plain Form and cast to Main_SYVIZA at each use, so that progress lines can be
        /// written to the main window's log.
        /// </summary>
        private Form main;
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the Stop button and polled by the read and write loops. It is reset at the start
        /// of each read or write, so a Stop press from an earlier run has no effect.
        /// </summary>
        private bool stop = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Indexed by capture-column position (0-based, without the row-number column). Both arrays
        /// hold 30 slots, so a profile with more than 30 captured items would overflow them in
        /// CreatLoadCurveGrid.
        /// </summary>
        private string[] units = new string[30];
        private int[] scales = new int[30];

        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel3;
        private DataGridView gridFilter;
        private CheckBox ckEventFilter;
        private Panel panel4;
        private CheckBox ckEventLog;
        private DataGridView gridEventLog;
        private Panel panel5;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        private Button btnWriteMeter;
        private Button btnExport;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
        private DataGridViewCheckBoxColumn LogFilter;
        private DataGridViewTextBoxColumn EventCode;
        private DataGridViewTextBoxColumn Description;
        private Button btnExportCfg;
        private Button btnStop;
        private IContainer components = null;

        /// <summary>
        /// canread and canwrite only set the initial enabled state of the Read and Write buttons.
        /// The finally blocks of the click handlers re-enable each button after a run, which cannot
        /// happen if it started disabled, because a disabled button cannot be clicked.
        /// </summary>
        public SwitchEvent(Main_SYVIZA m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Replaces the designer captions with text from the language table. Grid headers are
        /// looked up by column name, so renaming a column in InitializeComponent would break these
        /// lines.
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
        #region Function
        /// <summary>
        /// Runs once, when the form loads. It localizes captions and fills the filter grid, then
        /// checks both boxes so that a first Read fetches the filter and the log. Sorting is
        /// switched off so the filter rows stay in the EventCode order they were loaded in.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {
                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        private void LoadFilter()
        {
            // Only rows with SinglePhase=false are listed. Their order by EventCode fixes the
            // order of the grid rows.
            DataTable dt=database.GetTable("Select * from Filter_SwitchEvent Where SinglePhase=false Order by EventCode");
            int index = 0;
            foreach (DataRow dr in dt.Rows)
            {
                gridFilter.Rows.Add();
                // The stored flag is compared as text: "1" gives a checked box, and any other
                // value, including an empty one, leaves it unchecked.
                if (dr["LogFilter"].ToString() == "1") gridFilter.Rows[index].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[index].Cells["LogFilter"].Value = false;
                gridFilter.Rows[index].Cells["EventCode"].Value = dr["EventCode"].ToString();
                // The description comes from the language key "SwitchEvent" followed by the code,
                // for example "SwitchEvent12". DisplayLoadProfile builds the same key for Event
                // columns.
                gridFilter.Rows[index].Cells["Description"].Value =lang.GetLanguage("SwitchEvent"+dr["EventCode"].ToString());
                index++;
            }
        }
        #endregion
        #region Method

        /// <summary>
        /// Every early return below still passes through the finally block. That block resets the
        /// meter, closes the port and restores the cursor and button, whether the handshake or a
        /// read fails or an exception is thrown.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            IniFiles.IniFiles inimanage = new IniFiles.IniFiles();
            // Connection settings come from sys.cfg in the application folder, with a default for
            // each missing key. A non-numeric baud rate or timing value makes Convert.ToInt32
            // throw before any port is opened.
            inimanage.IniFileName = Application.StartupPath + @"\sys.cfg";

            string strPortName = inimanage.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inimanage.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(inimanage.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime= Convert.ToInt32(inimanage.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNum = Convert.ToUInt32(inimanage.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            //Define Protocol class
            Protocol.Protocol pControl = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pControl.RS485 = Convert.ToBoolean(inimanage.ReadStrValue("COM", "RS485", "False"));
            string strMeterno = inimanage.ReadStrValue("Config", "MeterNo", "");
            string pri = inimanage.ReadStrValue("Config", "PriAddr", "17");
            string mac = inimanage.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inimanage.ReadStrValue("Config", "Password", "");

            pControl.SetCom(strPortName, baudRate);
            // Both addresses are left-padded to two characters, so "5" becomes "05". Values that
            // are already two or more characters long are passed on unchanged.
            pControl.SetPara(pri.PadLeft(2, '0'), mac.PadLeft(2, '0'), strMeterno);
            pControl.Password = pwd;
            pControl.HLSkey = null;
            pControl.SleeppingTime = sleeppingTime;
            pControl.WaittingTime = waittingTime;

            //Shaking hand
            string errorStr = "";
            FormatData formatData = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                (main as  Main_SYVIZA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On failure, the meter's error is written to the log and the handshake error text
                // is also shown in a dialog box.
                if (!pControl.ShakingHand(ref errorStr))
                {
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pControl.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(lang.GetLanguage(errorStr));
                    return;
                }
                else (main as Main_SYVIZA).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success") + "\r");                

                string meterCmd = string.Empty;
                string readCmd = string.Empty;
                string obis = string.Empty;
                string strReadData;
                if (ckEventFilter.Checked)
                {
                    obis = "0001";
                    readCmd = formatData.OBISToString("0.0.96.11.132.255");
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Black,ckEventFilter.Text + "......");
                    meterCmd = obis + readCmd + "0200";
                    pControl.MeterCmd = meterCmd;
                    Application.DoEvents();
                    strReadData = pControl.Read();

                    if (strReadData == "" || strReadData == null)
                    {
                        (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pControl.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The reply is split wherever the marker appears, and only the text after its
                    // first occurrence is used. Each hex byte is then expanded to eight bits with
                    // the most significant bit first, so a byte "A0" becomes "10100000". The
                    // result is a bit string in which the character at position n belongs to event
                    // code n.
                    string[] tempdata = System.Text.RegularExpressions.Regex.Split(strReadData, "04820100", RegexOptions.IgnoreCase);
                    strReadData = "";
                    for (int i = 0; i < tempdata[1].Length / 2; i++)
                    {
                        byte b = Convert.ToByte(tempdata[1].Substring(2 * i, 2), 16);
                        strReadData += Convert.ToString(b, 2).PadLeft(8, '0');
                    }
                    tempdata[1] = strReadData;
                    foreach (DataGridViewRow dr in gridFilter.Rows)
                    {
                        // Event codes must fit in a byte, because Convert.ToByte throws on values
                        // above 255. The bit string must also be longer than the largest code, or
                        // Substring throws.
                        byte eventcode =Convert.ToByte(dr.Cells["EventCode"].Value.ToString());
                        if (tempdata[1].Substring(eventcode, 1) == "1") dr.Cells["LogFilter"].Value = true;
                        else dr.Cells["LogFilter"].Value = false;
                    }
                }
                //Read event Log
                if (!ckEventLog.Checked) return;
                obis = "0007";
                readCmd =formatData.OBISToString("0.0.99.98.2.255");
                    
                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lbUsedRecord.Text+ "......");
                meterCmd = obis + readCmd + "0700";
                pControl.MeterCmd = meterCmd;
                Application.DoEvents();
                strReadData = pControl.Read();
                if (strReadData == "" || strReadData == null)
                {
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pControl.ReturnErrorInfo) + ")\r");
                    return;
                }
                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The first of the two log counters, the number of entries in use; the second,
                // read next, is the number of profile entries. Both use the same obis and readCmd
                // and differ only in the suffix. Each value is decoded by GetDetailData_DLMS and
                // shown as text.
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(strReadData);


                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                meterCmd = obis + readCmd + "0800";
                pControl.MeterCmd = meterCmd;
                Application.DoEvents();
                strReadData = pControl.Read();
                if (strReadData == "" || strReadData == null)
                {
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pControl.ReturnErrorInfo) + ")\r");
                    return;
                }
                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(strReadData);

                //Read load profile Channel
                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                meterCmd = obis + readCmd + "0300";
                pControl.MeterCmd = meterCmd;
                Application.DoEvents();
                strReadData = pControl.Read();
                if (strReadData == "" || strReadData == null)
                {
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pControl.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded capture list holds one '&'-separated entry per column.
                // CreatLoadCurveGrid rebuilds the log grid from it and must run before any record
                // is displayed.
                strReadData = formatData.GetDetailData_DLMS(strReadData);
                string aString = strReadData;
                string[] strArray = aString.Split(new Char[] { '&' });
                CreatLoadCurveGrid(strArray);
                
                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                //Read Load Profile data
                int colNum = strArray.Length;
                // Selects the request for the whole log. The else branch builds a request limited
                // to the dtTimeFrom–dtTimeTo range instead.
                if(rbAllData.Checked) meterCmd = obis + readCmd + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday. That becomes "00" and is then replaced by
                    // "07", so Monday to Sunday are sent as "01" to "07".
                    string weekday = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each time is written as 12 hex bytes: a 4-digit year, then month, day,
                    // weekday, hour and minute, followed by ten zeros. For example, Friday 15
                    // March 2024 at 14:30 gives "07E8" "03" "0F" "05" "0E" "1E" "0000000000".
                    string sfrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    weekday = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string stto = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    string strCmd = "010204020412000809060000010000FF0F02120000090C" +
                            sfrom + "090C" + stto + "0100";
                    meterCmd = obis + readCmd + "0201" + strCmd; 
                }

                pControl.MeterCmd = meterCmd;
                Application.DoEvents();
                bool flag = true;
                bool dir = false;
                int index=1;
                stop = false;
                // ReadLoadProfile clears flag through its ref parameter, which ends the loop. It
                // is passed false for the first block and true for every later block. DoEvents
                // lets a Stop click run on the UI thread between blocks, and Stop leaves the loop
                // with the rows read so far kept.
                while (flag)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (index == 1) dir = false;
                    else dir = true;
                    strReadData = pControl.ReadLoadProfile(ref flag,dir);
                    if (strReadData == "" || strReadData == null)
                    {
                        (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pControl.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" is treated as a normal end with no further
                    // records, and the run finishes as a success.
                    if (strReadData == "0100")
                    {
                        (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // index tells DisplayLoadProfile whether this is the first block, which has a
                    // length header to strip.
                    DisplayLoadProfile(strReadData, index);
                    index++;
                }

                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                pControl.ResetMeter();
                pControl.CloseCom();
                this.Cursor=Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Appends one grid row for each record in a block of log data. Only the first block (index
        /// 1) begins with a length field that must be skipped. The field is read from characters
        /// 2–3 as hex. If it is 0, nothing is shown. If it is above 128, the value minus 128 gives
        /// the number of extra length bytes. For example, "82" gives 130, so 2 extra bytes are
        /// skipped and the data starts at character 8; a value of 128 or less starts the data at
        /// character 4.
        /// </summary>
        private void DisplayLoadProfile(string data,int index)
        {
            string aString = "";
            if (index == 1 )
            {
                int nums = Convert.ToInt16(data.Substring(2, 2), 16);
                if (nums == 0) return;
                if (nums > 128)
                {
                    int temp = nums - 128;
                    data = data.Substring(4 +  temp*2);
                }
                else data = data.Substring(4);
            }
            aString = formatData.GetDetailData_DLMS(data);
            string[] strArray = aString.Split(new Char[] { '&' });

            for (int i = 0; i < strArray.Length; i++)
            {
                // The row-number column is filled with the current row count plus one, so
                // numbering continues across blocks. Each '&' entry becomes one row, and its
                // ';'-separated values fill columns 1 onward.
                int rownum = gridEventLog.Rows.Count;
                string data_row = strArray[i];
                string[] strArray2 = data_row.Split(new Char[] { ';' });
                string[] temp = new string[strArray2.Length + 1];
                for (int j = 0; j < strArray2.Length + 1; j++)
                {
                    if (j == 0) temp[j] = (rownum + 1).ToString();
                    else
                    {
                        // The unit stored for the column chooses the formatting. DateTime values
                        // are formatted as a date. Status and version values are shown raw. Event
                        // codes are translated. Any other value is scaled by GetProfileData.
                        if (units[j - 1] == "DateTime")
                        {
                            temp[j] =  formatData.FormatDateTime(strArray2[j - 1],true,false);
                        }
                        else if(units[j-1].Contains("Status") || units[j-1]=="version")
                        {
                            temp[j] = strArray2[j - 1];
                        }
                        else if (units[j - 1] =="Event")
                        {
                            temp[j] = lang.GetLanguage("SwitchEvent" + strArray2[j - 1]);
                            // If the language table has no text for the code, the raw code is
                            // shown instead.
                            if (temp[j] == "") temp[j] = strArray2[j - 1];
                        }
                        else
                        {
                            temp[j] = GetProfileData(strArray2[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(temp);
                // Moving the current cell to the new row scrolls the grid, so the latest record
                // stays in view while blocks arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[rownum].Cells[0];
            }

        }
        /// <summary>
        /// Multiplies the integer value by 10 raised to the scaler, so "1234" with scaler -2
        /// becomes "12.34". A scaler of 0 returns the text unchanged, and a non-integer value with
        /// a non-zero scaler makes Convert.ToInt64 throw. The unit argument is not used.
        /// </summary>
        private string GetProfileData(string data,int scaler,string unit)
        {
            string text = data;
            if (scaler != 0)
            {
                text = (Convert.ToInt64(data) * Math.Pow(10.0, scaler)).ToString();
            }
            return text;
        }
        /// <summary>
        /// Formats the decimal code as four hex digits with a "0x" prefix, so "18" becomes
        /// "0x0012", and looks it up in the Event table. If no row matches, it returns that
        /// formatted code.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt.Rows.Count == 0) return code;
            else return dt.Rows[0]["Description"].ToString();
        }
        /// <summary>
        /// Clears the log grid and rebuilds its columns: a row-number column first, then one column
        /// per capture entry. An empty first entry leaves only the row-number column.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int colNum = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int i = 0; i < colNum; i++)
            {
                string name = "";
                string data = arrary[i];
                // Each entry has the form class id;OBIS as 12 hex digits;attribute.
                string[] strArray = data.Split(new Char[] { ';' });
                string classid = strArray[0];
                string obis = strArray[1];
                string temp = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            temp += Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            temp += Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            temp += Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                obis = temp.Substring(0, temp.Length - 1);

                string idt = strArray[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, classid.Replace("'", "''"), obis, idt.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string item=lang.GetLanguage("proFileItem"+dt.Rows[0]["Item"].ToString());
                    // A unit is shown in brackets after the item name, except for the kinds that
                    // DisplayLoadProfile formats itself (DateTime, Status, Event, version) and for
                    // empty or "null" units.
                    if (unit == "null" || unit=="" || unit=="DateTime" || unit.Contains("Status") || unit=="Event" || unit=="version") name = item;
                    else name = item + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // If the item is not in ProfileItems, the column is titled with the OBIS text
                    // and its values are shown unscaled.
                    name = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), name);
            }

        }
        /// <summary>
        /// Opens a session with the same settings as the read handler and writes the event filter.
        /// The finally block always resets the meter, closes the port and re-enables the button.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inimanage = new IniFiles.IniFiles();
            inimanage.IniFileName = Application.StartupPath + @"\sys.cfg";

            string strPortName = inimanage.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inimanage.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(inimanage.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(inimanage.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNum = Convert.ToUInt32(inimanage.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            //Define Protocol class
            Protocol.Protocol pControl = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pControl.RS485 = Convert.ToBoolean(inimanage.ReadStrValue("COM", "RS485", "False"));
            string strMeterno = inimanage.ReadStrValue("Config", "MeterNo", "");
            string pri = inimanage.ReadStrValue("Config", "PriAddr", "17");
            string mac = inimanage.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inimanage.ReadStrValue("Config", "Password", "");

            pControl.SetCom(strPortName, baudRate);
            pControl.SetPara(pri.PadLeft(2, '0'), mac.PadLeft(2, '0'), strMeterno);
            pControl.Password = pwd;
            pControl.HLSkey = null;
            pControl.SleeppingTime = sleeppingTime;
            pControl.WaittingTime = waittingTime;

            //Shaking hand
            string errorStr = "";

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!pControl.ShakingHand(ref errorStr))
                {
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pControl.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(lang.GetLanguage(errorStr));
                    return;
                }
                else(main as  Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string meterCmd = string.Empty;
                string writeData = string.Empty;
                string obis = string.Empty;
                // Runs a single pass, for item 0. If Event Filter is unchecked, continue skips the
                // write entirely, so only the handshake is performed.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    switch (i)
                    {
                        case 0:
                            if (!ckEventFilter.Checked) continue;
                            meterCmd = "0001" + format.OBISToString("0.0.96.11.132.255") + "0200";
                            (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                            writeData = GetFilterString();
                            // Selects a write operation for pControl.Write.
                            pControl.WriteOrAction = 1;
                            break;
                    }
                    pControl.MeterCmd = meterCmd;
                    pControl.WriteData = writeData;
                    bool boolFlag = pControl.Write();
                    // A failed write is logged but does not end the run.
                    if (!boolFlag)
                    {
                        (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pControl.ReturnErrorInfo) + ")\r");
                    }
                    else (main as Main_SYVIZA).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success")+"\r");
                }
            }
            finally
            {
                pControl.ResetMeter();
                pControl.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Builds the filter value from the grid. Each checked row sets the character at its
        /// event-code position in a 256-character bit string. Code 3 alone, for example, makes the
        /// first byte "00010000", which is hex "10". The string is packed into 32 bytes, most
        /// significant bit first, which matches how the read handler unpacks it. A second 32-byte
        /// block is built from filter2, which no row changes, so it is always all zeros.
        /// </summary>
        private string GetFilterString()
        {
            string aString ="";
            string filter1 = "0".PadLeft(256, '0');
            string filter2 = "0".PadLeft(256, '0');
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                byte id=Convert.ToByte(dr.Cells["EventCode"].Value.ToString());
                if (Convert.ToBoolean(dr.Cells["LogFilter"].Value)) filter1 = filter1.Substring(0, id) + "1" + filter1.Substring(id + 1);
            }
            string temp = "";
            for (int i = 0; i < 32; i++)
            {
                string atm = filter1.Substring(8 * i, 8);
                byte ax = Convert.ToByte(atm, 2);
                temp += ax.ToString("X2");
            }
            aString = "010204820100" + temp;

            temp = "";
            for (int i = 0; i < 32; i++)
            {
                string atm = filter2.Substring(8 * i, 8);
                byte ax = Convert.ToByte(atm, 2);
                temp += ax.ToString("X2");
            }
            aString +="04820100"+temp;
            return aString;
        }
        #endregion

        /// <summary>
        /// Exports the event-log grid as currently shown to an Excel file.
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
        /// Sets the first column, Log Filter, for every row. Nothing is sent to the meter until
        /// Write is pressed.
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
        /// Writes a command file. The first line is "#" followed by the window title. It is
        /// followed by one "#*read*write*name*type" line for the event filter, built with the same
        /// commands the read and write handlers use. The loop covers only item 0, so with Event
        /// Filter unchecked the file holds the title line alone.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList strArray = new ArrayList();
                string readCmd = string.Empty;
                string meterCmd = string.Empty;
                string writeCmd = string.Empty;

                strArray.Add("#" + this.Text);

                string itemname = "";
                int type=0;
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    type = 1;
                    switch (i)
                    {
                       
                        case 0:
                            if (!ckEventFilter.Checked) continue;
                            readCmd = "0001" + format.OBISToString("0.0.96.11.132.255") + "0200";
                            writeCmd =GetFilterString();
                            type = 1;
                            itemname = ckEventFilter.Text;
                            break;
                        case 1:
                            if (!ckEventLog.Checked) continue;
                            readCmd = "0007" + format.OBISToString("0.0.99.98.2.255") + "0100";
                            writeCmd = "0F00";
                            type = 2;
                            itemname = ckEventLog.Text;
                            break;
                    }
                    strArray.Add("#*" + readCmd + "*" + writeCmd + "*"+itemname+"*"+type);

                }

                CfgFile cfg = new CfgFile();
                cfg.Save(strArray);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag. The running loop sees it after its next DoEvents call, and the
        /// finally block then closes the port.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// components is disposed only when disposing is true, that is, on an explicit Dispose call
        /// rather than from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. It wires the button and menu click handlers and
        /// connects Load to MDPara_Load. The designer captions set here are replaced by localized
        /// text when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle filterAlternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle filterHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle filterRowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle filterRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle logAlternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle logHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle logRowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle logRowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.gridFilter = new DataGridView();
            this.LogFilter = new DataGridViewCheckBoxColumn();
            this.EventCode = new DataGridViewTextBoxColumn();
            this.Description = new DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.menuSelectAll = new ToolStripMenuItem();
            this.menuClearAll = new ToolStripMenuItem();
            this.panel3 = new Panel();
            this.ckEventFilter = new CheckBox();
            this.tabPage2 = new TabPage();
            this.gridEventLog = new DataGridView();
            this.panel5 = new Panel();
            this.dtTimeTo = new DateTimePicker();
            this.txtUsedRecord = new TextBox();
            this.dtTimeFrom = new DateTimePicker();
            this.lbUsedRecord = new Label();
            this.lbTo = new Label();
            this.txtMaxRecord = new TextBox();
            this.rbAllData = new RadioButton();
            this.lbMaxRecord = new Label();
            this.rbSelectTime = new RadioButton();
            this.panel4 = new Panel();
            this.ckEventLog = new CheckBox();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExportCfg = new Button();
            this.btnExport = new Button();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)(this.gridFilter)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.gridEventLog)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(855, 445);
            this.panel1.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(855, 402);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gridFilter);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Location = new Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(847, 375);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Event Filter";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gridFilter
            // 
            this.gridFilter.AllowDrop = true;
            this.gridFilter.AllowUserToAddRows = false;
            this.gridFilter.AllowUserToOrderColumns = true;
            this.gridFilter.AllowUserToResizeRows = false;
            filterAlternatingStyle.BackColor = Color.WhiteSmoke;
            this.gridFilter.AlternatingRowsDefaultCellStyle = filterAlternatingStyle;
            this.gridFilter.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridFilter.BackgroundColor = Color.White;
            filterHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            filterHeaderStyle.BackColor = SystemColors.Control;
            filterHeaderStyle.Font = new Font("Calibri", 9F);
            filterHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
            filterHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            filterHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            this.gridFilter.ColumnHeadersDefaultCellStyle = filterHeaderStyle;
            this.gridFilter.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFilter.Columns.AddRange(new DataGridViewColumn[] {
            this.LogFilter,
            this.EventCode,
            this.Description});
            this.gridFilter.ContextMenuStrip = this.contextMenuStrip1;
            this.gridFilter.Dock = DockStyle.Fill;
            this.gridFilter.Location = new Point(3, 27);
            this.gridFilter.MultiSelect = false;
            this.gridFilter.Name = "gridFilter";
            this.gridFilter.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            filterRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            filterRowHeaderStyle.BackColor = SystemColors.Control;
            filterRowHeaderStyle.Font = new Font("Calibri", 9F);
            filterRowHeaderStyle.ForeColor = SystemColors.WindowText;
            filterRowHeaderStyle.NullValue = "1212";
            filterRowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            filterRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            filterRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.gridFilter.RowHeadersDefaultCellStyle = filterRowHeaderStyle;
            this.gridFilter.RowHeadersVisible = false;
            filterRowsStyle.Font = new Font("Calibri", 9F);
            filterRowsStyle.ForeColor = Color.Black;
            filterRowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            filterRowsStyle.SelectionForeColor = Color.Black;
            this.gridFilter.RowsDefaultCellStyle = filterRowsStyle;
            this.gridFilter.RowTemplate.Height = 23;
            this.gridFilter.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridFilter.Size = new Size(841, 345);
            this.gridFilter.TabIndex = 108;
            // 
            // LogFilter
            // 
            this.LogFilter.HeaderText = "Log Filter";
            this.LogFilter.Name = "LogFilter";
            this.LogFilter.Width = 63;
            // 
            // EventCode
            // 
            this.EventCode.HeaderText = "Event Code";
            this.EventCode.Name = "EventCode";
            this.EventCode.ReadOnly = true;
            this.EventCode.Width = 91;
            // 
            // Description
            // 
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.Width = 94;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.menuSelectAll,
            this.menuClearAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(164, 48);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.Size = new Size(163, 22);
            this.menuSelectAll.Text = "Select all filters";
            this.menuSelectAll.Click += new EventHandler(this.menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new Size(163, 22);
            this.menuClearAll.Text = "Clear all filters";
            this.menuClearAll.Click += new EventHandler(this.menuClearAll_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ckEventFilter);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(841, 24);
            this.panel3.TabIndex = 0;
            // 
            // ckEventFilter
            // 
            this.ckEventFilter.AutoSize = true;
            this.ckEventFilter.Location = new Point(5, 3);
            this.ckEventFilter.Name = "ckEventFilter";
            this.ckEventFilter.Size = new Size(87, 18);
            this.ckEventFilter.TabIndex = 0;
            this.ckEventFilter.Text = "Event Filter";
            this.ckEventFilter.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridEventLog);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Controls.Add(this.panel4);
            this.tabPage2.Location = new Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(847, 375);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Event Log";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gridEventLog
            // 
            this.gridEventLog.AllowDrop = true;
            this.gridEventLog.AllowUserToAddRows = false;
            this.gridEventLog.AllowUserToOrderColumns = true;
            this.gridEventLog.AllowUserToResizeRows = false;
            logAlternatingStyle.BackColor = Color.WhiteSmoke;
            this.gridEventLog.AlternatingRowsDefaultCellStyle = logAlternatingStyle;
            this.gridEventLog.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEventLog.BackgroundColor = Color.White;
            logHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            logHeaderStyle.BackColor = SystemColors.Control;
            logHeaderStyle.Font = new Font("Calibri", 9F);
            logHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
            logHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            logHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = logHeaderStyle;
            this.gridEventLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = DockStyle.Fill;
            this.gridEventLog.Location = new Point(3, 70);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            logRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            logRowHeaderStyle.BackColor = SystemColors.Control;
            logRowHeaderStyle.Font = new Font("Calibri", 9F);
            logRowHeaderStyle.ForeColor = SystemColors.WindowText;
            logRowHeaderStyle.NullValue = "1212";
            logRowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            logRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            logRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = logRowHeaderStyle;
            this.gridEventLog.RowHeadersVisible = false;
            logRowsStyle.Font = new Font("Calibri", 9F);
            logRowsStyle.ForeColor = Color.Black;
            logRowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            logRowsStyle.SelectionForeColor = Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = logRowsStyle;
            this.gridEventLog.RowTemplate.Height = 23;
            this.gridEventLog.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridEventLog.Size = new Size(841, 302);
            this.gridEventLog.TabIndex = 109;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.dtTimeTo);
            this.panel5.Controls.Add(this.txtUsedRecord);
            this.panel5.Controls.Add(this.dtTimeFrom);
            this.panel5.Controls.Add(this.lbUsedRecord);
            this.panel5.Controls.Add(this.lbTo);
            this.panel5.Controls.Add(this.txtMaxRecord);
            this.panel5.Controls.Add(this.rbAllData);
            this.panel5.Controls.Add(this.lbMaxRecord);
            this.panel5.Controls.Add(this.rbSelectTime);
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Location = new Point(3, 27);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(841, 43);
            this.panel5.TabIndex = 108;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(329, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new Point(559, 9);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(160, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new Point(473, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(304, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new Point(738, 9);
            this.txtMaxRecord.Name = "txtMaxRecord";
            this.txtMaxRecord.ReadOnly = true;
            this.txtMaxRecord.Size = new Size(71, 22);
            this.txtMaxRecord.TabIndex = 146;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(15, 11);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(68, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "All data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new Point(640, 13);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(108, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(50, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ckEventLog);
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Location = new Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(841, 24);
            this.panel4.TabIndex = 1;
            // 
            // ckEventLog
            // 
            this.ckEventLog.AutoSize = true;
            this.ckEventLog.Location = new Point(5, 3);
            this.ckEventLog.Name = "ckEventLog";
            this.ckEventLog.Size = new Size(76, 18);
            this.ckEventLog.TabIndex = 0;
            this.ckEventLog.Text = "Event Log";
            this.ckEventLog.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(855, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(423, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 30);
            this.btnStop.TabIndex = 94;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(320, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(97, 30);
            this.btnExportCfg.TabIndex = 93;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(217, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 30);
            this.btnExport.TabIndex = 34;
            this.btnExport.Text = "Export log";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(114, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(97, 30);
            this.btnWriteMeter.TabIndex = 32;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // SwitchEvent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "SwitchEvent";
            this.Text = "Switch Event";
            this.Load += new EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((ISupportInitialize)(this.gridFilter)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.gridEventLog)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
