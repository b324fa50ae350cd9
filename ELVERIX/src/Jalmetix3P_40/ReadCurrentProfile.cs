/*
 * A Windows Forms window that reads a meter's load profile over a serial DLMS link, shows it in a
 * grid and can export the grid to Excel. Clicking Read runs one whole session: it loads port and
 * meter settings, performs the handshake, reads the used and total entry counts, then reads the
 * capture list that CreatLoadCurveGrid turns into columns. Next it reads the scalers and units
 * that GetUnitAndScale applies, and finally fetches data pages that DisplayLoadProfile formats row
 * by row. The units and scales arrays carry per-column state between these steps, so the column
 * build must come before the unit and scale step and before any data. The Stop button only sets a
 * flag that the page loop polls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;

namespace ELVERIX.Jalmetix3P_40
{
    public class ReadCurrentProfile : Form
    {
        DataTable tabMeterCmdGroup = new DataTable(); 
        /// <summary>
        /// Kept as a plain Form and cast back to Main_Jalmetix3P_40 whenever a progress line is
        /// written to its log.
        /// </summary>
        Form main;
        DatabaseTool database=new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        string MeterKind = "";
        int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and polled between load-profile pages; btnRead_Click clears it at
        /// the start of each read.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Per-column formatting state, indexed by capture position (grid column minus one):
        /// CreatLoadCurveGrid marks DateTime and Status columns, GetUnitAndScale fills units and
        /// scalers, and DisplayLoadProfile reads both; a capture list longer than 60 entries does
        /// not fit.
        /// </summary>
        string[] units = new string[60];
        int[] scales = new int[60];
        FormatData formatData = new FormatData();

        private System.ComponentModel.IContainer components = null;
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

        /// <summary>
        /// canread only sets the Read button's starting state.
        /// </summary>
        public ReadCurrentProfile(Main_Jalmetix3P_40 m,bool canread)
        {
            InitializeComponent();
            main = m;
            btnRead.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Runs on Load and replaces the designer captions with text from the language resources.
        /// </summary>
        void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadCurrentProfile"); ;
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor even when the export throws.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally { this.Cursor = Cursors.Default; }
        }

        /// <summary>
        /// Each entry is "classid;obisHex;attribute". The hex OBIS is re-spelled in dotted form,
        /// and the ProfileItems table is looked up by class, OBIS and attribute to get a localized
        /// column title, falling back to the dotted OBIS. Column 0 is always the running "NO."
        /// index, so capture entry i lands in grid column i+1.
        /// </summary>
        void CreatLoadCurveGrid(string[] arrary){
            gridLoadProfile.Columns.Clear();
            int num = arrary.Length;  //num=表计总数据项
            gridLoadProfile.Columns.Add("Index","NO.");
            // An empty first entry means an empty capture list, so only the index column is kept.
            if (arrary[0] == "") return;
            for (int i = 0; i < num; i++)
            {
                string title = "";
                string part = arrary[i];

                string[] datas=part.Split(';');
                string classid=datas[0];
                string obis=datas[1];
                //重新拼OBIS
                string tmp = "";
                // Six hex byte pairs become decimals with separators "-", ":", ".", ".", ".", "."
                // — e.g. "0102030405FF" becomes "1-2:3.4.5.255." and the trailing dot is trimmed
                // on the next line.
                for (int j = 0; j < 6; j++)
                {
                    switch (j) { 
                        case 0:
                            tmp += (Convert.ToByte(obis.Substring(2 * j, 2), 16)).ToString() + "-";
                            break;
                        case 1:
                            tmp += (Convert.ToByte(obis.Substring(2 * j, 2), 16)).ToString() + ":";
                            break;
                        default:
                            tmp += (Convert.ToByte(obis.Substring(2 * j, 2), 16)).ToString() + ".";
                            break;
                    }
                }
                obis = tmp.Substring(0, tmp.Length - 1);
                string attribute=datas[2];

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so each value stays inside its SQL string literal.
                sql = string.Format(sql, classid.Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable tab = database.GetTable(sql);
                units[i] = "";
                if (tab.Rows.Count != 0)
                {
                    string explain = lang.GetLanguage(@"proFileItem" + tab.Rows[0]["Item"].ToString());
                    title = lang.GetLanguage(@"proFileItem" + tab.Rows[0]["Item"].ToString());
                    // These marks make DisplayLoadProfile format the column as a date-time or
                    // decode it as status text instead of scaling it numerically.
                    if (obis == "0-0:1.0.0.255"||attribute=="5") units[i] = "DateTime";
                    if (obis == @"0-0:96.10.3.255") units[i] = "Status_3";
                    if (obis == @"0-0:96.10.2.255") units[i] = "Status_1";
                }
                else title = obis;

                gridLoadProfile.Columns.Add("Columns" + (i+1).ToString(), title);
                // Status text can be long, so those columns wrap instead of widening the grid.
                if (units[i].Contains("Status")) gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Skips the first four characters of the raw reply and splits the rest into one
        /// "scaler;unitCode" entry per capture column, in the same order as the columns. It stores
        /// the scaler and unit for each column and appends "[unit]" to the header.
        /// </summary>
        void GetUnitAndScale(string data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] arrary = data.Split(';');
            for (int i = 0; i < arrary.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(arrary[i]);
                string[] rt=data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(rt[1]));
                // An empty unit name leaves the DateTime or Status mark from CreatLoadCurveGrid in
                // place.
                if (data != "") units[i] = data;
                switch (data) { 
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // Power and energy units are shown in kilo form; GetProfileData divides
                        // the matching values by 1000 to suit.
                        units[i] = "k" + units[i];
                        break;
                }
                scales[i] = Convert.ToInt16(rt[0]);
                // Headers of date-time, status and unit-less columns are left unchanged.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn dc = gridLoadProfile.Columns[i + 1];
                    dc.HeaderText = dc.HeaderText + "[" + units[i] + "]";
                }
            }
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // All settings come from sys.cfg beside the executable; the third argument to each
            // read is the default when a key is absent.
            inif.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopTimes = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string No = inif.ReadStrValue("Config", "MeterNo", "");
            string priaddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inif.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudRate);
            p.SetPara(priaddr.PadLeft(2,'0'), meteraddr.PadLeft(2,'0'), No);
            p.Password = pwd;
            p.HLSkey = null;
            p.SleeppingTime = SleepTime;
            p.WaittingTime = WaittingTime;

            string strreturn = "";
            FormatData fd = new FormatData();
            gridLoadProfile.Columns.Clear();
            // Every early return below still passes through the finally block, which resets the
            // meter, closes the port and re-enables Read.
            try
            {
                btnRead.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref strreturn))
                {
                    ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strreturn));
                    return;
                }
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sTemp = string.Empty;
                string cmd = string.Empty;
                string cid = string.Empty;
                string obis = string.Empty;

                cid = "0007";
                //读取已用项数
                obis = fd.OBISToString("1.0.94.7.0.255");
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmd = cid + obis + "0700";
                p.MeterCmd = cmd;
                // Lets the window paint the log line before the blocking read.
                Application.DoEvents();
                sTemp = p.Read();
                if (sTemp == "" || sTemp == null)
                {
                    ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = fd.GetDetailData_DLMS(sTemp);
                //读取总项数
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd = cid + obis + "0800";
                p.MeterCmd = cmd;
                Application.DoEvents();
                sTemp = p.Read();
                if (sTemp == "" || sTemp == null)
                {
                    ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = fd.GetDetailData_DLMS(sTemp);
                //读取捕获序列
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmd = cid + obis + "0300";
                p.MeterCmd = cmd;
                Application.DoEvents();
                sTemp = p.Read();
                if (sTemp == "" || sTemp == null)
                {
                    ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                sTemp=fd.GetDetailData_DLMS(sTemp);
                string columns = sTemp;
                string[] arrary = columns.Split('&');
                // Columns are built here, before the scaler step, because GetUnitAndScale edits
                // the headers of these columns by index.
                CreatLoadCurveGrid(arrary);
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int num = arrary.Length;
                //读取标度
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // The scaler and unit read uses its own OBIS; the shared obis variable is not
                // changed, so the data read below still targets the profile.
                cmd = "0007" + fd.OBISToString("1.0.94.7.3.255") + "0200";
                p.MeterCmd = cmd;
                Application.DoEvents();
                sTemp = p.Read();
                if (sTemp == "" || sTemp == null)
                {
                    ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(sTemp);

                //读取负荷数据
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // All data uses a plain "0200" read; a time range appends "0201" and a selection
                // block built from the two pickers.
                if (rbAllData.Checked)
                    cmd = cid + obis + "0200";
                else
                {
                    int tempYear=dtTimeFrom.Value.Year;
                    int tempMonth=dtTimeFrom.Value.Month;
                    int tempDay=dtTimeFrom.Value.Day;
                    // DayOfWeek gives "0".."6"; after padding, Sunday's "00" becomes "07", so days
                    // run 01 to 07.
                    string tempWeek = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string tempHour=dtTimeFrom.Value.Hour.ToString("X2");
                    string tempMinute=dtTimeFrom.Value.Minute.ToString("X2");
                    // Each bound is year as four hex digits, then month, day, weekday, hour and
                    // minute as two each, plus fixed zero padding; e.g. hour 13 and minute 45 give
                    // "0D2D".
                    string startDateTime=tempYear.ToString("X4")+tempMonth.ToString("X2")+tempDay.ToString("X2")+
                                         tempWeek+tempHour+tempMinute+"0000000000";

                     tempYear=dtTimeTo.Value.Year;
                     tempMonth=dtTimeTo.Value.Month;
                     tempDay=dtTimeTo.Value.Day;
                     tempWeek = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                     tempHour=dtTimeTo.Value.Hour.ToString("X2");
                     tempMinute=dtTimeTo.Value.Minute.ToString("X2");
                    string endDateTime=tempYear.ToString("X4")+tempMonth.ToString("X2")+tempDay.ToString("X2")+
                                         tempWeek+tempHour+tempMinute+"0000000000";


                    string dateTime="010204020412000809060000010000FF0F02120000090C"+startDateTime+"090C"+endDateTime+"0100";
                    cmd = cid + obis + "0201" + dateTime;
                }
                p.MeterCmd = cmd;
                Application.DoEvents();
                bool pblast = true;
                bool continued = false;
                int i = 1;
                stop = false;
                // ReadLoadProfile clears pblast through its ref argument when no more pages
                // follow. The first call passes continued=false and every later call passes true.
                while (pblast)
                {
                    // Pumping messages here is what lets a Stop click set the flag before the next
                    // page is requested.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (i == 1) continued = false; else continued = true;
                    sTemp = p.ReadLoadProfile(ref pblast, continued);
                    if (sTemp == "" || sTemp == null)
                    {
                        ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                        return ;
                    }
                    // The code treats a bare "0100" reply as an empty profile and reports success
                    // without adding rows.
                    if (sTemp == "0100")//无数据
                    {
                        ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(sTemp,i);
                    i++;
                }
                ((Main_Jalmetix3P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally { 
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        /// <summary>
        /// Applies the power-of-ten scaler, then converts kilo units by dividing by 1000. For
        /// example, "12345" with scaler -1 and unit "kWh" becomes 1234.5 and then 1.2345; with
        /// scaler 0 and a non-kilo unit the text is returned unchanged.
        /// </summary>
        string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;
            if (scaler != 0)
            {
                result = (Convert.ToDouble(result) * Math.Pow(10, scaler)).ToString();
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
                        result = (Convert.ToDecimal(result) / 1000.000m).ToString();
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Only the first page carries the leading header, so it is stripped only when index is 1.
        /// Decoded rows are separated by "&amp;" and columns by ";", in capture order.
        /// </summary>
        void DisplayLoadProfile(string data,int index)
        {
            string result = "";
            if (index == 1)
            {
                // The second byte of the first page is a length byte: 0 means no rows. Above 128,
                // its low bits count extra length bytes to skip; e.g. 0x82 skips 4+2*2=8
                // characters, otherwise 4 are skipped.
                int type = Convert.ToInt16(data.Substring(2, 2),16);
                if (type == 0) return;
                if (type > 128)
                {
                    int n = type - 128;
                    data=data.Substring(4 + n * 2);
                }
                else data= data.Substring(4);
            }
            result = formatData.GetDetailData_DLMS(data);
            string detailData = result;//depart where by seperator "&"可以分成几份，每一份代表一行
            string[] arrayRow = detailData.Split('&');
            for (int i = 0; i < arrayRow.Length; i++)//经过上面处理后需要在分开几行显示
            {
                // The row number continues from rows already in the grid, so numbering runs on
                // across pages.
                int rowIndex = gridLoadProfile.Rows.Count;
                string row = arrayRow[i];
                string[] arrayCol = row.Split(';');
                string[] items = new string[arrayCol.Length + 1];
                for (int j = 0; j < arrayCol.Length + 1; j++)
                {
                    if (j == 0)
                        items[j] = (rowIndex + 1).ToString();
                    else
                    {
                        // units and scales are indexed by capture position, one less than the grid
                        // column j.
                        if (units[j - 1] == "DateTime")
                        {
                            items[j] = formatData.FormatDateTime(arrayCol[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            items[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(arrayCol[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            items[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(arrayCol[j - 1]));
                        }
                        else
                        {
                            items[j] = GetProfileData(arrayCol[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(items);
                // Moving the current cell to the new row keeps the newest data scrolled into view.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[rowIndex].Cells[0];
            }
        }

        /// <summary>
        /// Releases designer components before the base Form cleanup.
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
        /// Builds the layout: the button bar and the range and count bar dock at the top, the
        /// read-only, full-row-select grid fills the rest, and the Click and Load handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.gridLoadProfile = new DataGridView();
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
            this.btnRead = new Button();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.gridLoadProfile)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(865, 565);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gridLoadProfile);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 46);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(865, 519);
            this.panel3.TabIndex = 1;
            // 
            // gridLoadProfile
            // 
            this.gridLoadProfile.AllowDrop = true;
            this.gridLoadProfile.AllowUserToAddRows = false;
            this.gridLoadProfile.AllowUserToOrderColumns = true;
            this.gridLoadProfile.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            this.gridLoadProfile.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.gridLoadProfile.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLoadProfile.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridLoadProfile.BackgroundColor = Color.White;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Calibri", 9F);
            headerStyle.ForeColor = Color.FromArgb(0, 0, 192);
            headerStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle = headerStyle;
            this.gridLoadProfile.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLoadProfile.Dock = DockStyle.Fill;
            this.gridLoadProfile.Location = new Point(0, 69);
            this.gridLoadProfile.MultiSelect = false;
            this.gridLoadProfile.Name = "gridLoadProfile";
            this.gridLoadProfile.ReadOnly = true;
            this.gridLoadProfile.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Calibri", 9F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.gridLoadProfile.RowHeadersVisible = false;
            rowsStyle.Font = new Font("Calibri", 9F);
            rowsStyle.ForeColor = Color.Black;
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle = rowsStyle;
            this.gridLoadProfile.RowTemplate.Height = 23;
            this.gridLoadProfile.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridLoadProfile.Size = new Size(865, 450);
            this.gridLoadProfile.TabIndex = 107;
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
            this.panel5.Location = new Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(865, 69);
            this.panel5.TabIndex = 106;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(405, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new Point(112, 40);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(226, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new Point(15, 42);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(376, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new Point(291, 39);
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
            this.rbAllData.Size = new Size(96, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "read all data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new Point(193, 43);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(128, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(81, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnRead);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(865, 46);
            this.panel2.TabIndex = 0;
            // 
            // btnRead
            // 
            this.btnRead.Image = ELVERIX.Properties.Resources.reading1;
            this.btnRead.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRead.Location = new Point(9, 8);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(97, 30);
            this.btnRead.TabIndex = 25;
            this.btnRead.Text = "抄表";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(215, 8);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 30);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(112, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // ReadCurrentProfile
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "ReadCurrentProfile";
            this.Text = "Read Current Profile";
            this.Load += new EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((ISupportInitialize)(this.gridLoadProfile)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
