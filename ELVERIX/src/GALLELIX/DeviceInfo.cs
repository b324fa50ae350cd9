/*
 * Reads, writes and exports meter parameters over a DLMS link, each shown as a checkbox paired
 * with a value control. Read and Write both load port and addressing settings from sys.cfg beside
 * the executable, open a DLMS Protocol session, handshake, and then walk a fixed index list. In
 * that list each checked item maps to a CmdID, and the CmdID selects a Command_UZ row whose
 * ClassID, OBIS and Attribute columns are joined into the meter command. Read decodes each reply
 * into its control, Write packs the six writable values with the row's DataType, and Export packs
 * the same six into text lines for CfgFile without touching the meter. The busy flag and the
 * finally blocks keep one session open at a time and reset the meter and close the port when a
 * session ends, early returns included.
 */
using Database;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.GALLELIX
{
    /// <summary>
    /// All meter traffic runs on the UI thread inside the button handlers; Application.DoEvents
    /// between items is what keeps the window repainting and the log updating during a long read.
    /// </summary>
    public class DeviceInfo : System.Windows.Forms.Form
    {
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
        private System.Windows.Forms.TextBox txtNominalVoltage;
        private System.Windows.Forms.CheckBox ckNominalVoltage;
        private System.Windows.Forms.TextBox txtNominalFrequency;
        private System.Windows.Forms.CheckBox ckNominalFrequency;
        private System.Windows.Forms.TextBox txtNominalCurrent;
        private System.Windows.Forms.CheckBox ckNominalCurrent;
        private System.Windows.Forms.TextBox txtMaximumCurrent;
        private System.Windows.Forms.CheckBox ckMaximumCurrent;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtTypeOfPU;
        private System.Windows.Forms.CheckBox ckTypeOfPU;
        private System.Windows.Forms.CheckBox ck_Disable_second_pulse;
        private System.Windows.Forms.CheckBox ck_Enable_second_pulse;
        private System.Windows.Forms.CheckBox ckReactive_pulse_output;
        private System.Windows.Forms.ComboBox cbReactive_pulse_output;
        private System.Windows.Forms.Form main;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Translates UI keys, and also the protocol's ReturnErrorInfo and the handshake's
        /// actualDA, into display text.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Shared converter between DLMS reply hex and display values; Export creates its own
        /// instance instead of using this one.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Only used to show the error dialog after a failed handshake.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Checked before every item in all three loops, and a true value makes the handler return
        /// at once. The shown code resets it to false at the start of Read and Write only; Export
        /// reads it without resetting.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Blocks a second Read or Write while a session is open. DoEvents inside the loops can
        /// deliver another button click, which would otherwise re-enter a handler and build a
        /// second Protocol on the same port. Export does not check it.
        /// </summary>
        private bool busy = false;
        /// <summary>
        /// Source of the Command_UZ rows that turn a CmdID into ClassID, OBIS, Attribute, DataType
        /// and Write_YN.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        // 表类型
        private string _metertype = "";
        /// <summary>
        /// Lives inside gbMeterPara, so the select-all loop visits it too; assigning its own state
        /// back to it changes nothing and raises no second event.
        /// </summary>
        private CheckBox ckAll;

        /// <summary>
        /// Disposes the designer component container only on an explicit dispose; the base Form
        /// then disposes the controls in its Controls tree.
        /// </summary>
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
        /// Builds two columns of checkbox and value pairs: a left column at x=22 and x=272, and a
        /// right column at x=444 and x=712 whose controls, together with the Type of PU pair, start
        /// hidden. Only txtAccountingPointData and the two NumericUpDowns are editable;
        /// txtAccountingPointData takes at most 30 characters. The device address accepts 17 to
        /// 999999 with a default of 100, and the reset time accepts 0 to 999999 with a default of
        /// 180. ckAll is added to gbMeterPara, and the Read, Write and Export buttons sit in the
        /// top panel2.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cbReactive_pulse_output = new System.Windows.Forms.ComboBox();
            this.ck_Disable_second_pulse = new System.Windows.Forms.CheckBox();
            this.ck_Enable_second_pulse = new System.Windows.Forms.CheckBox();
            this.ckReactive_pulse_output = new System.Windows.Forms.CheckBox();
            this.txtTypeOfPU = new System.Windows.Forms.TextBox();
            this.ckTypeOfPU = new System.Windows.Forms.CheckBox();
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
            this.gbMeterPara.Controls.Add(this.txtTypeOfPU);
            this.gbMeterPara.Controls.Add(this.ckTypeOfPU);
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
            this.gbMeterPara.Size = new System.Drawing.Size(846, 537);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cbReactive_pulse_output
            // 
            this.cbReactive_pulse_output.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReactive_pulse_output.FormattingEnabled = true;
            this.cbReactive_pulse_output.Location = new System.Drawing.Point(607, 25);
            this.cbReactive_pulse_output.Name = "cbReactive_pulse_output";
            this.cbReactive_pulse_output.Size = new System.Drawing.Size(82, 22);
            this.cbReactive_pulse_output.TabIndex = 147;
            // 
            // ck_Disable_second_pulse
            // 
            this.ck_Disable_second_pulse.AutoSize = true;
            this.ck_Disable_second_pulse.Location = new System.Drawing.Point(411, 83);
            this.ck_Disable_second_pulse.Name = "ck_Disable_second_pulse";
            this.ck_Disable_second_pulse.Size = new System.Drawing.Size(145, 18);
            this.ck_Disable_second_pulse.TabIndex = 146;
            this.ck_Disable_second_pulse.Text = "Disable second pulse";
            this.ck_Disable_second_pulse.UseVisualStyleBackColor = true;
            // 
            // ck_Enable_second_pulse
            // 
            this.ck_Enable_second_pulse.AutoSize = true;
            this.ck_Enable_second_pulse.Location = new System.Drawing.Point(411, 55);
            this.ck_Enable_second_pulse.Name = "ck_Enable_second_pulse";
            this.ck_Enable_second_pulse.Size = new System.Drawing.Size(140, 18);
            this.ck_Enable_second_pulse.TabIndex = 145;
            this.ck_Enable_second_pulse.Text = "Enable second pulse";
            this.ck_Enable_second_pulse.UseVisualStyleBackColor = true;
            // 
            // ckReactive_pulse_output
            // 
            this.ckReactive_pulse_output.AutoSize = true;
            this.ckReactive_pulse_output.Location = new System.Drawing.Point(411, 27);
            this.ckReactive_pulse_output.Name = "ckReactive_pulse_output";
            this.ckReactive_pulse_output.Size = new System.Drawing.Size(144, 18);
            this.ckReactive_pulse_output.TabIndex = 144;
            this.ckReactive_pulse_output.Text = "Reactive pulse output";
            this.ckReactive_pulse_output.UseVisualStyleBackColor = true;
            // 
            // txtTypeOfPU
            // 
            this.txtTypeOfPU.Location = new System.Drawing.Point(272, 473);
            this.txtTypeOfPU.Name = "txtTypeOfPU";
            this.txtTypeOfPU.ReadOnly = true;
            this.txtTypeOfPU.Size = new System.Drawing.Size(122, 22);
            this.txtTypeOfPU.TabIndex = 143;
            this.txtTypeOfPU.Visible = false;
            // 
            // ckTypeOfPU
            // 
            this.ckTypeOfPU.AutoSize = true;
            this.ckTypeOfPU.Location = new System.Drawing.Point(22, 475);
            this.ckTypeOfPU.Name = "ckTypeOfPU";
            this.ckTypeOfPU.Size = new System.Drawing.Size(81, 18);
            this.ckTypeOfPU.TabIndex = 142;
            this.ckTypeOfPU.Text = "Type of PU";
            this.ckTypeOfPU.UseVisualStyleBackColor = true;
            this.ckTypeOfPU.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(397, 447);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 14);
            this.label5.TabIndex = 141;
            this.label5.Text = "A";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(397, 420);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 14);
            this.label4.TabIndex = 140;
            this.label4.Text = "Hz";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(397, 392);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 14);
            this.label3.TabIndex = 139;
            this.label3.Text = "A";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(397, 364);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 14);
            this.label2.TabIndex = 138;
            this.label2.Text = "V";
            // 
            // txtMaximumCurrent
            // 
            this.txtMaximumCurrent.Location = new System.Drawing.Point(272, 445);
            this.txtMaximumCurrent.Name = "txtMaximumCurrent";
            this.txtMaximumCurrent.ReadOnly = true;
            this.txtMaximumCurrent.Size = new System.Drawing.Size(122, 22);
            this.txtMaximumCurrent.TabIndex = 137;
            // 
            // ckMaximumCurrent
            // 
            this.ckMaximumCurrent.AutoSize = true;
            this.ckMaximumCurrent.Location = new System.Drawing.Point(22, 447);
            this.ckMaximumCurrent.Name = "ckMaximumCurrent";
            this.ckMaximumCurrent.Size = new System.Drawing.Size(121, 18);
            this.ckMaximumCurrent.TabIndex = 136;
            this.ckMaximumCurrent.Text = "Maximum Current";
            this.ckMaximumCurrent.UseVisualStyleBackColor = true;
            // 
            // txtNominalFrequency
            // 
            this.txtNominalFrequency.Location = new System.Drawing.Point(272, 417);
            this.txtNominalFrequency.Name = "txtNominalFrequency";
            this.txtNominalFrequency.ReadOnly = true;
            this.txtNominalFrequency.Size = new System.Drawing.Size(122, 22);
            this.txtNominalFrequency.TabIndex = 135;
            // 
            // ckNominalFrequency
            // 
            this.ckNominalFrequency.AutoSize = true;
            this.ckNominalFrequency.Location = new System.Drawing.Point(22, 419);
            this.ckNominalFrequency.Name = "ckNominalFrequency";
            this.ckNominalFrequency.Size = new System.Drawing.Size(131, 18);
            this.ckNominalFrequency.TabIndex = 134;
            this.ckNominalFrequency.Text = "Nominal Frequency";
            this.ckNominalFrequency.UseVisualStyleBackColor = true;
            // 
            // txtNominalCurrent
            // 
            this.txtNominalCurrent.Location = new System.Drawing.Point(272, 389);
            this.txtNominalCurrent.Name = "txtNominalCurrent";
            this.txtNominalCurrent.ReadOnly = true;
            this.txtNominalCurrent.Size = new System.Drawing.Size(122, 22);
            this.txtNominalCurrent.TabIndex = 133;
            // 
            // ckNominalCurrent
            // 
            this.ckNominalCurrent.AutoSize = true;
            this.ckNominalCurrent.Location = new System.Drawing.Point(22, 391);
            this.ckNominalCurrent.Name = "ckNominalCurrent";
            this.ckNominalCurrent.Size = new System.Drawing.Size(115, 18);
            this.ckNominalCurrent.TabIndex = 132;
            this.ckNominalCurrent.Text = "Nominal Current";
            this.ckNominalCurrent.UseVisualStyleBackColor = true;
            // 
            // txtNominalVoltage
            // 
            this.txtNominalVoltage.Location = new System.Drawing.Point(272, 361);
            this.txtNominalVoltage.Name = "txtNominalVoltage";
            this.txtNominalVoltage.ReadOnly = true;
            this.txtNominalVoltage.Size = new System.Drawing.Size(122, 22);
            this.txtNominalVoltage.TabIndex = 131;
            // 
            // ckNominalVoltage
            // 
            this.ckNominalVoltage.AutoSize = true;
            this.ckNominalVoltage.Location = new System.Drawing.Point(22, 363);
            this.ckNominalVoltage.Name = "ckNominalVoltage";
            this.ckNominalVoltage.Size = new System.Drawing.Size(117, 18);
            this.ckNominalVoltage.TabIndex = 130;
            this.ckNominalVoltage.Text = "Nominal Voltage";
            this.ckNominalVoltage.UseVisualStyleBackColor = true;
            // 
            // txtMeterFWInFactory
            // 
            this.txtMeterFWInFactory.Location = new System.Drawing.Point(272, 333);
            this.txtMeterFWInFactory.Name = "txtMeterFWInFactory";
            this.txtMeterFWInFactory.ReadOnly = true;
            this.txtMeterFWInFactory.Size = new System.Drawing.Size(122, 22);
            this.txtMeterFWInFactory.TabIndex = 129;
            // 
            // ckMeterFWInFactory
            // 
            this.ckMeterFWInFactory.AutoSize = true;
            this.ckMeterFWInFactory.Location = new System.Drawing.Point(22, 335);
            this.ckMeterFWInFactory.Name = "ckMeterFWInFactory";
            this.ckMeterFWInFactory.Size = new System.Drawing.Size(161, 18);
            this.ckMeterFWInFactory.TabIndex = 128;
            this.ckMeterFWInFactory.Text = "Meter firmware in factory";
            this.ckMeterFWInFactory.UseVisualStyleBackColor = true;
            // 
            // ckDeviceAddress
            // 
            this.ckDeviceAddress.AutoSize = true;
            this.ckDeviceAddress.Location = new System.Drawing.Point(22, 306);
            this.ckDeviceAddress.Name = "ckDeviceAddress";
            this.ckDeviceAddress.Size = new System.Drawing.Size(109, 18);
            this.ckDeviceAddress.TabIndex = 127;
            this.ckDeviceAddress.Text = "Device address";
            this.ckDeviceAddress.UseVisualStyleBackColor = true;
            // 
            // numDeviceAddress
            // 
            this.numDeviceAddress.Location = new System.Drawing.Point(272, 305);
            this.numDeviceAddress.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numDeviceAddress.Minimum = new decimal(new int[] { 17, 0, 0, 0 });
            this.numDeviceAddress.Name = "numDeviceAddress";
            this.numDeviceAddress.Size = new System.Drawing.Size(122, 22);
            this.numDeviceAddress.TabIndex = 126;
            this.numDeviceAddress.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // txtConstant_reactive
            // 
            this.txtConstant_reactive.Location = new System.Drawing.Point(272, 277);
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
            this.txtConstant_active.Location = new System.Drawing.Point(272, 249);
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
            this.txtAccountingPointData.Location = new System.Drawing.Point(272, 221);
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
            this.txtSPODESVersion.Location = new System.Drawing.Point(272, 193);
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
            this.txtMeterYear.Location = new System.Drawing.Point(272, 165);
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
            this.txtManufacturerName.Location = new System.Drawing.Point(272, 137);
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
            this.txtMeterFirmware.Location = new System.Drawing.Point(272, 109);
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
            this.label1.Location = new System.Drawing.Point(822, 420);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 108;
            this.label1.Text = "s";
            this.label1.Visible = false;
            // 
            // numResetTime
            // 
            this.numResetTime.Location = new System.Drawing.Point(694, 417);
            this.numResetTime.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numResetTime.Name = "numResetTime";
            this.numResetTime.Size = new System.Drawing.Size(122, 22);
            this.numResetTime.TabIndex = 107;
            this.numResetTime.Value = new decimal(new int[] { 180, 0, 0, 0 });
            this.numResetTime.Visible = false;
            // 
            // ckResetTime
            // 
            this.ckResetTime.AutoSize = true;
            this.ckResetTime.Location = new System.Drawing.Point(444, 419);
            this.ckResetTime.Name = "ckResetTime";
            this.ckResetTime.Size = new System.Drawing.Size(249, 18);
            this.ckResetTime.TabIndex = 106;
            this.ckResetTime.Text = "Reset time of PLC without communication";
            this.ckResetTime.UseVisualStyleBackColor = true;
            this.ckResetTime.Visible = false;
            // 
            // txtGprsNumber
            // 
            this.txtGprsNumber.Location = new System.Drawing.Point(712, 360);
            this.txtGprsNumber.Name = "txtGprsNumber";
            this.txtGprsNumber.ReadOnly = true;
            this.txtGprsNumber.Size = new System.Drawing.Size(122, 22);
            this.txtGprsNumber.TabIndex = 103;
            this.txtGprsNumber.Visible = false;
            // 
            // ckGprsNumber
            // 
            this.ckGprsNumber.AutoSize = true;
            this.ckGprsNumber.Location = new System.Drawing.Point(444, 364);
            this.ckGprsNumber.Name = "ckGprsNumber";
            this.ckGprsNumber.Size = new System.Drawing.Size(149, 18);
            this.ckGprsNumber.TabIndex = 102;
            this.ckGprsNumber.Text = "GPRS Sim-Card number";
            this.ckGprsNumber.UseVisualStyleBackColor = true;
            this.ckGprsNumber.Visible = false;
            // 
            // txtModuleVersion
            // 
            this.txtModuleVersion.Location = new System.Drawing.Point(712, 332);
            this.txtModuleVersion.Name = "txtModuleVersion";
            this.txtModuleVersion.ReadOnly = true;
            this.txtModuleVersion.Size = new System.Drawing.Size(122, 22);
            this.txtModuleVersion.TabIndex = 101;
            this.txtModuleVersion.Visible = false;
            // 
            // ckModuleVersion
            // 
            this.ckModuleVersion.AutoSize = true;
            this.ckModuleVersion.Location = new System.Drawing.Point(444, 336);
            this.ckModuleVersion.Name = "ckModuleVersion";
            this.ckModuleVersion.Size = new System.Drawing.Size(253, 18);
            this.ckModuleVersion.TabIndex = 100;
            this.ckModuleVersion.Text = "Communication module hardware version";
            this.ckModuleVersion.UseVisualStyleBackColor = true;
            this.ckModuleVersion.Visible = false;
            // 
            // txtComFactorySericalNumber
            // 
            this.txtComFactorySericalNumber.Location = new System.Drawing.Point(712, 304);
            this.txtComFactorySericalNumber.Name = "txtComFactorySericalNumber";
            this.txtComFactorySericalNumber.ReadOnly = true;
            this.txtComFactorySericalNumber.Size = new System.Drawing.Size(122, 22);
            this.txtComFactorySericalNumber.TabIndex = 99;
            this.txtComFactorySericalNumber.Visible = false;
            // 
            // ckComFactorySericalNumber
            // 
            this.ckComFactorySericalNumber.AutoSize = true;
            this.ckComFactorySericalNumber.Location = new System.Drawing.Point(444, 308);
            this.ckComFactorySericalNumber.Name = "ckComFactorySericalNumber";
            this.ckComFactorySericalNumber.Size = new System.Drawing.Size(262, 18);
            this.ckComFactorySericalNumber.TabIndex = 98;
            this.ckComFactorySericalNumber.Text = "Communication manufacture serial number";
            this.ckComFactorySericalNumber.UseVisualStyleBackColor = true;
            this.ckComFactorySericalNumber.Visible = false;
            // 
            // txtComSerialNumber
            // 
            this.txtComSerialNumber.Location = new System.Drawing.Point(712, 276);
            this.txtComSerialNumber.Name = "txtComSerialNumber";
            this.txtComSerialNumber.ReadOnly = true;
            this.txtComSerialNumber.Size = new System.Drawing.Size(122, 22);
            this.txtComSerialNumber.TabIndex = 97;
            this.txtComSerialNumber.Visible = false;
            // 
            // ckComSerialNumber
            // 
            this.ckComSerialNumber.AutoSize = true;
            this.ckComSerialNumber.Location = new System.Drawing.Point(444, 278);
            this.ckComSerialNumber.Name = "ckComSerialNumber";
            this.ckComSerialNumber.Size = new System.Drawing.Size(190, 18);
            this.ckComSerialNumber.TabIndex = 96;
            this.ckComSerialNumber.Text = "Communication serial number";
            this.ckComSerialNumber.UseVisualStyleBackColor = true;
            this.ckComSerialNumber.Visible = false;
            // 
            // txtSimCardNumber
            // 
            this.txtSimCardNumber.Location = new System.Drawing.Point(712, 248);
            this.txtSimCardNumber.Name = "txtSimCardNumber";
            this.txtSimCardNumber.ReadOnly = true;
            this.txtSimCardNumber.Size = new System.Drawing.Size(122, 22);
            this.txtSimCardNumber.TabIndex = 93;
            this.txtSimCardNumber.Visible = false;
            // 
            // ckSimCardNumber
            // 
            this.ckSimCardNumber.AutoSize = true;
            this.ckSimCardNumber.Location = new System.Drawing.Point(444, 250);
            this.ckSimCardNumber.Name = "ckSimCardNumber";
            this.ckSimCardNumber.Size = new System.Drawing.Size(165, 18);
            this.ckSimCardNumber.TabIndex = 92;
            this.ckSimCardNumber.Text = "Module Sim-Card Number";
            this.ckSimCardNumber.UseVisualStyleBackColor = true;
            this.ckSimCardNumber.Visible = false;
            // 
            // txtEquipmentIdentifier
            // 
            this.txtEquipmentIdentifier.Location = new System.Drawing.Point(272, 81);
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
            this.txtSerialNumber.Location = new System.Drawing.Point(272, 53);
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
            this.txtDeviceName.Location = new System.Drawing.Point(272, 25);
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
            this.panel1.Size = new System.Drawing.Size(846, 580);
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
            this.panel2.Size = new System.Drawing.Size(846, 43);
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
            this.ClientSize = new System.Drawing.Size(846, 580);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "DeviceInfo";
            this.Text = "Device Information";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviceAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// main is kept as a Form and cast back to Main_GALLELIX for every log line. The
        /// flags only enable Read and Write; Export is always enabled.
        /// </summary>
        public DeviceInfo(Main_GALLELIX m, bool canread, bool canwrite)
        {
            // Must run first, because the Enabled assignments below need the buttons it creates.
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces designer captions with language lookups. Each parameter checkbox uses the key
        /// "CmdUZ" plus the CmdID its handler sends; for example, ckDeviceName uses CmdUZ100001 and
        /// reads command 100001. ckTypeOfPU shares key CmdUZ100003 with ckEquipmentIdentifier.
        /// label1, label3 and label5 keep their designer text.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("DeviceInfo");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("SelectAll");
            ckDeviceName.Text = lang.GetLanguage("CmdUZ100001");
            ckSerialNumber.Text = lang.GetLanguage("CmdUZ100002");
            ckEquipmentIdentifier.Text = lang.GetLanguage("CmdUZ100003");
            ckSimCardNumber.Text = lang.GetLanguage("CmdUZ100004");
            ckComSerialNumber.Text = lang.GetLanguage("CmdUZ100006");
            ckComFactorySericalNumber.Text = lang.GetLanguage("CmdUZ100007");
            ckModuleVersion.Text = lang.GetLanguage("CmdUZ100008");
            ckGprsNumber.Text = lang.GetLanguage("CmdUZ100009");
            ckResetTime.Text = lang.GetLanguage("CmdUZ100011");
            ckMeterFirmware.Text = lang.GetLanguage("CmdUZ100014");
            ckManufacturerName.Text = lang.GetLanguage("CmdUZ100015");
            ckMeterYear.Text = lang.GetLanguage("CmdUZ100016");
            ckSPODESVersion.Text = lang.GetLanguage("CmdUZ100017");
            ckAccountingPointData.Text = lang.GetLanguage("CmdUZ100018");
            ckConstant_active.Text = lang.GetLanguage("CmdUZ100019");
            ckConstant_reactive.Text = lang.GetLanguage("CmdUZ100020");
            ckDeviceAddress.Text = lang.GetLanguage("CmdUZ100022");
            ckMeterFWInFactory.Text = lang.GetLanguage("CmdUZ100023");
            ckNominalVoltage.Text = lang.GetLanguage("CmdUZ300037");
            ckNominalCurrent.Text = lang.GetLanguage("CmdUZ300038");
            ckNominalFrequency.Text = lang.GetLanguage("CmdUZ300039");
            ckMaximumCurrent.Text = lang.GetLanguage("CmdUZ300040");
            ckTypeOfPU.Text = lang.GetLanguage("CmdUZ100003");
            ckReactive_pulse_output.Text = lang.GetLanguage("CmdUZ110021");
            ck_Enable_second_pulse.Text = lang.GetLanguage("CmdUZ110022");
            ck_Disable_second_pulse.Text = lang.GetLanguage("CmdUZ110023");
            label2.Text = lang.GetLanguage("unit_V");
            label4.Text = lang.GetLanguage("unit_Hz");
        }

        /// <summary>
        /// Runs on Load, so the localized title set here is what Export later writes as its header
        /// line.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            // Add order fixes the meaning of the indexes that Read, Write and Export rely on:
            // index 0 holds the "Enable" text and index 1 the "Disnable" text.
            cbReactive_pulse_output.Items.Add(lang.GetLanguage("Enable"));
            cbReactive_pulse_output.Items.Add(lang.GetLanguage("Disnable"));
            // Gives the list a selection before any handler reads SelectedIndex; Read may later
            // overwrite it from the meter.
            cbReactive_pulse_output.SelectedIndex = 0;
        }

        /// <summary>
        /// Handshakes once, then reads every checked item in index order. A failed or missing item
        /// is logged or skipped, and the loop moves on to the next item instead of ending the
        /// session.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Missing keys fall back to the defaults given here: COM1, 1200 baud, 200 sleep, 1500
            // wait, PriAddr 17 and empty strings for meter number, meter address and password.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // 通讯参数从配置文件中读出
            string commPort = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert throws FormatException on a non-numeric setting. This happens before busy is
            // set and before the try, so the form stays usable and there is nothing to clean up.
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNUm = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // 抄读参数
            stop = false;
            // The Protocol is configured completely (port, addresses, password, timings) before
            // ShakingHand uses it; HLSkey is cleared, so only the password from sys.cfg is
            // supplied.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string privateAddr = ini.ReadStrValue("Config", "PriAddr", "17");// 默认17 
            string meterPnAddr = ini.ReadStrValue("Config", "MeterAddr", "");// 增加表通讯地址 V1.2.3.2 201704260956
            string sPassword = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(commPort, baudRate);
            // PadLeft widens one-character addresses, so "1" becomes "01", an empty MeterAddr
            // becomes "00", and "17" stays as is.
            protocol.SetPara(privateAddr.PadLeft(2, '0'), meterPnAddr.PadLeft(2, '0'), meterno);
            protocol.Password = sPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waittingTime;

            // 握手
            string actualDA = "";
            // busy is set inside the try, so the finally clears it on every exit, including the
            // handshake failure and the stop return.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // ShakingHand fills actualDA, which is looked up as a language key for the error
                // dialog; the return below still runs the finally, which resets the meter and
                // closes the port.
                if (!protocol.ShakingHand(ref actualDA))
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(actualDA));
                    return;
                }
                else
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                string sSql = string.Empty;
                string meterCmd = string.Empty;
                int index = 0;
                // The bound of 24 and the two switches keyed by the same index must stay in step:
                // a new item needs a case in the command switch, a case in the decode switch and a
                // larger bound.
                for (; index < 24; index++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (this.stop == true)
                    {
                        return;
                    }
                    int cmdID = 0;

                    // Unchecked items continue before anything is logged. Checked items first log
                    // their label followed by "......", and the Success or Failure text later
                    // finishes that same log line.
                    switch (index)
                    {
                        case 0:
                            if (!ckDeviceName.Checked) { continue; }
                            cmdID = 100001;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckDeviceName.Text + "......");
                            break;
                        case 1:
                            if (!ckSerialNumber.Checked) { continue; }
                            cmdID = 100002;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckSerialNumber.Text + "......");
                            break;
                        case 2:
                            if (!ckEquipmentIdentifier.Checked) { continue; }
                            cmdID = 100003;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckEquipmentIdentifier.Text + "......");
                            break;
                        case 3:
                            if (!ckSimCardNumber.Checked) { continue; }
                            cmdID = 100004;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckSimCardNumber.Text + "......");
                            break;
                        case 4:
                            if (!ckComSerialNumber.Checked) { continue; }
                            cmdID = 100006;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckComSerialNumber.Text + "......");
                            break;
                        case 5:
                            if (!ckComFactorySericalNumber.Checked) { continue; }
                            cmdID = 100007;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckComFactorySericalNumber.Text + "......");
                            break;
                        case 6:
                            if (!ckModuleVersion.Checked) { continue; }
                            cmdID = 100008;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckModuleVersion.Text + "......");
                            break;
                        case 7:
                            if (!ckGprsNumber.Checked) { continue; }
                            cmdID = 100009;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckGprsNumber.Text + "......");
                            break;
                        case 8:
                            if (!ckResetTime.Checked) { continue; }
                            cmdID = 100011;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            break;
                        case 9:
                            if (!ckMeterFirmware.Checked) { continue; }
                            cmdID = 100014;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckMeterFirmware.Text + "......");
                            break;
                        case 10:
                            if (!ckManufacturerName.Checked) { continue; }
                            cmdID = 100015;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckManufacturerName.Text + "......");
                            break;
                        case 11:
                            if (!ckMeterYear.Checked) { continue; }
                            cmdID = 100016;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckMeterYear.Text + "......");
                            break;
                        case 12:
                            if (!ckSPODESVersion.Checked) { continue; }
                            cmdID = 100017;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckSPODESVersion.Text + "......");
                            break;
                        case 13:
                            if (!ckAccountingPointData.Checked) { continue; }
                            cmdID = 100018;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckAccountingPointData.Text + "......");
                            break;
                        case 14:
                            if (!ckConstant_active.Checked) { continue; }
                            cmdID = 100019;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckConstant_active.Text + "......");
                            break;
                        case 15:
                            if (!ckConstant_reactive.Checked) { continue; }
                            cmdID = 100020;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckConstant_reactive.Text + "......");
                            break;
                        case 16:
                            if (!ckDeviceAddress.Checked) { continue; }
                            cmdID = 100022;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckDeviceAddress.Text + "......");
                            break;
                        case 17:
                            if (!ckMeterFWInFactory.Checked) { continue; }
                            cmdID = 100023;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckMeterFWInFactory.Text + "......");
                            break;
                        case 18:
                            if (!ckNominalVoltage.Checked) { continue; }
                            cmdID = 300037;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckNominalVoltage.Text + "......");
                            break;
                        case 19:
                            if (!ckNominalCurrent.Checked) { continue; }
                            cmdID = 300038;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckNominalCurrent.Text + "......");
                            break;
                        case 20:
                            if (!ckNominalFrequency.Checked) { continue; }
                            cmdID = 300039;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckNominalFrequency.Text + "......");
                            break;
                        case 21:
                            if (!ckMaximumCurrent.Checked) { continue; }
                            cmdID = 300040;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckMaximumCurrent.Text + "......");
                            break;
                        case 22:
                            // Index 22 sends command 100003, the same one as index 2, so when both
                            // are checked the meter is asked twice and both fields receive the
                            // same decoded text.
                            if (!ckTypeOfPU.Checked) { continue; }
                            cmdID = 100003;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckTypeOfPU.Text + "......");
                            break;
                        case 23:
                            if (!ckReactive_pulse_output.Checked) { continue; }
                            cmdID = 110021;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckReactive_pulse_output.Text + "......");
                            break;
                    }
                    // Every case either continues or sets a non-zero cmdID, so the query always
                    // names a real command number here.
                    sSql = "Select * From Command_UZ Where CmdID={0}";
                    sSql = string.Format(sSql, cmdID);
                    DataTable dataInfo = database.GetTable(sSql);
                    // With no matching row the item is skipped without a result, leaving its
                    // "......" log line unfinished.
                    if (dataInfo.Rows.Count == 0)
                    {
                        continue;
                    }
                    else
                    {
                        string tmp = "";
                        int intDataType = 0;
                        // The dotted OBIS text is turned into hex byte by byte, so "1.2.3.4.5.255"
                        // becomes "0102030405FF". A part that is not a number from 0 to 255 makes
                        // Convert.ToByte throw.
                        sSql = dataInfo.Rows[0]["Obis"].ToString();
                        cmdID = Convert.ToInt32(dataInfo.Rows[0]["CmdID"].ToString());
                        string[] temps = (sSql).Split('.');
                        sSql = "";
                        for (int i = 0; i < temps.Length; i++)
                            sSql += Convert.ToByte(temps[i]).ToString("X2");
                        // The command is the ClassID text, the OBIS hex and the Attribute text
                        // joined as stored; no padding or validation is applied here, so the table
                        // columns must already be in the form Protocol expects.
                        meterCmd = dataInfo.Rows[0]["ClassID"].ToString() + sSql + dataInfo.Rows[0]["Attribute"].ToString();
                        protocol.MeterCmd = meterCmd;
                        // Read returns the reply text, and a null or empty reply counts as
                        // failure. The translated ReturnErrorInfo is logged and the next item is
                        // tried.
                        sSql = protocol.Read();
                        if (sSql == "" || sSql == null)
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                            continue;
                        }
                        else
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            // GetDetailData_DLMS pulls the value from the reply. Text items go
                            // through StrHexToAsc, the two meter constants are shown as returned,
                            // indexes 8 and 16 go into NumericUpDowns, and indexes 18 to 21 are
                            // scaled.
                            switch (index)
                            {
                                case 0:
                                    txtDeviceName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 1:
                                    txtSerialNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 2:
                                    txtEquipmentIdentifier.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 3:
                                    txtSimCardNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 4:
                                    txtComSerialNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 5:
                                    txtComFactorySericalNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 6:
                                    txtModuleVersion.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 7:
                                    txtGprsNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 8:
                                    // Assigning a NumericUpDown a value outside its Minimum and
                                    // Maximum throws ArgumentOutOfRangeException. For the device
                                    // address that means anything below 17 or above 999999, and
                                    // the exception ends the whole read after the finally runs.
                                    numResetTime.Value = Convert.ToUInt32(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 9:
                                    txtMeterFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 10:
                                    txtManufacturerName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 11:
                                    txtMeterYear.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 12:
                                    txtSPODESVersion.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 13:
                                    txtAccountingPointData.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 14:
                                    txtConstant_active.Text = format.GetDetailData_DLMS(sSql);
                                    break;
                                case 15:
                                    txtConstant_reactive.Text = format.GetDetailData_DLMS(sSql);
                                    break;
                                case 16:
                                    numDeviceAddress.Value = Convert.ToUInt32(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 17:
                                    txtMeterFWInFactory.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 18:
                                    // Scales by 0.01 in decimal arithmetic; a reply value of
                                    // "23000" gives 230.00, shown as "230.00".
                                    txtNominalVoltage.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(sSql)) * (decimal)Math.Pow(10, -2)).ToString();
                                    break;
                                case 19:
                                    txtNominalCurrent.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(sSql)) * (decimal)Math.Pow(10, -2)).ToString();
                                    break;
                                case 20:
                                    txtNominalFrequency.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(sSql)) * (decimal)Math.Pow(10, -2)).ToString();
                                    break;
                                case 21:
                                    txtMaximumCurrent.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(sSql)) * (decimal)Math.Pow(10, -2)).ToString();
                                    break;
                                case 22:
                                    txtTypeOfPU.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sSql));
                                    break;
                                case 23:
                                    // A reply of "0" selects index 1 (disable), and any other
                                    // value selects index 0 (enable).
                                    if (format.GetDetailData_DLMS(sSql) == "0")
                                        cbReactive_pulse_output.SelectedIndex = 1;
                                    else
                                        cbReactive_pulse_output.SelectedIndex = 0;
                                    break;
                            }
                        }
                    }

                }
            }
            finally
            {
                // Resets the meter before closing the port, and both run only after the Protocol
                // has been built, since everything before the try is outside the finally.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Same session setup as Read, but it sends only the six writable items, taking each value
        /// from the form's current controls rather than from a fresh read.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // 通讯参数从配置文件中读出
            string commPort = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNUm = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // 抄读参数
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string privateAddr = ini.ReadStrValue("Config", "PriAddr", "17");// 默认17 
            string meterPnAddr = ini.ReadStrValue("Config", "MeterAddr", "");// 增加表通讯地址 V1.2.3.2 201704260956
            string sPassword = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(commPort, baudRate);
            protocol.SetPara(privateAddr.PadLeft(2, '0'), meterPnAddr.PadLeft(2, '0'), meterno);
            protocol.Password = sPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waittingTime;

            // 握手
            string actualDA = "";
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref actualDA))
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(actualDA));
                    return;
                }
                else
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                string sSql = string.Empty;
                string meterCmd = string.Empty;
                string strWriteData = string.Empty;
                // Only indexes 0 to 5 exist here, and their order differs from Read: the reset
                // time, accounting point data, device address, reactive pulse output and the two
                // second-pulse actions.
                int index = 0;
                // 仅写这6项
                for (; index < 6; index++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (this.stop == true)
                    {
                        return;
                    }
                    int cmdID = 0;

                    switch (index)
                    {
                        case 0:
                            if (!ckResetTime.Checked) { continue; }
                            cmdID = 100011;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            // Value.ToString gives plain digits such as "180" because both
                            // NumericUpDowns show no decimal places.
                            strWriteData = numResetTime.Value.ToString();
                            break;
                        case 1:
                            if (!ckAccountingPointData.Checked) { continue; }
                            cmdID = 100018;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckAccountingPointData.Text + "......");
                            // The accounting point text is hex-encoded with AscToStrHex before
                            // packing; its length is capped at 30 characters by the text box.
                            strWriteData = format.AscToStrHex(txtAccountingPointData.Text);
                            break;
                        case 2:
                            if (!ckDeviceAddress.Checked) { continue; }
                            cmdID = 100022;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckDeviceAddress.Text + "......");
                            strWriteData = numDeviceAddress.Value.ToString();
                            break;
                        case 3:
                            if (!ckReactive_pulse_output.Checked) { continue; }
                            cmdID = 110021;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ckReactive_pulse_output.Text + "......");
                            // Combo index 0 sends the constant 0x55 and index 1 sends "00";
                            // PackDlmsFormatData then encodes whichever string results.
                            if (cbReactive_pulse_output.SelectedIndex == 0)
                                strWriteData = (0x55).ToString();
                            else
                                strWriteData = "00";
                            break;
                        case 4:
                            if (!ck_Enable_second_pulse.Checked) { continue; }
                            cmdID = 110022;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ck_Enable_second_pulse.Text + "......");
                            // Both second-pulse items send "00", so the command row chosen by
                            // cmdID, not the data, decides which action the meter gets.
                            strWriteData = "00";
                            break;
                        case 5:
                            if (!ck_Disable_second_pulse.Checked) { continue; }
                            cmdID = 110023;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, ck_Disable_second_pulse.Text + "......");
                            strWriteData = "00";
                            break;
                    }
                    sSql = "Select * From Command_UZ Where CmdID={0}";
                    sSql = string.Format(sSql, cmdID);
                    DataTable dataInfo = database.GetTable(sSql);
                    if (dataInfo.Rows.Count == 0)
                    {
                        // 未找到
                        continue;
                    }
                    else
                    {
                        // DataType and Write_YN are parsed with Convert.ToInt16; a blank or
                        // non-numeric column throws, and only the finally cleanup runs.
                        int intDataType = Convert.ToInt16(dataInfo.Rows[0]["DataType"].ToString());
                        sSql = dataInfo.Rows[0]["Obis"].ToString();
                        string[] temps = (sSql).Split('.');
                        sSql = "";
                        for (int i = 0; i < temps.Length; i++)
                            sSql += Convert.ToByte(temps[i]).ToString("X2");
                        meterCmd = dataInfo.Rows[0]["ClassID"].ToString() + sSql + dataInfo.Rows[0]["Attribute"].ToString();
                        // The row's Write_YN value tells Protocol how to send this command and
                        // must be set before Write is called.
                        protocol.WriteOrAction = Convert.ToInt16(dataInfo.Rows[0]["Write_YN"].ToString());
                        protocol.MeterCmd = meterCmd;
                        // Encodes the value according to the row's DataType, so the same text can
                        // produce different frames for different commands.
                        protocol.WriteData = format.PackDlmsFormatData(strWriteData, intDataType);
                        // A failed write is logged with the translated error, and the loop goes on
                        // to the next checked item.
                        if (!protocol.Write())
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        }
                        else
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Builds the same six items as Write from the current control values but saves them
        /// through CfgFile instead of opening a port, so it needs no handshake and ignores the busy
        /// flag.
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {
            // This local FormatData hides the form's format field for the rest of the handler.
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList data = new ArrayList();
                string sSql = string.Empty;
                string meterCmd = string.Empty;
                string strWriteData = string.Empty;
                // The first entry is "#" followed by the form title, which after Load is the
                // localized DeviceInfo text.
                data.Add("#" + this.Text);
                string descr = "";
                int index = 0;
                // Index order and values match btnWriteMeter_Click, so an item changed in one
                // handler must be changed in the other for an export to describe the same writes.
                for (; index < 6; index++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (this.stop == true)
                    {
                        return;
                    }
                    int cmdID = 0;

                    switch (index)
                    {
                        case 0:
                            if (!ckResetTime.Checked) { continue; }
                            cmdID = 100011;
                            strWriteData = numResetTime.Value.ToString();
                            descr = ckResetTime.Text;
                            break;
                        case 1:
                            if (!ckAccountingPointData.Checked) { continue; }
                            cmdID = 100018;
                            strWriteData = format.AscToStrHex(txtAccountingPointData.Text);
                            descr = ckAccountingPointData.Text;
                            break;
                        case 2:
                            if (!ckDeviceAddress.Checked) { continue; }
                            cmdID = 100022;
                            strWriteData = numDeviceAddress.Value.ToString();
                            descr = ckDeviceAddress.Text;
                            break;
                        case 3:
                            if (!ckReactive_pulse_output.Checked) { continue; }
                            cmdID = 110021;
                            if (cbReactive_pulse_output.SelectedIndex == 0)
                                strWriteData = (0x55).ToString();
                            else
                                strWriteData = "00";
                            descr = ckReactive_pulse_output.Text;
                            break;
                        case 4:
                            if (!ck_Enable_second_pulse.Checked) { continue; }
                            cmdID = 110022;
                            strWriteData = "00";
                            descr = ck_Enable_second_pulse.Text;
                            break;
                        case 5:
                            if (!ck_Disable_second_pulse.Checked) { continue; }
                            cmdID = 110023;
                            strWriteData = "00";
                            descr = ck_Disable_second_pulse.Text;
                            break;
                    }
                    sSql = "Select * From Command_UZ Where CmdID={0}";
                    sSql = string.Format(sSql, cmdID);
                    DataTable dataInfo = database.GetTable(sSql);
                    // As in Write, an item with no Command_UZ row produces no line, so the export
                    // can hold fewer lines than there are checked items.
                    if (dataInfo.Rows.Count == 0)
                    {
                        continue;
                    }
                    else
                    {
                        int intDataType = Convert.ToInt16(dataInfo.Rows[0]["DataType"].ToString());
                        sSql = dataInfo.Rows[0]["Obis"].ToString();
                        string[] temps = (sSql).Split('.');
                        sSql = "";
                        for (int i = 0; i < temps.Length; i++)
                            sSql += Convert.ToByte(temps[i]).ToString("X2");
                        meterCmd = dataInfo.Rows[0]["ClassID"].ToString() + sSql + dataInfo.Rows[0]["Attribute"].ToString();
                        int write_YN = Convert.ToInt16(dataInfo.Rows[0]["Write_YN"].ToString());
                        strWriteData = format.PackDlmsFormatData(strWriteData, intDataType);
                        // Each item becomes "#*" plus the command, the packed data, the localized
                        // label and the Write_YN number, separated by '*'; a '*' inside the label
                        // would add an extra field to that line.
                        data.Add("#*" + meterCmd + "*" + strWriteData + "*" + descr + "*" + write_YN);
                    }
                }
                // Saving happens only after the loop finishes; an early return on stop or an
                // exception skips it, so nothing is saved.
                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(data);
            }
            finally
            {
                // Export never touches the port, so restoring the cursor is its only cleanup.
                this.Cursor = Cursors.Default;
            }
        }

        #region 全选
        /// <summary>
        /// Copies the Select all state onto every visible checkbox in gbMeterPara; none of those
        /// boxes has a CheckedChanged handler, so the loop starts no reads or writes.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                // The Visible filter leaves the hidden right-column items and Type of PU
                // unchanged, so select all never queues them for Read, Write or Export.
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }
        #endregion
    }
}
