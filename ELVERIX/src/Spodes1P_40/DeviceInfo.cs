/*
 * Reads a set of identity and rating values from a meter over DLMS, writes a few settable ones
 * back, and exports the writable selections to a configuration file. Every action is driven by
 * checkboxes: each handler walks a fixed index list, skips unticked entries, looks up that entry's
 * CmdID row in the Command_UZ table, and builds a command string from the row's ClassID, OBIS code
 * and Attribute. Read and write open a serial session from settings in sys.cfg, handshake once,
 * run the selected commands one after another, and log progress through the owning
 * Main_Spodes1P_40 window. Both always reset the meter and close the port in a finally block.
 * Export builds the same command strings and packed data but never opens the port.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using ELVERIX;
using Protocol;
using Dial;
#pragma warning disable 0108
#pragma warning disable 0114
namespace ELVERIX.Spodes1P_40
{
	/// <summary>
	/// Dialog with one checkbox per meter value, mostly paired with a read-only text box or numeric
	/// box that shows the value. Only the accounting point text box, the two numeric boxes and the
	/// reactive pulse combo hold user input that the write and export handlers send. Many of the
	/// controls on the right-hand side are hidden in the designer, so the user cannot tick them,
	/// and the select-all box skips them.
	/// </summary>
	public class DeviceInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox ckAll;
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
		/// <summary>
		/// Designer container released in Dispose; it stays null unless the designer adds
		/// components to it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Translates the fixed keys used for captions, log messages and error texts into the
		/// current UI language.
		/// </summary>
		private Language lang = new Language();
		/// <summary>
		/// Each handler creates its own local FormatData that hides this field, so the handlers
		/// never use this instance.
		/// </summary>
		private FormatData format = new FormatData();
		/// <summary>
		/// Shows the error dialog after a failed handshake.
		/// </summary>
		private MyDlg dlg = new MyDlg();
		/// <summary>
		/// Checked before every command in the read, write and export loops; when it is true the
		/// loop returns at once. Read and write clear it on entry, but export does not.
		/// </summary>
		bool stop = false;
		/// <summary>
		/// Looks up Command_UZ rows by CmdID; the kind of database comes from DatabaseFunc.Kind
		/// when the form is constructed.
		/// </summary>
		private Database.DatabaseTool database=new Database.DatabaseTool(DatabaseFunc.Kind);
		private string _metertype = "";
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
		private System.Windows.Forms.TextBox txtDeviceID;
		private System.Windows.Forms.CheckBox ckDeviceID;
		private System.Windows.Forms.TextBox txtHDFirmware;
		private System.Windows.Forms.CheckBox ckIHDFirmware;
		/// <summary>
		/// Held as Form but cast to Main_Spodes1P_40 at every log call; the constructor only
		/// accepts that type, so the casts hold.
		/// </summary>
		private Form main;

		/// <summary>
		/// The two flags enable or disable the read and write buttons for the form's lifetime,
		/// since no other code here changes them. Export stays enabled either way.
		/// </summary>
		public DeviceInfo(Main_Spodes1P_40 m, bool canread, bool canwrite)
		{
            
            // Must run first, because the buttons set on the next lines are created inside it.
            InitializeComponent();

            this.main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form disposes the controls and the window handle.
			base.Dispose( disposing );
		}

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.txtDeviceID = new System.Windows.Forms.TextBox();
            this.ckDeviceID = new System.Windows.Forms.CheckBox();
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
            this.txtHDFirmware = new System.Windows.Forms.TextBox();
            this.ckIHDFirmware = new System.Windows.Forms.CheckBox();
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
            this.ckAll.Location = new System.Drawing.Point(12, 49);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(71, 18);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // txtDeviceID
            // 
            this.txtDeviceID.Location = new System.Drawing.Point(288, 519);
            this.txtDeviceID.Name = "txtDeviceID";
            this.txtDeviceID.ReadOnly = true;
            this.txtDeviceID.Size = new System.Drawing.Size(122, 22);
            this.txtDeviceID.TabIndex = 149;
            // 
            // ckDeviceID
            // 
            this.ckDeviceID.AutoSize = true;
            this.ckDeviceID.Location = new System.Drawing.Point(38, 521);
            this.ckDeviceID.Name = "ckDeviceID";
            this.ckDeviceID.Size = new System.Drawing.Size(77, 18);
            this.ckDeviceID.TabIndex = 148;
            this.ckDeviceID.Text = "Device ID";
            this.ckDeviceID.UseVisualStyleBackColor = true;
            // 
            // cbReactive_pulse_output
            // 
            this.cbReactive_pulse_output.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReactive_pulse_output.FormattingEnabled = true;
            this.cbReactive_pulse_output.Location = new System.Drawing.Point(681, 71);
            this.cbReactive_pulse_output.Name = "cbReactive_pulse_output";
            this.cbReactive_pulse_output.Size = new System.Drawing.Size(122, 22);
            this.cbReactive_pulse_output.TabIndex = 147;
            this.cbReactive_pulse_output.Visible = false;
            // 
            // ck_Disable_second_pulse
            // 
            this.ck_Disable_second_pulse.AutoSize = true;
            this.ck_Disable_second_pulse.Location = new System.Drawing.Point(485, 129);
            this.ck_Disable_second_pulse.Name = "ck_Disable_second_pulse";
            this.ck_Disable_second_pulse.Size = new System.Drawing.Size(145, 18);
            this.ck_Disable_second_pulse.TabIndex = 146;
            this.ck_Disable_second_pulse.Text = "Disable second pulse";
            this.ck_Disable_second_pulse.UseVisualStyleBackColor = true;
            this.ck_Disable_second_pulse.Visible = false;
            // 
            // ck_Enable_second_pulse
            // 
            this.ck_Enable_second_pulse.AutoSize = true;
            this.ck_Enable_second_pulse.Location = new System.Drawing.Point(485, 101);
            this.ck_Enable_second_pulse.Name = "ck_Enable_second_pulse";
            this.ck_Enable_second_pulse.Size = new System.Drawing.Size(140, 18);
            this.ck_Enable_second_pulse.TabIndex = 145;
            this.ck_Enable_second_pulse.Text = "Enable second pulse";
            this.ck_Enable_second_pulse.UseVisualStyleBackColor = true;
            this.ck_Enable_second_pulse.Visible = false;
            // 
            // ckReactive_pulse_output
            // 
            this.ckReactive_pulse_output.AutoSize = true;
            this.ckReactive_pulse_output.Location = new System.Drawing.Point(485, 73);
            this.ckReactive_pulse_output.Name = "ckReactive_pulse_output";
            this.ckReactive_pulse_output.Size = new System.Drawing.Size(144, 18);
            this.ckReactive_pulse_output.TabIndex = 144;
            this.ckReactive_pulse_output.Text = "Reactive pulse output";
            this.ckReactive_pulse_output.UseVisualStyleBackColor = true;
            this.ckReactive_pulse_output.Visible = false;
            // 
            // txtTypeOfPU
            // 
            this.txtTypeOfPU.Location = new System.Drawing.Point(704, 293);
            this.txtTypeOfPU.Name = "txtTypeOfPU";
            this.txtTypeOfPU.ReadOnly = true;
            this.txtTypeOfPU.Size = new System.Drawing.Size(122, 22);
            this.txtTypeOfPU.TabIndex = 143;
            this.txtTypeOfPU.Visible = false;
            // 
            // ckTypeOfPU
            // 
            this.ckTypeOfPU.AutoSize = true;
            this.ckTypeOfPU.Location = new System.Drawing.Point(454, 295);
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
            this.label5.Location = new System.Drawing.Point(413, 493);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 14);
            this.label5.TabIndex = 141;
            this.label5.Text = "A";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(413, 466);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 14);
            this.label4.TabIndex = 140;
            this.label4.Text = "Hz";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(413, 438);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 14);
            this.label3.TabIndex = 139;
            this.label3.Text = "A";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(413, 410);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 14);
            this.label2.TabIndex = 138;
            this.label2.Text = "V";
            // 
            // txtMaximumCurrent
            // 
            this.txtMaximumCurrent.Location = new System.Drawing.Point(288, 491);
            this.txtMaximumCurrent.Name = "txtMaximumCurrent";
            this.txtMaximumCurrent.ReadOnly = true;
            this.txtMaximumCurrent.Size = new System.Drawing.Size(122, 22);
            this.txtMaximumCurrent.TabIndex = 137;
            // 
            // ckMaximumCurrent
            // 
            this.ckMaximumCurrent.AutoSize = true;
            this.ckMaximumCurrent.Location = new System.Drawing.Point(38, 493);
            this.ckMaximumCurrent.Name = "ckMaximumCurrent";
            this.ckMaximumCurrent.Size = new System.Drawing.Size(121, 18);
            this.ckMaximumCurrent.TabIndex = 136;
            this.ckMaximumCurrent.Text = "Maximum Current";
            this.ckMaximumCurrent.UseVisualStyleBackColor = true;
            // 
            // txtNominalFrequency
            // 
            this.txtNominalFrequency.Location = new System.Drawing.Point(288, 463);
            this.txtNominalFrequency.Name = "txtNominalFrequency";
            this.txtNominalFrequency.ReadOnly = true;
            this.txtNominalFrequency.Size = new System.Drawing.Size(122, 22);
            this.txtNominalFrequency.TabIndex = 135;
            // 
            // ckNominalFrequency
            // 
            this.ckNominalFrequency.AutoSize = true;
            this.ckNominalFrequency.Location = new System.Drawing.Point(38, 465);
            this.ckNominalFrequency.Name = "ckNominalFrequency";
            this.ckNominalFrequency.Size = new System.Drawing.Size(131, 18);
            this.ckNominalFrequency.TabIndex = 134;
            this.ckNominalFrequency.Text = "Nominal Frequency";
            this.ckNominalFrequency.UseVisualStyleBackColor = true;
            // 
            // txtNominalCurrent
            // 
            this.txtNominalCurrent.Location = new System.Drawing.Point(288, 435);
            this.txtNominalCurrent.Name = "txtNominalCurrent";
            this.txtNominalCurrent.ReadOnly = true;
            this.txtNominalCurrent.Size = new System.Drawing.Size(122, 22);
            this.txtNominalCurrent.TabIndex = 133;
            // 
            // ckNominalCurrent
            // 
            this.ckNominalCurrent.AutoSize = true;
            this.ckNominalCurrent.Location = new System.Drawing.Point(38, 437);
            this.ckNominalCurrent.Name = "ckNominalCurrent";
            this.ckNominalCurrent.Size = new System.Drawing.Size(115, 18);
            this.ckNominalCurrent.TabIndex = 132;
            this.ckNominalCurrent.Text = "Nominal Current";
            this.ckNominalCurrent.UseVisualStyleBackColor = true;
            // 
            // txtNominalVoltage
            // 
            this.txtNominalVoltage.Location = new System.Drawing.Point(288, 407);
            this.txtNominalVoltage.Name = "txtNominalVoltage";
            this.txtNominalVoltage.ReadOnly = true;
            this.txtNominalVoltage.Size = new System.Drawing.Size(122, 22);
            this.txtNominalVoltage.TabIndex = 131;
            // 
            // ckNominalVoltage
            // 
            this.ckNominalVoltage.AutoSize = true;
            this.ckNominalVoltage.Location = new System.Drawing.Point(38, 409);
            this.ckNominalVoltage.Name = "ckNominalVoltage";
            this.ckNominalVoltage.Size = new System.Drawing.Size(117, 18);
            this.ckNominalVoltage.TabIndex = 130;
            this.ckNominalVoltage.Text = "Nominal Voltage";
            this.ckNominalVoltage.UseVisualStyleBackColor = true;
            // 
            // txtMeterFWInFactory
            // 
            this.txtMeterFWInFactory.Location = new System.Drawing.Point(288, 379);
            this.txtMeterFWInFactory.Name = "txtMeterFWInFactory";
            this.txtMeterFWInFactory.ReadOnly = true;
            this.txtMeterFWInFactory.Size = new System.Drawing.Size(122, 22);
            this.txtMeterFWInFactory.TabIndex = 129;
            // 
            // ckMeterFWInFactory
            // 
            this.ckMeterFWInFactory.AutoSize = true;
            this.ckMeterFWInFactory.Location = new System.Drawing.Point(38, 381);
            this.ckMeterFWInFactory.Name = "ckMeterFWInFactory";
            this.ckMeterFWInFactory.Size = new System.Drawing.Size(161, 18);
            this.ckMeterFWInFactory.TabIndex = 128;
            this.ckMeterFWInFactory.Text = "Meter firmware in factory";
            this.ckMeterFWInFactory.UseVisualStyleBackColor = true;
            // 
            // ckDeviceAddress
            // 
            this.ckDeviceAddress.AutoSize = true;
            this.ckDeviceAddress.Location = new System.Drawing.Point(38, 352);
            this.ckDeviceAddress.Name = "ckDeviceAddress";
            this.ckDeviceAddress.Size = new System.Drawing.Size(109, 18);
            this.ckDeviceAddress.TabIndex = 127;
            this.ckDeviceAddress.Text = "Device address";
            this.ckDeviceAddress.UseVisualStyleBackColor = true;
            // 
            // numDeviceAddress
            // 
            this.numDeviceAddress.Location = new System.Drawing.Point(288, 351);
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
            this.txtConstant_reactive.Location = new System.Drawing.Point(288, 323);
            this.txtConstant_reactive.Name = "txtConstant_reactive";
            this.txtConstant_reactive.ReadOnly = true;
            this.txtConstant_reactive.Size = new System.Drawing.Size(122, 22);
            this.txtConstant_reactive.TabIndex = 124;
            // 
            // ckConstant_reactive
            // 
            this.ckConstant_reactive.AutoSize = true;
            this.ckConstant_reactive.Location = new System.Drawing.Point(38, 325);
            this.ckConstant_reactive.Name = "ckConstant_reactive";
            this.ckConstant_reactive.Size = new System.Drawing.Size(210, 18);
            this.ckConstant_reactive.TabIndex = 123;
            this.ckConstant_reactive.Text = "Meter constant for reactive energy";
            this.ckConstant_reactive.UseVisualStyleBackColor = true;
            // 
            // txtConstant_active
            // 
            this.txtConstant_active.Location = new System.Drawing.Point(288, 295);
            this.txtConstant_active.Name = "txtConstant_active";
            this.txtConstant_active.ReadOnly = true;
            this.txtConstant_active.Size = new System.Drawing.Size(122, 22);
            this.txtConstant_active.TabIndex = 122;
            // 
            // ckConstant_active
            // 
            this.ckConstant_active.AutoSize = true;
            this.ckConstant_active.Location = new System.Drawing.Point(38, 297);
            this.ckConstant_active.Name = "ckConstant_active";
            this.ckConstant_active.Size = new System.Drawing.Size(199, 18);
            this.ckConstant_active.TabIndex = 121;
            this.ckConstant_active.Text = "Meter constant for active energy";
            this.ckConstant_active.UseVisualStyleBackColor = true;
            // 
            // txtAccountingPointData
            // 
            this.txtAccountingPointData.Location = new System.Drawing.Point(288, 267);
            this.txtAccountingPointData.MaxLength = 30;
            this.txtAccountingPointData.Name = "txtAccountingPointData";
            this.txtAccountingPointData.Size = new System.Drawing.Size(122, 22);
            this.txtAccountingPointData.TabIndex = 120;
            // 
            // ckAccountingPointData
            // 
            this.ckAccountingPointData.AutoSize = true;
            this.ckAccountingPointData.Location = new System.Drawing.Point(38, 269);
            this.ckAccountingPointData.Name = "ckAccountingPointData";
            this.ckAccountingPointData.Size = new System.Drawing.Size(144, 18);
            this.ckAccountingPointData.TabIndex = 119;
            this.ckAccountingPointData.Text = "Accounting Point Data";
            this.ckAccountingPointData.UseVisualStyleBackColor = true;
            // 
            // txtSPODESVersion
            // 
            this.txtSPODESVersion.Location = new System.Drawing.Point(288, 239);
            this.txtSPODESVersion.Name = "txtSPODESVersion";
            this.txtSPODESVersion.ReadOnly = true;
            this.txtSPODESVersion.Size = new System.Drawing.Size(122, 22);
            this.txtSPODESVersion.TabIndex = 118;
            // 
            // ckSPODESVersion
            // 
            this.ckSPODESVersion.AutoSize = true;
            this.ckSPODESVersion.Location = new System.Drawing.Point(38, 241);
            this.ckSPODESVersion.Name = "ckSPODESVersion";
            this.ckSPODESVersion.Size = new System.Drawing.Size(180, 18);
            this.ckSPODESVersion.TabIndex = 117;
            this.ckSPODESVersion.Text = "SPODES specification version";
            this.ckSPODESVersion.UseVisualStyleBackColor = true;
            // 
            // txtMeterYear
            // 
            this.txtMeterYear.Location = new System.Drawing.Point(288, 211);
            this.txtMeterYear.Name = "txtMeterYear";
            this.txtMeterYear.ReadOnly = true;
            this.txtMeterYear.Size = new System.Drawing.Size(122, 22);
            this.txtMeterYear.TabIndex = 116;
            // 
            // ckMeterYear
            // 
            this.ckMeterYear.AutoSize = true;
            this.ckMeterYear.Location = new System.Drawing.Point(38, 213);
            this.ckMeterYear.Name = "ckMeterYear";
            this.ckMeterYear.Size = new System.Drawing.Size(170, 18);
            this.ckMeterYear.TabIndex = 115;
            this.ckMeterYear.Text = "Meter year of manufacture";
            this.ckMeterYear.UseVisualStyleBackColor = true;
            // 
            // txtManufacturerName
            // 
            this.txtManufacturerName.Location = new System.Drawing.Point(288, 183);
            this.txtManufacturerName.Name = "txtManufacturerName";
            this.txtManufacturerName.ReadOnly = true;
            this.txtManufacturerName.Size = new System.Drawing.Size(122, 22);
            this.txtManufacturerName.TabIndex = 114;
            // 
            // ckManufacturerName
            // 
            this.ckManufacturerName.AutoSize = true;
            this.ckManufacturerName.Location = new System.Drawing.Point(38, 185);
            this.ckManufacturerName.Name = "ckManufacturerName";
            this.ckManufacturerName.Size = new System.Drawing.Size(133, 18);
            this.ckManufacturerName.TabIndex = 113;
            this.ckManufacturerName.Text = "Manufacturer name";
            this.ckManufacturerName.UseVisualStyleBackColor = true;
            // 
            // txtMeterFirmware
            // 
            this.txtMeterFirmware.Location = new System.Drawing.Point(288, 155);
            this.txtMeterFirmware.Name = "txtMeterFirmware";
            this.txtMeterFirmware.ReadOnly = true;
            this.txtMeterFirmware.Size = new System.Drawing.Size(122, 22);
            this.txtMeterFirmware.TabIndex = 112;
            // 
            // ckMeterFirmware
            // 
            this.ckMeterFirmware.AutoSize = true;
            this.ckMeterFirmware.Location = new System.Drawing.Point(38, 157);
            this.ckMeterFirmware.Name = "ckMeterFirmware";
            this.ckMeterFirmware.Size = new System.Drawing.Size(174, 18);
            this.ckMeterFirmware.TabIndex = 111;
            this.ckMeterFirmware.Text = "Firmware Version for meter";
            this.ckMeterFirmware.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(841, 574);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 108;
            this.label1.Text = "s";
            this.label1.Visible = false;
            // 
            // numResetTime
            // 
            this.numResetTime.Location = new System.Drawing.Point(713, 571);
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
            this.ckResetTime.Location = new System.Drawing.Point(463, 573);
            this.ckResetTime.Name = "ckResetTime";
            this.ckResetTime.Size = new System.Drawing.Size(249, 18);
            this.ckResetTime.TabIndex = 106;
            this.ckResetTime.Text = "Reset time of PLC without communication";
            this.ckResetTime.UseVisualStyleBackColor = true;
            this.ckResetTime.Visible = false;
            // 
            // txtGprsNumber
            // 
            this.txtGprsNumber.Location = new System.Drawing.Point(731, 514);
            this.txtGprsNumber.Name = "txtGprsNumber";
            this.txtGprsNumber.ReadOnly = true;
            this.txtGprsNumber.Size = new System.Drawing.Size(122, 22);
            this.txtGprsNumber.TabIndex = 103;
            this.txtGprsNumber.Visible = false;
            // 
            // ckGprsNumber
            // 
            this.ckGprsNumber.AutoSize = true;
            this.ckGprsNumber.Location = new System.Drawing.Point(463, 518);
            this.ckGprsNumber.Name = "ckGprsNumber";
            this.ckGprsNumber.Size = new System.Drawing.Size(149, 18);
            this.ckGprsNumber.TabIndex = 102;
            this.ckGprsNumber.Text = "GPRS Sim-Card number";
            this.ckGprsNumber.UseVisualStyleBackColor = true;
            this.ckGprsNumber.Visible = false;
            // 
            // txtModuleVersion
            // 
            this.txtModuleVersion.Location = new System.Drawing.Point(731, 486);
            this.txtModuleVersion.Name = "txtModuleVersion";
            this.txtModuleVersion.ReadOnly = true;
            this.txtModuleVersion.Size = new System.Drawing.Size(122, 22);
            this.txtModuleVersion.TabIndex = 101;
            this.txtModuleVersion.Visible = false;
            // 
            // ckModuleVersion
            // 
            this.ckModuleVersion.AutoSize = true;
            this.ckModuleVersion.Location = new System.Drawing.Point(463, 490);
            this.ckModuleVersion.Name = "ckModuleVersion";
            this.ckModuleVersion.Size = new System.Drawing.Size(253, 18);
            this.ckModuleVersion.TabIndex = 100;
            this.ckModuleVersion.Text = "Communication module hardware version";
            this.ckModuleVersion.UseVisualStyleBackColor = true;
            this.ckModuleVersion.Visible = false;
            // 
            // txtComFactorySericalNumber
            // 
            this.txtComFactorySericalNumber.Location = new System.Drawing.Point(731, 458);
            this.txtComFactorySericalNumber.Name = "txtComFactorySericalNumber";
            this.txtComFactorySericalNumber.ReadOnly = true;
            this.txtComFactorySericalNumber.Size = new System.Drawing.Size(122, 22);
            this.txtComFactorySericalNumber.TabIndex = 99;
            this.txtComFactorySericalNumber.Visible = false;
            // 
            // ckComFactorySericalNumber
            // 
            this.ckComFactorySericalNumber.AutoSize = true;
            this.ckComFactorySericalNumber.Location = new System.Drawing.Point(463, 462);
            this.ckComFactorySericalNumber.Name = "ckComFactorySericalNumber";
            this.ckComFactorySericalNumber.Size = new System.Drawing.Size(262, 18);
            this.ckComFactorySericalNumber.TabIndex = 98;
            this.ckComFactorySericalNumber.Text = "Communication manufacture serial number";
            this.ckComFactorySericalNumber.UseVisualStyleBackColor = true;
            this.ckComFactorySericalNumber.Visible = false;
            // 
            // txtComSerialNumber
            // 
            this.txtComSerialNumber.Location = new System.Drawing.Point(731, 430);
            this.txtComSerialNumber.Name = "txtComSerialNumber";
            this.txtComSerialNumber.ReadOnly = true;
            this.txtComSerialNumber.Size = new System.Drawing.Size(122, 22);
            this.txtComSerialNumber.TabIndex = 97;
            this.txtComSerialNumber.Visible = false;
            // 
            // ckComSerialNumber
            // 
            this.ckComSerialNumber.AutoSize = true;
            this.ckComSerialNumber.Location = new System.Drawing.Point(463, 432);
            this.ckComSerialNumber.Name = "ckComSerialNumber";
            this.ckComSerialNumber.Size = new System.Drawing.Size(190, 18);
            this.ckComSerialNumber.TabIndex = 96;
            this.ckComSerialNumber.Text = "Communication serial number";
            this.ckComSerialNumber.UseVisualStyleBackColor = true;
            this.ckComSerialNumber.Visible = false;
            // 
            // txtSimCardNumber
            // 
            this.txtSimCardNumber.Location = new System.Drawing.Point(731, 402);
            this.txtSimCardNumber.Name = "txtSimCardNumber";
            this.txtSimCardNumber.ReadOnly = true;
            this.txtSimCardNumber.Size = new System.Drawing.Size(122, 22);
            this.txtSimCardNumber.TabIndex = 93;
            this.txtSimCardNumber.Visible = false;
            // 
            // ckSimCardNumber
            // 
            this.ckSimCardNumber.AutoSize = true;
            this.ckSimCardNumber.Location = new System.Drawing.Point(463, 404);
            this.ckSimCardNumber.Name = "ckSimCardNumber";
            this.ckSimCardNumber.Size = new System.Drawing.Size(165, 18);
            this.ckSimCardNumber.TabIndex = 92;
            this.ckSimCardNumber.Text = "Module Sim-Card Number";
            this.ckSimCardNumber.UseVisualStyleBackColor = true;
            this.ckSimCardNumber.Visible = false;
            // 
            // txtEquipmentIdentifier
            // 
            this.txtEquipmentIdentifier.Location = new System.Drawing.Point(288, 127);
            this.txtEquipmentIdentifier.Name = "txtEquipmentIdentifier";
            this.txtEquipmentIdentifier.ReadOnly = true;
            this.txtEquipmentIdentifier.Size = new System.Drawing.Size(122, 22);
            this.txtEquipmentIdentifier.TabIndex = 91;
            // 
            // ckEquipmentIdentifier
            // 
            this.ckEquipmentIdentifier.AutoSize = true;
            this.ckEquipmentIdentifier.Location = new System.Drawing.Point(38, 129);
            this.ckEquipmentIdentifier.Name = "ckEquipmentIdentifier";
            this.ckEquipmentIdentifier.Size = new System.Drawing.Size(203, 18);
            this.ckEquipmentIdentifier.TabIndex = 90;
            this.ckEquipmentIdentifier.Text = "Device ID 2: Equipment identifier";
            this.ckEquipmentIdentifier.UseVisualStyleBackColor = true;
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Location = new System.Drawing.Point(288, 99);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.ReadOnly = true;
            this.txtSerialNumber.Size = new System.Drawing.Size(122, 22);
            this.txtSerialNumber.TabIndex = 89;
            // 
            // ckSerialNumber
            // 
            this.ckSerialNumber.AutoSize = true;
            this.ckSerialNumber.Location = new System.Drawing.Point(38, 101);
            this.ckSerialNumber.Name = "ckSerialNumber";
            this.ckSerialNumber.Size = new System.Drawing.Size(169, 18);
            this.ckSerialNumber.TabIndex = 88;
            this.ckSerialNumber.Text = "Device ID 1: Serial number";
            this.ckSerialNumber.UseVisualStyleBackColor = true;
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Location = new System.Drawing.Point(288, 71);
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.ReadOnly = true;
            this.txtDeviceName.Size = new System.Drawing.Size(122, 22);
            this.txtDeviceName.TabIndex = 87;
            // 
            // ckDeviceName
            // 
            this.ckDeviceName.AutoSize = true;
            this.ckDeviceName.Location = new System.Drawing.Point(38, 73);
            this.ckDeviceName.Name = "ckDeviceName";
            this.ckDeviceName.Size = new System.Drawing.Size(174, 18);
            this.ckDeviceName.TabIndex = 86;
            this.ckDeviceName.Text = "COSEM logical device name";
            this.ckDeviceName.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.txtHDFirmware);
            this.panel1.Controls.Add(this.ckIHDFirmware);
            this.panel1.Controls.Add(this.cbReactive_pulse_output);
            this.panel1.Controls.Add(this.txtDeviceID);
            this.panel1.Controls.Add(this.ck_Disable_second_pulse);
            this.panel1.Controls.Add(this.ck_Enable_second_pulse);
            this.panel1.Controls.Add(this.ckDeviceID);
            this.panel1.Controls.Add(this.ckReactive_pulse_output);
            this.panel1.Controls.Add(this.txtTypeOfPU);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.ckTypeOfPU);
            this.panel1.Controls.Add(this.ckAll);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.ckDeviceName);
            this.panel1.Controls.Add(this.numResetTime);
            this.panel1.Controls.Add(this.txtDeviceName);
            this.panel1.Controls.Add(this.ckResetTime);
            this.panel1.Controls.Add(this.ckSerialNumber);
            this.panel1.Controls.Add(this.txtGprsNumber);
            this.panel1.Controls.Add(this.txtSerialNumber);
            this.panel1.Controls.Add(this.ckGprsNumber);
            this.panel1.Controls.Add(this.ckEquipmentIdentifier);
            this.panel1.Controls.Add(this.txtModuleVersion);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.ckModuleVersion);
            this.panel1.Controls.Add(this.txtEquipmentIdentifier);
            this.panel1.Controls.Add(this.txtComFactorySericalNumber);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.ckComFactorySericalNumber);
            this.panel1.Controls.Add(this.ckMeterFirmware);
            this.panel1.Controls.Add(this.txtComSerialNumber);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.ckComSerialNumber);
            this.panel1.Controls.Add(this.txtMeterFirmware);
            this.panel1.Controls.Add(this.txtSimCardNumber);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.ckSimCardNumber);
            this.panel1.Controls.Add(this.ckManufacturerName);
            this.panel1.Controls.Add(this.txtMaximumCurrent);
            this.panel1.Controls.Add(this.txtManufacturerName);
            this.panel1.Controls.Add(this.ckMaximumCurrent);
            this.panel1.Controls.Add(this.ckMeterYear);
            this.panel1.Controls.Add(this.txtNominalFrequency);
            this.panel1.Controls.Add(this.txtMeterYear);
            this.panel1.Controls.Add(this.ckNominalFrequency);
            this.panel1.Controls.Add(this.ckSPODESVersion);
            this.panel1.Controls.Add(this.txtNominalCurrent);
            this.panel1.Controls.Add(this.txtSPODESVersion);
            this.panel1.Controls.Add(this.ckNominalCurrent);
            this.panel1.Controls.Add(this.ckAccountingPointData);
            this.panel1.Controls.Add(this.txtNominalVoltage);
            this.panel1.Controls.Add(this.txtAccountingPointData);
            this.panel1.Controls.Add(this.ckNominalVoltage);
            this.panel1.Controls.Add(this.ckConstant_active);
            this.panel1.Controls.Add(this.txtMeterFWInFactory);
            this.panel1.Controls.Add(this.txtConstant_active);
            this.panel1.Controls.Add(this.ckMeterFWInFactory);
            this.panel1.Controls.Add(this.ckConstant_reactive);
            this.panel1.Controls.Add(this.ckDeviceAddress);
            this.panel1.Controls.Add(this.txtConstant_reactive);
            this.panel1.Controls.Add(this.numDeviceAddress);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(915, 642);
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
            this.panel2.Size = new System.Drawing.Size(915, 43);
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
            // txtHDFirmware
            // 
            this.txtHDFirmware.Location = new System.Drawing.Point(288, 547);
            this.txtHDFirmware.Name = "txtHDFirmware";
            this.txtHDFirmware.ReadOnly = true;
            this.txtHDFirmware.Size = new System.Drawing.Size(122, 22);
            this.txtHDFirmware.TabIndex = 170;
            // 
            // ckIHDFirmware
            // 
            this.ckIHDFirmware.AutoSize = true;
            this.ckIHDFirmware.Location = new System.Drawing.Point(38, 549);
            this.ckIHDFirmware.Name = "ckIHDFirmware";
            this.ckIHDFirmware.Size = new System.Drawing.Size(139, 18);
            this.ckIHDFirmware.TabIndex = 169;
            this.ckIHDFirmware.Text = "IHD software version";
            this.ckIHDFirmware.UseVisualStyleBackColor = true;
            // 
            // DeviceInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(915, 642);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "DeviceInfo";
            this.Text = "Device Information";
            this.Load += new System.EventHandler(this.MDPara_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numDeviceAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Replaces the designer captions with translated ones. Most checkbox keys are "CmdUZ"
        /// followed by the same number used as that checkbox's CmdID in the read loop, e.g.
        /// ckDeviceName uses CmdUZ100001 and reads CmdID 100001.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("SelectAll");
            this.Text = lang.GetLanguage("DeviceInfo");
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

            // These four captions belong to controls hidden in the designer, so they only show if
            // those controls are made visible.
            ckTypeOfPU.Text = lang.GetLanguage("CmdUZ100003");
            ckReactive_pulse_output.Text = lang.GetLanguage("CmdUZ110021");
            ck_Enable_second_pulse.Text = lang.GetLanguage("CmdUZ110022");
            ck_Disable_second_pulse.Text = lang.GetLanguage("CmdUZ110023");

            // Device ID and IHD firmware are visible rows at the bottom of the left column.
            ckDeviceID.Text = lang.GetLanguage("CmdUZ100040");
            ckIHDFirmware.Text = lang.GetLanguage("CmdUZ110024");
        }

        /// <summary>
        /// Wired to the form's Load event, so captions and combo items are in place before the user
        /// can click anything.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            this.GetLocalLanguage();

            // Item order matters: index 0 means enable and index 1 means disable in both the read
            // decoding and the write encoding below.
            cbReactive_pulse_output.Items.Add(lang.GetLanguage("Enable"));
            cbReactive_pulse_output.Items.Add(lang.GetLanguage("Disnable"));
            // Setting the index needs the two items added above; on an empty list it would throw
            // ArgumentOutOfRangeException.
            cbReactive_pulse_output.SelectedIndex = 0;

        }

        /// <summary>
        /// Reads every ticked value from the meter in a fixed order and shows each result in its
        /// control. One failed command is logged and skipped, and the loop goes on with the next
        /// one.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // Connection settings come from sys.cfg next to the executable; each ReadStrValue call
            // gives the third argument when the key is missing.
            IniFiles.IniFiles l_inifile = new IniFiles.IniFiles();
            l_inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string ComName = l_inifile.ReadStrValue("COM", "COM", "COM1");
            // These conversions sit outside the try block, so a non-numeric value in sys.cfg
            // throws FormatException before the cursor or button state is changed.
            Int32 ComBaudRate = System.Convert.ToInt32(l_inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = System.Convert.ToInt32(l_inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = System.Convert.ToInt32(l_inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            // Parsed here, but this handler does not use it afterwards.
            uint LoopNums = System.Convert.ToUInt32(l_inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            // Convert.ToBoolean accepts only "True" or "False" in any case and throws on other
            // text.
            protocol.RS485 = System.Convert.ToBoolean(l_inifile.ReadStrValue("COM", "RS485", Boolean.FalseString));
            string metertype = l_inifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = l_inifile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = l_inifile.ReadStrValue("Config", "MeterAddr", "");
            string password = l_inifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(ComName, ComBaudRate);
            // Addresses are left-padded to at least two characters: "1" becomes "01", "17" stays
            // "17", and a missing MeterAddr ("") becomes "00".
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), metertype);
            protocol.Password = password;
            // No HLS key is set, so the session relies only on the configured password.
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string ErrorInfo = "";
            FormatData format = new FormatData();
            // The finally block runs on every exit path, including the early returns after a
            // failed handshake or a stop, and also when an exception is thrown.
            try
            {
                // Disabling only this button keeps the handler from being clicked again while the
                // loop is pumping messages through DoEvents.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("\r{0}......", lang.GetLanguage("ShakeHand")));
                // One handshake opens the session for all commands that follow. A failure is
                // logged in red with the protocol's error key and also shown in a dialog.
                if (!protocol.ShakingHand(ref ErrorInfo))
                {
                    ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(lang.GetLanguage(ErrorInfo));
                    // Returning here still runs the finally block, so the meter is reset and the
                    // port closed even when no command was sent.
                    return;
                }
                ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmdInfo = string.Empty;
                string cmd = string.Empty;
                // Indices 0 to 25 map one-to-one to the cases of both switches below; adding a
                // value means adding a case to each switch and raising this bound.
                for (int i = 0; i < 26; i++)
                {
                    // Lets the window repaint and the log update between commands, because the
                    // serial exchange runs on the UI thread.
                    Application.DoEvents();
                    if (stop) return;

                    // Every case either sets CmdID or continues, so for indices 0 to 25 the query
                    // never runs with 0.
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            // A continue inside the switch applies to the enclosing for loop:
                            // unticked values skip the database query and the meter exchange.
                            if (ckDeviceName.Checked == false) continue;
                            CmdID = 100001;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckDeviceName.Text));
                            break;
                        case 1:
                            if (ckSerialNumber.Checked == false) continue;
                            CmdID = 100002;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckSerialNumber.Text));
                            break;
                        case 2:
                            if (ckEquipmentIdentifier.Checked == false) continue;
                            CmdID = 100003;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckEquipmentIdentifier.Text));
                            break;
                        case 3:
                            if (ckSimCardNumber.Checked == false) continue;
                            CmdID = 100004;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckSimCardNumber.Text));
                            break;
                        case 4:
                            if (ckComSerialNumber.Checked == false) continue;
                            CmdID = 100006;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckComSerialNumber.Text));
                            break;
                        case 5:
                            if (ckComFactorySericalNumber.Checked == false) continue;
                            CmdID = 100007;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckComFactorySericalNumber.Text));
                            break;
                        case 6:
                            if (ckModuleVersion.Checked == false) continue;
                            CmdID = 100008;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckModuleVersion.Text));
                            break;
                        case 7:
                            if (ckGprsNumber.Checked == false) continue;
                            CmdID = 100009;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckGprsNumber.Text));
                            break;
                        case 8:
                            if (ckResetTime.Checked == false) continue;
                            CmdID = 100011;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckResetTime.Text));
                            break;
                        case 9:
                            if (ckMeterFirmware.Checked == false) continue;
                            CmdID = 100014;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckMeterFirmware.Text));
                            break;
                        case 10:
                            if (ckManufacturerName.Checked == false) continue;
                            CmdID = 100015;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckManufacturerName.Text));
                            break;
                        case 11:
                            if (ckMeterYear.Checked == false) continue;
                            CmdID = 100016;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckMeterYear.Text));
                            break;
                        case 12:
                            if (ckSPODESVersion.Checked == false) continue;
                            CmdID = 100017;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckSPODESVersion.Text));
                            break;
                        case 13:
                            if (ckAccountingPointData.Checked == false) continue;
                            CmdID = 100018;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckAccountingPointData.Text));
                            break;
                        case 14:
                            if (ckConstant_active.Checked == false) continue;
                            CmdID = 100019;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckConstant_active.Text));
                            break;
                        case 15:
                            if (ckConstant_reactive.Checked == false) continue;
                            CmdID = 100020;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckConstant_reactive.Text));
                            break;
                        case 16:
                            if (ckDeviceAddress.Checked == false) continue;
                            CmdID = 100022;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckDeviceAddress.Text));
                            break;
                        case 17:
                            if (ckMeterFWInFactory.Checked == false) continue;
                            CmdID = 100023;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckMeterFWInFactory.Text));
                            break;
                        case 18:
                            if (ckNominalVoltage.Checked == false) continue;
                            CmdID = 300037;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckNominalVoltage.Text));
                            break;
                        case 19:
                            if (ckNominalCurrent.Checked == false) continue;
                            CmdID = 300038;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckNominalCurrent.Text));
                            break;
                        case 20:
                            if (ckNominalFrequency.Checked == false) continue;
                            CmdID = 300039;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckNominalFrequency.Text));
                            break;
                        case 21:
                            if (ckMaximumCurrent.Checked == false) continue;
                            CmdID = 300040;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckMaximumCurrent.Text));
                            break;
                        case 22:
                            if (ckTypeOfPU.Checked == false) continue;
                            CmdID = 100003;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckTypeOfPU.Text));
                            break;
                        case 23:
                            if (ckReactive_pulse_output.Checked == false) continue;
                            CmdID = 110021;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckReactive_pulse_output.Text));
                            break;
                        
                        case 24:
                            // Device ID uses CmdID 100040 and, unlike the other string values, is
                            // shown without StrHexToAsc below.
                            if (ckDeviceID.Checked == false) continue;
                            CmdID = 100040;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckDeviceID.Text));
                            break;
                        case 25:
                            if (ckIHDFirmware.Checked == false) continue;
                            CmdID = 110024;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("{0}......", ckIHDFirmware.Text));
                            break;
                    }
                    // CmdID is an int, so the formatted query holds only digits.
                    cmdInfo = "Select * From Command_UZ Where CmdID={0}";
                    cmdInfo = string.Format(cmdInfo, CmdID);
                    DataTable dt = database.GetTable(cmdInfo);
                    // With no matching row the value is skipped silently; the label already logged
                    // above stays without a Success or Failure suffix.
                    if (dt.Rows.Count == 0) continue;

                    // Not used in the read path; the write and export paths read the DataType
                    // column instead.
                    int dataType = 0;
                    // The OBIS code is stored as dotted decimal text, e.g. "0.0.96.1.0.255".
                    cmdInfo = dt.Rows[0]["Obis"].ToString();
                    // Parsed from the row but not used afterwards; the loop keeps its own CmdID.
                    int cmdID = System.Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] splitstr = cmdInfo.Split('.');
                    cmdInfo = "";
                    // Each dotted part becomes two hex digits: "0.0.96.1.0.255" gives "00", "00",
                    // "60", "01", "00", "FF", i.e. "0000600100FF". A part above 255 throws
                    // OverflowException and non-numeric text throws FormatException; neither is
                    // caught here.
                    for (int k = 0; k < splitstr.Length; k++) cmdInfo += System.Convert.ToByte(splitstr[k]).ToString("X2");
                    // The three parts are joined with no separators, so ClassID and Attribute must
                    // already be stored in the exact text form the protocol expects. For example
                    // "1" + "0000600100FF" + "2" gives "10000600100FF2".
                    cmd = dt.Rows[0]["ClassID"].ToString() + cmdInfo + dt.Rows[0]["Attribute"].ToString();
                    // The command is set on the shared protocol object right before Read, which
                    // sends it within the session opened by the handshake.
                    protocol.MeterCmd = cmd;
                    // The raw response is kept in cmdInfo and decoded in the second switch by the
                    // same index i.
                    cmdInfo = protocol.Read();
                    // A null or empty response counts as failure; the protocol's error key is
                    // logged and the loop moves to the next value.
                    if (cmdInfo == "" || cmdInfo == null)
                    {
                        ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Decodes the response for the same index chosen in the first switch.
                    // String-like values pass the extracted data through StrHexToAsc, numeric ones
                    // are converted, and a few are shown as extracted.
                    switch (i)
                    {
                        case 0:
                            txtDeviceName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 1:
                            txtSerialNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 2:
                            txtEquipmentIdentifier.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 3:
                            txtSimCardNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 4:
                            txtComSerialNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 5:
                            txtComFactorySericalNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 6:
                            txtModuleVersion.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 7:
                            txtGprsNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 8:
                            // Assigning a NumericUpDown value outside its Minimum to Maximum range
                            // (0 to 999999 here) throws ArgumentOutOfRangeException, which ends
                            // the handler after the finally block runs.
                            numResetTime.Value = System.Convert.ToUInt32(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 9:
                            txtMeterFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 10:
                            txtManufacturerName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 11:
                            txtMeterYear.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 12:
                            txtSPODESVersion.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 13:
                            txtAccountingPointData.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 14:
                            // The meter constants are shown exactly as GetDetailData_DLMS returns
                            // them, with no scaling or text conversion.
                            txtConstant_active.Text = format.GetDetailData_DLMS(cmdInfo);
                            break;
                        case 15:
                            txtConstant_reactive.Text = format.GetDetailData_DLMS(cmdInfo);
                            break;
                        case 16:
                            // numDeviceAddress only accepts 17 to 999999, so a value read outside
                            // that range throws ArgumentOutOfRangeException and the remaining
                            // values are not read.
                            numDeviceAddress.Value = System.Convert.ToUInt32(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 17:
                            txtMeterFWInFactory.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 18:
                            // The raw integer is scaled by 10^-2: a reading of "23000" becomes
                            // 23000 × 0.01 = 230.00 and is shown as "230.00". The same scaling is
                            // applied to nominal current, frequency and maximum current.
                            txtNominalVoltage.Text = (System.Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)System.Math.Pow(10, -2)).ToString();
                            break;
                        case 19:
                            txtNominalCurrent.Text = (System.Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)System.Math.Pow(10, -2)).ToString();
                            break;
                        case 20:
                            txtNominalFrequency.Text = (System.Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)System.Math.Pow(10, -2)).ToString();
                            break;
                        case 21:
                            txtMaximumCurrent.Text = (System.Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)System.Math.Pow(10, -2)).ToString();
                            break;
                        case 22:
                            txtTypeOfPU.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 23:
                            // A raw "0" selects index 1 (disable); any other value selects index 0
                            // (enable), matching the item order set in the Load handler.
                            if (format.GetDetailData_DLMS(cmdInfo) == "0") cbReactive_pulse_output.SelectedIndex = 1;
                            else cbReactive_pulse_output.SelectedIndex = 0;
                            break;
                        
                        case 24:
                            // Shown as extracted, without StrHexToAsc.
                            txtDeviceID.Text = format.GetDetailData_DLMS(cmdInfo);
                            break;
                        case 25:
                            txtHDFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                    }

                }
            }
            finally
            {
                // Runs after every path through the try block, so the meter session is reset and
                // the serial port released before the cursor and button are restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes the ticked settable values to the meter over one session. The steps match the
        /// read handler, but it uses a separate six-entry list, packs each value by its DataType,
        /// and sends it as a write or an action according to the row's Write_YN column.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            IniFiles.IniFiles l_inifile = new IniFiles.IniFiles();
            l_inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string ComName = l_inifile.ReadStrValue("COM", "COM", "COM1"); 
            Int32 ComBaudRate = System.Convert.ToInt32(l_inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = System.Convert.ToInt32(l_inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = System.Convert.ToInt32(l_inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            // Parsed here, but this handler does not use it afterwards.
            uint LoopNums = System.Convert.ToUInt32(l_inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = System.Convert.ToBoolean(l_inifile.ReadStrValue("COM", "RS485", Boolean.FalseString));
            string metertype = l_inifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = l_inifile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = l_inifile.ReadStrValue("Config", "MeterAddr", "");
            string password = l_inifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(ComName, ComBaudRate);
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), metertype);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string ErrorInfo = "";
            FormatData format = new FormatData();
            try
            {
                // Only the write button is disabled during the run; DoEvents below keeps the
                // window responsive.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, string.Format("\r{0}......",lang.GetLanguage("ShakeHand")));
                if (!protocol.ShakingHand(ref ErrorInfo))
                {
                    ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(lang.GetLanguage(ErrorInfo));
                    // Returning here still runs the finally block that resets the meter and closes
                    // the port.
                    return;
                }
                ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmdInfo = string.Empty;
                string cmd = string.Empty;
                string writestr = string.Empty;
                // Only these six entries can be written; the read-only values shown elsewhere on
                // the form are never sent.
                for (int i = 0; i < 6; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckResetTime.Checked == false) continue;
                            CmdID = 100011;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            // The decimal value becomes plain text, e.g. 180 gives "180", before
                            // PackDlmsFormatData encodes it by the row's DataType.
                            writestr = numResetTime.Value.ToString();
                            break;
                        case 1:
                            if (ckAccountingPointData.Checked == false) continue;
                            CmdID = 100018;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, ckAccountingPointData.Text + "......");
                            // The user's accounting point text (at most 30 characters, set by the
                            // text box) is turned into hex text by AscToStrHex before packing.
                            writestr = format.AscToStrHex(txtAccountingPointData.Text);
                            break;
                        case 2:
                            if (ckDeviceAddress.Checked == false) continue;
                            CmdID = 100022;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, ckDeviceAddress.Text + "......");
                            writestr = numDeviceAddress.Value.ToString();
                            break;
                        case 3:
                            if (ckReactive_pulse_output.Checked == false) continue;
                            CmdID = 110021;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, ckReactive_pulse_output.Text + "......");
                            // (0x55).ToString() gives the decimal text "85", so index 0 (enable)
                            // passes "85" to PackDlmsFormatData and index 1 (disable) passes "00".
                            if (cbReactive_pulse_output.SelectedIndex == 0)  writestr = (0x55).ToString();
                            else writestr = "00";
                            break;
                        case 4:
                            if (ck_Enable_second_pulse.Checked == false) continue;
                            CmdID = 110022;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, ck_Enable_second_pulse.Text + "......");
                            // The enable and disable second-pulse entries always send "00"; which
                            // one runs is decided only by the checkbox, i.e. by CmdID 110022 or
                            // 110023.
                            writestr = "00";
                            break;
                        case 5:
                            if (ck_Disable_second_pulse.Checked == false) continue;
                            CmdID = 110023;
                            ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, ck_Disable_second_pulse.Text + "......");
                            writestr = "00";
                            break;

                    }
                    // Same lookup as in the read path; a missing row skips the entry with only its
                    // label logged.
                    cmdInfo = "Select * From Command_UZ Where CmdID={0}";
                    cmdInfo = string.Format(cmdInfo, CmdID);
                    DataTable dt = database.GetTable(cmdInfo);
                    if (dt.Rows.Count == 0) continue;

                    // Unlike the read path, the DataType and Write_YN columns are needed here; an
                    // empty or non-numeric value makes Convert.ToInt16 throw and ends the handler
                    // after the finally block.
                    int dataType = System.Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmdInfo = dt.Rows[0]["Obis"].ToString();
                    string[] splitstr = cmdInfo.Split('.');
                    cmdInfo = "";
                    // Same dotted-decimal to hex conversion as in the read handler, e.g.
                    // "0.0.96.1.0.255" gives "0000600100FF".
                    for (int k = 0; k < splitstr.Length; k++) cmdInfo += System.Convert.ToByte(splitstr[k]).ToString("X2");
                    cmd = dt.Rows[0]["ClassID"].ToString() + cmdInfo + dt.Rows[0]["Attribute"].ToString();
                    int write_yn = System.Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // Write_YN is passed straight to the protocol, so the database row decides how
                    // the command is sent for this entry.
                    protocol.WriteOrAction = write_yn;
                    protocol.MeterCmd = cmd;
                    // The value is packed by the row's DataType; the same text can pack
                    // differently for different data types.
                    protocol.WriteData = format.PackDlmsFormatData(writestr, dataType);
                    // A false result is logged with the protocol's error key and the loop goes on
                    // with the next ticked entry.
                    bool bl = protocol.Write();
                    if (bl == false)
                    {
                        ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else ((Main_Spodes1P_40)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // As in the read handler, this always runs after the try block, so the port is
                // closed even after a failure or an exception.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a configuration file from the same six writable entries without talking to the
        /// meter. Each ticked entry becomes one line holding the command string, the packed data,
        /// the label and the Write_YN value, which is enough to replay the write later.
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Lines are collected in order and passed to CfgFile in one Save call at the end.
                ArrayList write = new ArrayList();
                string cmdInfo = string.Empty;
                string cmd = string.Empty;
                string writestr = string.Empty;
                // The first line is "#" followed by the form's current, translated title.
                write.Add("#" + this.Text);
                string text = "";
                for (int i = 0; i < 6; i++)
                {
                    Application.DoEvents();
                    // Returning here skips the Save call, so nothing is written; the finally block
                    // still restores the cursor.
                    if (stop) return;

                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckResetTime.Checked == false) continue;
                            CmdID = 100011;
                            writestr = numResetTime.Value.ToString();
                            // The checkbox caption goes into the line so the saved entry can be
                            // named without a database lookup.
                            text = ckResetTime.Text;
                            break;
                        case 1:
                            if (ckAccountingPointData.Checked == false) continue;
                            CmdID = 100018;
                            writestr = format.AscToStrHex(txtAccountingPointData.Text);
                            text = ckAccountingPointData.Text;
                            break;
                        case 2:
                            if (ckDeviceAddress.Checked == false) continue;
                            CmdID = 100022;
                            writestr = numDeviceAddress.Value.ToString();
                            text = ckDeviceAddress.Text;
                            break;
                        case 3:
                            if (ckReactive_pulse_output.Checked == false) continue;
                            CmdID = 110021;
                            // Same encoding as the write handler: index 0 stores the packed form
                            // of "85", index 1 the packed form of "00".
                            if (cbReactive_pulse_output.SelectedIndex == 0) writestr = (0x55).ToString();
                            else writestr = "00";
                            text = ckReactive_pulse_output.Text;
                            break;
                        case 4:
                            if (ck_Enable_second_pulse.Checked == false) continue;
                            CmdID = 110022;
                            writestr = "00";
                            text = ck_Enable_second_pulse.Text;
                            break;
                        case 5:
                            if (ck_Disable_second_pulse.Checked == false) continue;
                            CmdID = 110023;
                            writestr = "00";
                            text = ck_Disable_second_pulse.Text;
                            break;
                    }
                    cmdInfo = "Select * From Command_UZ Where CmdID={0}";
                    cmdInfo = string.Format(cmdInfo, CmdID);
                    DataTable dt = database.GetTable(cmdInfo);
                    // A missing row leaves the entry out of the file without any message, since
                    // export does not log.
                    if (dt.Rows.Count == 0) continue;

                    int dataType = System.Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmdInfo = dt.Rows[0]["Obis"].ToString();
                    string[] splitstr = cmdInfo.Split('.');
                    cmdInfo = "";
                    for (int k = 0; k < splitstr.Length; k++) cmdInfo += System.Convert.ToByte(splitstr[k]).ToString("X2");
                    // Same command string as the write path builds, so a saved line and a direct
                    // write address the same object and attribute.
                    cmd = dt.Rows[0]["ClassID"].ToString() + cmdInfo + dt.Rows[0]["Attribute"].ToString();
                    int write_yn = System.Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // writestr is replaced by its packed form, so the file holds exactly the data
                    // the write handler would send.
                    writestr = format.PackDlmsFormatData(writestr, dataType);
                    // Line format is "#*" + command + "*" + packed data + "*" + label + "*" +
                    // Write_YN, e.g. "#*10000600100FF2*<packed>*Device address*1" for an address
                    // row with Write_YN 1.
                    write.Add("#*" + cmd + "*" + writestr + "*" + text + "*" + write_yn);
                }
                CfgFile file = new CfgFile();
                // Save runs even when nothing was ticked, in which case the list holds only the
                // title line.
                file.Save(write);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the select-all state to the checkboxes placed directly in panel1. Buttons and
        /// labels are skipped by the type test, and panel2 holds no checkboxes.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, System.EventArgs e)
        {
            foreach (Control c in panel1.Controls)
            {
                CheckBox ck = c as CheckBox;
                // Hidden checkboxes are left as they are, so values hidden in the designer are
                // never ticked by select-all. The loop also reaches ckAll itself, but assigning
                // its current state raises no second CheckedChanged event.
                if ((ck != null) && ck.Visible) ck.Checked = ckAll.Checked;
            }
        }
    }
}
