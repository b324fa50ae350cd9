namespace ELVERIX.ElveTro
{
    partial class OtherCommParameters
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numRewatchInterval = new System.Windows.Forms.NumericUpDown();
            this.numSleepInterval = new System.Windows.Forms.NumericUpDown();
            this.ckRewatchInterval = new System.Windows.Forms.CheckBox();
            this.ckSleepInterval = new System.Windows.Forms.CheckBox();
            this.cbHeartbeatFrame = new System.Windows.Forms.ComboBox();
            this.ckHeartbeatFrame = new System.Windows.Forms.CheckBox();
            this.txtPDP_password = new System.Windows.Forms.TextBox();
            this.ckPDP_password = new System.Windows.Forms.CheckBox();
            this.txtPDP_name = new System.Windows.Forms.TextBox();
            this.ckPDP_name = new System.Windows.Forms.CheckBox();
            this.cbProtocol = new System.Windows.Forms.ComboBox();
            this.ckProtocol = new System.Windows.Forms.CheckBox();
            this.txtModuleFirmware = new System.Windows.Forms.TextBox();
            this.ckModuleFirmware = new System.Windows.Forms.CheckBox();
            this.ckModuleStatus = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtType = new System.Windows.Forms.TextBox();
            this.lbType = new System.Windows.Forms.Label();
            this.txtNetStatus = new System.Windows.Forms.TextBox();
            this.lbNetStatus = new System.Windows.Forms.Label();
            this.txtSignalStrength = new System.Windows.Forms.TextBox();
            this.lbSignalStrength = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numResetTime = new System.Windows.Forms.NumericUpDown();
            this.ckResetTime = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numHeartInterval = new System.Windows.Forms.NumericUpDown();
            this.ckActive = new System.Windows.Forms.CheckBox();
            this.ckHeartInterval = new System.Windows.Forms.CheckBox();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.txtAPN = new System.Windows.Forms.TextBox();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.ckMode = new System.Windows.Forms.CheckBox();
            this.ckAPN = new System.Windows.Forms.CheckBox();
            this.ckPort = new System.Windows.Forms.CheckBox();
            this.ckIPAddress = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numDetectTimeOfModuleRemove = new System.Windows.Forms.NumericUpDown();
            this.txtModuleSimCardNumber = new System.Windows.Forms.TextBox();
            this.ckDetectTimeOfModuleRemove = new System.Windows.Forms.CheckBox();
            this.txtMeterModuleUnionInfo = new System.Windows.Forms.TextBox();
            this.ckMeterModuleUnionInfo = new System.Windows.Forms.CheckBox();
            this.ckModuleSimCardNumber = new System.Windows.Forms.CheckBox();
            this.txtGPRS_IMEI = new System.Windows.Forms.TextBox();
            this.ckGPRS_IMEI = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRewatchInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSleepInterval)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeartInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDetectTimeOfModuleRemove)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(71, 18);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numRewatchInterval);
            this.gbMeterPara.Controls.Add(this.numSleepInterval);
            this.gbMeterPara.Controls.Add(this.ckRewatchInterval);
            this.gbMeterPara.Controls.Add(this.ckSleepInterval);
            this.gbMeterPara.Controls.Add(this.cbHeartbeatFrame);
            this.gbMeterPara.Controls.Add(this.ckHeartbeatFrame);
            this.gbMeterPara.Controls.Add(this.txtPDP_password);
            this.gbMeterPara.Controls.Add(this.ckPDP_password);
            this.gbMeterPara.Controls.Add(this.txtPDP_name);
            this.gbMeterPara.Controls.Add(this.ckPDP_name);
            this.gbMeterPara.Controls.Add(this.cbProtocol);
            this.gbMeterPara.Controls.Add(this.ckProtocol);
            this.gbMeterPara.Controls.Add(this.txtModuleFirmware);
            this.gbMeterPara.Controls.Add(this.ckModuleFirmware);
            this.gbMeterPara.Controls.Add(this.ckModuleStatus);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numResetTime);
            this.gbMeterPara.Controls.Add(this.ckResetTime);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numHeartInterval);
            this.gbMeterPara.Controls.Add(this.ckActive);
            this.gbMeterPara.Controls.Add(this.ckHeartInterval);
            this.gbMeterPara.Controls.Add(this.cbMode);
            this.gbMeterPara.Controls.Add(this.txtAPN);
            this.gbMeterPara.Controls.Add(this.numPort);
            this.gbMeterPara.Controls.Add(this.txtIPAddress);
            this.gbMeterPara.Controls.Add(this.ckMode);
            this.gbMeterPara.Controls.Add(this.ckAPN);
            this.gbMeterPara.Controls.Add(this.ckPort);
            this.gbMeterPara.Controls.Add(this.ckIPAddress);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numDetectTimeOfModuleRemove);
            this.gbMeterPara.Controls.Add(this.txtModuleSimCardNumber);
            this.gbMeterPara.Controls.Add(this.ckDetectTimeOfModuleRemove);
            this.gbMeterPara.Controls.Add(this.txtMeterModuleUnionInfo);
            this.gbMeterPara.Controls.Add(this.ckMeterModuleUnionInfo);
            this.gbMeterPara.Controls.Add(this.ckModuleSimCardNumber);
            this.gbMeterPara.Controls.Add(this.txtGPRS_IMEI);
            this.gbMeterPara.Controls.Add(this.ckGPRS_IMEI);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(900, 543);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(786, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 14);
            this.label4.TabIndex = 161;
            this.label4.Text = "min.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(786, 85);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 14);
            this.label5.TabIndex = 160;
            this.label5.Text = "min.";
            // 
            // numRewatchInterval
            // 
            this.numRewatchInterval.Location = new System.Drawing.Point(644, 109);
            this.numRewatchInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numRewatchInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRewatchInterval.Name = "numRewatchInterval";
            this.numRewatchInterval.Size = new System.Drawing.Size(136, 22);
            this.numRewatchInterval.TabIndex = 159;
            this.numRewatchInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numSleepInterval
            // 
            this.numSleepInterval.Location = new System.Drawing.Point(644, 81);
            this.numSleepInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numSleepInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSleepInterval.Name = "numSleepInterval";
            this.numSleepInterval.Size = new System.Drawing.Size(136, 22);
            this.numSleepInterval.TabIndex = 158;
            this.numSleepInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ckRewatchInterval
            // 
            this.ckRewatchInterval.AutoSize = true;
            this.ckRewatchInterval.Location = new System.Drawing.Point(459, 111);
            this.ckRewatchInterval.Name = "ckRewatchInterval";
            this.ckRewatchInterval.Size = new System.Drawing.Size(172, 18);
            this.ckRewatchInterval.TabIndex = 157;
            this.ckRewatchInterval.Text = "Remonitor Interval of GPRS";
            this.ckRewatchInterval.UseVisualStyleBackColor = true;
            // 
            // ckSleepInterval
            // 
            this.ckSleepInterval.AutoSize = true;
            this.ckSleepInterval.Location = new System.Drawing.Point(459, 83);
            this.ckSleepInterval.Name = "ckSleepInterval";
            this.ckSleepInterval.Size = new System.Drawing.Size(137, 18);
            this.ckSleepInterval.TabIndex = 156;
            this.ckSleepInterval.Text = "Idle Interval of GPRS";
            this.ckSleepInterval.UseVisualStyleBackColor = true;
            // 
            // cbHeartbeatFrame
            // 
            this.cbHeartbeatFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHeartbeatFrame.FormattingEnabled = true;
            this.cbHeartbeatFrame.Location = new System.Drawing.Point(644, 269);
            this.cbHeartbeatFrame.Name = "cbHeartbeatFrame";
            this.cbHeartbeatFrame.Size = new System.Drawing.Size(136, 22);
            this.cbHeartbeatFrame.TabIndex = 143;
            this.cbHeartbeatFrame.Visible = false;
            // 
            // ckHeartbeatFrame
            // 
            this.ckHeartbeatFrame.AutoSize = true;
            this.ckHeartbeatFrame.Location = new System.Drawing.Point(459, 271);
            this.ckHeartbeatFrame.Name = "ckHeartbeatFrame";
            this.ckHeartbeatFrame.Size = new System.Drawing.Size(116, 18);
            this.ckHeartbeatFrame.TabIndex = 142;
            this.ckHeartbeatFrame.Text = "Heartbeat frame";
            this.ckHeartbeatFrame.UseVisualStyleBackColor = true;
            this.ckHeartbeatFrame.Visible = false;
            // 
            // txtPDP_password
            // 
            this.txtPDP_password.Location = new System.Drawing.Point(644, 53);
            this.txtPDP_password.MaxLength = 32;
            this.txtPDP_password.Name = "txtPDP_password";
            this.txtPDP_password.Size = new System.Drawing.Size(136, 22);
            this.txtPDP_password.TabIndex = 131;
            // 
            // ckPDP_password
            // 
            this.ckPDP_password.AutoSize = true;
            this.ckPDP_password.Location = new System.Drawing.Point(459, 55);
            this.ckPDP_password.Name = "ckPDP_password";
            this.ckPDP_password.Size = new System.Drawing.Size(102, 18);
            this.ckPDP_password.TabIndex = 130;
            this.ckPDP_password.Text = "PDP password";
            this.ckPDP_password.UseVisualStyleBackColor = true;
            // 
            // txtPDP_name
            // 
            this.txtPDP_name.Location = new System.Drawing.Point(644, 25);
            this.txtPDP_name.MaxLength = 32;
            this.txtPDP_name.Name = "txtPDP_name";
            this.txtPDP_name.Size = new System.Drawing.Size(136, 22);
            this.txtPDP_name.TabIndex = 129;
            // 
            // ckPDP_name
            // 
            this.ckPDP_name.AutoSize = true;
            this.ckPDP_name.Location = new System.Drawing.Point(459, 27);
            this.ckPDP_name.Name = "ckPDP_name";
            this.ckPDP_name.Size = new System.Drawing.Size(107, 18);
            this.ckPDP_name.TabIndex = 128;
            this.ckPDP_name.Text = "PDP user name";
            this.ckPDP_name.UseVisualStyleBackColor = true;
            // 
            // cbProtocol
            // 
            this.cbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProtocol.FormattingEnabled = true;
            this.cbProtocol.Items.AddRange(new object[] {
            "HDLC",
            "TCP"});
            this.cbProtocol.Location = new System.Drawing.Point(637, 451);
            this.cbProtocol.Name = "cbProtocol";
            this.cbProtocol.Size = new System.Drawing.Size(136, 22);
            this.cbProtocol.TabIndex = 127;
            this.cbProtocol.Visible = false;
            // 
            // ckProtocol
            // 
            this.ckProtocol.AutoSize = true;
            this.ckProtocol.Location = new System.Drawing.Point(390, 453);
            this.ckProtocol.Name = "ckProtocol";
            this.ckProtocol.Size = new System.Drawing.Size(244, 18);
            this.ckProtocol.TabIndex = 126;
            this.ckProtocol.Text = "Module remote communication protocol";
            this.ckProtocol.UseVisualStyleBackColor = true;
            this.ckProtocol.Visible = false;
            // 
            // txtModuleFirmware
            // 
            this.txtModuleFirmware.Location = new System.Drawing.Point(280, 399);
            this.txtModuleFirmware.Name = "txtModuleFirmware";
            this.txtModuleFirmware.ReadOnly = true;
            this.txtModuleFirmware.Size = new System.Drawing.Size(136, 22);
            this.txtModuleFirmware.TabIndex = 125;
            // 
            // ckModuleFirmware
            // 
            this.ckModuleFirmware.AutoSize = true;
            this.ckModuleFirmware.Location = new System.Drawing.Point(33, 401);
            this.ckModuleFirmware.Name = "ckModuleFirmware";
            this.ckModuleFirmware.Size = new System.Drawing.Size(118, 18);
            this.ckModuleFirmware.TabIndex = 124;
            this.ckModuleFirmware.Text = "Module firmware";
            this.ckModuleFirmware.UseVisualStyleBackColor = true;
            // 
            // ckModuleStatus
            // 
            this.ckModuleStatus.AutoSize = true;
            this.ckModuleStatus.Location = new System.Drawing.Point(33, 243);
            this.ckModuleStatus.Name = "ckModuleStatus";
            this.ckModuleStatus.Size = new System.Drawing.Size(105, 18);
            this.ckModuleStatus.TabIndex = 96;
            this.ckModuleStatus.Text = "Module status";
            this.ckModuleStatus.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtType);
            this.groupBox1.Controls.Add(this.lbType);
            this.groupBox1.Controls.Add(this.txtNetStatus);
            this.groupBox1.Controls.Add(this.lbNetStatus);
            this.groupBox1.Controls.Add(this.txtSignalStrength);
            this.groupBox1.Controls.Add(this.lbSignalStrength);
            this.groupBox1.Location = new System.Drawing.Point(42, 259);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(393, 103);
            this.groupBox1.TabIndex = 121;
            this.groupBox1.TabStop = false;
            // 
            // txtType
            // 
            this.txtType.Location = new System.Drawing.Point(142, 70);
            this.txtType.Name = "txtType";
            this.txtType.ReadOnly = true;
            this.txtType.Size = new System.Drawing.Size(232, 22);
            this.txtType.TabIndex = 108;
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.Location = new System.Drawing.Point(17, 73);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(83, 14);
            this.lbType.TabIndex = 107;
            this.lbType.Text = "WAN/LAN type";
            // 
            // txtNetStatus
            // 
            this.txtNetStatus.Location = new System.Drawing.Point(142, 43);
            this.txtNetStatus.Name = "txtNetStatus";
            this.txtNetStatus.ReadOnly = true;
            this.txtNetStatus.Size = new System.Drawing.Size(232, 22);
            this.txtNetStatus.TabIndex = 106;
            // 
            // lbNetStatus
            // 
            this.lbNetStatus.AutoSize = true;
            this.lbNetStatus.Location = new System.Drawing.Point(18, 46);
            this.lbNetStatus.Name = "lbNetStatus";
            this.lbNetStatus.Size = new System.Drawing.Size(63, 14);
            this.lbNetStatus.TabIndex = 105;
            this.lbNetStatus.Text = "Net status";
            // 
            // txtSignalStrength
            // 
            this.txtSignalStrength.Location = new System.Drawing.Point(142, 15);
            this.txtSignalStrength.Name = "txtSignalStrength";
            this.txtSignalStrength.ReadOnly = true;
            this.txtSignalStrength.Size = new System.Drawing.Size(232, 22);
            this.txtSignalStrength.TabIndex = 104;
            // 
            // lbSignalStrength
            // 
            this.lbSignalStrength.AutoSize = true;
            this.lbSignalStrength.Location = new System.Drawing.Point(17, 18);
            this.lbSignalStrength.Name = "lbSignalStrength";
            this.lbSignalStrength.Size = new System.Drawing.Size(89, 14);
            this.lbSignalStrength.TabIndex = 0;
            this.lbSignalStrength.Text = "Signal strength";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(422, 374);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 14);
            this.label2.TabIndex = 120;
            this.label2.Text = "s";
            // 
            // numResetTime
            // 
            this.numResetTime.Location = new System.Drawing.Point(280, 371);
            this.numResetTime.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numResetTime.Name = "numResetTime";
            this.numResetTime.Size = new System.Drawing.Size(136, 22);
            this.numResetTime.TabIndex = 119;
            this.numResetTime.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            // 
            // ckResetTime
            // 
            this.ckResetTime.AutoSize = true;
            this.ckResetTime.Location = new System.Drawing.Point(33, 373);
            this.ckResetTime.Name = "ckResetTime";
            this.ckResetTime.Size = new System.Drawing.Size(249, 18);
            this.ckResetTime.TabIndex = 118;
            this.ckResetTime.Text = "Reset time of PLC without communication";
            this.ckResetTime.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(422, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 14);
            this.label3.TabIndex = 117;
            this.label3.Text = "min.";
            // 
            // numHeartInterval
            // 
            this.numHeartInterval.Location = new System.Drawing.Point(280, 133);
            this.numHeartInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numHeartInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHeartInterval.Name = "numHeartInterval";
            this.numHeartInterval.Size = new System.Drawing.Size(136, 22);
            this.numHeartInterval.TabIndex = 116;
            this.numHeartInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ckActive
            // 
            this.ckActive.AutoSize = true;
            this.ckActive.Location = new System.Drawing.Point(33, 429);
            this.ckActive.Name = "ckActive";
            this.ckActive.Size = new System.Drawing.Size(101, 18);
            this.ckActive.TabIndex = 115;
            this.ckActive.Text = "激活GPRS参数";
            this.ckActive.UseVisualStyleBackColor = true;
            // 
            // ckHeartInterval
            // 
            this.ckHeartInterval.AutoSize = true;
            this.ckHeartInterval.Location = new System.Drawing.Point(33, 135);
            this.ckHeartInterval.Name = "ckHeartInterval";
            this.ckHeartInterval.Size = new System.Drawing.Size(74, 18);
            this.ckHeartInterval.TabIndex = 114;
            this.ckHeartInterval.Text = "心跳周期";
            this.ckHeartInterval.UseVisualStyleBackColor = true;
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(280, 25);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(136, 22);
            this.cbMode.TabIndex = 113;
            // 
            // txtAPN
            // 
            this.txtAPN.Location = new System.Drawing.Point(280, 105);
            this.txtAPN.MaxLength = 32;
            this.txtAPN.Name = "txtAPN";
            this.txtAPN.Size = new System.Drawing.Size(136, 22);
            this.txtAPN.TabIndex = 112;
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(280, 78);
            this.numPort.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(136, 22);
            this.numPort.TabIndex = 111;
            this.numPort.Value = new decimal(new int[] {
            1234,
            0,
            0,
            0});
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(280, 51);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(136, 22);
            this.txtIPAddress.TabIndex = 110;
            // 
            // ckMode
            // 
            this.ckMode.AutoSize = true;
            this.ckMode.Location = new System.Drawing.Point(33, 27);
            this.ckMode.Name = "ckMode";
            this.ckMode.Size = new System.Drawing.Size(50, 18);
            this.ckMode.TabIndex = 109;
            this.ckMode.Text = "模式";
            this.ckMode.UseVisualStyleBackColor = true;
            // 
            // ckAPN
            // 
            this.ckAPN.AutoSize = true;
            this.ckAPN.Location = new System.Drawing.Point(33, 107);
            this.ckAPN.Name = "ckAPN";
            this.ckAPN.Size = new System.Drawing.Size(47, 18);
            this.ckAPN.TabIndex = 108;
            this.ckAPN.Text = "APN";
            this.ckAPN.UseVisualStyleBackColor = true;
            // 
            // ckPort
            // 
            this.ckPort.AutoSize = true;
            this.ckPort.Location = new System.Drawing.Point(33, 79);
            this.ckPort.Name = "ckPort";
            this.ckPort.Size = new System.Drawing.Size(50, 18);
            this.ckPort.TabIndex = 107;
            this.ckPort.Text = "端口";
            this.ckPort.UseVisualStyleBackColor = true;
            // 
            // ckIPAddress
            // 
            this.ckIPAddress.AutoSize = true;
            this.ckIPAddress.Location = new System.Drawing.Point(33, 53);
            this.ckIPAddress.Name = "ckIPAddress";
            this.ckIPAddress.Size = new System.Drawing.Size(90, 18);
            this.ckIPAddress.TabIndex = 106;
            this.ckIPAddress.Text = "GPRS IP地址";
            this.ckIPAddress.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(422, 163);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 105;
            this.label1.Text = "s";
            // 
            // numDetectTimeOfModuleRemove
            // 
            this.numDetectTimeOfModuleRemove.Location = new System.Drawing.Point(280, 161);
            this.numDetectTimeOfModuleRemove.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numDetectTimeOfModuleRemove.Name = "numDetectTimeOfModuleRemove";
            this.numDetectTimeOfModuleRemove.Size = new System.Drawing.Size(136, 22);
            this.numDetectTimeOfModuleRemove.TabIndex = 104;
            // 
            // txtModuleSimCardNumber
            // 
            this.txtModuleSimCardNumber.Location = new System.Drawing.Point(280, 217);
            this.txtModuleSimCardNumber.Name = "txtModuleSimCardNumber";
            this.txtModuleSimCardNumber.ReadOnly = true;
            this.txtModuleSimCardNumber.Size = new System.Drawing.Size(136, 22);
            this.txtModuleSimCardNumber.TabIndex = 103;
            // 
            // ckDetectTimeOfModuleRemove
            // 
            this.ckDetectTimeOfModuleRemove.AutoSize = true;
            this.ckDetectTimeOfModuleRemove.Location = new System.Drawing.Point(33, 163);
            this.ckDetectTimeOfModuleRemove.Name = "ckDetectTimeOfModuleRemove";
            this.ckDetectTimeOfModuleRemove.Size = new System.Drawing.Size(190, 18);
            this.ckDetectTimeOfModuleRemove.TabIndex = 100;
            this.ckDetectTimeOfModuleRemove.Text = "Detect time of module remove";
            this.ckDetectTimeOfModuleRemove.UseVisualStyleBackColor = true;
            // 
            // txtMeterModuleUnionInfo
            // 
            this.txtMeterModuleUnionInfo.Location = new System.Drawing.Point(415, 481);
            this.txtMeterModuleUnionInfo.Name = "txtMeterModuleUnionInfo";
            this.txtMeterModuleUnionInfo.ReadOnly = true;
            this.txtMeterModuleUnionInfo.Size = new System.Drawing.Size(136, 22);
            this.txtMeterModuleUnionInfo.TabIndex = 99;
            this.txtMeterModuleUnionInfo.Visible = false;
            // 
            // ckMeterModuleUnionInfo
            // 
            this.ckMeterModuleUnionInfo.AutoSize = true;
            this.ckMeterModuleUnionInfo.Location = new System.Drawing.Point(219, 483);
            this.ckMeterModuleUnionInfo.Name = "ckMeterModuleUnionInfo";
            this.ckMeterModuleUnionInfo.Size = new System.Drawing.Size(163, 18);
            this.ckMeterModuleUnionInfo.TabIndex = 98;
            this.ckMeterModuleUnionInfo.Text = "Meter-Module-UnionInfo";
            this.ckMeterModuleUnionInfo.UseVisualStyleBackColor = true;
            this.ckMeterModuleUnionInfo.Visible = false;
            // 
            // ckModuleSimCardNumber
            // 
            this.ckModuleSimCardNumber.AutoSize = true;
            this.ckModuleSimCardNumber.Location = new System.Drawing.Point(33, 219);
            this.ckModuleSimCardNumber.Name = "ckModuleSimCardNumber";
            this.ckModuleSimCardNumber.Size = new System.Drawing.Size(164, 18);
            this.ckModuleSimCardNumber.TabIndex = 94;
            this.ckModuleSimCardNumber.Text = "Module Sim-Card number";
            this.ckModuleSimCardNumber.UseVisualStyleBackColor = true;
            // 
            // txtGPRS_IMEI
            // 
            this.txtGPRS_IMEI.Location = new System.Drawing.Point(280, 189);
            this.txtGPRS_IMEI.Name = "txtGPRS_IMEI";
            this.txtGPRS_IMEI.ReadOnly = true;
            this.txtGPRS_IMEI.Size = new System.Drawing.Size(136, 22);
            this.txtGPRS_IMEI.TabIndex = 91;
            // 
            // ckGPRS_IMEI
            // 
            this.ckGPRS_IMEI.AutoSize = true;
            this.ckGPRS_IMEI.Location = new System.Drawing.Point(33, 191);
            this.ckGPRS_IMEI.Name = "ckGPRS_IMEI";
            this.ckGPRS_IMEI.Size = new System.Drawing.Size(80, 18);
            this.ckGPRS_IMEI.TabIndex = 90;
            this.ckGPRS_IMEI.Text = "GPRS IMEI";
            this.ckGPRS_IMEI.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(900, 586);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(900, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(217, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 84;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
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
            // OtherCommParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 586);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "OtherCommParameters";
            this.Text = "Module information";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRewatchInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSleepInterval)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeartInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDetectTimeOfModuleRemove)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.CheckBox ckModuleStatus;
        private System.Windows.Forms.CheckBox ckModuleSimCardNumber;
        private System.Windows.Forms.TextBox txtGPRS_IMEI;
        private System.Windows.Forms.CheckBox ckGPRS_IMEI;
        private System.Windows.Forms.CheckBox ckDetectTimeOfModuleRemove;
        private System.Windows.Forms.TextBox txtMeterModuleUnionInfo;
        private System.Windows.Forms.CheckBox ckMeterModuleUnionInfo;
        private System.Windows.Forms.TextBox txtModuleSimCardNumber;
        private System.Windows.Forms.NumericUpDown numDetectTimeOfModuleRemove;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numHeartInterval;
        private System.Windows.Forms.CheckBox ckActive;
        private System.Windows.Forms.CheckBox ckHeartInterval;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.TextBox txtAPN;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.CheckBox ckMode;
        private System.Windows.Forms.CheckBox ckAPN;
        private System.Windows.Forms.CheckBox ckPort;
        private System.Windows.Forms.CheckBox ckIPAddress;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numResetTime;
        private System.Windows.Forms.CheckBox ckResetTime;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtType;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.TextBox txtNetStatus;
        private System.Windows.Forms.Label lbNetStatus;
        private System.Windows.Forms.TextBox txtSignalStrength;
        private System.Windows.Forms.Label lbSignalStrength;
        private System.Windows.Forms.TextBox txtModuleFirmware;
        private System.Windows.Forms.CheckBox ckModuleFirmware;
        private System.Windows.Forms.ComboBox cbProtocol;
        private System.Windows.Forms.CheckBox ckProtocol;
        private System.Windows.Forms.TextBox txtPDP_password;
        private System.Windows.Forms.CheckBox ckPDP_password;
        private System.Windows.Forms.TextBox txtPDP_name;
        private System.Windows.Forms.CheckBox ckPDP_name;
        private System.Windows.Forms.ComboBox cbHeartbeatFrame;
        private System.Windows.Forms.CheckBox ckHeartbeatFrame;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numRewatchInterval;
        private System.Windows.Forms.NumericUpDown numSleepInterval;
        private System.Windows.Forms.CheckBox ckRewatchInterval;
        private System.Windows.Forms.CheckBox ckSleepInterval;
    }
}
