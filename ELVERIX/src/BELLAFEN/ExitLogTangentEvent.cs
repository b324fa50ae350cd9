#region 命名空间：
//系统自动的引用区
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
//以下是调用自定义的名字空间
using Protocol;
using Database;
#endregion

namespace ELVERIX.BELLAFEN
{
    /// <summary>
    /// Reads one profile from a meter over a serial link, shows its entries in a grid, and can
    /// export them. It also carries a single write command and a config-file export for that same
    /// object.
    /// </summary>
    public class ExitLogTangentEvent : Form
    {
        /// <summary>
        /// Holds the owning window as a plain Form. Every log call casts it back to Main_BELLAFEN,
        /// which the constructor's parameter type guarantees.
        /// </summary>
        Form main;
        /// <summary>
        /// Set by the Stop button and polled between steps of the read and write loops. It is
        /// cleared at the start of each run.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// True while a read runs, so a second Read click returns at once. It is reset in the
        /// read's finally block.
        /// </summary>
        bool reading = false;
        Language lang = new Language();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Serves the ProfileItems lookups for column headers and the Event table lookup.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        string _metertype = "";
        FormatData format = new FormatData();
        /// <summary>
        /// Used only by DisplayLoadProfile to decode and format entry values, while format serves
        /// the write and config-export commands.
        /// </summary>
        FormatData formatData = new FormatData();
        /// <summary>
        /// Unit text per data column. CreatLoadCurveGrid fills it at each channel's position and
        /// DisplayLoadProfile reads it at the same position, so there is room for at most 30
        /// channels.
        /// </summary>
        string[] units = new string[30];
        /// <summary>
        /// Power-of-ten scaler per data column, kept in step with units. A 0 means the raw value is
        /// shown unchanged.
        /// </summary>
        int[] scales = new int[30];

        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private TabControl tabControl1;
        private TabPage tabPage2;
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
        private DataGridView dataGridView1;
        private Button btnExportCfg;
        private Button btnStop;
        private IContainer components = null;

        /// <summary>
        /// The two flags only set Enabled on the read and write buttons, letting the caller grant
        /// or withhold each action.
        /// </summary>
        public ExitLogTangentEvent(Main_BELLAFEN m, bool canread, bool canwrite)
        {
            InitializeComponent();
            
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        
        #region 加载语言
        /// <summary>
        /// Replaces the designer captions with text from the language table. The tab page is
        /// reached by position, so the grid page must stay first.
        /// </summary>
        private void GetLocalLanguage()
        {
            //初始化语言
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("ExitLogTangentEvent");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");

            tabControl1.TabPages[0].Text = lang.GetLanguage("EventLog");
            rbSelectTime.Text = lang.GetLanguage("From");         
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }        
        #endregion

        #region 窗体装载
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            // Wrapping cells and sizing rows to their content lets status cells, whose decoded
            // flags are joined by line breaks, show every flag. This overrides the designer's row
            // sizing.
            dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }
        #endregion

        #region 读取电表
        /// <summary>
        /// Runs a full read in order: handshake, entries in use, maximum entries, the channel list
        /// that shapes the grid, then the entries themselves. Each step is logged to the main
        /// window, and the read aborts on the first empty reply.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Guards against re-entry, which the DoEvents calls below would otherwise allow while
            // a read is in progress.
            if (reading)
                return;
            //从配置文件中读取参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Port, timing and meter address settings come from sys.cfg beside the executable,
            // with the shown defaults used when a key is absent.
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string StrPortName = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared before connecting, so a Stop pressed during an earlier run cannot end this
            // one.
            stop = false;   

            //连接电表                        
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string StrMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string StrPri = ini.ReadStrValue("Config", "PriAddr", "17");
            string StrMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");

            string pwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(StrPortName, BaudRate);            
            // Both addresses are left-padded to two characters, so a stored "5" is sent as "05".
            p.SetPara(StrPri.PadLeft(2, '0'), StrMeterAddr.PadLeft(2, '0'), StrMeterNo);
            p.Password = pwd;
            p.HLSkey = null;

            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;

            String ReturnData = "";

