/*
 * Shows and transfers a meter's communication event filter and event log over a DLMS connection
 * configured in sys.cfg. At load, the filter grid is filled from the Filter_CommunicationEvent
 * table. The Read button performs a handshake with the meter and can pull the filter bit mask into
 * the grid's check boxes. It then reads the entry counts, the list of logged columns and the log
 * records, which CreatLoadCurveGrid and DisplayLoadProfile turn into grid columns and rows. The
 * Write button and the configuration export both encode the check boxes through GetFilterString.
 * The units and scales arrays carry per-column formatting from column creation to row display, so
 * columns must exist before rows, and the shared stop flag lets the Stop button end a running
 * loop.
 */
using System;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using Database;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using ELVERIX;
using ELVERIX.Properties;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ELVERIX.ZenleTo
{
    /// <summary>
    /// A WinForms dialog whose owner must be a Main_ZenleTo. No port stays open between clicks,
    /// because each meter action creates, opens and closes its own Protocol instance.
    /// </summary>
    public class CommunicationEvent : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView gridFilter;
        private System.Windows.Forms.CheckBox ckEventFilter;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox ckEventLog;
        private System.Windows.Forms.DataGridView gridEventLog;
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
        /// <summary>
        /// Translates resource keys into UI text; DisplayLoadProfile treats an empty result as a
        /// missing translation.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExport;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
        private DataGridViewCheckBoxColumn LogFilter;
        private DataGridViewTextBoxColumn EventCode;
        private DataGridViewTextBoxColumn Description;
        /// <summary>
        /// Shows the error dialog when a handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private Button btnExportCfg;
        private Button btnStop;
        /// <summary>
        /// Set by the Stop button and polled in the read and write loops. Each meter action clears
        /// it when it starts, so a Stop click before starting has no effect.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the filter list, of the profile item definitions used for column headers,
        /// units and scalers, and of event descriptions.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        /// <summary>
        /// Typed as Form but cast to Main_ZenleTo for every line written to the main window's log.
        /// </summary>
        private Form main;
        /// <summary>
        /// main must be a Main_ZenleTo, because every log line casts it to that type. The flags
        /// only enable or disable the two meter buttons.
        /// </summary>
        public CommunicationEvent(Main_ZenleTo m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons enabled below are created inside it.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region 窗口关闭时要释放重用资源
        /// <summary>
        /// Releases the designer container, which owns the context menu; the grids and other
        /// controls go with base.Dispose through the control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Builds the layout: a top bar with the Read, Write, log export, configuration export and
        /// Stop buttons, above a two-tab control. One tab holds the filter grid with its
        /// right-click menu; the other holds the range choice, the entry counters and the log grid.
        /// The captions set here are replaced at load by GetLocalLanguage, and the Load handler
        /// wired near the end starts the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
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
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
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
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridFilter.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridFilter.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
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
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.Location = new System.Drawing.Point(3, 70);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.NullValue = "1212";
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridEventLog.RowHeadersVisible = false;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = dataGridViewCellStyle8;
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
            this.rbSelectTime.Location = new System.Drawing.Point(108, 11);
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
            this.btnStop.Image = ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(423, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 87;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(320, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 86;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = ELVERIX.Properties.Resources.excel;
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
            this.btnWriteMeter.Image = ELVERIX.Properties.Resources.png_1130;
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
            this.btnReadMeter.Image = ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // CommunicationEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "CommunicationEvent";
            this.Text = "Communication Event";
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

        #region 本地语言化
        /// <summary>
        /// Replaces the designer captions with translated text. Tabs are addressed by position, so
        /// reordering them changes which caption each one gets. The check box texts are also reused
        /// as log captions and as export item names.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("CommunicationEvent");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventFilter");
            tabControl1.TabPages[1].Text = lang.GetLanguage("EventLog");
            ckEventLog.Text = lang.GetLanguage("EventLog");
            ckEventFilter.Text = lang.GetLanguage("EventFilter");
            gridFilter.Columns["LogFilter"].HeaderText = lang.GetLanguage("LogFilter");
            gridFilter.Columns["EventCode"].HeaderText = lang.GetLanguage("EventCode");
            gridFilter.Columns["Description"].HeaderText = lang.GetLanguage("Description");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }
        #endregion

        #region panel事件
        /// <summary>
        /// Order matters: captions come first, then LoadFilter fills the grid, and only then are
        /// both boxes ticked, so the filter and the log are read by default.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            // Sorting is switched off so the rows keep the EventCode order produced by the query.
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {
                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        #endregion

        #region Filter信息处理
        /// <summary>
        /// Adds one grid row per database row, in event code order. The counter i matches the new
        /// row's index only because the grid is empty when this runs at load.
        /// </summary>
        private void LoadFilter()
        {
            DataTable data = database.GetTable("Select * from Filter_CommunicationEvent  Where ThreePhase=false Order by EventCode");
            int i = 0;
            foreach (DataRow row in data.Rows)
            {
                gridFilter.Rows.Add();
                // Only the exact text 1 ticks the box; any other stored value, including an empty
                // one, leaves it cleared.
                if (row["LogFilter"].ToString() == "1") gridFilter.Rows[i].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[i].Cells["LogFilter"].Value = false;
                gridFilter.Rows[i].Cells["EventCode"].Value = row["EventCode"].ToString();
                // The description key is CommunicationEvent plus the code, the same key
                // DisplayLoadProfile uses for Event columns.
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("CommunicationEvent" + row["EventCode"].ToString());
                i++;
            }
        }
        #endregion

        #region 读表

        /// <summary>
        /// Runs the whole read in sequence on the UI thread: handshake, the optional filter read,
        /// then, if the log box is ticked, the two counters, the column list and the records. Any
        /// failed step logs the error and returns, and the finally block still resets the meter,
        /// closes the port and re-enables the button.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Port settings and meter addresses come from sys.cfg beside the executable, with the
            // shown defaults when a key is missing; a non-numeric value makes Convert throw before
            // the port is opened.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudRate);
            // Both addresses are left-padded to two characters, so a stored 5 is sent as 05.
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;
            string strResult = "";
            FormatData format = new FormatData();
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //Shake hand
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, the translated strResult is also shown in a dialog, in addition to
                // the log line.
                if (!protocol.ShakingHand(ref strResult))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strResult));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string ret = string.Empty;
                string service = string.Empty;
                string strOBIS = string.Empty;
                if (ckEventFilter.Checked)
                {
                    #region 事件过滤器
                    service = "0001";
                    strOBIS = format.OBISToString("0.0.96.11.135.255");
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    // Each request is the service code, the OBIS text from OBISToString and a
                    // suffix, concatenated as hex text.
                    cmd = service + strOBIS + "0200";
                    protocol.MeterCmd = cmd;
                    Application.DoEvents(); //加入当前进程让系统接受其他响应

                    ret = protocol.Read();
                    // An empty reply and a null reply both count as failure and end the read.
                    if (ret == "" || ret == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The reply is cut at the marker and the second piece is taken as the mask, so
                    // the marker must be present for index 1 to exist.
                    string[] aryRcDataBlock = Regex.Split(ret, "04820100", RegexOptions.IgnoreCase);
                    ret = "";
                    // Every two hex digits become eight binary digits, most significant bit first,
                    // so A0 becomes 10100000.
                    for (int i = 0; i < aryRcDataBlock[1].Length / 2; i++)
                    {
                        byte b = Convert.ToByte(aryRcDataBlock[1].Substring(2 * i, 2), 16);
                        ret += Convert.ToString(b, 2).PadLeft(8, '0');
                    }
                    aryRcDataBlock[1] = ret;
                    foreach (DataGridViewRow row in gridFilter.Rows)
                    {
                        // Bit position equals event code: code 2 reads the third character, which
                        // is the 0x20 bit of the first byte. Codes must fit in a byte and lie
                        // within the received bits.
                        byte code = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                        if (aryRcDataBlock[1].Substring(code, 1) == "1") row.Cells["LogFilter"].Value = true;
                        else row.Cells["LogFilter"].Value = false;
                    }
                    #endregion
                }

                // Returning here still runs the finally block, so the port is closed even when
                // only the filter was read.
                if (!ckEventLog.Checked) return;
                #region 读通讯事件
                service = "0007";
                strOBIS = format.OBISToString("0.0.99.98.5.255");
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmd = service + strOBIS + "0700";
                protocol.MeterCmd = cmd;
                Application.DoEvents(); //加入当前进程让系统接受其他响应

                ret = protocol.Read();
                if (ret == "" || ret == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The decoded reply is shown unchanged in the entries-in-use box.
                txtUsedRecord.Text =format.GetDetailData_DLMS(ret) ;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd = service + strOBIS + "0800";
                protocol.MeterCmd = cmd;
                Application.DoEvents(); //加入当前进程让系统接受其他响应
                ret = protocol.Read();
                if (ret == "" || ret == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // Same service and OBIS with a different suffix; the decoded result goes to the
                // profile entries box.
                txtMaxRecord.Text = format.GetDetailData_DLMS(ret);
                #endregion

                #region 抄通讯信道事件
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmd = service + strOBIS + "0300";
                protocol.MeterCmd = cmd;
                Application.DoEvents(); //加入当前进程让系统接受其他响应
                ret = protocol.Read();
                if (ret == "" || ret == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded column list is separated by '&', one entry per column, and each
                // entry holds class ID, OBIS hex and attribute separated by ';'.
                ret = format.GetDetailData_DLMS(ret);
                string detail = ret;
                string[] aryRNBlock;
                aryRNBlock = detail.Split('&');
                // Columns, units and scales must be set up here before DisplayLoadProfile formats
                // any rows against them.
                CreatLoadCurveGrid(aryRNBlock);
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //读取通讯事件
                #region 读取通讯事件
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int rdNum = aryRNBlock.Length;
                // All data sends the plain request; otherwise a selective request built from the
                // two picker times is appended.
                if (rbAllData.Checked) cmd = service + strOBIS + "0200";
                else
                {
                    int yyyy = dtTimeFrom.Value.Year;
                    int mon = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek is 0 for Sunday, so 00 is rewritten to 07, while Monday stays 01.
                    String weekday = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Fields are hex: the year as four digits, then month, day, weekday, hour and
                    // minute as two digits each, followed by a fixed zero tail. Month 12 gives 0C
                    // and minute 45 gives 2D.
                    string fromTime = yyyy.ToString("X4") + mon.ToString("X2") + day.ToString("X2") + weekday + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    yyyy = dtTimeTo.Value.Year;
                    mon = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    weekday = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string toTime = yyyy.ToString("X4") + mon.ToString("X2") + day.ToString("X2") + weekday + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The fixed prefix and separators around the two encoded times are sent
                    // exactly as written.
                    string strSelectPeriod = "010204020412000809060000010000FF0F02120000090C" + fromTime + "090C" + toTime + "0100";
                    cmd = service + strOBIS + "0201" + strSelectPeriod;
                }
                protocol.MeterCmd = cmd;
                Application.DoEvents(); //加入当前进程让系统接受其他响应

                bool ReadMore = true;
                bool blnMoreFlag = false;
                // nPacket counts replies. The first one is requested with the more-data flag false
                // and later ones with it true, and DisplayLoadProfile strips a length header only
                // from packet 1.
                int nPacket = 1;
                stop = false;
                while (ReadMore)
                {
                    // Pumping messages here lets a Stop click set the flag between packets;
                    // breaking out then falls through to the success line after the loop.
                    Application.DoEvents(); //加入当前进程让系统接受其他响应
                    if (stop)
                    {
                        break;
                    }
                    if (nPacket == 1) blnMoreFlag = false;
                    else blnMoreFlag = true;
                    // The loop ends when ReadLoadProfile sets ReadMore to false through the ref
                    // argument.
                    ret = protocol.ReadLoadProfile(ref ReadMore, blnMoreFlag);
                    if (ret == "" || ret == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of exactly 0100 is treated as the end of data and closes the read as
                    // a success.
                    if (ret == "0100")
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(ret, nPacket);
                    nPacket = nPacket + 1;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                #endregion
            }
            finally
            {
                // Runs on every exit path, including each early return above.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Used only by DisplayLoadProfile, separately from the format field.
        /// </summary>
        private FormatData formatData = new FormatData();
        #region 格式化显示
        /// <summary>
        /// Maps channel numbers 1 to 5 to names; any other number comes back as its decimal text,
        /// so 7 gives 7.
        /// </summary>
        private string GetChannel(int v)
        {
            string result = v.ToString();
            switch (v)
            {
                case 1: result = "RS485-1"; break;
                case 2: result = "Optical"; break;
                case 3: result = "PLC"; break;
                case 4: result = "GPRS"; break;
                case 5: result = "RS485-2"; break;
            }
            return result;
        }
        /// <summary>
        /// Appends one grid row per '&amp;'-separated record in a reply packet and formats each
        /// ';'-separated field by the unit and scaler stored for its column. An index of 1 marks
        /// the first packet of a read.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string strProfile = "";
            if (index == 1)
            {
                // On the first packet, the length byte after the leading byte is read. Up to 128,
                // the data starts after these four characters; above 128, the excess gives how
                // many extra length bytes follow, so 0x82 (130) skips two more bytes, eight
                // characters in all.
                int strLen = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero length means there are no records, so nothing is added.
                if (strLen == 0) return;
                if (strLen > 128)
                {
                    int j = strLen - 128;
                    data = data.Substring(4 + j * 2);
                }
                else data = data.Substring(4);
            }
            strProfile = formatData.GetDetailData_DLMS(data);
            string strDetail = strProfile;
            string[] aryRichEditBlock;
            aryRichEditBlock = strDetail.Split('&');
            for (int j = 0; j < ((aryRichEditBlock.Length)); j++)
            {
                // The running number in the first column continues across packets, because it is
                // taken from the grid's current row count.
                int m = gridEventLog.Rows.Count;
                string strTemp = aryRichEditBlock[j];
                string[] strary = strTemp.Split(';');
                string[] array = new string[strary.Length + 1];

                for (int i = 0; i < (strary.Length + 1); i++)
                {
                    if (i == 0) array[i] = (m + 1).ToString();
                    else
                    {
                        // units[i-1] describes field i-1, since column 0 is the row number.
                        // DateTime fields go through FormatDateTime, and status and version fields
                        // stay raw.
                        if (units[i - 1] == "DateTime")
                        {
                            array[i] = formatData.FormatDateTime(strary[i - 1], true, false);
                        }
                        else if (units[i - 1].Contains("Status") || units[i - 1] == "version" )
                        {
                            array[i] = strary[i - 1];
                        }
                        else if (units[i - 1] == "Event")
                        {
                            // An event code with no translation falls back to the raw code.
                            array[i] = lang.GetLanguage("CommunicationEvent" + strary[i - 1]);
                            if(array[i]=="") array[i] = strary[i - 1];
                        }
                        else if (units[i - 1] == "Channel")
                        {
                            // The field must be a decimal number that fits Int16, or Convert
                            // throws.
                            array[i] = GetChannel(Convert.ToInt16(strary[i - 1]));
                        }
                        else
                        {
                            // Any other unit is treated as a scaled integer reading.
                            array[i] = GetProfileData(strary[i - 1], scales[i - 1], units[i - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(array);
                // Setting the current cell to the new row scrolls the latest record into view.
                gridEventLog.CurrentCell = gridEventLog.Rows[m].Cells[0];
            }
        }
        /// <summary>
        /// Multiplies an integer reading by ten to the power of the scaler, so 1234 with scaler -2
        /// gives 12.34. With scaler 0 the text is returned unchanged, so non-integer text passes
        /// only when unscaled; the unit argument does not affect the result.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string detail = data;
            if (scaler != 0)
            {
                detail = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return detail;
        }
        /// <summary>
        /// Looks up a decimal code in the Event table by its 0x-prefixed four-digit hex form, so 17
        /// becomes 0x0011. When no row matches, that hex form is returned.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x"+Convert.ToUInt16(code).ToString("X4");
            DataTable table = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (table.Rows.Count == 0) return code;
            else return table.Rows[0]["Description"].ToString();
        }
        #endregion
        #region 创建Grid
        /// <summary>
        /// Per-column unit and scaler, filled by CreatLoadCurveGrid and read by DisplayLoadProfile.
        /// Index i belongs to grid column i+1, with room for 30 columns.
        /// </summary>
        string[] units = new string[30];
        int[] scales = new int[30];
        /// <summary>
        /// Rebuilds the log grid's columns from the column list: a NO. column first, then one
        /// column per entry. Each is titled from its ProfileItems match, or with the formatted OBIS
        /// when no match is found.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int num = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            // Splitting an empty list yields one empty entry, which leaves only the NO. column.
            if (arrary[0] == "") return;
            for (int i = 0; i < num; i++)
            {
                string str = "";
                string strTemp = arrary[i];
                string[] strary = strTemp.Split(';');
                string strClassID = strary[0];
                string strOBIS = strary[1];
                string value = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            value += Convert.ToByte(strOBIS.Substring(2 * j, 2), 16) + "-"; break;
                        case 1:
                            value += Convert.ToByte(strOBIS.Substring(2 * j, 2), 16) + ":"; break;
                        default:
                            value += Convert.ToByte(strOBIS.Substring(2 * j, 2), 16) + "."; break;
                    }
                }
                strOBIS = value.Substring(0, value.Length - 1);
                string strAttribute = strary[2];
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes are doubled so that a quote in the reply stays inside the SQL string
                // literal.
                strSql = string.Format(strSql, strClassID.Replace("'", "''"), strOBIS.Replace("'", "''"), strAttribute.Replace("'", "''"));
                DataTable profileItems = database.GetTable(strSql);
                if (profileItems.Rows.Count != 0)
                {
                    string unit = profileItems.Rows[0]["Unit"].ToString();
                    string strProfile = lang.GetLanguage("proFileItem" + profileItems.Rows[0]["Item"].ToString());
                    // Units that only select a formatting path are left out of the header; other
                    // units are appended as name(unit).
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version" || unit== "Channel") str = strProfile;
                    else str = strProfile + "(" + unit + ")";
                    units[i] = profileItems.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(profileItems.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Unmatched entries get the OBIS text as header, and with an empty unit and
                    // scaler 0 their values pass through unchanged.
                    str = strOBIS;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), str);
            }
        }
        #endregion
        #endregion
        #region 编程
        /// <summary>
        /// Writes the ticked filter to the meter after a handshake, with settings read from sys.cfg
        /// as in the read. A failed write is logged but does not stop the loop, and the finally
        /// block resets the meter and closes the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 =Convert.ToBoolean( ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudRate);
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;
            string strResult = "";
            FormatData format = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                #region 握手
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref strResult))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strResult));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
                string cmd = string.Empty;
                string ret = string.Empty;
                string written = string.Empty;
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents(); //加入当前进程让系统接受其他响应
                    if (stop) return;
                    switch (i)
                    {
                        case 0:
                            #region 写Event Filter
                            // With the filter box cleared, continue skips the write for this item.
                            if (!ckEventFilter.Checked) continue;
                            cmd = "0001" + format.OBISToString("0.0.96.11.135.255") + "0200";
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                            // The payload is built from the current check boxes, not from what was
                            // last read from the meter.
                            written = GetFilterString();
                            protocol.WriteOrAction = 1;
                            #endregion
                            break;
                       
                    }

                    protocol.MeterCmd = cmd;
                    protocol.WriteData = written;
                    bool flag = protocol.Write();
                    if (flag == false)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Encodes the check boxes as hex. A 256-character bit string gets a 1 at each ticked
        /// event's code and is packed into 32 bytes, most significant bit first, behind a fixed
        /// header. A second 32-byte block of zeros follows its own marker.
        /// </summary>
        private string GetFilterString()
        {
            string result = "";
            string buff = "0".PadLeft(256, '0');
            string buff1 = "0".PadLeft(256, '0');
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                // EventCode must parse as a byte, so codes above 255 throw.
                byte code = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                // Code 9 sets character 9, which is the 0x40 bit of the second byte; this matches
                // how the read side maps bits back to codes.
                if (Convert.ToBoolean(row.Cells["LogFilter"].Value)) buff = buff.Substring(0, code) + "1" + buff.Substring(code + 1);
            }
            string strTemp = "";
            for (int i = 0; i < 32; i++)
            {
                string str = buff.Substring(8 * i, 8);
                byte value = Convert.ToByte(str, 2);
                strTemp += value.ToString("X2");
            }
            // The header and the marker below are sent exactly as written.
            result = "010204820100" + strTemp;

            strTemp = "";
            for (int i = 0; i < 32; i++)
            {
                string str = buff1.Substring(8 * i, 8);
                byte value = Convert.ToByte(str, 2);
                strTemp += value.ToString("X2");
            }
            result = result + "04820100" + strTemp;
            return result;
        }
        #endregion

        #region Export
        /// <summary>
        /// Saves the log grid as it stands, NO. column included, through the shared Excel exporter;
        /// the cursor is restored even if the export throws.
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
        #endregion

        #region 事件过滤右键
        /// <summary>
        /// Cells[0] is the LogFilter column, and the next write or export picks up the change.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                row.Cells[0].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                row.Cells[0].Value = false;
            }
        }
        #endregion

        /// <summary>
        /// Writes a configuration file whose first line is # plus the window title. Each included
        /// item follows as one line of the form #*cmd*payload*name*type. For the filter, the
        /// command and payload equal what the Write button would send.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList arylst = new ArrayList();
                string cmd = string.Empty;
                string obis = string.Empty;
                string para = string.Empty;
                arylst.Add("#" + this.Text);
                string name = "";
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents(); //加入当前进程让系统接受其他响应
                    int operationtype = 1;
                    switch (i)
                    {
                        case 0:
                            // An unticked box adds no line for this item.
                            if (!ckEventFilter.Checked) continue;
                            cmd = "0001" + format.OBISToString("0.0.96.11.135.255") + "0200";
                            para = GetFilterString();
                            operationtype = 1;
                            name = ckEventFilter.Text;
                            break;
                        case 1:
                            if (!ckEventLog.Checked) continue;
                            cmd = "0007" + format.OBISToString("0.0.99.98.5.255") + "0100";
                            para = "0F00"; ;
                            operationtype = 2;
                            name = ckEventLog.Text;
                            break;
                    }
                    arylst.Add("#*" + cmd + "*" + para + "*" + name + "*" + operationtype);
                }

                CfgFile cfgfile = new CfgFile();
                cfgfile.Save(arylst);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag. A running read stops at its next packet check and a write at its
        /// next loop start, and that method's finally block closes the port.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
