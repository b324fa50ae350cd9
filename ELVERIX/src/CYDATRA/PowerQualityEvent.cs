/*
 * Reads a buffer of event records from a meter over a serial DLMS link and shows it in a grid. It
 * can also send a reset write to the meter. A read click loads COM and meter settings from sys.cfg
 * and shakes hands. It then reads the two entry counts and the capture-column list, builds grid
 * columns from that list, and pulls the buffer segment by segment into rows. CreatLoadCurveGrid
 * fills the shared units and scales arrays, which DisplayLoadProfile later reads by column
 * position, so the column list must be read before any data. The busy and stop fields coordinate
 * the long read with other clicks, which Application.DoEvents lets through.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;



namespace ELVERIX.CYDATRA
{
    /// <summary>
    /// Form with a toolbar and one tab holding a time-range filter strip and a read-only grid. It
    /// logs its progress through the owning Main_CYDATRA window passed to the constructor.
    /// </summary>
    public class PowerQualityEvent : System.Windows.Forms.Form
    {

        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.TextBox txtUsedRecord;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Label lbUsedRecord;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.TextBox txtMaxRecord;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.Label lbMaxRecord;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Button btnStop;
        /// <summary>
        /// Owner window. Every progress and failure message is written by casting this back to
        /// Main_CYDATRA, so it must hold that type.
        /// </summary>
        private System.Windows.Forms.Form main;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// 
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer container. A finalizer call skips
            // managed cleanup and goes straight to the base.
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
        /// Builds the layout: a top toolbar panel over a tab whose page holds the filter strip
        /// docked on top and the grid filling the rest. The write and export-config buttons start
        /// hidden. The captions set here are replaced by GetLocalLanguage when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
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
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel5.SuspendLayout();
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
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(855, 402);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridView1);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(847, 375);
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
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 46);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(841, 326);
            this.dataGridView1.TabIndex = 109;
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
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(841, 43);
            this.panel5.TabIndex = 108;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(331, 9);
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
            this.dtTimeFrom.Location = new System.Drawing.Point(162, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(475, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(306, 13);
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
            this.rbSelectTime.Location = new System.Drawing.Point(110, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(50, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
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
            this.btnStop.Location = new System.Drawing.Point(217, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 91;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(451, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 90;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(114, 6);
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
            this.btnWriteMeter.Location = new System.Drawing.Point(344, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 32;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Visible = false;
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
            // PowerQualityEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "PowerQualityEvent";
            this.Text = "Power Quality Event";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Supplies every displayed caption, event name and log message by key.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by the Stop button. The segment loop and the write loop check it after pumping
        /// messages.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Guards both meter clicks against re-entry, because Application.DoEvents during a read
        /// lets another click run. Each finally block clears it.
        /// </summary>
        private bool busy = false;
        /// <summary>
        /// Lookup store for capture-column descriptions, queried by CreatLoadCurveGrid.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        /// <summary>
        /// Decoder that DisplayLoadProfile uses for buffer segments and dates.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Unit text per capture column, indexed by the column's position in the capture list.
        /// DisplayLoadProfile reads slot j-1 for grid column j.
        /// </summary>
        private string[] units = new string[30];
        /// <summary>
        /// Power-of-ten exponent per capture column, filled alongside units. A value of 0 leaves
        /// readings untouched.
        /// </summary>
        private int[] scales = new int[30];
        /// <summary>
        /// Takes the owner and the caller's read and write rights. The rights only enable or
        /// disable the two meter buttons.
        /// </summary>
        public PowerQualityEvent(Main_CYDATRA m, bool canread, bool canwrite)
        {
            InitializeComponent();
            // The owner is kept as a Form and cast back to Main_CYDATRA for logging.
            this.main = (Form)m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer captions with translated text. The label texts set here are reused
        /// later as log prefixes during a read.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("PowerQualityEvent");
            this.btnExport.Text = lang.GetLanguage("ExportLog");
            this.btnExportCfg.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.tabControl1.TabPages[0].Text = lang.GetLanguage("EventLog");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.rbAllData.Text = lang.GetLanguage("AllData");
        }

        /// <summary>
        /// Runs once on load. It translates captions, then turns on wrapping and row auto-size so
        /// multi-line status text from GetPowerQualityStatus shows every line.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            this.dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        /// <summary>
        /// Reads the whole log in one pass on the UI thread. Any early return still reaches the
        /// finally block, which resets the meter, closes the port and clears busy.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // All link and meter settings come from sys.cfg beside the executable. Defaults such
            // as COM1 at 1200 baud apply when a key is absent. A non-numeric value makes Convert
            // throw before the port is touched.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol mProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            mProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            mProtocol.SetCom(comName, baudRate);
            // Primary and meter addresses are left-padded to two characters, so a configured 5
            // becomes 05.
            mProtocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            mProtocol.Password = password;
            mProtocol.HLSkey = null;
            mProtocol.SleeppingTime = sleepTime;
            mProtocol.WaittingTime = waitTime;
            string readResult = "";
            FormatData format = new FormatData();



            try
            {
                busy = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");                
                // Nothing else is sent unless the handshake succeeds. On failure the error key
                // returned in readResult is shown in a dialog.
                if (!mProtocol.ShakingHand(ref readResult))
                {
                    ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(readResult));
                    return;
                }
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                string strValue = string.Empty;
                string mCommand = string.Empty;
                string classid = string.Empty;
                string strOBIS = string.Empty;

                // Every request below is built as class id + encoded OBIS + a two-byte suffix. All
                // reads target the same object and only the suffix changes.
                classid = "0007";
                strOBIS = format.OBISToString("0.0.99.98.9.255");
                
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, this.lbUsedRecord.Text + "......");
                mCommand = classid + strOBIS + "0700";
                mProtocol.MeterCmd = mCommand;
                // Lets the log line just written repaint before the blocking read.
                Application.DoEvents();      
                strValue = mProtocol.Read();
                // An empty or null reply logs the protocol's error text and aborts the read, so
                // all later steps are skipped.
                if (strValue == "" || strValue == null)
                {
                    ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtUsedRecord.Text = format.GetDetailData_DLMS(strValue);

                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, this.lbMaxRecord.Text + "......");
                mCommand = classid + strOBIS + "0800";
                mProtocol.MeterCmd = mCommand;
                Application.DoEvents();
                strValue = mProtocol.Read();
                if (strValue == "" || strValue == null)
                {
                    ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtMaxRecord.Text = format.GetDetailData_DLMS(strValue);

                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Channel") + "......");
                // This reply lists the captured columns. It must be read before the data, because
                // it defines the grid columns, units and scalers.
                mCommand = classid + strOBIS + "0300";
                mProtocol.MeterCmd = mCommand;
                Application.DoEvents();
                strValue = mProtocol.Read();
                if (strValue == "" || strValue == null)
                {
                    ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                strValue = format.GetDetailData_DLMS(strValue);
                // Entries are separated by '&', one per capture column. CreatLoadCurveGrid splits
                // each one further on ';'.
                string[] loadCurveArray = strValue.Split('&');
                CreatLoadCurveGrid(loadCurveArray);
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Data") + "......");
                int length = loadCurveArray.Length;
                // With All data checked, the plain request is sent. Otherwise the request carries
                // a range built from the two pickers.
                if (this.rbAllData.Checked) mCommand = classid + strOBIS + "0200";
                else
                {
                    int year;
                    int month;
                    int day;
                    string dayInWeek;
                    string from;
                    string to;
                    string strTime;
                    year = dtTimeFrom.Value.Year;
                    month = dtTimeFrom.Value.Month;
                    day = dtTimeFrom.Value.Day;
                    // Day of week as two digits. Sunday, which .NET numbers 0, is remapped to 07,
                    // while Monday stays 01.
                    dayInWeek = ((int)(dtTimeFrom.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each timestamp is hex: four digits of year, then two each for month, day,
                    // weekday, hour and minute, then ten zeros. For example, hour 13 gives 0D and
                    // minute 5 gives 05.
                    from = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayInWeek +
                        dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dayInWeek = ((int)(dtTimeTo.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    to = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayInWeek +
                        dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The two timestamps are spliced into a fixed hex frame, each after a 090C
                    // marker, and the frame follows the 0201 suffix.
                    strTime = "010204020412000809060000010000FF0F02120000090C" + from + "090C" + to + "0100";
                    mCommand = classid + strOBIS + "0201" + strTime;
                }
                mProtocol.MeterCmd = mCommand;
                Application.DoEvents();
                // ReadLoadProfile updates moreSegmentFlag through ref. The loop ends when the
                // meter reports no further segment or when Stop is pressed.
                bool moreSegmentFlag = true;
                bool nextSegmentFlag = false;
                int segment = 1;
                stop = false;
                while (moreSegmentFlag)
                {
                    Application.DoEvents();   
                    if (stop)
                        break;
                    // Only the first call asks for a fresh read; later calls ask for the next
                    // segment.
                    if (segment == 1) nextSegmentFlag = false;
                    else nextSegmentFlag = true;
                    strValue = mProtocol.ReadLoadProfile(ref moreSegmentFlag, nextSegmentFlag);
                    if (strValue == "" || strValue == null)
                    {
                        ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A bare 0100 reply is treated as an empty buffer: success is logged and no
                    // rows are added.
                    if (strValue == "0100")
                    {
                        ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // The segment number matters, because only segment 1 carries the header that
                    // DisplayLoadProfile strips.
                    DisplayLoadProfile(strValue, segment);
                    segment++;
                }
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit path, including handshake failures, read failures and
                // exceptions.
                mProtocol.ResetMeter();
                mProtocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                busy = false;
            }

        }
        /// <summary>
        /// Appends one segment's rows to the grid. Rows are split on '&amp;' and cells on ';', and
        /// cell k is formatted by units[k] and scales[k]. The columns must therefore already exist
        /// from CreatLoadCurveGrid.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string buffer = "";
            if (index == 1)
            {
                // The first segment starts with a length field read from hex positions 2-3. Above
                // 128 it gives the count of extra length bytes: 0105 skips 4 characters, while
                // 0182 gives count 2 and skips 4+2*2=8. A length of 0 adds no rows.
                int lenByte = Convert.ToInt16(data.Substring(2, 2), 16);
                if (lenByte == 0)
                    return;
                if (lenByte > 128)
                {
                    int count = lenByte - 128;
                    data = data.Substring(4 + count * 2);
                }
                else data = data.Substring(4);
            }
            buffer = formatData.GetDetailData_DLMS(data);
            string[] rowData = buffer.Split('&');
            int i = 0;
            for (i = 0; i < rowData.Length; i++)
            {
                // Rows.Count before the add is the new row's index, so the number column keeps
                // counting across segments. After 10 rows, the next row gets 11.
                int row = dataGridView1.Rows.Count;
                string rowArray = rowData[i];
                string[] colData = rowArray.Split(';');
                string[] displaydata = new string[colData.Length + 1];
                int j = 0;
                for (j = 0; j < colData.Length + 1; j++)
                {
                    // Column 0 is the running number, and data cell j-1 lands in grid column j.
                    if (j == 0) displaydata[j] = (row + 1).ToString();
                    else
                    {
                        // The unit stored for the column picks the formatter. DateTime becomes a
                        // date. Any unit containing Status, or exactly version, becomes flag text.
                        // Event becomes a translated name. Anything else becomes a scaled number.
                        if (units[j - 1] == "DateTime")
                        {
                            displaydata[j] = formatData.FormatDateTime(colData[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status") || units[j-1]=="version")
                        {
                            displaydata[j] = GetPowerQualityStatus(colData[j - 1]);
                        }
                        else if (units[j - 1] == "Event")
                        {
                            displaydata[j] = lang.GetLanguage("PowerQualityEvent" + colData[j - 1]);
                            // When no translation exists for the event code, the raw code is
                            // shown.
                            if (displaydata[j] == "") displaydata[j] = colData[j - 1];
                        }
                        else
                        {
                            displaydata[j] = GetProfileData(colData[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                dataGridView1.Rows.Add(displaydata);
                // Moving the current cell to the new row scrolls the grid so the latest row stays
                // in view.
                dataGridView1.CurrentCell = dataGridView1.Rows[row].Cells[0];
            }
        }

        /// <summary>
        /// Turns a decimal byte string into the names of its set flags, one per line. Bits 0x01,
        /// 0x08, 0x10, 0x20, 0x40 and 0x80 map to PowerQualityEvent1 to 6, while bits 0x02 and 0x04
        /// add nothing. For example, 9 (0x09) gives event 1 and event 2 on two lines.
        /// </summary>
        private string GetPowerQualityStatus(string s)
        {
            // Text that is above 255 or not a number makes Convert.ToByte throw, and the exception
            // propagates out of the read.
            byte a = Convert.ToByte(s);
            // Zero is shown as the literal text null rather than as an empty cell.
            if (a == 0) return "null";
            string status = "";
            if ((a & 0x01) == 0x01) status += lang.GetLanguage("PowerQualityEvent1") + "\n";
            if ((a & 0x08) == 0x08) status += lang.GetLanguage("PowerQualityEvent2") + "\n";
            if ((a & 0x10) == 0x10) status += lang.GetLanguage("PowerQualityEvent3") + "\n";
            if ((a & 0x20) == 0x20) status += lang.GetLanguage("PowerQualityEvent4") + "\n";
            if ((a & 0x40) == 0x40) status += lang.GetLanguage("PowerQualityEvent5") + "\n";
            if ((a & 0x80) == 0x80) status += lang.GetLanguage("PowerQualityEvent6") + "\n";
            // Drops the trailing newline. If only unmapped bits are set, the result stays empty.
            if (status != "") status = status.Substring(0, status.Length - 1);
            return status;

        }

        /// <summary>
        /// Applies the column's power-of-ten scaler to an integer reading: 25 with scaler -1 gives
        /// 2.5, and 1234 with scaler 3 gives 1234000. A scaler of 0 returns the text unchanged, so
        /// non-integer text only causes a FormatException when a scaler applies.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string displayValue = data;
            if (scaler != 0)
            {
                displayValue = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return displayValue;
        }

        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dataTable = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dataTable.Rows.Count == 0) return code;
            return dataTable.Rows[0]["Description"].ToString();
        }


        /// <summary>
        /// Rebuilds the grid columns from the capture list and records each column's unit and
        /// scaler in units and scales by position. An empty first entry leaves only the number
        /// column.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int colCount = arrary.Length;
            int i = 0;
            dataGridView1.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (i = 0; i < colCount; i++)
            {
                string colDisplayText = "";
                string str = arrary[i];
                string[] curveData = str.Split(';');
                string classID = curveData[0];
                string obis = curveData[1];
                string newobis = "";
                int j;
                // Turns the 12 hex characters of the OBIS field into dotted decimal, then cuts off
                // the trailing dot. For example, 0102030405FF becomes 1-2:3.4.5.255.
                for (j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            newobis = newobis + Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            newobis = newobis + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            newobis = newobis + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                obis = newobis.Substring(0, newobis.Length - 1);
                string attribute = curveData[2];
                string strSQL = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled before the values are placed in the query text.
                strSQL = string.Format(strSQL, classID.Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(strSQL);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string proItem = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that name a kind of value rather than a measure are left out of the
                    // header. Other units are appended in brackets, so an item with unit V is
                    // shown as name(V).
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit=="version")
                        colDisplayText = proItem;
                    else
                        colDisplayText = proItem + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    // The Scaler field must hold an integer in Int16 range, or Convert throws.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Without a matching ProfileItems row, the header is the OBIS text. The column
                    // is shown raw, since a zero scaler skips scaling.
                    colDisplayText = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), colDisplayText);
            }
        }

        /// <summary>
        /// Sends one write to the meter, using the same sys.cfg link setup as a read. The finally
        /// block resets the meter, closes the port and clears busy on every exit.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comName = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol mProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            mProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            mProtocol.SetCom(comName, baudRate);
            mProtocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            mProtocol.Password = password;
            mProtocol.HLSkey = null;
            mProtocol.SleeppingTime = sleepTime;
            mProtocol.WaittingTime = waitTime;
            string readResult = "";
            FormatData format = new FormatData();
            string strValue = string.Empty;
            string mCommand = string.Empty;
            string strName = string.Empty;

            try
            {
                busy = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!mProtocol.ShakingHand(ref readResult))
                {
                    ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(readResult));
                    return;
                }
                ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                // The loop runs once, for kind 0 only. Each kind sets the command, the value and
                // the write mode, then the shared code below sends it.
                for (int kind = 0; kind < 1; kind++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    switch (kind)
                    {
                        case 0:
                            // Targets the same object as the read path, but with the suffix 0100.
                            mCommand = "0007" + format.OBISToString("0.0.99.98.9.255") + "0100";
                            ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, "Event reset......");
                            strValue = "0F00";                            
                            mProtocol.WriteOrAction = 2;
                            break;
                    }

                    mProtocol.MeterCmd = mCommand;
                    mProtocol.WriteData = strValue;
                    bool rst = mProtocol.Write();
                    // A failed write is logged but does not stop later kinds.
                    if (!rst)
                    {
                        ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_CYDATRA)(this.main)).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                mProtocol.ResetMeter();
                mProtocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Hands the grid as displayed, with translated headers and formatted cells, to the Excel
        /// export.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1); 
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the reset command to a config file instead of the meter. The file gets a # title
        /// line, then one line per kind in the form #*command*value*name*flag, with the same
        /// command and value as btnWriteMeter_Click and flag 2.
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ArrayList list = new ArrayList();
                string strValue = string.Empty;
                string mCommand = string.Empty;
                string strName = string.Empty;
                list.Add("#" + this.Text);
                string name = "";
                int kind;
                for (kind = 0; kind < 1; kind++)
                {
                    Application.DoEvents();
                    int flag = 1;
                    switch (kind)
                    {
                        case 0:
                            mCommand = "0007" + format.OBISToString("0.0.99.98.9.255") + "0100";
                            strValue = "0F00";
                            flag = 2;
                            name = this.Text;
                            break;
                    }
                    list.Add("#*" + mCommand + "*" + strValue + "*" + name + "*" + flag);
                }                
                CfgFile cfgfile = new CfgFile();
                cfgfile.Save(list);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }

        }

        /// <summary>
        /// Only raises the flag. A running read checks it at the top of its next segment, so a
        /// segment already in progress still completes.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

    }
}
