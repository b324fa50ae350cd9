/*
 * A Windows Forms window that reads a profile from a meter over a serial DLMS link and shows its
 * records in a grid. btnRead_Click drives the whole read: it loads port and meter settings from
 * sys.cfg, shakes hands, fills the capture period and entry counts, builds one grid column per
 * capture object with CreatLoadCurveGrid, fills per-column units and scalers with GetUnitAndScale,
 * then pulls the records block by block into DisplayLoadProfile. The units and scales arrays are
 * the state shared by those steps, so they must run in that order. Stop raises a flag that the
 * block loop polls, and Export saves the grid to Excel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using ELVERIX.FENBERIA;
using Database;
using IniFiles;
using Protocol;

namespace ELVERIX.FENBERIA
{
    public class ReadDailyBillingProfile : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owner window, kept as a plain Form and cast to Main_FENBERIA each time a log line is
        /// written.
        /// </summary>
        private Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.DataGridView gridLoadProfile;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox txtCapturePeriod;
        private System.Windows.Forms.Label lbCapturePeriod;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.TextBox txtUsedRecord;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Label lbUsedRecord;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.TextBox txtMaxRecord;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.Label lbMaxRecord;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used only by CreatLoadCurveGrid to look up column names in the ProfileItems table.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by Stop and polled once per block in the record loop; btnRead_Click clears it at the
        /// start of every read.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// True while btnRead_Click runs; the read pumps messages with Application.DoEvents, so a
        /// second Read click could re-enter the handler, and this flag makes that click return at
        /// once.
        /// </summary>
        private bool reading = false;
        /// <summary>
        /// Per-column unit or marker, index 0 belonging to grid column 1 because column 0 holds the
        /// row number. CreatLoadCurveGrid seeds "", "DateTime", "Status_3" or "Status_1",
        /// GetUnitAndScale overwrites entries with the meter's unit, and DisplayLoadProfile picks
        /// each cell's formatting from it.
        /// </summary>
        private string[] units = new string[60];
        /// <summary>
        /// Power-of-ten scaler per column, indexed like units, filled by GetUnitAndScale and
        /// applied in GetProfileData.
        /// </summary>
        private int[] scales = new int[60];
        /// <summary>
        /// Decoder for column, unit and record parsing; btnRead_Click uses its own FormatData
        /// instance for the attribute replies.
        /// </summary>
        FormatData formatData = new FormatData();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// main must be a Main_FENBERIA, since btnRead_Click casts it to write the log. canread sets
        /// whether Read is enabled.
        /// </summary>
        public ReadDailyBillingProfile(Main_FENBERIA m, bool canread)
        {
            InitializeComponent();
            this.main = m;
            this.btnRead.Enabled = canread;
        }

        #region 初始化加载界面
        /// <summary>
        /// Wired to the form's Load event; swaps the designer captions, including the Chinese
        /// button texts, for text from the language table.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {           
            this.GetLocalLanguage();
        }

        private void GetLocalLanguage()
        {
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnRead.Text = lang.GetLanguage("Read");
            this.Text = this.lang.GetLanguage("ReadDailyBillingProfile");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }
        #endregion

        /// <summary>
        /// Only raises the flag; the block loop in btnRead_Click sees it at the top of its next
        /// pass, so the block being read still completes and its rows are shown.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The finally restores the normal cursor even if SaveToExcel throws.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
     
        #region 组织load profile 表格
        /// <summary>
        /// Rebuilds the grid columns from the capture-object list, each entry being
        /// "classID;OBIS-hex;attribute". Entry i becomes column i+1 after the NO. column, headed by
        /// a name found through the ProfileItems table or, when no row matches, by the dotted OBIS
        /// text. It also seeds units[i] with the DateTime and status markers used later.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.gridLoadProfile.Columns.Clear();
            int count = arrary.Length;
            this.gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty capture list arrives as one empty string, since splitting "" yields a
            // single element, so only the NO. column is kept.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < count; i++)
            {
                string units = "";

                string[] spliteValue = arrary[i].Split(';');
                string classID = spliteValue[0];
                string obis = spliteValue[1];
                string sub = "";
                for (int j = 0; j < 6; j++)
                {
                    if (j == 0)
                        sub = sub + Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + "-";
                    else if (j == 1)
                        sub = sub + Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + ":";
                    else
                        sub = sub + Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + ".";
                }
                obis = sub.Substring(0, sub.Length - 1);
                string attribute = spliteValue[2];
                sub = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes in classID and attribute are doubled for the SQL literals; the OBIS text
                // is built only from digits and separators.
                sub = string.Format(sub, classID.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable tb = database.GetTable(sub);
                if (tb.Rows.Count != 0)
                {
                    string proFileDescribe = tb.Rows[0]["ItemName"].ToString();
                    // The header comes from the language table keyed by the row's Item value, not
                    // from ItemName.
                    units = lang.GetLanguage("proFileItem" + tb.Rows[0]["Item"].ToString());
                    // These markers survive GetUnitAndScale only when the meter reports no unit
                    // for the column, since any non-empty unit overwrites the entry.
                    this.units[i] = "";
                    if (obis == "0-0:1.0.0.255" || attribute == "5") this.units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255") this.units[i] = "Status_3";
                    if (obis == "0-0:96.10.2.255" || obis == "0-0:96.5.1.255") this.units[i] = "Status_1";
                }
                else
                {
                    // Unknown items are headed by their OBIS text and get no marker, so their
                    // values go through GetProfileData.
                    units = obis;
                    this.units[i] = "";
                }
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), units);
                // Status columns hold multi-line explanations, so their cells wrap.
                if (this.units[i].Contains("Status"))
                    gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Parses the unit-and-scaler reply: the first four characters are skipped, the rest splits
        /// into one element per column, and each element yields a scaler (valueArr[0]) and a unit
        /// code (valueArr[1]). Element i is paired by position alone with units[i], scales[i] and
        /// column i+1, so CreatLoadCurveGrid must have built the columns first.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] dataArr = data.Split(';');
            for (int i = 0; i < dataArr.Length; i++)           
            {
                data = formatData.GetDetailData_DLMS(dataArr[i]);
                string[] valueArr = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(valueArr[1]));
                if (data != "") this.units[i] = data;
                // Power and energy units get a k prefix; GetProfileData matches the prefixed name
                // and divides by 1000, so a column reported in Wh is shown in kWh.
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        this.units[i] = "k" + this.units[i];
                        break;
                }
                this.scales[i] = Convert.ToInt16(valueArr[0]);
                // Only plain measurement columns get the unit in brackets after the header;
                // DateTime and status columns keep their bare name.
                if (this.units[i] != "" && this.units[i] != "DateTime" && this.units[i] != "Status_3" && this.units[i] != "Status_1") this.gridLoadProfile.Columns[i+1].HeaderText += "[" + this.units[i] + "]";
            }
        }
        #endregion

        #region 抄表
        /// <summary>
        /// Runs the whole read on the UI thread, staying responsive only through the
        /// Application.DoEvents calls before each request. Each failed step logs the protocol error
        /// and returns, and the finally then clears reading, resets the meter and closes the port
        /// on every exit path, the handshake failure included.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            if (this.reading)
                return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Port, baud rate, timing and meter address settings are read from sys.cfg in the
            // application folder.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime =Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums","1"));
            this.stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");           
            protocol.SetCom(port, baud);
            // Primary and meter addresses are left-padded to two characters, so "5" is sent as
            // "05".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string meterData = "";

            FormatData fmdata = new FormatData();
            this.gridLoadProfile.Columns.Clear();
            // Set just before the try so the finally is certain to clear it.
            this.reading = true;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref meterData))
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                    "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(meterData));
                    return;
                }
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string meterCMD = string.Empty;
                string sub = string.Empty;
                // Each request below is this prefix, the hex OBIS of the object and a four-digit
                // suffix; the capture period, entries-in-use, profile-entries, capture-object and
                // record reads of the profile object differ only in that suffix.
                string obis = "0007";
                string attrib = string.Empty;

                #region 读取捕获周期
                attrib = fmdata.OBISToString("1.0.98.2.0.255");               
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                sub = obis + attrib + "0400";
                protocol.MeterCmd = sub;
                Application.DoEvents();
                meterCMD = protocol.Read();
                if (meterCMD == "" || meterCMD == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                    "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The reply is divided by 60 with integer division and shown in minutes: 900
                // becomes "15 min", and 90 becomes "1 min".
                this.txtCapturePeriod.Text = (Convert.ToUInt32(fmdata.GetDetailData_DLMS(meterCMD)) / 60).ToString() + " min";
                #endregion

                #region 读取已使用 profile记录数
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                sub = obis + attrib + "0700";
                protocol.MeterCmd = sub;
                Application.DoEvents();
                meterCMD = protocol.Read();
                if (meterCMD == "" || meterCMD == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                    "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtUsedRecord.Text = fmdata.GetDetailData_DLMS(meterCMD);
                #endregion

                #region 读取最大 profile记录数
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                sub = obis + attrib + "0800";
                protocol.MeterCmd = sub;
                Application.DoEvents();
                meterCMD = protocol.Read();
                if (meterCMD == "" || meterCMD == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                    "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtMaxRecord.Text = fmdata.GetDetailData_DLMS(meterCMD);
                #endregion

                #region 读取捕获对象
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                sub = obis + attrib + "0300";
                protocol.MeterCmd = sub;
                Application.DoEvents();
                meterCMD = protocol.Read();
                if (meterCMD == "" || meterCMD == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                    "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                meterCMD = fmdata.GetDetailData_DLMS(meterCMD);
                // Capture objects come back separated by '&'; their count sets the number of data
                // columns.
                string[] reportArr = meterCMD.Split('&');
                CreatLoadCurveGrid(reportArr);
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int colNum = reportArr.Length;
                #endregion

                #region 读取单位和比例因子
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Units and scalers are read from a separate object, not from the profile itself.
                sub = obis + fmdata.OBISToString("1.0.94.7.2.255") + "0200";
                protocol.MeterCmd = sub;
                Application.DoEvents();
                meterCMD = protocol.Read();
                if (meterCMD == "" || meterCMD == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                    "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(meterCMD);
                #endregion
                
                #region 读取profile记录
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // All data sends a plain read; otherwise the request carries a range built from
                // the two date pickers.
                if (this.rbAllData.Checked)
                    sub = obis + attrib + "0200";
                else
                {
                    int year = this.dtTimeFrom.Value.Year;
                    int month = this.dtTimeFrom.Value.Month;
                    int day = this.dtTimeFrom.Value.Day;
                    // Day of week is sent as two digits with Sunday moved from 0 to 7: Monday
                    // gives "01", while Sunday gives "00" and then "07".
                    string week = ((Enum)this.dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year takes four hex digits and month, day, hour and minute two each, so
                    // 13:05 is encoded as "0D05"; ten zeros fill the rest of the field.
                    string startTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") +
                        week + this.dtTimeFrom.Value.Hour.ToString("X2") + this.dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = this.dtTimeTo.Value.Year;
                    month = this.dtTimeTo.Value.Month;
                    day = this.dtTimeTo.Value.Day;
                    week = ((Enum)this.dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") +
                        week + this.dtTimeTo.Value.Hour.ToString("X2") + this.dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Both timestamps are placed into this fixed hex template, each after its 090C
                    // marker; the other bytes are sent as they stand.
                    string data = "010204020412000809060000010000FF0F02120000090C" + startTime + "090C" + endTime + "0100";
                    sub = obis + attrib + "0201" + data;
                }
                protocol.MeterCmd = sub;
                Application.DoEvents();
                // ReadLoadProfile updates hasnextblock through ref, so the loop runs until the
                // meter reports no further block, a read fails or Stop is pressed.
                bool hasnextblock = true;
                bool blockRead = false;
                int iTimes = 1;
                this.stop = false;
                while (hasnextblock)
                {
                    Application.DoEvents();
                    if (this.stop)
                    {
                        break;
                    }
                    // Only the first call is a normal read; every later call asks for the next
                    // block.
                    if (iTimes == 1)
                        blockRead = false;
                    else
                        blockRead = true;
                    meterCMD = protocol.ReadLoadProfile(ref hasnextblock, blockRead);
                    if (meterCMD == "" || meterCMD == null)
                    {
                        ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") +
                        "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    // A reply of exactly "0100" is treated as an empty profile and logged as
                    // success with no rows added.
                    if (meterCMD == "0100")
                    {
                        ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // iTimes tells DisplayLoadProfile whether this is the first block, whose
                    // length header it must strip.
                    this.DisplayLoadProfile(meterCMD, iTimes);
                    iTimes++;
                }
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
            }
            #region 结束
            finally
            {
                this.reading = false;
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
            }
            #endregion
        }

        /// <summary>
        /// Applies the scaler as a power of ten and then divides k-prefixed power and energy units
        /// by 1000: "1234" with scaler -1 gives 123.4, and in a kWh column that becomes 0.1234.
        /// With scaler 0 and any other unit the text is returned untouched.
        /// </summary>
        string GetProfileData(string data, int scaler, string unit)
        {
            string re = data;
            if (scaler != 0)
            {
                re = (Convert.ToDouble(re) * Math.Pow(10, scaler)).ToString();
            }
            if (unit != "")
            {
                switch (unit.Trim())
                {
                    case "kw":
                    case "kVA":
                    case "kvar":
                    case "kWh":
                    case "kVAh":
                    case "kvarh":
                    case "kW":
                        re = (Convert.ToDecimal(re) / 1000.000m).ToString();     
                        break;
                }
            }
            return re;
        }

        /// <summary>
        /// Decodes one block and appends one row per record. For the first block (index 1) it reads
        /// the length byte at characters 2-3: zero means no records; above 128 the low seven bits
        /// count extra length bytes to skip, so 0x82 skips four more characters after the first
        /// four; otherwise only those four header characters are dropped. Later blocks are decoded
        /// as they arrive.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {           
            string re = "";
            if (index == 1)
            {
                int num = Convert.ToInt16(data.Substring(2, 2), 16);
                if(num==0) 
                    return;
                else if (num > 128)
                {
                    num = num - 128;
                    data = data.Substring(4 + num * 2);
                }
                else
                    data = data.Substring(4);             
            }
            re = formatData.GetDetailData_DLMS(data);
            // Records are separated by '&' and fields by ';'; field m-1 goes to column m,
            // formatted according to units[m-1].
            string[] blockArr = re.Split('&');
            for (int k = 0; k < blockArr.Length; k++)
            {                
                int past = this.gridLoadProfile.Rows.Count;
                string record = blockArr[k];
                string[] s = record.Split(';');
                string[] data2 = new string[s.Length + 1];
                for (int m = 0; m < s.Length + 1; m++)
                {
                    // Column 0 gets past+1, so numbering continues across blocks.
                    if (m == 0)
                        data2[m] = (past + 1).ToString();
                    else
                    {
                        if (this.units[m - 1] == "DateTime")
                        {
                            data2[m] = formatData.FormatDateTime(s[m - 1], true,false);
                        }
                        else if (this.units[m - 1].Contains("Status_3"))
                        {
                            data2[m] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(s[m - 1]));
                        }
                        else if (this.units[m - 1].Contains("Status_1"))
                        {
                            data2[m] = formatData.GetLoadProfileStatusExplain_Billing(Convert.ToByte(s[m - 1]));
                        }
                        else
                        {
                            data2[m] = GetProfileData(s[m - 1], this.scales[m - 1], this.units[m - 1]);
                        }
                    }
                }
                this.gridLoadProfile.Rows.Add(data2);
                // Making the new row's first cell current scrolls the grid to it, so the latest
                // record stays visible while reading.
                this.gridLoadProfile.CurrentCell = this.gridLoadProfile.Rows[past].Cells[0];
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a button bar and a settings strip docked at the top, with the grid
        /// filling the rest. It wires the Click and Load handlers; the Chinese button captions set
        /// here are replaced by GetLocalLanguage when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gridLoadProfile = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.txtCapturePeriod = new System.Windows.Forms.TextBox();
            this.lbCapturePeriod = new System.Windows.Forms.Label();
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
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLoadProfile.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridLoadProfile.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLoadProfile.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridLoadProfile.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridLoadProfile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLoadProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLoadProfile.Location = new System.Drawing.Point(0, 69);
            this.gridLoadProfile.MultiSelect = false;
            this.gridLoadProfile.Name = "gridLoadProfile";
            this.gridLoadProfile.ReadOnly = true;
            this.gridLoadProfile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridLoadProfile.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridLoadProfile.RowTemplate.Height = 23;
            this.gridLoadProfile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridLoadProfile.Size = new System.Drawing.Size(865, 450);
            this.gridLoadProfile.TabIndex = 107;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.txtCapturePeriod);
            this.panel5.Controls.Add(this.lbCapturePeriod);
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
            // txtCapturePeriod
            // 
            this.txtCapturePeriod.Location = new System.Drawing.Point(112, 39);
            this.txtCapturePeriod.Name = "txtCapturePeriod";
            this.txtCapturePeriod.ReadOnly = true;
            this.txtCapturePeriod.Size = new System.Drawing.Size(71, 22);
            this.txtCapturePeriod.TabIndex = 155;
            // 
            // lbCapturePeriod
            // 
            this.lbCapturePeriod.AutoSize = true;
            this.lbCapturePeriod.Location = new System.Drawing.Point(15, 43);
            this.lbCapturePeriod.Name = "lbCapturePeriod";
            this.lbCapturePeriod.Size = new System.Drawing.Size(88, 14);
            this.lbCapturePeriod.TabIndex = 154;
            this.lbCapturePeriod.Text = "Capture period";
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
            this.txtUsedRecord.Location = new System.Drawing.Point(293, 39);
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
            this.lbUsedRecord.Location = new System.Drawing.Point(196, 41);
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
            this.txtMaxRecord.Location = new System.Drawing.Point(472, 38);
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
            this.lbMaxRecord.Location = new System.Drawing.Point(374, 42);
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
            // ReadDailyBillingProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ReadDailyBillingProfile";
            this.Text = "Read Daily Billing Profile";
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
