/*
 * Reads and writes a meter's switch-event filter and reads its switch-event log over a serial
 * link, using a Protocol object in its DLMS mode with port and meter settings taken from sys.cfg.
 * On load, the filter grid is filled from the Filter_SwitchEvent table. Read handshakes, can
 * refresh the checkboxes from the meter's filter bit pattern, and, when Event Log is checked,
 * reads the entry counts, the column list and then the log blocks. CreatLoadCurveGrid must run
 * before DisplayLoadProfile, because it fills the units and scales arrays that DisplayLoadProfile
 * uses to format each field by column position. Write and Export both encode the checked rows with
 * GetFilterString: one sends it to the meter, the other saves it through CfgFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using IniFiles;
using System.Text.RegularExpressions;

namespace ELVERIX.BELLAFEN
{
    /// <summary>
    /// Child form owned by a Main_BELLAFEN window; every progress, success and failure message from
    /// the read and write handlers goes to that window's rich-text log.
    /// </summary>
    public class SwitchEvent : Form
    {
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel3;
        private DataGridView gridFilter;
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
        private Button btnWriteMeter;
        private Button btnExport;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
        private DataGridViewCheckBoxColumn LogFilter;
        private DataGridViewTextBoxColumn EventCode;
        private DataGridViewTextBoxColumn Description;
        private Button btnExportCfg;
        private Button btnStop;
        private System.ComponentModel.IContainer components = null;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Used only to show the handshake error text when connecting fails.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared when a read or write starts and set by the Stop button; the read loop checks it
        /// after each Application.DoEvents call, which is what lets the Stop click be processed
        /// during a read.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database= new Database.DatabaseTool(DatabaseFunc.Kind);

        string _metertype = "";
        /// <summary>
        /// Stored as Form but cast to Main_BELLAFEN at every log call, so it must be the window
        /// passed to the constructor.
        /// </summary>
        Form main;
        #region "加载数据相关"
        /// <summary>
        /// Separate from the format field; this instance parses and formats the log blocks in
        /// DisplayLoadProfile.
        /// </summary>
        FormatData formatData = new FormatData();
        /// <summary>
        /// Unit text per log column, indexed by column position minus one, written by
        /// CreatLoadCurveGrid and read by DisplayLoadProfile to choose how each field is shown.
        /// </summary>
        string[] units = new string[30];
        /// <summary>
        /// Power-of-ten scaler per log column, filled alongside units; 0 means the raw value is
        /// shown.
        /// </summary>
        int[] scales = new int[30];
        #endregion

        /// <summary>
        /// Disposes the component container that owns the context menu, then lets the base form
        /// release its controls.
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
        /// Builds the control tree: a button strip docked at the top, and a tab control with a
        /// filter grid on one tab and, on the other, the event-log grid below a panel with range
        /// and count controls. It also attaches the Select all and Clear all context menu to the
        /// filter grid and hooks the click handlers and the Load event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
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
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.Location = new System.Drawing.Point(3, 70);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.NullValue = "1212";
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.gridEventLog.RowHeadersVisible = false;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle12.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = dataGridViewCellStyle12;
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
            this.btnStop.TabIndex = 94;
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
            this.btnExportCfg.TabIndex = 93;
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
            // SwitchEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "SwitchEvent";
            this.Text = "Switch Event";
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

        /// <summary>
        /// The flags decide whether Read and Write can be clicked at all; each handler later
        /// switches only its own button off and back on while it runs.
        /// </summary>
        public SwitchEvent(Main_BELLAFEN m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the built-in captions, some of them Chinese, with strings from the Language
        /// table, including the filter grid's column headers, which are looked up by column name.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("SwitchEvent");
            this.btnExport.Text = lang.GetLanguage("ExportLog");
            this.btnExportCfg.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.tabControl1.TabPages[0].Text = lang.GetLanguage("EventFilter");
            this.tabControl1.TabPages[1].Text = lang.GetLanguage("EventLog");
            this.ckEventLog.Text = lang.GetLanguage("EventLog");
            this.ckEventFilter.Text = lang.GetLanguage("EventFilter");
            this.gridFilter.Columns["LogFilter"].HeaderText = lang.GetLanguage("LogFilter");
            this.gridFilter.Columns["EventCode"].HeaderText = lang.GetLanguage("EventCode");
            this.gridFilter.Columns["Description"].HeaderText = lang.GetLanguage("Description");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.rbAllData.Text = lang.GetLanguage("AllData");
        }

        /// <summary>
        /// Order matters: captions are localized before LoadFilter fills the descriptions, and both
        /// section boxes start checked, so a plain Read fetches both the filter and the log.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            // Making every column non-sortable keeps the rows in the EventCode order produced by
            // LoadFilter when a header is clicked.
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {

                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Adds one filter row per event code from the rows not marked ThreePhase, ordered by
        /// EventCode.
        /// </summary>
        private void LoadFilter()
        {
            DataTable Table = database.GetTable("Select * from Filter_SwitchEvent  Where ThreePhase=false Order by EventCode");
            // Tracks the index of the row just added; this matches because the grid starts with no
            // rows.
            int i = 0;
            foreach (DataRow row in Table.Rows)
            {
                gridFilter.Rows.Add();
                // Only the stored text "1" counts as enabled; any other value, including an empty
                // one, leaves the box unchecked.
                if (row["LogFilter"].ToString()== "1")
                    gridFilter.Rows[i].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[i].Cells["LogFilter"].Value = false;
                gridFilter.Rows[i].Cells["EventCode"].Value = row["EventCode"].ToString();
                // The description comes from the language key "SwitchEvent" followed by the code,
                // for example "SwitchEvent5" for code 5.
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("SwitchEvent" + row["EventCode"].ToString());
                i++;
            }
        }

        /// <summary>
        /// Handshakes with the meter, then runs the filter read and the log read in order, each
        /// only when its box is checked; any failed step logs the error and returns, and the
        /// finally block still resets the meter, closes the port and restores the button and
        /// cursor.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Each setting has a default used when sys.cfg lacks it, such as COM1 at 1200 baud
            // with a 1500 ms wait.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = inif.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 times = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol1 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            //添加对485的支持
            protocol1.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string metercode = inif.ReadStrValue("Config", "MeterNo", "");
            string addr = inif.ReadStrValue("Config", "PriAddr", "17");
            string mac = inif.ReadStrValue("Config", "MeterAddr", "");
            string ekey = inif.ReadStrValue("Config", "Password", "");

            protocol1.SetCom(port, baudrate);
            // Short addresses are zero-padded to two characters, so a stored address of "7" is
            // sent as "07".
            protocol1.SetPara(addr.PadLeft(2, '0'), mac.PadLeft(2, '0'), metercode);
            protocol1.Password = ekey;
            protocol1.HLSkey = null;
            protocol1.SleeppingTime = sleeptime;
            protocol1.WaittingTime = waitTime;


            string errorinfo = "";
            // 创建OBIS转换数据串类
            FormatData formatdata = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Handshake failure is both logged and shown in a dialog; the later steps only log
                // their failures.
                if (!protocol1.ShakingHand(ref errorinfo))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol1.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorinfo));
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string fromdate = string.Empty;
                string odata = string.Empty;
                string classid = string.Empty;
                string OBIS = string.Empty;
                // Reads the meter's filter pattern and rewrites every checkbox from it, overriding
                // whatever the user had ticked.
                if (ckEventFilter.Checked)
                {
                    classid = "0001";
                    OBIS = formatdata.OBISToString("0.0.96.11.132.255");
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    odata = classid + OBIS + "0200";
                    protocol1.MeterCmd = odata;
                    Application.DoEvents();
                    fromdate = protocol1.Read();
                    if (fromdate == "" || fromdate == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol1.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                       
                    // Everything after the first "04820100" marker is treated as the hex bit
                    // pattern; GetFilterString writes the same marker ahead of its pattern, so
                    // written settings read back into the same boxes.
                    string[] tt = Regex.Split(fromdate, "04820100", RegexOptions.IgnoreCase);
                    fromdate = "";
                    // 解析数据格式
                    for (int i = 0; i < tt[1].Length / 2; i++)
                    {
                        // Each hex byte becomes eight binary digits, most significant bit first;
                        // "A0" becomes "10100000".
                        byte x = Convert.ToByte(tt[1].Substring(2 * i, 2), 16);
                        fromdate += Convert.ToString(x, 2).PadLeft(8, '0');
                    }
                    tt[1] = fromdate;
                    foreach (DataGridViewRow row in gridFilter.Rows)
                    {
                        // The event code is used as a position in the bit string: with
                        // "10100000…", codes 0 and 2 are checked and code 1 is cleared.
                        byte i=Convert.ToByte( row.Cells["EventCode"].Value.ToString());
                        if (tt[1].Substring(i,1) == "1")
                            row.Cells["LogFilter"].Value = true;
                        else row.Cells["LogFilter"].Value = false;
                    }
                }

                // Returning here still runs the finally block, so the meter is reset and the port
                // closed even when only the filter was read.
                if (!ckEventLog.Checked)return;
                classid = "0007";
                OBIS = formatdata.OBISToString("0.0.99.98.2.255");
                //查询已使用个数
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // The returned text goes into the Entries in use box, as the existing comment
                // notes; the next request fills the Profile entries box.
                odata = classid + OBIS + "0700";
                protocol1.MeterCmd = odata;
                Application.DoEvents();
                fromdate = protocol1.Read();
                if (fromdate == "" || fromdate == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol1.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatdata.GetDetailData_DLMS(fromdate);
                
                //查询最大profile个数
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                odata = classid + OBIS + "0800";
                protocol1.MeterCmd = odata;
                Application.DoEvents();
                fromdate = protocol1.Read();
                if (fromdate == "" || fromdate == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol1.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatdata.GetDetailData_DLMS(fromdate);

                //读通道信息
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The column list comes back as '&'-separated entries, each with ';'-separated
                // class id, hex OBIS and attribute; the grid columns and the units and scales
                // arrays must be built from it before any data block is shown.
                odata = classid + OBIS + "0300";
                protocol1.MeterCmd = odata;
                Application.DoEvents();
                fromdate = protocol1.Read();
                if (fromdate == "" || fromdate == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol1.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                fromdate = formatdata.GetDetailData_DLMS(fromdate);
                string s = fromdate;
                string[] words = s.Split('&');
                CreatLoadCurveGrid(words);
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //抄读Profile profile
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");               
                int n = words.Length;
                // All data asks for the whole log; otherwise the request carries a from/to range
                // built from the two date pickers.
                if (rbAllData.Checked)
                    odata = classid + OBIS + "0200";
                else
                {
                    string sb2;
                    string sb3;
                    int year, month, day;
                    string dayOfWeek;

                    //设置开始时间
                    year = dtTimeFrom.Value.Year;
                    month = dtTimeFrom.Value.Month;
                    day = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0; after padding to "00" it is replaced by "07",
                    // while Monday stays "01".
                    dayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each part is hex-encoded at a fixed width, for example hour 13 as "0D" and
                    // minute 45 as "2D", followed by a fixed tail of zero digits.
                    sb2 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek
                          + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2")  + "0000000000";

                    //set endtime
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    sb3 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek
                          + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2")  +  "0000000000";

                    // The two encoded times are placed into a fixed descriptor, start first and
                    // end second.
                    string sb = "010204020412000809060000010000FF0F02120000090C" + sb2 + "090C" + sb3 + "0100" ;

                    odata = classid + OBIS + "0201" + sb;
                }
                protocol1.MeterCmd = odata;
                Application.DoEvents();
                // hasNext is updated by ReadLoadProfile through its ref argument, so the loop runs
                // until the meter reports no further block, Stop is pressed, or a block fails.
                bool hasNext = true;
                bool txtChange = false;
                int i1 = 1;
                stop = false;
                while (hasNext)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
  
                    // Only the first call passes false; every later block passes true.
                    if (i1 == 1)
                        txtChange = false;
                    else txtChange = true;
                    fromdate = protocol1.ReadLoadProfile(ref hasNext, txtChange);
                    if (fromdate == "" || fromdate == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol1.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    // A response of exactly "0100" ends the read as a success without adding any
                    // rows.
                    if (fromdate == "0100")
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // The block number is passed through so DisplayLoadProfile strips the length
                    // header from the first block only.
                    DisplayLoadProfile(fromdate, i1);
                    i1++;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, so the port is
                // not left open.
                protocol1.ResetMeter();
                protocol1.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Parses one block of log data and appends one grid row per record, numbering rows from
        /// the grid's current row count so numbering continues across blocks.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string a = "";
            if (index == 1)
            {
                // The second byte is a length; values above 128 give in their low part the count
                // of further length bytes to skip, so 0x82 means k = 2 and the data starts 4 + 2·2
                // = 8 characters in.
                int dlength = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero length means an empty log, and nothing is added.
                if (dlength == 0) return;
                if (dlength > 128)
                {
                    int k = dlength - 128;
                    data = data.Substring(4 + k * 2);
                }
                else data = data.Substring(4);
            }

            // GetDetailData_DLMS returns records separated by '&' and fields within a record
            // separated by ';'.
            a = formatData.GetDetailData_DLMS(data);
            string t = a;
            string[] words = t.Split('&');
            // 记录数
            int i = 0;

            for (i = 0; i < words.Length; i++)
            {
                //显示序号
                int index1 = gridEventLog.Rows.Count;
                //获取行数据
                string s = words[i];
                string[] tt = s.Split(';');
                string[] val = new string[tt.Length + 1];
                for (int j = 0; j < tt.Length + 1; j++)
                {
                    // Column 0 holds the row number, so field j-1 goes to column j and uses
                    // units[j-1] and scales[j-1].
                    if (j == 0) val[j] = (index1 + 1).ToString();
                    else
                    {
                        // 日期在前面处理
                        if (units[j-1] == "DateTime")
                        {
                            val[j] = formatData.FormatDateTime(tt[j - 1], true, false);
                        }
                        // 第一行总状态字只需要显示16进制字符串
                        else if (units[j-1].Contains("Status") || units[j-1] == "version")
                            val[j] = tt[j - 1];
                        else if (units[j-1] == "Event")
                        {
                            // Event codes are shown through the same "SwitchEvent" language keys
                            // as the filter grid; the raw code is kept when no text is found.
                            val[j] = lang.GetLanguage("SwitchEvent" + tt[j - 1]);
                            if (val[j] == "")
                                val[j] = tt[j - 1];
                        }
                        else
                        {
                            // 需要去获取单位和Scaler
                            val[j] = GetProfileData(tt[j - 1], scales[j-1], units[j-1]);
                        }

                    }
                }
                // Moving the current cell to the new row scrolls the grid to the latest record.
                gridEventLog.Rows.Add(val);
                gridEventLog.CurrentCell = gridEventLog.Rows[index1].Cells[0];
            }
        }

        /// <summary>
        /// Returns the text unchanged when the scaler is 0; otherwise multiplies the integer by ten
        /// to the scaler, so "1234" with scaler -2 becomes "12.34".
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string val = data;
            if (scaler != 0)
            {
                val = ((Convert.ToInt64(data) * (Math.Pow(10, scaler)))).ToString();
            }
            return val;
        }

        /// <summary>
        /// Formats a decimal code as four hex digits with a 0x prefix, so "10" becomes "0x000A",
        /// then returns the Event table description for it, or the formatted code when no row
        /// matches.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable table = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (table.Rows.Count == 0)
                return code;
            else return table.Rows[0]["Description"].ToString();

        }

        /// <summary>
        /// Rebuilds the log grid's columns from the column list and records each column's unit and
        /// scaler for DisplayLoadProfile.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int n = arrary.Length;
            // The row number column is added first, so column i + 1 shows field i; an empty first
            // entry leaves only this column.
            gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int i = 0; i < n; i++)
            {
                string showName = "";
                string s = arrary[i];
                string[] tt = s.Split(';');
                string Cid = tt[0];
                string mac = tt[1];
                // 格式mac地址
                string mac2 = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            mac2 += Convert.ToByte(mac.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            mac2 += Convert.ToByte(mac.Substring(2 * j, 2), 16) + ":";
                            break;
                        default: mac2 += Convert.ToByte(mac.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                mac = mac2.Substring(0,mac2.Length-1);
                string At = tt[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes in the class id and attribute are doubled before they go into the query
                // text.
                sql = string.Format(sql, Cid.Replace("'", "''"), mac, At.Replace("'", "''"));
                DataTable ss = database.GetTable(sql);
                if (ss.Rows.Count != 0)
                {
                    string at = ss.Rows[0]["Unit"].ToString();
                    string at1 = lang.GetLanguage("proFileItem" + ss.Rows[0]["Item"].ToString());
                    // Units that are placeholders, dates, status words, events or versions are
                    // left out of the header; others are appended in parentheses, for example
                    // "Energy(kWh)".
                    if (at == "null" || at == "" || at == "DateTime" || at.Contains("Status") || at == "Event"||at=="version")
                        showName = at1;
                    else showName = at1 + "(" + at + ")";

                    // Columns found in ProfileItems record their unit and scaler. Other positions
                    // get an empty unit and a scaler of 0, so the raw value is shown.
                    units[i] = ss.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(ss.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Columns with no ProfileItems row are headed by their OBIS text.
                    showName = mac;
                    units[i] = "";
                    scales[i] = 0;
                }

                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), showName);
            }

        }

        /// <summary>
        /// Handshakes, then sends the encoded filter pattern when Event Filter is checked; a failed
        /// write is logged and the finally block still resets the meter and closes the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // 函数说明，向表中写对象属性数据
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = inif.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 times = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol1 = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            //添加对485的支持
            protocol1.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string metercode = inif.ReadStrValue("Config", "MeterNo", "");
            string addr = inif.ReadStrValue("Config", "PriAddr", "17");
            string mac = inif.ReadStrValue("Config", "MeterAddr", "");
            string ekey = inif.ReadStrValue("Config", "Password", "");

            protocol1.SetCom(port, baudrate);
            protocol1.SetPara(addr.PadLeft(2, '0'), mac.PadLeft(2, '0'), metercode);
            protocol1.Password = ekey;
            protocol1.HLSkey = null;
            protocol1.SleeppingTime = sleeptime;
            protocol1.WaittingTime = waitTime;


            string errorinfo = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;

                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol1.ShakingHand(ref errorinfo))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol1.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorinfo));
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                
                string fromdate = string.Empty;
                string odata = string.Empty;
                string wdata = string.Empty;
                // The loop runs once, for i = 0; if Event Filter is unchecked, continue skips the
                // write and the handler ends with only the handshake done.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    #region "日常事件日志"

                    if (i == 0)
                    {
                        if (ckEventFilter.Checked)
                        {
                            odata = "0001" + format.OBISToString("0.0.96.11.132.255") + "0200";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                            wdata = GetFilterString();
                            // Set before MeterCmd and WriteData, so Write sends the data as a
                            // write.
                            protocol1.WriteOrAction = 1;
                        }
                        else continue;
                    }

                    #endregion

                    protocol1.MeterCmd = odata;
                    protocol1.WriteData = wdata;
                    bool result = protocol1.Write();
                    if (!result)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol1.ReturnErrorInfo) + ")" + "\r");
                        // A failure is only logged; no dialog is shown and the finally block still
                        // runs.
                        continue;
                    }
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                protocol1.ResetMeter();
                protocol1.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;

            }
        }

        /// <summary>
        /// Encodes the filter grid as two 256-bit patterns: the first holds the checked event
        /// codes, the second stays all zeros.
        /// </summary>
        private string GetFilterString()
        {
            string rt = "";
            // PadLeft on a one-character "0" gives exactly 256 characters, one per possible
            // byte-sized event code.
            string p1 = "0".PadLeft(256, '0');// 0:禁止，1允许
            string p2 = "0".PadLeft(256, '0');// 0:禁止，1允许
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                byte ss =Convert.ToByte( row.Cells["EventCode"].Value.ToString());
                // Sets the character at the event code's position to "1"; with codes 0 and 2
                // checked, the first eight characters become "10100000".
                if (Convert.ToBoolean(row.Cells["LogFilter"].Value) == true)
                    p1 = p1.Substring(0, ss) + "1" + p1.Substring(ss + 1);
            }
            string p1et = "";
            // Packs each group of eight characters into a byte, most significant first, so
            // "10100000" becomes "A0" and the whole pattern becomes 64 hex digits.
            for (int i = 0; i < 32; i++)
            {
                string ata = p1.Substring(8 * i, 8);
                byte s = Convert.ToByte(ata, 2);
                p1et += s.ToString("X2");
            }
            // The first pattern follows a fixed header whose last four bytes are the same marker
            // that the read side splits on.
            rt = "010204820100" + p1et;
            p1et = "";
            for (int i = 0; i < 32; i++)
            {
                string ata = p2.Substring(8 * i, 8);
                byte s = Convert.ToByte(ata, 2);
                p1et += s.ToString("X2");
            }
            // The all-zero second pattern is appended after the same marker.
            rt += "04820100" + p1et;
            return rt;
        }

        /// <summary>
        /// Saves the log grid as it is on screen, with the columns and rows from the last read; the
        /// cursor is restored even if saving throws.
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
        /// Column 0 is the LogFilter checkbox column, so this ticks every event; the change reaches
        /// the meter only through Write or Export.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                row.Cells[0].Value = true;
            }
        }

        /// <summary>
        /// Unticks every event in column 0; GetFilterString then yields an all-zero first pattern.
        /// </summary>
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                row.Cells[0].Value = false;
            }
        }

        /// <summary>
        /// Writes the same command and filter data that Write would send into a configuration file,
        /// without contacting the meter.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList sl = new ArrayList();
                string odata = string.Empty;
                string wdata = string.Empty;
                string classname = string.Empty;                
                // The first line holds the form caption after a '#' marker.
                sl.Add("#" + this.Text);
                string clsname="";
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    int wts = 1;
                    switch (i)
                    {
                         //日常事件日志
                        case 0:
                            if (ckEventFilter.Checked)
                            {
                                odata = "0001" + format.OBISToString("0.0.96.11.132.255") + "0200";
                                wdata = GetFilterString();
                                wts = 1;
                                clsname = ckEventFilter.Text;
                            }
                            else continue;
                            break;
                         //事件日志
                        case 1:
                            if (ckEventLog.Checked)
                            {
                                odata = "0007" + format.OBISToString("0.0.99.98.2.255") + "0100";
                                wdata = "0F00";
                                wts = 2;
                                clsname = ckEventLog.Text;
                            }
                            else continue;
                            break;
                        
                    }
                    // Each entry is one line with '*'-separated command, data, section caption and
                    // a count of 1 or 2.
                    sl.Add("#*" + odata + "*" + wdata + "*" + clsname + "*" + wts);
                }
                CfgFile cfg = new CfgFile();
                // CfgFile.Save receives the collected lines; with Event Filter unchecked only the
                // caption line is saved.
                cfg.Save(sl);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Only sets the flag; the running read stops at its next loop check, after the current
        /// block is shown.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

    }
}
