/*
 * Reads a profile from an electricity meter over a serial line with the DLMS protocol, shows it in
 * a grid and can export the grid to Excel. btnRead_Click drives the whole sequence: handshake,
 * read the entry counters, read the capture list that CreatLoadCurveGrid turns into columns, read
 * units and scalers through GetUnitAndScale, then fetch the buffer frame by frame and pass each
 * frame to DisplayLoadProfile. The units and scales arrays are shared by all three helpers and are
 * indexed by channel, with channel i shown in grid column i + 1 because column 0 is the row
 * number. The order is required: columns and the DateTime/Status markers must exist before
 * GetUnitAndScale appends unit suffixes, and both arrays must be filled before any row is decoded.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Database;
using IniFiles;
using Protocol;

namespace ELVERIX.ZenleTo
{
    /// <summary>
    /// Built by Main_ZenleTo, which also receives the progress and error lines written while
    /// reading.
    /// </summary>
    public class ReadYearlyBillingProfile : Form
    {
        private Panel panel1;
        private Panel panel3;
        private Panel panel2;
        private Button btnStop;
        private Button btnExport;
        private Button btnRead;
        private DataGridView gridLoadProfile;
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

        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used only to look up ProfileItems rows that give each captured channel its localized
        /// header text.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and reset at the start of every read; it is checked only between
        /// data frames, so a stop takes effect after the current frame.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// One entry per channel, at most 60 channels; holds a unit text such as "kWh" or one of
        /// the markers "DateTime", "Status_1", "Status_3" that choose how DisplayLoadProfile
        /// formats the value.
        /// </summary>
        private string[] units = new string[60]; // 存储各通道的单位
        /// <summary>
        /// Power-of-ten exponent for each channel, applied by GetProfileData before any kilo
        /// conversion.
        /// </summary>
        private int[] scales = new int[60]; // 存储个通道对应的Scaler
        /// <summary>
        /// Kept as Form but cast back to Main_ZenleTo each time a log line is written.
        /// </summary>
        private Form main;
        private FormatData formatData = new FormatData();

        /// <summary>
        /// canread sets the initial state of the Read button; the finally block of btnRead_Click
        /// enables it again after every read.
        /// </summary>
        public ReadYearlyBillingProfile(Main_ZenleTo m, bool canread)
        {
            InitializeComponent();

            main = m;
            btnRead.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Runs on Load so the localized texts replace the designer defaults before the form is
            // shown.
            GetLocalLanguage();
        }

        /// <summary>
        /// 获取本地化语言
        /// </summary>
        private void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadYearlyBillingProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            // The radio button reuses the "From" key because dtTimeFrom sits directly to its
            // right.
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // The click is only seen while a read is running because the frame loop calls
            // Application.DoEvents.
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The finally block restores the cursor even if the export throws.
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 生成曲线格式
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Each entry must look like "classid;obis-hex;attribute", where the OBIS part has at
            // least 12 hex digits; a shorter entry throws.
            gridLoadProfile.Columns.Clear();

            int len = arrary.Length;
            // The number column is added before the empty check, so an empty capture list still
            // leaves one column.
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty capture list reaches here as a single empty string, because splitting "" on
            // '&' returns one element.
            if (arrary[0] == "") return;

            for (int i = 0; i < len; i++)
            {
                string HeaderText = "";
                string s = arrary[i];
                string[] s_st_classid_obis = s.Split(';');
                string classSID = s_st_classid_obis[0];
                string obis = s_st_classid_obis[1];
                string Attribute = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            Attribute += Convert.ToByte(obis.Substring(j * 2, 2), 16) + "-";
                            break;
                        case 1:
                            Attribute += Convert.ToByte(obis.Substring(j * 2, 2), 16) + ":";
                            break;
                        default:
                            Attribute += Convert.ToByte(obis.Substring(j * 2, 2), 16) + ".";
                            break;
                    }
                }
                obis = Attribute.Substring(0, Attribute.Length - 1);
                string attribute = s_st_classid_obis[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes are doubled in the two values taken from the meter; the OBIS text
                // consists only of digits and separators.
                sql = string.Format(sql, classSID.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable tabTemp = database.GetTable(sql);
                // Cleared on every pass so markers from an earlier read do not carry over to a
                // channel in the same position.
                units[i] = "";
                if (tabTemp.Rows.Count != 0)
                {
                    string itemName = tabTemp.Rows[0]["ItemName"].ToString();
                    HeaderText = lang.GetLanguage("proFileItem" + tabTemp.Rows[0]["Item"].ToString());
                    // Markers are set only when a ProfileItems row exists; a channel unknown to
                    // the database keeps an empty unit and shows its raw OBIS as the header.
                    if (obis == "0-0:1.0.0.255" || attribute == "5") units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255") units[i] = "Status_3";
                    if (obis == "0-0:96.10.2.255") units[i] = "Status_1";
                }
                else HeaderText = obis;
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), HeaderText);
                // Column i + 1, because column 0 holds the row number.
                if (units[i].Contains("Status")) gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }           
        }

        private void GetUnitAndScale(string data)
        {
            // Skips the first four characters of the reply, then splits the remaining elements on
            // ';', one per channel in capture order.
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string d = data;
            string[] bt = d.Split(';');
            for (int i = 0; i < bt.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(bt[i]);
                string s = data;
                string[] us = s.Split(';');
                // Each element decodes to "scaler;unitcode"; an empty unit text leaves units[i]
                // unchanged, so the DateTime and Status markers from CreatLoadCurveGrid survive.
                data = formatData.GetDlmsUnit(Convert.ToByte(us[1]));
                if (data != "") units[i] = data;
                switch (data)
                {
                    // Power and energy units get a "k" prefix, for example "Wh" becomes "kWh",
                    // which makes GetProfileData divide those values by 1000.
                    case "w": case "VA": case "var": case "Wh": case "VAh": case "varh": case "W":
                        units[i] = "k" + units[i];
                        break;
                    default:
                        break;
                }
                // Signed exponent, for example -2 means the raw value is multiplied by 0.01.
                scales[i] = Convert.ToInt16(us[0]);

                // Needs column i + 1 to exist, so the reply must not list more elements than the
                // capture list had channels.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1") 
                    gridLoadProfile.Columns[i + 1].HeaderText += "[" + units[i] + "]";
            }
        }

        /// <summary>
        /// 读曲线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Port and meter settings come from sys.cfg next to the executable, with the defaults
            // given here when a key is missing.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string PortName = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol MyProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            MyProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");  //12位表号
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = ini.ReadStrValue("Config", "Password", "");
            MyProtocol.SetCom(PortName, BaudRate);
            // Addresses are padded to two characters, so "7" becomes "07".
            MyProtocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            MyProtocol.Password = Pwd;
            MyProtocol.HLSkey = null;
            MyProtocol.SleeppingTime = SleeppingTime;
            MyProtocol.WaittingTime = WaittingTime;

            string data = "";
            FormatData Format = new FormatData();
            // Clearing the columns also empties the grid's rows before the new read.
            gridLoadProfile.Columns.Clear();
            try
            {
                // Disabled because the DoEvents calls below would otherwise let a second click
                // start a parallel read on the same port.
                btnRead.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                #region 握手
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand")+"......");
                // On handshake failure the method returns, and the finally block still resets the
                // meter and closes the port.
                if (!MyProtocol.ShakingHand(ref data))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(MyProtocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(data));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                string MeterCmd = "";
                string OBIS = "";
                string test = string.Empty;
                string length = string.Empty;
                // 已使用的记录条数 Attribute1
                length = "0007";
                OBIS = Format.OBISToString("0.0.99.98.14.255");
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Each request joins the four hex digits in length, the OBIS hex and an attribute
                // byte followed by "00"; this one uses attribute 07, later requests use 08, 03 and
                // 02.
                MeterCmd = length + OBIS + "0700";
                MyProtocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                test = MyProtocol.Read();
                if (test == "" || test == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(MyProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = Format.GetDetailData_DLMS(test);
                
                // 记录曲线容量 Attribute2
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                MeterCmd = length + OBIS + "0800";
                MyProtocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                test = MyProtocol.Read();
                if (test == "" || test == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(MyProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = Format.GetDetailData_DLMS(test);

                #region 生成表头
                // 通道 Attribute3
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                MeterCmd = length + OBIS + "0300";
                MyProtocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                test = MyProtocol.Read();
                if (test == "" || test == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(MyProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                test = Format.GetDetailData_DLMS(test);
                // One '&'-separated entry per captured channel; this array fixes the channel order
                // used by units, scales and the grid columns.
                string[] item_line = test.Split('&');
                CreatLoadCurveGrid(item_line);
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int count = item_line.Length;
                #endregion
                
                // 单位和量程
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Units and scalers come from a different object, and its elements are matched to
                // channels only by position.
                MeterCmd = "0007" + Format.OBISToString("1.0.94.7.8.255") + "0200";
                MyProtocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                test = MyProtocol.Read();
                if (test == "" || test == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(MyProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // Must follow CreatLoadCurveGrid, because it appends unit suffixes to headers that
                // method created.
                GetUnitAndScale(test);

                // 曲线内容
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Without a time range, attribute 02 is read as a whole; otherwise "0201" adds a
                // selector that carries the from and to times.
                if (rbAllData.Checked) MeterCmd = length + OBIS + "0200";
                else
                {
                    int iYear = dtTimeFrom.Value.Year;
                    int iMonth = dtTimeFrom.Value.Month;
                    int iDay = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, and the replace maps "00" to "07" while Monday
                    // to Saturday stay "01" to "06".
                    string week = (dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Twelve bytes as hex: year in four digits (2000 gives "07D0"), then month,
                    // day, weekday, hour and minute in two digits each (hour 23 gives "17"), then
                    // ten zero digits for seconds and the remaining fields.
                    string time1 = iYear.ToString("X4") + iMonth.ToString("X2") + iDay.ToString("X2") + week +
                        dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    
                    iYear = dtTimeTo.Value.Year;
                    iMonth = dtTimeTo.Value.Month;
                    iDay = dtTimeTo.Value.Day;
                    week = (dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string time2 = iYear.ToString("X4") + iMonth.ToString("X2") + iDay.ToString("X2") + week +
                        dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    string time = "010204020412000809060000010000FF0F02120000090C" + time1 + "090C" + time2 + "0100";
                    MeterCmd = length + OBIS + "0201" + time;
                }
                MyProtocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                // ReadLoadProfile sets Continue through ref and clears it after the last frame; j
                // counts frames, so only the first call passes ismore as false.
                bool Continue = true;
                bool ismore = false;
                int j = 1;
                stop = false;
                while (Continue) //首次发送任意命令之后,需要紧接着使用ReadMorePacket方法跟进读取其余数据.
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (j == 1) ismore = false;
                    else ismore = true;
                    test = MyProtocol.ReadLoadProfile(ref Continue, ismore);
                    if (test == "" || test == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(MyProtocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of "0100" ends the read as a success without adding any rows.
                    if (test == "0100")
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // The frame number tells DisplayLoadProfile whether a leading header must be
                    // stripped.
                    DisplayLoadProfile(test, j);
                    j++; 
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the meter is
                // reset and the port released.
                MyProtocol.ResetMeter();
                MyProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        /// <summary>
        /// 计算曲线内容
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="scaler">系数</param>
        /// <param name="unit">单位</param>
        /// <returns></returns>
        private string GetProfileData(string data, Int32 scaler, string unit)
        {
            // A non-zero scaler multiplies as a double: raw "123450" with scaler -1 gives 12345,
            // and a "kWh" unit then gives 12.345; text that is not numeric throws FormatException.
            string ret = data;
            if (scaler != 0)
            {
                ret = (Convert.ToDouble(ret) * Math.Pow(10, scaler)).ToString();
            }
            // Only the seven kilo unit texts are divided; "kw" is the lowercase form produced from
            // "w" in GetUnitAndScale.
            if (unit != "")
            {
                switch (unit.Trim())
                {
                    case "kw": case "kVA": case "kvar": case "kWh": case "kVAh": case "kvarh": case "kW":
                        ret = (Convert.ToDecimal(ret) / 1000.000m).ToString();
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 显示曲线内容
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="index">第几帧</param>
        private void DisplayLoadProfile(string data, int index)
        {
            string ret = "";
            // Only the first frame starts with a header: the byte at characters 2–3 is a count, 0
            // means no entries, and a value above 128 means that many minus 128 length bytes
            // follow, so "82" skips 4 + 2 × 2 = 8 characters.
            if (index == 1)
            {
                int m = Convert.ToInt16(data.Substring(2,2),16);
                if (m == 0) return;          
                else if (m > 128)
                {
                    int n = m - 128;
                    data = data.Substring(4 + n * 2);
                }
                else data = data.Substring(4);
            }

            // Decodes into rows separated by '&' and values within a row separated by ';', in
            // channel order.
            ret = formatData.GetDetailData_DLMS(data);
            string tmp = ret;
            string[] str1 = tmp.Split('&');
            int i, j;
            for (i = 0; i < str1.Length; i++)
            {
                // Read per row so numbering continues across frames instead of restarting with
                // each one.
                int count = gridLoadProfile.Rows.Count; // 显示当前表格的行数
                string s1 = str1[i];
                string[] s2 = s1.Split(';');
                string[] item_line = new string[s2.Length + 1];
                for (j = 0; j < s2.Length + 1; j++)
                {
                    if (j == 0) item_line[j] = (count + 1).ToString();
                    else
                    {
                        // Element j - 1 of units and scales belongs to channel j - 1, shown in
                        // column j.
                        if (units[j - 1] == "DateTime") 
                        {
                            item_line[j] = formatData.FormatDateTime(s2[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            item_line[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(s2[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            item_line[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(s2[j - 1]));
                        }
                        else
                        {
                            item_line[j] = GetProfileData(s2[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(item_line);
                // Moves the current cell to the newly added row so the grid follows the latest
                // entry.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[count].Cells[0];
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when called from Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gridLoadProfile = new System.Windows.Forms.DataGridView();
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(865, 565);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gridLoadProfile);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 46);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(865, 519);
            this.panel3.TabIndex = 1;
            // 
            // gridLoadProfile
            // 
            this.gridLoadProfile.AllowDrop = true;
            this.gridLoadProfile.AllowUserToAddRows = false;
            this.gridLoadProfile.AllowUserToOrderColumns = true;
            this.gridLoadProfile.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLoadProfile.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gridLoadProfile.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLoadProfile.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridLoadProfile.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridLoadProfile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLoadProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLoadProfile.Location = new System.Drawing.Point(0, 69);
            this.gridLoadProfile.MultiSelect = false;
            this.gridLoadProfile.Name = "gridLoadProfile";
            this.gridLoadProfile.ReadOnly = true;
            this.gridLoadProfile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.NullValue = "1212";
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.gridLoadProfile.RowHeadersVisible = false;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.gridLoadProfile.RowTemplate.Height = 23;
            this.gridLoadProfile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridLoadProfile.Size = new System.Drawing.Size(865, 450);
            this.gridLoadProfile.TabIndex = 107;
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
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(865, 69);
            this.panel5.TabIndex = 106;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(405, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new System.Drawing.Point(112, 40);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(226, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(15, 42);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(376, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new System.Drawing.Point(291, 39);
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
            this.rbAllData.Size = new System.Drawing.Size(96, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "read all data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new System.Drawing.Point(193, 43);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(128, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(81, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnRead);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(865, 46);
            this.panel2.TabIndex = 0;
            // 
            // btnRead
            // 
            this.btnRead.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnRead.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRead.Location = new System.Drawing.Point(9, 8);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(97, 30);
            this.btnRead.TabIndex = 25;
            this.btnRead.Text = "抄表";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(215, 8);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(112, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // ReadYearlyBillingProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ReadYearlyBillingProfile";
            this.Text = "Read Yearly Billing Profile";
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
