/*
 * Shows and edits a meter's event filter and reads its event log, talking to the meter through
 * Protocol.Protocol in DLMS mode with port settings taken from sys.cfg in the startup folder. On
 * load the filter grid is filled from the Filter_ProgrammingEvent table. Read does a handshake,
 * then fetches the filter bitmap if its box is checked and, if the log box is checked, the entry
 * counts, the column layout and the log records; CreatLoadCurveGrid and DisplayLoadProfile turn
 * these into grid columns and rows. Write and Export turn the filter grid into a bitmap string
 * with GetFilterString, then either send it to the meter or save it as a config line. The units
 * and scalers found while building the log columns are kept in two fields for formatting later
 * records, and a shared stop flag lets the Stop button end a read between steps.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Data;
using ELVERIX;
using IniFiles;

namespace ELVERIX.SYVIZA
{
    public class ProgrammingEvent : System.Windows.Forms.Form
    {
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the Stop button and cleared at the start of a read or write; the read loop and
        /// the write loop test it after Application.DoEvents, so a click made while they run can be
        /// seen.
        /// </summary>
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel3;
        private DataGridView gridFilter;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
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
        private DataGridViewCheckBoxColumn LogFilter;
        private DataGridViewTextBoxColumn EventCode;
        private DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExport;
        private Button btnExportCfg;
        private Button btnStop;
        /// <summary>
        /// Unit text for each log column by capture position, filled by CreatLoadCurveGrid and read
        /// by DisplayLoadProfile to choose how each field is shown; it holds up to 30 columns.
        /// </summary>
        private string[] units = new string[30];
        /// <summary>
        /// Power-of-ten scaler for each log column, at the same index as units; 0 leaves values as
        /// received.
        /// </summary>
        private int[] scales = new int[30];
        /// <summary>
        /// A second FormatData instance, used only by DisplayLoadProfile.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// canread and canwrite set whether the Read and Write buttons start enabled; m receives
        /// the progress and error lines written during meter exchanges.
        /// </summary>
        public ProgrammingEvent(Main_SYVIZA m, bool canread, bool canwrite)
        {
            this.InitializeComponent();

            main = m;                      
         
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// 获取当地语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Runs from Load before anything else; the read handler later reuses
            // ckEventFilter.Text, lbUsedRecord.Text and lbMaxRecord.Text as log message prefixes,
            // so those show the translated text.
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("ProgrammingEvent");
        
            #region 
            btnExport.Text = lang.GetLanguage("ExportLog");  
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            // Tab pages are addressed by position: 0 is the filter page and 1 the log page, in the
            // order InitializeComponent adds them.
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventFilter");
            tabControl1.TabPages[1].Text = lang.GetLanguage("EventLog");
            ckEventLog.Text = lang.GetLanguage("EventLog");
            ckEventFilter.Text = lang.GetLanguage("EventFilter");
            // Columns are found by the Name set in InitializeComponent, not by header text, so
            // renaming the designer columns would break these lookups.
            gridFilter.Columns["LogFilter"].HeaderText = lang.GetLanguage("LogFilter");
            gridFilter.Columns["EventCode"].HeaderText = lang.GetLanguage("EventCode");
            gridFilter.Columns["Description"].HeaderText = lang.GetLanguage("Description");

            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
            #endregion
        }

        /// <summary>
        /// Owning main window, set once in the constructor; every meter exchange writes its
        /// progress into it through WriteLogInRichedit.
        /// </summary>
        private Main_SYVIZA main
        {
            set;
            get;
        }

        /// <summary>
        /// Handler for the form's Load event. The filter grid is filled before both boxes are
        /// ticked, so the filter read, the log read and the filter write are all on by default.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();
            this.ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            //清除各个Column的排序功能.
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {
                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void LoadFilter()
        {
            // Only rows with SinglePhase false are listed, in EventCode order; grid row i matches
            // table row i because both advance in the same loop.
            DataTable dt = database.GetTable("Select * from Filter_ProgrammingEvent Where SinglePhase=false Order by EventCode");
            int i = 0;
            foreach (DataRow r in dt.Rows)
            {
                gridFilter.Rows.Add();
                // The stored flag counts as set only when its text is exactly "1"; any other
                // value, including empty, leaves the box clear.
                if (r["LogFilter"].ToString() == "1")
                    gridFilter.Rows[i].Cells["LogFilter"].Value = true;
                else
                    gridFilter.Rows[i].Cells["LogFilter"].Value = false;

                gridFilter.Rows[i].Cells["EventCode"].Value = r["EventCode"].ToString();
                // Descriptions come from the language file under the key ProgrammingEvent plus the
                // code, the same key DisplayLoadProfile uses for Event fields in the log.
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("ProgrammingEvent" + r["EventCode"].ToString());            

                i++;
            }
        }
        //读取转换器数据
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // Connection settings are read from sys.cfg next to the executable on every click,
            // with the third argument passed as the default; a non-numeric number setting makes
            // Convert throw before the port is touched.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17"); // Primary
            string teraddr = ini.ReadStrValue("Config", "MeterAddr", ""); // Terminal

            string password = ini.ReadStrValue("Config", "Password", "");

            p.SetCom(com, baudrate);
            // Both addresses are left-padded with 0 to at least two characters, so "5" is sent as
            // "05"; longer values pass unchanged.
            p.SetPara(priaddr.PadLeft(2, '0'), teraddr.PadLeft(2, '0'), meterno);
            p.Password = password;
            p.HLSkey = null;
            p.SleeppingTime = sleepingtime;
            p.WaittingTime = waitingtime;

            string errinfo = "";

            FormatData fd = new FormatData();
            // Everything after the port setup sits in try/finally, so each early return below
            // still resets the meter, closes the port and restores the cursor and button.
            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                //握手
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error is logged and also shown in a dialog, and
                // nothing else is read.
                if (!p.ShakingHand(ref errinfo))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 变量声明
                string content = string.Empty;
                string ins = string.Empty;
                string obis = string.Empty;
                #endregion

                if (ckEventFilter.Checked)
                {
                    // Each request is a four-digit prefix, the object name from OBISToString and a
                    // four-digit suffix; only the suffix differs between requests to the same
                    // object.
                    obis = "0001";
                    //label
                    string label = fd.OBISToString("0.0.96.11.133.255");
                    main.WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    ins = obis + label + "0200";
                    p.MeterCmd = ins;
                    // Lets the window repaint and handle clicks before the blocking Read call.
                    Application.DoEvents();
                    content = p.Read();
                    // An empty or null reply means the exchange failed; the reason is taken from
                    // p.ReturnErrorInfo and the rest of the read is abandoned.
                    if (content == "" || content == null)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The bitmap is the text after the first 04820100 marker, up to any next one;
                    // GetFilterString writes the same marker before each of its two blocks, so
                    // arrary[1] is the first block. The reply must contain the marker.
                    string[] arrary = Regex.Split(content, "04820100", RegexOptions.IgnoreCase);
                    content = "";
                    // Each hex byte becomes eight binary digits, most significant first: A0
                    // becomes 10100000, so position n of the string belongs to event code n.
                    for (int i = 0; i < arrary[1].Length / 2; i++)
                    {
                        byte b = Convert.ToByte(arrary[1].Substring(2 * i, 2), 16);
                        content += Convert.ToString(b, 2).PadLeft(8, '0');
                    }
                    arrary[1] = content;
                    foreach (DataGridViewRow r in gridFilter.Rows)
                    {
                        // EventCode is parsed as a decimal byte (0 to 255) and used directly as a
                        // position in the bit string; with 10100000 at the start, code 2 reads 1
                        // and its box is ticked, code 1 reads 0 and is cleared.
                        byte b = Convert.ToByte(r.Cells["EventCode"].Value.ToString());
                        if (arrary[1].Substring(b, 1) == "1")
                            r.Cells["LogFilter"].Value = true;
                        else
                            r.Cells["LogFilter"].Value = false;
                    }

                }


                // Unchecking the log box ends the read here; the finally block still closes the
                // port.
                if (!ckEventLog.Checked) return;

                // All four log requests below go to the object named 0.0.99.98.3.255, differing
                // only in the suffix.
                obis = "0007";

                //label
                string label1 = fd.OBISToString("0.0.99.98.3.255");


                main.WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                ins = obis + label1 + "0700";
                p.MeterCmd = ins;
                Application.DoEvents();
                content = p.Read();
                if (content == "" || content == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");               
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // GetDetailData_DLMS turns the raw reply into display text, which fills the
                // entries-in-use box; the next request fills the total-entries box the same way.
                txtUsedRecord.Text = fd.GetDetailData_DLMS(content);


                main.WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                ins = obis + label1 + "0800";
                p.MeterCmd = ins;
                Application.DoEvents();
                content = p.Read();
                if (content == "" || content == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = fd.GetDetailData_DLMS(content);


                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                ins = obis + label1 + "0300";
                p.MeterCmd = ins;
                Application.DoEvents();
                content = p.Read();
                if (content == "" || content == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                // The column description comes back as '&'-separated entries of the form
                // class;name;attribute; CreatLoadCurveGrid rebuilds the log grid's columns from it
                // and records each column's unit and scaler before any record is shown.
                content = fd.GetDetailData_DLMS(content);
                string[] temp = content.Split('&');
                CreatLoadCurveGrid(temp);
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 读取负荷数据
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int iColsNum = temp.Length;

                // All data asks for the whole buffer with suffix 0200; a time range uses 0201
                // followed by a selector carrying both ends of the range.
                if (rbAllData.Checked)
                    ins = obis + label1 + "0200";
                else
                {
                    int tyear = dtTimeFrom.Value.Year;
                    int tmonth = dtTimeFrom.Value.Month;
                    int tday = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday up to 6 for Saturday; after padding to two
                    // digits only Sunday's 00 matches, so Sunday is sent as 07 and Monday as 01.
                    string tweek = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year is four hex digits and month, day, hour and minute two each, then a
                    // fixed tail of ten zeros; year 2024 becomes 07E8 and minute 30 becomes 1E.
                    // Seconds from the picker are not sent.
                    string from = tyear.ToString("X4") + tmonth.ToString("X2") + tday.ToString("X2") +
                                        tweek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    tyear = dtTimeTo.Value.Year;
                    tmonth = dtTimeTo.Value.Month;
                    tday = dtTimeTo.Value.Day;
                    tweek = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string to = tyear.ToString("X4") + tmonth.ToString("X2") + tday.ToString("X2") +
                                     tweek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The fixed hex text around from and to is sent unchanged; only the two
                    // 24-character timestamps vary between requests.
                    string timeContent = "010204020412000809060000010000FF0F02120000090C" + from + "090C" + to + "0100";
                    ins = obis + label1 + "0201" + timeContent;
                }

                p.MeterCmd = ins;
                Application.DoEvents();
                bool YsFlag = true; //有无后续数据
                bool isDC = false;
                int iRow = 1;
                stop = false;
                // Loops while the meter reports more data through YsFlag, which ReadLoadProfile
                // updates by ref; Stop, an empty reply or the reply 0100 also end it.
                while (YsFlag)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // isDC is false only for the first call and true for each later one; iRow also
                    // tells DisplayLoadProfile that only the first block carries the leading
                    // length header.
                    if (iRow == 1)
                        isDC = false;
                    else
                        isDC = true;

                    content = p.ReadLoadProfile(ref YsFlag, isDC); //上一次读取剩余数据
                    if (content == "" || content == null)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    else if (content == "0100")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(content, iRow);
                    iRow++;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
            }
            finally
            {
                // Runs on every exit path, including the early returns above and any exception, so
                // the port is closed and the Read button is enabled again.
                p.ResetMeter();
                p.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Parses one block of log data and appends a grid row per record, using the units and
        /// scales arrays that CreatLoadCurveGrid filled for the same column order, so that method
        /// must run first. index is 1 only for the first block, whose header is stripped here.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string b = "";
            if (index == 1) //如果是连续读取第一个数据,截取掉前面内容
            {
                // The second byte is a length; zero means no records. Above 128, the excess counts
                // how many length bytes follow, so 0x82 (130) means 2 more bytes and 4 + 2*2 = 8
                // hex characters are cut.
                int iDataLength = Convert.ToInt16(data.Substring(2, 2), 16);
                if (iDataLength == 0)
                    return;
                if (iDataLength > 128)
                {
                    int num = iDataLength - 128;
                    data = data.Substring(4 + num * 2);
                }
                else
                    data = data.Substring(4);
            }
            b = formatData.GetDetailData_DLMS(data);

            string[] tmp1, tmp2;
            int i, j;
            string a;
            // Records are split on '&' and fields on ';'; field k goes to grid column k+1 because
            // column 0 holds the running row number.
            tmp1 = b.Split('&');

            for (i = 0; i < tmp1.Length; i++)
            {
                // Row numbers continue from the rows already in the grid, so later blocks keep
                // counting where earlier ones stopped.
                int RowIndex = this.gridEventLog.Rows.Count;
                a = tmp1[i];
                tmp2 = a.Split(';');

                string[] tmp = new string[tmp2.Length + 1];

                for (j = 0; j < tmp2.Length + 1; j++)
                {

                    if (j == 0)
                        tmp[j] = (RowIndex + 1).ToString();
                    else
                    {

                        // The column's unit chooses the formatting: DateTime text, raw status or
                        // version, localized event name, channel name, or scaled number.
                        if (units[j - 1] == "DateTime")
                        {
                            tmp[j] = (format.FormatDateTime(tmp2[j - 1], true, false));
                        }
                        //状态字
                        else if (units[j - 1].Contains("Status") || units[j - 1] == "version")
                        {
                            tmp[j] = tmp2[j - 1];
                        }
                        else if (units[j - 1] == "Event")
                        {
                            // A missing translation, returned as an empty string, falls back to
                            // the raw event code.
                            tmp[j] = lang.GetLanguage("ProgrammingEvent" + tmp2[j - 1]);
                            if (tmp[j] == "")
                                tmp[j] = tmp2[j - 1];
                        }
                        else if (units[j - 1] == "Channel")
                        {
                            // The field must be decimal text within Int16 range, or Convert
                            // throws.
                            tmp[j] =GetChannel(Convert.ToInt16(tmp2[j - 1]));
                        }
                        else
                        {
                            tmp[j] = GetProfileData(tmp2[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }

                }//for j
                gridEventLog.Rows.Add(tmp);
                //滚动条
                gridEventLog.CurrentCell = gridEventLog.Rows[RowIndex].Cells[0];

            }//for i
        }

        /// <summary>
        /// Maps channel numbers 1 to 4 to their names; any other number is shown as its decimal
        /// text, so 7 stays "7".
        /// </summary>
        private string GetChannel(int v)
        {
            string temp = v.ToString();
            switch (v)
            {
                case 1:
                    temp = "RS485";
                    break;
                case 2:
                    temp = "Optical";
                    break;
                case 3:
                    temp = "PLC";
                    break;
                case 4:
                    temp = "GPRS";
                    break;

            }
            return temp;

        }
        /// <summary>
        /// With scaler 0 the text is returned untouched; otherwise it is parsed as Int64 and
        /// multiplied by 10 to the scaler as a double, so "1234" with -2 gives 12.34 and with 1
        /// gives 12340.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string temp = data;

            if (scaler != 0)
            {
                temp = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }


            return temp;
        }

        private string GetEventDescription(string code)
        {

            // Turns a decimal code (0 to 65535) into 0x and four upper-case hex digits, so "26"
            // becomes "0x001A", the form matched in the Event table; with no match that formatted
            // code is returned.
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt.Rows.Count == 0)
                return code;
            else
                return dt.Rows[0]["Description"].ToString();


        }

        //创建文本显示负荷数据的DaraGrid列名
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Rebuilds the log grid columns from scratch: an Index column, then one column per
            // capture entry, whose unit and scaler are stored at the same position i in units and
            // scales.
            gridEventLog.Columns.Clear();
            int columnsNum = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            // An empty first entry means no columns were listed, leaving only the Index column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < columnsNum; i++)
            {
                string colName = "";

                string[] eachData = arrary[i].Split(';');
                string s1 = eachData[0]; //classid
                string s2 = eachData[1]; //OBIS
                string reality = "";
                for (int j = 0; j < 6; j++)
                {
                    if(j==0)
                        reality += Convert.ToByte(s2.Substring(2*j,2),16) +"-";
                    else if(j==1)
                        reality += Convert.ToByte(s2.Substring(2 * j, 2), 16) + ":";
                    else
                        reality += Convert.ToByte(s2.Substring(2 * j, 2), 16) + ".";
                }

                s2 = reality.Substring(0,reality.Length-1);
                string s3 = eachData[2]; //Attribute
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so the values can sit inside the SQL string literals.
                strSql = string.Format(strSql, s1.Replace("'", "''"), s2.Replace("'", "''"), s3.Replace("'", "''"));
                DataTable dt = database.GetTable(strSql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string ite  = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that name no physical quantity get a bare header; any other unit is
                    // added in brackets after the item name.
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status")
                        || unit == "Event" || unit == "version" || unit == "Channel")
                        colName = ite;      
                    else
                        colName = ite + "(" + unit + ")";
                    // Both branches set units[i] and scales[i], so no value from an earlier read
                    // is left at this position.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An unknown item uses its name text as the header with an empty unit and
                    // scaler 0, so DisplayLoadProfile shows its values exactly as received.
                    colName = s2;
                    units[i] = "";
                    scales[i] = 0;
                }
  
                gridEventLog.Columns.Add("Columns" + (i+1).ToString(), colName);
            }

        }
        /// <summary>
        /// 编程
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            // Uses the same sys.cfg settings and protocol setup as the read handler.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17"); // Primary
            string teraddr = ini.ReadStrValue("Config", "MeterAddr", ""); // Terminal

            string password = ini.ReadStrValue("Config", "Password", "");

            p.SetCom(com, baudrate);
            p.SetPara(priaddr.PadLeft(2, '0'), teraddr.PadLeft(2, '0'), meterno);
            p.Password = password;
            p.HLSkey = null;
            p.SleeppingTime = sleepingtime;
            p.WaittingTime = waitingtime;

            string errinfo = "";

            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                //握手
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref errinfo))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region 编程
                string ins = string.Empty;
                string content = string.Empty;

                // The loop runs for irow 0 only; the case sets the command, data and write mode
                // for one item, and an unchecked item is skipped with continue before anything is
                // sent.
                for (int irow = 0; irow < 1; irow++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    bool YsFlag;
                    switch (irow)
                    {
                        //Event
                        case 0:
                            if (ckEventFilter.Checked == false)
                                continue;
                            ins = "0001" + format.OBISToString("0.0.96.11.133.255") + "0200";
                            content = GetFilterString();
                            p.WriteOrAction = 1;
                            main.WriteLogInRichedit(Color.Black, this.ckEventFilter.Text + "......");
                            break;
                    }

                    p.MeterCmd = ins;
                    p.WriteData = content;
                    // Write returns false on failure; the error is logged and the loop moves on,
                    // while the finally block still closes the port.
                    YsFlag = p.Write();
                    if (YsFlag == false)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) +")" + "\r");
                        continue;
                    }
                    else
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
                #endregion

            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the write payload from the filter grid: a 256-position bit string with a 1 at
        /// each checked event code, packed eight bits per byte into 32 hex bytes behind a fixed
        /// prefix, followed by a second marked block.
        /// </summary>
        private string GetFilterString()
        {
            string content = "";
            // Both strings are 256 zeros, one position for each possible byte-sized event code.
            string eventonly = "0".PadLeft(256, '0');
            string eventnormal = "0".PadLeft(256, '0');

            foreach (DataGridViewRow r in gridFilter.Rows)
            {
                //filter 位起始为0
                byte filter = Convert.ToByte(r.Cells["EventCode"].Value.ToString());
                // Replaces one character at the code's position; with codes 0 and 2 checked the
                // first eight positions read 10100000.
                if (Convert.ToBoolean(r.Cells["LogFilter"].Value))
                    eventonly = eventonly.Substring(0, filter) + "1" + eventonly.Substring(filter + 1);
            }

            string temp = "";
            // Takes the string eight characters at a time, most significant first, giving 64 hex
            // digits; 10100000 becomes A0. This is the reverse of the read handler's expansion.
            for (int i = 0; i < 32; i++)
            {
                string s = eventonly.Substring(8 * i, 8);
                byte b = Convert.ToByte(s, 2);
                temp += b.ToString("X2");
            }
            content = "010204820100" + temp;




            // The second block is built the same way from eventnormal, which stays all zeros in
            // this method, giving 64 zero digits.
            temp = "";
            for (int i = 0; i < 32; i++)
            {
                string s = eventnormal.Substring(8 * i, 8);
                byte b = Convert.ToByte(s, 2);
                temp += b.ToString("X2");
            }
            // This 04820100 marker, like the one in the prefix, is what the read handler splits
            // on.
            content += "04820100" + temp;

            return content;
        }

        /// <summary>
        /// Saves whatever the log grid currently holds; the wait cursor is restored even if saving
        /// throws.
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
        /// Column 0 is LogFilter, the first column added in InitializeComponent, so this ticks
        /// every filter box; nothing reaches the meter until Write.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in gridFilter.Rows)
            {
                r.Cells[0].Value = true;
            }
        }

        /// <summary>
        /// Clears every box in column 0; like select all, it only changes the grid.
        /// </summary>
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in gridFilter.Rows)
            {
                r.Cells[0].Value = false;
            }
        }

        /// <summary>
        /// Writes a config file instead of talking to the meter: a title line starting with #, then
        /// a line per included item using the same command and GetFilterString payload as Write.
        /// </summary>
        private void  btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData fd = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                //生成配置文件内容
                ArrayList arrList = new ArrayList();

                #region 
                string obis = string.Empty;
                string data = string.Empty;
                string print = string.Empty;
                arrList.Add("#" + this.Text);
                string displayContent = "";
                
                for (int j = 0; j < 1; j++)
                {
                    Application.DoEvents();
                    int flag = 1; //分写 1，分读 2， 只执行 3.
                    switch (j)
                    {
                        case  0:
                            if (ckEventFilter.Checked == false)
                                continue;
                            obis = "0001" + fd.OBISToString("0.0.96.11.133.255") + "0200";
                            data = GetFilterString();
                            flag = 1;
                            displayContent = ckEventFilter.Text;
                            break;
                        case 1:
                            if (ckEventLog.Checked == false)
                                continue;
                            obis = "0007" + fd.OBISToString("0.0.99.98.3.255") + "0100";
                            data = "0F00";
                            flag = 2;
                            displayContent = ckEventLog.Text;
                            break;
                    }

                    // Fields are separated by *: command, data, the checkbox caption and the flag.
                    arrList.Add("#*" + obis + "*" + data + "*" + displayContent + "*" + flag);

                }

                CfgFile cfg = new CfgFile();
                cfg.Save(arrList);

                #endregion
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag; the running read or write notices it at its next check after
        /// Application.DoEvents, so the meter exchange in progress finishes first.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }



        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container, which owns the context menu, when
            // called with disposing true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Container created in InitializeComponent; contextMenuStrip1 is added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Designer layout: a toolbar panel with Read, Write, Export log, Export and Stop above a
        /// tab control, with the filter grid on the first page and the time range, entry counts and
        /// log grid on the second; it also wires each Click handler and the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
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
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridEventLog.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.gridEventLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEventLog.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.Location = new System.Drawing.Point(3, 70);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.NullValue = "1212";
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridEventLog.RowHeadersVisible = false;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = dataGridViewCellStyle8;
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
            this.dtTimeTo.Location = new System.Drawing.Point(330, 9);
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
            this.dtTimeFrom.Location = new System.Drawing.Point(161, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(474, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(305, 13);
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
            this.rbSelectTime.Location = new System.Drawing.Point(109, 11);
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
            this.btnStop.TabIndex = 92;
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
            this.btnExportCfg.TabIndex = 91;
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
            // ProgrammingEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ProgrammingEvent";
            this.Text = "Programming Event";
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



        #endregion
    }
}
