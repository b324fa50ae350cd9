namespace ELVERIX.DORLERIO_1
{
    partial class ThresholdValueSetting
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
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.numPhaseL3Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL3Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL3Thresholds = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.numPhaseL2Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL2Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL2Thresholds = new System.Windows.Forms.CheckBox();
            this.label29 = new System.Windows.Forms.Label();
            this.numPhaseL1Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL1Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL1Thresholds = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.numTimeForMagnetic = new System.Windows.Forms.NumericUpDown();
            this.ckTimeForMagnetic = new System.Windows.Forms.CheckBox();
            this.numTimesForCurrent = new System.Windows.Forms.NumericUpDown();
            this.ckTimesForCurrent = new System.Windows.Forms.CheckBox();
            this.numTimesForVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckTimesForVoltage = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.numTimeThresholdForSequenceReverse = new System.Windows.Forms.NumericUpDown();
            this.ckTimeThresholdForSequenceReverse = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.numThresholdForSequenceReverse = new System.Windows.Forms.NumericUpDown();
            this.ckThresholdForSequenceReverse = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.numMinusDeviationOfFrequency = new System.Windows.Forms.NumericUpDown();
            this.ckMinusDeviationOfFrequency = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.numPlusDeviationOfFrequency = new System.Windows.Forms.NumericUpDown();
            this.ckPlusDeviationOfFrequency = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.numSteadyDeviationOfFrequency = new System.Windows.Forms.NumericUpDown();
            this.ckSteadyDeviationOfFrequency = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.numTimeThresholdForVoltageAsymmetryCoefficient = new System.Windows.Forms.NumericUpDown();
            this.ckTimeThresholdForVoltageAsymmetryCoefficient = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.numThresholdForVoltageAsymmetryCoefficient = new System.Windows.Forms.NumericUpDown();
            this.ckThresholdForVoltageAsymmetryCoefficient = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.numTimeThresholdForOverCurrent = new System.Windows.Forms.NumericUpDown();
            this.ckTimeThresholdForOverCurrent = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.numThresholdForOverCurrent = new System.Windows.Forms.NumericUpDown();
            this.ckThresholdForOverCurrent = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.numTimeThresholdForVoltageInterrupt = new System.Windows.Forms.NumericUpDown();
            this.ckTimeThresholdForVoltageInterrupt = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.numThresholdForVoltageInterrupt = new System.Windows.Forms.NumericUpDown();
            this.ckThresholdForVoltageInterrupt = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.numTimeThresholdForLoadTangent = new System.Windows.Forms.NumericUpDown();
            this.ckTimeThresholdForLoadTangent = new System.Windows.Forms.CheckBox();
            this.numThresholdForLoadTangent = new System.Windows.Forms.NumericUpDown();
            this.ckThresholdForLoadTangent = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numTimeThresholdForLossVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckTimeThresholdForLossVoltage = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numThresholdForLossVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckThresholdForLossVoltage = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numTimeThresholdForOverVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckTimeThresholdForOverVoltage = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numThresholdForOverVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckThresholdForOverVoltage = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numTimeThresholdForUnderVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckTimeThresholdForUnderVoltage = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numThresholdForUnderVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckThresholdForUnderVoltage = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numClockTimeShiftLimit = new System.Windows.Forms.NumericUpDown();
            this.ckClockTimeShiftLimit = new System.Windows.Forms.CheckBox();
            this.lbCurrentUnblanceTime = new System.Windows.Forms.Label();
            this.numCurrentUnblanceTime = new System.Windows.Forms.NumericUpDown();
            this.ckCurrentUnblanceTime = new System.Windows.Forms.CheckBox();
            this.lbCurrentUnblance = new System.Windows.Forms.Label();
            this.numCurrentUnblance = new System.Windows.Forms.NumericUpDown();
            this.ckCurrentUnblance = new System.Windows.Forms.CheckBox();
            this.lbOverTemperatureTime = new System.Windows.Forms.Label();
            this.numOverTemperatureTime = new System.Windows.Forms.NumericUpDown();
            this.ckOverTemperatureTime = new System.Windows.Forms.CheckBox();
            this.lbOverTemperature = new System.Windows.Forms.Label();
            this.numOverTemperature = new System.Windows.Forms.NumericUpDown();
            this.ckOverTemperature = new System.Windows.Forms.CheckBox();
            this.lbCurrentReverseTime = new System.Windows.Forms.Label();
            this.numCurrentReverseTime = new System.Windows.Forms.NumericUpDown();
            this.ckCurrentReverseTime = new System.Windows.Forms.CheckBox();
            this.lbCurrentReverse = new System.Windows.Forms.Label();
            this.numCurrentReverse = new System.Windows.Forms.NumericUpDown();
            this.ckCurrentReverse = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeForMagnetic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimesForCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimesForVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForSequenceReverse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForSequenceReverse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinusDeviationOfFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPlusDeviationOfFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSteadyDeviationOfFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForVoltageAsymmetryCoefficient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForVoltageAsymmetryCoefficient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForOverCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForOverCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForVoltageInterrupt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForVoltageInterrupt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForLoadTangent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForLoadTangent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForLossVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForLossVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForOverVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForOverVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForUnderVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForUnderVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClockTimeShiftLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentUnblanceTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentUnblance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverTemperatureTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverTemperature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentReverseTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentReverse)).BeginInit();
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
            this.gbMeterPara.Controls.Add(this.label21);
            this.gbMeterPara.Controls.Add(this.label22);
            this.gbMeterPara.Controls.Add(this.label23);
            this.gbMeterPara.Controls.Add(this.label24);
            this.gbMeterPara.Controls.Add(this.label25);
            this.gbMeterPara.Controls.Add(this.label26);
            this.gbMeterPara.Controls.Add(this.label27);
            this.gbMeterPara.Controls.Add(this.numPhaseL3Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL3Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL3Thresholds);
            this.gbMeterPara.Controls.Add(this.label28);
            this.gbMeterPara.Controls.Add(this.numPhaseL2Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL2Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL2Thresholds);
            this.gbMeterPara.Controls.Add(this.label29);
            this.gbMeterPara.Controls.Add(this.numPhaseL1Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL1Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL1Thresholds);
            this.gbMeterPara.Controls.Add(this.label20);
            this.gbMeterPara.Controls.Add(this.numTimeForMagnetic);
            this.gbMeterPara.Controls.Add(this.ckTimeForMagnetic);
            this.gbMeterPara.Controls.Add(this.numTimesForCurrent);
            this.gbMeterPara.Controls.Add(this.ckTimesForCurrent);
            this.gbMeterPara.Controls.Add(this.numTimesForVoltage);
            this.gbMeterPara.Controls.Add(this.ckTimesForVoltage);
            this.gbMeterPara.Controls.Add(this.label18);
            this.gbMeterPara.Controls.Add(this.numTimeThresholdForSequenceReverse);
            this.gbMeterPara.Controls.Add(this.ckTimeThresholdForSequenceReverse);
            this.gbMeterPara.Controls.Add(this.label19);
            this.gbMeterPara.Controls.Add(this.numThresholdForSequenceReverse);
            this.gbMeterPara.Controls.Add(this.ckThresholdForSequenceReverse);
            this.gbMeterPara.Controls.Add(this.label17);
            this.gbMeterPara.Controls.Add(this.numMinusDeviationOfFrequency);
            this.gbMeterPara.Controls.Add(this.ckMinusDeviationOfFrequency);
            this.gbMeterPara.Controls.Add(this.label16);
            this.gbMeterPara.Controls.Add(this.numPlusDeviationOfFrequency);
            this.gbMeterPara.Controls.Add(this.ckPlusDeviationOfFrequency);
            this.gbMeterPara.Controls.Add(this.label15);
            this.gbMeterPara.Controls.Add(this.numSteadyDeviationOfFrequency);
            this.gbMeterPara.Controls.Add(this.ckSteadyDeviationOfFrequency);
            this.gbMeterPara.Controls.Add(this.label13);
            this.gbMeterPara.Controls.Add(this.numTimeThresholdForVoltageAsymmetryCoefficient);
            this.gbMeterPara.Controls.Add(this.ckTimeThresholdForVoltageAsymmetryCoefficient);
            this.gbMeterPara.Controls.Add(this.label14);
            this.gbMeterPara.Controls.Add(this.numThresholdForVoltageAsymmetryCoefficient);
            this.gbMeterPara.Controls.Add(this.ckThresholdForVoltageAsymmetryCoefficient);
            this.gbMeterPara.Controls.Add(this.label11);
            this.gbMeterPara.Controls.Add(this.numTimeThresholdForOverCurrent);
            this.gbMeterPara.Controls.Add(this.ckTimeThresholdForOverCurrent);
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.numThresholdForOverCurrent);
            this.gbMeterPara.Controls.Add(this.ckThresholdForOverCurrent);
            this.gbMeterPara.Controls.Add(this.label9);
            this.gbMeterPara.Controls.Add(this.numTimeThresholdForVoltageInterrupt);
            this.gbMeterPara.Controls.Add(this.ckTimeThresholdForVoltageInterrupt);
            this.gbMeterPara.Controls.Add(this.label10);
            this.gbMeterPara.Controls.Add(this.numThresholdForVoltageInterrupt);
            this.gbMeterPara.Controls.Add(this.ckThresholdForVoltageInterrupt);
            this.gbMeterPara.Controls.Add(this.label8);
            this.gbMeterPara.Controls.Add(this.numTimeThresholdForLoadTangent);
            this.gbMeterPara.Controls.Add(this.ckTimeThresholdForLoadTangent);
            this.gbMeterPara.Controls.Add(this.numThresholdForLoadTangent);
            this.gbMeterPara.Controls.Add(this.ckThresholdForLoadTangent);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.numTimeThresholdForLossVoltage);
            this.gbMeterPara.Controls.Add(this.ckTimeThresholdForLossVoltage);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.numThresholdForLossVoltage);
            this.gbMeterPara.Controls.Add(this.ckThresholdForLossVoltage);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numTimeThresholdForOverVoltage);
            this.gbMeterPara.Controls.Add(this.ckTimeThresholdForOverVoltage);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.numThresholdForOverVoltage);
            this.gbMeterPara.Controls.Add(this.ckThresholdForOverVoltage);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numTimeThresholdForUnderVoltage);
            this.gbMeterPara.Controls.Add(this.ckTimeThresholdForUnderVoltage);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numThresholdForUnderVoltage);
            this.gbMeterPara.Controls.Add(this.ckThresholdForUnderVoltage);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numClockTimeShiftLimit);
            this.gbMeterPara.Controls.Add(this.ckClockTimeShiftLimit);
            this.gbMeterPara.Controls.Add(this.lbCurrentUnblanceTime);
            this.gbMeterPara.Controls.Add(this.numCurrentUnblanceTime);
            this.gbMeterPara.Controls.Add(this.ckCurrentUnblanceTime);
            this.gbMeterPara.Controls.Add(this.lbCurrentUnblance);
            this.gbMeterPara.Controls.Add(this.numCurrentUnblance);
            this.gbMeterPara.Controls.Add(this.ckCurrentUnblance);
            this.gbMeterPara.Controls.Add(this.lbOverTemperatureTime);
            this.gbMeterPara.Controls.Add(this.numOverTemperatureTime);
            this.gbMeterPara.Controls.Add(this.ckOverTemperatureTime);
            this.gbMeterPara.Controls.Add(this.lbOverTemperature);
            this.gbMeterPara.Controls.Add(this.numOverTemperature);
            this.gbMeterPara.Controls.Add(this.ckOverTemperature);
            this.gbMeterPara.Controls.Add(this.lbCurrentReverseTime);
            this.gbMeterPara.Controls.Add(this.numCurrentReverseTime);
            this.gbMeterPara.Controls.Add(this.ckCurrentReverseTime);
            this.gbMeterPara.Controls.Add(this.lbCurrentReverse);
            this.gbMeterPara.Controls.Add(this.numCurrentReverse);
            this.gbMeterPara.Controls.Add(this.ckCurrentReverse);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(997, 567);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(934, 343);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(14, 14);
            this.label21.TabIndex = 237;
            this.label21.Text = "A";
            this.label21.Visible = false;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(851, 343);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 14);
            this.label22.TabIndex = 236;
            this.label22.Text = "A";
            this.label22.Visible = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(851, 315);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(14, 14);
            this.label23.TabIndex = 235;
            this.label23.Text = "A";
            this.label23.Visible = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(934, 315);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(14, 14);
            this.label24.TabIndex = 234;
            this.label24.Text = "A";
            this.label24.Visible = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(934, 286);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(14, 14);
            this.label25.TabIndex = 233;
            this.label25.Text = "A";
            this.label25.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(851, 287);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(14, 14);
            this.label26.TabIndex = 232;
            this.label26.Text = "A";
            this.label26.Visible = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(862, 343);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(15, 14);
            this.label27.TabIndex = 231;
            this.label27.Text = "--";
            this.label27.Visible = false;
            // 
            // numPhaseL3Thresholds_up
            // 
            this.numPhaseL3Thresholds_up.Location = new System.Drawing.Point(878, 339);
            this.numPhaseL3Thresholds_up.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPhaseL3Thresholds_up.Name = "numPhaseL3Thresholds_up";
            this.numPhaseL3Thresholds_up.Size = new System.Drawing.Size(52, 22);
            this.numPhaseL3Thresholds_up.TabIndex = 230;
            this.numPhaseL3Thresholds_up.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.numPhaseL3Thresholds_up.Visible = false;
            // 
            // numPhaseL3Thresholds_down
            // 
            this.numPhaseL3Thresholds_down.Enabled = false;
            this.numPhaseL3Thresholds_down.Location = new System.Drawing.Point(771, 339);
            this.numPhaseL3Thresholds_down.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPhaseL3Thresholds_down.Name = "numPhaseL3Thresholds_down";
            this.numPhaseL3Thresholds_down.ReadOnly = true;
            this.numPhaseL3Thresholds_down.Size = new System.Drawing.Size(77, 22);
            this.numPhaseL3Thresholds_down.TabIndex = 229;
            this.numPhaseL3Thresholds_down.Visible = false;
            // 
            // ckPhaseL3Thresholds
            // 
            this.ckPhaseL3Thresholds.AutoSize = true;
            this.ckPhaseL3Thresholds.Location = new System.Drawing.Point(452, 340);
            this.ckPhaseL3Thresholds.Name = "ckPhaseL3Thresholds";
            this.ckPhaseL3Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL3Thresholds.TabIndex = 228;
            this.ckPhaseL3Thresholds.Text = "Supervision Current phase L3 thresholds";
            this.ckPhaseL3Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL3Thresholds.Visible = false;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(862, 315);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(15, 14);
            this.label28.TabIndex = 227;
            this.label28.Text = "--";
            this.label28.Visible = false;
            // 
            // numPhaseL2Thresholds_up
            // 
            this.numPhaseL2Thresholds_up.Location = new System.Drawing.Point(878, 311);
            this.numPhaseL2Thresholds_up.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPhaseL2Thresholds_up.Name = "numPhaseL2Thresholds_up";
            this.numPhaseL2Thresholds_up.Size = new System.Drawing.Size(52, 22);
            this.numPhaseL2Thresholds_up.TabIndex = 226;
            this.numPhaseL2Thresholds_up.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.numPhaseL2Thresholds_up.Visible = false;
            // 
            // numPhaseL2Thresholds_down
            // 
            this.numPhaseL2Thresholds_down.Enabled = false;
            this.numPhaseL2Thresholds_down.Location = new System.Drawing.Point(771, 311);
            this.numPhaseL2Thresholds_down.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPhaseL2Thresholds_down.Name = "numPhaseL2Thresholds_down";
            this.numPhaseL2Thresholds_down.ReadOnly = true;
            this.numPhaseL2Thresholds_down.Size = new System.Drawing.Size(77, 22);
            this.numPhaseL2Thresholds_down.TabIndex = 225;
            this.numPhaseL2Thresholds_down.Visible = false;
            // 
            // ckPhaseL2Thresholds
            // 
            this.ckPhaseL2Thresholds.AutoSize = true;
            this.ckPhaseL2Thresholds.Location = new System.Drawing.Point(452, 312);
            this.ckPhaseL2Thresholds.Name = "ckPhaseL2Thresholds";
            this.ckPhaseL2Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL2Thresholds.TabIndex = 224;
            this.ckPhaseL2Thresholds.Text = "Supervision Current phase L2 thresholds";
            this.ckPhaseL2Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL2Thresholds.Visible = false;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(862, 287);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(15, 14);
            this.label29.TabIndex = 223;
            this.label29.Text = "--";
            this.label29.Visible = false;
            // 
            // numPhaseL1Thresholds_up
            // 
            this.numPhaseL1Thresholds_up.Location = new System.Drawing.Point(878, 283);
            this.numPhaseL1Thresholds_up.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPhaseL1Thresholds_up.Name = "numPhaseL1Thresholds_up";
            this.numPhaseL1Thresholds_up.Size = new System.Drawing.Size(52, 22);
            this.numPhaseL1Thresholds_up.TabIndex = 222;
            this.numPhaseL1Thresholds_up.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.numPhaseL1Thresholds_up.Visible = false;
            // 
            // numPhaseL1Thresholds_down
            // 
            this.numPhaseL1Thresholds_down.Enabled = false;
            this.numPhaseL1Thresholds_down.Location = new System.Drawing.Point(771, 283);
            this.numPhaseL1Thresholds_down.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPhaseL1Thresholds_down.Name = "numPhaseL1Thresholds_down";
            this.numPhaseL1Thresholds_down.ReadOnly = true;
            this.numPhaseL1Thresholds_down.Size = new System.Drawing.Size(77, 22);
            this.numPhaseL1Thresholds_down.TabIndex = 221;
            this.numPhaseL1Thresholds_down.Visible = false;
            // 
            // ckPhaseL1Thresholds
            // 
            this.ckPhaseL1Thresholds.AutoSize = true;
            this.ckPhaseL1Thresholds.Location = new System.Drawing.Point(452, 284);
            this.ckPhaseL1Thresholds.Name = "ckPhaseL1Thresholds";
            this.ckPhaseL1Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL1Thresholds.TabIndex = 220;
            this.ckPhaseL1Thresholds.Text = "Supervision Current phase L1 thresholds";
            this.ckPhaseL1Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL1Thresholds.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(853, 259);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(13, 14);
            this.label20.TabIndex = 204;
            this.label20.Text = "s";
            // 
            // numTimeForMagnetic
            // 
            this.numTimeForMagnetic.Location = new System.Drawing.Point(771, 255);
            this.numTimeForMagnetic.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeForMagnetic.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeForMagnetic.Name = "numTimeForMagnetic";
            this.numTimeForMagnetic.Size = new System.Drawing.Size(77, 22);
            this.numTimeForMagnetic.TabIndex = 203;
            this.numTimeForMagnetic.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeForMagnetic
            // 
            this.ckTimeForMagnetic.AutoSize = true;
            this.ckTimeForMagnetic.Location = new System.Drawing.Point(452, 260);
            this.ckTimeForMagnetic.Name = "ckTimeForMagnetic";
            this.ckTimeForMagnetic.Size = new System.Drawing.Size(232, 18);
            this.ckTimeForMagnetic.TabIndex = 202;
            this.ckTimeForMagnetic.Text = "Time threshold for magnetic influence";
            this.ckTimeForMagnetic.UseVisualStyleBackColor = true;
            // 
            // numTimesForCurrent
            // 
            this.numTimesForCurrent.Location = new System.Drawing.Point(771, 229);
            this.numTimesForCurrent.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numTimesForCurrent.Name = "numTimesForCurrent";
            this.numTimesForCurrent.Size = new System.Drawing.Size(77, 22);
            this.numTimesForCurrent.TabIndex = 198;
            this.numTimesForCurrent.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // ckTimesForCurrent
            // 
            this.ckTimesForCurrent.AutoSize = true;
            this.ckTimesForCurrent.Location = new System.Drawing.Point(452, 231);
            this.ckTimesForCurrent.Name = "ckTimesForCurrent";
            this.ckTimesForCurrent.Size = new System.Drawing.Size(230, 18);
            this.ckTimesForCurrent.TabIndex = 197;
            this.ckTimesForCurrent.Text = "Times threshold for abnormal current";
            this.ckTimesForCurrent.UseVisualStyleBackColor = true;
            // 
            // numTimesForVoltage
            // 
            this.numTimesForVoltage.Location = new System.Drawing.Point(771, 201);
            this.numTimesForVoltage.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numTimesForVoltage.Name = "numTimesForVoltage";
            this.numTimesForVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimesForVoltage.TabIndex = 196;
            this.numTimesForVoltage.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // ckTimesForVoltage
            // 
            this.ckTimesForVoltage.AutoSize = true;
            this.ckTimesForVoltage.Location = new System.Drawing.Point(452, 203);
            this.ckTimesForVoltage.Name = "ckTimesForVoltage";
            this.ckTimesForVoltage.Size = new System.Drawing.Size(232, 18);
            this.ckTimesForVoltage.TabIndex = 195;
            this.ckTimesForVoltage.Text = "Times threshold for abnormal voltage";
            this.ckTimesForVoltage.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(854, 174);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(13, 14);
            this.label18.TabIndex = 194;
            this.label18.Text = "s";
            // 
            // numTimeThresholdForSequenceReverse
            // 
            this.numTimeThresholdForSequenceReverse.Location = new System.Drawing.Point(771, 170);
            this.numTimeThresholdForSequenceReverse.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForSequenceReverse.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeThresholdForSequenceReverse.Name = "numTimeThresholdForSequenceReverse";
            this.numTimeThresholdForSequenceReverse.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForSequenceReverse.TabIndex = 193;
            this.numTimeThresholdForSequenceReverse.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeThresholdForSequenceReverse
            // 
            this.ckTimeThresholdForSequenceReverse.AutoSize = true;
            this.ckTimeThresholdForSequenceReverse.Location = new System.Drawing.Point(452, 174);
            this.ckTimeThresholdForSequenceReverse.Name = "ckTimeThresholdForSequenceReverse";
            this.ckTimeThresholdForSequenceReverse.Size = new System.Drawing.Size(226, 18);
            this.ckTimeThresholdForSequenceReverse.TabIndex = 192;
            this.ckTimeThresholdForSequenceReverse.Text = "Time threshold for sequence reverse";
            this.ckTimeThresholdForSequenceReverse.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(854, 147);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(16, 14);
            this.label19.TabIndex = 191;
            this.label19.Text = "%";
            // 
            // numThresholdForSequenceReverse
            // 
            this.numThresholdForSequenceReverse.DecimalPlaces = 2;
            this.numThresholdForSequenceReverse.Location = new System.Drawing.Point(771, 142);
            this.numThresholdForSequenceReverse.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForSequenceReverse.Name = "numThresholdForSequenceReverse";
            this.numThresholdForSequenceReverse.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForSequenceReverse.TabIndex = 190;
            this.numThresholdForSequenceReverse.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckThresholdForSequenceReverse
            // 
            this.ckThresholdForSequenceReverse.AutoSize = true;
            this.ckThresholdForSequenceReverse.Location = new System.Drawing.Point(452, 146);
            this.ckThresholdForSequenceReverse.Name = "ckThresholdForSequenceReverse";
            this.ckThresholdForSequenceReverse.Size = new System.Drawing.Size(198, 18);
            this.ckThresholdForSequenceReverse.TabIndex = 189;
            this.ckThresholdForSequenceReverse.Text = "Threshold for sequence reverse";
            this.ckThresholdForSequenceReverse.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(853, 523);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(16, 14);
            this.label17.TabIndex = 188;
            this.label17.Text = "%";
            this.label17.Visible = false;
            // 
            // numMinusDeviationOfFrequency
            // 
            this.numMinusDeviationOfFrequency.DecimalPlaces = 2;
            this.numMinusDeviationOfFrequency.Location = new System.Drawing.Point(770, 518);
            this.numMinusDeviationOfFrequency.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numMinusDeviationOfFrequency.Name = "numMinusDeviationOfFrequency";
            this.numMinusDeviationOfFrequency.Size = new System.Drawing.Size(77, 22);
            this.numMinusDeviationOfFrequency.TabIndex = 187;
            this.numMinusDeviationOfFrequency.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numMinusDeviationOfFrequency.Visible = false;
            // 
            // ckMinusDeviationOfFrequency
            // 
            this.ckMinusDeviationOfFrequency.AutoSize = true;
            this.ckMinusDeviationOfFrequency.Location = new System.Drawing.Point(466, 522);
            this.ckMinusDeviationOfFrequency.Name = "ckMinusDeviationOfFrequency";
            this.ckMinusDeviationOfFrequency.Size = new System.Drawing.Size(210, 18);
            this.ckMinusDeviationOfFrequency.TabIndex = 186;
            this.ckMinusDeviationOfFrequency.Text = "Minus deviation of frequency in %";
            this.ckMinusDeviationOfFrequency.UseVisualStyleBackColor = true;
            this.ckMinusDeviationOfFrequency.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(853, 495);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 14);
            this.label16.TabIndex = 185;
            this.label16.Text = "%";
            this.label16.Visible = false;
            // 
            // numPlusDeviationOfFrequency
            // 
            this.numPlusDeviationOfFrequency.DecimalPlaces = 2;
            this.numPlusDeviationOfFrequency.Location = new System.Drawing.Point(770, 490);
            this.numPlusDeviationOfFrequency.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPlusDeviationOfFrequency.Name = "numPlusDeviationOfFrequency";
            this.numPlusDeviationOfFrequency.Size = new System.Drawing.Size(77, 22);
            this.numPlusDeviationOfFrequency.TabIndex = 184;
            this.numPlusDeviationOfFrequency.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numPlusDeviationOfFrequency.Visible = false;
            // 
            // ckPlusDeviationOfFrequency
            // 
            this.ckPlusDeviationOfFrequency.AutoSize = true;
            this.ckPlusDeviationOfFrequency.Location = new System.Drawing.Point(466, 494);
            this.ckPlusDeviationOfFrequency.Name = "ckPlusDeviationOfFrequency";
            this.ckPlusDeviationOfFrequency.Size = new System.Drawing.Size(199, 18);
            this.ckPlusDeviationOfFrequency.TabIndex = 183;
            this.ckPlusDeviationOfFrequency.Text = "Plus deviation of frequency in %";
            this.ckPlusDeviationOfFrequency.UseVisualStyleBackColor = true;
            this.ckPlusDeviationOfFrequency.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(853, 467);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(20, 14);
            this.label15.TabIndex = 182;
            this.label15.Text = "Hz";
            this.label15.Visible = false;
            // 
            // numSteadyDeviationOfFrequency
            // 
            this.numSteadyDeviationOfFrequency.DecimalPlaces = 2;
            this.numSteadyDeviationOfFrequency.Location = new System.Drawing.Point(770, 462);
            this.numSteadyDeviationOfFrequency.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numSteadyDeviationOfFrequency.Name = "numSteadyDeviationOfFrequency";
            this.numSteadyDeviationOfFrequency.Size = new System.Drawing.Size(77, 22);
            this.numSteadyDeviationOfFrequency.TabIndex = 181;
            this.numSteadyDeviationOfFrequency.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numSteadyDeviationOfFrequency.Visible = false;
            // 
            // ckSteadyDeviationOfFrequency
            // 
            this.ckSteadyDeviationOfFrequency.AutoSize = true;
            this.ckSteadyDeviationOfFrequency.Location = new System.Drawing.Point(466, 466);
            this.ckSteadyDeviationOfFrequency.Name = "ckSteadyDeviationOfFrequency";
            this.ckSteadyDeviationOfFrequency.Size = new System.Drawing.Size(188, 18);
            this.ckSteadyDeviationOfFrequency.TabIndex = 180;
            this.ckSteadyDeviationOfFrequency.Text = "Steady deviation of Frequency";
            this.ckSteadyDeviationOfFrequency.UseVisualStyleBackColor = true;
            this.ckSteadyDeviationOfFrequency.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(854, 118);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 14);
            this.label13.TabIndex = 179;
            this.label13.Text = "s";
            // 
            // numTimeThresholdForVoltageAsymmetryCoefficient
            // 
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(771, 114);
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Name = "numTimeThresholdForVoltageAsymmetryCoefficient";
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForVoltageAsymmetryCoefficient.TabIndex = 178;
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeThresholdForVoltageAsymmetryCoefficient
            // 
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.AutoSize = true;
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(452, 118);
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Name = "ckTimeThresholdForVoltageAsymmetryCoefficient";
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(290, 18);
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.TabIndex = 177;
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Text = "Time threshold for voltage asymmetry coefficient";
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(854, 91);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(16, 14);
            this.label14.TabIndex = 176;
            this.label14.Text = "%";
            // 
            // numThresholdForVoltageAsymmetryCoefficient
            // 
            this.numThresholdForVoltageAsymmetryCoefficient.DecimalPlaces = 2;
            this.numThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(771, 86);
            this.numThresholdForVoltageAsymmetryCoefficient.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForVoltageAsymmetryCoefficient.Name = "numThresholdForVoltageAsymmetryCoefficient";
            this.numThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForVoltageAsymmetryCoefficient.TabIndex = 175;
            this.numThresholdForVoltageAsymmetryCoefficient.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckThresholdForVoltageAsymmetryCoefficient
            // 
            this.ckThresholdForVoltageAsymmetryCoefficient.AutoSize = true;
            this.ckThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(452, 90);
            this.ckThresholdForVoltageAsymmetryCoefficient.Name = "ckThresholdForVoltageAsymmetryCoefficient";
            this.ckThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(262, 18);
            this.ckThresholdForVoltageAsymmetryCoefficient.TabIndex = 174;
            this.ckThresholdForVoltageAsymmetryCoefficient.Text = "Threshold for voltage asymmetry coefficient";
            this.ckThresholdForVoltageAsymmetryCoefficient.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(854, 62);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 14);
            this.label11.TabIndex = 173;
            this.label11.Text = "s";
            // 
            // numTimeThresholdForOverCurrent
            // 
            this.numTimeThresholdForOverCurrent.Location = new System.Drawing.Point(771, 58);
            this.numTimeThresholdForOverCurrent.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForOverCurrent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeThresholdForOverCurrent.Name = "numTimeThresholdForOverCurrent";
            this.numTimeThresholdForOverCurrent.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForOverCurrent.TabIndex = 172;
            this.numTimeThresholdForOverCurrent.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeThresholdForOverCurrent
            // 
            this.ckTimeThresholdForOverCurrent.AutoSize = true;
            this.ckTimeThresholdForOverCurrent.Location = new System.Drawing.Point(452, 62);
            this.ckTimeThresholdForOverCurrent.Name = "ckTimeThresholdForOverCurrent";
            this.ckTimeThresholdForOverCurrent.Size = new System.Drawing.Size(194, 18);
            this.ckTimeThresholdForOverCurrent.TabIndex = 171;
            this.ckTimeThresholdForOverCurrent.Text = "Time threshold for оver current";
            this.ckTimeThresholdForOverCurrent.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(854, 35);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(16, 14);
            this.label12.TabIndex = 170;
            this.label12.Text = "%";
            // 
            // numThresholdForOverCurrent
            // 
            this.numThresholdForOverCurrent.DecimalPlaces = 2;
            this.numThresholdForOverCurrent.Location = new System.Drawing.Point(771, 30);
            this.numThresholdForOverCurrent.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForOverCurrent.Name = "numThresholdForOverCurrent";
            this.numThresholdForOverCurrent.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForOverCurrent.TabIndex = 169;
            this.numThresholdForOverCurrent.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckThresholdForOverCurrent
            // 
            this.ckThresholdForOverCurrent.AutoSize = true;
            this.ckThresholdForOverCurrent.Location = new System.Drawing.Point(452, 34);
            this.ckThresholdForOverCurrent.Name = "ckThresholdForOverCurrent";
            this.ckThresholdForOverCurrent.Size = new System.Drawing.Size(166, 18);
            this.ckThresholdForOverCurrent.TabIndex = 168;
            this.ckThresholdForOverCurrent.Text = "Threshold for оver current";
            this.ckThresholdForOverCurrent.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(910, 383);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(13, 14);
            this.label9.TabIndex = 167;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numTimeThresholdForVoltageInterrupt
            // 
            this.numTimeThresholdForVoltageInterrupt.Location = new System.Drawing.Point(812, 413);
            this.numTimeThresholdForVoltageInterrupt.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForVoltageInterrupt.Name = "numTimeThresholdForVoltageInterrupt";
            this.numTimeThresholdForVoltageInterrupt.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForVoltageInterrupt.TabIndex = 166;
            this.numTimeThresholdForVoltageInterrupt.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numTimeThresholdForVoltageInterrupt.Visible = false;
            // 
            // ckTimeThresholdForVoltageInterrupt
            // 
            this.ckTimeThresholdForVoltageInterrupt.AutoSize = true;
            this.ckTimeThresholdForVoltageInterrupt.Location = new System.Drawing.Point(493, 417);
            this.ckTimeThresholdForVoltageInterrupt.Name = "ckTimeThresholdForVoltageInterrupt";
            this.ckTimeThresholdForVoltageInterrupt.Size = new System.Drawing.Size(221, 18);
            this.ckTimeThresholdForVoltageInterrupt.TabIndex = 165;
            this.ckTimeThresholdForVoltageInterrupt.Text = "Time threshold for voltage interrupt";
            this.ckTimeThresholdForVoltageInterrupt.UseVisualStyleBackColor = true;
            this.ckTimeThresholdForVoltageInterrupt.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(858, 442);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 14);
            this.label10.TabIndex = 164;
            this.label10.Text = "%";
            this.label10.Visible = false;
            // 
            // numThresholdForVoltageInterrupt
            // 
            this.numThresholdForVoltageInterrupt.DecimalPlaces = 2;
            this.numThresholdForVoltageInterrupt.Location = new System.Drawing.Point(775, 437);
            this.numThresholdForVoltageInterrupt.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForVoltageInterrupt.Name = "numThresholdForVoltageInterrupt";
            this.numThresholdForVoltageInterrupt.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForVoltageInterrupt.TabIndex = 163;
            this.numThresholdForVoltageInterrupt.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numThresholdForVoltageInterrupt.Visible = false;
            // 
            // ckThresholdForVoltageInterrupt
            // 
            this.ckThresholdForVoltageInterrupt.AutoSize = true;
            this.ckThresholdForVoltageInterrupt.Location = new System.Drawing.Point(471, 441);
            this.ckThresholdForVoltageInterrupt.Name = "ckThresholdForVoltageInterrupt";
            this.ckThresholdForVoltageInterrupt.Size = new System.Drawing.Size(193, 18);
            this.ckThresholdForVoltageInterrupt.TabIndex = 162;
            this.ckThresholdForVoltageInterrupt.Text = "Threshold for voltage interrupt";
            this.ckThresholdForVoltageInterrupt.UseVisualStyleBackColor = true;
            this.ckThresholdForVoltageInterrupt.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(421, 369);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 14);
            this.label8.TabIndex = 161;
            this.label8.Text = "s";
            // 
            // numTimeThresholdForLoadTangent
            // 
            this.numTimeThresholdForLoadTangent.Location = new System.Drawing.Point(338, 365);
            this.numTimeThresholdForLoadTangent.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForLoadTangent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeThresholdForLoadTangent.Name = "numTimeThresholdForLoadTangent";
            this.numTimeThresholdForLoadTangent.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForLoadTangent.TabIndex = 160;
            this.numTimeThresholdForLoadTangent.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeThresholdForLoadTangent
            // 
            this.ckTimeThresholdForLoadTangent.AutoSize = true;
            this.ckTimeThresholdForLoadTangent.Location = new System.Drawing.Point(33, 369);
            this.ckTimeThresholdForLoadTangent.Name = "ckTimeThresholdForLoadTangent";
            this.ckTimeThresholdForLoadTangent.Size = new System.Drawing.Size(270, 18);
            this.ckTimeThresholdForLoadTangent.TabIndex = 159;
            this.ckTimeThresholdForLoadTangent.Text = "Time threshold for fixing excess load tangent";
            this.ckTimeThresholdForLoadTangent.UseVisualStyleBackColor = true;
            // 
            // numThresholdForLoadTangent
            // 
            this.numThresholdForLoadTangent.DecimalPlaces = 3;
            this.numThresholdForLoadTangent.Location = new System.Drawing.Point(338, 337);
            this.numThresholdForLoadTangent.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForLoadTangent.Name = "numThresholdForLoadTangent";
            this.numThresholdForLoadTangent.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForLoadTangent.TabIndex = 158;
            this.numThresholdForLoadTangent.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckThresholdForLoadTangent
            // 
            this.ckThresholdForLoadTangent.AutoSize = true;
            this.ckThresholdForLoadTangent.Location = new System.Drawing.Point(33, 341);
            this.ckThresholdForLoadTangent.Name = "ckThresholdForLoadTangent";
            this.ckThresholdForLoadTangent.Size = new System.Drawing.Size(242, 18);
            this.ckThresholdForLoadTangent.TabIndex = 157;
            this.ckThresholdForLoadTangent.Text = "Threshold for fixing excess load tangent";
            this.ckThresholdForLoadTangent.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(420, 314);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(13, 14);
            this.label6.TabIndex = 156;
            this.label6.Text = "s";
            // 
            // numTimeThresholdForLossVoltage
            // 
            this.numTimeThresholdForLossVoltage.Location = new System.Drawing.Point(337, 310);
            this.numTimeThresholdForLossVoltage.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForLossVoltage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeThresholdForLossVoltage.Name = "numTimeThresholdForLossVoltage";
            this.numTimeThresholdForLossVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForLossVoltage.TabIndex = 155;
            this.numTimeThresholdForLossVoltage.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeThresholdForLossVoltage
            // 
            this.ckTimeThresholdForLossVoltage.AutoSize = true;
            this.ckTimeThresholdForLossVoltage.Location = new System.Drawing.Point(33, 314);
            this.ckTimeThresholdForLossVoltage.Name = "ckTimeThresholdForLossVoltage";
            this.ckTimeThresholdForLossVoltage.Size = new System.Drawing.Size(196, 18);
            this.ckTimeThresholdForLossVoltage.TabIndex = 154;
            this.ckTimeThresholdForLossVoltage.Text = "Time threshold for loss voltage";
            this.ckTimeThresholdForLossVoltage.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(396, 458);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 14);
            this.label7.TabIndex = 153;
            this.label7.Text = "%";
            this.label7.Visible = false;
            // 
            // numThresholdForLossVoltage
            // 
            this.numThresholdForLossVoltage.DecimalPlaces = 2;
            this.numThresholdForLossVoltage.Location = new System.Drawing.Point(313, 453);
            this.numThresholdForLossVoltage.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForLossVoltage.Name = "numThresholdForLossVoltage";
            this.numThresholdForLossVoltage.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForLossVoltage.TabIndex = 152;
            this.numThresholdForLossVoltage.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numThresholdForLossVoltage.Visible = false;
            // 
            // ckThresholdForLossVoltage
            // 
            this.ckThresholdForLossVoltage.AutoSize = true;
            this.ckThresholdForLossVoltage.Location = new System.Drawing.Point(9, 457);
            this.ckThresholdForLossVoltage.Name = "ckThresholdForLossVoltage";
            this.ckThresholdForLossVoltage.Size = new System.Drawing.Size(168, 18);
            this.ckThresholdForLossVoltage.TabIndex = 151;
            this.ckThresholdForLossVoltage.Text = "Threshold for loss voltage";
            this.ckThresholdForLossVoltage.UseVisualStyleBackColor = true;
            this.ckThresholdForLossVoltage.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(420, 286);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(13, 14);
            this.label5.TabIndex = 150;
            this.label5.Text = "s";
            // 
            // numTimeThresholdForOverVoltage
            // 
            this.numTimeThresholdForOverVoltage.Location = new System.Drawing.Point(337, 282);
            this.numTimeThresholdForOverVoltage.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForOverVoltage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeThresholdForOverVoltage.Name = "numTimeThresholdForOverVoltage";
            this.numTimeThresholdForOverVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForOverVoltage.TabIndex = 149;
            this.numTimeThresholdForOverVoltage.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeThresholdForOverVoltage
            // 
            this.ckTimeThresholdForOverVoltage.AutoSize = true;
            this.ckTimeThresholdForOverVoltage.Location = new System.Drawing.Point(33, 286);
            this.ckTimeThresholdForOverVoltage.Name = "ckTimeThresholdForOverVoltage";
            this.ckTimeThresholdForOverVoltage.Size = new System.Drawing.Size(196, 18);
            this.ckTimeThresholdForOverVoltage.TabIndex = 148;
            this.ckTimeThresholdForOverVoltage.Text = "Time threshold for over voltage";
            this.ckTimeThresholdForOverVoltage.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(420, 259);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 14);
            this.label4.TabIndex = 147;
            this.label4.Text = "%";
            // 
            // numThresholdForOverVoltage
            // 
            this.numThresholdForOverVoltage.DecimalPlaces = 2;
            this.numThresholdForOverVoltage.Location = new System.Drawing.Point(337, 254);
            this.numThresholdForOverVoltage.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForOverVoltage.Name = "numThresholdForOverVoltage";
            this.numThresholdForOverVoltage.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForOverVoltage.TabIndex = 146;
            this.numThresholdForOverVoltage.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckThresholdForOverVoltage
            // 
            this.ckThresholdForOverVoltage.AutoSize = true;
            this.ckThresholdForOverVoltage.Location = new System.Drawing.Point(33, 258);
            this.ckThresholdForOverVoltage.Name = "ckThresholdForOverVoltage";
            this.ckThresholdForOverVoltage.Size = new System.Drawing.Size(168, 18);
            this.ckThresholdForOverVoltage.TabIndex = 145;
            this.ckThresholdForOverVoltage.Text = "Threshold for over voltage";
            this.ckThresholdForOverVoltage.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(420, 230);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 14);
            this.label3.TabIndex = 144;
            this.label3.Text = "s";
            // 
            // numTimeThresholdForUnderVoltage
            // 
            this.numTimeThresholdForUnderVoltage.Location = new System.Drawing.Point(337, 226);
            this.numTimeThresholdForUnderVoltage.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForUnderVoltage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeThresholdForUnderVoltage.Name = "numTimeThresholdForUnderVoltage";
            this.numTimeThresholdForUnderVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForUnderVoltage.TabIndex = 143;
            this.numTimeThresholdForUnderVoltage.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeThresholdForUnderVoltage
            // 
            this.ckTimeThresholdForUnderVoltage.AutoSize = true;
            this.ckTimeThresholdForUnderVoltage.Location = new System.Drawing.Point(33, 230);
            this.ckTimeThresholdForUnderVoltage.Name = "ckTimeThresholdForUnderVoltage";
            this.ckTimeThresholdForUnderVoltage.Size = new System.Drawing.Size(205, 18);
            this.ckTimeThresholdForUnderVoltage.TabIndex = 142;
            this.ckTimeThresholdForUnderVoltage.Text = "Time threshold for under voltage";
            this.ckTimeThresholdForUnderVoltage.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(420, 203);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 14);
            this.label2.TabIndex = 141;
            this.label2.Text = "%";
            // 
            // numThresholdForUnderVoltage
            // 
            this.numThresholdForUnderVoltage.DecimalPlaces = 2;
            this.numThresholdForUnderVoltage.Location = new System.Drawing.Point(337, 198);
            this.numThresholdForUnderVoltage.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForUnderVoltage.Name = "numThresholdForUnderVoltage";
            this.numThresholdForUnderVoltage.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForUnderVoltage.TabIndex = 140;
            this.numThresholdForUnderVoltage.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckThresholdForUnderVoltage
            // 
            this.ckThresholdForUnderVoltage.AutoSize = true;
            this.ckThresholdForUnderVoltage.Location = new System.Drawing.Point(33, 202);
            this.ckThresholdForUnderVoltage.Name = "ckThresholdForUnderVoltage";
            this.ckThresholdForUnderVoltage.Size = new System.Drawing.Size(177, 18);
            this.ckThresholdForUnderVoltage.TabIndex = 139;
            this.ckThresholdForUnderVoltage.Text = "Threshold for under voltage";
            this.ckThresholdForUnderVoltage.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(405, 418);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 138;
            this.label1.Text = "s";
            this.label1.Visible = false;
            // 
            // numClockTimeShiftLimit
            // 
            this.numClockTimeShiftLimit.Location = new System.Drawing.Point(322, 414);
            this.numClockTimeShiftLimit.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numClockTimeShiftLimit.Name = "numClockTimeShiftLimit";
            this.numClockTimeShiftLimit.Size = new System.Drawing.Size(77, 22);
            this.numClockTimeShiftLimit.TabIndex = 137;
            this.numClockTimeShiftLimit.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numClockTimeShiftLimit.Visible = false;
            // 
            // ckClockTimeShiftLimit
            // 
            this.ckClockTimeShiftLimit.AutoSize = true;
            this.ckClockTimeShiftLimit.Location = new System.Drawing.Point(18, 418);
            this.ckClockTimeShiftLimit.Name = "ckClockTimeShiftLimit";
            this.ckClockTimeShiftLimit.Size = new System.Drawing.Size(137, 18);
            this.ckClockTimeShiftLimit.TabIndex = 136;
            this.ckClockTimeShiftLimit.Text = "Clock time shift limit";
            this.ckClockTimeShiftLimit.UseVisualStyleBackColor = true;
            this.ckClockTimeShiftLimit.Visible = false;
            // 
            // lbCurrentUnblanceTime
            // 
            this.lbCurrentUnblanceTime.AutoSize = true;
            this.lbCurrentUnblanceTime.Location = new System.Drawing.Point(420, 174);
            this.lbCurrentUnblanceTime.Name = "lbCurrentUnblanceTime";
            this.lbCurrentUnblanceTime.Size = new System.Drawing.Size(13, 14);
            this.lbCurrentUnblanceTime.TabIndex = 135;
            this.lbCurrentUnblanceTime.Text = "s";
            // 
            // numCurrentUnblanceTime
            // 
            this.numCurrentUnblanceTime.Location = new System.Drawing.Point(337, 170);
            this.numCurrentUnblanceTime.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numCurrentUnblanceTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentUnblanceTime.Name = "numCurrentUnblanceTime";
            this.numCurrentUnblanceTime.Size = new System.Drawing.Size(77, 22);
            this.numCurrentUnblanceTime.TabIndex = 134;
            this.numCurrentUnblanceTime.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckCurrentUnblanceTime
            // 
            this.ckCurrentUnblanceTime.AutoSize = true;
            this.ckCurrentUnblanceTime.Location = new System.Drawing.Point(33, 174);
            this.ckCurrentUnblanceTime.Name = "ckCurrentUnblanceTime";
            this.ckCurrentUnblanceTime.Size = new System.Drawing.Size(307, 18);
            this.ckCurrentUnblanceTime.TabIndex = 133;
            this.ckCurrentUnblanceTime.Text = "Current unblance/Earth load(SP) - Time threshold(s)";
            this.ckCurrentUnblanceTime.UseVisualStyleBackColor = true;
            // 
            // lbCurrentUnblance
            // 
            this.lbCurrentUnblance.AutoSize = true;
            this.lbCurrentUnblance.Location = new System.Drawing.Point(420, 146);
            this.lbCurrentUnblance.Name = "lbCurrentUnblance";
            this.lbCurrentUnblance.Size = new System.Drawing.Size(16, 14);
            this.lbCurrentUnblance.TabIndex = 132;
            this.lbCurrentUnblance.Text = "%";
            // 
            // numCurrentUnblance
            // 
            this.numCurrentUnblance.DecimalPlaces = 2;
            this.numCurrentUnblance.Location = new System.Drawing.Point(337, 142);
            this.numCurrentUnblance.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numCurrentUnblance.Name = "numCurrentUnblance";
            this.numCurrentUnblance.Size = new System.Drawing.Size(77, 22);
            this.numCurrentUnblance.TabIndex = 131;
            this.numCurrentUnblance.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // ckCurrentUnblance
            // 
            this.ckCurrentUnblance.AutoSize = true;
            this.ckCurrentUnblance.Location = new System.Drawing.Point(33, 146);
            this.ckCurrentUnblance.Name = "ckCurrentUnblance";
            this.ckCurrentUnblance.Size = new System.Drawing.Size(282, 18);
            this.ckCurrentUnblance.TabIndex = 130;
            this.ckCurrentUnblance.Text = "Current unblance/Earth load(SP) - Threshold(%)";
            this.ckCurrentUnblance.UseVisualStyleBackColor = true;
            // 
            // lbOverTemperatureTime
            // 
            this.lbOverTemperatureTime.AutoSize = true;
            this.lbOverTemperatureTime.Location = new System.Drawing.Point(420, 118);
            this.lbOverTemperatureTime.Name = "lbOverTemperatureTime";
            this.lbOverTemperatureTime.Size = new System.Drawing.Size(13, 14);
            this.lbOverTemperatureTime.TabIndex = 117;
            this.lbOverTemperatureTime.Text = "s";
            // 
            // numOverTemperatureTime
            // 
            this.numOverTemperatureTime.Location = new System.Drawing.Point(337, 114);
            this.numOverTemperatureTime.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numOverTemperatureTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOverTemperatureTime.Name = "numOverTemperatureTime";
            this.numOverTemperatureTime.Size = new System.Drawing.Size(77, 22);
            this.numOverTemperatureTime.TabIndex = 116;
            this.numOverTemperatureTime.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckOverTemperatureTime
            // 
            this.ckOverTemperatureTime.AutoSize = true;
            this.ckOverTemperatureTime.Location = new System.Drawing.Point(33, 118);
            this.ckOverTemperatureTime.Name = "ckOverTemperatureTime";
            this.ckOverTemperatureTime.Size = new System.Drawing.Size(228, 18);
            this.ckOverTemperatureTime.TabIndex = 115;
            this.ckOverTemperatureTime.Text = "Over temperature - Time threshold(s)";
            this.ckOverTemperatureTime.UseVisualStyleBackColor = true;
            // 
            // lbOverTemperature
            // 
            this.lbOverTemperature.AutoSize = true;
            this.lbOverTemperature.Location = new System.Drawing.Point(420, 90);
            this.lbOverTemperature.Name = "lbOverTemperature";
            this.lbOverTemperature.Size = new System.Drawing.Size(17, 14);
            this.lbOverTemperature.TabIndex = 114;
            this.lbOverTemperature.Text = "°C";
            // 
            // numOverTemperature
            // 
            this.numOverTemperature.DecimalPlaces = 1;
            this.numOverTemperature.Location = new System.Drawing.Point(337, 86);
            this.numOverTemperature.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numOverTemperature.Name = "numOverTemperature";
            this.numOverTemperature.Size = new System.Drawing.Size(77, 22);
            this.numOverTemperature.TabIndex = 113;
            this.numOverTemperature.Value = new decimal(new int[] { 85, 0, 0, 0 });
            // 
            // ckOverTemperature
            // 
            this.ckOverTemperature.AutoSize = true;
            this.ckOverTemperature.Location = new System.Drawing.Point(33, 90);
            this.ckOverTemperature.Name = "ckOverTemperature";
            this.ckOverTemperature.Size = new System.Drawing.Size(204, 18);
            this.ckOverTemperature.TabIndex = 112;
            this.ckOverTemperature.Text = "Over temperature - Threshold(°C)";
            this.ckOverTemperature.UseVisualStyleBackColor = true;
            // 
            // lbCurrentReverseTime
            // 
            this.lbCurrentReverseTime.AutoSize = true;
            this.lbCurrentReverseTime.Location = new System.Drawing.Point(420, 62);
            this.lbCurrentReverseTime.Name = "lbCurrentReverseTime";
            this.lbCurrentReverseTime.Size = new System.Drawing.Size(13, 14);
            this.lbCurrentReverseTime.TabIndex = 111;
            this.lbCurrentReverseTime.Text = "s";
            // 
            // numCurrentReverseTime
            // 
            this.numCurrentReverseTime.Location = new System.Drawing.Point(337, 58);
            this.numCurrentReverseTime.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numCurrentReverseTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrentReverseTime.Name = "numCurrentReverseTime";
            this.numCurrentReverseTime.Size = new System.Drawing.Size(77, 22);
            this.numCurrentReverseTime.TabIndex = 110;
            this.numCurrentReverseTime.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckCurrentReverseTime
            // 
            this.ckCurrentReverseTime.AutoSize = true;
            this.ckCurrentReverseTime.Location = new System.Drawing.Point(33, 62);
            this.ckCurrentReverseTime.Name = "ckCurrentReverseTime";
            this.ckCurrentReverseTime.Size = new System.Drawing.Size(215, 18);
            this.ckCurrentReverseTime.TabIndex = 109;
            this.ckCurrentReverseTime.Text = "Current reverse - Time threshold(s)";
            this.ckCurrentReverseTime.UseVisualStyleBackColor = true;
            // 
            // lbCurrentReverse
            // 
            this.lbCurrentReverse.AutoSize = true;
            this.lbCurrentReverse.Location = new System.Drawing.Point(420, 34);
            this.lbCurrentReverse.Name = "lbCurrentReverse";
            this.lbCurrentReverse.Size = new System.Drawing.Size(16, 14);
            this.lbCurrentReverse.TabIndex = 108;
            this.lbCurrentReverse.Text = "%";
            // 
            // numCurrentReverse
            // 
            this.numCurrentReverse.DecimalPlaces = 2;
            this.numCurrentReverse.Location = new System.Drawing.Point(337, 30);
            this.numCurrentReverse.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numCurrentReverse.Name = "numCurrentReverse";
            this.numCurrentReverse.Size = new System.Drawing.Size(77, 22);
            this.numCurrentReverse.TabIndex = 107;
            this.numCurrentReverse.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckCurrentReverse
            // 
            this.ckCurrentReverse.AutoSize = true;
            this.ckCurrentReverse.Location = new System.Drawing.Point(33, 34);
            this.ckCurrentReverse.Name = "ckCurrentReverse";
            this.ckCurrentReverse.Size = new System.Drawing.Size(190, 18);
            this.ckCurrentReverse.TabIndex = 106;
            this.ckCurrentReverse.Text = "Current reverse - Threshold(%)";
            this.ckCurrentReverse.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(997, 610);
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
            this.panel2.Size = new System.Drawing.Size(997, 43);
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
            this.btnExportCfg.Visible = false;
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
            // ThresholdValueSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(997, 610);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ThresholdValueSetting";
            this.Text = "Threshold Value Setting";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeForMagnetic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimesForCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimesForVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForSequenceReverse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForSequenceReverse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinusDeviationOfFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPlusDeviationOfFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSteadyDeviationOfFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForVoltageAsymmetryCoefficient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForVoltageAsymmetryCoefficient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForOverCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForOverCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForVoltageInterrupt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForVoltageInterrupt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForLoadTangent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForLoadTangent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForLossVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForLossVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForOverVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForOverVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeThresholdForUnderVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdForUnderVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClockTimeShiftLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentUnblanceTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentUnblance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverTemperatureTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOverTemperature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentReverseTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentReverse)).EndInit();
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
        private System.Windows.Forms.Label lbCurrentReverse;
        private System.Windows.Forms.NumericUpDown numCurrentReverse;
        private System.Windows.Forms.CheckBox ckCurrentReverse;
        private System.Windows.Forms.Label lbCurrentReverseTime;
        private System.Windows.Forms.NumericUpDown numCurrentReverseTime;
        private System.Windows.Forms.CheckBox ckCurrentReverseTime;
        private System.Windows.Forms.Label lbCurrentUnblanceTime;
        private System.Windows.Forms.NumericUpDown numCurrentUnblanceTime;
        private System.Windows.Forms.CheckBox ckCurrentUnblanceTime;
        private System.Windows.Forms.Label lbCurrentUnblance;
        private System.Windows.Forms.NumericUpDown numCurrentUnblance;
        private System.Windows.Forms.CheckBox ckCurrentUnblance;
        private System.Windows.Forms.Label lbOverTemperatureTime;
        private System.Windows.Forms.NumericUpDown numOverTemperatureTime;
        private System.Windows.Forms.CheckBox ckOverTemperatureTime;
        private System.Windows.Forms.Label lbOverTemperature;
        private System.Windows.Forms.NumericUpDown numOverTemperature;
        private System.Windows.Forms.CheckBox ckOverTemperature;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numClockTimeShiftLimit;
        private System.Windows.Forms.CheckBox ckClockTimeShiftLimit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numThresholdForUnderVoltage;
        private System.Windows.Forms.CheckBox ckThresholdForUnderVoltage;
        private System.Windows.Forms.NumericUpDown numTimeThresholdForUnderVoltage;
        private System.Windows.Forms.CheckBox ckTimeThresholdForUnderVoltage;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numTimeThresholdForLossVoltage;
        private System.Windows.Forms.CheckBox ckTimeThresholdForLossVoltage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numThresholdForLossVoltage;
        private System.Windows.Forms.CheckBox ckThresholdForLossVoltage;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numTimeThresholdForOverVoltage;
        private System.Windows.Forms.CheckBox ckTimeThresholdForOverVoltage;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numThresholdForOverVoltage;
        private System.Windows.Forms.CheckBox ckThresholdForOverVoltage;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numTimeThresholdForLoadTangent;
        private System.Windows.Forms.CheckBox ckTimeThresholdForLoadTangent;
        private System.Windows.Forms.NumericUpDown numThresholdForLoadTangent;
        private System.Windows.Forms.CheckBox ckThresholdForLoadTangent;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numTimeThresholdForVoltageInterrupt;
        private System.Windows.Forms.CheckBox ckTimeThresholdForVoltageInterrupt;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numThresholdForVoltageInterrupt;
        private System.Windows.Forms.CheckBox ckThresholdForVoltageInterrupt;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numTimeThresholdForOverCurrent;
        private System.Windows.Forms.CheckBox ckTimeThresholdForOverCurrent;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numThresholdForOverCurrent;
        private System.Windows.Forms.CheckBox ckThresholdForOverCurrent;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numSteadyDeviationOfFrequency;
        private System.Windows.Forms.CheckBox ckSteadyDeviationOfFrequency;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numTimeThresholdForVoltageAsymmetryCoefficient;
        private System.Windows.Forms.CheckBox ckTimeThresholdForVoltageAsymmetryCoefficient;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown numThresholdForVoltageAsymmetryCoefficient;
        private System.Windows.Forms.CheckBox ckThresholdForVoltageAsymmetryCoefficient;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown numMinusDeviationOfFrequency;
        private System.Windows.Forms.CheckBox ckMinusDeviationOfFrequency;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown numPlusDeviationOfFrequency;
        private System.Windows.Forms.CheckBox ckPlusDeviationOfFrequency;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown numTimeThresholdForSequenceReverse;
        private System.Windows.Forms.CheckBox ckTimeThresholdForSequenceReverse;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown numThresholdForSequenceReverse;
        private System.Windows.Forms.CheckBox ckThresholdForSequenceReverse;
        private System.Windows.Forms.NumericUpDown numTimesForCurrent;
        private System.Windows.Forms.CheckBox ckTimesForCurrent;
        private System.Windows.Forms.NumericUpDown numTimesForVoltage;
        private System.Windows.Forms.CheckBox ckTimesForVoltage;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.NumericUpDown numTimeForMagnetic;
        private System.Windows.Forms.CheckBox ckTimeForMagnetic;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.NumericUpDown numPhaseL3Thresholds_up;
        private System.Windows.Forms.NumericUpDown numPhaseL3Thresholds_down;
        private System.Windows.Forms.CheckBox ckPhaseL3Thresholds;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.NumericUpDown numPhaseL2Thresholds_up;
        private System.Windows.Forms.NumericUpDown numPhaseL2Thresholds_down;
        private System.Windows.Forms.CheckBox ckPhaseL2Thresholds;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.NumericUpDown numPhaseL1Thresholds_up;
        private System.Windows.Forms.NumericUpDown numPhaseL1Thresholds_down;
        private System.Windows.Forms.CheckBox ckPhaseL1Thresholds;
    }
}