            FormatData m_format = new FormatData();
            // The finally block resets the meter, closes the port, and clears reading and the wait
            // cursor on every exit, including the early returns after a failed step.
            try
            {
                reading = true;
                this.Cursor = Cursors.WaitCursor;
                //握手
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error is logged and shown in a dialog, and the method
                // returns without reading anything.
                if (!p.ShakingHand(ref ReturnData))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ReturnData));
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string returnData = string.Empty;
                string icmd = string.Empty;
                string OBIS = string.Empty;
                string ObisReal = string.Empty;

                //读取当前记录条数
                OBIS = "0007";
                // The same object identifier is reused for every read below; only the
                // four-character suffix appended to it changes.
                ObisReal = m_format.OBISToString("0.0.99.98.12.255");
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Suffix 0700 is the read logged as entries in use; 0800, 0300, and 0200 or 0201
                // follow for maximum entries, channels and data.
                icmd = OBIS + ObisReal + "0700";
                p.MeterCmd = icmd;
                // Lets the log line paint before the blocking serial read.
                Application.DoEvents();

                returnData = p.Read();
                // A null or empty reply counts as failure. The protocol object's error text is
                // logged and the read stops, leaving the grid as it was.
                if (returnData == "" || returnData == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The decoded count is shown as plain text in the read-only box.
                txtUsedRecord.Text = m_format.GetDetailData_DLMS(returnData);

                //读取总记录条数
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                icmd = OBIS + ObisReal + "0800";
                p.MeterCmd = icmd;
                Application.DoEvents();

                returnData = p.Read();
                if (returnData == "" || returnData == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = m_format.GetDetailData_DLMS(returnData);
                
                //读取负荷的各通道
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                icmd = OBIS + ObisReal + "0300";
                p.MeterCmd = icmd;
                Application.DoEvents();

                returnData = p.Read();
                if (returnData == "" || returnData == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }                

                // The decoded channel list holds one entry per channel separated by '&'.
                // CreatLoadCurveGrid splits each entry further by ';'.
                returnData = m_format.GetDetailData_DLMS(returnData);
                // This split fixes the column order that units and scales follow for the rest of
                // the read.
                string[] rData = returnData.Split(new char[] { '&' });
                //生成Grid
                CreatLoadCurveGrid(rData);
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //读取负荷数据
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int ArraySize = rData.Length;

                // With All data checked, the whole profile is requested. Otherwise suffix 0201 is
                // followed by a selector carrying the two picker times.
                if (rbAllData.Checked)
                    icmd = OBIS + ObisReal + "0200";
                else
                {
                    //上报时间
                    int DemandYear = dtTimeFrom.Value.Year;
                    int DemandMonth = dtTimeFrom.Value.Month;
                    int DemandDay = dtTimeFrom.Value.Day;
                    // DayOfWeek numbers Sunday as 0, which pads to "00" and is then mapped to
                    // "07". Monday to Saturday become "01" to "06".
                    string DemandWeek = ((int)(dtTimeFrom.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each time becomes 24 hex characters: four for the year, two each for month,
                    // day, weekday, hour and minute, then ten zeros. For example, day 31, hour 13
                    // and minute 45 contribute "1F", "0D" and "2D".
                    string Strtime = DemandYear.ToString("X4") + DemandMonth.ToString("X2") + DemandDay.ToString("X2") + DemandWeek
                        + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    DemandYear = dtTimeTo.Value.Year;
                    DemandMonth = dtTimeTo.Value.Month;
                    DemandDay = dtTimeTo.Value.Day;
                    DemandWeek = ((int)(dtTimeTo.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string Strtime2 = DemandYear.ToString("X4") + DemandMonth.ToString("X2") + DemandDay.ToString("X2") + DemandWeek
                        + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The two encoded times are placed into a fixed selector string, dtTimeFrom
                    // first and dtTimeTo second.
                    string start = "010204020412000809060000010000FF0F02120000090C" + Strtime + "090C" +Strtime2 + "0100";
                    //矩阵读法

                    icmd = OBIS + ObisReal + "0201" + start;
                }
                p.MeterCmd = icmd;
                Application.DoEvents();

                bool _continue = true;
                bool AllCurveValues = false;
                // Counts blocks received. Block 1 is treated differently both in the read request
                // and in DisplayLoadProfile.
                int num = 1;
                stop = false;
                // ReadLoadProfile sets _continue through its ref argument, so the loop ends when
                // the protocol reports no further blocks.
                while (_continue)
                {
                    // Pumping UI messages here lets a Stop click set stop before the next block. A
                    // stop breaks out and still logs success.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // The first request passes false to ReadLoadProfile and every later one passes
                    // true.
                    if (num == 1)
                        AllCurveValues = false;
                    else
                        AllCurveValues = true;
                    returnData = p.ReadLoadProfile(ref _continue, AllCurveValues);
                    if (returnData == "" || returnData == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" is taken as the end with nothing more to show. It
                    // is logged as success and the method returns.
                    if (returnData == "0100")
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // Each block is appended to the grid as it arrives, with num telling
                    // DisplayLoadProfile whether it is the first.
                    DisplayLoadProfile(returnData, num);
                    num++;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                //关闭端口
                p.ResetMeter();
                p.CloseCom();
                reading = false;

                this.Cursor = Cursors.Default;

            }
        }
        #endregion

        #region 显示曲线数据
        /// <summary>
        /// Decodes one reply block and appends a grid row per entry, formatting each field by the
        /// unit stored for its column.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string value = "";
            // Only the first block has a leading header whose length field is skipped before
            // decoding.
            if (index == 1)//第一次
            {
                // Characters 2 and 3 are read as a hex byte. A value of 0 means no entries, so
                // nothing is added.
                int ALL = Convert.ToInt16(data.Substring(2, 2), 16);
                if (ALL == 0)
                    return;
                // Above 128, the excess gives how many further bytes the length occupies, and
                // those are skipped too. For "82" the value is 130, temp is 2, and decoding starts
                // at character 8. Values up to 128 skip only the first four characters.
                if (ALL > 128)
                {
                    int temp = ALL - 128;
                    data = data.Substring(4 + temp * 2);
                }
                else
                    data = data.Substring(4);
            }
            value = formatData.GetDetailData_DLMS(data);
            string values = value;
            // The decoded block lists entries separated by '&', and each entry lists its fields
            // separated by ';' in column order.
            string[] Data = values.Split(new char[] { '&' });
            for (int j = 0; j < Data.Length; j++)
            {
                // Read before the row is added, so it is both the new row's index and one less
                // than its displayed number.
                int index2 = dataGridView1.Rows.Count;
                string value1 = Data[j];
                string[] val = value1.Split(new char[] { ';' });
                // One slot more than the fields, because column 0 is the row-number column added
                // by CreatLoadCurveGrid.
                string[] arrTemp = new string[val.Length + 1];
                for (int k = 0; k < val.Length + 1; k++)
                {

                    if (k == 0)
                        arrTemp[k] = (index2 + 1).ToString();
                    else
                    {
                        // k-1 maps the grid column back to the field and to the units and scales
                        // slot for that channel.
                        if (units[k - 1] == "DateTime")
                        {
                            arrTemp[k] = formatData.FormatDateTime(val[k-1], true, false);
                        }
                        else if (units[k - 1].Contains("Status") || units[k - 1] == "version")
                        {
                            arrTemp[k] = GetPowerQualityStatus(val[k-1]);
                        }
                        else if (units[k - 1] == "Event")
                        {
                            // An event value is looked up as a language key formed from the prefix
                            // and the raw code. When no text comes back, the raw code is shown.
                            arrTemp[k] = lang.GetLanguage("ExitLogTangentEvent" + val[k-1]);
                            if (arrTemp[k] == "")
                                arrTemp[k] = val[k-1];
                        }
                        else
                        {
                            // All remaining units go through the column's scaler.
                            arrTemp[k] = GetProfileData(val[k - 1], scales[k - 1], units[k - 1]);
                        }
                    }

                }
                dataGridView1.Rows.Add(arrTemp);
                // Moving the current cell to the new row keeps the latest entry scrolled into
                // view.
                dataGridView1.CurrentCell = dataGridView1.Rows[index2].Cells[0];

            }
        }        

        /// <summary>
        /// Turns a decimal status byte into localized flag texts, one per line, for bits 0x01,
        /// 0x08, 0x10, 0x20, 0x40 and 0x80. Bits 0x02 and 0x04 produce no text.
        /// </summary>
        private string GetPowerQualityStatus(string s)
        {
            // Convert.ToByte throws for text that is not a whole number from 0 to 255.
            byte status = Convert.ToByte(s);
            string temp = "";
            // For example, status 9 sets 0x01 and 0x08 and yields two lines.
            if ((status & 0x01) == 0x01)
                temp += lang.GetLanguage("ExitLogTangentEvent1") + "\n";
            if ((status & 0x08) == 0x08)
                temp += lang.GetLanguage("ExitLogTangentEvent2") + "\n";
            if ((status & 0x10) == 0x10)
                temp += lang.GetLanguage("ExitLogTangentEvent3") + "\n";
            if ((status & 0x20) == 0x20)
                temp += lang.GetLanguage("ExitLogTangentEvent4") + "\n";
            if ((status & 0x40) == 0x40)
                temp += lang.GetLanguage("ExitLogTangentEvent5") + "\n";
            if ((status & 0x80) == 0x80)
                temp += lang.GetLanguage("ExitLogTangentEvent6") + "\n";

            // Removes the final line break. A status with none of the listed bits returns an empty
            // string.
            if (temp != "")
                temp = temp.Substring(0, temp.Length - 1);
            return temp;
        }
        #endregion

        #region 显示曲线数据：加入单位及换算
        /// <summary>
        /// Applies the column scaler as a power of ten to an integer reading. For "1234" with
        /// scaler -2 the result is 12.34; with scaler 0 the text is returned untouched.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;
            if (scaler != 0)
            {
                // Convert.ToInt64 requires whole-number text, so a fractional value in a scaled
                // column throws.
                result = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return result;
        }
        #endregion

        #region 读取事件描述
        /// <summary>
        /// Looks up a decimal event code in the Event table by its "0x" hex form, returning that
        /// form when no row matches.
        /// </summary>
        private string GetEventDescription(string code)
        {
            // For example, "17" becomes "0x0011".
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable table = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (table.Rows.Count == 0)
                return code;
            return table.Rows[0]["Description"].ToString();
        }
        #endregion

        #region 动态建立表头
        /// <summary>
        /// Rebuilds the grid columns from the channel list and fills units and scales, so
        /// DisplayLoadProfile can format each field.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing the columns also drops the rows from any earlier read.
            dataGridView1.Columns.Clear();
            
            int num = arrary.Length;
            // The row-number column comes first, which is why field positions are offset by one
            // elsewhere.
            dataGridView1.Columns.Add("Index", "NO.");

            // An empty first entry means there are no channels, leaving only the number column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < num; i++)
            {
                string title = "";
                string info = arrary[i];
                // Each entry holds class ID, OBIS code as twelve hex characters, and attribute,
                // separated by ';'.
                string[] da = info.Split(new char[] { ';' });
                string classID = da[0];
                string obis = da[1];
                string stemp = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            stemp += Convert.ToByte(obis.Substring(j * 2, 2), 16) + "-";
                            break;
                        case 1:
                            stemp += Convert.ToByte(obis.Substring(j * 2, 2), 16) + ":";
                            break;
                        default:
                            stemp += Convert.ToByte(obis.Substring(j * 2, 2), 16) + ".";
                            break;
                    }
                }
                obis = stemp.Substring(0, stemp.Length - 1);
                string attribute = da[2];
                string select = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes in the class ID and attribute are doubled for the query text. The OBIS
                // text is built only from decimal digits and separators.
                select = string.Format(select, classID.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(select);
                // Only the first matching row is used.
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string description = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units marking dates, statuses, events, versions or no unit are left out of
                    // the header; any other unit is appended in parentheses.
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version")
                        title = description;
                    else
                        title = description + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws if the stored scaler is not an integer.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Unknown channels show their OBIS text as the header, and their values appear
                    // raw because a zero scaler leaves them unchanged.
                    title = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                // Column names are numbered from 1, so they follow "Index".
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), title);
            }
        }
        #endregion

        #region 编程
        /// <summary>
        /// Sends one write to the profile object, logged as an event reset, using the same
        /// connection settings as the read.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //从配置文件中读取参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string StrPortName = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            
            stop = false;

            //连接电表                        
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string StrMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string StrPri = ini.ReadStrValue("Config", "PriAddr", "17");
            string StrMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");

            string pwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(StrPortName, BaudRate);
            p.SetPara(StrPri.PadLeft(2, '0'), StrMeterAddr.PadLeft(2, '0'), StrMeterNo);
            p.Password = pwd;
            p.HLSkey = null;

            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;
            
            String ReturnData = "";

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button stays disabled while the write runs and is re-enabled in finally,
                // even after a failed handshake.
                this.btnWriteMeter.Enabled = false;
                //握手
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref ReturnData))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ReturnData));
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string returnData = string.Empty;
                string icmd = string.Empty;
                string idata = string.Empty;

                // The loop has a single case; only index 0 builds a command.
                for (int index = 0; index < 1; index++)
                {
                    Application.DoEvents();
                    // A stop seen here ends the method, and finally still closes the port.
                    if (stop)
                        return;
                    switch (index)
                    {
                        case 0:
                            icmd = "0007" + format.OBISToString("0.0.99.98.12.255") + "0100";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "Event reset......");
                            idata = "0F00";
                            p.WriteOrAction = 2;
                            break;
                    }
                    p.MeterCmd = icmd;
                    p.WriteData = idata;
                    // A false result only logs failure; no exception or dialog follows.
                    bool runFlag = p.Write();
                    if (!runFlag)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                //关闭端口
                p.ResetMeter();
                p.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 按钮动作------------------------------------------------------

        #region 导出至Excel
        /// <summary>
        /// Hands the grid, as currently shown, to the export tool. The wait cursor is restored even
        /// if saving throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 导出Cfg配置文件
        /// <summary>
        /// Writes the same command as the write button into a config file instead of sending it.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList data = new ArrayList();
                string code = string.Empty;
                string idata = string.Empty;
                string addData = string.Empty;
                //添加表头
                data.Add("#" + this.Text);

                //每一个项目传送一条命令
                string meterType = "";
                for (int index = 0; index < 1; index++)
                {
                    Application.DoEvents();
                    int idatalength = 1;
                    switch (index)
                    {
                        case 0:
                            idata = "0007" + format.OBISToString("0.0.99.98.12.255") + "0100";
                            addData = "0F00";
                            idatalength = 2;
                            meterType = this.Text;
                            break;
                    }
                    // Each command line joins "#*", the command, the data, the window title and a
                    // length with '*'. The only item gives "#*" + command + "*0F00*" + title +
                    // "*2".
                    data.Add("#*" + idata + "*" + addData + "*" + meterType + "*" + idatalength);
                }

                CfgFile file = new CfgFile();
                // The saved list starts with a "#" header line holding the window title, followed
                // by the command lines.
                file.Save(data);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }            
        }
        #endregion

        #region 停止读取数据
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag. A running read stops after its current block returns, since
            // the loop checks the flag between blocks.
            stop = true;            
        }
        #endregion

        #endregion

        #region 窗体设计
        /// <summary>
        /// Disposes the designer component container before the base form cleans up.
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
        /// Builds the controls and wires the Load and Click handlers. All data is checked by
        /// default, so reads fetch the whole profile unless the from option is chosen, and the
        /// write and config buttons start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.tabControl1 = new TabControl();
            this.tabPage2 = new TabPage();
            this.dataGridView1 = new DataGridView();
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
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExportCfg = new Button();
            this.btnExport = new Button();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel5.SuspendLayout();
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
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(855, 402);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridView1);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Location = new Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(847, 375);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Event Log";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("Calibri", 9F);
            columnHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(3, 46);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Calibri", 9F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(841, 326);
            this.dataGridView1.TabIndex = 109;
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
            this.panel5.Location = new Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(841, 43);
            this.panel5.TabIndex = 108;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(331, 9);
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
            this.dtTimeFrom.Location = new Point(162, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new Point(475, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(306, 13);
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
            this.rbSelectTime.Location = new Point(107, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(50, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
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
            this.btnStop.Image = ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(221, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 30);
            this.btnStop.TabIndex = 89;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(585, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(97, 30);
            this.btnExportCfg.TabIndex = 88;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(114, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 30);
            this.btnExport.TabIndex = 34;
            this.btnExport.Text = "Export log";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(482, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(97, 30);
            this.btnWriteMeter.TabIndex = 32;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Visible = false;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // ExitLogTangentEvent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "ExitLogTangentEvent";
            this.Text = "Exit Log Tangent Event";
            this.Load += new EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
