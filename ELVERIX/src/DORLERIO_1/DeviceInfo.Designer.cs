namespace ELVERIX.DORLERIO_1 {
    partial class DeviceInfo {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cbReactive_pulse_output = new System.Windows.Forms.ComboBox();
            this.ck_Disable_second_pulse = new System.Windows.Forms.CheckBox();
            this.ck_Enable_second_pulse = new System.Windows.Forms.CheckBox();
            this.ckReactive_pulse_output = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ckConfirmedSupplyVoltage = new System.Windows.Forms.CheckBox();
            this.numConfirmedSupplyVoltage = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMaximumCurrent = new System.Windows.Forms.TextBox();
            this.ckMaximumCurrent = new System.Windows.Forms.CheckBox();
            this.txtNominalFrequency = new System.Windows.Forms.TextBox();
            this.ckNominalFrequency = new System.Windows.Forms.CheckBox();
            this.txtNominalCurrent = new System.Windows.Forms.TextBox();
            this.ckNominalCurrent = new System.Windows.Forms.CheckBox();
            this.txtNominalVoltage = new System.Windows.Forms.TextBox();
            this.ckNominalVoltage = new System.Windows.Forms.CheckBox();
            this.txtMeterFWInFactory = new System.Windows.Forms.TextBox();
            this.ckMeterFWInFactory = new System.Windows.Forms.CheckBox();
            this.ckDeviceAddress = new System.Windows.Forms.CheckBox();
            this.numDeviceAddress = new System.Windows.Forms.NumericUpDown();
            this.txtConstant_reactive = new System.Windows.Forms.TextBox();
            this.ckConstant_reactive = new System.Windows.Forms.CheckBox();
            this.txtConstant_active = new System.Windows.Forms.TextBox();
            this.ckConstant_active = new System.Windows.Forms.CheckBox();
            this.txtAccountingPointData = new System.Windows.Forms.TextBox();
            this.ckAccountingPointData = new System.Windows.Forms.CheckBox();
            this.txtSPODESVersion = new System.Windows.Forms.TextBox();
            this.ckSPODESVersion = new System.Windows.Forms.CheckBox();
            this.txtMeterYear = new System.Windows.Forms.TextBox();
            this.ckMeterYear = new System.Windows.Forms.CheckBox();
            this.txtManufacturerName = new System.Windows.Forms.TextBox();
            this.ckManufacturerName = new System.Windows.Forms.CheckBox();
            this.txtMeterFirmware = new System.Windows.Forms.TextBox();
            this.ckMeterFirmware = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numResetTime = new System.Windows.Forms.NumericUpDown();
            this.ckResetTime = new System.Windows.Forms.CheckBox();
            this.txtGprsNumber = new System.Windows.Forms.TextBox();
            this.ckGprsNumber = new System.Windows.Forms.CheckBox();
            this.txtModuleVersion = new System.Windows.Forms.TextBox();
            this.ckModuleVersion = new System.Windows.Forms.CheckBox();
            this.txtComFactorySericalNumber = new System.Windows.Forms.TextBox();
            this.ckComFactorySericalNumber = new System.Windows.Forms.CheckBox();
            this.txtComSerialNumber = new System.Windows.Forms.TextBox();
            this.ckComSerialNumber = new System.Windows.Forms.CheckBox();
            this.txtSimCardNumber = new System.Windows.Forms.TextBox();
            this.ckSimCardNumber = new System.Windows.Forms.CheckBox();
            this.txtEquipmentIdentifier = new System.Windows.Forms.TextBox();
            this.ckEquipmentIdentifier = new System.Windows.Forms.CheckBox();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.ckSerialNumber = new System.Windows.Forms.CheckBox();
            this.txtDeviceName = new System.Windows.Forms.TextBox();
            this.ckDeviceName = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmedSupplyVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviceAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).BeginInit();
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
            this.gbMeterPara.Controls.Add(this.cbReactive_pulse_output);
            this.gbMeterPara.Controls.Add(this.ck_Disable_second_pulse);
            this.gbMeterPara.Controls.Add(this.ck_Enable_second_pulse);
            this.gbMeterPara.Controls.Add(this.ckReactive_pulse_output);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.ckConfirmedSupplyVoltage);
            this.gbMeterPara.Controls.Add(this.numConfirmedSupplyVoltage);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.txtMaximumCurrent);
            this.gbMeterPara.Controls.Add(this.ckMaximumCurrent);
            this.gbMeterPara.Controls.Add(this.txtNominalFrequency);
            this.gbMeterPara.Controls.Add(this.ckNominalFrequency);
            this.gbMeterPara.Controls.Add(this.txtNominalCurrent);
            this.gbMeterPara.Controls.Add(this.ckNominalCurrent);
            this.gbMeterPara.Controls.Add(this.txtNominalVoltage);
            this.gbMeterPara.Controls.Add(this.ckNominalVoltage);
            this.gbMeterPara.Controls.Add(this.txtMeterFWInFactory);
            this.gbMeterPara.Controls.Add(this.ckMeterFWInFactory);
            this.gbMeterPara.Controls.Add(this.ckDeviceAddress);
            this.gbMeterPara.Controls.Add(this.numDeviceAddress);
            this.gbMeterPara.Controls.Add(this.txtConstant_reactive);
            this.gbMeterPara.Controls.Add(this.ckConstant_reactive);
            this.gbMeterPara.Controls.Add(this.txtConstant_active);
            this.gbMeterPara.Controls.Add(this.ckConstant_active);
            this.gbMeterPara.Controls.Add(this.txtAccountingPointData);
            this.gbMeterPara.Controls.Add(this.ckAccountingPointData);
            this.gbMeterPara.Controls.Add(this.txtSPODESVersion);
            this.gbMeterPara.Controls.Add(this.ckSPODESVersion);
            this.gbMeterPara.Controls.Add(this.txtMeterYear);
            this.gbMeterPara.Controls.Add(this.ckMeterYear);
            this.gbMeterPara.Controls.Add(this.txtManufacturerName);
            this.gbMeterPara.Controls.Add(this.ckManufacturerName);
            this.gbMeterPara.Controls.Add(this.txtMeterFirmware);
            this.gbMeterPara.Controls.Add(this.ckMeterFirmware);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numResetTime);
            this.gbMeterPara.Controls.Add(this.ckResetTime);
            this.gbMeterPara.Controls.Add(this.txtGprsNumber);
            this.gbMeterPara.Controls.Add(this.ckGprsNumber);
            this.gbMeterPara.Controls.Add(this.txtModuleVersion);
            this.gbMeterPara.Controls.Add(this.ckModuleVersion);
            this.gbMeterPara.Controls.Add(this.txtComFactorySericalNumber);
            this.gbMeterPara.Controls.Add(this.ckComFactorySericalNumber);
            this.gbMeterPara.Controls.Add(this.txtComSerialNumber);
            this.gbMeterPara.Controls.Add(this.ckComSerialNumber);
            this.gbMeterPara.Controls.Add(this.txtSimCardNumber);
            this.gbMeterPara.Controls.Add(this.ckSimCardNumber);
            this.gbMeterPara.Controls.Add(this.txtEquipmentIdentifier);
            this.gbMeterPara.Controls.Add(this.ckEquipmentIdentifier);
            this.gbMeterPara.Controls.Add(this.txtSerialNumber);
            this.gbMeterPara.Controls.Add(this.ckSerialNumber);
            this.gbMeterPara.Controls.Add(this.txtDeviceName);
            this.gbMeterPara.Controls.Add(this.ckDeviceName);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(929, 537);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cbReactive_pulse_output
            // 
            this.cbReactive_pulse_output.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReactive_pulse_output.FormattingEnabled = true;
            this.cbReactive_pulse_output.Location = new System.Drawing.Point(656, 195);
            this.cbReactive_pulse_output.Name = "cbReactive_pulse_output";
            this.cbReactive_pulse_output.Size = new System.Drawing.Size(122, 22);
            this.cbReactive_pulse_output.TabIndex = 160;
            // 
            // ck_Disable_second_pulse
            // 
            this.ck_Disable_second_pulse.AutoSize = true;
            this.ck_Disable_second_pulse.Location = new System.Drawing.Point(428, 251);
            this.ck_Disable_second_pulse.Name = "ck_Disable_second_pulse";
            this.ck_Disable_second_pulse.Size = new System.Drawing.Size(145, 18);
            this.ck_Disable_second_pulse.TabIndex = 159;
            this.ck_Disable_second_pulse.Text = "Disable second pulse";
            this.ck_Disable_second_pulse.UseVisualStyleBackColor = true;
            // 
            // ck_Enable_second_pulse
            // 
            this.ck_Enable_second_pulse.AutoSize = true;
            this.ck_Enable_second_pulse.Location = new System.Drawing.Point(428, 223);
            this.ck_Enable_second_pulse.Name = "ck_Enable_second_pulse";
            this.ck_Enable_second_pulse.Size = new System.Drawing.Size(140, 18);
            this.ck_Enable_second_pulse.TabIndex = 158;
            this.ck_Enable_second_pulse.Text = "Enable second pulse";
            this.ck_Enable_second_pulse.UseVisualStyleBackColor = true;
            // 
            // ckReactive_pulse_output
            // 
            this.ckReactive_pulse_output.AutoSize = true;
            this.ckReactive_pulse_output.Location = new System.Drawing.Point(428, 197);
            this.ckReactive_pulse_output.Name = "ckReactive_pulse_output";
            this.ckReactive_pulse_output.Size = new System.Drawing.Size(144, 18);
            this.ckReactive_pulse_output.TabIndex = 157;
            this.ckReactive_pulse_output.Text = "Reactive pulse output";
            this.ckReactive_pulse_output.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(848, 493);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 14);
            this.label6.TabIndex = 156;
            this.label6.Text = "V";
            this.label6.Visible = false;
            // 
            // ckConfirmedSupplyVoltage
            // 
            this.ckConfirmedSupplyVoltage.AutoSize = true;
            this.ckConfirmedSupplyVoltage.Location = new System.Drawing.Point(495, 491);
            this.ckConfirmedSupplyVoltage.Name = "ckConfirmedSupplyVoltage";
            this.ckConfirmedSupplyVoltage.Size = new System.Drawing.Size(163, 18);
            this.ckConfirmedSupplyVoltage.TabIndex = 155;
            this.ckConfirmedSupplyVoltage.Text = "Confirmed Supply Voltage";
            this.ckConfirmedSupplyVoltage.UseVisualStyleBackColor = true;
            this.ckConfirmedSupplyVoltage.Visible = false;
            // 
            // numConfirmedSupplyVoltage
            // 
            this.numConfirmedSupplyVoltage.DecimalPlaces = 2;
            this.numConfirmedSupplyVoltage.Location = new System.Drawing.Point(723, 489);
            this.numConfirmedSupplyVoltage.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numConfirmedSupplyVoltage.Name = "numConfirmedSupplyVoltage";
            this.numConfirmedSupplyVoltage.Size = new System.Drawing.Size(122, 22);
            this.numConfirmedSupplyVoltage.TabIndex = 154;
            this.numConfirmedSupplyVoltage.Value = new decimal(new int[] {
            220,
            0,
            0,
            0});
            this.numConfirmedSupplyVoltage.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(781, 169);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 14);
            this.label5.TabIndex = 153;
            this.label5.Text = "A";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(781, 142);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 14);
            this.label4.TabIndex = 152;
            this.label4.Text = "Hz";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(781, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 14);
            this.label3.TabIndex = 151;
            this.label3.Text = "A";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(781, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 14);
            this.label2.TabIndex = 150;
            this.label2.Text = "V";
            // 
            // txtMaximumCurrent
            // 
            this.txtMaximumCurrent.Location = new System.Drawing.Point(656, 167);
            this.txtMaximumCurrent.Name = "txtMaximumCurrent";
            this.txtMaximumCurrent.ReadOnly = true;
            this.txtMaximumCurrent.Size = new System.Drawing.Size(122, 22);
            this.txtMaximumCurrent.TabIndex = 149;
            // 
            // ckMaximumCurrent
            // 
            this.ckMaximumCurrent.AutoSize = true;
            this.ckMaximumCurrent.Location = new System.Drawing.Point(428, 169);
            this.ckMaximumCurrent.Name = "ckMaximumCurrent";
            this.ckMaximumCurrent.Size = new System.Drawing.Size(121, 18);
            this.ckMaximumCurrent.TabIndex = 148;
            this.ckMaximumCurrent.Text = "Maximum Current";
            this.ckMaximumCurrent.UseVisualStyleBackColor = true;
            // 
            // txtNominalFrequency
            // 
            this.txtNominalFrequency.Location = new System.Drawing.Point(656, 139);
            this.txtNominalFrequency.Name = "txtNominalFrequency";
            this.txtNominalFrequency.ReadOnly = true;
            this.txtNominalFrequency.Size = new System.Drawing.Size(122, 22);
            this.txtNominalFrequency.TabIndex = 147;
            // 
            // ckNominalFrequency
            // 
            this.ckNominalFrequency.AutoSize = true;
            this.ckNominalFrequency.Location = new System.Drawing.Point(428, 141);
            this.ckNominalFrequency.Name = "ckNominalFrequency";
            this.ckNominalFrequency.Size = new System.Drawing.Size(131, 18);
            this.ckNominalFrequency.TabIndex = 146;
            this.ckNominalFrequency.Text = "Nominal Frequency";
            this.ckNominalFrequency.UseVisualStyleBackColor = true;
            // 
            // txtNominalCurrent
            // 
            this.txtNominalCurrent.Location = new System.Drawing.Point(656, 111);
            this.txtNominalCurrent.Name = "txtNominalCurrent";
            this.txtNominalCurrent.ReadOnly = true;
            this.txtNominalCurrent.Size = new System.Drawing.Size(122, 22);
            this.txtNominalCurrent.TabIndex = 145;
            // 
            // ckNominalCurrent
            // 
            this.ckNominalCurrent.AutoSize = true;
            this.ckNominalCurrent.Location = new System.Drawing.Point(428, 113);
            this.ckNominalCurrent.Name = "ckNominalCurrent";
            this.ckNominalCurrent.Size = new System.Drawing.Size(115, 18);
            this.ckNominalCurrent.TabIndex = 144;
            this.ckNominalCurrent.Text = "Nominal Current";
            this.ckNominalCurrent.UseVisualStyleBackColor = true;
            // 
            // txtNominalVoltage
            // 
            this.txtNominalVoltage.Location = new System.Drawing.Point(656, 83);
            this.txtNominalVoltage.Name = "txtNominalVoltage";
            this.txtNominalVoltage.ReadOnly = true;
            this.txtNominalVoltage.Size = new System.Drawing.Size(122, 22);
            this.txtNominalVoltage.TabIndex = 143;
            // 
            // ckNominalVoltage
            // 
            this.ckNominalVoltage.AutoSize = true;
            this.ckNominalVoltage.Location = new System.Drawing.Point(428, 85);
            this.ckNominalVoltage.Name = "ckNominalVoltage";
            this.ckNominalVoltage.Size = new System.Drawing.Size(117, 18);
            this.ckNominalVoltage.TabIndex = 142;
            this.ckNominalVoltage.Text = "Nominal Voltage";
            this.ckNominalVoltage.UseVisualStyleBackColor = true;
            // 
            // txtMeterFWInFactory
            // 
            this.txtMeterFWInFactory.Location = new System.Drawing.Point(656, 54);
            this.txtMeterFWInFactory.Name = "txtMeterFWInFactory";
            this.txtMeterFWInFactory.ReadOnly = true;
            this.txtMeterFWInFactory.Size = new System.Drawing.Size(122, 22);
            this.txtMeterFWInFactory.TabIndex = 129;
            // 
            // ckMeterFWInFactory
            // 
            this.ckMeterFWInFactory.AutoSize = true;
            this.ckMeterFWInFactory.Location = new System.Drawing.Point(428, 56);
            this.ckMeterFWInFactory.Name = "ckMeterFWInFactory";
            this.ckMeterFWInFactory.Size = new System.Drawing.Size(161, 18);
            this.ckMeterFWInFactory.TabIndex = 128;
            this.ckMeterFWInFactory.Text = "Meter firmware in factory";
            this.ckMeterFWInFactory.UseVisualStyleBackColor = true;
            // 
            // ckDeviceAddress
            // 
            this.ckDeviceAddress.AutoSize = true;
            this.ckDeviceAddress.Location = new System.Drawing.Point(428, 27);
            this.ckDeviceAddress.Name = "ckDeviceAddress";
            this.ckDeviceAddress.Size = new System.Drawing.Size(109, 18);
            this.ckDeviceAddress.TabIndex = 127;
            this.ckDeviceAddress.Text = "Device address";
            this.ckDeviceAddress.UseVisualStyleBackColor = true;
            // 
            // numDeviceAddress
            // 
            this.numDeviceAddress.Location = new System.Drawing.Point(656, 26);
            this.numDeviceAddress.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numDeviceAddress.Minimum = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.numDeviceAddress.Name = "numDeviceAddress";
            this.numDeviceAddress.Size = new System.Drawing.Size(122, 22);
            this.numDeviceAddress.TabIndex = 126;
            this.numDeviceAddress.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // txtConstant_reactive
            // 
            this.txtConstant_reactive.Location = new System.Drawing.Point(269, 277);
            this.txtConstant_reactive.Name = "txtConstant_reactive";
            this.txtConstant_reactive.ReadOnly = true;
            this.txtConstant_reactive.Size = new System.Drawing.Size(122, 22);
            this.txtConstant_reactive.TabIndex = 124;
            // 
            // ckConstant_reactive
            // 
            this.ckConstant_reactive.AutoSize = true;
            this.ckConstant_reactive.Location = new System.Drawing.Point(22, 279);
            this.ckConstant_reactive.Name = "ckConstant_reactive";
            this.ckConstant_reactive.Size = new System.Drawing.Size(210, 18);
            this.ckConstant_reactive.TabIndex = 123;
            this.ckConstant_reactive.Text = "Meter constant for reactive energy";
            this.ckConstant_reactive.UseVisualStyleBackColor = true;
            // 
            // txtConstant_active
            // 
            this.txtConstant_active.Location = new System.Drawing.Point(269, 249);
            this.txtConstant_active.Name = "txtConstant_active";
            this.txtConstant_active.ReadOnly = true;
            this.txtConstant_active.Size = new System.Drawing.Size(122, 22);
            this.txtConstant_active.TabIndex = 122;
            // 
            // ckConstant_active
            // 
            this.ckConstant_active.AutoSize = true;
            this.ckConstant_active.Location = new System.Drawing.Point(22, 251);
            this.ckConstant_active.Name = "ckConstant_active";
            this.ckConstant_active.Size = new System.Drawing.Size(199, 18);
            this.ckConstant_active.TabIndex = 121;
            this.ckConstant_active.Text = "Meter constant for active energy";
            this.ckConstant_active.UseVisualStyleBackColor = true;
            // 
            // txtAccountingPointData
            // 
            this.txtAccountingPointData.Location = new System.Drawing.Point(269, 221);
            this.txtAccountingPointData.MaxLength = 30;
            this.txtAccountingPointData.Name = "txtAccountingPointData";
            this.txtAccountingPointData.Size = new System.Drawing.Size(122, 22);
            this.txtAccountingPointData.TabIndex = 120;
            // 
            // ckAccountingPointData
            // 
            this.ckAccountingPointData.AutoSize = true;
            this.ckAccountingPointData.Location = new System.Drawing.Point(22, 223);
            this.ckAccountingPointData.Name = "ckAccountingPointData";
            this.ckAccountingPointData.Size = new System.Drawing.Size(144, 18);
            this.ckAccountingPointData.TabIndex = 119;
            this.ckAccountingPointData.Text = "Accounting Point Data";
            this.ckAccountingPointData.UseVisualStyleBackColor = true;
            // 
            // txtSPODESVersion
            // 
            this.txtSPODESVersion.Location = new System.Drawing.Point(269, 193);
            this.txtSPODESVersion.Name = "txtSPODESVersion";
            this.txtSPODESVersion.ReadOnly = true;
            this.txtSPODESVersion.Size = new System.Drawing.Size(122, 22);
            this.txtSPODESVersion.TabIndex = 118;
            // 
            // ckSPODESVersion
            // 
            this.ckSPODESVersion.AutoSize = true;
            this.ckSPODESVersion.Location = new System.Drawing.Point(22, 195);
            this.ckSPODESVersion.Name = "ckSPODESVersion";
            this.ckSPODESVersion.Size = new System.Drawing.Size(180, 18);
            this.ckSPODESVersion.TabIndex = 117;
            this.ckSPODESVersion.Text = "SPODES specification version";
            this.ckSPODESVersion.UseVisualStyleBackColor = true;
            // 
            // txtMeterYear
            // 
            this.txtMeterYear.Location = new System.Drawing.Point(269, 165);
            this.txtMeterYear.Name = "txtMeterYear";
            this.txtMeterYear.ReadOnly = true;
            this.txtMeterYear.Size = new System.Drawing.Size(122, 22);
            this.txtMeterYear.TabIndex = 116;
            // 
            // ckMeterYear
            // 
            this.ckMeterYear.AutoSize = true;
            this.ckMeterYear.Location = new System.Drawing.Point(22, 167);
            this.ckMeterYear.Name = "ckMeterYear";
            this.ckMeterYear.Size = new System.Drawing.Size(170, 18);
            this.ckMeterYear.TabIndex = 115;
            this.ckMeterYear.Text = "Meter year of manufacture";
            this.ckMeterYear.UseVisualStyleBackColor = true;
            // 
            // txtManufacturerName
            // 
            this.txtManufacturerName.Location = new System.Drawing.Point(269, 137);
            this.txtManufacturerName.Name = "txtManufacturerName";
            this.txtManufacturerName.ReadOnly = true;
            this.txtManufacturerName.Size = new System.Drawing.Size(122, 22);
            this.txtManufacturerName.TabIndex = 114;
            // 
            // ckManufacturerName
            // 
            this.ckManufacturerName.AutoSize = true;
            this.ckManufacturerName.Location = new System.Drawing.Point(22, 139);
            this.ckManufacturerName.Name = "ckManufacturerName";
            this.ckManufacturerName.Size = new System.Drawing.Size(133, 18);
            this.ckManufacturerName.TabIndex = 113;
            this.ckManufacturerName.Text = "Manufacturer name";
            this.ckManufacturerName.UseVisualStyleBackColor = true;
            // 
            // txtMeterFirmware
            // 
            this.txtMeterFirmware.Location = new System.Drawing.Point(269, 109);
            this.txtMeterFirmware.Name = "txtMeterFirmware";
            this.txtMeterFirmware.ReadOnly = true;
            this.txtMeterFirmware.Size = new System.Drawing.Size(122, 22);
            this.txtMeterFirmware.TabIndex = 112;
            // 
            // ckMeterFirmware
            // 
            this.ckMeterFirmware.AutoSize = true;
            this.ckMeterFirmware.Location = new System.Drawing.Point(22, 111);
            this.ckMeterFirmware.Name = "ckMeterFirmware";
            this.ckMeterFirmware.Size = new System.Drawing.Size(174, 18);
            this.ckMeterFirmware.TabIndex = 111;
            this.ckMeterFirmware.Text = "Firmware Version for meter";
            this.ckMeterFirmware.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(407, 449);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 108;
            this.label1.Text = "s";
            this.label1.Visible = false;
            // 
            // numResetTime
            // 
            this.numResetTime.Location = new System.Drawing.Point(279, 443);
            this.numResetTime.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numResetTime.Name = "numResetTime";
            this.numResetTime.Size = new System.Drawing.Size(122, 22);
            this.numResetTime.TabIndex = 107;
            this.numResetTime.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numResetTime.Visible = false;
            // 
            // ckResetTime
            // 
            this.ckResetTime.AutoSize = true;
            this.ckResetTime.Location = new System.Drawing.Point(32, 445);
            this.ckResetTime.Name = "ckResetTime";
            this.ckResetTime.Size = new System.Drawing.Size(249, 18);
            this.ckResetTime.TabIndex = 106;
            this.ckResetTime.Text = "Reset time of PLC without communication";
            this.ckResetTime.UseVisualStyleBackColor = true;
            this.ckResetTime.Visible = false;
            // 
            // txtGprsNumber
            // 
            this.txtGprsNumber.Location = new System.Drawing.Point(751, 443);
            this.txtGprsNumber.Name = "txtGprsNumber";
            this.txtGprsNumber.ReadOnly = true;
            this.txtGprsNumber.Size = new System.Drawing.Size(122, 22);
            this.txtGprsNumber.TabIndex = 103;
            this.txtGprsNumber.Visible = false;
            // 
            // ckGprsNumber
            // 
            this.ckGprsNumber.AutoSize = true;
            this.ckGprsNumber.Location = new System.Drawing.Point(483, 447);
            this.ckGprsNumber.Name = "ckGprsNumber";
            this.ckGprsNumber.Size = new System.Drawing.Size(149, 18);
            this.ckGprsNumber.TabIndex = 102;
            this.ckGprsNumber.Text = "GPRS Sim-Card number";
            this.ckGprsNumber.UseVisualStyleBackColor = true;
            this.ckGprsNumber.Visible = false;
            // 
            // txtModuleVersion
            // 
            this.txtModuleVersion.Location = new System.Drawing.Point(751, 415);
            this.txtModuleVersion.Name = "txtModuleVersion";
            this.txtModuleVersion.ReadOnly = true;
            this.txtModuleVersion.Size = new System.Drawing.Size(122, 22);
            this.txtModuleVersion.TabIndex = 101;
            this.txtModuleVersion.Visible = false;
            // 
            // ckModuleVersion
            // 
            this.ckModuleVersion.AutoSize = true;
            this.ckModuleVersion.Location = new System.Drawing.Point(483, 419);
            this.ckModuleVersion.Name = "ckModuleVersion";
            this.ckModuleVersion.Size = new System.Drawing.Size(253, 18);
            this.ckModuleVersion.TabIndex = 100;
            this.ckModuleVersion.Text = "Communication module hardware version";
            this.ckModuleVersion.UseVisualStyleBackColor = true;
            this.ckModuleVersion.Visible = false;
            // 
            // txtComFactorySericalNumber
            // 
            this.txtComFactorySericalNumber.Location = new System.Drawing.Point(751, 387);
            this.txtComFactorySericalNumber.Name = "txtComFactorySericalNumber";
            this.txtComFactorySericalNumber.ReadOnly = true;
            this.txtComFactorySericalNumber.Size = new System.Drawing.Size(122, 22);
            this.txtComFactorySericalNumber.TabIndex = 99;
            this.txtComFactorySericalNumber.Visible = false;
            // 
            // ckComFactorySericalNumber
            // 
            this.ckComFactorySericalNumber.AutoSize = true;
            this.ckComFactorySericalNumber.Location = new System.Drawing.Point(483, 391);
            this.ckComFactorySericalNumber.Name = "ckComFactorySericalNumber";
            this.ckComFactorySericalNumber.Size = new System.Drawing.Size(262, 18);
            this.ckComFactorySericalNumber.TabIndex = 98;
            this.ckComFactorySericalNumber.Text = "Communication manufacture serial number";
            this.ckComFactorySericalNumber.UseVisualStyleBackColor = true;
            this.ckComFactorySericalNumber.Visible = false;
            // 
            // txtComSerialNumber
            // 
            this.txtComSerialNumber.Location = new System.Drawing.Point(751, 359);
            this.txtComSerialNumber.Name = "txtComSerialNumber";
            this.txtComSerialNumber.ReadOnly = true;
            this.txtComSerialNumber.Size = new System.Drawing.Size(122, 22);
            this.txtComSerialNumber.TabIndex = 97;
            this.txtComSerialNumber.Visible = false;
            // 
            // ckComSerialNumber
            // 
            this.ckComSerialNumber.AutoSize = true;
            this.ckComSerialNumber.Location = new System.Drawing.Point(483, 361);
            this.ckComSerialNumber.Name = "ckComSerialNumber";
            this.ckComSerialNumber.Size = new System.Drawing.Size(190, 18);
            this.ckComSerialNumber.TabIndex = 96;
            this.ckComSerialNumber.Text = "Communication serial number";
            this.ckComSerialNumber.UseVisualStyleBackColor = true;
            this.ckComSerialNumber.Visible = false;
            // 
            // txtSimCardNumber
            // 
            this.txtSimCardNumber.Location = new System.Drawing.Point(751, 331);
            this.txtSimCardNumber.Name = "txtSimCardNumber";
            this.txtSimCardNumber.ReadOnly = true;
            this.txtSimCardNumber.Size = new System.Drawing.Size(122, 22);
            this.txtSimCardNumber.TabIndex = 93;
            this.txtSimCardNumber.Visible = false;
            // 
            // ckSimCardNumber
            // 
            this.ckSimCardNumber.AutoSize = true;
            this.ckSimCardNumber.Location = new System.Drawing.Point(483, 333);
            this.ckSimCardNumber.Name = "ckSimCardNumber";
            this.ckSimCardNumber.Size = new System.Drawing.Size(165, 18);
            this.ckSimCardNumber.TabIndex = 92;
            this.ckSimCardNumber.Text = "Module Sim-Card Number";
            this.ckSimCardNumber.UseVisualStyleBackColor = true;
            this.ckSimCardNumber.Visible = false;
            // 
            // txtEquipmentIdentifier
            // 
            this.txtEquipmentIdentifier.Location = new System.Drawing.Point(269, 81);
            this.txtEquipmentIdentifier.Name = "txtEquipmentIdentifier";
            this.txtEquipmentIdentifier.ReadOnly = true;
            this.txtEquipmentIdentifier.Size = new System.Drawing.Size(122, 22);
            this.txtEquipmentIdentifier.TabIndex = 91;
            // 
            // ckEquipmentIdentifier
            // 
            this.ckEquipmentIdentifier.AutoSize = true;
            this.ckEquipmentIdentifier.Location = new System.Drawing.Point(22, 83);
            this.ckEquipmentIdentifier.Name = "ckEquipmentIdentifier";
            this.ckEquipmentIdentifier.Size = new System.Drawing.Size(203, 18);
            this.ckEquipmentIdentifier.TabIndex = 90;
            this.ckEquipmentIdentifier.Text = "Device ID 2: Equipment identifier";
            this.ckEquipmentIdentifier.UseVisualStyleBackColor = true;
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Location = new System.Drawing.Point(269, 53);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.ReadOnly = true;
            this.txtSerialNumber.Size = new System.Drawing.Size(122, 22);
            this.txtSerialNumber.TabIndex = 89;
            // 
            // ckSerialNumber
            // 
            this.ckSerialNumber.AutoSize = true;
            this.ckSerialNumber.Location = new System.Drawing.Point(22, 55);
            this.ckSerialNumber.Name = "ckSerialNumber";
            this.ckSerialNumber.Size = new System.Drawing.Size(169, 18);
            this.ckSerialNumber.TabIndex = 88;
            this.ckSerialNumber.Text = "Device ID 1: Serial number";
            this.ckSerialNumber.UseVisualStyleBackColor = true;
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Location = new System.Drawing.Point(269, 25);
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.ReadOnly = true;
            this.txtDeviceName.Size = new System.Drawing.Size(122, 22);
            this.txtDeviceName.TabIndex = 87;
            // 
            // ckDeviceName
            // 
            this.ckDeviceName.AutoSize = true;
            this.ckDeviceName.Location = new System.Drawing.Point(22, 27);
            this.ckDeviceName.Name = "ckDeviceName";
            this.ckDeviceName.Size = new System.Drawing.Size(174, 18);
            this.ckDeviceName.TabIndex = 86;
            this.ckDeviceName.Text = "COSEM logical device name";
            this.ckDeviceName.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(929, 580);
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
            this.panel2.Size = new System.Drawing.Size(929, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(217, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 83;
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
            // DeviceInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(929, 580);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "DeviceInfo";
            this.Text = "Device Information";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmedSupplyVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviceAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).EndInit();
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
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.CheckBox ckDeviceName;
        private System.Windows.Forms.TextBox txtDeviceName;
        private System.Windows.Forms.TextBox txtComSerialNumber;
        private System.Windows.Forms.CheckBox ckComSerialNumber;
        private System.Windows.Forms.TextBox txtSimCardNumber;
        private System.Windows.Forms.CheckBox ckSimCardNumber;
        private System.Windows.Forms.TextBox txtEquipmentIdentifier;
        private System.Windows.Forms.CheckBox ckEquipmentIdentifier;
        private System.Windows.Forms.TextBox txtSerialNumber;
        private System.Windows.Forms.CheckBox ckSerialNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numResetTime;
        private System.Windows.Forms.CheckBox ckResetTime;
        private System.Windows.Forms.TextBox txtGprsNumber;
        private System.Windows.Forms.CheckBox ckGprsNumber;
        private System.Windows.Forms.TextBox txtModuleVersion;
        private System.Windows.Forms.CheckBox ckModuleVersion;
        private System.Windows.Forms.TextBox txtComFactorySericalNumber;
        private System.Windows.Forms.CheckBox ckComFactorySericalNumber;
        private System.Windows.Forms.TextBox txtMeterFirmware;
        private System.Windows.Forms.CheckBox ckMeterFirmware;
        private System.Windows.Forms.TextBox txtMeterYear;
        private System.Windows.Forms.CheckBox ckMeterYear;
        private System.Windows.Forms.TextBox txtManufacturerName;
        private System.Windows.Forms.CheckBox ckManufacturerName;
        private System.Windows.Forms.TextBox txtConstant_reactive;
        private System.Windows.Forms.CheckBox ckConstant_reactive;
        private System.Windows.Forms.TextBox txtConstant_active;
        private System.Windows.Forms.CheckBox ckConstant_active;
        private System.Windows.Forms.TextBox txtAccountingPointData;
        private System.Windows.Forms.CheckBox ckAccountingPointData;
        private System.Windows.Forms.TextBox txtSPODESVersion;
        private System.Windows.Forms.CheckBox ckSPODESVersion;
        private System.Windows.Forms.NumericUpDown numDeviceAddress;
        private System.Windows.Forms.CheckBox ckDeviceAddress;
        private System.Windows.Forms.TextBox txtMeterFWInFactory;
        private System.Windows.Forms.CheckBox ckMeterFWInFactory;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtMaximumCurrent;
        private System.Windows.Forms.CheckBox ckMaximumCurrent;
        private System.Windows.Forms.TextBox txtNominalFrequency;
        private System.Windows.Forms.CheckBox ckNominalFrequency;
        private System.Windows.Forms.TextBox txtNominalCurrent;
        private System.Windows.Forms.CheckBox ckNominalCurrent;
        private System.Windows.Forms.TextBox txtNominalVoltage;
        private System.Windows.Forms.CheckBox ckNominalVoltage;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox ckConfirmedSupplyVoltage;
        private System.Windows.Forms.NumericUpDown numConfirmedSupplyVoltage;
        private System.Windows.Forms.ComboBox cbReactive_pulse_output;
        private System.Windows.Forms.CheckBox ck_Disable_second_pulse;
        private System.Windows.Forms.CheckBox ck_Enable_second_pulse;
        private System.Windows.Forms.CheckBox ckReactive_pulse_output;
    }
}
