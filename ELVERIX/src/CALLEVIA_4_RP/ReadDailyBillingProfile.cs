/*
 * Reads a daily billing profile from a meter over a serial DLMS session and shows it in a grid.
 * Pressing Read loads port and meter settings from sys.cfg, does a handshake, and reads the
 * profile's capture period, entry counts and channel list. It builds one grid column per channel,
 * then reads units and scalers from a second object to label the headers. Data then arrives block
 * by block until the meter clears its more-data flag, a block fails, or Stop is pressed. Each
 * block becomes grid rows whose cells are formatted through the shared units and scales arrays,
 * progress goes to the owning window's log, and Export writes the grid to Excel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
using ELVERIX.CALLEVIA_4_RP;
using ELVERIX.Properties;

namespace ELVERIX.CALLEVIA_4_RP
{
    public class ReadDailyBillingProfile : Form
    {
        private System.ComponentModel.IContainer components = null;
        private DataTable tabMeterCmdGroup = new DataTable();
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();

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
        private string MeterKind = "";
        private int MeterProtocol = 0;
        private bool stop = false;
        /// <summary>
        /// Kept as a plain Form and cast to Main_CALLEVIA_4_RP whenever a log line is written, so
        /// the constructor's argument type is what makes those casts succeed.
        /// </summary>
        private Form main;
        /// <summary>
        /// Per-channel unit tag, indexed by channel position (grid column minus one).
        /// CreatLoadCurveGrid fills it, GetUnitAndScale may overwrite it, and DisplayLoadProfile
        /// reads it to choose how each cell is formatted; room for 60 channels.
        /// </summary>
        private string[] units = new string[60];
        /// <summary>
        /// Per-channel power-of-ten scaler, indexed like units, set by GetUnitAndScale and applied
        /// by GetProfileData.
        /// </summary>
        private int[] scales = new int[60];
        /// <summary>
        /// The instance used by GetUnitAndScale and DisplayLoadProfile; btnRead_Click declares its
        /// own local of the same name.
        /// </summary>
        private FormatData formatData = new FormatData();

        public ReadDailyBillingProfile(Main_CALLEVIA_4_RP m, bool canread)
        {
            InitializeComponent();
            this.main = m;
            // The caller decides whether reading is allowed; btnRead_Click re-enables the button
            // in its finally block once a read ends.
            btnRead.Enabled = canread;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// 清理所有正在使用的資原。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資原則為 true；否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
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
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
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
        #endregion

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Replaces the designer's fixed captions with text looked up through Language once the
            // form loads.
            GetLocalLanguage();
        }

        private void GetLocalLanguage()
        {
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadDailyBillingProfile");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the block loop in btnRead_Click sees it on its next pass
            // because Application.DoEvents lets this click run during the read.
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Cursor is restored in finally even if the export throws.
                ExportFileTool.SaveToExcel(this.gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.gridLoadProfile.Columns.Clear();
            int num = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty channel reply splits into one empty string, so the grid keeps only the
            // row-number column.
            if (arrary[0] == "") return;
            for (int i = 0; i < num; i++)
            {
                string columnsName = "";
                string[] iy = arrary[i].Split(';');
                string attName = iy[0];
                string obis = iy[1];
                string tem = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            tem = tem + Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            tem = tem + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            tem = tem + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                // Drops the trailing '.' left after the sixth byte.
                obis = tem.Substring(0, tem.Length - 1);
                string att = iy[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Values go through EscapeSqlLiteral because they are pasted into the SQL text.
                sql = string.Format(sql, EscapeSqlLiteral(attName), EscapeSqlLiteral(obis), EscapeSqlLiteral(att));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string itemnName = dt.Rows[0]["ItemName"].ToString();
                    columnsName = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    units[i] = "";
                    // Clock-object channels and attribute-5 channels are tagged so
                    // DisplayLoadProfile formats them as date and time instead of scaling them.
                    if (obis == "0-0:1.0.0.255" || att == "5")
                        units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255")
                        units[i] = "Status_3"; //设备状态
                    if (obis == "0-0:96.10.2.255" || obis == "0-0:96.5.1.255")
                        units[i] = "Status_1"; //ProfileStatus
                }
                else
                {
                    columnsName = obis;
                    units[i] = "";
                }
                gridLoadProfile.Columns.Add(("Columns" + (i + 1).ToString()), columnsName);
                // Offset by one because column 0 holds the row number; status columns wrap since
                // their explanations can be long.
                if (units[i].Contains("Status"))
                    gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so it stays inside the quoted literal, e.g. "a'b" becomes
            // "a''b"; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses the unit-and-scale reply into one entry per channel, in the same order as the
        /// grid columns. In each entry the first ';' field is the scaler and the second is the unit
        /// code, turned into text by GetDlmsUnit. A non-empty unit overwrites the tag from
        /// CreatLoadCurveGrid, and power and energy units get a "k" prefix that GetProfileData
        /// later matches. Plain units are shown in the header, e.g. a header "X" becomes "X[kWh]".
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            char[] mycha1 = { ';' };
            string[] yy1 = data.Split(mycha1);
            for (int i = 0; i < yy1.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(yy1[i]);
                char[] mycha = { ';' };
                string[] yy = data.Split(mycha);
                data = formatData.GetDlmsUnit(Convert.ToByte(yy[1]));
                // An empty unit leaves the existing tag in place, so DateTime or Status tags set
                // during column creation survive.
                if (data != "") units[i] = data;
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
                scales[i] = Convert.ToInt16(yy[0]);
                // Tag-only units are kept out of the header because they are formatting markers,
                // not physical units.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn column = gridLoadProfile.Columns[i + 1];
                    column.HeaderText = column.HeaderText + "[" + units[i] + "]";
                }
            }
        }
        private void btnRead_Click(object sender, System.EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string ComNo = ini.ReadStrValue("COM", "COM", "COM1");
            // These Convert calls throw on non-numeric config values before any port is opened.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(ComNo, BaudRate);
            // Both addresses are padded to at least two characters, e.g. "5" becomes "05".
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = Password;
            p.HLSkey = null;
            p.SleeppingTime = sleepingTime;
            p.WaittingTime = WittingTime;
            string hs = "";
            FormatData formatData = new FormatData();
            // Clearing here means a failed read leaves an empty grid rather than columns from a
            // previous meter.
            gridLoadProfile.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnRead.Enabled = false;
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Every early return below still passes through the finally block, so the meter is
                // reset, the port closed and the Read button re-enabled.
                if (!p.ShakingHand(ref hs))
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(hs));
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string Item = string.Empty;
                string reqData = string.Empty;
                string Head = string.Empty;
                string objID = string.Empty;
                Head = "0007";
                objID = formatData.OBISToString("1.0.98.2.0.255");
                //捕获周期
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                // Each request is the same head and object id with a different suffix; the suffix
                // selects which value the meter returns, as the log label before each request
                // shows.
                reqData = Head + objID + "0400";
                p.MeterCmd = reqData;
                // Lets the log text appear before the blocking Read call.
                Application.DoEvents();
                Item = p.Read();
                if (Item == "" || Item == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The reply is in seconds and is shown in minutes with integer division, e.g.
                // 86400 becomes "1440 min" and 90 becomes "1 min".
                txtCapturePeriod.Text = (Convert.ToUInt32(formatData.GetDetailData_DLMS(Item)) / 60).ToString() + " min";

                //已使用记录数
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                reqData = Head + objID + "0700";
                p.MeterCmd = reqData;
                Application.DoEvents();
                Item = p.Read();
                if (Item == "" || Item == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(Item);
                //最大记录数
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                reqData = Head + objID + "0800";
                p.MeterCmd = reqData;
                Application.DoEvents();
                Item = p.Read();
                if (Item == "" || Item == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(Item);


                //Channel
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                reqData = Head + objID + "0300";
                p.MeterCmd = reqData;
                Application.DoEvents();
                Item = p.Read();
                if (Item == "" || Item == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                Item = formatData.GetDetailData_DLMS(Item);
                String[] mywords = Item.Split('&');
                // Columns must exist before GetUnitAndScale, which edits headers by index, and
                // before rows are added.
                CreatLoadCurveGrid(mywords);
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                int ColumnsNums = mywords.Length;
                //Unit and Scale
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Units and scalers come from a different object than the profile itself; their
                // order is assumed to match the channel order.
                reqData = "0007" + formatData.OBISToString("1.0.94.7.2.255") + "0200";
                p.MeterCmd = reqData;
                Application.DoEvents();
                Item = p.Read();
                if (Item == "" || Item == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(Item);
                //Data
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // "Read all" sends the plain request; otherwise the request carries a fixed
                // selector followed by the two encoded times.
                if (rbAllData.Checked) reqData = Head + objID + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // Maps .NET DayOfWeek to a two-digit day with Sunday as 07: Sunday's "00"
                    // becomes "07", Monday stays "01", Saturday stays "06".
                    string weekDay = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year is four hex digits and month, day, hour and minute two each, e.g. month
                    // 12 becomes "0C" and minute 30 becomes "1E". The trailing zeros fill the rest
                    // of the twelve-byte time with zero seconds and fields.
                    string timeVal1 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekDay +
                                      dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    weekDay = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeVal2 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekDay +
                                      dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    string restrictValToCap = "010204020412000809060000010000FF0F02120000090C" +
                                              timeVal1 + "090C" + timeVal2 + "0100";
                    reqData = Head + objID + "0201" + restrictValToCap;
                }
                p.MeterCmd = reqData;
                Application.DoEvents();
                bool more_flag = true;
                bool blockNumFlag = false;
                int k = 1;
                // Reset again so a Stop pressed during the header reads does not end the block
                // loop before it starts.
                stop = false;
                while (more_flag)
                {
                    Application.DoEvents();
                    if (stop == true)
                    {
                        break;
                    }
                    // Only the first block is requested without a block number; later calls ask
                    // for the next block.
                    if (k == 1) blockNumFlag = false;
                    else blockNumFlag = true;
                    // more_flag is updated by the protocol call, and the loop ends when the meter
                    // reports no further blocks.
                    Item = p.ReadLoadProfile(ref more_flag, blockNumFlag);
                    if (Item == "" || Item == null)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // This exact reply ends the read as a success without adding any rows.
                    if (Item == "0100")
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // k tells DisplayLoadProfile whether this is the first block, whose leading
                    // bytes it strips.
                    DisplayLoadProfile(Item, k);
                    k++;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                this.btnRead.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies the scaler first, e.g. "12345" with scaler -1 gives 1234.5. For the k-prefixed
        /// units it then divides by 1000, so 1234.5 with unit "kWh" gives 1.2345. Other units, and
        /// a scaler of 0, pass the value through unchanged.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;
            if (scaler != 0)
            {
                value = (Convert.ToDouble(value) * Math.Pow(10, scaler)).ToString();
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
                        value = (Convert.ToDecimal(value) / 1000.000m).ToString();
                        break;
                }
            }
            return value;
        }
        /// <summary>
        /// Turns one block into grid rows: records are split on '&amp;' and fields on ';'. Field
        /// j-1 goes to column j, formatted by units[j-1], and column 0 gets the next row number.
        /// This holds across blocks because row numbering continues from the current row count.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string value = "";

            int n;
            // Only the first block starts with a length byte at characters 2-3. A value of 0 means
            // nothing to show. Above 128, the low bits give how many extra length bytes follow,
            // which are skipped too, e.g. 0x82 = 130 gives 2 extra bytes and data starts at
            // character 8.
            if (index == 1)
            {
                n = Convert.ToInt16(data.Substring(2, 2), 16);
                if (n == 0) return;
                if (n > 128)
                {
                    int d = n - 128;
                    data = data.Substring(4 + d * 2);
                }
                else data = data.Substring(4);
            }
            value = formatData.GetDetailData_DLMS(data);
            string[] tem = value.Split('&');
            int i = 0;
            i = 0;
            for (; i < tem.Length; i++)
            {
                int index_new = gridLoadProfile.Rows.Count;
                string tem1 = tem[i];
                string[] lp = tem1.Split(';');
                string[] tem2 = new string[lp.Length + 1];
                for (int j = 0; j < lp.Length + 1; j++)
                {
                    if (j == 0) tem2[j] = (index_new + 1).ToString();
                    else
                    {
                        if (this.units[j - 1] == "DateTime")
                        {
                            tem2[j] = formatData.FormatDateTime(lp[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            // Status_3 fields are read as an unsigned 32-bit number and Status_1
                            // fields as a byte before being explained, so larger values there
                            // throw.
                            tem2[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(lp[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            tem2[j] = formatData.GetLoadProfileStatusExplain_Billing(Convert.ToByte(lp[j - 1]));
                        }
                        else
                        {
                            tem2[j] = GetProfileData(lp[j - 1], this.scales[j - 1], this.units[j - 1]);
                        }
                    }
                }
                this.gridLoadProfile.Rows.Add(tem2);
                // Moving the current cell to the new row scrolls the grid to show the latest
                // record while blocks keep arriving.
                this.gridLoadProfile.CurrentCell = this.gridLoadProfile.Rows[index_new].Cells[0];
            }
        }
    }
}
