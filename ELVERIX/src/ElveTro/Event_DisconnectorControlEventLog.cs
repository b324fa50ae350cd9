/*
 * Reads an event profile from a meter over a serial DLMS link, shows its entries in a grid, can
 * clear the log on the meter, and exports the grid to Excel. A read first handshakes, then fetches
 * two counters into read-only text boxes and the list of captured columns. CreatLoadCurveGrid
 * turns that list into headers and fills the shared units and scales arrays, which
 * DisplayLoadProfile then uses to format each value of every buffer frame. The buffer request
 * covers all entries, an entry range or a time range, chosen by the radio buttons. Connection
 * settings are read from sys.cfg on each click, and the busy flag, set during a read, makes both
 * meter buttons ignore clicks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Excel = Microsoft.Office.Interop.Excel;
using Ini = IniFiles.IniFiles;
namespace ELVERIX.ElveTro
{
    public class Event_DisconnectorControlEventLog : Form
    {
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private DataGridView gridEvent;
        private Panel panel5;
        private NumericUpDown numEntryTo;
        private NumericUpDown numEntryFrom;
        private Label label1;
        private RadioButton rbSelectEntry;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        private Button btnExport;

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridEvent = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.numEntryTo = new System.Windows.Forms.NumericUpDown();
            this.numEntryFrom = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.rbSelectEntry = new System.Windows.Forms.RadioButton();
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
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEvent)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEntryTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEntryFrom)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridEvent);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(805, 562);
            this.panel1.TabIndex = 3;
            // 
            // gridEvent
            // 
            this.gridEvent.AllowDrop = true;
            this.gridEvent.AllowUserToAddRows = false;
            this.gridEvent.AllowUserToOrderColumns = true;
            this.gridEvent.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridEvent.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridEvent.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEvent.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEvent.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.gridEvent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEvent.Location = new System.Drawing.Point(0, 133);
            this.gridEvent.MultiSelect = false;
            this.gridEvent.Name = "gridEvent";
            this.gridEvent.ReadOnly = true;
            this.gridEvent.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.NullValue = "1212";
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEvent.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridEvent.RowHeadersVisible = false;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEvent.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.gridEvent.RowTemplate.Height = 23;
            this.gridEvent.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridEvent.Size = new System.Drawing.Size(805, 429);
            this.gridEvent.TabIndex = 111;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.numEntryTo);
            this.panel5.Controls.Add(this.numEntryFrom);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Controls.Add(this.rbSelectEntry);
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
            this.panel5.Location = new System.Drawing.Point(0, 43);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(805, 90);
            this.panel5.TabIndex = 110;
            // 
            // numEntryTo
            // 
            this.numEntryTo.Location = new System.Drawing.Point(279, 59);
            this.numEntryTo.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numEntryTo.Name = "numEntryTo";
            this.numEntryTo.Size = new System.Drawing.Size(124, 22);
            this.numEntryTo.TabIndex = 208;
            this.numEntryTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numEntryFrom
            // 
            this.numEntryFrom.Location = new System.Drawing.Point(127, 59);
            this.numEntryFrom.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numEntryFrom.Name = "numEntryFrom";
            this.numEntryFrom.Size = new System.Drawing.Size(124, 22);
            this.numEntryFrom.TabIndex = 207;
            this.numEntryFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(258, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 14);
            this.label1.TabIndex = 206;
            this.label1.Text = "to";
            // 
            // rbSelectEntry
            // 
            this.rbSelectEntry.AutoSize = true;
            this.rbSelectEntry.Location = new System.Drawing.Point(15, 61);
            this.rbSelectEntry.Name = "rbSelectEntry";
            this.rbSelectEntry.Size = new System.Drawing.Size(111, 18);
            this.rbSelectEntry.TabIndex = 205;
            this.rbSelectEntry.Text = "Read entry from";
            this.rbSelectEntry.UseVisualStyleBackColor = true;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(279, 33);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(124, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new System.Drawing.Point(516, 33);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(127, 33);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(124, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(419, 37);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(258, 37);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new System.Drawing.Point(516, 59);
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
            this.lbMaxRecord.Location = new System.Drawing.Point(418, 63);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(15, 35);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(108, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read time from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(805, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(114, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 31;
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
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(217, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 33;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // Event_DisconnectorControlEventLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(805, 562);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "Event_DisconnectorControlEventLog";
            this.Text = "Disconnector Control Event Log";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEvent)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEntryTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEntryFrom)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        /// <summary>
        /// Set only while btnReadMeter_Click talks to the meter; both meter button handlers return
        /// at once while it is true, which matters because the Application.DoEvents calls inside
        /// the read let further clicks run.
        /// </summary>
        private bool busy = false;
        /// <summary>
        /// Queried by CreatLoadCurveGrid for the item name, unit and scaler of each captured
        /// column.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Held as Form but cast to Main_ElveTro for each progress line written to its log.
        /// </summary>
        private Form main;
        /// <summary>
        /// Logical name of the profile object; every command built here packs it with
        /// format.OBISToString between the same leading 0007 and a per-request suffix.
        /// </summary>
        private string EventObis = "0.0.99.98.2.255";
        /// <summary>
        /// Unit and scaler per capture column, filled in column order by CreatLoadCurveGrid and
        /// read at the same index by DisplayLoadProfile, so the grid must be rebuilt before any
        /// rows are added.
        /// </summary>
        private string[] units = new string[10];
        private int[] scales = new int[10];

        /// <summary>
        /// m must be a Main_ElveTro because every log call casts main to it. canread and
        /// canwrite only enable the buttons.
        /// </summary>
        public Event_DisconnectorControlEventLog(Main_ElveTro m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer captions of the read and write buttons with the texts the Language
        /// lookup returns; the Export caption is left as it is.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
        }

        /// <summary>
        /// Runs once on Load, so the localized captions appear before the first click.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        #region 
        /// <summary>
        /// Rebuilds the grid columns from the capture-object list: a leading NO. column, then one
        /// column per element, each element being class id, hex OBIS and attribute joined by ';'.
        /// An empty first element, as an empty reply gives after the split on '&amp;', adds only
        /// NO. and leaves units and scales unchanged.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEvent.Columns.Clear();
            int columns = arrary.Length;
            gridEvent.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int i = 0; i < columns; i++)
            {
                string columntext = "";
                string[] indata = arrary[i].Split(';');
                string classid = indata[0];
                string obis = indata[1];
                string fullobis = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            fullobis += Convert.ToByte(obis.Substring(j * 2, 2), 16) + "-";
                            break;
                        case 1:
                            fullobis += Convert.ToByte(obis.Substring(j * 2, 2), 16) + ":";
                            break;
                        default:
                            fullobis += Convert.ToByte(obis.Substring(j * 2, 2), 16) + ".";
                            break;
                    }
                }
                obis = fullobis.Substring(0, fullobis.Length - 1);
                string attr = indata[2];

                string strSQL = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so that each value stays inside its SQL string
                // literal.
                strSQL = string.Format(strSQL, classid.Replace("'", "''"), obis.Replace("'", "''"), attr.Replace("'", "''"));
                DataTable DT = database.GetTable(strSQL);
                if (DT.Rows.Count != 0)
                {
                    string unit = DT.Rows[0]["Unit"].ToString();
                    string itemName = DT.Rows[0]["ItemName"].ToString();
                    // Units that are empty, the text null, DateTime, or contain Event or Relay are
                    // left out of the header; any other unit gives a header of the form
                    // ItemName(unit).
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Event") || unit.Contains("Relay")) columntext = itemName;
                    else columntext = itemName + "(" + unit + ")";
                    // The raw unit is stored even when the header omits it, because
                    // DisplayLoadProfile picks the value format from it.
                    units[i] = DT.Rows[0]["Unit"].ToString();
                    // The scaler must parse as a 16-bit integer; it is the power of ten that
                    // GetProfileData applies.
                    scales[i] = Convert.ToInt16(DT.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no matching row, the header is the dotted OBIS, and an empty unit with
                    // scaler 0 makes the value show unformatted.
                    columntext = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEvent.Columns.Add("Columns" + (i + 1).ToString(), columntext);
            }
        }

        /// <summary>
        /// Reads the event profile from the meter into the grid; each failed step logs the meter's
        /// error text and returns.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles IniFile = new IniFiles.IniFiles();
            // Port, timing, address and password settings are read fresh from sys.cfg on every
            // click.
            IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string s_port = IniFile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(IniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepms = Convert.ToInt32(IniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(IniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(IniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(IniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = IniFile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = IniFile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = IniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = IniFile.ReadStrValue("Config", "Password", "");

            #region Init 
            meter.SetCom(s_port, baudrate);
            // Both addresses are left-padded to two characters, so 5 becomes 05.
            meter.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            meter.Password = password;
            meter.HLSkey = null;
            meter.SleeppingTime = sleepms;
            meter.WaittingTime = WaitTime;
            #endregion

            string ret = "";
            FormatData fc = new FormatData();
            try
            {
                // busy is set inside the try, so the finally clears it whichever step returns
                // early.
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake must succeed before any command; on failure the ret text is also
                // shown in an error dialog.
                if (!meter.ShakingHand(ref ret))
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strItemValue = string.Empty;
                string strCmd = string.Empty;
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Suffix 0700 goes with the Entries in use label logged above; its decoded value
                // fills txtUsedRecord.
                strCmd = "0007" + format.OBISToString(EventObis) + "0700";
                meter.MeterCmd = strCmd;
                // DoEvents lets the form repaint the new log line before the read blocks.
                Application.DoEvents();
                strItemValue = meter.Read();
                if (strItemValue == "" || strItemValue == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = fc.GetDetailData_DLMS(strItemValue);

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                // The same request with suffix 0800, logged under the Profile entries label, fills
                // txtMaxRecord.
                strCmd = "0007" + format.OBISToString(EventObis) + "0800";
                meter.MeterCmd = strCmd;
                Application.DoEvents();
                strItemValue = meter.Read();
                if (strItemValue == "" || strItemValue == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = fc.GetDetailData_DLMS(strItemValue);

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Suffix 0300 returns the capture-object list, one column description per
                // '&'-separated element, which the grid needs before any buffer rows can be
                // formatted.
                strCmd = "0007" + format.OBISToString(EventObis) + "0300";
                meter.MeterCmd = strCmd;
                Application.DoEvents();
                strItemValue = meter.Read();
                if (strItemValue == "" || strItemValue == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    return;
                }

                strItemValue = fc.GetDetailData_DLMS(strItemValue);
                string[] columns = strItemValue.Split('&');
                CreatLoadCurveGrid(columns);
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int columncount = columns.Length;
                // All data uses suffix 0200; the entry and time options instead append a selection
                // after 0201.
                if (rbAllData.Checked) strCmd = "0007" + format.OBISToString(EventObis) + "0200";
                else
                {
                    if (rbSelectEntry.Checked)
                    {
                        // Entry numbers go in as 8 hex digits, so 300 becomes 0000012C; the
                        // NumericUpDown controls keep them between 0 and 999999.
                        strCmd = "0007" + format.OBISToString(EventObis) + "020102020406" +
                                 ((uint)numEntryFrom.Value).ToString("X8") + 
                                 "06" + ((uint)numEntryTo.Value).ToString("X8") + "120001120000";
                    }
                    else
                    {
                        // Each time bound is packed as the year in 4 hex digits, then month, day,
                        // weekday, hour and minute in 2 each, then ten zero digits; seconds from
                        // the picker are dropped.
                        int y = dtTimeFrom.Value.Year;
                        int m = dtTimeFrom.Value.Month;
                        int d = dtTimeFrom.Value.Day;
                        // DayOfWeek counts Sunday as 0, so the replace turns 00 into 07 and leaves
                        // Monday to Saturday as 01 to 06.
                        string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string StartDate = y.ToString("X4") + m.ToString("X2") + d.ToString("X2") + week +
                                           dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") +
                                           "0000000000";
                        y = dtTimeTo.Value.Year;
                        m = dtTimeTo.Value.Month;
                        d = dtTimeTo.Value.Day;
                        week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string EndDate = y.ToString("X4") + m.ToString("X2") + d.ToString("X2") + week +
                                           dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") +
                                           "0000000000";
                        string Range = "010204020412000809060000010000FF0F02120000090C" + StartDate + "090C" + EndDate + "0100";
                        strCmd = @strCmd = "0007" + format.OBISToString(EventObis) + "0201" + Range;
                    }
                }
                meter.MeterCmd = strCmd;
                Application.DoEvents();

                // GlobalFlag is passed by reference to ReadLoadProfile, and the loop keeps
                // requesting frames while the call leaves it true.
                bool GlobalFlag = true;
                bool NextFrame = false;
                int Count = 1;
                stop = false;

                while (GlobalFlag)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // Only the first call passes NextFrame false; Count also tells
                    // DisplayLoadProfile which frame carries the length header.
                    if (Count == 1) NextFrame = false;
                    else NextFrame = true;
                    strItemValue = meter.ReadLoadProfile(ref GlobalFlag, NextFrame);

                    if (strItemValue == "" || strItemValue == null)
                    {
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of exactly 0100 is logged as success and ends the read without
                    // adding rows.
                    if (strItemValue == "0100")
                    {
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    DisplayLoadProfile(strItemValue, Count);
                    Count++;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the port is
                // closed and the form usable again.
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Decodes one frame of buffer data and appends one grid row per entry. On the first frame,
        /// the hex text starts with two digits and then a length byte, and a length of zero means
        /// there are no entries to show.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string str = "";
            if (index == 1)
            {
                int length = Convert.ToInt16(data.Substring(2, 2), 16);
                if (length == 0) return;
                // A length above 128 gives the count of further length bytes, which are skipped as
                // well: 82 gives 130, so 4 + 2 * 2 = 8 characters are cut.
                if (length > 128)
                {
                    int checkLEN = length - 128;
                    data = data.Substring(4 + checkLEN * 2);
                }
                else data = data.Substring(4);
            }
            str = format.GetDetailData_DLMS(data);
            string[] pages = str.Split('&');

            // The decoded text is split into entries on '&' and into values on ';', and value k is
            // formatted by units[k] and scales[k] in the order CreatLoadCurveGrid recorded.
            for (int i = 0; i < pages.Length; i++)
            {
                int rowindex = gridEvent.Rows.Count;
                string row = pages[i];
                string[] values = row.Split(';');
                string[] items = new string[values.Length + 1];
                for (int j = 0; j < values.Length + 1; j++)
                {
                    // The NO. cell continues from the rows already in the grid, so numbering
                    // carries across frames.
                    if (j == 0) items[j] = (rowindex + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            items[j] = format.FormatDateTime(values[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Event"))
                        {
                            // Event codes are shown through the Language table under EventList
                            // followed by the code; an empty lookup falls back to the raw code.
                            items[j] = lang.GetLanguage("EventList" + values[j - 1]);
                            if (items[j] == "") items[j] = values[j - 1];
                        }
                        else if (units[j - 1].Contains("Relay"))
                        {
                            items[j] = GetRelayString(values[j - 1]);
                        }
                        else
                        {
                            items[j] = GetProfileData(values[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEvent.Rows.Add(items);
                // Moving the current cell to the new row keeps the latest entry in view while
                // frames arrive.
                gridEvent.CurrentCell = gridEvent.Rows[rowindex].Cells[0];
            }
        }

        /// <summary>
        /// Maps relay states 0, 1 and 2 to text and returns any other value as given; the input
        /// must parse as a 16-bit integer.
        /// </summary>
        private string GetRelayString(string s)
        {
            string ret = "";
            switch (Convert.ToInt16(s))
            {
                case 0:
                    ret = "Disconnected";
                    break;
                case 1:
                    ret = "Connected";
                    break;
                case 2:
                    ret = "Ready for reconnection";
                    break;
                default:
                    ret = s;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Applies the scaler as a power of ten: 12345 with scaler -2 gives 123.45, and with 3
        /// gives 12345000. With scaler 0 the text is returned untouched, so non-numeric values pass
        /// through.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string ret = data;
            if (scaler != 0)
            {
                ret = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Clears the event log on the meter after a confirmation whose default button is No.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            if (MessageBox.Show("Do you want to clear all event ?", "Warning", 
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, 
                                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            IniFiles.IniFiles IniFile = new IniFiles.IniFiles();
            IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string s_port = IniFile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(IniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepms = Convert.ToInt32(IniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(IniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(IniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(IniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = IniFile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = IniFile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = IniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = IniFile.ReadStrValue("Config", "Password", "");

            #region Init 
            meter.SetCom(s_port, baudrate);
            meter.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            meter.Password = password;
            meter.HLSkey = null;
            meter.SleeppingTime = sleepms;
            meter.WaittingTime = WaitTime;
            #endregion

            string ret = "";

            try
            {
                this.Cursor = Cursors.WaitCursor;

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!meter.ShakingHand(ref ret))
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strPara = string.Empty;
                string strDate = string.Empty;
                string strCmd = string.Empty;

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "Clear event......");
                // WriteOrAction, MeterCmd and WriteData together set up the request before Write
                // sends it; the command uses suffix 0100 on the same profile object.
                meter.WriteOrAction = 2;
                meter.MeterCmd = "0007" + format.OBISToString(EventObis) + "0100";
                meter.WriteData = "0F00";
                bool bRet = meter.Write();
                // A failed clear is only logged; unlike a failed handshake, it shows no dialog.
                if (!bRet)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, 
                                                               lang.GetLanguage("Failure") +
                                                               "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                }
                else ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // As in the read, the meter is reset, the port closed and the cursor restored on
                // every exit.
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Passes the grid as shown to ExportFileTool.SaveToExcel; the finally restores the cursor
        /// even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridEvent);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
