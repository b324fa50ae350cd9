namespace ELVERIX.FENBERIA
{
    partial class RTC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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

        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckClock;
        private System.Windows.Forms.TextBox txtSystem;
        private System.Windows.Forms.RadioButton rbCustom;
        private System.Windows.Forms.RadioButton rbSystem;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox ckDaylightSaving;
        private System.Windows.Forms.TextBox txtPCWeek;
        private System.Windows.Forms.Label lbBegin;
        private System.Windows.Forms.ComboBox cbBeginWeek;
        private System.Windows.Forms.Label lbWeek;
        private System.Windows.Forms.ComboBox cbBeginTime;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.ComboBox cbBeginDay;
        private System.Windows.Forms.Label lbDay;
        private System.Windows.Forms.ComboBox cbBeginMonth;
        private System.Windows.Forms.Label lbMonth;
        private System.Windows.Forms.ComboBox cbBeginYear;
        private System.Windows.Forms.Label lbYear;
        private System.Windows.Forms.Label lbEnd;
        private System.Windows.Forms.ComboBox cbEndWeek;
        private System.Windows.Forms.ComboBox cbEndTime;
        private System.Windows.Forms.ComboBox cbEndDay;
        private System.Windows.Forms.ComboBox cbEndMonth;
        private System.Windows.Forms.ComboBox cbEndYear;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numDeviation;
        private System.Windows.Forms.DateTimePicker dtCustClock;
        private System.Windows.Forms.TextBox txtCustWeek;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.TextBox txtLocalTime;
        private System.Windows.Forms.CheckBox ckLocalTime;
        private System.Windows.Forms.TextBox txtLocalDate;
        private System.Windows.Forms.CheckBox ckLocalDate;
        private System.Windows.Forms.CheckBox ckTimeZone;
        private System.Windows.Forms.CheckBox ckClockStatus;
        private System.Windows.Forms.ComboBox cbEnable;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox ckClockBase;
        private System.Windows.Forms.CheckedListBox listClockStatus;
        private System.Windows.Forms.CheckBox ckClockAdjustment;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numClockAdjustment;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numTimeZone;
        private System.Windows.Forms.ComboBox cbClockBase;
    }
}
