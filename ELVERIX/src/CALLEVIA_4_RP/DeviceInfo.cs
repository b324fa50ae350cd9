/*
 * Shows meter identification and rating values in a dialog. It reads them from a meter over DLMS
 * through a serial port, writes the few settable ones back, and exports those settable ones to a
 * configuration file. Read and Write each load port and address settings from sys.cfg and
 * handshake. They then walk a fixed index loop in which a switch turns each checked box into a
 * command ID, look that ID up in the Command_UZ table, and build the meter command from ClassID,
 * hex OBIS and Attribute. Export runs the same lookup without a meter, sharing the stop flag and
 * database tool.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace ELVERIX.CALLEVIA_4_RP
{
    /// <summary>
    /// The checkbox beside each value decides whether that value takes part in a read, write or
    /// export, and ckAll ticks or clears the visible ones together.
    /// </summary>
    public class DeviceInfo : Form
    {
        #region Dispose
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call (disposing true)
            // and only when it exists; the base call then disposes the form and its child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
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
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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

        #region 变量
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its CheckedChanged handler copies its state to the other visible checkboxes in
        /// gbMeterPara.
        /// </summary>
        private CheckBox ckAll;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        /// <summary>
        /// Looks up display text by key for the title, captions, log lines and error dialogs;
        /// protocol error codes are also passed through it before logging.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when a handshake fails in Read or Write.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private CheckBox ckDeviceName;
        private TextBox txtDeviceName;
        private TextBox txtComSerialNumber;
        private CheckBox ckComSerialNumber;
        private TextBox txtSimCardNumber;
        private CheckBox ckSimCardNumber;
        private TextBox txtEquipmentIdentifier;
        private CheckBox ckEquipmentIdentifier;
        private TextBox txtSerialNumber;
        private CheckBox ckSerialNumber;
        private Label label1;
        /// <summary>
        /// Range 0..999999 with default 180; Write and Export send its whole-number value as text.
        /// </summary>
        private NumericUpDown numResetTime;
        private CheckBox ckResetTime;
        private TextBox txtGprsNumber;
        private CheckBox ckGprsNumber;
        private TextBox txtModuleVersion;
        private CheckBox ckModuleVersion;
        private TextBox txtComFactorySericalNumber;
        private CheckBox ckComFactorySericalNumber;
        private TextBox txtMeterFirmware;
        private CheckBox ckMeterFirmware;
        private TextBox txtMeterYear;
        private CheckBox ckMeterYear;
        private TextBox txtManufacturerName;
        private CheckBox ckManufacturerName;
        private TextBox txtConstant_reactive;
        private CheckBox ckConstant_reactive;
        private TextBox txtConstant_active;
        private CheckBox ckConstant_active;
        private TextBox txtAccountingPointData;
        private CheckBox ckAccountingPointData;
        private TextBox txtSPODESVersion;
        private CheckBox ckSPODESVersion;
        /// <summary>
        /// Limited to 17..999999 with default 100, so a value read from the meter outside that
        /// range cannot be stored here.
        /// </summary>
        private NumericUpDown numDeviceAddress;
        private CheckBox ckDeviceAddress;
        private TextBox txtMeterFWInFactory;
        private CheckBox ckMeterFWInFactory;
        /// <summary>
        /// Runs the Command_UZ queries in all three actions; it is built once per form with the
        /// kind given by DatabaseFunc.Kind.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private TextBox txtMaximumCurrent;
        private CheckBox ckMaximumCurrent;
        private TextBox txtNominalFrequency;
        private CheckBox ckNominalFrequency;
        private TextBox txtNominalCurrent;
        private CheckBox ckNominalCurrent;
        private TextBox txtNominalVoltage;
        private CheckBox ckNominalVoltage;
        private Label label6;
        private CheckBox ckConfirmedSupplyVoltage;
        /// <summary>
        /// Two decimals, range 0..600, default 220; Read scales the meter value down by 100 into it
        /// and Write and Export multiply it by 100.
        /// </summary>
        private NumericUpDown numConfirmedSupplyVoltage;
        /// <summary>
        /// Holds the two texts added in MDPara_Load; Read, Write and Export all treat index 0 as
        /// the first, Enable entry and index 1 as the second.
        /// </summary>
        private ComboBox cbReactive_pulse_output;
        private CheckBox ck_Disable_second_pulse;
        private CheckBox ck_Enable_second_pulse;
        private CheckBox ckReactive_pulse_output;
        private Form main = null;
        /// <summary>
        /// Checked before each item in Read, Write and Export; a true value ends the loop early.
        /// Read and Write clear it when they start, Export does not.
        /// </summary>
        private bool stop = false;
        private string _metertype = "";
        #endregion

        #region 功能方法区域



        /// <summary>
        /// The main window is stored as a Form and cast back to Main_CALLEVIA_4_RP for every log
        /// line. The parameter type guarantees that cast. canread and canwrite only enable the Read
        /// and Write buttons; Export is always enabled.
        /// </summary>
        public DeviceInfo(Main_CALLEVIA_4_RP m, bool canread, bool canwrite)
        {
            // InitializeComponent has to run first, since it creates the buttons whose enabled
            // state is set just below.
            this.InitializeComponent();
            this.main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Replaces the captions with texts looked up by key. Each value checkbox uses a CmdUZ key
        /// whose digits match the command ID the loops query for it, e.g. ckDeviceName uses
        /// CmdUZ100001 and reads CmdID 100001, so label and item stay paired when both are changed
        /// together.
        /// </summary>
        private void GetLocalLanguage()
        {
            // 窗体
            this.Text = lang.GetLanguage("DeviceInfo");
            // 文件
            this.btnExportCfg.Text = lang.GetLanguage("Export");
            // 通信
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            // 子项目
            this.ckAll.Text = lang.GetLanguage("SelectAll");
            this.ckDeviceName.Text = lang.GetLanguage("CmdUZ100001");
            this.ckSerialNumber.Text = lang.GetLanguage("CmdUZ100002");
            this.ckEquipmentIdentifier.Text = lang.GetLanguage("CmdUZ100003");
            this.ckSimCardNumber.Text = lang.GetLanguage("CmdUZ100004");
            this.ckComSerialNumber.Text = lang.GetLanguage("CmdUZ100006");
            this.ckComFactorySericalNumber.Text = lang.GetLanguage("CmdUZ100007");
            this.ckModuleVersion.Text = lang.GetLanguage("CmdUZ100008");
            this.ckGprsNumber.Text = lang.GetLanguage("CmdUZ100009");
            this.ckResetTime.Text = lang.GetLanguage("CmdUZ100011");
            this.ckMeterFirmware.Text = lang.GetLanguage("CmdUZ100014");
            this.ckManufacturerName.Text = lang.GetLanguage("CmdUZ100015");
            this.ckMeterYear.Text = lang.GetLanguage("CmdUZ100016");
            this.ckSPODESVersion.Text = lang.GetLanguage("CmdUZ100017");
            this.ckAccountingPointData.Text = lang.GetLanguage("CmdUZ100018");
            this.ckConstant_active.Text = lang.GetLanguage("CmdUZ100019");
            this.ckConstant_reactive.Text = lang.GetLanguage("CmdUZ100020");
            this.ckDeviceAddress.Text = lang.GetLanguage("CmdUZ100022");
            this.ckMeterFWInFactory.Text = lang.GetLanguage("CmdUZ100023");
            this.ckNominalVoltage.Text = lang.GetLanguage("CmdUZ300037");
            this.ckNominalCurrent.Text = lang.GetLanguage("CmdUZ300038");
            this.ckNominalFrequency.Text = lang.GetLanguage("CmdUZ300039");
            this.ckMaximumCurrent.Text = lang.GetLanguage("CmdUZ300040");
            this.ckConfirmedSupplyVoltage.Text = lang.GetLanguage("CmdUZ100024");
            this.ckReactive_pulse_output.Text = lang.GetLanguage("CmdUZ110021");
            this.ck_Enable_second_pulse.Text = lang.GetLanguage("CmdUZ110022");
            this.ck_Disable_second_pulse.Text = lang.GetLanguage("CmdUZ110023");
            this.label2.Text = lang.GetLanguage("unit_V");
            this.label4.Text = lang.GetLanguage("unit_Hz");

        }

        /// <summary>
        /// Runs on form Load, after the constructor: sets the localized captions, then fills the
        /// reactive pulse list so it has two entries.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            // 多语言
            this.GetLocalLanguage();
            this.cbReactive_pulse_output.Items.Add(lang.GetLanguage("Enable"));
            this.cbReactive_pulse_output.Items.Add(lang.GetLanguage("Disnable"));
            // Selecting index 0 gives Write and Export a defined choice even if nothing was read
            // yet; index 0 is sent as 0x55.ToString() and index 1 as "00".
            this.cbReactive_pulse_output.SelectedIndex = 0;
        }


        /// <summary>
        /// Reads every checked item from the meter in one session and fills the matching control;
        /// unchecked items and items whose command ID has no Command_UZ row are skipped.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings come from sys.cfg in the startup folder; each ReadStrValue call supplies
            // the value used when a key is absent, e.g. port COM1 at 1200 baud.
            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";

            // 通讯参数
            string portName = ifs.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on non-numeric text; this happens before the try block, so
            // the cursor and button have not been changed yet when it does.
            int baudRate = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            // SleeppingTime and WaittingTime, 200 and 1500 when absent, are handed to the protocol
            // object unchanged below.
            int sleeppingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));
            // 停止
            this.stop = false;
            // 通讯
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case; any other text
            // throws before the try block is entered.
            protocol.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));
            // MeterNo is passed to SetPara as its third argument; an absent key gives an empty
            // string.
            string agreeVer = ifs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ifs.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ifs.ReadStrValue("Config", "MeterAddr", "");
            string password = ifs.ReadStrValue("Config", "Password", "");

            // Port, addresses, password and timing are all set on the protocol object before
            // ShakingHand inside the try uses them.
            protocol.SetCom(portName, baudRate);
            // Both addresses are left-padded to at least two characters: "1" becomes "01", the
            // default "17" stays "17", and an empty MeterAddr becomes "00".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), agreeVer);
            protocol.Password = password;
            // HLSkey is set to null, leaving Password as the only credential this method sets.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;

            // ShakingHand fills errMsg by reference; on failure it is shown, passed through the
            // language lookup, in an error dialog.
            string errMsg = "";
            FormatData dataFormat = new FormatData();

            // Everything from the handshake on sits in this try, so the finally block resets the
            // meter link, closes the port and restores the button and cursor on every exit,
            // including the early returns.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The Read button stays disabled while DoEvents runs below, so a second click
                // cannot start a nested read.
                this.btnReadMeter.Enabled = false;
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the log line ends with the localized error code and no item
                // is read; the return still runs the finally block.
                if (!protocol.ShakingHand(ref errMsg))
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errMsg));
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // These are reused on every pass; strResult first holds the command text and then
                // the reply.
                string Sql = string.Empty;
                string obis = string.Empty;
                string strResult = "";
                // Index i drives two switches that must stay in step: the first maps it to a
                // checkbox, a log caption and a command ID, the second maps the same i to the
                // control the reply goes into. Adding an item means a new case in both and raising
                // the bound, which is 24 here.
                for (int i = 0; i < 24; i++)
                {
                    // DoEvents lets queued window messages run between meter requests, keeping the
                    // window responsive and letting any handler that sets stop do so before the
                    // next item.
                    Application.DoEvents();
                    // A stop request returns at once; controls already filled keep their new
                    // values, and the finally block still closes the port.
                    if (this.stop)
                    {
                        return;
                    }

                    // Set by the switch for each i from 0 to 23; it becomes the CmdID key of the
                    // Command_UZ query.
                    UInt32 getvalue = 0x00000000;
                    switch (i)
                    {
                        // An unchecked item continues to the next index without writing anything
                        // to the log.
                        case 0:
                            {
                                if (!ckDeviceName.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100001;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckDeviceName.Text + "......");
                            }
                            break;
                        case 1:
                            {
                                if (!ckSerialNumber.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100002;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckSerialNumber.Text + "......");
                            }
                            break;
                        case 2:
                            {
                                if (!ckEquipmentIdentifier.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100003;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckEquipmentIdentifier.Text + "......");
                            }
                            break;
                        // Cases 3 to 8 and 22 use checkboxes hidden in the designer; a hidden box
                        // cannot be clicked and ckAll skips hidden boxes, so these reads run only
                        // when Checked is set from code.
                        case 3:
                            {
                                if (!ckSimCardNumber.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100004;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckSimCardNumber.Text + "......");
                            }
                            break;
                        case 4:
                            {
                                if (!ckComSerialNumber.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100006;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckComSerialNumber.Text + "......");
                            }
                            break;
                        case 5:
                            {
                                if (!ckComFactorySericalNumber.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100007;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckComFactorySericalNumber.Text + "......");
                            }
                            break;
                        case 6:
                            {
                                if (!ckModuleVersion.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100008;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckModuleVersion.Text + "......");
                            }
                            break;
                        case 7:
                            {
                                if (!ckGprsNumber.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100009;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckGprsNumber.Text + "......");
                            }
                            break;
                        case 8:
                            {
                                if (!ckResetTime.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100011;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            }
                            break;
                        case 9:
                            {
                                if (!ckMeterFirmware.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100014;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckMeterFirmware.Text + "......");
                            }
                            break;
                        case 10:
                            {
                                if (!ckManufacturerName.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100015;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckManufacturerName.Text + "......");
                            }
                            break;
                        case 11:
                            {
                                if (!ckMeterYear.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100016;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckMeterYear.Text + "......");
                            }
                            break;
                        case 12:
                            {
                                if (!ckSPODESVersion.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100017;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckSPODESVersion.Text + "......");
                            }
                            break;
                        case 13:
                            {
                                if (!ckAccountingPointData.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100018;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckAccountingPointData.Text + "......");
                            }
                            break;
                        case 14:
                            {
                                if (!ckConstant_active.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100019;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckConstant_active.Text + "......");
                            }
                            break;
                        case 15:
                            {
                                if (!ckConstant_reactive.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100020;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckConstant_reactive.Text + "......");
                            }
                            break;
                        case 16:
                            {
                                if (!ckDeviceAddress.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100022;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckDeviceAddress.Text + "......");
                            }
                            break;
                        case 17:
                            {
                                if (!ckMeterFWInFactory.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100023;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckMeterFWInFactory.Text + "......");
                            }
                            break;
                        // Cases 18 to 21 use command IDs in the 300000 range; their replies are
                        // scaled by 10^-2 in the second switch.
                        case 18:
                            {
                                if (!ckNominalVoltage.Checked)
                                {
                                    continue;
                                }
                                getvalue = 300037;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckNominalVoltage.Text + "......");
                            }
                            break;
                        case 19:
                            {
                                if (!ckNominalCurrent.Checked)
                                {
                                    continue;
                                }
                                getvalue = 300038;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckNominalCurrent.Text + "......");
                            }
                            break;
                        case 20:
                            {
                                if (!ckNominalFrequency.Checked)
                                {
                                    continue;
                                }
                                getvalue = 300039;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckNominalFrequency.Text + "......");
                            }
                            break;
                        case 21:
                            {
                                if (!ckMaximumCurrent.Checked)
                                {
                                    continue;
                                }
                                getvalue = 300040;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckMaximumCurrent.Text + "......");
                            }
                            break;
                        case 22:
                            {
                                if (!ckConfirmedSupplyVoltage.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100024;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckConfirmedSupplyVoltage.Text + "......");
                            }
                            break;
                        // Reactive pulse output is the only list-valued item; its reply picks an
                        // index in cbReactive_pulse_output instead of filling text.
                        case 23:
                            {
                                if (!ckReactive_pulse_output.Checked)
                                {
                                    continue;
                                }
                                getvalue = 110021;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckReactive_pulse_output.Text + "......");
                            }
                            break;
                    }

                    // getvalue is a UInt32 formatted into the text, so the ID in the query is
                    // always plain digits.
                    Sql = "Select * From Command_UZ Where CmdID={0}";
                    Sql = string.Format(Sql, getvalue);

                    System.Data.DataTable dtTemp = database.GetTable(Sql);
                    // No matching row skips the item; its caption and "......" are already in the
                    // log, so that log line gets neither Success nor Failure.
                    if (dtTemp.Rows.Count == 0)
                    {
                        continue;
                    }

                    // The Obis column holds dot-separated decimal numbers; only the first returned
                    // row is used.
                    obis = dtTemp.Rows[0]["Obis"].ToString();
                    //分配obis码
                    int id = Convert.ToInt32(dtTemp.Rows[0]["CmdID"].ToString());

                    // 数据标识转换
                    string[] strObis = obis.Split('.');

                    obis = "";
                    // Each part goes through Convert.ToByte and is written as two uppercase hex
                    // digits, e.g. "1.0.12.7.0.255" becomes "01000C0700FF"; a part above 255 or
                    // not numeric throws.
                    for (int k = 0; k < strObis.Length; k++)
                        obis += Convert.ToByte(strObis[k]).ToString("X2");

                    // The command text is the ClassID column, then the hex OBIS, then the
                    // Attribute column, joined as stored with no separators.
                    strResult = dtTemp.Rows[0]["ClassID"].ToString() + obis + dtTemp.Rows[0]["Attribute"].ToString();

                    // MeterCmd is set before Read, which uses it to request this item.
                    protocol.MeterCmd = strResult;

                    // The reply overwrites strResult, so the command text is no longer held after
                    // this line.
                    strResult = protocol.Read();
                    // An empty or null reply logs Failure with the protocol error and leaves the
                    // target control unchanged; the loop goes on with the next item.
                    if (strResult == "" || strResult == null)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // GetDetailData_DLMS extracts the payload from the reply; text items then pass
                    // through StrHexToAsc, while numeric items are converted or scaled instead.
                    switch (i)
                    {
                        //设备名称。
                        case 0:
                            txtDeviceName.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        // 序列号
                        case 1:
                            txtSerialNumber.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        // 设备识别号
                        case 2:
                            txtEquipmentIdentifier.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        // Sim卡号
                        case 3:
                            txtSimCardNumber.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //通信模块出厂序列号
                        case 4:
                            txtComSerialNumber.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //通信模块生产厂出厂序列号
                        case 5:
                            txtComFactorySericalNumber.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //通信模块硬件版本
                        case 6:
                            txtModuleVersion.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //gprs模块sim卡号
                        case 7:
                            txtGprsNumber.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //复位时间
                        case 8:
                            // Convert.ToUInt32 parses the payload text; a value above 999999 or
                            // non-numeric text throws, ending the loop, and the finally block
                            // still closes the port.
                            numResetTime.Value = Convert.ToUInt32(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //表计生产厂固件版本
                        case 9:
                            txtMeterFirmware.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        // 制造厂名
                        case 10:
                            txtManufacturerName.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        // 电表生产年份
                        case 11:
                            txtMeterYear.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //SPODES规范版本
                        case 12:
                            txtSPODESVersion.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //核算点数据
                        case 13:
                            txtAccountingPointData.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //计量有功
                        case 14:
                            // Both meter constants are shown as extracted, without StrHexToAsc or
                            // scaling.
                            txtConstant_active.Text = dataFormat.GetDetailData_DLMS(strResult);
                            break;
                        //计量无功
                        case 15:
                            txtConstant_reactive.Text = dataFormat.GetDetailData_DLMS(strResult);
                            break;
                        //设备地址
                        case 16:
                            // A value below 17 or above 999999 lies outside numDeviceAddress's
                            // range, so assigning it throws and ends the read.
                            numDeviceAddress.Value = Convert.ToUInt32(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //工厂出厂固件版本
                        case 17:
                            txtMeterFWInFactory.Text = dataFormat.StrHexToAsc(dataFormat.GetDetailData_DLMS(strResult));
                            break;
                        //名义电压
                        case 18:
                            // The payload is a whole number with two implied decimals: "22000"
                            // times 0.01 gives 220.00, shown as "220.00".
                            txtNominalVoltage.Text = (Convert.ToDecimal(dataFormat.GetDetailData_DLMS(strResult)) * (Decimal)Math.Pow(10, -2)).ToString();
                            break;
                        //名义电流
                        case 19:
                            txtNominalCurrent.Text = (Convert.ToDecimal(dataFormat.GetDetailData_DLMS(strResult)) * (Decimal)Math.Pow(10, -2)).ToString();
                            break;
                        //额定频率
                        case 20:
                            txtNominalFrequency.Text = (Convert.ToDecimal(dataFormat.GetDetailData_DLMS(strResult)) * (Decimal)Math.Pow(10, -2)).ToString();
                            break;
                        //额定最大电流
                        case 21:
                            txtMaximumCurrent.Text = (Convert.ToDecimal(dataFormat.GetDetailData_DLMS(strResult)) * (Decimal)Math.Pow(10, -2)).ToString();
                            break;
                        //供电电压确认
                        case 22:
                            // The same 10^-2 scaling goes into a control limited to 0..600; e.g.
                            // 23000 gives 230.00, and a result above 600 throws.
                            numConfirmedSupplyVoltage.Value = Convert.ToDecimal(dataFormat.GetDetailData_DLMS(strResult)) * (Decimal)Math.Pow(10, -2);
                            break;
                        //无功代码输出
                        case 23:
                            // A payload of "0" selects index 1, the second list entry; any other
                            // payload selects index 0. Write and Export send "00" for index 1.
                            if (dataFormat.GetDetailData_DLMS(strResult) == "0")
                            {
                                this.cbReactive_pulse_output.SelectedIndex = 1;
                            }
                            else
                            {
                                this.cbReactive_pulse_output.SelectedIndex = 0;
                            }
                            break;
                    }
                }
            }
            finally
            {
                // ResetMeter runs before CloseCom on every exit, including a failed handshake, a
                // stop request or an exception from a conversion.
                protocol.ResetMeter();
                protocol.CloseCom();
                // Read is re-enabled even when it ended early, so another read can be started.
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }

        }


        /// <summary>
        /// Sends the checked settable items to the meter; only the seven items in the switch can be
        /// written, each with the data type, OBIS and write mode stored in its Command_UZ row.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Settings and protocol setup repeat the Read handler step by step, with the same
            // sys.cfg keys and fallback values.
            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";

            // 通讯参数
            string portName = ifs.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ifs.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ifs.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ifs.ReadStrValue("Config", "LoopNums", "1"));
            // 停止
            this.stop = false;
            // 通讯
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ifs.ReadStrValue("COM", "RS485", "False"));
            string agreeVer = ifs.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ifs.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ifs.ReadStrValue("Config", "MeterAddr", "");
            string password = ifs.ReadStrValue("Config", "Password", "");

            protocol.SetCom(portName, baudRate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), agreeVer);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;

            string errMsg = "";
            FormatData dataFormat = new FormatData();

            // As in Read, the finally block resets the meter, closes the port and re-enables this
            // button on every exit.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake writes nothing and shows the error dialog.
                if (!protocol.ShakingHand(ref errMsg))
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errMsg));
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // 参数配置
                string Sql = string.Empty;
                // strData is reused for the hex OBIS, sData holds the value text each case sets
                // before the lookup.
                string strData = string.Empty;
                string strResult = string.Empty;
                string sData = string.Empty;

                // 参数配置
                for (int i = 0; i < 7; i++)
                {
                    // DoEvents and the stop check give the same early exit between writes as in
                    // Read; items written before the stop stay written.
                    Application.DoEvents();
                    if (this.stop)
                    {
                        return;
                    }

                    // Indexes 0 to 6 give command IDs 100011, 100018, 100022, 100024, 110021,
                    // 110022 and 110023, the same IDs and order Export uses.
                    UInt32 getvalue = 0x00000000;
                    switch (i)
                    {
                        case 0:
                            {
                                if (!ckResetTime.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100011;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                                // A decimal with no decimal places gives plain digits, e.g. 180
                                // becomes "180".
                                sData = numResetTime.Value.ToString();
                            }
                            break;
                        case 1:
                            {
                                if (!ckAccountingPointData.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100018;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckAccountingPointData.Text + "......");
                                // The typed text, at most 30 characters by the text box limit,
                                // goes through AscToStrHex before packing.
                                sData = dataFormat.AscToStrHex(txtAccountingPointData.Text);
                            }
                            break;
                        case 2:
                            {
                                if (!ckDeviceAddress.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100022;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckDeviceAddress.Text + "......");
                                // The value is always within 17..999999, as the control enforces
                                // that range.
                                sData = numDeviceAddress.Value.ToString();
                            }
                            break;
                        case 3:
                            {
                                if (!ckConfirmedSupplyVoltage.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100024;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckConfirmedSupplyVoltage.Text + "......");
                                // Volts are sent in hundredths: 220.00 becomes "22000". With the
                                // control's maximum of 600 the product is at most 60000, which
                                // fits UInt16; the cast drops any fraction.
                                sData = ((UInt16)(numConfirmedSupplyVoltage.Value * 100)).ToString();

                            }
                            break;
                        case 4:
                            {
                                if (!ckReactive_pulse_output.Checked)
                                {
                                    continue;
                                }
                                getvalue = 110021;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckReactive_pulse_output.Text + "......");
                                // Index 0 sends 0x55.ToString(), which is the decimal text "85";
                                // index 1 sends "00".
                                if (this.cbReactive_pulse_output.SelectedIndex == 0)
                                {
                                    sData = 0x55.ToString();
                                }
                                else
                                {
                                    sData = "00";
                                }

                            }
                            break;
                        case 5:
                            {
                                if (!ck_Enable_second_pulse.Checked)
                                {
                                    continue;
                                }
                                getvalue = 110022;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ck_Enable_second_pulse.Text + "......");

                                // Enable and Disable second pulse carry no value from the screen;
                                // each sends "00" and the two differ only by command ID.
                                sData = "00";

                            }
                            break;
                        case 6:
                            {
                                if (!ck_Disable_second_pulse.Checked)
                                {
                                    continue;
                                }
                                getvalue = 110023;
                                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ck_Disable_second_pulse.Text + "......");

                                sData = "00";

                            }
                            break;
                    }

                    // Same lookup as in Read; an unknown ID skips the item after its caption was
                    // logged.
                    Sql = "Select * From Command_UZ Where CmdID={0}";
                    Sql = string.Format(Sql, getvalue);

                    System.Data.DataTable dtTemp = database.GetTable(Sql);
                    if (dtTemp.Rows.Count == 0)
                    {
                        continue;
                    }

                    // The DataType column tells PackDlmsFormatData how to encode sData;
                    // non-numeric column text throws.
                    int dataType = Convert.ToInt16(dtTemp.Rows[0]["DataType"].ToString());

                    strData = dtTemp.Rows[0]["Obis"].ToString();

                    // 数据标识转换
                    string[] strObis = strData.Split('.');

                    strData = "";
                    for (int k = 0; k < strObis.Length; k++)
                        strData += Convert.ToByte(strObis[k]).ToString("X2");

                    // Built as in Read: ClassID, hex OBIS and Attribute joined.
                    strResult = dtTemp.Rows[0]["ClassID"].ToString() + strData + dtTemp.Rows[0]["Attribute"].ToString();
                    // Write_YN is passed on as WriteOrAction, so the row decides the mode Write
                    // uses for this item.
                    int WriteOrAct = Convert.ToInt16(dtTemp.Rows[0]["Write_YN"].ToString());

                    protocol.WriteOrAction = WriteOrAct;

                    protocol.MeterCmd = strResult;
                    //SetData组数据
                    protocol.WriteData = dataFormat.PackDlmsFormatData(sData, dataType);

                    // A false result logs Failure with the protocol error and moves on; later
                    // items are still written.
                    bool bl = protocol.Write();
                    if (!bl)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds configuration lines for the same seven settable items from the values on screen,
        /// without contacting the meter, and hands them to CfgFile.Save.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData dataFormat = new FormatData();

            // No port is opened here, so the finally block only restores the cursor.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // 生成配置
                ArrayList file = new ArrayList();
                string Sql = string.Empty;
                string strResult = string.Empty;
                string strObis = string.Empty;
                string strData = string.Empty;

                // 参数设置，配置文件
                file.Add("#" + this.Text);
                // Holds the caption of the current item, written as the fourth field of its line.
                string strPayment = "";
                // 参数配置
                for (int i = 0; i < 7; i++)
                {
                    Application.DoEvents();
                    // Export does not clear stop, so it sees whatever value was last left in it.
                    if (this.stop)
                    {
                        return;
                    }

                    // Index order and command IDs match the Write handler, so an exported line
                    // carries the same ID and value encoding a write of that item would send.
                    UInt32 getvalue = 0x00000000;
                    switch (i)
                    {
                        case 0:
                            {
                                if (!ckResetTime.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100011;
                                strData = numResetTime.Value.ToString();
                                strPayment = ckResetTime.Text;
                            }
                            break;
                        case 1:
                            {
                                if (!ckAccountingPointData.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100018;
                                strData = dataFormat.AscToStrHex(txtAccountingPointData.Text);
                                strPayment = ckAccountingPointData.Text;
                            }
                            break;
                        case 2:
                            {
                                if (!ckDeviceAddress.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100022;
                                strData = numDeviceAddress.Value.ToString();
                                strPayment = ckDeviceAddress.Text;
                            }
                            break;
                        case 3:
                            {
                                if (!ckConfirmedSupplyVoltage.Checked)
                                {
                                    continue;
                                }
                                getvalue = 100024;
                                // Hundredths of a volt, as in Write: 220.00 gives "22000".
                                strData = ((UInt16)(numConfirmedSupplyVoltage.Value * 100)).ToString();
                                strPayment = ckConfirmedSupplyVoltage.Text;

                            }
                            break;
                        case 4:
                            {
                                if (!ckReactive_pulse_output.Checked)
                                {
                                    continue;
                                }
                                getvalue = 110021;
                                if (this.cbReactive_pulse_output.SelectedIndex == 0)
                                {
                                    // Same encoding as Write: index 0 gives "85" and index 1 gives
                                    // "00".
                                    strData = 0x55.ToString();
                                }
                                else
                                {
                                    strData = "00";
                                }
                                strPayment = ckReactive_pulse_output.Text;
                            }
                            break;
                        case 5:
                            {
                                if (!ck_Enable_second_pulse.Checked)
                                {
                                    continue;
                                }
                                getvalue = 110022;
                                strData = "00";
                                strPayment = ck_Enable_second_pulse.Text;
                            }
                            break;
                        case 6:
                            {
                                if (!ck_Disable_second_pulse.Checked)
                                {
                                    continue;
                                }
                                getvalue = 110023;
                                strData = "00";
                                strPayment = ck_Disable_second_pulse.Text;
                            }
                            break;
                    }

                    Sql = "Select * From Command_UZ Where CmdID={0}";
                    Sql = string.Format(Sql, getvalue);

                    System.Data.DataTable dtTemp = database.GetTable(Sql);
                    // An ID with no row is skipped, so that item produces no line.
                    if (dtTemp.Rows.Count == 0)
                    {
                        continue;
                    }

                    int dataType = Convert.ToInt16(dtTemp.Rows[0]["DataType"].ToString());

                    strObis = dtTemp.Rows[0]["Obis"].ToString();

                    // 数据标识转换
                    string[] strObis1 = strObis.Split('.');

                    strObis = "";
                    for (int k = 0; k < strObis1.Length; k++)
                        strObis += Convert.ToByte(strObis1[k]).ToString("X2");

                    strResult = dtTemp.Rows[0]["ClassID"].ToString() + strObis + dtTemp.Rows[0]["Attribute"].ToString();
                    // Write_YN is stored as the last field of the line rather than applied.
                    int WriteOrAct = Convert.ToInt16(dtTemp.Rows[0]["Write_YN"].ToString());

                    // 写入配置
                    strData = dataFormat.PackDlmsFormatData(strData, dataType);

                    // Each line reads "#*" + command + "*" + packed data + "*" + caption + "*" +
                    // write mode; together with the title line, every entry starts with "#".
                    file.Add("#*" + strResult + "*" + strData + "*" + strPayment + "*" + WriteOrAct);
                }

                // The list, title line first, goes to CfgFile.Save; with nothing checked it holds
                // only the title line.
                CfgFile cfg = new CfgFile();
                cfg.Save(file);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Copies the Select all state to every visible checkbox in the group box, ckAll included,
        /// where it changes nothing. Boxes hidden in the designer are skipped, so their items are
        /// never selected this way.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb;
            foreach (System.Windows.Forms.Control c in this.gbMeterPara.Controls)
            {
                // The as cast gives null for labels, text boxes, numeric and list controls, which
                // are left alone.
                cb = c as System.Windows.Forms.CheckBox;

                if (cb != null)
                {
                    // Visible is false for boxes hidden in the designer, e.g. ckResetTime,
                    // ckGprsNumber and ckConfirmedSupplyVoltage.
                    if (cb.Visible)
                    {
                        cb.Checked = ckAll.Checked;
                    }
                }
            }
        }
    }
}
