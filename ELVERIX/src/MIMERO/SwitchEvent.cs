/*
 * A window that reads a meter's switch-event filter and event log over a DLMS serial link, writes
 * the filter back, and saves it as a configuration entry. On load, localized texts and the filter
 * rows are filled in. The read and write handlers each build a Protocol object from sys.cfg, shake
 * hands, send commands and log progress through the Main_MIMERO window, then always reset and
 * close the port. The read path first fetches the capture-object list, which builds the log grid's
 * columns and the shared units and scales arrays, and then reads buffer blocks that
 * DisplayLoadProfile decodes against those arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.MIMERO
{
    /// <summary>
    /// Its only constructor takes the owning Main_MIMERO window, which receives all progress and
    /// error logging, together with the read and write permissions.
    /// </summary>
    public class SwitchEvent : Form
    {

        #region Windows Form Designer generated code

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
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem menuClearAll;
        private System.Windows.Forms.DataGridViewCheckBoxColumn LogFilter;
        private System.Windows.Forms.DataGridViewTextBoxColumn EventCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Button btnStop;

        /// <summary>
        /// Releases the designer container, which holds the context menu, before the base form
        /// releases its own controls.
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
        /// Builds two tabs: one holds the editable filter grid with its select-all and clear-all
        /// menu, the other the read-only log grid with time-range controls. It also builds the
        /// toolbar and wires every click handler and the Load handler.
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
            this.dtTimeTo.Location = new System.Drawing.Point(329, 9);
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
            this.dtTimeFrom.Location = new System.Drawing.Point(160, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(473, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(304, 13);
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

        #endregion

        #region Creat and Initialization

        /// <summary>
        /// Container the designer uses for components that are not controls, such as the filter
        /// grid's context menu.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        Language lang = new Language();
        FormatData format = new FormatData();
       
        /// <summary>
        /// Shows the error dialog when the handshake fails in the read or write path.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cancel flag shared between btnStop_Click and the read/write loops; those loops see it
        /// only because they call Application.DoEvents, which lets the click run.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the filter list, the profile-item lookup and the event descriptions.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Shared FormatData used by the write path; btnExportCfg declares its own local instance.
        /// </summary>
        string _metertype = "";
        /// <summary>
        /// FormatData used to decode buffer data in DisplayLoadProfile.
        /// </summary>
        FormatData formatData = new FormatData();
        /// <summary>
        /// Unit text per captured column, indexed like the fields of each log record;
        /// CreatLoadCurveGrid fills it and DisplayLoadProfile reads it, so at most 30 capture
        /// objects fit.
        /// </summary>
        string[] units = new string[30];
        /// <summary>
        /// Power-of-ten scaler per captured column, kept in step with units; 0 means the raw value
        /// is shown.
        /// </summary>
        int[] scales = new int[30];
        /// <summary>
        /// Always the Main_MIMERO passed to the constructor, so the handlers can cast it to reach
        /// WriteLogInRichedit.
        /// </summary>
        Form main;

        /// <summary>
        /// Permissions only enable or disable the two meter buttons; every other control stays
        /// usable.
        /// </summary>
        public SwitchEvent(Main_MIMERO m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        
        /// <summary>
        /// Replaces the designer's fixed captions with language lookups; the filter column headers
        /// are found by column name, so renaming those columns would break this.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("SwitchEvent");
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
        
        /// <summary>
        /// Order matters: captions are set before LoadFilter so descriptions and headers share one
        /// language, and both boxes start checked, so a first read fetches the filter and the log.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            // Disables header-click sorting on every filter column so the rows keep the EventCode
            // order that LoadFilter produced.
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {
                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Fills the filter grid once with a row per database entry whose SinglePhase is false,
        /// ordered by EventCode. A stored LogFilter of "1" checks the box and any other value
        /// clears it.
        /// </summary>
        private void LoadFilter()
        {
            DataTable dt = database.GetTable("Select * from Filter_SwitchEvent Where SinglePhase=false Order by EventCode");
            // i tracks the row just added, so this relies on the grid being empty before the loop;
            // a second call would write into existing rows.
            int i = 0;
            foreach (DataRow row in dt.Rows)
            { 
                gridFilter.Rows.Add();
                if (row["LogFilter"].ToString() == "1") gridFilter.Rows[i].Cells["LogFilter"].Value = true; else gridFilter.Rows[i].Cells["LogFilter"].Value = false;
                gridFilter.Rows[i].Cells["EventCode"].Value = row["EventCode"].ToString();
                // The description comes from the language table under "SwitchEvent" plus the code,
                // not from the database row.
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("SwitchEvent" + row["EventCode"].ToString());

                i++;   

            }
        }

        #endregion

        #region Button Event

        /// <summary>
        /// Reads the filter bitmap if its box is checked, then, if the log box is checked, reads
        /// entries in use, profile entries, the capture-object list and the buffer data in that
        /// order. Every failed step logs an error and returns, and the finally block still resets
        /// the meter and closes the port.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 参数
            // Port, timing and address settings come from sys.cfg beside the executable, and each
            // key has a default used when it is absent.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();            
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int Sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            #endregion
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string addr1 = ini.ReadStrValue("Config", "PriAddr", "17");
            string addr2 = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            meter.SetCom(com, baudrate);
            // Both addresses are left-padded to two characters, so a configured "5" is sent as
            // "05".
            meter.SetPara(addr1.PadLeft(2, '0'), addr2.PadLeft(2, '0'), meterno);
            meter.Password = password;
            // No HLS key is set for this path, only the plain password.
            meter.HLSkey = null;

            meter.SleeppingTime = Sleeptime;
            meter.WaittingTime = waittingtime;

            string ret = "";
            FormatData objformat = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // Nothing else is sent unless the handshake succeeds; a failure also opens an
                // error dialog with the translated reason.
                if (!meter.ShakingHand(ref ret))
                {
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string CmdRet = string.Empty;
                string cmd = string.Empty;
                string index = string.Empty;
                string obis = string.Empty;
                if (ckEventFilter.Checked)
                {
                    index = "0001";
                    obis = objformat.OBISToString("0.0.96.11.132.255");
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    // A command is the class index, the encoded OBIS and a trailing
                    // attribute/selector field; the same pattern recurs for every read below.
                    cmd = index + obis + "0200";
                    meter.MeterCmd = cmd;
                    Application.DoEvents();
                    CmdRet = meter.Read();
                    // An empty or null reply counts as a failed read.
                    if (CmdRet == "" || CmdRet == null)
                    {
                        ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Segment 1 after the split is the text that follows the first occurrence of
                    // the marker; each hex byte in it is then expanded into 8 bits, most
                    // significant first.
                    string[] ss = System.Text.RegularExpressions.Regex.Split(CmdRet, "04820100", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    CmdRet = "";
                    for (int i = 0; i < ss[1].Length / 2; i++)
                    {
                        byte bb = Convert.ToByte(ss[1].Substring(i * 2, 2), 16);
                        // For example, byte "A0" becomes "10100000", so event codes 0 and 2 of
                        // that byte are set.
                        CmdRet += Convert.ToString(bb, 2).PadLeft(8, '0');
                    }
                    ss[1] = CmdRet;
                    foreach (DataGridViewRow row in gridFilter.Rows)
                    {
                        byte code = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                        // The event code is used directly as a bit position, so a row with code 9
                        // takes the second bit of the second byte; the code must fit a byte and
                        // lie inside the returned bitmap.
                        if (ss[1].Substring(code, 1) == "1") row.Cells["LogFilter"].Value = true; else row.Cells["LogFilter"].Value = false;
                    }
                }
                // Without the log box checked, the read ends after the filter step, and the
                // finally block still runs.
                if (!ckEventLog.Checked) return;

                #region 获取Event Log属性值
                index = "0007";
                obis = objformat.OBISToString("0.0.99.98.2.255");
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmd = index + obis + "0700";
                meter.MeterCmd = cmd;
                Application.DoEvents();
                CmdRet = meter.Read();
                if (CmdRet == "" || CmdRet == null)
                {
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The next two reads use the same class and OBIS and change only the attribute
                // field; their decoded values fill the two read-only boxes.
                txtUsedRecord.Text = objformat.GetDetailData_DLMS(CmdRet);

                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd = index + obis + "0800";
                meter.MeterCmd = cmd;
                Application.DoEvents();
                CmdRet = meter.Read();
                if (CmdRet == "" || CmdRet == null)
                {
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = objformat.GetDetailData_DLMS(CmdRet);
                #endregion

                #region 获取Load Profile 列表
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmd = index + obis + "0300";
                meter.MeterCmd = cmd;
                Application.DoEvents();
                CmdRet = meter.Read();
                if (CmdRet == "" || CmdRet == null)
                {
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                // The decoded capture list is '&'-separated, one "classid;obis;attribute" entry
                // per column, and its order fixes the field order of every buffer record.
                CmdRet = objformat.GetDetailData_DLMS(CmdRet);
                string content = CmdRet;
                string[] lineArray = content.Split('&');
                CreatLoadCurveGrid(lineArray);
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region 获取Load Profile
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int ProfileItemCounts = lineArray.Length;
                // "All data" requests attribute 2 with no selector; otherwise a selective-access
                // parameter carrying the two encoded times is appended.
                if (rbAllData.Checked) cmd = index + obis + "0200";
                else
                {
                    int year, month, day;
                    string dayofweek, timefrom, timeto;
                    year = dtTimeFrom.Value.Year;
                    month = dtTimeFrom.Value.Month;
                    day = dtTimeFrom.Value.Day;
                    // DayOfWeek runs from 0 for Sunday to 6; after padding, Sunday's "00" is
                    // replaced with "07", so Monday sends "01" and Sunday "07".
                    dayofweek = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year, month, day and time are written in hex, for example month 12 becomes
                    // "0C" and minute 45 becomes "2D", and the ten fixed zeros close the 12-byte
                    // time value.
                    timefrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayofweek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dayofweek = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                    timeto = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayofweek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The two 12-byte times are placed in a fixed parameter template that is sent
                    // unchanged apart from these times.
                    string parameter = "010204020412000809060000010000FF0F02120000090C" + timefrom + "090C" + timeto + "0100";

                    cmd = index + obis + "0201" + parameter;
                }
                meter.MeterCmd = cmd;
                Application.DoEvents();
                bool next = true;
                bool hasFirst = false;
                // count numbers the blocks; only the first call passes hasFirst false, and
                // DisplayLoadProfile strips the length header only from block 1.
                int count = 1;
                stop = false;
                while (next)
                {
                    Application.DoEvents();
                    // A Stop click leaves the loop and still logs Success below.
                    if (stop) break;
                    if (count == 1) hasFirst = false; else hasFirst = true;
                    // ReadLoadProfile clears next when the meter has no further blocks, which ends
                    // the loop.
                    CmdRet = meter.ReadLoadProfile(ref next, hasFirst);
                    if (CmdRet == "" || CmdRet == null)
                    {
                        ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    // A reply of exactly "0100" ends the read as a success without adding rows.
                    if (CmdRet == "0100")
                    {
                        ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(CmdRet, count);
                    count++;
                }                
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
            }
            finally
            {
                // Runs on every return above, so the port is always closed and the button and
                // cursor restored.
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Decodes one buffer block into rows of the log grid. Columns are interpreted through the
        /// units and scales arrays, so CreatLoadCurveGrid must have run for the same capture list
        /// first.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string cmdret = "";
            if(index==1)
            {
                // In the first block, the byte after the leading byte is a length; 0 means an
                // empty buffer. Above 128, the low bits count the length bytes that follow, e.g.
                // "82" gives 130, two extra bytes, so 8 hex characters are dropped instead of 4.
                int block = Convert.ToInt16(data.Substring(2, 2), 16);
                if (block == 0) return;
                if (block > 128)
                {
                    int numOfBytes = block - 128;
                    data = data.Substring(4 + numOfBytes * 2);
                }
                else data = data.Substring(4);
            }           
            cmdret = formatData.GetDetailData_DLMS(data);
            string content = cmdret;
            string[] lineArray = content.Split('&');
            for (int j = 0; j < lineArray.Length; j++)
            {
                // The row count before adding gives both the 1-based number in column 0 and the
                // index of the new row.
                int rows = gridEventLog.Rows.Count;
                string s = lineArray[j];
                string[] x = s.Split(';');
                string[] grid = new string[x.Length + 1];
                for (int k = 0; k < x.Length + 1; k++)
                {
                    // Column 0 is the running number; field k-1 of the record fills grid column k,
                    // so the record's fields must line up with the capture list.
                    if (k == 0) grid[k] = (rows + 1).ToString(); else
                    {
                        if (units[k - 1] == "DateTime")
                        {
                            grid[k] = formatData.FormatDateTime(x[k - 1], true, false);
                        }
                        else if (units[k - 1].Contains("Status") || units[k - 1] == "version")
                        {
                            grid[k] = x[k - 1];
                        }
                        else if (units[k - 1] == "Event")
                        {
                            grid[k] = lang.GetLanguage("SwitchEvent" + x[k - 1]);
                            // An event code with no language entry is shown as the raw code.
                            if (grid[k] == "") grid[k] = x[k - 1];
                        }
                        else
                        {
                            grid[k] = GetProfileData(x[k - 1], scales[k - 1], units[k - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(grid);
                // Moving the current cell to the new row makes the grid scroll to it as rows
                // arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[rows].Cells[0];
            }
        }

        /// <summary>
        /// Applies the scaler as a power of ten, e.g. "1234" with scaler -2 gives 12.34; with
        /// scaler 0 the text is returned unchanged. Any nonzero scaler requires an integer string,
        /// otherwise Convert.ToInt64 throws.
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

        /// <summary>
        /// Turns a decimal code into a 0x-prefixed four-digit hex key, e.g. "26" becomes "0x001A",
        /// and looks it up in the Event table; with no match the hex key itself is returned.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + (Convert.ToUInt16(code).ToString("X4"));
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'",code));
            if (dt.Rows.Count == 0) return code; else return dt.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// Rebuilds the log grid's columns from the capture list and records each column's unit and
        /// scaler. When the first entry is empty only the number column remains, and units and
        /// scales keep their old values.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int n = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int i = 0; i < n; i++)
            {
                string columnname = "";
                string s = arrary[i];
                string[] arr = s.Split(';');
                string classid = arr[0];
                string obis = arr[1];
                string obis1 = "";
                for (int k = 0; k < 6; k++)
                {
                    switch (k)
                    {
                        case 0:
                            obis1 = obis1 + Convert.ToByte(obis.Substring(k * 2, 2), 16) + "-";
                            break;
                        case 1:
                            obis1 = obis1 + Convert.ToByte(obis.Substring(k * 2, 2), 16) + ":";
                            break; 
                        default:
                            obis1 = obis1 + Convert.ToByte(obis.Substring(k * 2, 2), 16) + ".";
                            break;
                    }
                }
                obis = obis1.Substring(0, obis1.Length - 1);

                string attribute = arr[2];

                // The matching ProfileItems row supplies a translated item name, a unit and a
                // scaler; quotes in classid and attribute are doubled before they go into the SQL.
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sql = string.Format(sql, classid.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string des = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Dates, status, event and version columns, and empty or "null" units, get no
                    // unit suffix in the header, e.g. "Voltage(V)" but not "Clock(DateTime)".
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version") columnname = des; else columnname = des + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An unknown capture object is headed by its OBIS text and later shown raw,
                    // with an empty unit and scaler 0.
                    columnname = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), columnname);
            }
        }

        /// <summary>
        /// Writes the filter bitmap built from the grid to the same object the read path uses,
        /// after the same sys.cfg setup and handshake. A write failure is only logged, and the
        /// finally block always resets the meter and closes the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            #region 参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();            
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int Sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            #endregion

            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string addr1 = ini.ReadStrValue("Config", "PriAddr", "17");
            string addr2 = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            meter.SetCom(com,  baudrate);
            meter.SetPara(addr1.PadLeft(2, '0'), addr2.PadLeft(2, '0'), meterno);

            meter.Password = password;
            meter.HLSkey = null;

            meter.SleeppingTime = Sleeptime;
            meter.WaittingTime = waittingtime;

            string ret = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!meter.ShakingHand(ref ret))
                {
                    ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string CmdRet = string.Empty;
                string cmd = string.Empty;
                string fn = string.Empty;
                // The loop runs once, so only case 0 is reached, and the stop flag is checked
                // before it.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    bool writeresult;
                    switch (i)
                    {
                        case 0:
                            // With the filter box unchecked, continue skips the write entirely, so
                            // nothing is sent after the handshake.
                            if (!ckEventFilter.Checked) continue;
                            cmd = "0001" + format.OBISToString("0.0.96.11.132.255") + "0200";
                            ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                            fn = GetFilterString();
                            // WriteOrAction 1 is set before MeterCmd and WriteData, and the three
                            // are used together by Write.
                            meter.WriteOrAction = 1;
                            break;
                    }
                    meter.MeterCmd = cmd;
                    meter.WriteData = fn;
                    writeresult = meter.Write();
                    if (!writeresult)
                    {
                        ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    }
                    else ((Main_MIMERO)(main)).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the write payload from two 256-position bit strings, one for logging taken from
        /// the checked rows and one for alerting that stays all zero. Each is packed into 32 bytes,
        /// 64 hex characters, each placed after a fixed marker.
        /// </summary>
        private string GetFilterString()
        {
            string obj = "";
            // PadLeft on "0" gives 256 zeros, one position per possible byte event code.
            string log = "0".PadLeft(256,'0');
            string alert = "0".PadLeft(256,'0');
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                byte code = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                // The bit at the event code's position is set, so code 9 makes the second byte
                // "01000000", packed as "40".
                if(Convert.ToBoolean(row.Cells["LogFilter"].Value))log = log.Substring(0, code) + "1" + log.Substring(code+1);                
            }
            string param = "";
            for (int j = 0; j < 32; j++)
            {
                // Each group of 8 characters is read as binary, most significant bit first, which
                // is the same order the read path uses to expand the bitmap.
                string aa = log.Substring(8 * j, 8);
                byte bb = Convert.ToByte(aa, 2);
                param += bb.ToString("X2");
            }
            obj = "010204820100" + param;           

            param = "";
            for (int j = 0; j < 32; j++)
            {
                string aa = alert.Substring(8 * j, 8);
                byte bb = Convert.ToByte(aa, 2);
                param += bb.ToString("X2");
            }
            obj = obj + "04820100" + param;
            return obj;
        }
        #endregion

        #region Toolbar Event

        /// <summary>
        /// Exports only the log grid as currently shown, headers and rows, to an Excel file.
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
        
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridFilter.Rows)
            {
                // Cells[0] is the LogFilter checkbox column by its index in the column collection,
                // even if the user has dragged it to another display position.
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
        /// <summary>
        /// Saves a "#" title line and then one "#*command*data*name*width" line for the filter,
        /// using the same command and GetFilterString payload as the write path. With the filter
        /// box unchecked, only the title line is saved.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList lines = new System.Collections.ArrayList();
                string index = string.Empty;
                string cmd = string.Empty;
                string fn = string.Empty;

                lines.Add("#" + this.Text);
                string objStr = "";
                
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    // ws is the last field of each saved line; the filter entry uses 1.
                    int ws = 1;
                    switch (i)
                    {
                        case 0:
                            if (!ckEventFilter.Checked) continue;                           
                            cmd = "0001" + format.OBISToString("0.0.96.11.132.255") + "0200";
                            fn = GetFilterString();
                            ws = 1;
                            objStr = ckEventFilter.Text;
                            break;
                        case 1:
                            if (!ckEventLog.Checked) continue;
                            cmd = "0007" + format.OBISToString("0.0.99.98.2.255") + "0100";                                                        
                            fn = "0F00";
                            ws = 2;
                            objStr = ckEventLog.Text;
                            break;
                    }
                    // The fields are joined with '*' and carry no escaping, so text that contains
                    // '*' would shift the fields.
                    lines.Add("#*" + cmd + "*" + fn + "*" + objStr + "*" + ws);                    
                }

                CfgFile cfg = new CfgFile();
                cfg.Save(lines);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }          
        }

        #endregion
        
        /// <summary>
        /// Only raises the shared flag; the read loop and the write loop act on it at their next
        /// check.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
