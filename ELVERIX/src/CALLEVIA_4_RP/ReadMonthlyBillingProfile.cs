/*
 * Reads the profile at OBIS 1.0.98.1.0.255 from a meter over a DLMS serial link and shows its
 * entries in a grid that can be exported to Excel. The Read handler opens the port with settings
 * from sys.cfg and handshakes. It then reads the capture period, entries in use, profile entries
 * and capture objects, followed by scalers and units from 1.0.94.7.1.255. CreatLoadCurveGrid must
 * run before GetUnitAndScale and DisplayLoadProfile: it creates the columns and seeds the shared
 * units array that the other two read and extend, while scales is filled only by GetUnitAndScale.
 * Entries are then fetched block by block, either all of them or those within the picked time
 * range, until the meter reports no more data or Stop is clicked, with progress logged through the
 * owning main form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Data.Odbc;
using IniFiles;
using Database;
using Protocol;

namespace ELVERIX.CALLEVIA_4_RP
{
    public class ReadMonthlyBillingProfile : System.Windows.Forms.Form
    {
        private Panel panel1;
        private Panel panel3;
        private DataGridView gridLoadProfile;
        private Panel panel2;
        private Button btnStop;
        private Button btnExport;
        private Button btnRead;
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
        private DataTable tabMeterCmdGroup = new DataTable();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();

        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and polled once per block in the data loop of btnRead_Click; a
        /// read resets it at its start and again just before that loop.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Per-column tag, where index 0 matches grid column 1 because column 0 holds the row
        /// number. The tag is empty, a unit such as kWh, or one of the markers DateTime, Status_3
        /// and Status_1, which pick a special formatter in DisplayLoadProfile. Holds 60 slots.
        /// </summary>
        private string[] units = new string[60];
        /// <summary>
        /// Decimal exponent per column from the unit/scale read; GetProfileData multiplies each
        /// value by 10 to this power.
        /// </summary>
        private int[] scales = new int[60];
        FormatData formatData = new FormatData();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the control tree with a read-only grid whose columns are added at run time; the
        /// captions set here are replaced in GetLocalLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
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
            this.gridLoadProfile.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.NullValue = "1212";
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridLoadProfile.RowHeadersVisible = false;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.gridLoadProfile.RowTemplate.Height = 23;
            this.gridLoadProfile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridLoadProfile.Size = new System.Drawing.Size(865, 450);
            this.gridLoadProfile.TabIndex = 107;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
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
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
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
            // ReadMonthlyBillingProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ReadMonthlyBillingProfile";
            this.Text = "Read Monthly Billing Profile";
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

        public ReadMonthlyBillingProfile(Main_CALLEVIA_4_RP m, bool canread)
        {
            InitializeComponent();

            main = m;
            // canread decides whether the Read button starts enabled.
            btnRead.Enabled = canread;

        }

        /// <summary>
        /// Kept as Form and cast back to Main_CALLEVIA_4_RP at every log call; the constructor only
        /// accepts that type, so the casts hold.
        /// </summary>
        Form main;
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces the designer captions with texts looked up by key in the language table; it
        /// runs from the Load event, before the form is first shown.
        /// </summary>
        private void GetLocalLanguage()
        {           
            this.Text = lang.GetLanguage("ReadMonthlyBillingProfile");                     
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");

            this.Text = lang.GetLanguage("ReadMonthlyBillingProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
                
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;                
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                // Restored in finally, so the cursor comes back even if the export throws.
                Cursor = Cursors.Default;
            }
        }        

        /// <summary>
        /// Rebuilds the grid columns from the capture-object entries: column 0 is the row number
        /// and column i + 1 is entry i. Each header comes from the ProfileItems table, or is the
        /// dotted OBIS text when no row matches, and units[i] gets its marker here.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int ColCount = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO."); 
                
            // An empty first entry means no capture objects; the grid keeps only the NO. column
            // and units is left as it was.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < ColCount; i++)
            {
                string descr = "";
                string str = arrary[i];
                // Each entry is expected as class ID, OBIS as 12 hex digits, and attribute,
                // separated by semicolons.
                string[] strArry = str.Split(';');
                string classID = strArry[0];
                string obis = strArry[1];
                string obisText = "";
                for (int k = 0; k < 6; k++)
                {
                    string separator = k == 0 ? "-" : (k == 1 ? ":" : ".");
                    obisText = obisText + Convert.ToByte(obis.Substring(2 * k, 2), 16).ToString() + separator;
                }
                obis = obisText.Substring(0, obisText.Length - 1);
                string attribute = strArry[2];              

                string Cmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled in classID and attribute; obis holds only digits and
                // separators by now.
                Cmd = string.Format(Cmd, classID.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable tab = database.GetTable(Cmd);

                units[i] = "";
                if (tab.Rows.Count != 0)
                {
                    string Name = tab.Rows[0]["ItemName"].ToString();
                    descr = lang.GetLanguage("proFileItem" + tab.Rows[0]["Item"].ToString());

                    // These markers make DisplayLoadProfile format the column as a date-time or
                    // status text instead of scaling it.
                    if (obis == "0-0:1.0.0.255" || attribute == "5") units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255") units[i] = "Status_3";
                    if (obis == "0-0:96.10.2.255") units[i] = "Status_1";
                }
                else descr = obis;

                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), descr);
                // Column i + 1 is the one just added, since column 0 holds the row number.
                if(units[i].Contains("Status")) gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Reads one scaler and one unit per column from the reply and appends the unit to the
        /// column header. It relies on CreatLoadCurveGrid having built the columns and set the
        /// markers first.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            // The first four hex characters are dropped; the rest is split on ';' into one element
            // per column.
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] units1 = data.Split(';');

            for (int i = 0; i < units1.Length; i++)
            {
                string[] st;
                data = formatData.GetDetailData_DLMS(units1[i]);
                st = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(st[1]));
                // An empty unit keeps whatever CreatLoadCurveGrid stored, so date-time and status
                // markers survive.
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
                        // For example, "Wh" becomes "kWh". GetProfileData divides values with
                        // these k units by 1000, so the header and the shown numbers agree.
                        units[i] = "k" + units[i];
                        break;
                }

                // The first field of each element is the scaler, the second the unit code.
                scales[i] = Convert.ToInt16(st[0]);

                // Marker columns and columns without a unit keep their header unchanged.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn col = gridLoadProfile.Columns[i + 1];
                    col.HeaderText = col.HeaderText + "[" + units[i] + "]";
                }
            }
        }

        /// <summary>
        /// Runs the whole read in sequence on the UI thread: a failed step logs the error and
        /// returns, and each later step depends on the earlier ones. Application.DoEvents between
        /// steps keeps the log and the Stop button responsive.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Serial and meter settings come from sys.cfg next to the executable; missing keys
            // fall back to the defaults given here, such as COM1 at 1200 baud.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");


            pro.SetCom(Com, baudRate);
            // Addresses shorter than two characters are padded with a leading zero, e.g. "5"
            // becomes "05".
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = Password;
            pro.HLSkey = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;

            string result = "";
            FormatData formatData = new FormatData();
            // Cleared before any request, so a failed read leaves an empty grid rather than the
            // previous profile.
            gridLoadProfile.Columns.Clear();//Clear former load profile            
            try
            {
                Cursor = Cursors.WaitCursor;
                btnRead.Enabled = false;
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the method returns; the finally block still resets the meter and
                // closes the port.
                if (!pro.ShakingHand(ref result))
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string factorString = string.Empty;
                string cmdHeader = string.Empty;
                string attribute = string.Empty;
                string obis = string.Empty;

                // Every request to the profile is "0007" plus the OBIS text plus an attribute byte
                // and an access flag.
                attribute = "0007";
                obis =  formatData.OBISToString("1.0.98.1.0.255");

                //Get Capture period
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black,lbCapturePeriod.Text + "......");
                // Attribute 4 (capture period); "00" means no selective access.
                cmdHeader = attribute + obis + "0400";
                pro.MeterCmd = cmdHeader;
                Application.DoEvents();
                factorString = pro.Read();

                // An empty or null reply counts as failure; ReturnErrorInfo supplies the logged
                // reason.
                if (factorString == "" || factorString == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit( Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtCapturePeriod.Text = formatData.GetDetailData_DLMS(factorString) + " min";

                //Get entries in use
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmdHeader = attribute + obis + "0700";
                pro.MeterCmd = cmdHeader;
                Application.DoEvents();
                factorString = pro.Read();
                if (factorString == "" || factorString == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtUsedRecord.Text = formatData.GetDetailData_DLMS(factorString);


                //Get profile entries
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmdHeader = attribute + obis + "0800";
                pro.MeterCmd = cmdHeader;
                Application.DoEvents();
                factorString = pro.Read();
                if (factorString == "" || factorString == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtMaxRecord.Text = formatData.GetDetailData_DLMS(factorString);

                //Read capture objects
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");                
                cmdHeader = attribute + obis + "0300";
                pro.MeterCmd = cmdHeader;
                Application.DoEvents();
                factorString = pro.Read();                
                if (factorString == "" || factorString == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded capture-object list holds one entry per column, separated by '&'.
                factorString = formatData.GetDetailData_DLMS(factorString);
                string[] scale = factorString.Split('&');
                CreatLoadCurveGrid(scale);
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                int colCount = scale.Length;

                 //Read unit;
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");                
                // Units and scalers come from a different OBIS but with the same "0007" prefix,
                // attribute 2.
                cmdHeader = attribute + formatData.OBISToString("1.0.94.7.1.255") + "0200";
                pro.MeterCmd = cmdHeader;
                Application.DoEvents();
                factorString = pro.Read();
                if (factorString == "" || factorString == null)
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                GetUnitAndScale(factorString);

                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Reading all data asks for attribute 2 with flag "00"; the time range uses flag
                // "01" followed by a selector.
                if (rbAllData.Checked) cmdHeader = attribute + obis + "0200";
                else
                {
                    int fromYear, fromMonth, fromDay, fromHour, fromMin;
                    string fromWeek;
                    string strFrom, strTo, selector;
                    fromYear = dtTimeFrom.Value.Year;
                    fromMonth = dtTimeFrom.Value.Month;
                    fromDay = dtTimeFrom.Value.Day;

                    // DayOfWeek counts Sunday as 0, so "00" becomes "07" while Monday stays "01".
                    fromWeek =((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    fromWeek = fromWeek.Replace("00", "07");
                    
                    fromHour = dtTimeFrom.Value.Hour;
                    fromMin = dtTimeFrom.Value.Minute;

                    // Year takes four hex digits and month, day, hour and minute two each (minute
                    // 45 gives "2D"), then ten zeros. That is 24 hex characters, or 12 bytes.
                    strFrom = fromYear.ToString("X4") + fromMonth.ToString("X2") + fromDay.ToString("X2")
                        + fromWeek + fromHour.ToString("X2") + fromMin.ToString("X2") + "0000000000";

                    fromYear = dtTimeTo.Value.Year;
                    fromMonth = dtTimeTo.Value.Month;
                    fromDay = dtTimeTo.Value.Day;

                    fromWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    fromWeek = fromWeek.Replace("00", "07");

                    fromHour = dtTimeTo.Value.Hour;
                    fromMin = dtTimeTo.Value.Minute;
                    strTo = fromYear.ToString("X4") + fromMonth.ToString("X2") + fromDay.ToString("X2")
                        + fromWeek + fromHour.ToString("X2") + fromMin.ToString("X2") + "0000000000";

                    // Each date-time is preceded by "09" and "0C", where 0x0C is the 12-byte
                    // length built above; the fixed text around them is sent unchanged.
                    selector = "010204020412000809060000010000" + "FF0F0212" +
                        "0000" + "09" + "0C" + strFrom +
                        "09" + "0C" + strTo + "0100";

                    cmdHeader = attribute + obis + "0201" + selector;
                }
                pro.MeterCmd = cmdHeader;
                Application.DoEvents();

                bool moreData = true;
                bool appentData = false;
                int nums = 1;
                // Resetting here discards any Stop click made during the attribute reads.
                stop = false;

                while (moreData)
                {
                    Application.DoEvents();
                    if (stop) break;

                    // Only the first block is requested without appending; later calls pass true.
                    if (nums == 1) appentData = false;
                    else appentData = true;
                    factorString = pro.ReadLoadProfile(ref moreData, appentData);
                    if (factorString == "" || factorString == null)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit( Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of "0100" is taken as no entries; the read ends and reports success.
                    if (factorString == "0100") 
                    {
                        ((Main_CALLEVIA_4_RP) main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // nums tells DisplayLoadProfile whether this is the first block, whose length
                    // header it must strip.
                    DisplayLoadProfile(factorString, nums);
                    nums++;

                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                // Runs on every exit path, including the early returns above, so the port is
                // always closed and Read re-enabled.
                pro.ResetMeter();
                pro.CloseCom();
                btnRead.Enabled = true;
                Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// Applies the scaler, then converts k-units down by 1000. For example, "12345" with scaler
        /// -1 and unit "kWh" gives 1234.5, then 1.2345.
        /// </summary>
        string GetProfileData(string data, int scaler, string unit)
        {
            string str = data;
            // With scaler 0 the raw string is returned as it came, without numeric parsing.
            if (scaler != 0)
            {
                str = (Convert.ToDouble(str) * Math.Pow(10, scaler)).ToString();                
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
                        // Divided as decimal, which avoids binary rounding in the shown result.
                        str = (Convert.ToDecimal(str) / 1000.000m).ToString();
                        break;
                }
            }
            return str;
        }
        /// <summary>
        /// Adds one grid row per entry in a reply block; index 1 marks the first block, which still
        /// carries a leading length header.
        /// </summary>
        void DisplayLoadProfile(string data, int index)
        {
            string result = "";
            int len;
            if (index == 1)
            {
                // Hex characters 2 and 3 hold the length byte. If its top bit is set, the low bits
                // give how many length bytes follow; e.g. 0x82 means two more, so 4 + 2 * 2 = 8
                // characters are skipped.
                len = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero length means the block is empty, and no rows are added.
                if(len==0) return;               
                if ((len & 0x80) == 0x80)
                {
                    len = len - 0x80;
                    data = data.Substring(4 + len * 2);
                }
                else data = data.Substring(4);
            }
            result = formatData.GetDetailData_DLMS(data);

            // Entries are separated by '&' and their values by ';', in capture-object order.
            string[] finalReslut = result.Split('&');
            for (int j = 0; j < finalReslut.Length; j++)
            {
                int rowsNum = gridLoadProfile.Rows.Count;
                string str = finalReslut[j];
                string[] value = str.Split(';');
                string[] dd = new string[value.Length + 1];
                for (int i = 0; i < value.Length + 1; i++)
                {
                    // The number continues from the rows already shown, so numbering runs on
                    // across blocks.
                    if (i == 0) dd[i] = (rowsNum + 1).ToString();
                    else
                    {
                        if (units[i - 1] == "DateTime")
                        {
                            dd[i] = formatData.FormatDateTime(value[i - 1], true, false);
                        }
                        else if (units[i - 1].Contains("Status_3"))
                        {
                            dd[i] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(value[i - 1]));
                        }
                        else if (units[i - 1].Contains("Status_1"))
                        {
                            dd[i] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(value[i - 1]));
                        }
                        else
                        {
                            dd[i] = GetProfileData(value[i - 1], scales[i - 1], units[i - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(dd);
                // Making the new row current scrolls the grid to it while blocks are still
                // arriving.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[rowsNum].Cells[0];
            }
        }

    }
}
