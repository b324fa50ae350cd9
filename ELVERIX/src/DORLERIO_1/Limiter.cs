/*
 * Provides a WinForms page that reads, writes and exports eleven meter limiter settings over a
 * DLMS connection: power, current and voltage thresholds with over and under durations, plus
 * magnetic-field durations. Each action walks the same fixed list of eleven items and skips any
 * item whose checkbox is cleared. For each remaining item it looks up the item's CmdID in the
 * Command_UZ table and builds a command head from ClassID, OBIS bytes in hex, and Attribute. Read
 * and write take port and address settings from sys.cfg, handshake once, send one request per item
 * and log progress through the owning Main_DORLERIO_1, while export packs the same values into
 * lines saved by CfgFile. A busy flag keeps read and write from overlapping while
 * Application.DoEvents pumps messages, and the checkbox handlers cascade "Select all" down to the
 * group headers and then to each group's items.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;
using Protocol;

namespace ELVERIX.DORLERIO_1
{
	/// <summary>
	/// Limiter 的摘要说明。
	/// </summary>
	public class Limiter : System.Windows.Forms.Form
	{
        /// <summary>
        /// Master checkbox. Its handler sets the four group header checkboxes, and their handlers
        /// in turn set the item checkboxes in each group.
        /// </summary>
        private CheckBox ckAll;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        /// <summary>
        /// Header checkbox of the power group (groupBox1). Its handler copies its state to every
        /// visible checkbox in that group box, itself included.
        /// </summary>
        private CheckBox ckPhaseL1Thresholds;
        /// <summary>
        /// Header checkbox of the magnetic group (groupBox4), wired to
        /// ckAmbientTemperature_CheckedChanged.
        /// </summary>
        private CheckBox ckmagneticFieldImpact;
        /// <summary>
        /// Header checkbox of the voltage group (groupBox3).
        /// </summary>
        private CheckBox ckPhaseL3Thresholds;
        /// <summary>
        /// Header checkbox of the current group (groupBox2).
        /// </summary>
        private CheckBox ckPhaseL2Thresholds;
        private GroupBox groupBox1;
        /// <summary>
        /// Selects the power threshold item itself, at loop index 0. Its value is entered in kW and
        /// sent to the meter multiplied by 1000.
        /// </summary>
        private CheckBox ckThresholdActive_power;
        /// <summary>
        /// Range is 0–999 with three decimals, so the scaled value is at most 999000 and fits the
        /// uint cast used on write and export.
        /// </summary>
        private NumericUpDown numThresholdNormal_power;
        private CheckBox ckUnderThreshold_power;
        /// <summary>
        /// The over and under checkboxes select duration items in seconds, which are sent unscaled.
        /// </summary>
        private CheckBox ckOverThreshold_power;
        private GroupBox groupBox4;
        private Label label10;
        private NumericUpDown numUnderThreshold_mag;
        private Label label11;
        private NumericUpDown numOverThreshold_mag;
        private CheckBox ckUnderThreshold_mag;
        private CheckBox ckOverThreshold_mag;
        private GroupBox groupBox3;
        private Label label7;
        private NumericUpDown numUnderThreshold_voltage;
        private Label label8;
        private NumericUpDown numOverThreshold_voltage;
        /// <summary>
        /// Range is 0–9999 with two decimals and the value is scaled by 100 on write, so the
        /// designer default 250.00 V is sent as 25000.
        /// </summary>
        private NumericUpDown numThresholdNormal_voltage;
        private CheckBox ckUnderThreshold_voltage;
        private CheckBox ckOverThreshold_voltage;
        private CheckBox ckThresholdActive_voltage;
        private GroupBox groupBox2;
        private Label label4;
        private NumericUpDown numUnderThreshold_current;
        private Label label5;
        private NumericUpDown numOverThreshold_current;
        /// <summary>
        /// Range is 0–9999 with two decimals and the value is scaled by 100 on write, so the
        /// default 80.00 A is sent as 8000.
        /// </summary>
        private NumericUpDown numThresholdNormal_current;
        private CheckBox ckUnderThreshold_current;
        private CheckBox ckOverThreshold_current;
        private CheckBox ckThresholdActive_current;
        private Label label3;
        private NumericUpDown numUnderThreshold_power;
        private Label label2;
        private NumericUpDown numOverThreshold_power;
        private Label label14;
        private Label label13;
        private Label label12;
        /// <summary>
        /// Owning window. It is stored as a Form, but every log call casts it back to
        /// Main_DORLERIO_1.
        /// </summary>
        private Form main;

        /// <summary>
        /// When called with disposing true, releases the designer container first and then lets the
        /// base Form release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Builds four group boxes of checkboxes and NumericUpDown boxes inside gbMeterPara, under
        /// a top panel holding Read, Write and Export buttons, and wires the click, check and Load
        /// handlers. Layout is suspended while children are added and resumed at the end, so the
        /// form lays out once. Designer defaults are 10 s for every duration, with a maximum of
        /// 999999, and thresholds of 20 kW, 80 A and 250 V.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new CheckBox();
            this.gbMeterPara = new GroupBox();
            this.groupBox4 = new GroupBox();
            this.label10 = new Label();
            this.numUnderThreshold_mag = new NumericUpDown();
            this.label11 = new Label();
            this.numOverThreshold_mag = new NumericUpDown();
            this.ckmagneticFieldImpact = new CheckBox();
            this.ckUnderThreshold_mag = new CheckBox();
            this.ckOverThreshold_mag = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.label14 = new Label();
            this.label7 = new Label();
            this.numUnderThreshold_voltage = new NumericUpDown();
            this.label8 = new Label();
            this.numOverThreshold_voltage = new NumericUpDown();
            this.ckPhaseL3Thresholds = new CheckBox();
            this.numThresholdNormal_voltage = new NumericUpDown();
            this.ckUnderThreshold_voltage = new CheckBox();
            this.ckOverThreshold_voltage = new CheckBox();
            this.ckThresholdActive_voltage = new CheckBox();
            this.groupBox2 = new GroupBox();
            this.label13 = new Label();
            this.label4 = new Label();
            this.numUnderThreshold_current = new NumericUpDown();
            this.label5 = new Label();
            this.numOverThreshold_current = new NumericUpDown();
            this.ckPhaseL2Thresholds = new CheckBox();
            this.numThresholdNormal_current = new NumericUpDown();
            this.ckUnderThreshold_current = new CheckBox();
            this.ckOverThreshold_current = new CheckBox();
            this.ckThresholdActive_current = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.label12 = new Label();
            this.label3 = new Label();
            this.numUnderThreshold_power = new NumericUpDown();
            this.label2 = new Label();
            this.numOverThreshold_power = new NumericUpDown();
            this.numThresholdNormal_power = new NumericUpDown();
            this.ckUnderThreshold_power = new CheckBox();
            this.ckOverThreshold_power = new CheckBox();
            this.ckThresholdActive_power = new CheckBox();
            this.ckPhaseL1Thresholds = new CheckBox();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.btnExportCfg = new Button();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.gbMeterPara.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnderThreshold_mag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverThreshold_mag)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnderThreshold_voltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverThreshold_voltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdNormal_voltage)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnderThreshold_current)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverThreshold_current)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdNormal_current)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnderThreshold_power)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverThreshold_power)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdNormal_power)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new Font("Calibri", 9F, FontStyle.Bold);
            this.ckAll.ForeColor = Color.Black;
            this.ckAll.Location = new Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new Size(71, 18);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.groupBox4);
            this.gbMeterPara.Controls.Add(this.groupBox3);
            this.gbMeterPara.Controls.Add(this.groupBox2);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = DockStyle.Fill;
            this.gbMeterPara.Location = new Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new Size(917, 495);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.numUnderThreshold_mag);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.numOverThreshold_mag);
            this.groupBox4.Controls.Add(this.ckmagneticFieldImpact);
            this.groupBox4.Controls.Add(this.ckUnderThreshold_mag);
            this.groupBox4.Controls.Add(this.ckOverThreshold_mag);
            this.groupBox4.Location = new Point(440, 159);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(408, 114);
            this.groupBox4.TabIndex = 108;
            this.groupBox4.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(380, 62);
            this.label10.Name = "label10";
            this.label10.Size = new Size(13, 14);
            this.label10.TabIndex = 97;
            this.label10.Text = "s";
            // 
            // numUnderThreshold_mag
            // 
            this.numUnderThreshold_mag.Location = new Point(307, 60);
            this.numUnderThreshold_mag.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numUnderThreshold_mag.Name = "numUnderThreshold_mag";
            this.numUnderThreshold_mag.Size = new Size(69, 22);
            this.numUnderThreshold_mag.TabIndex = 96;
            this.numUnderThreshold_mag.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(380, 34);
            this.label11.Name = "label11";
            this.label11.Size = new Size(13, 14);
            this.label11.TabIndex = 95;
            this.label11.Text = "s";
            // 
            // numOverThreshold_mag
            // 
            this.numOverThreshold_mag.Location = new Point(307, 32);
            this.numOverThreshold_mag.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numOverThreshold_mag.Name = "numOverThreshold_mag";
            this.numOverThreshold_mag.Size = new Size(69, 22);
            this.numOverThreshold_mag.TabIndex = 94;
            this.numOverThreshold_mag.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // ckmagneticFieldImpact
            // 
            this.ckmagneticFieldImpact.AutoSize = true;
            this.ckmagneticFieldImpact.Location = new Point(9, 0);
            this.ckmagneticFieldImpact.Name = "ckmagneticFieldImpact";
            this.ckmagneticFieldImpact.Size = new Size(280, 18);
            this.ckmagneticFieldImpact.TabIndex = 104;
            this.ckmagneticFieldImpact.Text = "Limiter of magnetic field impact user switch-off";
            this.ckmagneticFieldImpact.UseVisualStyleBackColor = true;
            this.ckmagneticFieldImpact.CheckedChanged += new EventHandler(this.ckAmbientTemperature_CheckedChanged);
            // 
            // ckUnderThreshold_mag
            // 
            this.ckUnderThreshold_mag.AutoSize = true;
            this.ckUnderThreshold_mag.Location = new Point(18, 61);
            this.ckUnderThreshold_mag.Name = "ckUnderThreshold_mag";
            this.ckUnderThreshold_mag.Size = new Size(190, 18);
            this.ckUnderThreshold_mag.TabIndex = 90;
            this.ckUnderThreshold_mag.Text = "Min. under threshold duration";
            this.ckUnderThreshold_mag.UseVisualStyleBackColor = true;
            // 
            // ckOverThreshold_mag
            // 
            this.ckOverThreshold_mag.AutoSize = true;
            this.ckOverThreshold_mag.Location = new Point(18, 33);
            this.ckOverThreshold_mag.Name = "ckOverThreshold_mag";
            this.ckOverThreshold_mag.Size = new Size(181, 18);
            this.ckOverThreshold_mag.TabIndex = 89;
            this.ckOverThreshold_mag.Text = "Min. over threshold duration";
            this.ckOverThreshold_mag.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.numUnderThreshold_voltage);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.numOverThreshold_voltage);
            this.groupBox3.Controls.Add(this.ckPhaseL3Thresholds);
            this.groupBox3.Controls.Add(this.numThresholdNormal_voltage);
            this.groupBox3.Controls.Add(this.ckUnderThreshold_voltage);
            this.groupBox3.Controls.Add(this.ckOverThreshold_voltage);
            this.groupBox3.Controls.Add(this.ckThresholdActive_voltage);
            this.groupBox3.Location = new Point(26, 159);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(408, 114);
            this.groupBox3.TabIndex = 107;
            this.groupBox3.TabStop = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(380, 30);
            this.label14.Name = "label14";
            this.label14.Size = new Size(14, 14);
            this.label14.TabIndex = 101;
            this.label14.Text = "V";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(380, 82);
            this.label7.Name = "label7";
            this.label7.Size = new Size(13, 14);
            this.label7.TabIndex = 97;
            this.label7.Text = "s";
            // 
            // numUnderThreshold_voltage
            // 
            this.numUnderThreshold_voltage.Location = new Point(307, 80);
            this.numUnderThreshold_voltage.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numUnderThreshold_voltage.Name = "numUnderThreshold_voltage";
            this.numUnderThreshold_voltage.Size = new Size(69, 22);
            this.numUnderThreshold_voltage.TabIndex = 96;
            this.numUnderThreshold_voltage.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(380, 54);
            this.label8.Name = "label8";
            this.label8.Size = new Size(13, 14);
            this.label8.TabIndex = 95;
            this.label8.Text = "s";
            // 
            // numOverThreshold_voltage
            // 
            this.numOverThreshold_voltage.Location = new Point(307, 52);
            this.numOverThreshold_voltage.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numOverThreshold_voltage.Name = "numOverThreshold_voltage";
            this.numOverThreshold_voltage.Size = new Size(69, 22);
            this.numOverThreshold_voltage.TabIndex = 94;
            this.numOverThreshold_voltage.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // ckPhaseL3Thresholds
            // 
            this.ckPhaseL3Thresholds.AutoSize = true;
            this.ckPhaseL3Thresholds.Location = new Point(6, 2);
            this.ckPhaseL3Thresholds.Name = "ckPhaseL3Thresholds";
            this.ckPhaseL3Thresholds.Size = new Size(230, 18);
            this.ckPhaseL3Thresholds.TabIndex = 100;
            this.ckPhaseL3Thresholds.Text = "Limiter of over voltage user switch-off";
            this.ckPhaseL3Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL3Thresholds.CheckedChanged += new EventHandler(this.ckPhaseL3Thresholds_CheckedChanged);
            // 
            // numThresholdNormal_voltage
            // 
            this.numThresholdNormal_voltage.DecimalPlaces = 2;
            this.numThresholdNormal_voltage.Location = new Point(307, 25);
            this.numThresholdNormal_voltage.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdNormal_voltage.Name = "numThresholdNormal_voltage";
            this.numThresholdNormal_voltage.Size = new Size(69, 22);
            this.numThresholdNormal_voltage.TabIndex = 92;
            this.numThresholdNormal_voltage.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
            // 
            // ckUnderThreshold_voltage
            // 
            this.ckUnderThreshold_voltage.AutoSize = true;
            this.ckUnderThreshold_voltage.Location = new Point(18, 82);
            this.ckUnderThreshold_voltage.Name = "ckUnderThreshold_voltage";
            this.ckUnderThreshold_voltage.Size = new Size(190, 18);
            this.ckUnderThreshold_voltage.TabIndex = 90;
            this.ckUnderThreshold_voltage.Text = "Min. under threshold duration";
            this.ckUnderThreshold_voltage.UseVisualStyleBackColor = true;
            // 
            // ckOverThreshold_voltage
            // 
            this.ckOverThreshold_voltage.AutoSize = true;
            this.ckOverThreshold_voltage.Location = new Point(18, 54);
            this.ckOverThreshold_voltage.Name = "ckOverThreshold_voltage";
            this.ckOverThreshold_voltage.Size = new Size(181, 18);
            this.ckOverThreshold_voltage.TabIndex = 89;
            this.ckOverThreshold_voltage.Text = "Min. over threshold duration";
            this.ckOverThreshold_voltage.UseVisualStyleBackColor = true;
            // 
            // ckThresholdActive_voltage
            // 
            this.ckThresholdActive_voltage.AutoSize = true;
            this.ckThresholdActive_voltage.Location = new Point(18, 26);
            this.ckThresholdActive_voltage.Name = "ckThresholdActive_voltage";
            this.ckThresholdActive_voltage.Size = new Size(115, 18);
            this.ckThresholdActive_voltage.TabIndex = 87;
            this.ckThresholdActive_voltage.Text = "Threshold active";
            this.ckThresholdActive_voltage.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.numUnderThreshold_current);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.numOverThreshold_current);
            this.groupBox2.Controls.Add(this.ckPhaseL2Thresholds);
            this.groupBox2.Controls.Add(this.numThresholdNormal_current);
            this.groupBox2.Controls.Add(this.ckUnderThreshold_current);
            this.groupBox2.Controls.Add(this.ckOverThreshold_current);
            this.groupBox2.Controls.Add(this.ckThresholdActive_current);
            this.groupBox2.Location = new Point(440, 37);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(408, 113);
            this.groupBox2.TabIndex = 106;
            this.groupBox2.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(379, 27);
            this.label13.Name = "label13";
            this.label13.Size = new Size(14, 14);
            this.label13.TabIndex = 98;
            this.label13.Text = "A";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(380, 82);
            this.label4.Name = "label4";
            this.label4.Size = new Size(13, 14);
            this.label4.TabIndex = 97;
            this.label4.Text = "s";
            // 
            // numUnderThreshold_current
            // 
            this.numUnderThreshold_current.Location = new Point(307, 80);
            this.numUnderThreshold_current.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numUnderThreshold_current.Name = "numUnderThreshold_current";
            this.numUnderThreshold_current.Size = new Size(69, 22);
            this.numUnderThreshold_current.TabIndex = 96;
            this.numUnderThreshold_current.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(380, 54);
            this.label5.Name = "label5";
            this.label5.Size = new Size(13, 14);
            this.label5.TabIndex = 95;
            this.label5.Text = "s";
            // 
            // numOverThreshold_current
            // 
            this.numOverThreshold_current.Location = new Point(307, 52);
            this.numOverThreshold_current.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numOverThreshold_current.Name = "numOverThreshold_current";
            this.numOverThreshold_current.Size = new Size(69, 22);
            this.numOverThreshold_current.TabIndex = 94;
            this.numOverThreshold_current.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // ckPhaseL2Thresholds
            // 
            this.ckPhaseL2Thresholds.AutoSize = true;
            this.ckPhaseL2Thresholds.Location = new Point(6, 0);
            this.ckPhaseL2Thresholds.Name = "ckPhaseL2Thresholds";
            this.ckPhaseL2Thresholds.Size = new Size(231, 18);
            this.ckPhaseL2Thresholds.TabIndex = 96;
            this.ckPhaseL2Thresholds.Text = "Limiter  of over current user switch-off";
            this.ckPhaseL2Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL2Thresholds.CheckedChanged += new EventHandler(this.ckPhaseL2Thresholds_CheckedChanged);
            // 
            // numThresholdNormal_current
            // 
            this.numThresholdNormal_current.DecimalPlaces = 2;
            this.numThresholdNormal_current.Location = new Point(307, 25);
            this.numThresholdNormal_current.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdNormal_current.Name = "numThresholdNormal_current";
            this.numThresholdNormal_current.Size = new Size(69, 22);
            this.numThresholdNormal_current.TabIndex = 92;
            this.numThresholdNormal_current.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // ckUnderThreshold_current
            // 
            this.ckUnderThreshold_current.AutoSize = true;
            this.ckUnderThreshold_current.Location = new Point(18, 82);
            this.ckUnderThreshold_current.Name = "ckUnderThreshold_current";
            this.ckUnderThreshold_current.Size = new Size(190, 18);
            this.ckUnderThreshold_current.TabIndex = 90;
            this.ckUnderThreshold_current.Text = "Min. under threshold duration";
            this.ckUnderThreshold_current.UseVisualStyleBackColor = true;
            // 
            // ckOverThreshold_current
            // 
            this.ckOverThreshold_current.AutoSize = true;
            this.ckOverThreshold_current.Location = new Point(18, 54);
            this.ckOverThreshold_current.Name = "ckOverThreshold_current";
            this.ckOverThreshold_current.Size = new Size(181, 18);
            this.ckOverThreshold_current.TabIndex = 89;
            this.ckOverThreshold_current.Text = "Min. over threshold duration";
            this.ckOverThreshold_current.UseVisualStyleBackColor = true;
            // 
            // ckThresholdActive_current
            // 
            this.ckThresholdActive_current.AutoSize = true;
            this.ckThresholdActive_current.Location = new Point(18, 26);
            this.ckThresholdActive_current.Name = "ckThresholdActive_current";
            this.ckThresholdActive_current.Size = new Size(115, 18);
            this.ckThresholdActive_current.TabIndex = 87;
            this.ckThresholdActive_current.Text = "Threshold active";
            this.ckThresholdActive_current.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.numUnderThreshold_power);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numOverThreshold_power);
            this.groupBox1.Controls.Add(this.numThresholdNormal_power);
            this.groupBox1.Controls.Add(this.ckUnderThreshold_power);
            this.groupBox1.Controls.Add(this.ckOverThreshold_power);
            this.groupBox1.Controls.Add(this.ckThresholdActive_power);
            this.groupBox1.Controls.Add(this.ckPhaseL1Thresholds);
            this.groupBox1.Location = new Point(26, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(408, 113);
            this.groupBox1.TabIndex = 105;
            this.groupBox1.TabStop = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(380, 27);
            this.label12.Name = "label12";
            this.label12.Size = new Size(24, 14);
            this.label12.TabIndex = 98;
            this.label12.Text = "kW";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(380, 80);
            this.label3.Name = "label3";
            this.label3.Size = new Size(13, 14);
            this.label3.TabIndex = 97;
            this.label3.Text = "s";
            // 
            // numUnderThreshold_power
            // 
            this.numUnderThreshold_power.Location = new Point(307, 78);
            this.numUnderThreshold_power.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numUnderThreshold_power.Name = "numUnderThreshold_power";
            this.numUnderThreshold_power.Size = new Size(69, 22);
            this.numUnderThreshold_power.TabIndex = 96;
            this.numUnderThreshold_power.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(380, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(13, 14);
            this.label2.TabIndex = 95;
            this.label2.Text = "s";
            // 
            // numOverThreshold_power
            // 
            this.numOverThreshold_power.Location = new Point(307, 50);
            this.numOverThreshold_power.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numOverThreshold_power.Name = "numOverThreshold_power";
            this.numOverThreshold_power.Size = new Size(69, 22);
            this.numOverThreshold_power.TabIndex = 94;
            this.numOverThreshold_power.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // numThresholdNormal_power
            // 
            this.numThresholdNormal_power.DecimalPlaces = 3;
            this.numThresholdNormal_power.Location = new Point(307, 22);
            this.numThresholdNormal_power.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numThresholdNormal_power.Name = "numThresholdNormal_power";
            this.numThresholdNormal_power.Size = new Size(69, 22);
            this.numThresholdNormal_power.TabIndex = 92;
            this.numThresholdNormal_power.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // ckUnderThreshold_power
            // 
            this.ckUnderThreshold_power.AutoSize = true;
            this.ckUnderThreshold_power.Location = new Point(18, 80);
            this.ckUnderThreshold_power.Name = "ckUnderThreshold_power";
            this.ckUnderThreshold_power.Size = new Size(190, 18);
            this.ckUnderThreshold_power.TabIndex = 90;
            this.ckUnderThreshold_power.Text = "Min. under threshold duration";
            this.ckUnderThreshold_power.UseVisualStyleBackColor = true;
            // 
            // ckOverThreshold_power
            // 
            this.ckOverThreshold_power.AutoSize = true;
            this.ckOverThreshold_power.Location = new Point(18, 52);
            this.ckOverThreshold_power.Name = "ckOverThreshold_power";
            this.ckOverThreshold_power.Size = new Size(181, 18);
            this.ckOverThreshold_power.TabIndex = 89;
            this.ckOverThreshold_power.Text = "Min. over threshold duration";
            this.ckOverThreshold_power.UseVisualStyleBackColor = true;
            // 
            // ckThresholdActive_power
            // 
            this.ckThresholdActive_power.AutoSize = true;
            this.ckThresholdActive_power.Location = new Point(18, 26);
            this.ckThresholdActive_power.Name = "ckThresholdActive_power";
            this.ckThresholdActive_power.Size = new Size(115, 18);
            this.ckThresholdActive_power.TabIndex = 87;
            this.ckThresholdActive_power.Text = "Threshold active";
            this.ckThresholdActive_power.UseVisualStyleBackColor = true;
            // 
            // ckPhaseL1Thresholds
            // 
            this.ckPhaseL1Thresholds.AutoSize = true;
            this.ckPhaseL1Thresholds.Location = new Point(6, 0);
            this.ckPhaseL1Thresholds.Name = "ckPhaseL1Thresholds";
            this.ckPhaseL1Thresholds.Size = new Size(224, 18);
            this.ckPhaseL1Thresholds.TabIndex = 86;
            this.ckPhaseL1Thresholds.Text = "Limiter of over power user switch-off";
            this.ckPhaseL1Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL1Thresholds.CheckedChanged += new EventHandler(this.ckPhaseL1Thresholds_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(917, 538);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(917, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(217, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(97, 30);
            this.btnExportCfg.TabIndex = 83;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(114, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(97, 30);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // Limiter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(917, 538);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "Limiter";
            this.Text = "Limiter";
            this.Load += new EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnderThreshold_mag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverThreshold_mag)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnderThreshold_voltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverThreshold_voltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdNormal_voltage)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnderThreshold_current)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverThreshold_current)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdNormal_current)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnderThreshold_power)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverThreshold_power)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdNormal_power)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

       #region	private data
       /// <summary>
       /// Designer container for non-control components, released in Dispose.
       /// </summary>
       private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Supplies display text by key for captions on load and for every log and error message.
		/// </summary>
		private Language lang = new Language();
		private FormatData format = new FormatData();
		/// <summary>
		/// Shows the error dialog when the handshake fails.
		/// </summary>
		private MyDlg dlg = new MyDlg();
		/// <summary>
		/// Reset to false at the start of read and write and checked before each item. When it is
		/// true the loop returns, and the finally block still closes the port.
		/// </summary>
		private bool stop = false;//停止操作
		/// <summary>
		/// Held true for the whole of a read or write. The loops call Application.DoEvents, so
		/// without this flag a second click could enter a handler while the first one still holds
		/// the port.
		/// </summary>
		private bool busy = false;
        /// <summary>
        /// Source of the Command_UZ rows that map each item's CmdID to ClassID, Obis, Attribute,
        /// DataType, Write_YN and WriteInvokeID.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        #endregion
        /// <summary>
        /// main must be a Main_DORLERIO_1, because the handlers cast it back to that type for every
        /// log line. Read and write are enabled from the caller's flags. Export is not touched here
        /// and keeps its designer state.
        /// </summary>
        public Limiter(Main_DORLERIO_1 m,bool canread, bool canwrite)
        {
            // Must run first, because the following lines set Enabled on buttons that it creates.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;//允许读取则“抄覆”功能可执行
            btnWriteMeter.Enabled = canwrite;//允许写入则“编程"功能可执行
        }

        #region 图片及界面语言
        /// <summary>
        /// Replaces the designer texts, including the Chinese button captions, with lookups by key.
        /// The checkbox texts set here are also what read and write print in the log and what
        /// export writes as each item's title, so changing a key changes those outputs too.
        /// </summary>
        void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("Limiter");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.btnExportCfg.Text = this.lang.GetLanguage("Export");

            // The PhaseL1, PhaseL2 and PhaseL3 keys caption the power, current and voltage group
            // headers respectively.
            this.ckPhaseL1Thresholds.Text = this.lang.GetLanguage("PhaseL1Thresholds");
            this.ckPhaseL2Thresholds.Text = this.lang.GetLanguage("PhaseL2Thresholds");
            this.ckPhaseL3Thresholds.Text = this.lang.GetLanguage("PhaseL3Thresholds");

            // Items in different groups share the ThresholdActive, OverThreshold and
            // UnderThreshold keys, so their captions and log lines read the same and differ only
            // by their position in the sequence.
            this.ckThresholdActive_power.Text = this.lang.GetLanguage("ThresholdActive");

            this.ckOverThreshold_power.Text = this.lang.GetLanguage("OverThreshold");

            this.ckUnderThreshold_power.Text = this.lang.GetLanguage("UnderThreshold");

            this.ckThresholdActive_current.Text = this.lang.GetLanguage("ThresholdActive");

            this.ckOverThreshold_current.Text = this.lang.GetLanguage("OverThreshold");

            this.ckUnderThreshold_current.Text = this.lang.GetLanguage("UnderThreshold");

            this.ckThresholdActive_voltage.Text = this.lang.GetLanguage("ThresholdActive");

            this.ckOverThreshold_voltage.Text = this.lang.GetLanguage("OverThreshold");

            this.ckUnderThreshold_voltage.Text = this.lang.GetLanguage("UnderThreshold");

            this.ckmagneticFieldImpact.Text = this.lang.GetLanguage("MagneticFieldImpact");

            this.ckOverThreshold_mag.Text = this.lang.GetLanguage("OverThreshold");

            this.ckUnderThreshold_mag.Text = this.lang.GetLanguage("UnderThreshold");

            // Unit labels: label12 shows kW, label14 shows V, and the remaining labels here are
            // the seconds labels beside each duration box.
            this.label12.Text = this.lang.GetLanguage("unit_kW");
            this.label2.Text = this.lang.GetLanguage("unit_s");

            this.label3.Text = this.lang.GetLanguage("unit_s");

            this.label4.Text = this.lang.GetLanguage("unit_s");

            this.label5.Text = this.lang.GetLanguage("unit_s");

            this.label7.Text = this.lang.GetLanguage("unit_s");

            this.label8.Text = this.lang.GetLanguage("unit_s");

            this.label10.Text = this.lang.GetLanguage("unit_s");

            this.label11.Text = this.lang.GetLanguage("unit_s");

            this.label14.Text = this.lang.GetLanguage("unit_V");
        }
        #endregion
        /// <summary>
        /// Runs the translation once the form loads, after the constructor has set up the controls
        /// and button states.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
        }

        /// <summary>
        /// Reads each checked item from the meter and shows it in its box. It returns at once while
        /// another read or write is in progress.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            if (busy) return;
            #region 通讯参数初始化
            // Settings come from sys.cfg in the startup folder, and a missing key falls back to
            // the given default, such as COM1 at 1200 baud. A non-numeric value in a numeric key
            // makes Convert throw here, before the try block, so busy is never set and the finally
            // block does not run.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            int bd = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int st = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int tt = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            
            // A new DLMS protocol object is built on each click, so no session state carries over
            // between clicks.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string meterno = inif.ReadStrValue("Config", "MeterNo", "");
            string prtaddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string metaddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inif.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, bd);
            // Addresses are left-padded with '0' to two characters: "5" becomes "05", and longer
            // values are left unchanged.
            protocol.SetPara(prtaddr.PadLeft(2, '0'), metaddr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = st;
            protocol.WaittingTime = tt;
            #endregion
            string err = "";
            FormatData format = new FormatData();
            try
            {
                // busy is set inside try, so the finally block clears it on every exit, including
                // the early return after a failed handshake and any exception thrown inside the
                // loop.
                busy = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // One handshake covers all items. On failure the error is logged and shown, and
                // the return still passes through finally, which resets the meter link and closes
                // the port.
                if (protocol.ShakingHand(ref err) == false)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(this.lang.GetLanguage(err));
                    return;
                }

                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                string sql = string.Empty, obis = string.Empty;
                // The index fixes the order: 0–2 are power, 3–5 current, 6–8 voltage and 9–10
                // magnetic, each group running threshold, over duration, under duration. The
                // second switch uses the same index to pick where the reply is shown, so the two
                // switches must be changed together.
                for (int i = 0; i < 11; i++)
                {
                    // Keeps the window responsive between items and lets a change to stop take
                    // effect. It is also why the busy guard is needed.
                    Application.DoEvents();
                    if (this.stop == true)
                        return;

                    int cmdid = 0;
                    switch (i)
                    {
                        // An unchecked item is skipped with continue before any log line or
                        // request. A checked item logs its caption and takes its CmdID.
                        case 0:
                            if (ckThresholdActive_power.Checked == false)
                                continue;
                            cmdid = 300056;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdActive_power.Text + "......");
                            break;
                        case 1:
                            if (ckOverThreshold_power.Checked == false)
                                continue;
                            cmdid = 300058;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverThreshold_power.Text + "......");
                            break;
                        case 2:
                            if (ckUnderThreshold_power.Checked == false)
                                continue;
                            cmdid = 300059;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_power.Text + "......");
                            break;
                        case 3:
                            if (ckThresholdActive_current.Checked == false)
                                continue;
                            cmdid = 300060;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdActive_current.Text + "......");
                            break;
                        case 4:
                            if (ckOverThreshold_current.Checked == false)
                                continue;
                            cmdid = 300062;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverThreshold_current.Text + "......");
                            break;
                        case 5:
                            if (ckUnderThreshold_current.Checked == false)
                                continue;
                            cmdid = 300063;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_current.Text + "......");
                            break;
                        case 6:
                            if (ckThresholdActive_voltage.Checked == false)
                                continue;
                            cmdid = 300064;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdActive_voltage.Text + "......");
                            break;
                        case 7:
                            if (ckOverThreshold_voltage.Checked == false)
                                continue;
                            cmdid = 300066;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverThreshold_voltage.Text + "......");
                            break;
                        case 8:
                            if (ckUnderThreshold_voltage.Checked == false)
                                continue;
                            cmdid = 300067;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_voltage.Text + "......");
                            break;
                        case 9:
                            if (ckOverThreshold_mag.Checked == false)
                                continue;
                            cmdid = 300070;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverThreshold_mag.Text + "......");
                            break;
                        case 10:
                            if (ckUnderThreshold_mag.Checked == false)
                                continue;
                            cmdid = 300071;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_mag.Text + "......");
                            break;
                    }

                    // CmdID is an int, so the formatted query reads, for example, "Select * From
                    // Command_UZ Where CmdID=300056".
                    sql = @"Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);

                    System.Data.DataTable tb = database.GetTable(sql);
                    // An item with no Command_UZ row is skipped with no Success or Failure text,
                    // which leaves its caption line in the log unfinished.
                    if (tb.Rows.Count == 0)
                        continue;
                    string cmdhead = "";
                    int datatype = 0;
                    obis = tb.Rows[0]["Obis"].ToString();
                    int cmdid1 = Convert.ToInt32(tb.Rows[0]["CmdID"].ToString());
                    // Turns a dotted-decimal OBIS string into hex, one two-digit pair per part:
                    // "0.0.96.1.0.255" becomes "0000600100FF". A part that is non-numeric or above
                    // 255 makes Convert.ToByte throw, which ends the loop through finally.
                    string[] spr = obis.Split('.');
                    obis = "";
                    for (int j = 0; j < spr.Length; j++)
                        obis += Convert.ToByte(spr[j]).ToString("X2");
                    // ClassID text, OBIS hex and Attribute text are joined with no separators, so
                    // each column's stored text goes into the head exactly as it is.
                    cmdhead = tb.Rows[0]["ClassID"].ToString() + obis + tb.Rows[0]["Attribute"].ToString();
                    protocol.MeterCmd = cmdhead;
                    // An empty or null reply counts as a failure for this item only, and the loop
                    // goes on to the next one.
                    string data = protocol.Read();
                    if (data == "" || data == null)
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                    #region 显示
                    // Each threshold is divided by its write scale: a reply of 20000 for power
                    // shows 20 kW, and 8000 for current shows 80 A. Durations go to Value
                    // unscaled, and a number above the box Maximum of 999999 makes the Value
                    // setter throw. Convert.ToUInt32 also throws on a negative or oversized value.
                    switch (i)
                    {
                        case 0:
                            this.numThresholdNormal_power.Text = (Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data))) / 1000.0m).ToString();
                            break;
                        case 1:
                            this.numOverThreshold_power.Value = Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data)));
                            break;
                        case 2:
                            this.numUnderThreshold_power.Value = Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data)));
                            break;
                        case 3:
                            this.numThresholdNormal_current.Text = (Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data))) / 100.0m).ToString();
                            break;
                        case 4:
                            this.numOverThreshold_current.Value = Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data)));
                            break;
                        case 5:
                            this.numUnderThreshold_current.Value = Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data)));
                            break;
                        case 6:
                            this.numThresholdNormal_voltage.Text = (Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data))) / 100.0m).ToString();
                            break;
                        case 7:
                            this.numOverThreshold_voltage.Value = Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data)));
                            break;
                        case 8:
                            this.numUnderThreshold_voltage.Value = Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data)));
                            break;
                        case 9:
                            this.numOverThreshold_mag.Value = Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data)));
                            break;
                        case 10:
                            this.numUnderThreshold_mag.Value = Convert.ToDecimal(Convert.ToUInt32(format.GetDetailData_DLMS(data)));
                            break;
                    }
                    #endregion
                }

            }
            finally
            {
                // Cleanup runs on every exit from try and in this order: the meter link is reset,
                // the port closed, the cursor restored and busy cleared.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Writes each checked item's box value to the meter, using the same settings, guard,
        /// handshake and item order as the read handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            if (busy) return;
            #region 通讯参数初始化
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            int bd = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int st = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int tt = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before each write run, so a stop request from an earlier run does not end
            // this one.
            this.stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string meterno = inif.ReadStrValue("Config", "MeterNo", "");
            string prtaddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string metaddr = inif.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inif.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, bd);
            protocol.SetPara(prtaddr.PadLeft(2, '0'), metaddr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = st;
            protocol.WaittingTime = tt;
            #endregion
            string err = "";
            FormatData format = new FormatData();
            try
            {
                busy = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the error, shows a dialog and returns through finally
                // before any item is sent.
                if (protocol.ShakingHand(ref err) == false)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(this.lang.GetLanguage(err));
                    return;
                }
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                string sql = string.Empty, obis = string.Empty, paraval = string.Empty;
                // Every case that is not skipped reassigns paraval, so a value left over from a
                // previous item is never sent.
                for (int i = 0; i < 11; i++)
                {
                    Application.DoEvents();
                    if (this.stop == true)
                        return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckThresholdActive_power.Checked == false)
                                continue;
                            cmdid = 300056;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdActive_power.Text + "......");
                            // The threshold is scaled to whole units: 20.000 kW × 1000 = 20000.
                            // The uint cast drops any fraction, but three decimals times 1000
                            // leaves none.
                            paraval = ((uint)(this.numThresholdNormal_power.Value * 1000)).ToString();
                            break;
                        case 1:
                            if (ckOverThreshold_power.Checked == false)
                                continue;
                            cmdid = 300058;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverThreshold_power.Text + "......");
                            // Durations are sent as whole seconds without scaling.
                            paraval = ((uint)this.numOverThreshold_power.Value).ToString();
                            break;
                        case 2:
                            if (ckUnderThreshold_power.Checked == false)
                                continue;
                            cmdid = 300059;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_power.Text + "......");
                            paraval = ((uint)this.numUnderThreshold_power.Value).ToString();
                            break;
                        case 3:
                            if (ckThresholdActive_current.Checked == false)
                                continue;
                            cmdid = 300060;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdActive_current.Text + "......");
                            // Two decimals times 100 gives a whole number, so 80.00 A is sent as
                            // 8000.
                            paraval = ((uint)(this.numThresholdNormal_current.Value * 100)).ToString();
                            break;

                        case 4:
                            if (ckOverThreshold_current.Checked == false)
                                continue;
                            cmdid = 300062;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverThreshold_current.Text + "......");
                            paraval = ((uint)this.numOverThreshold_current.Value).ToString();
                            break;
                        case 5:
                            if (ckUnderThreshold_current.Checked == false)
                                continue;
                            cmdid = 300063;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_current.Text + "......");
                            paraval = ((uint)this.numUnderThreshold_current.Value).ToString();
                            break;
                        case 6:
                            if (ckThresholdActive_voltage.Checked == false)
                                continue;
                            cmdid = 300064;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdActive_voltage.Text + "......");
                            // 250.00 V is sent as 25000, the same scale the read handler divides
                            // by.
                            paraval = ((uint)(this.numThresholdNormal_voltage.Value * 100)).ToString();
                            break;
                        case 7:
                            if (ckOverThreshold_voltage.Checked == false)
                                continue;
                            cmdid = 300066;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverThreshold_voltage.Text + "......");
                            paraval = ((uint)this.numOverThreshold_voltage.Value).ToString();
                            break;
                        case 8:
                            if (ckUnderThreshold_voltage.Checked == false)
                                continue;
                            cmdid = 300067;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_voltage.Text + "......");
                            paraval = ((uint)this.numUnderThreshold_voltage.Value).ToString();
                            break;
                        case 9:
                            if (ckOverThreshold_mag.Checked == false)
                                continue;
                            cmdid = 300070;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverThreshold_mag.Text + "......");
                            paraval = ((uint)this.numOverThreshold_mag.Value).ToString();
                            break;
                        case 10:
                            if (ckUnderThreshold_mag.Checked == false)
                                continue;
                            cmdid = 300071;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_mag.Text + "......");
                            paraval = ((uint)this.numUnderThreshold_mag.Value).ToString();
                            break;
                    }

                    sql = @"Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    System.Data.DataTable tb = database.GetTable(sql);
                    if (tb.Rows.Count == 0)
                        continue;
                    // DataType in the row decides how PackDlmsFormatData encodes the decimal
                    // string. Convert.ToInt16 throws on an empty or non-numeric cell, which ends
                    // the loop through finally.
                    int datatype = Convert.ToInt16(tb.Rows[0]["DataType"].ToString());
                    obis = tb.Rows[0]["Obis"].ToString();
                    string[] spr = obis.Split('.');
                    obis = "";
                    for (int j = 0; j < spr.Length; j++)
                        obis += Convert.ToByte(spr[j]).ToString("X2");
                    string cmdhead = tb.Rows[0]["ClassID"].ToString() + obis + tb.Rows[0]["Attribute"].ToString();
                    // The write-or-action flag and invoke index come from the same row and are
                    // set, together with MeterCmd and WriteData, before Write is called.
                    protocol.WriteOrAction = Convert.ToInt16(tb.Rows[0]["Write_YN"].ToString());
                    protocol.InvokeIndex = Convert.ToInt16(tb.Rows[0]["WriteInvokeID"].ToString());
                    protocol.MeterCmd = cmdhead;
                    protocol.WriteData = format.PackDlmsFormatData(paraval, datatype);
                    // A failure is logged and the loop continues with the next item; nothing is
                    // retried.
                    bool result = protocol.Write();
                    if (result == false)
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Same cleanup as the read handler: reset, close, restore the cursor, clear busy.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Builds a configuration listing without contacting the meter. The output is a title line
        /// followed by one line per checked item that has a Command_UZ row, and it is handed to
        /// CfgFile. This handler neither checks nor sets busy, and it opens no port.
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                System.Collections.ArrayList arr = new System.Collections.ArrayList();
                string sql = string.Empty, cmdhead = string.Empty, obis = string.Empty, cmdtitle = string.Empty;
                // The title line is "#" followed by the form caption, which is the translated text
                // once the form has loaded.
                arr.Add("#" + this.Text.ToString());
                string paraval = "";
                // Same eleven items, order, CmdIDs and scaling as the write handler, so an
                // exported value matches what Write would send for that item.
                for (int i = 0; i < 11; i++)
                {
                    Application.DoEvents();
                    if (this.stop == true)
                        return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckThresholdActive_power.Checked == false)
                                continue;
                            cmdid = 300056;
                            // The same scaling as in write applies: 20.000 kW becomes "20000"
                            // before packing.
                            paraval = ((uint)(this.numThresholdNormal_power.Value * 1000)).ToString();
                            cmdtitle = ckThresholdActive_power.Text;
                            break;
                        case 1:
                            if (ckOverThreshold_power.Checked == false)
                                continue;
                            cmdid = 300058;
                            paraval = ((uint)this.numOverThreshold_power.Value).ToString();
                            cmdtitle = ckOverThreshold_power.Text;
                            break;
                        case 2:
                            if (ckUnderThreshold_power.Checked == false)
                                continue;
                            cmdid = 300059;
                            paraval = ((uint)this.numUnderThreshold_power.Value).ToString();
                            cmdtitle = ckUnderThreshold_power.Text;
                            break;
                        case 3:
                            if (ckThresholdActive_current.Checked == false)
                                continue;
                            cmdid = 300060;
                            paraval = ((uint)(this.numThresholdNormal_current.Value * 100)).ToString();
                            cmdtitle = ckThresholdActive_current.Text;
                            break;
                        case 4:
                            if (ckOverThreshold_current.Checked == false)
                                continue;
                            cmdid = 300062;
                            paraval = ((uint)this.numOverThreshold_current.Value).ToString();
                            cmdtitle = ckOverThreshold_current.Text;
                            break;
                        case 5:
                            if (ckUnderThreshold_current.Checked == false)
                                continue;
                            cmdid = 300063;
                            paraval = ((uint)this.numUnderThreshold_current.Value).ToString();
                            cmdtitle = ckUnderThreshold_current.Text;
                            break;
                        case 6:
                            if (ckThresholdActive_voltage.Checked == false)
                                continue;
                            cmdid = 300064;
                            paraval = ((uint)(this.numThresholdNormal_voltage.Value * 100)).ToString();
                            cmdtitle = ckThresholdActive_voltage.Text;
                            break;
                        case 7:
                            if (ckOverThreshold_voltage.Checked == false)
                                continue;
                            cmdid = 300066;
                            paraval = ((uint)this.numOverThreshold_voltage.Value).ToString();
                            cmdtitle = ckOverThreshold_voltage.Text;
                            break;
                        case 8:
                            if (ckUnderThreshold_voltage.Checked == false)
                                continue;
                            cmdid = 300067;
                            paraval = ((uint)this.numUnderThreshold_voltage.Value).ToString();
                            cmdtitle = ckUnderThreshold_voltage.Text;
                            break;
                        case 9:
                            if (ckOverThreshold_mag.Checked == false)
                                continue;
                            cmdid = 300070;
                            paraval = ((uint)this.numOverThreshold_mag.Value).ToString();
                            cmdtitle = ckOverThreshold_mag.Text;
                            break;
                        case 10:
                            if (ckUnderThreshold_mag.Checked == false)
                                continue;
                            cmdid = 300071;
                            paraval = ((uint)this.numUnderThreshold_mag.Value).ToString();
                            cmdtitle = ckUnderThreshold_mag.Text;
                            break;
                    }

                    sql = @"Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    System.Data.DataTable tb = database.GetTable(sql);
                    if (tb.Rows.Count == 0)
                        continue;
                    int datatype = Convert.ToInt16(tb.Rows[0]["DataType"].ToString());
                    obis = tb.Rows[0]["Obis"].ToString();
                    string[] spr = obis.Split('.');
                    obis = "";
                    for (int j = 0; j < spr.Length; j++)
                        obis += Convert.ToByte(spr[j]).ToString("X2");
                    cmdhead = tb.Rows[0]["ClassID"].ToString() + obis + tb.Rows[0]["Attribute"].ToString();
                    int write_yn = Convert.ToInt16(tb.Rows[0]["Write_YN"].ToString());
                    // paraval is replaced by its packed DLMS form, the same value the write
                    // handler assigns to WriteData.
                    paraval = format.PackDlmsFormatData(paraval, datatype);
                    // Fields are joined with '*', for example
                    // "#*<head>*<packed>*<caption>*<Write_YN>".
                    arr.Add("#*" + cmdhead + "*" + paraval + "*" + cmdtitle + "*" + write_yn.ToString());
                }
                // Save is reached only after the whole loop, so nothing is saved if the loop
                // throws or returns early on stop.
                CfgFile cfg = new CfgFile();
                cfg.Save(arr);
            }
            finally
            {
                // Only the cursor needs restoring here, because this handler opens no connection.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Setting each header fires that header's own handler, which sets the items inside its
        /// group, so one click reaches every visible checkbox on the page.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            this.ckPhaseL1Thresholds.Checked = this.ckAll.Checked;
            this.ckPhaseL2Thresholds.Checked = this.ckAll.Checked;
            this.ckPhaseL3Thresholds.Checked = this.ckAll.Checked;
            this.ckmagneticFieldImpact.Checked = this.ckAll.Checked;
        }

        /// <summary>
        /// The header itself is in groupBox1, but setting it to its current value raises no further
        /// CheckedChanged event. Checkboxes that are not visible keep their state.
        /// </summary>
        private void ckPhaseL1Thresholds_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in this.groupBox1.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible == true)
                    ck.Checked = this.ckPhaseL1Thresholds.Checked;
            }
        }

        /// <summary>
        /// Same cascade for the current group in groupBox2.
        /// </summary>
        private void ckPhaseL2Thresholds_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in this.groupBox2.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible == true)
                    ck.Checked = this.ckPhaseL2Thresholds.Checked;
            }
        }

        /// <summary>
        /// Same cascade for the voltage group in groupBox3.
        /// </summary>
        private void ckPhaseL3Thresholds_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in this.groupBox3.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible == true)
                    ck.Checked = this.ckPhaseL3Thresholds.Checked;
            }
        }

        /// <summary>
        /// Handles ckmagneticFieldImpact and applies the same cascade to the two magnetic duration
        /// checkboxes in groupBox4.
        /// </summary>
        private void ckAmbientTemperature_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in this.groupBox4.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible == true)
                    ck.Checked = this.ckmagneticFieldImpact.Checked;
            }
        }
    }
}
