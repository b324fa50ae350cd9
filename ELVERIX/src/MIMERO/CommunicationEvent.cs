/*
 * A dialog that reads and writes a meter's communication-event filter and reads its event log over
 * DLMS, using the Protocol class and reporting progress through the owner's log pane. On load, it
 * fills the filter grid from the Filter_CommunicationEvent table and localises every caption. A
 * read performs a handshake and can read the filter bitmap into the grid's checkboxes. It then
 * reads the profile's entry counts and capture objects, and pulls data blocks into the log grid.
 * CreatLoadCurveGrid must run before DisplayLoadProfile, because it fills the shared units and
 * scales arrays that format each column. A write packs the checkboxes into a bitmap through
 * GetFilterString, the same routine the config export uses.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using IniFiles;
using Protocol;
using Database;

namespace ELVERIX.MIMERO
{
    public class CommunicationEvent : Form
    {
        /// <summary>
        /// Stored as a plain Form and cast back to Main_MIMERO wherever a progress line is logged,
        /// so the constructor's parameter type is what keeps those casts valid.
        /// </summary>
        Form main;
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
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set only by btnStop_Click and cleared at the start of each read or write. The read and
        /// write loops poll it after Application.DoEvents lets the Stop click be handled.
        /// </summary>
        bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        string _metertype = "";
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
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Indexed by capture-object position: CreatLoadCurveGrid writes slot i for the grid's
        /// column i+1, and DisplayLoadProfile reads slot j-1 for cell j. Both arrays hold 30 slots,
        /// so a profile with more capture objects has nowhere to store the extras.
        /// </summary>
        private string[] units = new string[30];
        /// <summary>
        /// Power-of-ten exponents paired with units; GetProfileData treats 0 as "show the raw
        /// value".
        /// </summary>
        private int[] scales = new int[30];
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Read and write permission come from the caller and only set the initial enabled state of
        /// the two buttons.
        /// </summary>
        public CommunicationEvent(Main_MIMERO m, bool canread, bool canwrite)
        {           
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 设置界面的文本
        /// </summary>
        private void GetLocalLanguage()
        {
            // Column lookups by name ("LogFilter", "EventCode", "Description") depend on the Name
            // values set in InitializeComponent; renaming a column there breaks these lines at run
            // time.
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("CommunicationEvent");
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

            rbSelectTime.Text =lang.GetLanguage("From");
            lbTo.Text =lang.GetLanguage("To");
            lbUsedRecord.Text =lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text =lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }
        
        /// <summary>
        /// Wired to the form's Load event in InitializeComponent. Captions are set before
        /// LoadFilter so the grid headers are already localised when rows appear.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();
            // Both sections default to checked, so a plain Read fetches the filter and then the
            // log.
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            
            // Turning sorting off keeps the rows in the EventCode order that LoadFilter inserted.
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {
                gridFilter.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }
         }

        //加载事件配置
        private void LoadFilter()
        {
            // Only three-phase rows (SinglePhase=false) are loaded, ordered by code.
            DataTable dt = database.GetTable("Select * from Filter_CommunicationEvent Where SinglePhase=false Order by EventCode");
            int i=0;
            // Rows.Add followed by Rows[i] addresses the row just added only because the grid
            // starts empty and has no user new-row placeholder (AllowUserToAddRows is false).
            foreach (DataRow row in dt.Rows)
            {
                gridFilter.Rows.Add();
                // Only the exact text "1" counts as enabled; any other stored value, including
                // empty, leaves the box unchecked.
                if (row["LogFilter"].ToString() == "1") gridFilter.Rows[i].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[i].Cells["LogFilter"].Value = false;

                gridFilter.Rows[i].Cells["EventCode"].Value = row["EventCode"].ToString();
                // The description is a language lookup keyed by "CommunicationEvent" plus the
                // code, for example "CommunicationEvent5".
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("CommunicationEvent" + row["EventCode"].ToString());
                i++;
            }
        }

        /// <summary>
        /// 读取电表
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles sysIni = new IniFiles.IniFiles();
            // All port and meter settings come from sys.cfg in the startup folder, with the
            // defaults COM1, 1200 baud, a 200 sleep time and a 1500 wait time. The numeric parses
            // sit outside the try block, so a non-numeric value throws before the cursor or button
            // are touched.
            sysIni.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            //通讯参数
            string portName = sysIni.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(sysIni.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(sysIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(sysIni.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNum = Convert.ToUInt32(sysIni.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            //设置Uart对象的参数
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(sysIni.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = sysIni.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = sysIni.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = sysIni.ReadStrValue("Config", "MeterAddr", "");
            string strPwd = sysIni.ReadStrValue("Config", "Password", "");
            p.SetCom(portName, baud);
            // Both addresses are left-padded to two characters, so "5" becomes "05"; the primary
            // address defaults to "17".
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = strPwd;
            p.HLSkey = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waitTime;
            string ReturnErrorInfo = "";

            FormatData formatData = new FormatData();

            // The finally block resets the meter, closes the port and restores the cursor and
            // button on every exit path, including each early return below.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                 //发送握手命令
                 ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, the log line uses p.ReturnErrorInfo while the dialog uses the
                // ref-filled local, so the two messages can differ.
                if (!p.ShakingHand(ref ReturnErrorInfo))
                {
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");

                    dlg.ErrorDlg(lang.GetLanguage(ReturnErrorInfo));
                    return;
                }
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");         

                
                //读操作的命令和数据域
                string resultdata = string.Empty;
                string cmdData = string.Empty;
                string DataIdent = string.Empty;
                string attribute = string.Empty;

                if (ckEventFilter.Checked)
                {
                    //读取事件配置
                    DataIdent = "0001";
                    attribute = formatData.OBISToString("0.0.96.11.135.255");
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");

                    // The request is class id (4 hex digits) + OBIS + attribute + selector flag:
                    // class 1 attribute 2 with "00" meaning no access selector. The log reads
                    // further down reuse this layout with class 7.
                    cmdData = DataIdent + attribute + "0200";
                    p.MeterCmd = cmdData;
                    Application.DoEvents();
                    // DoEvents just before the blocking read lets the window repaint the progress
                    // line that was just logged.
                    resultdata = p.Read();

                    // An empty or null reply ends the whole read, and the log section is skipped
                    // as well.
                    if (resultdata == "" || resultdata == null)
                    {
                        ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                              "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The split marker is the bit-string header that precedes the filter bitmap.
                    // tempdata[1] is everything after its first occurrence, so the reply must
                    // contain the marker. When two bitmaps are present, a third element holds the
                    // second one and is ignored.
                    string[] tempdata = Regex.Split(resultdata, "04820100", RegexOptions.IgnoreCase);

                    resultdata = "";
                    // Each hex byte becomes 8 binary characters, most significant bit first. For
                    // example, "A0" becomes "10100000", so event code 0 maps to the leftmost
                    // character and code 2 to the third.
                    for (int i = 0; i < tempdata[1].Length / 2; i++)
                    {
                        byte b = Convert.ToByte(tempdata[1].Substring(i * 2, 2), 16);
                        resultdata += Convert.ToString(b, 2).PadLeft(8, '0');
                    }
                    tempdata[1] = resultdata;

                    //设置checkbox
                    foreach (DataGridViewRow row in gridFilter.Rows)
                    {
                        // Codes are parsed as a byte, so they must lie between 0 and 255. Each
                        // code selects its own character in the bit string.
                        byte eventcode = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                        if (tempdata[1].Substring(eventcode, 1) == "1") row.Cells["LogFilter"].Value = true;
                        else row.Cells["LogFilter"].Value = false;
                    }
                }

                    //读取事件日志
                    if (!ckEventLog.Checked) return;
                    // Class 7 profile at OBIS 0.0.99.98.5.255. Attribute 7 fills "entries in use",
                    // attribute 8 fills "profile entries", attribute 3 gives the capture objects,
                    // and attribute 2 holds the buffer.
                    DataIdent = "0007";
                    attribute = formatData.OBISToString("0.0.99.98.5.255");
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");

                    cmdData = DataIdent + attribute + "0700";
                    p.MeterCmd = cmdData;
                    Application.DoEvents();
                    resultdata = p.Read();

                    if (resultdata == "" || resultdata == null)
                    {
                        ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                              "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    txtUsedRecord.Text = formatData.GetDetailData_DLMS(resultdata);

                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                    cmdData = DataIdent + attribute + "0800";
                    p.MeterCmd = cmdData;
                    Application.DoEvents();
                    resultdata = p.Read();

                    if (resultdata == "" || resultdata == null)
                    {
                        ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                              "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    txtMaxRecord.Text = formatData.GetDetailData_DLMS(resultdata);

                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                    cmdData = DataIdent + attribute + "0300";
                    p.MeterCmd = cmdData;
                    Application.DoEvents();
                    resultdata = p.Read();

                    if (resultdata == "" || resultdata == null)
                    {
                        ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                              "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // The decoded capture-object list uses '&' between objects and ';' between the
                    // fields classid;obis;attribute that CreatLoadCurveGrid expects.
                    resultdata = formatData.GetDetailData_DLMS(resultdata);

                    string[] temp = resultdata.Split('&');
                    // Rebuilds the log grid's columns and the units and scales arrays. This has to
                    // happen before any data block is displayed.
                    CreatLoadCurveGrid(temp);
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    //读取数据
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                    //生成命令
                    int itemcount = temp.Length;
                    // "All data" asks for attribute 2 with no selector. The time range instead
                    // switches the flag to "01" and appends the restriction.
                    if (rbAllData.Checked) cmdData = DataIdent + attribute + "0200";
                    else
                    {
                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // DayOfWeek numbers Sunday as 0; padding gives "00" to "06", and the
                        // Replace turns Sunday into "07". Monday through Sunday therefore become
                        // "01" to "07".
                        string weekday = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00","07");

                        // Each timestamp is four hex digits of year, then month, day, weekday,
                        // hour and minute as two hex digits each, followed by ten zero digits.
                        // Seconds are never sent. For example, hour 14 and minute 30 give "0E1E".
                        string strTimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") 
                                           + weekday + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") +"0000000000";

                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        weekday = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                        string strTimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2")
                                           + weekday + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                        // Only the two 12-byte timestamps change between requests; the surrounding
                        // hex is sent exactly as written.
                        string restrict = "010204020412000809060000010000FF0F02120000090C" + strTimeFrom 
                                          + "090C" + strTimeTo + "0100";
                        cmdData = DataIdent + attribute + "0201" + restrict;
                    }

                    p.MeterCmd = cmdData;
                    Application.DoEvents();

                    // Blocks are fetched one at a time. ReadLoadProfile clears bLoop through its
                    // ref argument when no more blocks follow.
                    bool bLoop = true;
                    bool bNext = false;
                    int index = 1;
                    stop = false;
                    while (bLoop)
                    {
                        Application.DoEvents();
                        if (stop)
                        {
                            break;
                        }

                        // Block 1 starts a new transfer (bNext false); every later block asks for
                        // the next one.
                        if (index == 1) bNext = false;//复位
                        else bNext = true;
                        resultdata = p.ReadLoadProfile(ref bLoop, bNext);

                        if (resultdata == "" || resultdata == null)
                        {
                            ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                                  "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                            return;
                        }

                        // An exact "0100" reply ends the read as a success with nothing added to
                        // the grid.
                        if (resultdata == "0100")
                        {
                            ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success")+ "\r");
                            return;
                        }

                        // The index is passed so that DisplayLoadProfile strips the header only
                        // from the first block.
                        DisplayLoadProfile(resultdata,index);//显示数据

                        index++;
                    }
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Codes 1 to 5 map to fixed channel names; any other value is shown as its number, so 7
        /// displays as "7".
        /// </summary>
        private string GetChannel(int v)
        {
            string ch = v.ToString();
            switch (v)
            {
                case 1: ch = "RS485-1"; break;
                case 2: ch = "Optical"; break;
                case 3: ch = "PLC"; break;
                case 4: ch = "GPRS"; break;
                case 5: ch = "RS485-2"; break;
            }
            return ch;
        }

        /// <summary>
        /// Rows are appended, and numbering continues across blocks because it is based on the
        /// grid's current row count.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string result = "";

            //去掉OAD部分
            if (index == 1)
            {
                // The second byte is read as a count. Above 128, it instead gives how many length
                // bytes follow. For example, "0182..." gives 0x82 = 130, so len is 2, and 4 + 2×2
                // = 8 characters are skipped. A count of 0 displays nothing.
                int itemcount = Convert.ToInt16(data.Substring(2, 2), 16);//条目
                if (itemcount == 0) return;
                if (itemcount > 128)
                {
                    int len = itemcount - 128;
                    data = data.Substring(4 + len * 2);
                }
                else data = data.Substring(4);
            }
            result = formatData.GetDetailData_DLMS(data);

            // '&' separates entries and ';' separates the values in an entry. Value k must line up
            // with capture object k, because units[k] and scales[k] choose its formatting.
            string[] item = result.Split('&');

            //显示读取到的数据
            for (int i = 0; i < item.Length; i++)
            {
                int count = gridEventLog.Rows.Count;
                string strItem = item[i];
                string[] value = strItem.Split(';');
                string[] data1 = new string[value.Length + 1];

                for (int j = 0; j < value.Length + 1; j++)
                {
                    if (j == 0)
                    {
                         // Cell 0 holds the running row number that fills the "Index" column added
                         // by CreatLoadCurveGrid.
                         data1[j] = (count + 1).ToString();
                    }
                    else
                    {
                        if (units[j-1] == "DateTime")
                        {
                            // Date, status, version, event and channel units are each formatted
                            // specially. Every other unit goes through scaling in GetProfileData.
                            data1[j] = formatData.FormatDateTime(value[j-1],true,false);
                        }
                        else if (units[j-1].Contains("Status") || units[j-1]=="version")
                        {
                            data1[j] = value[j-1];
                        }
                        else if (units[j-1]=="Event")
                        {
                            data1[j] = lang.GetLanguage("CommunicationEvent" + value[j-1]);
                            // If the language file has no text for this event code, the raw code
                            // is shown instead of an empty cell.
                            if (data1[j] == "") data1[j] = value[j-1];
                        }
                        else if (units[j-1]=="Channel")
                        {
                            // The channel value arrives as decimal text and is parsed before being
                            // mapped to a name.
                            data1[j] = GetChannel(Convert.ToInt16(value[j-1]));
                        }

                        else
                        {
                            data1[j] = GetProfileData(value[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(data1);
                // Moving the current cell to the new row scrolls the grid so the latest entry
                // stays visible.
                gridEventLog.CurrentCell = gridEventLog.Rows[count].Cells[0];
            }
        }

        private string GetProfileData(string data, int scaler, string unit)
        {
            // A scaler of 0 returns the text untouched, so non-numeric values pass through.
            // Otherwise the value is multiplied by 10 to the scaler: "1234" with scaler -2 gives
            // 12.34.
            string result = data;
            if (scaler != 0)
            {
                result = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return result;
        }

        private string GetEventDescription(string code)
        {
            // The decimal code is reformatted as four uppercase hex digits to match the Event
            // table keys. For example, "18" becomes "0x0012", and that same string is returned
            // when no row is found.
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt.Rows.Count == 0) return code;
            else return dt.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// 生成负荷曲线表格
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Column 0 ("Index") is always recreated. If the first capture entry is empty, the
            // method returns with only that column and leaves units and scales as they were.
            gridEventLog.Columns.Clear();
            int count = arrary.Length;

            //显示顺序号
            gridEventLog.Columns.Add("Index", "NO.");

            if (arrary[0] == "") return;

            for (int i = 0; i < count; i++)
            {
                string name = "";
                //class id
                string[] temp = arrary[i].Split(';');
                string classid = temp[0];

                //OBIS
                string obis = temp[1];
                string temp1 = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            temp1 += Convert.ToByte(obis.Substring(j * 2, 2), 16) + "-";
                            break;
                        case 1:
                            temp1 += Convert.ToByte(obis.Substring(j * 2, 2), 16) + ":";
                            break;
                        default:
                            temp1 += Convert.ToByte(obis.Substring(j * 2, 2), 16) + ".";
                            break;
                    }
                }
                obis = temp1.Substring(0, temp1.Length - 1);

                //attribute
                string attribute = temp[2];

                //取其他相关属性值
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes are doubled in the class id and attribute. The OBIS text needs no
                // escaping because it holds only digits and separators.
                sql = string.Format(sql, classid.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();

                    string caption = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that are labels rather than measures get the bare caption. Every other
                    // unit is appended, as in "Caption(kWh)".
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version" || unit == "Channel") name = caption;
                    else name = caption + "(" + unit + ")";

                    // The raw Unit text is stored, including "null", which then falls through to
                    // GetProfileData in DisplayLoadProfile.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Objects missing from ProfileItems are headed by their OBIS text and shown
                    // unscaled.
                    name = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // Columns are named Columns1, Columns2 and so on. Data cell j in
                // DisplayLoadProfile lands in column j, offset by the Index column.
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), name);
            }
        }

        /// <summary>
        /// 写电表
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The connection setup is the same as in btnReadMeter_Click. The same finally cleanup
            // applies to every exit path.
            IniFiles.IniFiles sysIni = new IniFiles.IniFiles();
            sysIni.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            //通讯参数
            string portName = sysIni.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(sysIni.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(sysIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(sysIni.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNum = Convert.ToUInt32(sysIni.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            //设置Uart对象的参数
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(sysIni.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = sysIni.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = sysIni.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = sysIni.ReadStrValue("Config", "MeterAddr", "");
            string strPwd = sysIni.ReadStrValue("Config", "Password", "");
            p.SetCom(portName, baud);
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = strPwd;
            p.HLSkey = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waitTime;
            string ReturnErrorInfo = "";


            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                //发送握手命令
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref ReturnErrorInfo))
                {
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");

                    dlg.ErrorDlg(lang.GetLanguage(ReturnErrorInfo));
                    return;
                }
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                
                //写操作的命令和数据域
                string resultdata = string.Empty;
                string cmdData = string.Empty;
                string DataIdent = string.Empty;          

                    int i = 0;
                    // Only step 0 (the event filter) exists. When its box is unchecked, i is
                    // incremented and the loop ends without sending anything.
                    while (i < 1)
                    {
                        Application.DoEvents();
                        if (stop) return;

                        switch (i)
                        {
                            case 0:
                                if (!ckEventFilter.Checked) { i++; continue; }
                                cmdData = "0001" + format.OBISToString("0.0.96.11.135.255") + "0200";
                                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");

                                resultdata = GetFilterString();
                                // This is set before Write is called, and the meter command and
                                // payload are assigned after the switch.
                                p.WriteOrAction = 1;
                                break;
                        }

                        p.MeterCmd = cmdData;
                        p.WriteData = resultdata;

                        // A failed write is logged but does not stop the loop; with a single step,
                        // the loop ends either way.
                        bool bSuccess = p.Write();  //写入电表
                        if (!bSuccess)
                        {
                            ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                                "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        }
                        else ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        i++;
                    }
            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 生成数据块
        /// </summary>
        private string GetFilterString()
        {
            string result = "";
            // Two 256-character bit strings, one per possible byte-sized event code. Only the
            // first receives the checked codes; the second stays all zeros.
            string filter = "0".PadLeft(256, '0');
            string filter1 = "0".PadLeft(256, '0');
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                byte eventCode = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                // A checked row sets the character at its code's position. Convert.ToBoolean
                // treats a null cell value as false.
                if (Convert.ToBoolean(row.Cells["LogFilter"].Value))
                    filter = filter.Substring(0, eventCode) + "1" + filter.Substring(eventCode + 1);
            }

            //转换成16进制
            string logfilter = "";
            // The 256 bits become 32 bytes, written as 64 hex characters. For example, if codes 0
            // and 9 are checked, the first byte is 10000000 = "80" and the second is 01000000 =
            // "40".
            for (int i = 0; i < 32; i++)
            {
                string temp = filter.Substring(8 * i, 8);
                byte b = Convert.ToByte(temp, 2);
                logfilter += b.ToString("X2");
            }

            // The fixed prefix ends with the same marker that btnReadMeter_Click splits on. Its
            // tempdata[1] therefore starts at this first bitmap.
            result = "010204820100" + logfilter;

            logfilter = "";
            for (int i = 0; i < 32; i++)
            {
                string temp = filter1.Substring(8 * i, 8);
                byte b = Convert.ToByte(temp, 2);
                logfilter += b.ToString("X2");
            }

            result += "04820100" + logfilter;
            return result;
        }

        /// <summary>
        /// 导出日志
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The cursor is restored even if the export throws.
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

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                // Cells[0] is the LogFilter checkbox column. The index follows the column
                // collection, not the display order, so user column reordering does not change it.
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

        //导出文件
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Builds the config lines from the same read command and GetFilterString payload that
            // the read and write handlers use, then saves them through CfgFile.
            FormatData formatData = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;

                System.Collections.ArrayList arrayList = new System.Collections.ArrayList();

                string OBIS = string.Empty;
                string readCmd = string.Empty;
                string writeCmd = string.Empty;
                // The first line is the dialog title prefixed with '#'. Each step adds
                // "#*read*write*description*symbol".
                arrayList.Add("#" + this.Text);

                string description = "";
                // The bound of 1 runs only case 0. If the filter box is unchecked, continue skips
                // the line, and the file holds only the title.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    int dataSymbol = 1;
                    switch (i)
                    {
                        case 0:
                            if (!ckEventFilter.Checked) continue;
                            readCmd = "0001" + formatData.OBISToString("0.0.96.11.135.255") + "0200";
                            writeCmd = GetFilterString();
                            dataSymbol = 1;
                            description = ckEventFilter.Text;
                            break;
                        case 1:
                            if (!ckEventLog.Checked) continue;
                            readCmd = "0007" + formatData.OBISToString("0.0.99.98.5.255") + "0100";
                            writeCmd = "0F00";
                            dataSymbol = 2;
                            description = ckEventLog.Text;
                            break;
                    }

                    //写入参数文件
                    arrayList.Add("#*" + readCmd + "*" + writeCmd + "*" +
                        description + "*" + dataSymbol);
                }  

                //写到cfg文件
                CfgFile myCfg = new CfgFile();
                // Save receives the whole list in one call, after every line has been built.
                myCfg.Save(arrayList);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// The request takes effect only at the next poll inside the read or write loop, after
        /// DoEvents has let this click through.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The designer container also owns the context menu, so it is disposed here along with the
        /// form.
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
        /// Builds the controls, styles and event wiring. It sets the column Names that the code
        /// looks up by string, makes "All data" the default range choice and attaches MDPara_Load
        /// to Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gridFilter = new System.Windows.Forms.DataGridView();
            this.LogFilter = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.EventCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ckEventFilter = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gridEventLog = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.txtUsedRecord = new System.Windows.Forms.TextBox();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.lbUsedRecord = new System.Windows.Forms.Label();
            this.lbTo = new System.Windows.Forms.Label();
            this.txtMaxRecord = new System.Windows.Forms.TextBox();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbMaxRecord = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ckEventLog = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFilter)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(855, 445);
            this.panel1.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(855, 402);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gridFilter);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(847, 375);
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
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridFilter.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridFilter.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridFilter.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridFilter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridFilter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFilter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LogFilter,
            this.EventCode,
            this.Description});
            this.gridFilter.ContextMenuStrip = this.contextMenuStrip1;
            this.gridFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFilter.Location = new System.Drawing.Point(3, 27);
            this.gridFilter.MultiSelect = false;
            this.gridFilter.Name = "gridFilter";
            this.gridFilter.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridFilter.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridFilter.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridFilter.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridFilter.RowTemplate.Height = 23;
            this.gridFilter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFilter.Size = new System.Drawing.Size(841, 345);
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
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSelectAll,
            this.menuClearAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(164, 48);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.Size = new System.Drawing.Size(163, 22);
            this.menuSelectAll.Text = "Select all filters";
            this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new System.Drawing.Size(163, 22);
            this.menuClearAll.Text = "Clear all filters";
            this.menuClearAll.Click += new System.EventHandler(this.menuClearAll_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ckEventFilter);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(841, 24);
            this.panel3.TabIndex = 0;
            // 
            // ckEventFilter
            // 
            this.ckEventFilter.AutoSize = true;
            this.ckEventFilter.Location = new System.Drawing.Point(5, 3);
            this.ckEventFilter.Name = "ckEventFilter";
            this.ckEventFilter.Size = new System.Drawing.Size(87, 18);
            this.ckEventFilter.TabIndex = 0;
            this.ckEventFilter.Text = "Event Filter";
            this.ckEventFilter.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridEventLog);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Controls.Add(this.panel4);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(847, 375);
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
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridEventLog.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.gridEventLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEventLog.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.Location = new System.Drawing.Point(3, 70);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.NullValue = "1212";
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.gridEventLog.RowHeadersVisible = false;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = dataGridViewCellStyle9;
            this.gridEventLog.RowTemplate.Height = 23;
            this.gridEventLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridEventLog.Size = new System.Drawing.Size(841, 302);
            this.gridEventLog.TabIndex = 109;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.dtTimeTo);
            this.panel5.Controls.Add(this.txtUsedRecord);
            this.panel5.Controls.Add(this.dtTimeFrom);
            this.panel5.Controls.Add(this.lbUsedRecord);
            this.panel5.Controls.Add(this.lbTo);
            this.panel5.Controls.Add(this.txtMaxRecord);
            this.panel5.Controls.Add(this.rbAllData);
            this.panel5.Controls.Add(this.lbMaxRecord);
            this.panel5.Controls.Add(this.rbSelectTime);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 27);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(841, 43);
            this.panel5.TabIndex = 108;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(328, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new System.Drawing.Point(559, 9);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(159, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(472, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(303, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new System.Drawing.Point(738, 9);
            this.txtMaxRecord.Name = "txtMaxRecord";
            this.txtMaxRecord.ReadOnly = true;
            this.txtMaxRecord.Size = new System.Drawing.Size(71, 22);
            this.txtMaxRecord.TabIndex = 146;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(15, 11);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(68, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "All data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new System.Drawing.Point(640, 13);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(106, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(50, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ckEventLog);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(841, 24);
            this.panel4.TabIndex = 1;
            // 
            // ckEventLog
            // 
            this.ckEventLog.AutoSize = true;
            this.ckEventLog.Location = new System.Drawing.Point(5, 3);
            this.ckEventLog.Name = "ckEventLog";
            this.ckEventLog.Size = new System.Drawing.Size(76, 18);
            this.ckEventLog.TabIndex = 0;
            this.ckEventLog.Text = "Event Log";
            this.ckEventLog.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(855, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(423, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 87;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(320, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 86;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(217, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 34;
            this.btnExport.Text = "Export log";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(114, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 32;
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
            // CommunicationEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "CommunicationEvent";
            this.Text = "Communication Event";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFilter)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
