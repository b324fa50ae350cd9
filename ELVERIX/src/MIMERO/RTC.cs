/*
 * Reads, writes and exports a meter's clock settings over the DLMS protocol: clock, time zone,
 * clock base, clock status, local date and time, daylight-saving begin and end, deviation, enable
 * flag and clock adjustment. A checkbox selects each item. The read, write and export handlers
 * each walk a fixed CmdLoop sequence, skip unchecked items, and look up the item's CmdID in the
 * Command_UZ table to build a class, OBIS and attribute string, which they then read, write or
 * record. Serial settings and meter addresses are reread from sys.cfg beside the executable on
 * every read or write. Combo-box positions carry the wire codes, so the lists that
 * GetLocalLanguage rebuilds must stay in step with the index checks in all three handlers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace ELVERIX.MIMERO
{
    /// <summary>
    /// Keeps no meter session between clicks: each read or write builds its own Protocol and
    /// FormatData and always resets the meter and closes the port in a finally block, so the
    /// control values and the stop flag are the only state carried from one action to the next.
    /// </summary>
    public class RTC : Form
    {
        private Button btnStop;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnReadMeter;
        private GroupBox gbMeterPara;
        /// <summary>
        /// Master checkbox whose CheckedChanged handler copies its state to the eight item
        /// checkboxes; there is no link back, so unticking one item leaves this box ticked.
        /// </summary>
        private CheckBox ckAll;
        private Panel panel1;
        private GroupBox groupBox1;
        private CheckBox ckClock;
        private TextBox txtSystem;
        private RadioButton rbCustom;
        private RadioButton rbSystem;
        private GroupBox groupBox2;
        /// <summary>
        /// One checkbox governs four daylight-saving commands at once: begin, end, deviation and
        /// enable are all read, written and exported only when it is ticked.
        /// </summary>
        private CheckBox ckDaylightSaving;
        private TextBox txtPCWeek;
        private Label lbBegin;
        private ComboBox cbBeginWeek;
        private Label lbWeek;
        private ComboBox cbBeginTime;
        private Label lbTime;
        private ComboBox cbBeginDay;
        private Label lbDay;
        private ComboBox cbBeginMonth;
        private Label lbMonth;
        private Label lbYear;
        private Label lbEnd;
        private ComboBox cbEndWeek;
        private ComboBox cbEndTime;
        private ComboBox cbEndDay;
        private ComboBox cbEndMonth;
        private Label label1;
        /// <summary>
        /// Set at design time to the range -120 to 120 with a step of 30 and a start value of 60;
        /// it is read-only, so typing is blocked and only the arrows change it, always by 30.
        /// </summary>
        private NumericUpDown numDeviation;
        private DateTimePicker dtCustClock;
        private TextBox txtCustWeek;
        private Button btnImport;
        private Button btnSave;
        private Button btnExportCfg;
        private TextBox txtLocalTime;
        private CheckBox ckLocalTime;
        private TextBox txtLocalDate;
        private CheckBox ckLocalDate;
        private CheckBox ckTimeZone;
        private CheckBox ckClockStatus;
        private ComboBox cbEnable;
        private Label label3;
        private Label label2;
        private CheckBox ckClockBase;
        /// <summary>
        /// Holds eight entries, entry i for bit i of the clock-status byte counting from the least
        /// significant bit; it is disabled, so the user cannot tick entries and it only shows what
        /// a read returns.
        /// </summary>
        private CheckedListBox listClockStatus;
        private CheckBox ckClockAdjustment;
        private Label label4;
        private NumericUpDown numClockAdjustment;
        private Label label5;
        private NumericUpDown numTimeZone;
        /// <summary>
        /// Empty at design time; RTC_Load adds six names whose positions equal the clock-base
        /// values that are read and written.
        /// </summary>
        private ComboBox cbClockBase;
        /// <summary>
        /// Both year lists hold one fixed year followed by a not-specified entry and are disabled;
        /// writes and exports send FFFF when index 1 is selected and otherwise parse the box text
        /// as a number.
        /// </summary>
        private ComboBox cbEndYear;
        private ComboBox cbBeginYear;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on an explicit Dispose, not from a finalizer; the base
            // call runs in both cases so the form's own handles are freed.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            this.cbEndYear = new System.Windows.Forms.ComboBox();
            this.cbBeginYear = new System.Windows.Forms.ComboBox();
            this.cbEnable = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbEnd = new System.Windows.Forms.Label();
            this.cbEndWeek = new System.Windows.Forms.ComboBox();
            this.cbEndTime = new System.Windows.Forms.ComboBox();
            this.cbEndDay = new System.Windows.Forms.ComboBox();
            this.cbEndMonth = new System.Windows.Forms.ComboBox();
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
            this.groupBox2.Controls.Add(this.cbEndYear);
            this.groupBox2.Controls.Add(this.cbBeginYear);
            this.groupBox2.Controls.Add(this.cbEnable);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.lbEnd);
            this.groupBox2.Controls.Add(this.cbEndWeek);
            this.groupBox2.Controls.Add(this.cbEndTime);
            this.groupBox2.Controls.Add(this.cbEndDay);
            this.groupBox2.Controls.Add(this.cbEndMonth);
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
            this.groupBox2.Controls.Add(this.lbYear);
            this.groupBox2.Controls.Add(this.ckDaylightSaving);
            this.groupBox2.Location = new System.Drawing.Point(347, 29);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(397, 266);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // cbEndYear
            // 
            this.cbEndYear.Enabled = false;
            this.cbEndYear.FormattingEnabled = true;
            this.cbEndYear.Items.AddRange(new object[] {
            "2012",
            "not specified"});
            this.cbEndYear.Location = new System.Drawing.Point(240, 45);
            this.cbEndYear.MaxLength = 4;
            this.cbEndYear.Name = "cbEndYear";
            this.cbEndYear.Size = new System.Drawing.Size(145, 22);
            this.cbEndYear.TabIndex = 115;
            // 
            // cbBeginYear
            // 
            this.cbBeginYear.Enabled = false;
            this.cbBeginYear.FormattingEnabled = true;
            this.cbBeginYear.Items.AddRange(new object[] {
            "2012",
            "not specified"});
            this.cbBeginYear.Location = new System.Drawing.Point(82, 44);
            this.cbBeginYear.MaxLength = 4;
            this.cbBeginYear.Name = "cbBeginYear";
            this.cbBeginYear.Size = new System.Drawing.Size(145, 22);
            this.cbBeginYear.TabIndex = 114;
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
		#endregion
        
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Every label, list entry and log message comes through this lookup by key, and several
        /// lists depend on the order in which keys are added, because their positions are sent as
        /// codes.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// The read, write and export handlers each declare a local FormatData with the same name,
        /// which hides this field inside those methods.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake with the meter fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read and write and tested after every DoEvents in all three
        /// loops; when it is true the loop returns at once, and the finally blocks still reset the
        /// meter, close the port and restore the cursor.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_UZ rows that map each CmdID to its ClassID, Obis, Attribute,
        /// DataType and Write_YN columns.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// The owning window is stored as Form and cast back to Main_MIMERO every time a progress
        /// line goes to its log.
        /// </summary>
        private Form main;
        /// <summary>
        /// Filled from the MeterKind key of the Config section of sys.cfg when the form loads; it
        /// is an empty string when the key is absent.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// canread and canwrite only set the starting Enabled state of the two buttons; each
        /// handler sets its own button to enabled again in its finally block.
        /// </summary>
        public RTC(Main_MIMERO m, bool canread, bool canwrite)
        {
            // Must come before the button lines below, since the controls do not exist until it
            // has run.
            InitializeComponent();
            main = (Form)m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Shows the PC time at once, then starts a one-second Windows Forms timer held only in a
        /// local variable; the weekday box stays empty until the first tick fills it.
        /// </summary>
        private void InitTimer()
        {
            // The escaped slashes are literal, so the culture's date separator never replaces
            // them; 15 March 2024 at 14:07:09 shows as "15/03/2024 14:07:09".
            txtSystem.Text = DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 1000;
            // A Windows Forms timer raises Tick on the UI thread, so the handler can set the text
            // boxes directly.
            t.Tick += new EventHandler(TimerDateTimeTick);
            t.Start();
        }
        private void TimerDateTimeTick(object sender, EventArgs e)
        {
            txtSystem.Text = DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");
            // DayOfWeek counts Sunday as 0, so the digit 0 becomes 7: Sunday gives "7" and Monday
            // gives "1", which matches the keys Week1 to Week7.
            String s = ((int)DateTime.Now.DayOfWeek).ToString("D").Replace('0', '7');
            txtPCWeek.Text = lang.GetLanguage("Week" + s);
        }
        /// <summary>
        /// Order matters: the timer starts, the lists are localized, MeterKind is read, the custom
        /// weekday is refreshed, and then the clock-base list is filled and preselected.
        /// </summary>
        private void RTC_Load(object sender, System.EventArgs e)
        {
            InitTimer();
            // Must run before anything selects list entries, because it rebuilds the week lists
            // and replaces the trailing entries of the year, month and day lists.
            GetLocalLanguage();
            
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The same sys.cfg path is built again in the read and write handlers, which read it
            // fresh on every click.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            btnExportCfg.Text = lang.GetLanguage("Export");

            // Calls the leave handler directly so that txtCustWeek shows the weekday of the
            // picker's starting value before the user touches it.
            dtCustClock_Leave(sender, e);
            // Keys ClockBase0 to ClockBase5 are added in order, so position equals value;
            // GetClockBase returns the same strings, so a value read back can be found by IndexOf,
            // and a write sends SelectedIndex.
            for (int i = 0; i < 6; i++)
                cbClockBase.Items.Add(lang.GetLanguage("ClockBase" + i.ToString()));
            // Preselects the entry for value 1, which is what a write sends if the user never
            // changes it.
            cbClockBase.SelectedIndex = 1;
        }
        /// <summary>
        /// Replaces the display texts of controls and list entries with localized ones while
        /// keeping every list's positions unchanged, because the read, write and export code turns
        /// positions into wire codes.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("RTC");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");
            ckAll.Text = lang.GetLanguage("SelectAll");


            rbSystem.Text = lang.GetLanguage("SystemClock");
            rbCustom.Text = lang.GetLanguage("CustomClock");
            lbYear.Text = lang.GetLanguage("Year");
            lbMonth.Text = lang.GetLanguage("Month");
            lbDay.Text = lang.GetLanguage("Day");
            lbWeek.Text = lang.GetLanguage("Week");
            lbTime.Text = lang.GetLanguage("Time");
            // RemoveAt followed by Insert at Count swaps the last entry in place, so "not
            // specified" stays at index 1 in the year list and at index 12 in the month list.
            cbBeginYear.Items.RemoveAt(cbBeginYear.Items.Count - 1);
            cbBeginYear.Items.Insert(cbBeginYear.Items.Count, lang.GetLanguage("NotSpecified"));
            cbBeginMonth.Items.RemoveAt(cbBeginMonth.Items.Count - 1);
            cbBeginMonth.Items.Insert(cbBeginMonth.Items.Count, lang.GetLanguage("NotSpecified"));
            // Removes the three special day entries and adds them back in the same order, so
            // indexes 0 to 27 stay days 1 to 28, and 28, 29 and 30 stay second-last day, last day
            // and not specified, the indexes that the read and write switches map to FD, FE and
            // FF.
            cbBeginDay.Items.RemoveAt(cbBeginDay.Items.Count - 1);
            cbBeginDay.Items.RemoveAt(cbBeginDay.Items.Count - 1);
            cbBeginDay.Items.RemoveAt(cbBeginDay.Items.Count - 1);
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("Last2Day"));
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("LastDay"));
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("NotSpecified"));
            // The week list is rebuilt from scratch: Week1 to Week7 go to indexes 0 to 6 and
            // NotSpecified to index 7, so index + 1 is the weekday number sent and index 7 sends
            // FF.
            cbBeginWeek.Items.Clear();
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week1"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week2"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week3"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week4"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week5"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week6"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week7"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("NotSpecified"));

            cbEndYear.Items.RemoveAt(cbEndYear.Items.Count - 1);
            cbEndYear.Items.Insert(cbEndYear.Items.Count, lang.GetLanguage("NotSpecified"));
            cbEndMonth.Items.RemoveAt(cbEndMonth.Items.Count - 1);
            cbEndMonth.Items.Insert(cbEndMonth.Items.Count, lang.GetLanguage("NotSpecified"));
            cbEndDay.Items.RemoveAt(cbEndDay.Items.Count - 1);
            cbEndDay.Items.RemoveAt(cbEndDay.Items.Count - 1);
            cbEndDay.Items.RemoveAt(cbEndDay.Items.Count - 1);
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
            // Sets the column headings above the begin and end lists.
            lbBegin.Text = lang.GetLanguage("BeginTime");
            lbEnd.Text = lang.GetLanguage("EndTime");
            btnImport.Text= lang.GetLanguage("Import");
            btnSave.Text = lang.GetLanguage("Save");

            // These checkbox texts share their keys with the export names and the write log lines
            // for the same commands.
            ckTimeZone.Text = lang.GetLanguage("CmdUZ110001");
            ckLocalDate.Text = lang.GetLanguage("CmdUZ110008");
            ckLocalTime.Text = lang.GetLanguage("CmdUZ110009");

            ckClockBase.Text = lang.GetLanguage("CmdUZ110007");
            ckClockStatus.Text = lang.GetLanguage("CmdUZ110002");
            // Rebuilding with eight entries keeps the link of entry i to bit i that the status
            // decoding in the read handler uses.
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
            // Disable goes to index 0 and Enable to index 1, and writes and exports send the index
            // itself as the value.
            cbEnable.Items.Clear();
            cbEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbEnable.Items.Add(lang.GetLanguage("Enable"));
            // Selects "not specified" in both year boxes, so a daylight-saving write sends FFFF
            // for the year unless the index changes.
            cbBeginYear.SelectedIndex = 1;
            cbEndYear.SelectedIndex = 1;
            label4.Text = lang.GetLanguage("unit_s");
            label5.Text = lang.GetLanguage("unit_min.");
            label1.Text = lang.GetLanguage("unit_min.");
        }

        private void cbDay_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }


        private void cbWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Setting Checked on each box raises that box's own CheckedChanged event; the eight boxes
        /// are the whole set the read, write and export loops test.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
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
        /// Converts the value text to a byte and returns the matching localized clock-base name:
        /// "3" gives the ClockBase3 text, while "9" gives the Unknow text plus ":9", which is not
        /// in cbClockBase. Convert.ToByte throws for text that is not a number or is above 255.
        /// </summary>
        private string GetClockBase(string v)
        {
            string s = "";
            switch (Convert.ToByte(v))
            {
                case 0: s = lang.GetLanguage("ClockBase0"); break;
                case 1: s = lang.GetLanguage("ClockBase1"); break;
                case 2: s = lang.GetLanguage("ClockBase2"); break;
                case 3: s = lang.GetLanguage("ClockBase3"); break;
                case 4: s = lang.GetLanguage("ClockBase4"); break;
                case 5: s = lang.GetLanguage("ClockBase5"); break;
                default: s = lang.GetLanguage("Unknow") + ":" + v.ToString(); break;
            }
            return s;
        }
        /// <summary>
        /// Connects to the meter, performs a handshake, then reads each ticked item in a fixed
        /// order and writes the decoded result into its control; a failure on one item is logged
        /// and the loop moves on to the next item.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // Each setting falls back to the default given here when sys.cfg lacks the key, for
            // example COM1 at 1200 baud, a 200 sleep time and a 1500 wait time.
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // A new DLMS protocol object is created for every click; none is shared with the write
            // or export paths.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            // Note the key mapping: the MeterNo key feeds PBit, while the PriAddr key, with a
            // default of "17", feeds MeterNo.
            string PBit = ini.ReadStrValue("Config", "MeterNo", "");
            string MeterNo = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            // Both addresses are left-padded with zeros to two characters, so "5" becomes "05";
            // longer values pass through unchanged.
            protocol.SetPara(MeterNo.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), PBit);
            protocol.Password = pass;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string s = "";
            FormatData format = new FormatData();
            try
            {
                // The button is disabled and the wait cursor is shown before the handshake, and
                // the finally block reverses both whatever path the method leaves by.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // When the handshake fails, the log gets the protocol's error text, a dialog shows
                // the localized handshake message, and the return still runs the finally block.
                if (!protocol.ShakingHand(ref s))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(s));
                    return;
                }
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string hexcmd = string.Empty;
                int CmdID;
                // Loop index to CmdID: 0 clock 110000, 1 time zone 110001, 2 local date 110008, 3
                // local time 110009, 4 clock base 110007, 5 clock status 110002, then 6 to 9
                // daylight-saving begin 110003, end 110004, deviation 110005 and enable 110006.
                for (int CmdLoop = 0; CmdLoop < 10; CmdLoop++)
                {
                    // DoEvents lets the window repaint and process queued input between meter
                    // exchanges; the stop test that follows ends the read early without reading
                    // the rest.
                    Application.DoEvents();
                    if (stop) return;
                    CmdID = 0;

                    switch (CmdLoop)
                    {
                        case 0:
                            // The continue skips the database lookup and the meter exchange for an
                            // unticked item, so no log line is written for it.
                            if (!ckClock.Checked) continue;
                            CmdID = 110000;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckClock.Text + "......");
                            break;
                        case 1:
                            if (!ckTimeZone.Checked) continue;
                            CmdID = 110001;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckTimeZone.Text + "......");
                            break;
                        case 2:
                            if (!ckLocalDate.Checked) continue;
                            CmdID = 110008;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckLocalDate.Text + "......");
                            break;
                        case 3:
                            if (!ckLocalTime.Checked) continue;
                            CmdID = 110009;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckLocalTime.Text + "......");
                            break;
                        case 4:
                            if (!ckClockBase.Checked) continue;
                            CmdID = 110007;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckClockBase.Text + "......");
                            break;
                        case 5:
                            if (!ckClockStatus.Checked) continue;
                            CmdID = 110002;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckClockStatus.Text + "......");
                            break;
                        case 6:
                            if (!ckDaylightSaving.Checked) continue;
                            CmdID = 110003;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500035") + "......");
                            break;
                        case 7:
                            if (!ckDaylightSaving.Checked) continue;
                            CmdID = 110004;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500036") + "......");
                            break;
                        case 8:
                            if (!ckDaylightSaving.Checked) continue;
                            CmdID = 110005;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500037") + "......");
                            break;
                        case 9:
                            if (!ckDaylightSaving.Checked) continue;
                            CmdID = 110006;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500038") + "......");
                            break;
                    }

                    // When no row holds the CmdID the item is skipped, and the progress text
                    // already in the log gets no success or failure ending.
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    DataTable dt = database.GetTable(cmd);
                    if (dt.Rows.Count == 0) continue;
                    cmd = dt.Rows[0]["Obis"].ToString();
                    int pn = System.Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] vs = cmd.Split('.');
                    cmd = "";
                    // Each dotted decimal part of Obis becomes two hex digits, so "1.2.3.4.5.255"
                    // becomes "0102030405FF"; a part above 255 or a part that is not a number
                    // throws.
                    for (int i = 0; i < vs.Length; i++) cmd += Convert.ToByte(vs[i]).ToString("X2");
                    // ClassID and Attribute are joined as stored in the table, around the hex
                    // OBIS, to form the command string the protocol sends.
                    hexcmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    string ClassID = dt.Rows[0]["ClassID"].ToString();
                    protocol.MeterCmd = hexcmd;
                    cmd = protocol.Read();
                    // A null or empty reply counts as failure; the error text is logged and the
                    // control keeps its previous value.
                    if (cmd == "" || cmd == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // These fields are reset for every item and filled only by the two
                        // daylight-saving cases below.
                        int dateEnable = 0;
                        int month = 0;
                        int day = 0;
                        int week = 0;
                        int hour = 0;
                        switch (CmdLoop)
                        {
                            case 0:
                                string ss = format.GetDetailData_DLMS(cmd);
                                cmd = format.FormatDateTime(ss, true, false);
                                // The formatted text must match "dd/MM/yyyy HH:mm:ss" exactly
                                // under the invariant culture, or ParseExact throws and the read
                                // stops after the finally block.
                                dtCustClock.Value = DateTime.ParseExact(cmd, "dd/MM/yyyy HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                // The character at position 9 of the detail text is taken as the
                                // weekday digit, with '0' mapped to '7' as in the timer.
                                txtCustWeek.Text = lang.GetLanguage("Week" + ss.Substring(9, 1).Replace('0', '7'));
                                break;
                            case 1:
                                // NumericUpDown throws when the value falls outside the -900 to
                                // 900 range set at design time.
                                numTimeZone.Value = Convert.ToInt16(format.GetDetailData_DLMS(cmd));
                                break;
                            case 2:
                                txtLocalDate.Text = format.GetDetailData_DLMS(cmd);
                                break;
                            case 3:
                                txtLocalTime.Text = format.GetDetailData_DLMS(cmd);
                                break;
                            case 4:
                                // The name from GetClockBase is looked up in the list; an unknown
                                // value yields -1, which clears the selection.
                                cbClockBase.SelectedIndex = cbClockBase.Items.IndexOf(GetClockBase(format.GetDetailData_DLMS(cmd)));
                                break;
                            case 5:
                                // The byte becomes an 8-character binary string, and entry i reads
                                // the character at 7 - i: 0x81 gives "10000001", which ticks
                                // entries 0 and 7 and clears the rest.
                                byte v = Convert.ToByte(format.GetDetailData_DLMS(cmd));
                                cmd = Convert.ToString(v, 2).PadLeft(8, '0');
                                for (int i = 0; i < 8; i++)
                                {
                                    if (cmd.Substring(7 - i, 1) == "1") listClockStatus.SetItemChecked(i, true);
                                    else listClockStatus.SetItemChecked(i, false);
                                }
                                break;
                            case 6:
                                cmd = format.GetDetailData_DLMS(cmd);
                                // The detail text is read as hex fields: 4 digits of year, then 2
                                // each for month, day, weekday and hour. "FFFF03FE0702..." gives
                                // year FFFF, month 3, day FE, weekday 7 and hour 2.
                                dateEnable = Convert.ToUInt16(cmd.Substring(0, 4), 16);
                                month = Convert.ToInt16(cmd.Substring(4, 2), 16);
                                day = Convert.ToInt16(cmd.Substring(6, 2), 16);
                                week = Convert.ToInt16(cmd.Substring(8, 2), 16);
                                hour = Convert.ToInt16(cmd.Substring(10, 2), 16);
                                // FFFF shows the localized "not specified" text; any other year is
                                // shown as its decimal number.
                                if (dateEnable == 0xFFFF) cbBeginYear.Text = lang.GetLanguage("NotSpecified");
                                else cbBeginYear.Text = dateEnable.ToString();
                                // Month 3 selects index 2 and FF selects index 12; a month of 14
                                // or more would point past the list, throw, and be caught here,
                                // which clears the selection.
                                try
                                {
                                    if (month == 0xFF) cbBeginMonth.SelectedIndex = 12;
                                    else cbBeginMonth.SelectedIndex = month - 1;
                                }
                                catch
                                {
                                    cbBeginMonth.SelectedIndex = -1;
                                }
                                // Wire codes map back to the special entries: FF to index 30, FE
                                // to 29 and FD to 28, and any other day to day - 1, so 15 selects
                                // index 14. A day of 0 gives -1 and clears the box, but this
                                // assignment has no catch, so a result past 30 throws out of the
                                // method once the finally block has run.
                                switch (day)
                                {
                                    case 0xFF:
                                        cbBeginDay.SelectedIndex = 30;
                                        break;
                                    case 0xFD:
                                        cbBeginDay.SelectedIndex = 28;
                                        break;
                                    case 0xFE:
                                        cbBeginDay.SelectedIndex = 29;
                                        break;
                                    default:
                                        cbBeginDay.SelectedIndex = day - 1;
                                        break;
                                }
                                try
                                {
                                    // FF selects the not-specified entry at 7 and 1 to 7 select
                                    // indexes 0 to 6; anything else larger throws and is caught,
                                    // which clears the box.
                                    if (week == 0xFF) cbBeginWeek.SelectedIndex = 7;
                                    else cbBeginWeek.SelectedIndex = week - 1;
                                }
                                catch
                                {
                                    cbBeginWeek.SelectedIndex = -1;
                                }
                                try
                                {
                                    // The hour is used directly as the list index, 2 giving
                                    // "02:00:00"; FF (255) is past the 24 entries, so it throws
                                    // and the catch clears the box.
                                    cbBeginTime.SelectedIndex = hour ;
                                }
                                catch
                                {
                                    cbBeginTime.SelectedIndex = -1;
                                }
                                break;
                            // Same field layout and mapping as the begin case, applied to the end
                            // lists.
                            case 7:
                                cmd = format.GetDetailData_DLMS(cmd);
                                dateEnable = Convert.ToUInt16(cmd.Substring(0, 4), 16);
                                month = Convert.ToInt16(cmd.Substring(4, 2), 16);
                                day = Convert.ToInt16(cmd.Substring(6, 2), 16);
                                week = Convert.ToInt16(cmd.Substring(8, 2), 16);
                                hour = Convert.ToInt16(cmd.Substring(10, 2), 16);
                                if (dateEnable == 0xFFFF) cbEndYear.Text = lang.GetLanguage("NotSpecified");
                                else cbEndYear.Text = dateEnable.ToString();
                                try
                                {
                                    if (month == 0xFF) cbEndMonth.SelectedIndex = 12;
                                    else cbEndMonth.SelectedIndex = month - 1;
                                }
                                catch
                                {
                                    cbEndMonth.SelectedIndex = -1;
                                }
                                switch (day)
                                {
                                    case 0xFF:
                                        cbEndDay.SelectedIndex = 30;
                                        break;
                                    case 0xFD:
                                        cbEndDay.SelectedIndex = 28;
                                        break;
                                    case 0xFE:
                                        cbEndDay.SelectedIndex = 29;
                                        break;
                                    default:
                                        cbEndDay.SelectedIndex = day - 1;
                                        break;
                                }
                                try
                                {
                                    if (week == 0xFF) cbEndWeek.SelectedIndex = 7;
                                    else cbEndWeek.SelectedIndex = week - 1;
                                }
                                catch
                                {
                                    cbEndWeek.SelectedIndex = -1;
                                }
                                try
                                {
                                    cbEndTime.SelectedIndex = hour;
                                }
                                catch
                                {
                                    cbEndTime.SelectedIndex = -1;
                                }
                                break;
                            case 8:
                                // The design range of -120 to 120 applies here too, and a value
                                // outside it makes NumericUpDown throw.
                                numDeviation.Value = Convert.ToInt16(format.GetDetailData_DLMS(cmd));
                                break;
                            case 9:
                                // The value is used as an index into the two entries Disable and
                                // Enable; anything but 0, 1 or -1 throws.
                                cbEnable.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(cmd));
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Always runs, including after the handshake-failure return, the stop return or an
                // exception, so the port is not left open and the button comes back.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a value for each ticked item from the controls and writes it to the meter in a
        /// fixed order; it uses the same handshake, lookup and cleanup pattern as the read handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string PBit = ini.ReadStrValue("Config", "MeterNo", "");
            string MeterNo = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            protocol.SetPara(MeterNo.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), PBit);
            protocol.Password = pass;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string s = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref s))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(s));
                    return;
                }
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string hexcmd = string.Empty;
                string data = string.Empty;
                int CmdID;
                // Write order differs from read: 0 clock 110000, 1 time zone 110001, 2 clock base
                // 110007, 3 DST begin 110003, 4 DST end 110004, 5 enable 110006, 6 deviation
                // 110005, 7 clock adjustment 110020; local date, local time and clock status are
                // not written.
                for (int CmdLoop = 0; CmdLoop < 8; CmdLoop++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    CmdID = 0;

                    switch (CmdLoop)
                    {
                        case 0:
                            if (!ckClock.Checked) continue;
                            CmdID = 110000;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckClock.Text + "......");
                            if (rbSystem.Checked)
                            {
                                // Worked example: Friday 15 March 2024 at 14:07:09 gives year
                                // "07E8", month "03", day "0F", weekday "05", then "0E", "07" and
                                // "09". Sunday's "00" becomes "07", so weekdays run from 1 to 7.
                                string v = System.DateTime.Now.ToString("ddMMyyyy");
                                cmd = v.Substring(4, 4) + v.Substring(2, 2) + v.Substring(0, 2);
                                data = Convert.ToUInt32(cmd.Substring(0, 4)).ToString("X4") +
                                    Convert.ToByte(cmd.Substring(4, 2)).ToString("X2") +
                                    Convert.ToByte(cmd.Substring(6, 2)).ToString("X2") +
                                    ((int)DateTime.Now.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                    DateTime.Now.Hour.ToString("X2") +
                                    DateTime.Now.Minute.ToString("X2") +
                                    DateTime.Now.Second.ToString("X2");
                                // A fixed four-byte tail is appended unchanged after the seconds
                                // field, the same in both branches and in the export.
                                data += "FF800000";
                            }
                            else
                            {
                                // A custom clock sends the picker's value, which is a fixed time,
                                // not one that moves on, so the meter receives exactly what the
                                // picker shows at the moment of the click.
                                string v = dtCustClock.Value.ToString("ddMMyyyy");
                                cmd = v.Substring(4, 4) + v.Substring(2, 2) + v.Substring(0, 2);
                                data = Convert.ToUInt32(cmd.Substring(0, 4)).ToString("X4") +
                                    Convert.ToByte(cmd.Substring(4, 2)).ToString("X2") +
                                    Convert.ToByte(cmd.Substring(6, 2)).ToString("X2") +
                                    ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                    dtCustClock.Value.Hour.ToString("X2") +
                                    dtCustClock.Value.Minute.ToString("X2") +
                                    dtCustClock.Value.Second.ToString("X2");
                                data += "FF800000";
                            }
                            break;
                        case 1:
                            if (!ckTimeZone.Checked) continue;
                            CmdID = 110001;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckTimeZone.Text + "......");
                            // Sent as decimal text such as "-60"; PackDlmsFormatData turns it into
                            // the wire form named by the row's DataType.
                            data = numTimeZone.Value.ToString();
                            break;
                        case 2:
                            if (!ckClockBase.Checked) continue;
                            CmdID = 110007;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckClockBase.Text + "......");
                            // Sends the list position, which equals the clock-base value because
                            // RTC_Load adds the names in order.
                            data = cbClockBase.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckDaylightSaving.Checked) continue;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110003") + "......");
                            CmdID = 110003;
                            data = "";
                            // Index 1 means "not specified" and sends FFFF; otherwise the box text
                            // must parse as a number from 0 to 65535, or Convert throws.
                            if (cbBeginYear.SelectedIndex == 1) data += "FFFF";
                            else data += Convert.ToUInt16(cbBeginYear.Text).ToString("X4");
                            // Index 12 sends FF; otherwise index + 1 is sent, so index 2 sends
                            // "03"; with no selection, -1 + 1 sends "00".
                            if (cbBeginMonth.SelectedIndex == 12) data += "FF";
                            else data += Convert.ToByte(cbBeginMonth.SelectedIndex + 1).ToString("X2");
                            // Indexes 28 to 30 send FD, FE and FF, matching the decoding in the
                            // read handler; other indexes send the day number, and no selection
                            // sends "00".
                            switch (cbBeginDay.SelectedIndex)
                            {
                                case 28:
                                    data += "FD";
                                    break;
                                case 29:
                                    data += "FE";
                                    break;
                                case 30:
                                    data += "FF";
                                    break;
                                default:
                                    data += Convert.ToByte(cbBeginDay.SelectedIndex + 1).ToString("X2");
                                    break;
                            }
                            // Index 7 sends FF and index 6 sends "07"; with the example choices
                            // the whole value is "FFFF03FE0702000000800000", which the read
                            // handler decodes back to the same selections.
                            if (cbBeginWeek.SelectedIndex == 7) data += "FF";
                            else data += Convert.ToByte(cbBeginWeek.SelectedIndex + 1).ToString("X2");
                            // The hour is sent as the list index. With no selection FF (not
                            // specified) is sent.
                            data += cbBeginTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbBeginTime.SelectedIndex).ToString("X2");
                            // A fixed tail is appended unchanged after the hour, the same one used
                            // for the end value and in the export.
                            data += "000000800000";

                            break;
                        case 4:
                            if (!ckDaylightSaving.Checked) continue;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110004") + "......");
                            CmdID = 110004;
                            data = "";
                            if (cbEndYear.SelectedIndex == 1) data += "FFFF";
                            else data += Convert.ToUInt16(cbEndYear.Text).ToString("X4");
                            if (cbEndMonth.SelectedIndex == 12) data += "FF";
                            else data += Convert.ToByte(cbEndMonth.SelectedIndex + 1).ToString("X2");
                            switch (cbEndDay.SelectedIndex)
                            {
                                case 28:
                                    data += "FD";
                                    break;
                                case 29:
                                    data += "FE";
                                    break;
                                case 30:
                                    data += "FF";
                                    break;
                                default:
                                    data += Convert.ToByte(cbEndDay.SelectedIndex + 1).ToString("X2");
                                    break;
                            }
                            if (cbEndWeek.SelectedIndex == 7) data += "FF";
                            else data += Convert.ToByte(cbEndWeek.SelectedIndex + 1).ToString("X2");
                            data += cbEndTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbEndTime.SelectedIndex).ToString("X2");
                            data += "000000800000";

                            break;
                        case 5:
                            if (!ckDaylightSaving.Checked) continue;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110006") + "......");
                            CmdID = 110006;
                            // The enable index, 0 or 1, is sent as text; with nothing selected it
                            // is "-1".
                            data = cbEnable.SelectedIndex.ToString();
                            break;
                        case 6:
                            if (!ckDaylightSaving.Checked) continue;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110005") + "......");
                            CmdID = 110005;
                            // The deviation always changes in steps of 30, so the value is a
                            // multiple of 30 unless a read put a different value in the box.
                            data = numDeviation.Value.ToString();
                            break;
                        case 7:
                            if (!ckClockAdjustment.Checked) continue;
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, ckClockAdjustment.Text + "......");
                            CmdID = 110020;
                            // Seconds, limited to -900 to 900 by the control; this command is
                            // written and exported but never read by this form.
                            data = numClockAdjustment.Value.ToString();
                            break;
                    }

                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    DataTable dt = database.GetTable(cmd);
                    if (dt.Rows.Count == 0) continue;
                    // DataType picks how PackDlmsFormatData encodes the text built above; the same
                    // value text can pack differently for different rows.
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] vs = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < vs.Length; i++) cmd += Convert.ToByte(vs[i]).ToString("X2");
                    hexcmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the table is passed on to the protocol as is, so the table row
                    // decides that setting for each command.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = hexcmd;
                    protocol.WriteData = format.PackDlmsFormatData(data, DataType);
                    // A failed write is logged in red, and the loop carries on with the next
                    // ticked item.
                    bool isSuccess = protocol.Write();
                    if (!isSuccess)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the weekday of the picker's value: Sunday's 0 becomes "07", Substring(1) keeps
        /// "7", and the key is Week7. It runs when focus leaves the picker, so the weekday box
        /// changes only then.
        /// </summary>
        private void dtCustClock_Leave(object sender, EventArgs e)
        {
            string s = ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
            txtCustWeek.Text = lang.GetLanguage("Week" + s.Substring(1));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Encodes the ticked items exactly as the write handler does, without contacting the
        /// meter, and hands the lines to CfgFile.Save; any change to an encoding in the write
        /// handler must be copied here.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {

                this.Cursor = Cursors.WaitCursor;
                ArrayList al = new ArrayList();
                string cmd = string.Empty;
                string obis = string.Empty;
                string value = string.Empty;
                // The first line is "#" followed by the form's title, which GetLocalLanguage sets
                // from the RTC key.
                al.Add("#" + this.Text);
                string name = "";

                // Uses the same order and CmdIDs as the write loop; a stop request returns before
                // Save, so nothing is written.
                for (int CmdLoop = 0; CmdLoop < 8; CmdLoop++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int CmdID = 0;

                    switch (CmdLoop)
                    {
                        case 0:
                            if (!ckClock.Checked) continue;
                            CmdID = 110000;
                            if (rbSystem.Checked)
                            {
                                string v = System.DateTime.Now.ToString("ddMMyyyy");
                                cmd = v.Substring(4, 4) + v.Substring(2, 2) + v.Substring(0, 2);
                                value = Convert.ToUInt32(cmd.Substring(0, 4)).ToString("X4") +
                                    Convert.ToByte(cmd.Substring(4, 2)).ToString("X2") +
                                    Convert.ToByte(cmd.Substring(6, 2)).ToString("X2") +
                                    ((int)DateTime.Now.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                    DateTime.Now.Hour.ToString("X2") +
                                    DateTime.Now.Minute.ToString("X2") +
                                    DateTime.Now.Second.ToString("X2");
                                value += "FF800000";
                                name = rbSystem.Text;
                            }
                            else
                            {
                                string v = dtCustClock.Value.ToString("ddMMyyyy");
                                cmd = v.Substring(4, 4) + v.Substring(2, 2) + v.Substring(0, 2);
                                value = Convert.ToUInt32(cmd.Substring(0, 4)).ToString("X4") +
                                    Convert.ToByte(cmd.Substring(4, 2)).ToString("X2") +
                                    Convert.ToByte(cmd.Substring(6, 2)).ToString("X2") +
                                    ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                    dtCustClock.Value.Hour.ToString("X2") +
                                    dtCustClock.Value.Minute.ToString("X2") +
                                    dtCustClock.Value.Second.ToString("X2");
                                value += "FF800000";
                                name = rbCustom.Text;
                            }
                            break;
                        case 1:
                            if (!ckTimeZone.Checked) continue;
                            CmdID = 110001;
                            value = numTimeZone.Value.ToString();
                            name = ckTimeZone.Text;
                            break;
                        case 2:
                            if (!ckClockBase.Checked) continue;
                            CmdID = 110007;
                            value = cbClockBase.SelectedIndex.ToString();
                            name = ckClockBase.Text;
                            break;
                        case 3:
                            if (!ckDaylightSaving.Checked) continue;
                            CmdID = 110003;
                            value = "";
                            if (cbBeginYear.SelectedIndex == 1) value += "FFFF";
                            else value += Convert.ToUInt16(cbBeginYear.Text).ToString("X4");
                            if (cbBeginMonth.SelectedIndex == 12) value += "FF";
                            else value += Convert.ToByte(cbBeginMonth.SelectedIndex + 1).ToString("X2");
                            switch (cbBeginDay.SelectedIndex)
                            {
                                case 28:
                                    value += "FD";
                                    break;
                                case 29:
                                    value += "FE";
                                    break;
                                case 30:
                                    value += "FF";
                                    break;
                                default:
                                    value += Convert.ToByte(cbBeginDay.SelectedIndex + 1).ToString("X2");
                                    break;
                            }
                            if (cbBeginWeek.SelectedIndex == 7) value += "FF";
                            else value += Convert.ToByte(cbBeginWeek.SelectedIndex + 1).ToString("X2");
                            value += cbBeginTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbBeginTime.SelectedIndex).ToString("X2");
                            value += "000000800000";

                            name = lang.GetLanguage("CmdUZ110003");
                            break;
                        case 4:
                            if (!ckDaylightSaving.Checked) continue;
                            CmdID = 110004;
                            value = "";
                            if (cbEndYear.SelectedIndex == 1) value += "FFFF";
                            else value += Convert.ToUInt16(cbEndYear.Text).ToString("X4");
                            if (cbEndMonth.SelectedIndex == 12) value += "FF";
                            else value += Convert.ToByte(cbEndMonth.SelectedIndex + 1).ToString("X2");
                            switch (cbEndDay.SelectedIndex)
                            {
                                case 28:
                                    value += "FD";
                                    break;
                                case 29:
                                    value += "FE";
                                    break;
                                case 30:
                                    value += "FF";
                                    break;
                                default:
                                    value += Convert.ToByte(cbEndDay.SelectedIndex + 1).ToString("X2");
                                    break;
                            }
                            if (cbEndWeek.SelectedIndex == 7) value += "FF";
                            else value += Convert.ToByte(cbEndWeek.SelectedIndex + 1).ToString("X2");
                            value += cbEndTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbEndTime.SelectedIndex).ToString("X2");
                            value += "000000800000";
                            name = lang.GetLanguage("CmdUZ110004");
                            break;
                        case 5:
                            if (!ckDaylightSaving.Checked) continue;
                            CmdID = 110006;
                            value = cbEnable.SelectedIndex.ToString();
                            name = lang.GetLanguage("CmdUZ110006");
                            break;
                        case 6:
                            if (!ckDaylightSaving.Checked) continue;
                            CmdID = 110005;
                            value = numDeviation.Value.ToString();
                            name = lang.GetLanguage("CmdUZ110005");
                            break;
                        case 7:
                            if (!ckClockAdjustment.Checked) continue;
                            CmdID = 110020;
                            value = numClockAdjustment.Value.ToString();
                            name = ckClockAdjustment.Text;
                            break;
                    }

                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    DataTable dt = database.GetTable(cmd);
                    // Items with no table row are left out of the exported list.
                    if (dt.Rows.Count == 0) continue;
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] vs = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < vs.Length; i++) cmd += Convert.ToByte(vs[i]).ToString("X2");
                    obis = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // The packed form is stored, so a later import would carry wire-ready data
                    // rather than the control values.
                    value = format.PackDlmsFormatData(value, DataType);
                    int Write_YN = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // For the system clock the packed time is replaced by the literal SYSTEM, so
                    // the exported line carries no fixed time.
                    if (CmdID == 110000 && ckClock.Checked && rbSystem.Checked) value = "SYSTEM";
                    // Each item becomes "#*" + class-OBIS-attribute + "*" + value + "*" + display
                    // name + "*" + Write_YN, for example "#*...*SYSTEM*" followed by the
                    // system-clock text and the flag.
                    al.Add("#*" + obis + "*" + value + "*" + name + "*" + Write_YN.ToString());
                }

                CfgFile file = new CfgFile();
                // The whole list is passed to CfgFile in a single call once the loop has finished.
                file.Save(al);
            }
            finally
            {
                // Restores the cursor on a normal finish, on the stop return, and when any
                // conversion above throws.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
