/*
 * A Windows Forms window that reads a profile buffer from a meter over a serial link using the
 * DLMS protocol, shows it in a grid, and can export the grid to Excel. Clicking Read loads port
 * and meter settings from sys.cfg and performs a handshake. It then reads the capture period, the
 * entry counts and the channel list, builds one grid column per channel, and reads units and
 * scalers to label those columns. Finally it pulls data blocks until the meter ends the transfer
 * or Stop is pressed. The shared units and scales arrays carry per-channel formatting from column
 * building to row display, so channels must be read before units, and units before data.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;

namespace ELVERIX.ALVOVIA
{
    public class ReadPowerQualityProfile : Form
    {
        /******************
         * Define variable
         * ***************/
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used only by CreatLoadCurveGrid to look up a channel's display name in the ProfileItems
        /// table.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and checked at the top of each data-block iteration in
        /// btnRead_Click; the Application.DoEvents call in that loop is what lets the click be
        /// handled during a read.
        /// </summary>
        private bool stop = false;
        //Load Profile Variable
        string[] units = new string[60];
        /// <summary>
        /// Per-channel slots indexed by channel position, which is grid column minus one. units
        /// holds a unit name or one of the markers DateTime, Status_3 or Status_1, and scales holds
        /// the power-of-ten scaler; a channel list longer than 60 entries would run past these
        /// arrays.
        /// </summary>
        int[] scales = new int[60];
        /// <summary>
        /// This instance serves GetUnitAndScale and DisplayLoadProfile; btnRead_Click declares its
        /// own local FormatData.
        /// </summary>
        FormatData formatData = new FormatData();
        private Panel panel1;
        private Panel panel3;
        private Panel panel2;
        private Button btnStop;
        private Button btnExport;
        private Button btnRead;
        private DataGridView gridLoadProfile;
        private Panel panel5;
        private TextBox txtCapturePeriod;
        private Label lbCapturePeriod;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        private System.ComponentModel.IContainer components = null;
        /****************
         * Function
         * *************/
        public ReadPowerQualityProfile(Main_ALVOVIA m,bool canread)
        {
            InitializeComponent();	//初始化组建
            // main is kept as a Form and cast back to Main_ALVOVIA whenever the read writes to its
            // log.
            main = m;
            // canread only sets the initial state; btnRead_Click re-enables the button in its
            // finally block.
            this.btnRead.Enabled = canread;
        }
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Wired to Load in InitializeComponent, so the designer captions are replaced with
            // localized text once the form loads.
            GetLocalLanguage();
        }
        private void GetLocalLanguage()
        {
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadPowerQualityProfile");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag. The read loop checks it between blocks, and the earlier setup
            // reads never check it at all.
            stop = true;
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is restored in finally even if SaveToExcel throws.
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Column 0 is the running row number and column i+1 shows channel i, so every later
            // index into Columns from a channel position is offset by one.
            gridLoadProfile.Columns.Clear();
            int count = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty first entry, as splitting an empty channel string gives, leaves only the
            // number column.
            if (arrary[0] == "") return;

            for (int i = 0; i < count; i++)
            {
                string name = "";
                string item = arrary[i];
                // Each entry is expected as classId;obisHex;attribute, with at least 12 hex
                // characters of OBIS; fewer parts or characters make the indexing or Substring
                // below throw.
                string[] item1 = item.Split(';'); //index 1= obis
                string classid = item1[0];
                string obis = item1[1];
                string strobis = "";
                for (int j = 0; j < 6; j++)
                {
                    if (j == 0) strobis += Convert.ToByte((obis.Substring(j * 2, 2)), 16) + "-";
                    if (j == 1) strobis += Convert.ToByte((obis.Substring(j * 2, 2)), 16) + ":";
                    if (j > 1) strobis += Convert.ToByte((obis.Substring(j * 2, 2)), 16) + ".";
                }
                obis = strobis.Substring(0, strobis.Length - 1);
                String attribute = item1[2];
                string strSql = "Select * From ProfileItems "
           + "Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes in classid and attribute are doubled; obis was rebuilt above from numbers
                // and separators only.
                strSql = string.Format(strSql, classid.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable tBill = database.GetTable(strSql);
                // Reset first so a channel with no ProfileItems row gets an empty unit rather than
                // a value left from an earlier read.
                units[i] = "";
                if (tBill.Rows.Count != 0)
                {
                    string enName = tBill.Rows[0]["ItemName"].ToString();
                    name = this.lang.GetLanguage("proFileItem" + tBill.Rows[0]["Item"].ToString());
                    // These markers steer DisplayLoadProfile to date or status formatting and stop
                    // GetUnitAndScale from adding a unit suffix; any attribute of 5 is marked
                    // DateTime whatever its OBIS.
                    if (obis == "0-0:1.0.0.255" || attribute == "5") units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255") units[i] = "Status_3";
                    if (obis == "0-0:96.10.2.255")units[i] = "Status_1";
                }
                else
                    name = obis;
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), name);
                // Status text can be long, so those columns wrap; the i+1 skips the number column.
                if (units[i].Contains("Status")) gridLoadProfile.Columns[i+1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }

        }
        /// <summary>
        /// The unit/scale reply lines up with the channels by position. After dropping the first
        /// four characters, the payload splits on ';' into one entry per channel, and each entry
        /// decodes to scale;unitCode.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            //get scale and unit
            data = this.formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] scale_units = data.Split(';');
            for (int i = 0; i < scale_units.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(scale_units[i]);
                string[] scal_unt = data.Split(';');
                // A non-empty unit name overwrites whatever CreatLoadCurveGrid stored for that
                // channel, including a DateTime or Status marker; an empty one keeps it.
                data = formatData.GetDlmsUnit(Convert.ToByte(scal_unt[1]));
                if (data != "") units[i] = data;
                // Power and energy units get a k prefix, so Wh becomes kWh; GetProfileData matches
                // these prefixed names and divides by 1000 so values agree with the header.
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        units[i] = "k" + units[i];
                        break;
                }
                scales[i] = Convert.ToInt16(scal_unt[0]);
                // Only real units are appended, turning a header such as Energy into Energy[kWh];
                // markers and empty units leave the header unchanged.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn column = gridLoadProfile.Columns[i + 1];
                    column.HeaderText += "[" + units[i] + "]";
                }
            }
        }
        private void btnRead_Click(object sender, EventArgs e)
        {
            //串口配置参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Each ReadStrValue supplies the default used when the key is absent, such as COM1 at
            // 1200 baud. A non-numeric value for a numeric key makes Convert throw here, before
            // the try block and its cleanup.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int s = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int w = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint n = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared so a Stop pressed during an earlier read does not end this one.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);		//通信协议
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string Priority = ini.ReadStrValue("Config", "PriAddr", "17");
            string LogicalDevice = ini.ReadStrValue("Config", "MeterAddr", "");
            string MeterPassword = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudRate);
            // Priority and logical device are left-padded to two characters, so 5 becomes 05.
            protocol.SetPara(Priority.PadLeft(2, '0'), LogicalDevice.PadLeft(2, '0'), MeterNo);
            protocol.Password = MeterPassword;
            protocol.HLSkey = null; //HLS加密密钥（仅限国网规范 用到）
            protocol.SleeppingTime = s;
            protocol.WaittingTime = w;
            string errorMsg = "";	//错误信息
            FormatData formatData = new FormatData();
            gridLoadProfile.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnRead.Enabled = false;
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the method returns, but the finally block still resets the
                // meter and closes the port.
                if (!protocol.ShakingHand(ref errorMsg))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorMsg));
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                string data = string.Empty;
                string cmd = string.Empty;
                string classId = string.Empty;
                string obis = string.Empty;
                // Every read below except the unit/scale one is classId, then this OBIS, then a
                // four-character suffix whose log label names the item, for example 0400 for the
                // capture period.
                classId = "0007";
                obis = formatData.OBISToString("1.0.94.7.7.255");

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                cmd = classId + obis + "0400";
                protocol.MeterCmd = cmd;
                // Lets the log line just written paint before the blocking read.
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                data = formatData.GetDetailData_DLMS(data);
                // Integer division by 60, so 900 shows as 15 min and 90 as 1 min.
                txtCapturePeriod.Text = (Convert.ToUInt32(data) / 60).ToString() + " min";

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmd = classId + obis + "0700";
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(data);


                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd = classId + obis + "0800";
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(data);

                //read channel
                string[] cols;
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmd = classId + obis + "0300";
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    // The columns must exist before GetUnitAndScale runs, because it appends units
                    // to their headers through Columns[i + 1].
                    data = formatData.GetDetailData_DLMS(data);
                    cols = data.Split('&');
                    CreatLoadCurveGrid(cols);
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success")+ "\r");
                }
                int coulumn_count = cols.Length;
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Units and scalers come from a different OBIS, and their entries must follow the
                // channel order read above.
                cmd = "0007" + formatData.OBISToString("1.0.94.7.5.255") + "0200";
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                this.GetUnitAndScale(data);
                //catpture data
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // All data sends suffix 0200 with nothing appended; a time range sends 0201
                // followed by a selector built from the two pickers.
                if (this.rbAllData.Checked)
                    cmd = classId + obis + "0200";
                else
                {
                    int year, month, day;
                    string week;

                    year = this.dtTimeFrom.Value.Year;
                    month = this.dtTimeFrom.Value.Month;
                    day = this.dtTimeFrom.Value.Day;
                    // Day of week as two digits with Sunday (0) mapped to 07, so Monday gives 01
                    // and Sunday 07.
                    week = ((int)(this.dtTimeFrom.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    string data1, data2, data3;
                    // Each bound is 24 hex characters: a four-digit year, two digits each for
                    // month, day, weekday, hour and minute, then ten zeros. For example, month 12
                    // gives 0C, hour 10 gives 0A and minute 30 gives 1E.
                    data1 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + this.dtTimeFrom.Value.Hour.ToString("X2") + this.dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = this.dtTimeTo.Value.Year;
                    month = this.dtTimeTo.Value.Month;
                    day = this.dtTimeTo.Value.Day;
                    week = ((int)(this.dtTimeTo.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    data2 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + this.dtTimeTo.Value.Hour.ToString("X2") + this.dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Both bounds are wrapped in a fixed prefix and suffix to form the selector.
                    data3 = "010204020412000809060000010000FF0F02120000090C" + data1 + "090C" + data2 + "0100";
                    cmd = classId + obis + "0201" + data3;
                }
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                // ReadLoadProfile receives loop by reference and can clear it to end the transfer;
                // needcheck is false only for the first block.
                bool loop = true;
                bool needcheck = false;
                int index = 1;
                stop = false;
                while (loop)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (index == 1) needcheck = false;
                    else needcheck = true;
                    data = protocol.ReadLoadProfile(ref loop, needcheck);
                    if (data == "" || data == null)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else if (data == "0100")
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // index tells DisplayLoadProfile whether this is the first block, which is the
                    // only one whose length header it strips.
                    DisplayLoadProfile(data, index);
                    index++;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the meter is
                // reset and the port closed before Read is enabled again.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnRead.Enabled = true;
            }
        }
        private string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;
            // A non-zero scaler multiplies by ten to that power; zero leaves the text as received.
            if (scaler != 0)
            {
                result = (Convert.ToDouble(result) * Math.Pow(10, scaler)).ToString();
            }
            if (unit != "")
            {
                // Prefixed units are divided by 1000 in decimal: 12345 with scaler 1 becomes
                // 123450, and with unit kWh the result is 123.45.
                switch (unit.Trim())
                {
                    case "kw":
                    case "kVA":
                    case "kvar":
                    case "kWh":
                    case "kVAh":
                    case "kvarh":
                    case "kW":
                        result = (Convert.ToDecimal(result) / Convert.ToDecimal(1000)).ToString();
                        break;

                }
            }
            return result;
        }
        private void DisplayLoadProfile(string data, int index)
        {
            string result = "";
            // The length is read from characters 2 and 3 of the first block only; a length of 0
            // adds no rows.
            if (index == 1)
            {
                int byteCount = Convert.ToInt16(data.Substring(2, 2), 16);
                if (byteCount == 0) return;
                // Above 128, the code also skips (value − 128) further bytes. For 0x82 that is 2
                // more bytes, so data starts at character 8; for 0x05, data starts at character 4.
                if (byteCount > 128)
                {
                    int add = byteCount - 128;
                    data = data.Substring(4 + add * 2);
                }
                else
                    data = data.Substring(4);
            }
            result = formatData.GetDetailData_DLMS(data);
            // Rows are separated by '&' and cells by ';'; cell k belongs to channel k and so to
            // units[k] and scales[k].
            string[] rows = result.Split('&');
            for (int i = 0; i < rows.Length; i++)
            {
                int rowCount = gridLoadProfile.Rows.Count;

                string rowstr = rows[i];
                string[] cells = rowstr.Split(';');
                string[] addrow = new string[cells.Length + 1];
                for (int j = 0; j < cells.Length + 1; j++)
                {
                    // The running number continues from rows already in the grid, so later blocks
                    // keep counting on.
                    if (j == 0) addrow[j] = (rowCount + 1).ToString();
                    else
                    {
                        // Markers from CreatLoadCurveGrid pick the formatter; Status_3 cells are
                        // parsed as UInt32 and Status_1 cells as a byte, so a larger value makes
                        // Convert throw.
                        if (units[j - 1] == "DateTime")
                        {
                            addrow[j] = formatData.FormatDateTime(cells[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            addrow[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(cells[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            addrow[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(cells[j - 1]));
                        }
                        else
                        {
                            addrow[j] = GetProfileData(cells[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(addrow);
                // Making the new row current scrolls the grid to it as rows arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[rowCount].Cells[0];
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components; child controls are disposed by the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top strip of buttons, an option strip with the all-data or
        /// time-range choice, the read-only counters and the date pickers, and the grid filling the
        /// rest. It also wires Load and the three Click handlers, and starts with all data
        /// selected.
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
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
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
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridLoadProfile.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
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
            // ReadPowerQualityProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ReadPowerQualityProfile";
            this.Text = "Read Power Quality Profile";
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
