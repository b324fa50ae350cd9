/*
 * Reads, programs and exports a meter's clock settings over a serial DLMS link: clock, time zone,
 * local date and time, clock base, clock status, daylight-saving begin, end, deviation and enable
 * flag, and clock adjustment. Check boxes pick the items, and each button walks them in a fixed
 * order. For each command ID it looks up the class ID, OBIS code and attribute in the Command_UZ
 * table. Reading decodes replies into the controls. Programming and export encode the controls as
 * hex values, which are sent to the meter or saved as config lines. Reading and programming share
 * the busy and stop flags and reread port and address settings from sys.cfg on each click.
 */
using Database;
using Protocol;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.ALVOVIA
{
    /// <summary>
    /// Progress and result lines go to the owner window's WriteLogInRichedit method. Each read or
    /// program click builds its own Protocol object and closes the port before returning, so no
    /// meter connection outlives a click.
    /// </summary>
    public class RTC : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Enabled from the constructor's canwrite flag; its click programs every checked item into
        /// the meter.
        /// </summary>
        private System.Windows.Forms.Button btnWriteMeter;
        /// <summary>
        /// Enabled from the constructor's canread flag; its click reads every checked item from the
        /// meter into the controls.
        /// </summary>
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbMeterPara;
        /// <summary>
        /// Master box: toggling it sets all eight item check boxes to its own state.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Selects the clock item; when programming or exporting, the time comes from the PC clock
        /// if rbSystem is checked, otherwise from dtCustClock.
        /// </summary>
        private System.Windows.Forms.CheckBox ckClock;
        /// <summary>
        /// Shows the PC time, refreshed once a second by the timer started at load.
        /// </summary>
        private System.Windows.Forms.TextBox txtSystem;
        private System.Windows.Forms.RadioButton rbCustom;
        private System.Windows.Forms.RadioButton rbSystem;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// This one box covers four daylight-saving items (begin, end, deviation and enable), each
        /// read or written as a separate command.
        /// </summary>
        private System.Windows.Forms.CheckBox ckDaylightSaving;
        /// <summary>
        /// Localized weekday of the PC clock, filled on each timer tick.
        /// </summary>
        private System.Windows.Forms.TextBox txtPCWeek;
        private System.Windows.Forms.Label lbBegin;
        /// <summary>
        /// Indexes 0 to 6 stand for weekday numbers 1 to 7 and index 7 for not specified; the byte
        /// sent is index plus one, or FF for index 7.
        /// </summary>
        private System.Windows.Forms.ComboBox cbBeginWeek;
        private System.Windows.Forms.Label lbWeek;
        /// <summary>
        /// One entry per whole hour from 00 to 23, so the selected index is the hour value itself,
        /// sent as one hex byte.
        /// </summary>
        private System.Windows.Forms.ComboBox cbBeginTime;
        private System.Windows.Forms.Label lbTime;
        /// <summary>
        /// Indexes 0 to 27 are days 1 to 28; indexes 28, 29 and 30 are the second-last day, the
        /// last day and not specified, sent as FD, FE and FF.
        /// </summary>
        private System.Windows.Forms.ComboBox cbBeginDay;
        private System.Windows.Forms.Label lbDay;
        /// <summary>
        /// Indexes 0 to 11 are months 1 to 12; index 12 is not specified and maps to FF.
        /// </summary>
        private System.Windows.Forms.ComboBox cbBeginMonth;
        private System.Windows.Forms.Label lbMonth;
        /// <summary>
        /// Disabled, editable-style list whose index 1 means not specified (sent as FFFF); in any
        /// other state its text is parsed as a decimal year.
        /// </summary>
        private System.Windows.Forms.ComboBox cbBeginYear;
        private System.Windows.Forms.Label lbYear;
        private System.Windows.Forms.Label lbEnd;
        /// <summary>
        /// The end combo boxes follow the same index-to-byte rules as their begin counterparts.
        /// </summary>
        private System.Windows.Forms.ComboBox cbEndWeek;
        private System.Windows.Forms.ComboBox cbEndTime;
        private System.Windows.Forms.ComboBox cbEndDay;
        private System.Windows.Forms.ComboBox cbEndMonth;
        private System.Windows.Forms.ComboBox cbEndYear;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Range -120 to 120 in steps of 30, starting at 60; the text is read-only, so the value
        /// changes only through the arrows or a meter read.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numDeviation;
        /// <summary>
        /// Custom clock used when rbCustom is checked; leaving it refreshes txtCustWeek, and a
        /// clock read puts the meter's time into it.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtCustClock;
        private System.Windows.Forms.TextBox txtCustWeek;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnExportCfg;
        /// <summary>
        /// Filled only by a read; the programming and export loops have no local date or time step.
        /// </summary>
        private System.Windows.Forms.TextBox txtLocalTime;
        private System.Windows.Forms.CheckBox ckLocalTime;
        private System.Windows.Forms.TextBox txtLocalDate;
        private System.Windows.Forms.CheckBox ckLocalDate;
        private System.Windows.Forms.CheckBox ckTimeZone;
        /// <summary>
        /// Read only: the programming and export loops contain no clock status step.
        /// </summary>
        private System.Windows.Forms.CheckBox ckClockStatus;
        /// <summary>
        /// Index 0 is disabled and index 1 enabled; the index is both the value written and what a
        /// read selects.
        /// </summary>
        private System.Windows.Forms.ComboBox cbEnable;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox ckClockBase;
        /// <summary>
        /// Eight entries matching bits 0 to 7 of the clock status byte, ticked by a read; the list
        /// is disabled, so the user cannot change the ticks.
        /// </summary>
        private System.Windows.Forms.CheckedListBox listClockStatus;
        /// <summary>
        /// Written and exported only; the read loop has no step for clock adjustment.
        /// </summary>
        private System.Windows.Forms.CheckBox ckClockAdjustment;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Seconds, -900 to 900, sent as decimal text before packing.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numClockAdjustment;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Minutes, -900 to 900, written as decimal text and set from the decoded value on a read.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numTimeZone;
        /// <summary>
        /// Filled at load with six localized entries whose index equals the clock base code written
        /// to the meter.
        /// </summary>
        private System.Windows.Forms.ComboBox cbClockBase;
        private Form main;
        /// <summary>
        /// Releases the designer component container, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: a top panel of buttons and a filling group box of item controls. Stop,
        /// Import and Save start hidden, and the year combos start disabled with placeholder lists
        /// that GetLocalLanguage later replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cbClockBase = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numTimeZone = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numClockAdjustment = new System.Windows.Forms.NumericUpDown();
            this.ckClockAdjustment = new System.Windows.Forms.CheckBox();
            this.ckClockStatus = new System.Windows.Forms.CheckBox();
            this.listClockStatus = new System.Windows.Forms.CheckedListBox();
            this.ckClockBase = new System.Windows.Forms.CheckBox();
            this.ckTimeZone = new System.Windows.Forms.CheckBox();
            this.txtLocalTime = new System.Windows.Forms.TextBox();
            this.ckLocalTime = new System.Windows.Forms.CheckBox();
            this.txtLocalDate = new System.Windows.Forms.TextBox();
            this.ckLocalDate = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbEnable = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbEnd = new System.Windows.Forms.Label();
            this.cbEndWeek = new System.Windows.Forms.ComboBox();
            this.cbEndTime = new System.Windows.Forms.ComboBox();
            this.cbEndDay = new System.Windows.Forms.ComboBox();
            this.cbEndMonth = new System.Windows.Forms.ComboBox();
            this.cbEndYear = new System.Windows.Forms.ComboBox();
            this.lbBegin = new System.Windows.Forms.Label();
            this.cbBeginWeek = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbWeek = new System.Windows.Forms.Label();
            this.cbBeginTime = new System.Windows.Forms.ComboBox();
            this.numDeviation = new System.Windows.Forms.NumericUpDown();
            this.lbTime = new System.Windows.Forms.Label();
            this.cbBeginDay = new System.Windows.Forms.ComboBox();
            this.lbDay = new System.Windows.Forms.Label();
            this.cbBeginMonth = new System.Windows.Forms.ComboBox();
            this.lbMonth = new System.Windows.Forms.Label();
            this.cbBeginYear = new System.Windows.Forms.ComboBox();
            this.lbYear = new System.Windows.Forms.Label();
            this.ckDaylightSaving = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dtCustClock = new System.Windows.Forms.DateTimePicker();
            this.txtCustWeek = new System.Windows.Forms.TextBox();
            this.txtPCWeek = new System.Windows.Forms.TextBox();
            this.ckClock = new System.Windows.Forms.CheckBox();
            this.txtSystem = new System.Windows.Forms.TextBox();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.rbSystem = new System.Windows.Forms.RadioButton();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeZone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClockAdjustment)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviation)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnImport);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(926, 53);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(218, 12);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 87;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = global::ELVERIX.Properties.Resources.Download;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(499, 11);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(97, 30);
            this.btnImport.TabIndex = 37;
            this.btnImport.Text = "导 入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::ELVERIX.Properties.Resources.png_0034;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(602, 12);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(97, 30);
            this.btnSave.TabIndex = 36;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(115, 12);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(396, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.cbClockBase);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numTimeZone);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.numClockAdjustment);
            this.gbMeterPara.Controls.Add(this.ckClockAdjustment);
            this.gbMeterPara.Controls.Add(this.ckClockStatus);
            this.gbMeterPara.Controls.Add(this.listClockStatus);
            this.gbMeterPara.Controls.Add(this.ckClockBase);
            this.gbMeterPara.Controls.Add(this.ckTimeZone);
            this.gbMeterPara.Controls.Add(this.txtLocalTime);
            this.gbMeterPara.Controls.Add(this.ckLocalTime);
            this.gbMeterPara.Controls.Add(this.txtLocalDate);
            this.gbMeterPara.Controls.Add(this.ckLocalDate);
            this.gbMeterPara.Controls.Add(this.groupBox2);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 53);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(926, 626);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cbClockBase
            // 
            this.cbClockBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClockBase.FormattingEnabled = true;
            this.cbClockBase.Location = new System.Drawing.Point(177, 258);
            this.cbClockBase.Name = "cbClockBase";
            this.cbClockBase.Size = new System.Drawing.Size(145, 22);
            this.cbClockBase.TabIndex = 118;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(310, 177);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 14);
            this.label5.TabIndex = 117;
            this.label5.Text = "min.";
            // 
            // numTimeZone
            // 
            this.numTimeZone.Location = new System.Drawing.Point(177, 174);
            this.numTimeZone.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numTimeZone.Minimum = new decimal(new int[] {
            900,
            0,
            0,
            -2147483648});
            this.numTimeZone.Name = "numTimeZone";
            this.numTimeZone.Size = new System.Drawing.Size(127, 22);
            this.numTimeZone.TabIndex = 116;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(586, 306);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 14);
            this.label4.TabIndex = 115;
            this.label4.Text = "s";
            // 
            // numClockAdjustment
            // 
            this.numClockAdjustment.Location = new System.Drawing.Point(519, 303);
            this.numClockAdjustment.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numClockAdjustment.Minimum = new decimal(new int[] {
            900,
            0,
            0,
            -2147483648});
            this.numClockAdjustment.Name = "numClockAdjustment";
            this.numClockAdjustment.Size = new System.Drawing.Size(66, 22);
            this.numClockAdjustment.TabIndex = 114;
            // 
            // ckClockAdjustment
            // 
            this.ckClockAdjustment.AutoSize = true;
            this.ckClockAdjustment.Location = new System.Drawing.Point(366, 307);
            this.ckClockAdjustment.Name = "ckClockAdjustment";
            this.ckClockAdjustment.Size = new System.Drawing.Size(119, 18);
            this.ckClockAdjustment.TabIndex = 113;
            this.ckClockAdjustment.Text = "Clock Adjustment";
            this.ckClockAdjustment.UseVisualStyleBackColor = true;
            // 
            // ckClockStatus
            // 
            this.ckClockStatus.AutoSize = true;
            this.ckClockStatus.Location = new System.Drawing.Point(44, 289);
            this.ckClockStatus.Name = "ckClockStatus";
            this.ckClockStatus.Size = new System.Drawing.Size(91, 18);
            this.ckClockStatus.TabIndex = 109;
            this.ckClockStatus.Text = "Clock Status";
            this.ckClockStatus.UseVisualStyleBackColor = true;
            // 
            // listClockStatus
            // 
            this.listClockStatus.Enabled = false;
            this.listClockStatus.FormattingEnabled = true;
            this.listClockStatus.Items.AddRange(new object[] {
            "invalid value",
            "doubtful value",
            "different clock base",
            "invalid clock status",
            "reserved",
            "reserved",
            "reserved",
            "daylight saving active"});
            this.listClockStatus.Location = new System.Drawing.Point(177, 289);
            this.listClockStatus.Name = "listClockStatus";
            this.listClockStatus.Size = new System.Drawing.Size(143, 140);
            this.listClockStatus.TabIndex = 110;
            // 
            // ckClockBase
            // 
            this.ckClockBase.AutoSize = true;
            this.ckClockBase.Location = new System.Drawing.Point(44, 260);
            this.ckClockBase.Name = "ckClockBase";
            this.ckClockBase.Size = new System.Drawing.Size(84, 18);
            this.ckClockBase.TabIndex = 111;
            this.ckClockBase.Text = "Clock Base";
            this.ckClockBase.UseVisualStyleBackColor = true;
            // 
            // ckTimeZone
            // 
            this.ckTimeZone.AutoSize = true;
            this.ckTimeZone.Location = new System.Drawing.Point(44, 176);
            this.ckTimeZone.Name = "ckTimeZone";
            this.ckTimeZone.Size = new System.Drawing.Size(83, 18);
            this.ckTimeZone.TabIndex = 107;
            this.ckTimeZone.Text = "Time Zone";
            this.ckTimeZone.UseVisualStyleBackColor = true;
            // 
            // txtLocalTime
            // 
            this.txtLocalTime.Location = new System.Drawing.Point(177, 230);
            this.txtLocalTime.Name = "txtLocalTime";
            this.txtLocalTime.ReadOnly = true;
            this.txtLocalTime.Size = new System.Drawing.Size(143, 22);
            this.txtLocalTime.TabIndex = 88;
            // 
            // ckLocalTime
            // 
            this.ckLocalTime.AutoSize = true;
            this.ckLocalTime.Location = new System.Drawing.Point(44, 232);
            this.ckLocalTime.Name = "ckLocalTime";
            this.ckLocalTime.Size = new System.Drawing.Size(84, 18);
            this.ckLocalTime.TabIndex = 87;
            this.ckLocalTime.Text = "Local Time";
            this.ckLocalTime.UseVisualStyleBackColor = true;
            // 
            // txtLocalDate
            // 
            this.txtLocalDate.Location = new System.Drawing.Point(177, 202);
            this.txtLocalDate.Name = "txtLocalDate";
            this.txtLocalDate.ReadOnly = true;
            this.txtLocalDate.Size = new System.Drawing.Size(143, 22);
            this.txtLocalDate.TabIndex = 86;
            // 
            // ckLocalDate
            // 
            this.ckLocalDate.AutoSize = true;
            this.ckLocalDate.Location = new System.Drawing.Point(44, 204);
            this.ckLocalDate.Name = "ckLocalDate";
            this.ckLocalDate.Size = new System.Drawing.Size(83, 18);
            this.ckLocalDate.TabIndex = 85;
            this.ckLocalDate.Text = "Local Date";
            this.ckLocalDate.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbEnable);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.lbEnd);
            this.groupBox2.Controls.Add(this.cbEndWeek);
            this.groupBox2.Controls.Add(this.cbEndTime);
            this.groupBox2.Controls.Add(this.cbEndDay);
            this.groupBox2.Controls.Add(this.cbEndMonth);
            this.groupBox2.Controls.Add(this.cbEndYear);
            this.groupBox2.Controls.Add(this.lbBegin);
            this.groupBox2.Controls.Add(this.cbBeginWeek);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lbWeek);
            this.groupBox2.Controls.Add(this.cbBeginTime);
            this.groupBox2.Controls.Add(this.numDeviation);
            this.groupBox2.Controls.Add(this.lbTime);
            this.groupBox2.Controls.Add(this.cbBeginDay);
            this.groupBox2.Controls.Add(this.lbDay);
            this.groupBox2.Controls.Add(this.cbBeginMonth);
            this.groupBox2.Controls.Add(this.lbMonth);
            this.groupBox2.Controls.Add(this.cbBeginYear);
            this.groupBox2.Controls.Add(this.lbYear);
            this.groupBox2.Controls.Add(this.ckDaylightSaving);
            this.groupBox2.Location = new System.Drawing.Point(347, 29);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(397, 266);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // cbEnable
            // 
            this.cbEnable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEnable.FormattingEnabled = true;
            this.cbEnable.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.cbEnable.Location = new System.Drawing.Point(82, 228);
            this.cbEnable.Name = "cbEnable";
            this.cbEnable.Size = new System.Drawing.Size(145, 22);
            this.cbEnable.TabIndex = 113;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 232);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 14);
            this.label3.TabIndex = 112;
            this.label3.Text = "Enabled";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 202);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 14);
            this.label2.TabIndex = 111;
            this.label2.Text = "Deviation";
            // 
            // lbEnd
            // 
            this.lbEnd.AutoSize = true;
            this.lbEnd.Location = new System.Drawing.Point(292, 24);
            this.lbEnd.Name = "lbEnd";
            this.lbEnd.Size = new System.Drawing.Size(31, 14);
            this.lbEnd.TabIndex = 101;
            this.lbEnd.Text = "结束";
            // 
            // cbEndWeek
            // 
            this.cbEndWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEndWeek.FormattingEnabled = true;
            this.cbEndWeek.Items.AddRange(new object[] {
            "星期一",
            "星期二",
            "星期三",
            "星期四",
            "星期五",
            "星期六",
            "星期日",
            "not specified"});
            this.cbEndWeek.Location = new System.Drawing.Point(240, 135);
            this.cbEndWeek.Name = "cbEndWeek";
            this.cbEndWeek.Size = new System.Drawing.Size(145, 22);
            this.cbEndWeek.TabIndex = 100;
            // 
            // cbEndTime
            // 
            this.cbEndTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEndTime.FormattingEnabled = true;
            this.cbEndTime.Items.AddRange(new object[] {
            "00:00:00",
            "01:00:00",
            "02:00:00",
            "03:00:00",
            "04:00:00",
            "05:00:00",
            "06:00:00",
            "07:00:00",
            "08:00:00",
            "09:00:00",
            "10:00:00",
            "11:00:00",
            "12:00:00",
            "13:00:00",
            "14:00:00",
            "15:00:00",
            "16:00:00",
            "17:00:00",
            "18:00:00",
            "19:00:00",
            "20:00:00",
            "21:00:00",
            "22:00:00",
            "23:00:00"});
            this.cbEndTime.Location = new System.Drawing.Point(240, 166);
            this.cbEndTime.Name = "cbEndTime";
            this.cbEndTime.Size = new System.Drawing.Size(145, 22);
            this.cbEndTime.TabIndex = 99;
            // 
            // cbEndDay
            // 
            this.cbEndDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEndDay.FormattingEnabled = true;
            this.cbEndDay.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "2nd last day of month",
            "last day of month",
            "not specified"});
            this.cbEndDay.Location = new System.Drawing.Point(240, 105);
            this.cbEndDay.Name = "cbEndDay";
            this.cbEndDay.Size = new System.Drawing.Size(145, 22);
            this.cbEndDay.TabIndex = 98;
            // 
            // cbEndMonth
            // 
            this.cbEndMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEndMonth.FormattingEnabled = true;
            this.cbEndMonth.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "not specified"});
            this.cbEndMonth.Location = new System.Drawing.Point(240, 75);
            this.cbEndMonth.Name = "cbEndMonth";
            this.cbEndMonth.Size = new System.Drawing.Size(145, 22);
            this.cbEndMonth.TabIndex = 97;
            // 
            // cbEndYear
            // 
            this.cbEndYear.Enabled = false;
            this.cbEndYear.FormattingEnabled = true;
            this.cbEndYear.Items.AddRange(new object[] {
            "2012",
            "not specified"});
            this.cbEndYear.Location = new System.Drawing.Point(240, 44);
            this.cbEndYear.MaxLength = 4;
            this.cbEndYear.Name = "cbEndYear";
            this.cbEndYear.Size = new System.Drawing.Size(145, 22);
            this.cbEndYear.TabIndex = 96;
            // 
            // lbBegin
            // 
            this.lbBegin.AutoSize = true;
            this.lbBegin.Location = new System.Drawing.Point(138, 23);
            this.lbBegin.Name = "lbBegin";
            this.lbBegin.Size = new System.Drawing.Size(31, 14);
            this.lbBegin.TabIndex = 95;
            this.lbBegin.Text = "开始";
            // 
            // cbBeginWeek
            // 
            this.cbBeginWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBeginWeek.FormattingEnabled = true;
            this.cbBeginWeek.Items.AddRange(new object[] {
            "星期一",
            "星期二",
            "星期三",
            "星期四",
            "星期五",
            "星期六",
            "星期日",
            "not specified"});
            this.cbBeginWeek.Location = new System.Drawing.Point(82, 134);
            this.cbBeginWeek.Name = "cbBeginWeek";
            this.cbBeginWeek.Size = new System.Drawing.Size(145, 22);
            this.cbBeginWeek.TabIndex = 94;
            this.cbBeginWeek.SelectedIndexChanged += new System.EventHandler(this.cbWeek_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(233, 202);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 14);
            this.label1.TabIndex = 104;
            this.label1.Text = "min.";
            // 
            // lbWeek
            // 
            this.lbWeek.AutoSize = true;
            this.lbWeek.Location = new System.Drawing.Point(20, 139);
            this.lbWeek.Name = "lbWeek";
            this.lbWeek.Size = new System.Drawing.Size(19, 14);
            this.lbWeek.TabIndex = 93;
            this.lbWeek.Text = "周";
            // 
            // cbBeginTime
            // 
            this.cbBeginTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBeginTime.FormattingEnabled = true;
            this.cbBeginTime.Items.AddRange(new object[] {
            "00:00:00",
            "01:00:00",
            "02:00:00",
            "03:00:00",
            "04:00:00",
            "05:00:00",
            "06:00:00",
            "07:00:00",
            "08:00:00",
            "09:00:00",
            "10:00:00",
            "11:00:00",
            "12:00:00",
            "13:00:00",
            "14:00:00",
            "15:00:00",
            "16:00:00",
            "17:00:00",
            "18:00:00",
            "19:00:00",
            "20:00:00",
            "21:00:00",
            "22:00:00",
            "23:00:00"});
            this.cbBeginTime.Location = new System.Drawing.Point(82, 165);
            this.cbBeginTime.Name = "cbBeginTime";
            this.cbBeginTime.Size = new System.Drawing.Size(145, 22);
            this.cbBeginTime.TabIndex = 92;
            // 
            // numDeviation
            // 
            this.numDeviation.Increment = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numDeviation.Location = new System.Drawing.Point(82, 197);
            this.numDeviation.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numDeviation.Minimum = new decimal(new int[] {
            120,
            0,
            0,
            -2147483648});
            this.numDeviation.Name = "numDeviation";
            this.numDeviation.ReadOnly = true;
            this.numDeviation.Size = new System.Drawing.Size(145, 22);
            this.numDeviation.TabIndex = 103;
            this.numDeviation.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Location = new System.Drawing.Point(20, 169);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(19, 14);
            this.lbTime.TabIndex = 91;
            this.lbTime.Text = "时";
            // 
            // cbBeginDay
            // 
            this.cbBeginDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBeginDay.FormattingEnabled = true;
            this.cbBeginDay.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "2nd last day of month",
            "last day of month",
            "not specified"});
            this.cbBeginDay.Location = new System.Drawing.Point(82, 104);
            this.cbBeginDay.Name = "cbBeginDay";
            this.cbBeginDay.Size = new System.Drawing.Size(145, 22);
            this.cbBeginDay.TabIndex = 90;
            this.cbBeginDay.SelectedIndexChanged += new System.EventHandler(this.cbDay_SelectedIndexChanged);
            // 
            // lbDay
            // 
            this.lbDay.AutoSize = true;
            this.lbDay.Location = new System.Drawing.Point(20, 109);
            this.lbDay.Name = "lbDay";
            this.lbDay.Size = new System.Drawing.Size(19, 14);
            this.lbDay.TabIndex = 89;
            this.lbDay.Text = "日";
            // 
            // cbBeginMonth
            // 
            this.cbBeginMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBeginMonth.FormattingEnabled = true;
            this.cbBeginMonth.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "not specified"});
            this.cbBeginMonth.Location = new System.Drawing.Point(82, 74);
            this.cbBeginMonth.Name = "cbBeginMonth";
            this.cbBeginMonth.Size = new System.Drawing.Size(145, 22);
            this.cbBeginMonth.TabIndex = 88;
            // 
            // lbMonth
            // 
            this.lbMonth.AutoSize = true;
            this.lbMonth.Location = new System.Drawing.Point(20, 78);
            this.lbMonth.Name = "lbMonth";
            this.lbMonth.Size = new System.Drawing.Size(19, 14);
            this.lbMonth.TabIndex = 87;
            this.lbMonth.Text = "月";
            // 
            // cbBeginYear
            // 
            this.cbBeginYear.Enabled = false;
            this.cbBeginYear.FormattingEnabled = true;
            this.cbBeginYear.Items.AddRange(new object[] {
            "2012",
            "not specified"});
            this.cbBeginYear.Location = new System.Drawing.Point(82, 43);
            this.cbBeginYear.MaxLength = 4;
            this.cbBeginYear.Name = "cbBeginYear";
            this.cbBeginYear.Size = new System.Drawing.Size(145, 22);
            this.cbBeginYear.TabIndex = 86;
            // 
            // lbYear
            // 
            this.lbYear.AutoSize = true;
            this.lbYear.Location = new System.Drawing.Point(20, 48);
            this.lbYear.Name = "lbYear";
            this.lbYear.Size = new System.Drawing.Size(19, 14);
            this.lbYear.TabIndex = 85;
            this.lbYear.Text = "年";
            // 
            // ckDaylightSaving
            // 
            this.ckDaylightSaving.AutoSize = true;
            this.ckDaylightSaving.Location = new System.Drawing.Point(19, 0);
            this.ckDaylightSaving.Name = "ckDaylightSaving";
            this.ckDaylightSaving.Size = new System.Drawing.Size(139, 18);
            this.ckDaylightSaving.TabIndex = 84;
            this.ckDaylightSaving.Text = "Daylight Saving Time";
            this.ckDaylightSaving.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtCustClock);
            this.groupBox1.Controls.Add(this.txtCustWeek);
            this.groupBox1.Controls.Add(this.txtPCWeek);
            this.groupBox1.Controls.Add(this.ckClock);
            this.groupBox1.Controls.Add(this.txtSystem);
            this.groupBox1.Controls.Add(this.rbCustom);
            this.groupBox1.Controls.Add(this.rbSystem);
            this.groupBox1.Location = new System.Drawing.Point(25, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(306, 139);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // dtCustClock
            // 
            this.dtCustClock.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dtCustClock.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtCustClock.Location = new System.Drawing.Point(152, 78);
            this.dtCustClock.Name = "dtCustClock";
            this.dtCustClock.Size = new System.Drawing.Size(143, 22);
            this.dtCustClock.TabIndex = 89;
            this.dtCustClock.Leave += new System.EventHandler(this.dtCustClock_Leave);
            // 
            // txtCustWeek
            // 
            this.txtCustWeek.Location = new System.Drawing.Point(152, 107);
            this.txtCustWeek.Name = "txtCustWeek";
            this.txtCustWeek.ReadOnly = true;
            this.txtCustWeek.Size = new System.Drawing.Size(143, 22);
            this.txtCustWeek.TabIndex = 88;
            // 
            // txtPCWeek
            // 
            this.txtPCWeek.Location = new System.Drawing.Point(152, 49);
            this.txtPCWeek.Name = "txtPCWeek";
            this.txtPCWeek.ReadOnly = true;
            this.txtPCWeek.Size = new System.Drawing.Size(143, 22);
            this.txtPCWeek.TabIndex = 85;
            // 
            // ckClock
            // 
            this.ckClock.AutoSize = true;
            this.ckClock.Location = new System.Drawing.Point(19, 0);
            this.ckClock.Name = "ckClock";
            this.ckClock.Size = new System.Drawing.Size(54, 18);
            this.ckClock.TabIndex = 84;
            this.ckClock.Text = "Clock";
            this.ckClock.UseVisualStyleBackColor = true;
            // 
            // txtSystem
            // 
            this.txtSystem.Location = new System.Drawing.Point(152, 21);
            this.txtSystem.Name = "txtSystem";
            this.txtSystem.ReadOnly = true;
            this.txtSystem.Size = new System.Drawing.Size(143, 22);
            this.txtSystem.TabIndex = 82;
            // 
            // rbCustom
            // 
            this.rbCustom.AutoSize = true;
            this.rbCustom.Location = new System.Drawing.Point(35, 81);
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.Size = new System.Drawing.Size(85, 18);
            this.rbCustom.TabIndex = 80;
            this.rbCustom.Text = "自定义时钟";
            this.rbCustom.UseVisualStyleBackColor = true;
            // 
            // rbSystem
            // 
            this.rbSystem.AutoSize = true;
            this.rbSystem.Checked = true;
            this.rbSystem.Location = new System.Drawing.Point(35, 22);
            this.rbSystem.Name = "rbSystem";
            this.rbSystem.Size = new System.Drawing.Size(85, 18);
            this.rbSystem.TabIndex = 79;
            this.rbSystem.TabStop = true;
            this.rbSystem.Text = "计算机时钟";
            this.rbSystem.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(45, 18);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "RTC";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(926, 679);
            this.panel1.TabIndex = 1;
            // 
            // RTC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(926, 679);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "RTC";
            this.Text = "RTC";
            this.Load += new System.EventHandler(this.RTC_Load);
            this.panel2.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeZone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClockAdjustment)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviation)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Source of every localized caption and list entry, looked up by key.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when a handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked at the top of each loop pass, after DoEvents; when true it ends the current
        /// read, write or export at once.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Set while a read or programming session holds the port, so another click on either
        /// button returns immediately; cleared in finally.
        /// </summary>
        private bool busy = false;
        /// <summary>
        /// Command catalog access; every loop step queries Command_UZ through it.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Taken from the Config section of sys.cfg at load.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// The owner is kept as a Form and cast back to Main_ALVOVIA whenever a line is
        /// logged.
        /// </summary>
        public RTC(Main_ALVOVIA m, bool canread, bool canwrite)
        {
            // The controls must exist before the permission flags can set the buttons' Enabled
            // state.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;

        }

        private void InitTimer()
        {
            // Fill the clock box right away so it is not blank until the first tick.
            txtSystem.Text = System.DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");
            // A Windows Forms timer raises Tick on the UI thread, so the handler can update the
            // text boxes directly.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000;
            timer.Tick += new System.EventHandler(TimerDateTimeTick);
            timer.Start();
        }
        private void TimerDateTimeTick(object sender, System.EventArgs e)
        {
            txtSystem.Text = System.DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");
            // DayOfWeek numbers Sunday 0 and Monday 1; the single digit with 0 replaced by 7 gives
            // keys Week1 for Monday up to Week7 for Sunday.
            string week = ((int)(System.DateTime.Now.DayOfWeek)).ToString("D").Replace('0', '7');
            txtPCWeek.Text = lang.GetLanguage("Week" + week);
        }
        private void RTC_Load(object sender, EventArgs e)
        {
            // The timer starts before the labels are localized; txtPCWeek is first filled on the
            // tick one second later.
            this.InitTimer();
            // Must run before any combo index is read, because it rebuilds the lists and selects
            // not specified in both year boxes.
            GetLocalLanguage();
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Read once per load.
            MeterKind = inif.ReadStrValue("Config", "MeterKind", "");
            btnExportCfg.Text = lang.GetLanguage("Export");
            // Called directly so the custom weekday box shows the weekday of the picker's starting
            // value.
            dtCustClock_Leave(sender, e);
            // Keys ClockBase0 to ClockBase5 in order, so an entry's index is the code that
            // GetClockBase maps back to the same text.
            for (int i = 0; i < 6; i++)
                cbClockBase.Items.Add(lang.GetLanguage("ClockBase" + i.ToString()));
            // Set only after the items exist, since selecting an index in an empty list throws.
            cbClockBase.SelectedIndex = 1;
        }
        /// <summary>
        /// Swaps designer text for localized text while keeping each list's length and order.
        /// Reading and writing rely on fixed indexes: month 12, days 28 to 30, weekday 7 and year
        /// 1.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("RTC");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text =lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");
            ckAll.Text = lang.GetLanguage("SelectAll");
            rbSystem.Text = lang.GetLanguage("SystemClock"); 
            rbCustom.Text = lang.GetLanguage("CustomClock");
            lbYear.Text = lang.GetLanguage("Year");
            lbMonth.Text = lang.GetLanguage("Month");
            lbDay.Text = lang.GetLanguage("Day");
            lbWeek.Text = lang.GetLanguage("Week");
            lbTime.Text = lang.GetLanguage("Time");
            // Only the trailing not-specified entry is replaced; the year entry at index 0 stays.
            cbBeginYear.Items.Remove(cbBeginYear.Items[cbBeginYear.Items.Count - 1]);
            cbBeginYear.Items.Insert(cbBeginYear.Items.Count, lang.GetLanguage("NotSpecified"));
            cbBeginMonth.Items.Remove(cbBeginMonth.Items[cbBeginMonth.Items.Count - 1]);
            cbBeginMonth.Items.Insert(cbBeginMonth.Items.Count, lang.GetLanguage("NotSpecified"));
            // Drop the last three day entries and append their localized forms, which puts them
            // back at indexes 28, 29 and 30 after days 1 to 28.
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count - 1]);
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count - 1]);
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count - 1]);
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("Last2Day"));
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("LastDay"));
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("NotSpecified"));
            // The weekday list is rebuilt from scratch: Week1 to Week7 at indexes 0 to 6, not
            // specified at 7.
            cbBeginWeek.Items.Clear();
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week1"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week2"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week3"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week4"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week5"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week6"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week7"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("NotSpecified"));
            cbEndYear.Items.Remove(cbEndYear.Items[cbEndYear.Items.Count - 1]);
            cbEndYear.Items.Insert(cbEndYear.Items.Count, lang.GetLanguage("NotSpecified"));
            cbEndMonth.Items.Remove(cbEndMonth.Items[cbEndMonth.Items.Count - 1]);
            cbEndMonth.Items.Insert(cbEndMonth.Items.Count, lang.GetLanguage("NotSpecified"));
            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count - 1]);
            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count - 1]);
            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count - 1]);
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("Last2Day"));
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("LastDay"));
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("NotSpecified"));
            cbEndWeek.Items.Clear();
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week1"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week2"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week3"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week4"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week5"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week6"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week7"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("NotSpecified"));
            lbBegin.Text = lang.GetLanguage("BeginTime");
            lbEnd.Text = lang.GetLanguage("EndTime");
            btnImport.Text = lang.GetLanguage("Import"); btnSave.Text = lang.GetLanguage("Save");
            ckTimeZone.Text = lang.GetLanguage("CmdUZ110001");
            ckLocalDate.Text = lang.GetLanguage("CmdUZ110008");
            ckLocalTime.Text = lang.GetLanguage("CmdUZ110009");
            ckClockBase.Text = lang.GetLanguage("CmdUZ110007");
            ckClockStatus.Text = lang.GetLanguage("CmdUZ110002");
            // Rebuilt as ClockStatus1 to ClockStatus8, so item i still stands for bit i of the
            // status byte.
            listClockStatus.Items.Clear();
            for (int i = 0; i < 8; i++)
            {
                listClockStatus.Items.Add(lang.GetLanguage("ClockStatus" + (i + 1).ToString()));
            }
            ckClockAdjustment.Text = lang.GetLanguage("CmdUZ110020");
            ckClock.Text = lang.GetLanguage("Clock");
            ckDaylightSaving.Text = lang.GetLanguage("DaylightSaving");
            label2.Text = lang.GetLanguage("Deviation");
            label3.Text = lang.GetLanguage("Enable");
            // Disable first, Enable second: the selected index is the value written for the enable
            // item.
            cbEnable.Items.Clear();
            cbEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbEnable.Items.Add(lang.GetLanguage("Enable"));
            // Both year boxes start at not specified, the index that programming turns into FFFF.
            cbBeginYear.SelectedIndex = 1;
            cbEndYear.SelectedIndex = 1;
            label4.Text = lang.GetLanguage("unit_s");
            label5.Text = lang.GetLanguage("unit_min.");
            label1.Text = lang.GetLanguage("unit_min.");
        }
        private void cbDay_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void cbWeek_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Copies the master state onto the eight item boxes; the four daylight-saving steps all
        /// follow the single ckDaylightSaving box.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, System.EventArgs e)
        {
            ckClock.Checked = ckAll.Checked;
            ckDaylightSaving.Checked = ckAll.Checked;
            ckTimeZone.Checked = ckAll.Checked;
            ckClockStatus.Checked = ckAll.Checked;
            ckLocalDate.Checked = ckAll.Checked;
            ckLocalTime.Checked = ckAll.Checked;
            ckClockBase.Checked = ckAll.Checked;
            ckClockAdjustment.Checked = ckAll.Checked;
        }
        /// <summary>
        /// Turns a decoded clock base number into the same localized label the combo holds, so the
        /// read step can find it with IndexOf. Convert.ToByte throws for text that is not a number
        /// from 0 to 255.
        /// </summary>
        private string GetClockBase(string v)
        {
            string s = "";
            switch (Convert.ToByte(v))
            {
                case 0x00:
                    s = lang.GetLanguage("ClockBase0"); break;
                case 0x01:
                    s = lang.GetLanguage("ClockBase1"); break;
                case 0x02:
                    s = lang.GetLanguage("ClockBase2"); break;
                case 0x03:
                    s = lang.GetLanguage("ClockBase3"); break;
                case 0x04:
                    s = lang.GetLanguage("ClockBase4"); break;
                case 0x05:
                    s = lang.GetLanguage("ClockBase5"); break;
                default:
                    // Codes above 5 get an Unknow-prefixed label that matches no combo item, so
                    // IndexOf returns -1 and the combo is left unselected.
                    s = lang.GetLanguage("Unknow") + ":" + v.ToString();
                    break;
            }
            return s;
        }
        /// <summary>
        /// One read session: a handshake, then up to ten steps keyed by count. Each step is looked
        /// up in Command_UZ, read, logged and decoded into its controls. A failed step is logged
        /// and skipped; only a failed handshake or the stop flag ends the session early.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Ignore clicks while a read or programming session is running.
            if (busy) return;
            // Port, timing and address settings are reread from sys.cfg on each click, with
            // defaults COM1, 1200 baud, 200 and 1500 for the two timings, and primary address 17.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = inif.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNo = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Clear any earlier stop request so it does not end this run.
            stop = false;
            // A new DLMS protocol object for this click; the finally block resets the meter link
            // and closes its port.
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = inif.ReadStrValue("Config", "Password", "");
            pro.SetCom(COM, BaudRate);
            // Both addresses are left-padded to two digits, so a primary address of 5 is passed as
            // 05.
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            // The password comes from sys.cfg and the HLS key is cleared.
            pro.Password = Pwd; pro.HLSkey = null;
            pro.SleeppingTime = SleeppingTime; pro.WaittingTime = WaittingTime;


            string RevStr = "";
            FormatData format = new FormatData();
            try
            {
                // Set inside try, so the finally block clears it even when the handshake fails and
                // the method returns.
                busy = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the reason is logged and shown in a dialog; the return
                // still runs the finally block.
                if (!pro.ShakingHand(ref RevStr))
                {
                    ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(RevStr));
                    return;
                }
                else ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string SubResult = string.Empty;
                string MeterCmd = string.Empty;
                int count = 0;
                // count is both the step number and the switch key. Step order: clock, time zone,
                // local date, local time, clock base, clock status, then daylight-saving begin,
                // end, deviation and enable.
                while (count < 10)
                {
                    // Pumps pending UI messages so the window stays responsive and a stop request
                    // set by an event handler is seen before the next step.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int CmdID = 0;
                    switch (count)
                    {
                        case 0:
                            // goto readover skips an unchecked item and moves on to the next
                            // count.
                            if (ckClock.Checked == false)
                                goto readover;
                            CmdID = 110000;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckClock.Text + "......");
                            break;
                        case 1:
                            if (ckTimeZone.Checked == false)
                                goto readover;
                            CmdID = 110001;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckTimeZone.Text + "......");
                            break;
                        case 2:
                            if (ckLocalDate.Checked == false)
                                goto readover;
                            CmdID = 110008;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckLocalDate.Text + "......");
                            break;
                        case 3:
                            if (ckLocalTime.Checked == false)
                                goto readover;
                            CmdID = 110009;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckLocalTime.Text + "......");
                            break;
                        case 4:
                            if (ckClockBase.Checked == false)
                                goto readover;
                            CmdID = 110007;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckClockBase.Text + "......");
                            break;
                        case 5:
                            if (ckClockStatus.Checked == false)
                                goto readover;
                            CmdID = 110002;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckClockStatus.Text + "......");
                            break;
                        case 6:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            // Steps 6 to 9 all depend on the single daylight-saving box, and their
                            // log labels come from DlmsCmd keys instead of a check box caption.
                            CmdID = 110003;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500035") + "......");
                            break;
                        case 7:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            CmdID = 110004;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500036") + "......");
                            break;
                        case 8:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            CmdID = 110005;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500037") + "......");
                            break;
                        case 9:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            CmdID = 110006;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500038") + "......");
                            break;
                    }
                    // CmdID is an int from the switch, so the formatted query contains only digits
                    // for the ID.
                    SubResult = "Select * From Command_UZ Where CmdID={0}";
                    SubResult = string.Format(SubResult, CmdID);
                    DataTable dt = database.GetTable(SubResult);
                    // A step with no catalog row is skipped; its label has already been logged,
                    // but no result follows it.
                    if (dt.Rows.Count == 0)
                        goto readover;
                    string obis = "";
                    int dataType = 0;
                    SubResult = dt.Rows[0]["Obis"].ToString();
                    dataType = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // Obis is stored as dot-separated decimal bytes, and each becomes two hex
                    // digits, so 0.0.1.0.0.255 becomes 0000010000FF.
                    string[] ss = SubResult.Split('.');
                    SubResult = "";
                    for (int i = 0; i < ss.Length; i++)
                        SubResult += Convert.ToByte(ss[i]).ToString("X2");
                    // The command text is class ID, hex OBIS and attribute joined without
                    // separators, exactly as stored in the row.
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + SubResult + dt.Rows[0]["Attribute"].ToString();
                    string ClassID = dt.Rows[0]["ClassID"].ToString();

                    pro.MeterCmd = MeterCmd;
                    // An empty or null reply counts as failure: the reason is logged and the step
                    // skipped, leaving its controls unchanged.
                    SubResult = pro.Read();
                    if (SubResult == "" || SubResult == null)
                    {
                        ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        goto readover;
                    }
                    else ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Fields filled only by the daylight-saving begin and end steps.
                    UInt32 year = 0;
                    int month = 0;
                    int day = 0;
                    int week = 0;
                    int time = 0;
                    switch (count)
                    {
                        case 0: //Clock
                            // The decoded value is reformatted as dd/MM/yyyy HH:mm:ss and parsed
                            // with the invariant culture, so the PC's regional settings do not
                            // affect the parse.
                            string revString = format.GetDetailData_DLMS(SubResult);
                            SubResult = format.FormatDateTime(revString, true, false);
                            dtCustClock.Value = DateTime.ParseExact(SubResult, "dd/MM/yyyy HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                            // Character 9 of the decoded string is taken as the weekday digit,
                            // with 0 mapped to 7, to pick a key from Week1 to Week7.
                            txtCustWeek.Text = lang.GetLanguage("Week" + revString.Substring(9, 1).Replace('0', '7'));
                            break;
                        case 1: //TimeZone
                            // The spin box accepts only -900 to 900; NumericUpDown throws for a
                            // value outside its range.
                            numTimeZone.Value = (Int16)Convert.ToInt16(format.GetDetailData_DLMS(SubResult));
                            break;
                        case 2: //LocalDate
                            // Local date and local time are shown as decoded text, without further
                            // formatting.
                            txtLocalDate.Text = format.GetDetailData_DLMS(SubResult);
                            break;
                        case 3://LocalTime
                            txtLocalTime.Text = format.GetDetailData_DLMS(SubResult);
                            break;
                        case 4: //ClockBase
                            // The number is mapped to its label and the label back to an index, so
                            // an unknown code leaves the combo with no selection.
                            cbClockBase.SelectedIndex = cbClockBase.Items.IndexOf(GetClockBase(format.GetDetailData_DLMS(SubResult)));
                            break;
                        case 5://Status
                            // Bit i of the status byte sets list item i: a status of 129 gives
                            // binary 10000001, so items 0 and 7 are ticked and the rest cleared.
                            byte clockstatus = Convert.ToByte(format.GetDetailData_DLMS(SubResult));
                            SubResult = Convert.ToString(clockstatus, 2).PadLeft(8, '0');
                            for (int i = 0; i < 8; i++)
                            {
                                // The index is 7 - i because the binary string puts bit 7 first.
                                if (SubResult.Substring(7 - i, 1) == "1")
                                    listClockStatus.SetItemChecked(i, true);
                                else
                                    listClockStatus.SetItemChecked(i, false);
                            }
                            break;
                        case 6://begin
                            // The decoded value is split as hex: four digits of year, then two
                            // digits each for month, day, weekday and hour. For FFFF03FE0702 that
                            // gives not specified year, month index 2, day index 29 (last day),
                            // weekday index 6 and hour index 2.
                            SubResult = format.GetDetailData_DLMS(SubResult);
                            year = (UInt16)Convert.ToUInt16(SubResult.Substring(0, 4), 16);
                            month = (Int16)Convert.ToInt16(SubResult.Substring(4, 2), 16);
                            day = (Int16)Convert.ToInt16(SubResult.Substring(6, 2), 16);
                            week = (Int16)Convert.ToInt16(SubResult.Substring(8, 2), 16);
                            time = (Int16)Convert.ToInt16(SubResult.Substring(10, 2), 16);
                            if (year == 65535)
                                cbBeginYear.Text = lang.GetLanguage("NotSpecified");
                            else
                                cbBeginYear.Text = year.ToString();
                            try
                            {
                                // 255 means not specified, index 12. A month outside 1 to 12 makes
                                // the index setter throw, and the catch clears the selection
                                // instead.
                                if (month == 255) cbBeginMonth.SelectedIndex = 12;
                                else cbBeginMonth.SelectedIndex = month - 1;
                            }
                            catch { cbBeginMonth.SelectedIndex = -1; }
                            // 253, 254 and 255 map to the second-last day, last day and not
                            // specified at indexes 28, 29 and 30; any other value selects index
                            // day - 1.
                            switch (day)
                            {
                                case 255:
                                    cbBeginDay.SelectedIndex = 30;
                                    break;
                                case 253:
                                    cbBeginDay.SelectedIndex = 28;
                                    break;
                                case 254:
                                    cbBeginDay.SelectedIndex = 29;
                                    break;
                                default:
                                    cbBeginDay.SelectedIndex = day - 1;
                                    break;
                            }
                            try
                            {
                                // 255 selects not specified at index 7; other values select index
                                // week - 1, and an out-of-range value clears the selection through
                                // the catch.
                                if (week == 255) cbBeginWeek.SelectedIndex = 7;
                                else cbBeginWeek.SelectedIndex = week - 1;
                            }
                            catch { cbBeginWeek.SelectedIndex = -1; }
                            // The hour is the index itself, since the list holds one entry per
                            // hour from 00 to 23.
                            try { cbBeginTime.SelectedIndex = time; }
                            catch { cbBeginTime.SelectedIndex = -1; }
                            break;
                        // Same decoding as the begin step, applied to the end controls.
                        case 7://end
                            SubResult = format.GetDetailData_DLMS(SubResult);
                            year = (UInt16)Convert.ToUInt16(SubResult.Substring(0, 4), 16);
                            month = (Int16)Convert.ToInt16(SubResult.Substring(4, 2), 16);
                            day = (Int16)Convert.ToInt16(SubResult.Substring(6, 2), 16);
                            week = (Int16)Convert.ToInt16(SubResult.Substring(8, 2), 16);
                            time = (Int16)Convert.ToInt16(SubResult.Substring(10, 2), 16);
                            if (year == 65535)
                                cbEndYear.Text = lang.GetLanguage("NotSpecified");
                            else
                                cbEndYear.Text = year.ToString();
                            try
                            {
                                if (month == 255) cbEndMonth.SelectedIndex = 12;
                                else cbEndMonth.SelectedIndex = month - 1;
                            }
                            catch { cbEndMonth.SelectedIndex = -1; }
                            switch (day)
                            {
                                case 255:
                                    cbEndDay.SelectedIndex = 30;
                                    break;
                                case 253:
                                    cbEndDay.SelectedIndex = 28;
                                    break;
                                case 254:
                                    cbEndDay.SelectedIndex = 29;
                                    break;
                                default:
                                    cbEndDay.SelectedIndex = day - 1;
                                    break;
                            }
                            try
                            {
                                if (week == 255) cbEndWeek.SelectedIndex = 7;
                                else cbEndWeek.SelectedIndex = week - 1;
                            }
                            catch { cbEndWeek.SelectedIndex = -1; }
                            try { cbEndTime.SelectedIndex = time; }
                            catch { cbEndTime.SelectedIndex = -1; }
                            break;
                        case 8://Deviation
                            // The spin box accepts only -120 to 120, its configured range.
                            numDeviation.Value = (Int16)Convert.ToInt16(format.GetDetailData_DLMS(SubResult));
                            break;
                        case 9://Enable
                            // The decoded number is used directly as the list index: 0 is
                            // disabled, 1 is enabled.
                            cbEnable.SelectedIndex = (Int16)Convert.ToInt16(format.GetDetailData_DLMS(SubResult));
                            break;
                    }


                // Every skipped, failed or decoded step lands here and advances to the next count.
                readover:
                    count++;
                }

            }
            finally
            {
                // Runs on every exit, including the early returns for handshake failure and stop,
                // so the link is reset, the port closed, the cursor restored and busy cleared.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// One programming session: a handshake, then up to eight steps. Each step builds a value
        /// from the controls, packs it by the catalog's data type and writes it. Each result is
        /// logged, and a failure does not stop later steps.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Uses the same busy guard as reading, so a read and a write started from these
            // buttons never share the port at once.
            if (busy) return;
            // Same sys.cfg settings and defaults as reading.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = inif.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNo = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Clear any earlier stop request before the session starts.
            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = inif.ReadStrValue("Config", "Password", "");
            pro.SetCom(COM, BaudRate);
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = Pwd; pro.HLSkey = null;
            pro.SleeppingTime = SleeppingTime; pro.WaittingTime = WaittingTime;
            string RevStr = "";
            FormatData format = new FormatData();
            try
            {
                busy = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref RevStr))
                {
                    ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(RevStr));
                    return;
                }
                else ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string SubResult = string.Empty;
                string MeterCmd = string.Empty;
                string DataValue = string.Empty;
                int count = 0;
                // Step order: clock, time zone, clock base, daylight-saving begin, end, enable,
                // deviation, then clock adjustment.
                while (count < 8)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    #region
                    int CmdID = 0;
                    switch (count)
                    {
                        case 0:
                            if (ckClock.Checked == false)
                                goto readover;
                            CmdID = 110000;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckClock.Text + "......");
                            // The system option samples DateTime.Now when the step runs, so the
                            // meter gets the PC time at that moment.
                            if (rbSystem.Checked)
                            {
                                string Date1 =DateTime.Now.ToString("ddMMyyyy");
                                // ddMMyyyy is reordered to yyyyMMdd so year, month and day can be
                                // cut out at offsets 0, 4 and 6.
                                SubResult = Date1.Substring(4, 4) + Date1.Substring(2, 2) + Date1.Substring(0, 2);
                                // The year becomes four hex digits; month, day, hour, minute and
                                // second become two hex digits each. Month 12 and day 31 give 0C
                                // and 1F, and a time of 13:05:09 gives 0D0509. The weekday is
                                // written as two decimal digits, with Sunday's 00 turned into 07,
                                // so Monday to Sunday send 01 to 07.
                                DataValue = Convert.ToUInt32(SubResult.Substring(0, 4)).ToString("X4") +
                                 Convert.ToByte(SubResult.Substring(4, 2)).ToString("X2") + //month   
                                 Convert.ToByte(SubResult.Substring(6, 2)).ToString("X2") +  //day
                                 ((int)(System.DateTime.Now.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                 //time
                                 System.DateTime.Now.Hour.ToString("X2") +
                                 System.DateTime.Now.Minute.ToString("X2") +
                                 System.DateTime.Now.Second.ToString("X2");
                                //offset+clock status
                                DataValue += "FF800000";
                            }
                            else
                            {
                                // The custom option takes the picker value instead and encodes it
                                // the same way.
                                string DateStr = dtCustClock.Value.ToString("ddMMyyyy");
                                SubResult = DateStr.Substring(4, 4) + DateStr.Substring(2, 2) + DateStr.Substring(0, 2);
                                DataValue = Convert.ToUInt32(SubResult.Substring(0, 4)).ToString("X4") +
                                 Convert.ToByte(SubResult.Substring(4, 2)).ToString("X2") +
                                 Convert.ToByte(SubResult.Substring(6, 2)).ToString("X2") +
                                 //week
                                 ((int)(dtCustClock.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                 //time
                                 dtCustClock.Value.Hour.ToString("X2") +
                                 dtCustClock.Value.Minute.ToString("X2") +
                                 dtCustClock.Value.Second.ToString("X2");
                                //offset+clock status
                                DataValue += "FF800000";
                            }
                            break;
                        case 1:
                            if (ckTimeZone.Checked == false)
                                goto readover;
                            CmdID = 110001;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckTimeZone.Text + "......");
                            // Sent as decimal text; PackDlmsFormatData converts it by the catalog
                            // data type.
                            DataValue = numTimeZone.Value.ToString();
                            break;
                        case 2:
                            if (ckClockBase.Checked == false)
                                goto readover;
                            CmdID = 110007;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckClockBase.Text + "......");
                            // The combo index is the clock base code, because the list holds codes
                            // 0 to 5 in order.
                            DataValue = cbClockBase.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110003") + "......");
                            CmdID = 110003;
                            DataValue = "";
                            // FFFF for a not specified year, otherwise the year text parsed as
                            // decimal and written as four hex digits.
                            if (cbBeginYear.SelectedIndex == 1) DataValue += "FFFF";
                            else DataValue += Convert.ToUInt16(cbBeginYear.Text).ToString("X4");
                            if (cbBeginMonth.SelectedIndex == 12) DataValue += "FF";
                            else DataValue += Convert.ToByte(cbBeginMonth.SelectedIndex + 1).ToString("X2");
                            // Indexes 28, 29 and 30 become FD, FE and FF; lower indexes become the
                            // day number, index plus one.
                            switch (cbBeginDay.SelectedIndex)
                            {
                                case 28:
                                    DataValue += "FD";
                                    break;
                                case 29:
                                    DataValue += "FE";
                                    break;
                                case 30:
                                    DataValue += "FF";
                                    break;
                                default:
                                    DataValue += Convert.ToByte(cbBeginDay.SelectedIndex + 1).ToString("X2");
                                    break;
                            }
                            if (cbBeginWeek.SelectedIndex == 7)
                                DataValue += "FF";
                            else
                                DataValue += Convert.ToByte(cbBeginWeek.SelectedIndex + 1).ToString("X2");
                            // With no hour selected FF is sent, otherwise the hour as one hex
                            // byte, followed by the fixed tail 000000800000. For month 3, last
                            // day, Sunday, 02:00 and no year, the whole value is
                            // FFFF03FE0702000000800000.
                            DataValue += cbBeginTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbBeginTime.SelectedIndex).ToString("X2");
                            DataValue += "000000800000";
                            break;
                        case 4:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110004") + "......");
                            CmdID = 110004;
                            DataValue = "";
                            // The end value is built the same way as the begin value, from the end
                            // controls.
                            if (cbEndYear.SelectedIndex == 1) DataValue += "FFFF";
                            else DataValue += Convert.ToUInt16(cbEndYear.Text).ToString("X4");
                            if (cbEndMonth.SelectedIndex == 12) DataValue += "FF";
                            else DataValue += Convert.ToByte(cbEndMonth.SelectedIndex + 1).ToString("X2");
                            switch (cbEndDay.SelectedIndex)
                            {
                                case 28:
                                    DataValue += "FD";
                                    break;
                                case 29:
                                    DataValue += "FE";
                                    break;
                                case 30:
                                    DataValue += "FF";
                                    break;
                                default:
                                    DataValue += Convert.ToByte(cbEndDay.SelectedIndex + 1).ToString("X2");
                                    break;
                            }
                            if (cbEndWeek.SelectedIndex == 7)
                                DataValue += "FF";
                            else
                                DataValue += Convert.ToByte(cbEndWeek.SelectedIndex + 1).ToString("X2");
                            DataValue += cbEndTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbEndTime.SelectedIndex).ToString("X2");
                            DataValue += "000000800000";
                            break;
                        case 5:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110006") + "......");
                            // Enable is written before deviation here, while the read loop reads
                            // deviation first.
                            CmdID = 110006;
                            // The selected index as decimal text: 0 or 1, or -1 when nothing is
                            // selected.
                            DataValue = cbEnable.SelectedIndex.ToString();
                            break;
                        case 6:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110005") + "......");
                            CmdID = 110005;
                            // Deviation is sent as decimal minutes, a multiple of 30 between -120
                            // and 120.
                            DataValue = numDeviation.Value.ToString();
                            break;
                        case 7:
                            if (this.ckClockAdjustment.Checked == false)
                                goto readover;
                            ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, ckClockAdjustment.Text + "......");
                            CmdID = 110020;
                            // Seconds from the adjustment spin box, as decimal text.
                            DataValue = numClockAdjustment.Value.ToString();
                            break;
                        default:
                            goto readover;
                    }
                    #endregion
                    SubResult = "Select * From Command_UZ Where CmdID={0}";
                    SubResult = string.Format(SubResult, CmdID);
                    DataTable dt = database.GetTable(SubResult);
                    // A command ID with no catalog row is skipped, and no result line is logged
                    // for it.
                    if (dt.Rows.Count == 0)
                        goto readover;
                    // DataType tells PackDlmsFormatData how to wrap the raw value before it is
                    // sent.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    SubResult = dt.Rows[0]["Obis"].ToString();
                    string[] ss = SubResult.Split('.');
                    SubResult = "";
                    for (int i = 0; i < ss.Length; i++)
                        SubResult += Convert.ToByte(ss[i]).ToString("X2");
                    // Built as in reading: class ID, the OBIS bytes in hex, then the attribute.
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + SubResult + dt.Rows[0]["Attribute"].ToString();
                    DataValue = format.PackDlmsFormatData(DataValue, dataType);
                    // Write_YN from the row is passed as WriteOrAction and decides how Protocol
                    // sends the value.
                    int writeYN = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    pro.WriteOrAction = writeYN;
                    pro.MeterCmd = MeterCmd; pro.WriteData = DataValue;
                    // A failed write is logged in red and the loop moves on to the next step.
                    bool b = pro.Write();
                    if (b == false)
                    {
                        ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_ALVOVIA)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // Skipped, failed and written steps all advance here.
                readover:
                    count++;
                }
            }
            finally
            {
                // Runs on every exit, so the port is closed, the cursor restored and busy cleared
                // even after a handshake failure or a thrown conversion.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                busy = false;
            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the picker's weekday: Sunday's 0 is padded to 00, turned into 07 and cut to 7,
        /// giving key Week7, while Monday gives Week1.
        /// </summary>
        private void dtCustClock_Leave(object sender, EventArgs e)
        {
            string week = ((int)(dtCustClock.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
            txtCustWeek.Text = lang.GetLanguage("Week" + week.Substring(1));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Builds a config file from the checked items without contacting the meter. It writes a
        /// heading line with the form title, then one line per item, and passes the list to
        /// CfgFile.Save. Items, order and encoding match programming, so each line holds the packed
        /// value a write would send.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ArrayList lst = new ArrayList();
                string SubResult = string.Empty;
                string MeterCmd = string.Empty;
                string DataValue = string.Empty;
                lst.Add("#" + this.Text);
                string command = "";
                int count = 0;
                // Same eight steps as programming; each line's label is the step's check box
                // caption or localized command name.
                while (count < 8)
                {
                    Application.DoEvents();
                    // The shared stop flag also ends export, and lines built so far are then not
                    // saved.
                    if (stop)
                        return;
                    int CmdID = 0;
                    switch (count)
                    {
                        case 0:
                            if (ckClock.Checked == false)
                                goto readover;
                            CmdID = 110000;
                            if (rbSystem.Checked)
                            {
                                string Date = System.DateTime.Now.ToString("ddMMyyyy");
                                SubResult = Date.Substring(4, 4) + Date.Substring(2, 2) + Date.Substring(0, 2);
                                DataValue = Convert.ToUInt32(SubResult.Substring(0, 4)).ToString("X4") +
                                  Convert.ToByte(SubResult.Substring(4, 2)).ToString("X2") + //month   
                                  Convert.ToByte(SubResult.Substring(6, 2)).ToString("X2") +  //day
                                  ((int)(System.DateTime.Now.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                  //time
                                  System.DateTime.Now.Hour.ToString("X2") +
                                  System.DateTime.Now.Minute.ToString("X2") +
                                  System.DateTime.Now.Second.ToString("X2");
                                //offset+clock status
                                DataValue += "FF800000";
                                // The label records which clock source was chosen.
                                command = rbSystem.Text;
                            }
                            else
                            {
                                string DateStr = dtCustClock.Value.ToString("ddMMyyyy");
                                SubResult = DateStr.Substring(4, 4) + DateStr.Substring(2, 2) + DateStr.Substring(0, 2);
                                DataValue = Convert.ToUInt32(SubResult.Substring(0, 4)).ToString("X4") +
                                 Convert.ToByte(SubResult.Substring(4, 2)).ToString("X2") +
                                 Convert.ToByte(SubResult.Substring(6, 2)).ToString("X2") +
                                 //week
                                 ((int)(dtCustClock.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                 //time
                                 dtCustClock.Value.Hour.ToString("X2") +
                                 dtCustClock.Value.Minute.ToString("X2") +
                                 dtCustClock.Value.Second.ToString("X2");
                                //offset+clock status
                                DataValue += "FF800000";
                                command = rbCustom.Text;
                            }
                            break;
                        case 1:
                            if (ckTimeZone.Checked == false)
                                goto readover;
                            CmdID = 110001;
                            DataValue = numTimeZone.Value.ToString();
                            command = ckTimeZone.Text;
                            break;
                        case 2:
                            if (ckClockBase.Checked == false)
                                goto readover;
                            CmdID = 110007;
                            DataValue = cbClockBase.SelectedIndex.ToString();
                            command = ckClockBase.Text;
                            break;
                        case 3:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            CmdID = 110003;
                            DataValue = "";
                            if (cbBeginYear.SelectedIndex == 1) DataValue += "FFFF";
                            else DataValue += Convert.ToUInt16(cbBeginYear.Text).ToString("X4");
                            if (cbBeginMonth.SelectedIndex == 12) DataValue += "FF";
                            else DataValue += Convert.ToByte(cbBeginMonth.SelectedIndex + 1).ToString("X2");
                            switch (cbBeginDay.SelectedIndex)
                            {
                                case 28:
                                    DataValue += "FD";
                                    break;
                                case 29:
                                    DataValue += "FE";
                                    break;
                                case 30:
                                    DataValue += "FF";
                                    break;
                                default:
                                    DataValue += Convert.ToByte(cbBeginDay.SelectedIndex + 1).ToString("X2");
                                    break;
                            }
                            if (cbBeginWeek.SelectedIndex == 7)
                                DataValue += "FF";
                            else
                                DataValue += Convert.ToByte(cbBeginWeek.SelectedIndex + 1).ToString("X2");
                            DataValue += cbBeginTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbBeginTime.SelectedIndex).ToString("X2");
                            DataValue += "000000800000";
                            // Daylight-saving lines take their labels from CmdUZ keys, since one
                            // check box covers all four of them.
                            command = lang.GetLanguage("CmdUZ110003");
                            break;
                        case 4:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            CmdID = 110004;
                            DataValue = "";
                            if (cbEndYear.SelectedIndex == 1) DataValue += "FFFF";
                            else DataValue += Convert.ToUInt16(cbEndYear.Text).ToString("X4");
                            if (cbEndMonth.SelectedIndex == 12) DataValue += "FF";
                            else DataValue += Convert.ToByte(cbEndMonth.SelectedIndex + 1).ToString("X2");
                            switch (cbEndDay.SelectedIndex)
                            {
                                case 28:
                                    DataValue += "FD";
                                    break;
                                case 29:
                                    DataValue += "FE";
                                    break;
                                case 30:
                                    DataValue += "FF";
                                    break;
                                default:
                                    DataValue += Convert.ToByte(cbEndDay.SelectedIndex + 1).ToString("X2");
                                    break;
                            }
                            if (cbEndWeek.SelectedIndex == 7)
                                DataValue += "FF";
                            else
                                DataValue += Convert.ToByte(cbEndWeek.SelectedIndex + 1).ToString("X2");
                            DataValue += cbEndTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbEndTime.SelectedIndex).ToString("X2");
                            DataValue += "000000800000";
                            command = lang.GetLanguage("CmdUZ110004");
                            break;
                        case 5:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            CmdID = 110006;
                            DataValue = cbEnable.SelectedIndex.ToString();
                            command = lang.GetLanguage("CmdUZ110006");
                            break;
                        case 6:
                            if (ckDaylightSaving.Checked == false)
                                goto readover;
                            CmdID = 110005;
                            DataValue = numDeviation.Value.ToString();
                            command = lang.GetLanguage("CmdUZ110005");
                            break;
                        case 7:
                            if (ckClockAdjustment.Checked == false)
                                goto readover;
                            CmdID = 110020;
                            DataValue = numClockAdjustment.Value.ToString();
                            command = ckClockAdjustment.Text;
                            break;
                        default:
                            goto readover;
                    }
                    // Steps without a Command_UZ row produce no line.
                    SubResult = "Select * From Command_UZ Where CmdID={0}";
                    SubResult = string.Format(SubResult, CmdID);
                    DataTable dt = database.GetTable(SubResult);
                    if (dt.Rows.Count == 0)
                        goto readover;
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    SubResult = dt.Rows[0]["Obis"].ToString();
                    string[] ss = SubResult.Split('.');
                    SubResult = "";
                    for (int i = 0; i < ss.Length; i++)
                        SubResult += Convert.ToByte(ss[i]).ToString("X2");
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + SubResult + dt.Rows[0]["Attribute"].ToString();
                    // Packed the same way as for writing.
                    DataValue = format.PackDlmsFormatData(DataValue, dataType);
                    int writeYN = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // With the system clock chosen, the packed time is replaced by the word
                    // SYSTEM, so the saved line carries a marker instead of the time at export.
                    if (CmdID == 110000 && ckClock.Checked && rbSystem.Checked)
                        DataValue = "SYSTEM";
                    // Fields follow a leading #* and are joined with asterisks: command text,
                    // value, label, and the Write_YN value in decimal.
                    lst.Add("#*" + MeterCmd + "*" + DataValue + "*" + command + "*" + writeYN.ToString());

                readover:
                    count++;
                }
                // CfgFile receives the whole list at once, after the loop.
                CfgFile cfg = new CfgFile();
                cfg.Save(lst);
            }
            finally
            {
                // Only the cursor needs restoring here, because export never opens a port or sets
                // busy.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
