/*
 * Lets the user tick meter threshold parameters, read their current values from the meter into
 * numeric boxes, write the boxed values back to the meter, or export them as command lines. Read
 * and write share one pattern. Settings come from sys.cfg in the executable's folder, a DLMS
 * Protocol object is configured and handshaken, and then a loop over 28 indices maps each ticked
 * row to a CmdID. That CmdID is looked up in the Command_UZ table, and the row's ClassID, OBIS and
 * Attribute become the meter command. Each row converts between the box value and the meter's
 * integer with a fixed power of ten, for example 12.50 % in the box against 1250 on the meter. The
 * busy flag keeps a second read or write from starting inside a running one, because
 * Application.DoEvents in the loops lets clicks through, and progress is logged to the owning main
 * window.
 */
using Database;
using ELVERIX.Properties;
using IniFiles;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.GALLELIX
{
    /// <summary>
    /// Holds 28 parameter rows. Each row has a check box and a numeric box (the phase L1 row has
    /// two numeric boxes), and most rows have a unit label. A row takes part in read, write or
    /// export only when its check box is ticked, and its case number in the switch statements ties
    /// it to one CmdID. The same case number must point to the same row in every switch.
    /// </summary>
    public class ThresholdValueSetting : Form
    {
        #region 控件声明

        #region 界面控件声明

        /// <summary>
        /// Master box. Toggling it copies its state to every visible check box in gbMeterPara. Rows
        /// hidden in the designer are not touched.
        /// </summary>
        private CheckBox ckAll;
        /// <summary>
        /// Container whose direct Controls collection ckAll_CheckedChanged walks, so a row's check
        /// box has to be a direct child here for select all to reach it.
        /// </summary>
        private GroupBox gbMeterPara;
        /// <summary>
        /// Enabled or disabled by the constructor's read permission, and also inert while busy is
        /// set.
        /// </summary>
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        /// <summary>
        /// Enabled or disabled by the constructor's write permission.
        /// </summary>
        private Button btnWriteMeter;
        /// <summary>
        /// Created with Visible set to false, and nothing in this form turns it on.
        /// </summary>
        private Button btnExportCfg;
        private Label lbCurrentReverse;
        /// <summary>
        /// Two decimals with a range of 0 to 50. The meter holds hundredths, so 1.25 here is 125 on
        /// the meter, and a raw value above 5000 cannot be shown.
        /// </summary>
        private NumericUpDown numCurrentReverse;
        private CheckBox ckCurrentReverse;
        private Label lbCurrentReverseTime;
        private NumericUpDown numCurrentReverseTime;
        private CheckBox ckCurrentReverseTime;
        private Label lbCurrentUnblanceTime;
        private NumericUpDown numCurrentUnblanceTime;
        private CheckBox ckCurrentUnblanceTime;
        private Label lbCurrentUnblance;
        /// <summary>
        /// Same scale and 0 to 50 range as the current reverse box: hundredths on the meter, two
        /// decimals here.
        /// </summary>
        private NumericUpDown numCurrentUnblance;
        private CheckBox ckCurrentUnblance;
        private Label lbOverTemperatureTime;
        private NumericUpDown numOverTemperatureTime;
        private CheckBox ckOverTemperatureTime;
        private Label lbOverTemperature;
        /// <summary>
        /// One decimal place. The meter holds tenths of a degree, so 85.0 is sent as 850 and a read
        /// of 853 shows 85.3.
        /// </summary>
        private NumericUpDown numOverTemperature;
        private CheckBox ckOverTemperature;

        #endregion

        #region 阈值参数的界面控件声明

        private Label label1;
        private NumericUpDown numClockTimeShiftLimit;
        private CheckBox ckClockTimeShiftLimit;
        private Label label2;
        private NumericUpDown numThresholdForUnderVoltage;
        private CheckBox ckThresholdForUnderVoltage;
        private NumericUpDown numTimeThresholdForUnderVoltage;
        private CheckBox ckTimeThresholdForUnderVoltage;
        private Label label6;
        private NumericUpDown numTimeThresholdForLossVoltage;
        private CheckBox ckTimeThresholdForLossVoltage;
        private Label label7;
        private NumericUpDown numThresholdForLossVoltage;
        private CheckBox ckThresholdForLossVoltage;
        private Label label5;
        private NumericUpDown numTimeThresholdForOverVoltage;
        private CheckBox ckTimeThresholdForOverVoltage;
        private Label label4;
        private NumericUpDown numThresholdForOverVoltage;
        private CheckBox ckThresholdForOverVoltage;
        private Label label3;
        private Label label8;
        private NumericUpDown numTimeThresholdForLoadTangent;
        private CheckBox ckTimeThresholdForLoadTangent;
        /// <summary>
        /// Three decimals, because the meter holds thousandths: 0.400 here is 400 on the meter.
        /// </summary>
        private NumericUpDown numThresholdForLoadTangent;
        private CheckBox ckThresholdForLoadTangent;
        private Label label9;
        private NumericUpDown numTimeThresholdForVoltageInterrupt;
        private CheckBox ckTimeThresholdForVoltageInterrupt;
        private Label label10;
        private NumericUpDown numThresholdForVoltageInterrupt;
        private CheckBox ckThresholdForVoltageInterrupt;
        private Label label11;
        private NumericUpDown numTimeThresholdForOverCurrent;
        private CheckBox ckTimeThresholdForOverCurrent;
        private Label label12;
        private NumericUpDown numThresholdForOverCurrent;
        private CheckBox ckThresholdForOverCurrent;
        private Label label15;
        private NumericUpDown numSteadyDeviationOfFrequency;
        private CheckBox ckSteadyDeviationOfFrequency;
        private Label label13;
        private NumericUpDown numTimeThresholdForVoltageAsymmetryCoefficient;
        private CheckBox ckTimeThresholdForVoltageAsymmetryCoefficient;
        private Label label14;
        private NumericUpDown numThresholdForVoltageAsymmetryCoefficient;
        private CheckBox ckThresholdForVoltageAsymmetryCoefficient;
        private Label label17;
        private NumericUpDown numMinusDeviationOfFrequency;
        private CheckBox ckMinusDeviationOfFrequency;
        private Label label16;
        private NumericUpDown numPlusDeviationOfFrequency;
        private CheckBox ckPlusDeviationOfFrequency;
        /// <summary>
        /// A count that goes to and from the meter unscaled. Its Maximum of 65535 is the largest
        /// UInt16.
        /// </summary>
        private NumericUpDown numTimesForCurrent;
        private CheckBox ckTimesForCurrent;
        private NumericUpDown numTimesForVoltage;
        private CheckBox ckTimesForVoltage;
        private Label label18;
        /// <summary>
        /// Unscaled time with a Minimum of 1, so a raw 0 read from the meter cannot be assigned to
        /// it.
        /// </summary>
        private NumericUpDown numTimeForMagnetic;
        private CheckBox ckTimeForMagnetic;
        private Label label19;
        private Label label20;
        private Label label21;
        /// <summary>
        /// Upper limit of the phase L1 row. It travels with the lower limit as a pair of
        /// eight-hex-digit elements, upper first.
        /// </summary>
        private NumericUpDown numPhaseL1Thresholds_up;
        /// <summary>
        /// Lower limit of the phase L1 row. It is disabled and read-only, so in this form only a
        /// read from the meter changes its value.
        /// </summary>
        private NumericUpDown numPhaseL1Thresholds_down;
        /// <summary>
        /// Hidden row box. Select all skips hidden boxes, so ticking all rows leaves this one as it
        /// is.
        /// </summary>
        private CheckBox ckPhaseL1Thresholds;

        #endregion

        #endregion

        #region 变量申明

        /// <summary>
        /// Owner window, stored as Form and cast back at each log call. Its WriteLogInRichedit
        /// method shows the progress of the handshake and of each parameter.
        /// </summary>
        private Form main;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Looks up display text by key. It serves captions, the Success/Failure log words, and the
        /// text for the protocol's ReturnErrorInfo and the handshake's retstr.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Shared helper. Read uses it to parse meter answers with GetDetailData_DLMS, and write
        /// uses it to pack values with PackDlmsFormatData.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked after each DoEvents in the three loops. When it is true the loop returns at
        /// once, and for read and write the finally block still closes the link. Read and write set
        /// it false on entry; export does not.
        /// </summary>
        private Boolean stop = false;
        /// <summary>
        /// Re-entry guard for read and write. DoEvents in their loops processes pending clicks, so
        /// without this flag a second read or write could start inside the first one. Export does
        /// not look at it.
        /// </summary>
        private Boolean busy = false;
        /// <summary>
        /// Source of the Command_UZ table. Each lookup fetches the row for one CmdID, which
        /// supplies ClassID, Obis and Attribute, and for write and export also DataType and
        /// Write_YN.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from the MeterKind entry of sys.cfg when the form loads. It is an empty string
        /// when that key is missing.
        /// </summary>
        private string _metertype = "";

        #endregion

        /// <summary>
        /// The owner must be a Main_GALLELIX, because logging casts main to that type. The
        /// read and write permissions only enable or disable the buttons.
        /// </summary>
        public ThresholdValueSetting(Main_GALLELIX m, bool canread, bool canwrite)
        {
            // Must run before the Enabled settings below, because the buttons are created here.
            InitializeComponent();

            this.main = m;

            // Export has no permission flag of its own here; its visibility stays as the designer
            // set it.
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// The null check covers the case where no components container was created. The base form
        /// then disposes the child controls it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// Creates every control and sets the ranges the rest of the code relies on. Each numeric
        /// box's Minimum, Maximum and DecimalPlaces bound what read may assign, and the
        /// DecimalPlaces match the scale factors used in read and write: two places for hundredths,
        /// three for load tangent, one for temperature. Controls with Visible = false cannot be
        /// clicked by the user or ticked by select all. BeginInit/EndInit around the numeric boxes
        /// defer range checking until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.numPhaseL1Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL1Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL1Thresholds = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.numTimeForMagnetic = new System.Windows.Forms.NumericUpDown();
            this.ckTimeForMagnetic = new System.Windows.Forms.CheckBox();
            this.numTimesForCurrent = new System.Windows.Forms.NumericUpDown();
            this.ckTimesForCurrent = new System.Windows.Forms.CheckBox();
            this.numTimesForVoltage = new System.Windows.Forms.NumericUpDown();
            this.ckTimesForVoltage = new System.Windows.Forms.CheckBox();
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
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeForMagnetic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimesForCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimesForVoltage)).BeginInit();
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
            this.gbMeterPara.Controls.Add(this.label19);
            this.gbMeterPara.Controls.Add(this.label20);
            this.gbMeterPara.Controls.Add(this.label21);
            this.gbMeterPara.Controls.Add(this.numPhaseL1Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL1Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL1Thresholds);
            this.gbMeterPara.Controls.Add(this.label18);
            this.gbMeterPara.Controls.Add(this.numTimeForMagnetic);
            this.gbMeterPara.Controls.Add(this.ckTimeForMagnetic);
            this.gbMeterPara.Controls.Add(this.numTimesForCurrent);
            this.gbMeterPara.Controls.Add(this.ckTimesForCurrent);
            this.gbMeterPara.Controls.Add(this.numTimesForVoltage);
            this.gbMeterPara.Controls.Add(this.ckTimesForVoltage);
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
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(926, 229);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(14, 14);
            this.label19.TabIndex = 207;
            this.label19.Text = "A";
            this.label19.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(842, 230);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(14, 14);
            this.label20.TabIndex = 206;
            this.label20.Text = "A";
            this.label20.Visible = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(855, 230);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(15, 14);
            this.label21.TabIndex = 205;
            this.label21.Text = "--";
            this.label21.Visible = false;
            // 
            // numPhaseL1Thresholds_up
            // 
            this.numPhaseL1Thresholds_up.Location = new System.Drawing.Point(875, 226);
            this.numPhaseL1Thresholds_up.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPhaseL1Thresholds_up.Name = "numPhaseL1Thresholds_up";
            this.numPhaseL1Thresholds_up.Size = new System.Drawing.Size(50, 22);
            this.numPhaseL1Thresholds_up.TabIndex = 204;
            this.numPhaseL1Thresholds_up.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.numPhaseL1Thresholds_up.Visible = false;
            // 
            // numPhaseL1Thresholds_down
            // 
            this.numPhaseL1Thresholds_down.Enabled = false;
            this.numPhaseL1Thresholds_down.Location = new System.Drawing.Point(764, 226);
            this.numPhaseL1Thresholds_down.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numPhaseL1Thresholds_down.Name = "numPhaseL1Thresholds_down";
            this.numPhaseL1Thresholds_down.ReadOnly = true;
            this.numPhaseL1Thresholds_down.Size = new System.Drawing.Size(77, 22);
            this.numPhaseL1Thresholds_down.TabIndex = 203;
            this.numPhaseL1Thresholds_down.Visible = false;
            // 
            // ckPhaseL1Thresholds
            // 
            this.ckPhaseL1Thresholds.AutoSize = true;
            this.ckPhaseL1Thresholds.Location = new System.Drawing.Point(460, 230);
            this.ckPhaseL1Thresholds.Name = "ckPhaseL1Thresholds";
            this.ckPhaseL1Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL1Thresholds.TabIndex = 202;
            this.ckPhaseL1Thresholds.Text = "Supervision Current phase L1 thresholds";
            this.ckPhaseL1Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL1Thresholds.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(847, 203);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(13, 14);
            this.label18.TabIndex = 198;
            this.label18.Text = "s";
            // 
            // numTimeForMagnetic
            // 
            this.numTimeForMagnetic.Location = new System.Drawing.Point(764, 199);
            this.numTimeForMagnetic.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeForMagnetic.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeForMagnetic.Name = "numTimeForMagnetic";
            this.numTimeForMagnetic.Size = new System.Drawing.Size(77, 22);
            this.numTimeForMagnetic.TabIndex = 197;
            this.numTimeForMagnetic.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckTimeForMagnetic
            // 
            this.ckTimeForMagnetic.AutoSize = true;
            this.ckTimeForMagnetic.Location = new System.Drawing.Point(460, 203);
            this.ckTimeForMagnetic.Name = "ckTimeForMagnetic";
            this.ckTimeForMagnetic.Size = new System.Drawing.Size(232, 18);
            this.ckTimeForMagnetic.TabIndex = 196;
            this.ckTimeForMagnetic.Text = "Time threshold for magnetic influence";
            this.ckTimeForMagnetic.UseVisualStyleBackColor = true;
            // 
            // numTimesForCurrent
            // 
            this.numTimesForCurrent.Location = new System.Drawing.Point(763, 171);
            this.numTimesForCurrent.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numTimesForCurrent.Name = "numTimesForCurrent";
            this.numTimesForCurrent.Size = new System.Drawing.Size(77, 22);
            this.numTimesForCurrent.TabIndex = 192;
            this.numTimesForCurrent.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // ckTimesForCurrent
            // 
            this.ckTimesForCurrent.AutoSize = true;
            this.ckTimesForCurrent.Location = new System.Drawing.Point(460, 175);
            this.ckTimesForCurrent.Name = "ckTimesForCurrent";
            this.ckTimesForCurrent.Size = new System.Drawing.Size(230, 18);
            this.ckTimesForCurrent.TabIndex = 191;
            this.ckTimesForCurrent.Text = "Times threshold for abnormal current";
            this.ckTimesForCurrent.UseVisualStyleBackColor = true;
            // 
            // numTimesForVoltage
            // 
            this.numTimesForVoltage.Location = new System.Drawing.Point(764, 143);
            this.numTimesForVoltage.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numTimesForVoltage.Name = "numTimesForVoltage";
            this.numTimesForVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimesForVoltage.TabIndex = 190;
            this.numTimesForVoltage.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // ckTimesForVoltage
            // 
            this.ckTimesForVoltage.AutoSize = true;
            this.ckTimesForVoltage.Location = new System.Drawing.Point(460, 147);
            this.ckTimesForVoltage.Name = "ckTimesForVoltage";
            this.ckTimesForVoltage.Size = new System.Drawing.Size(232, 18);
            this.ckTimesForVoltage.TabIndex = 189;
            this.ckTimesForVoltage.Text = "Times threshold for abnormal voltage";
            this.ckTimesForVoltage.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(868, 489);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(16, 14);
            this.label17.TabIndex = 188;
            this.label17.Text = "%";
            this.label17.Visible = false;
            // 
            // numMinusDeviationOfFrequency
            // 
            this.numMinusDeviationOfFrequency.DecimalPlaces = 2;
            this.numMinusDeviationOfFrequency.Location = new System.Drawing.Point(785, 484);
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
            this.ckMinusDeviationOfFrequency.Location = new System.Drawing.Point(481, 488);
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
            this.label16.Location = new System.Drawing.Point(868, 461);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 14);
            this.label16.TabIndex = 185;
            this.label16.Text = "%";
            this.label16.Visible = false;
            // 
            // numPlusDeviationOfFrequency
            // 
            this.numPlusDeviationOfFrequency.DecimalPlaces = 2;
            this.numPlusDeviationOfFrequency.Location = new System.Drawing.Point(785, 456);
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
            this.ckPlusDeviationOfFrequency.Location = new System.Drawing.Point(481, 460);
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
            this.label15.Location = new System.Drawing.Point(868, 433);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(20, 14);
            this.label15.TabIndex = 182;
            this.label15.Text = "Hz";
            this.label15.Visible = false;
            // 
            // numSteadyDeviationOfFrequency
            // 
            this.numSteadyDeviationOfFrequency.DecimalPlaces = 2;
            this.numSteadyDeviationOfFrequency.Location = new System.Drawing.Point(785, 428);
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
            this.ckSteadyDeviationOfFrequency.Location = new System.Drawing.Point(481, 432);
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
            this.label13.Location = new System.Drawing.Point(868, 342);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 14);
            this.label13.TabIndex = 179;
            this.label13.Text = "s";
            this.label13.Visible = false;
            // 
            // numTimeThresholdForVoltageAsymmetryCoefficient
            // 
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(785, 338);
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Name = "numTimeThresholdForVoltageAsymmetryCoefficient";
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForVoltageAsymmetryCoefficient.TabIndex = 178;
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Visible = false;
            // 
            // ckTimeThresholdForVoltageAsymmetryCoefficient
            // 
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.AutoSize = true;
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(481, 342);
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Name = "ckTimeThresholdForVoltageAsymmetryCoefficient";
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(290, 18);
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.TabIndex = 177;
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Text = "Time threshold for voltage asymmetry coefficient";
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.UseVisualStyleBackColor = true;
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Visible = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(868, 315);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(16, 14);
            this.label14.TabIndex = 176;
            this.label14.Text = "%";
            this.label14.Visible = false;
            // 
            // numThresholdForVoltageAsymmetryCoefficient
            // 
            this.numThresholdForVoltageAsymmetryCoefficient.DecimalPlaces = 2;
            this.numThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(785, 310);
            this.numThresholdForVoltageAsymmetryCoefficient.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForVoltageAsymmetryCoefficient.Name = "numThresholdForVoltageAsymmetryCoefficient";
            this.numThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForVoltageAsymmetryCoefficient.TabIndex = 175;
            this.numThresholdForVoltageAsymmetryCoefficient.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numThresholdForVoltageAsymmetryCoefficient.Visible = false;
            // 
            // ckThresholdForVoltageAsymmetryCoefficient
            // 
            this.ckThresholdForVoltageAsymmetryCoefficient.AutoSize = true;
            this.ckThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(481, 314);
            this.ckThresholdForVoltageAsymmetryCoefficient.Name = "ckThresholdForVoltageAsymmetryCoefficient";
            this.ckThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(262, 18);
            this.ckThresholdForVoltageAsymmetryCoefficient.TabIndex = 174;
            this.ckThresholdForVoltageAsymmetryCoefficient.Text = "Threshold for voltage asymmetry coefficient";
            this.ckThresholdForVoltageAsymmetryCoefficient.UseVisualStyleBackColor = true;
            this.ckThresholdForVoltageAsymmetryCoefficient.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(847, 118);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 14);
            this.label11.TabIndex = 173;
            this.label11.Text = "s";
            // 
            // numTimeThresholdForOverCurrent
            // 
            this.numTimeThresholdForOverCurrent.Location = new System.Drawing.Point(764, 114);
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
            this.ckTimeThresholdForOverCurrent.Location = new System.Drawing.Point(460, 118);
            this.ckTimeThresholdForOverCurrent.Name = "ckTimeThresholdForOverCurrent";
            this.ckTimeThresholdForOverCurrent.Size = new System.Drawing.Size(194, 18);
            this.ckTimeThresholdForOverCurrent.TabIndex = 171;
            this.ckTimeThresholdForOverCurrent.Text = "Time threshold for оver current";
            this.ckTimeThresholdForOverCurrent.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(847, 91);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(16, 14);
            this.label12.TabIndex = 170;
            this.label12.Text = "%";
            // 
            // numThresholdForOverCurrent
            // 
            this.numThresholdForOverCurrent.DecimalPlaces = 2;
            this.numThresholdForOverCurrent.Location = new System.Drawing.Point(764, 86);
            this.numThresholdForOverCurrent.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForOverCurrent.Name = "numThresholdForOverCurrent";
            this.numThresholdForOverCurrent.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForOverCurrent.TabIndex = 169;
            this.numThresholdForOverCurrent.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckThresholdForOverCurrent
            // 
            this.ckThresholdForOverCurrent.AutoSize = true;
            this.ckThresholdForOverCurrent.Location = new System.Drawing.Point(460, 90);
            this.ckThresholdForOverCurrent.Name = "ckThresholdForOverCurrent";
            this.ckThresholdForOverCurrent.Size = new System.Drawing.Size(166, 18);
            this.ckThresholdForOverCurrent.TabIndex = 168;
            this.ckThresholdForOverCurrent.Text = "Threshold for оver current";
            this.ckThresholdForOverCurrent.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(855, 270);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(13, 14);
            this.label9.TabIndex = 167;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numTimeThresholdForVoltageInterrupt
            // 
            this.numTimeThresholdForVoltageInterrupt.Location = new System.Drawing.Point(772, 266);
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
            this.ckTimeThresholdForVoltageInterrupt.Location = new System.Drawing.Point(468, 270);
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
            this.label10.Location = new System.Drawing.Point(847, 381);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 14);
            this.label10.TabIndex = 164;
            this.label10.Text = "%";
            this.label10.Visible = false;
            // 
            // numThresholdForVoltageInterrupt
            // 
            this.numThresholdForVoltageInterrupt.DecimalPlaces = 2;
            this.numThresholdForVoltageInterrupt.Location = new System.Drawing.Point(764, 376);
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
            this.ckThresholdForVoltageInterrupt.Location = new System.Drawing.Point(460, 380);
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
            this.label8.Location = new System.Drawing.Point(847, 62);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 14);
            this.label8.TabIndex = 161;
            this.label8.Text = "s";
            // 
            // numTimeThresholdForLoadTangent
            // 
            this.numTimeThresholdForLoadTangent.Location = new System.Drawing.Point(764, 58);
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
            this.ckTimeThresholdForLoadTangent.Location = new System.Drawing.Point(460, 62);
            this.ckTimeThresholdForLoadTangent.Name = "ckTimeThresholdForLoadTangent";
            this.ckTimeThresholdForLoadTangent.Size = new System.Drawing.Size(270, 18);
            this.ckTimeThresholdForLoadTangent.TabIndex = 159;
            this.ckTimeThresholdForLoadTangent.Text = "Time threshold for fixing excess load tangent";
            this.ckTimeThresholdForLoadTangent.UseVisualStyleBackColor = true;
            // 
            // numThresholdForLoadTangent
            // 
            this.numThresholdForLoadTangent.DecimalPlaces = 3;
            this.numThresholdForLoadTangent.Location = new System.Drawing.Point(764, 30);
            this.numThresholdForLoadTangent.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdForLoadTangent.Name = "numThresholdForLoadTangent";
            this.numThresholdForLoadTangent.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForLoadTangent.TabIndex = 158;
            this.numThresholdForLoadTangent.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckThresholdForLoadTangent
            // 
            this.ckThresholdForLoadTangent.AutoSize = true;
            this.ckThresholdForLoadTangent.Location = new System.Drawing.Point(460, 34);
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
            this.label7.Location = new System.Drawing.Point(420, 489);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 14);
            this.label7.TabIndex = 153;
            this.label7.Text = "%";
            this.label7.Visible = false;
            // 
            // numThresholdForLossVoltage
            // 
            this.numThresholdForLossVoltage.DecimalPlaces = 2;
            this.numThresholdForLossVoltage.Location = new System.Drawing.Point(337, 484);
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
            this.ckThresholdForLossVoltage.Location = new System.Drawing.Point(33, 488);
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
            this.label1.Location = new System.Drawing.Point(420, 416);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 138;
            this.label1.Text = "s";
            this.label1.Visible = false;
            // 
            // numClockTimeShiftLimit
            // 
            this.numClockTimeShiftLimit.Location = new System.Drawing.Point(337, 412);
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
            this.ckClockTimeShiftLimit.Location = new System.Drawing.Point(33, 416);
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
            this.btnExportCfg.Image = Resources.save;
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
            this.btnWriteMeter.Image = Resources.png_1130;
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
            this.btnReadMeter.Image = Resources.reading1;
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
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeForMagnetic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimesForCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimesForVoltage)).EndInit();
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

        #region 窗体初始化及本地化

        /// <summary>
        /// 本地化
        /// </summary>
        private void GetLocalLanguage()
        {
            // Runs from the Load handler, after InitializeComponent, so it overwrites the designer
            // captions. Read, write and export later log or export the check boxes' Text, so these
            // looked-up captions are what appears in the log and in the exported file.
            this.Text = this.lang.GetLanguage("ThresholdValueSetting");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
            this.ckAll.Text = this.lang.GetLanguage("SelectAll");


            // Each row key is "CmdUZ" plus the CmdID that the read and write loops use for that
            // row. For example, ckCurrentReverse uses CmdUZ320000, and its loop id is 320000, so
            // adding a row means keeping the key and the id in step.
            this.ckCurrentReverse.Text = this.lang.GetLanguage("CmdUZ320000");
            this.ckCurrentReverseTime.Text = this.lang.GetLanguage("CmdUZ320007");
            this.ckOverTemperature.Text = this.lang.GetLanguage("CmdUZ320001");
            this.ckOverTemperatureTime.Text = this.lang.GetLanguage("CmdUZ320008");
            this.ckCurrentUnblance.Text = this.lang.GetLanguage("CmdUZ320004");
            this.ckCurrentUnblanceTime.Text = this.lang.GetLanguage("CmdUZ320011");


            // Hidden rows are localized too, so their captions are ready if they are ever shown.
            this.ckClockTimeShiftLimit.Text = this.lang.GetLanguage("CmdUZ320017");
            this.ckThresholdForUnderVoltage.Text = this.lang.GetLanguage("CmdUZ320018");
            this.ckTimeThresholdForUnderVoltage.Text = this.lang.GetLanguage("CmdUZ320019");
            this.ckThresholdForOverVoltage.Text = this.lang.GetLanguage("CmdUZ320020");
            this.ckTimeThresholdForOverVoltage.Text = this.lang.GetLanguage("CmdUZ320021");
            this.ckThresholdForLossVoltage.Text = this.lang.GetLanguage("CmdUZ320022");
            this.ckTimeThresholdForLossVoltage.Text = this.lang.GetLanguage("CmdUZ320023");
            this.ckThresholdForLoadTangent.Text = this.lang.GetLanguage("CmdUZ320024");
            this.ckTimeThresholdForLoadTangent.Text = this.lang.GetLanguage("CmdUZ320025");
            this.ckThresholdForVoltageInterrupt.Text = this.lang.GetLanguage("CmdUZ320026");
            this.ckTimeThresholdForVoltageInterrupt.Text = this.lang.GetLanguage("CmdUZ320027");
            this.ckThresholdForOverCurrent.Text = this.lang.GetLanguage("CmdUZ320028");
            this.ckTimeThresholdForOverCurrent.Text = this.lang.GetLanguage("CmdUZ320029");
            this.ckThresholdForVoltageAsymmetryCoefficient.Text = this.lang.GetLanguage("CmdUZ320030");
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Text = this.lang.GetLanguage("CmdUZ320031");
            this.ckSteadyDeviationOfFrequency.Text = this.lang.GetLanguage("CmdUZ320032");
            this.ckPlusDeviationOfFrequency.Text = this.lang.GetLanguage("CmdUZ320033");
            this.ckMinusDeviationOfFrequency.Text = this.lang.GetLanguage("CmdUZ320034");
            this.ckTimesForVoltage.Text = this.lang.GetLanguage("CmdUZ320039");
            this.ckTimesForCurrent.Text = this.lang.GetLanguage("CmdUZ320040");
            this.ckTimeForMagnetic.Text = this.lang.GetLanguage("CmdUZ320041");
            // The phase L1 row uses key CmdUZ300052, which matches its loop id 300052 outside the
            // 3200xx range of the other rows.
            this.ckPhaseL1Thresholds.Text = lang.GetLanguage("CmdUZ300052");
            
            // Several seconds labels share one key. The %, °C and Hz labels keep their designer
            // text.
            this.lbCurrentReverseTime.Text = this.lang.GetLanguage("unit_s");
            this.lbOverTemperatureTime.Text = this.lang.GetLanguage("unit_s");
            this.lbCurrentUnblanceTime.Text = this.lang.GetLanguage("unit_s");
            this.label3.Text = this.lang.GetLanguage("unit_s");
            this.label5.Text = this.lang.GetLanguage("unit_s");
            this.label6.Text = this.lang.GetLanguage("unit_s");
            this.label8.Text = this.lang.GetLanguage("unit_s");
            this.label11.Text = this.lang.GetLanguage("unit_s");
            this.label13.Text = this.lang.GetLanguage("unit_s");
            this.label18.Text = this.lang.GetLanguage("unit_s");
        }

        /// <summary>
        /// 窗体初始化
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            // Localize first so that the captions are final before the user can click anything.
            this.GetLocalLanguage();

            // sys.cfg is looked up in the executable's folder. Read and write open the same file
            // for their port and address settings.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            this._metertype = ini.ReadStrValue("Config", "MeterKind", "");

            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
        }

        #endregion

        /// <summary>
        /// 抄表
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Ignores the click while a read or write is running. busy is only set inside the try
            // below, so it is always cleared again by the finally block.
            if (busy) return;
            #region 基本信息读取

            // Port, timing and address settings are read again on every click, so edits to sys.cfg
            // take effect without reopening the form. Defaults apply only when a key is missing:
            // COM1, 1200 baud, and 200 and 1500 for the two timings.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comstr = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws FormatException on a non-numeric entry. That happens before
            // the try, so busy stays false and no port cleanup runs.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopcount = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Clears any earlier stop request so that this read starts fresh.
            this.stop = false;

            // A new Protocol object is built on every click and fixed to DLMS; nothing of it is
            // kept between clicks.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case. Other text throws
            // before the try.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");

            // Falls back to 17 when the key is absent.
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(comstr, baud);
            // Both addresses are left-padded to two characters: "5" becomes "05" and an empty
            // MeterAddr becomes "00". Longer values pass unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);

            protocol.Password = pwd;
            // HLSkey is cleared, leaving Password as the only credential passed to the protocol.
            protocol.HLSkey = null;

            // The timings go to the protocol unchanged, in whatever units it expects.
            protocol.SleeppingTime = sleepingtime;
            protocol.WaittingTime = waittingtime;

            string retstr = "";
            // A separate FormatData used only for the phase L1 answer, which yields two values
            // instead of one.
            FormatData phaseFormat = new FormatData();

            #endregion

            // cmdstr is reused: first it holds the SQL text, then the meter's answer.
            string cmdstr = string.Empty;
            string boardstr = string.Empty;

            #region 基本抄表

            // Everything from busy = true onward is inside the try. The finally block therefore
            // resets the meter and closes the port even when the handshake fails, a conversion
            // throws, or stop ends the loop.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                #region 握手

                ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");

                // On handshake failure the log gets the protocol's error and the user gets a
                // dialog built from retstr. Returning here still runs the finally block.
                if (!protocol.ShakingHand(ref retstr))
                {
                    ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(retstr));
                    return;
                }
                else
                    ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");


                #endregion
                
                #region 阈值参数

                // Index i picks a row in the first switch and the matching numeric box in the
                // second switch, so both switches must use the same numbering. Indices 0 to 27
                // cover all 28 rows in a fixed order.
                for (int i = 0; i < 28; i++)
                {
                    // Pumps the message queue so that the log and the UI repaint during long
                    // serial exchanges. It also lets clicks run, which is why busy guards the
                    // buttons.
                    Application.DoEvents();
                    if (this.stop)
                        return;

                    // Every case either continues or sets an id, so a loopnum of 0 never reaches
                    // the query.
                    int loopnum = 0;
                    string cmdname = string.Empty;
                    switch (i)
                    {
                        case 0:
                            // continue inside the switch moves on to the next i, so an unticked
                            // row is skipped before any log entry or query.
                            if (!this.ckCurrentReverse.Checked) continue;
                            loopnum = 320000;
                            cmdname = this.ckCurrentReverse.Text;
                            break;
                        case 1:
                            if (!this.ckCurrentReverseTime.Checked) continue;
                            loopnum = 320007;
                            cmdname = this.ckCurrentReverseTime.Text;
                            break;
                        case 2:
                            if (!this.ckOverTemperature.Checked) continue;
                            loopnum = 320001;
                            cmdname = this.ckOverTemperature.Text;
                            break;
                        case 3:
                            if (!this.ckOverTemperatureTime.Checked) continue;
                            loopnum = 320008;
                            cmdname = this.ckOverTemperatureTime.Text;
                            break;
                        case 4:
                            if (!this.ckCurrentUnblance.Checked) continue;
                            loopnum = 320004;
                            cmdname = this.ckCurrentUnblance.Text;
                            break;
                        case 5:
                            if (!this.ckCurrentUnblanceTime.Checked) continue;
                            loopnum = 320011;
                            cmdname = this.ckCurrentUnblanceTime.Text;
                            break;
                        case 6:
                            if (!this.ckClockTimeShiftLimit.Checked) continue;
                            loopnum = 320017;
                            cmdname = this.ckClockTimeShiftLimit.Text;
                            break;
                        case 7:
                            if (!this.ckThresholdForUnderVoltage.Checked) continue;
                            loopnum = 320018;
                            cmdname = this.ckThresholdForUnderVoltage.Text;
                            break;
                        case 8:
                            if (!this.ckTimeThresholdForUnderVoltage.Checked) continue;
                            loopnum = 320019;
                            cmdname = this.ckTimeThresholdForUnderVoltage.Text;
                            break;
                        case 9:
                            if (!this.ckThresholdForOverVoltage.Checked) continue;
                            loopnum = 320020;
                            cmdname = this.ckThresholdForOverVoltage.Text;
                            break;
                        case 10:
                            if (!this.ckTimeThresholdForOverVoltage.Checked) continue;
                            loopnum = 320021;
                            cmdname = this.ckTimeThresholdForOverVoltage.Text;
                            break;
                        case 11:
                            if (!this.ckThresholdForLossVoltage.Checked) continue;
                            loopnum = 320022;
                            cmdname = this.ckThresholdForLossVoltage.Text;
                            break;
                        case 12:
                            if (!this.ckTimeThresholdForLossVoltage.Checked) continue;
                            loopnum = 320023;
                            cmdname = this.ckTimeThresholdForLossVoltage.Text;
                            break;
                        case 13:
                            if (!this.ckThresholdForLoadTangent.Checked) continue;
                            loopnum = 320024;
                            cmdname = this.ckThresholdForLoadTangent.Text;
                            break;
                        case 14:
                            if (!this.ckTimeThresholdForLoadTangent.Checked) continue;
                            loopnum = 320025;
                            cmdname = this.ckTimeThresholdForLoadTangent.Text;
                            break;
                        case 15:
                            if (!this.ckThresholdForVoltageInterrupt.Checked) continue;
                            loopnum = 320026;
                            cmdname = this.ckThresholdForVoltageInterrupt.Text;
                            break;
                        case 16:
                            if (!this.ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            loopnum = 320027;
                            cmdname = this.ckTimeThresholdForVoltageInterrupt.Text;
                            break;
                        case 17:
                            if (!this.ckThresholdForOverCurrent.Checked) continue;
                            loopnum = 320028;
                            cmdname = this.ckThresholdForOverCurrent.Text;
                            break;
                        case 18:
                            if (!this.ckTimeThresholdForOverCurrent.Checked) continue;
                            loopnum = 320029;
                            cmdname = this.ckTimeThresholdForOverCurrent.Text;
                            break;
                        case 19:
                            if (!this.ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            loopnum = 320030;
                            cmdname = this.ckThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 20:
                            if (!this.ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            loopnum = 320031;
                            cmdname = this.ckTimeThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 21:
                            if (!this.ckSteadyDeviationOfFrequency.Checked) continue;
                            loopnum = 320032;
                            cmdname = this.ckSteadyDeviationOfFrequency.Text;
                            break;
                        case 22:
                            if (!this.ckPlusDeviationOfFrequency.Checked) continue;
                            loopnum = 320033;
                            cmdname = this.ckPlusDeviationOfFrequency.Text;
                            break;
                        case 23:
                            if (!this.ckMinusDeviationOfFrequency.Checked) continue;
                            loopnum = 320034;
                            cmdname = this.ckMinusDeviationOfFrequency.Text;
                            break;
                        case 24:
                            if (!this.ckTimesForVoltage.Checked) continue;
                            loopnum = 320039;
                            cmdname = this.ckTimesForVoltage.Text;
                            break;
                        case 25:
                            if (!this.ckTimesForCurrent.Checked) continue;
                            loopnum = 320040;
                            cmdname = this.ckTimesForCurrent.Text;
                            break;
                        case 26:
                            if (!this.ckTimeForMagnetic.Checked) continue;
                            loopnum = 320041;
                            cmdname = this.ckTimeForMagnetic.Text;
                            break;
                        case 27:
                            if (!this.ckPhaseL1Thresholds.Checked) continue;
                            loopnum = 300052;
                            cmdname = this.ckPhaseL1Thresholds.Text;
                            break;
                    }

                    ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Black, cmdname + "......");
                    // CmdID is an int from the switch, so the formatted query holds only digits,
                    // for example CmdID=320000.
                    cmdstr = "Select * From Command_UZ Where CmdID={0}";
                    cmdstr = string.Format(cmdstr, loopnum);
                    System.Data.DataTable dt = database.GetTable(cmdstr);
                    // A missing table row skips the parameter. The "......" entry already logged
                    // for it gets no Success or Failure after it.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    //格式化DLMS格式命令
                    string obis = "";
                    int cmdId = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // Obis is stored as dotted decimal. Each part is parsed as a byte and written
                    // as two hex digits, so "1.0.12.7.0.255" becomes "01000C0700FF". A part above
                    // 255 or a non-number makes Convert.ToByte throw.
                    string[] hexObis = dt.Rows[0]["Obis"].ToString().Split('.');


                    for (int j = 0; j < hexObis.Length; j++)
                        obis += Convert.ToByte(hexObis[j]).ToString("X2");
                    // The command is ClassID, the hex OBIS and Attribute concatenated as stored in
                    // the table, with no separators.
                    boardstr = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    protocol.MeterCmd = boardstr;
                    // Read returns the raw answer as a string. An empty or null answer counts as
                    // failure: it is logged with the protocol's error text, and the loop goes on
                    // with the next row.
                    cmdstr = protocol.Read();
                    if (cmdstr == "" || cmdstr == null)
                    {
                        ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    // Turns the meter's integer back into display units with the power of ten that
                    // write multiplies by: 10^-2 for the two-decimal boxes, 10^-1 for temperature,
                    // 10^-3 for load tangent, and 10^0 for times. For example, a raw 1250 for
                    // under voltage shows as 12.50. Assigning a value outside a box's Minimum and
                    // Maximum throws ArgumentOutOfRangeException, which leaves the loop through
                    // the finally block.
                    switch (i)
                    {
                        case 0:
                            // (decimal)Math.Pow(10, -2) is 0.01, so a raw 125 gives 1.25, which is
                            // inside this box's 0 to 50 range.
                            numCurrentReverse.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 1:
                            // Times are taken unscaled. This box has a Minimum of 1, so a raw 0
                            // cannot be assigned and throws.
                            numCurrentReverseTime.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 2:
                            // Tenths of a degree: a raw 853 shows as 85.3.
                            numOverTemperature.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -1);
                            break;
                        case 3:
                            numOverTemperatureTime.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 4:
                            numCurrentUnblance.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 5:
                            numCurrentUnblanceTime.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 6:
                            numClockTimeShiftLimit.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 7:
                            numThresholdForUnderVoltage.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 8:
                            numTimeThresholdForUnderVoltage.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 9:
                            numThresholdForOverVoltage.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 10:
                            numTimeThresholdForOverVoltage.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 11:
                            numThresholdForLossVoltage.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 12:
                            numTimeThresholdForLossVoltage.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 13:
                            // Thousandths: a raw 400 shows as 0.400.
                            numThresholdForLoadTangent.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -3);
                            break;
                        case 14:
                            numTimeThresholdForLoadTangent.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 15:
                            numThresholdForVoltageInterrupt.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 16:
                            numTimeThresholdForVoltageInterrupt.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 17:
                            numThresholdForOverCurrent.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 18:
                            numTimeThresholdForOverCurrent.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 19:
                            numThresholdForVoltageAsymmetryCoefficient.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 20:
                            numTimeThresholdForVoltageAsymmetryCoefficient.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 21:
                            numSteadyDeviationOfFrequency.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 22:
                            numPlusDeviationOfFrequency.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 23:
                            numMinusDeviationOfFrequency.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 24:
                            // Counts and the magnetic time are taken unscaled. The counts accept
                            // anything from 0 to 65535, while numTimeForMagnetic rejects 0 because
                            // of its Minimum of 1.
                            numTimesForVoltage.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr));
                            break;
                        case 25:
                            numTimesForCurrent.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr));
                            break;
                        case 26:
                            numTimeForMagnetic.Value = Convert.ToDecimal(this.format.GetDetailData_DLMS(cmdstr));
                            break;
                        case 27:
                            // The first two hex characters of the answer are replaced by "02"
                            // before parsing, and the parsed result is split on ';' into two
                            // values. Index 0 goes to the upper box and index 1 to the lower box.
                            // Fewer than two parts throws IndexOutOfRangeException, and
                            // Convert.ToUInt32 rejects text that is not an integer.
                            cmdstr = "02" + cmdstr.Substring(2);
                            string outstr = phaseFormat.GetDetailData_DLMS(cmdstr);
                            string[] outstrs = outstr.Split(';');
                            numPhaseL1Thresholds_down.Value = Convert.ToUInt32(outstrs[1]);
                            numPhaseL1Thresholds_up.Value = Convert.ToUInt32(outstrs[0]);
                            break;
                    }
                }

                #endregion

            }
            finally
            {
                // Runs on every exit from the try, including the handshake-failure return and the
                // stop return. The link is reset and the port closed before the cursor and busy
                // are restored.
                protocol.ResetMeter();

                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                // Cleared last, so a new click cannot start a session until cleanup is done.
                busy = false;
            }

            #endregion
        }
        /// <summary>
        /// 编程
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Same guard and setup as read; the steps up to the handshake match read line for
            // line. A change to connection handling has to be made in both methods.
            if (busy) return;
            #region 基本信息读取

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comstr = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopcount = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Clears any earlier stop request so that this write runs through.
            this.stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");

            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(comstr, baud);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);

            protocol.Password = pwd;
            protocol.HLSkey = null;

            protocol.SleeppingTime = sleepingtime;
            protocol.WaittingTime = waittingtime;

            string retstr = "";

            #endregion

            string cmdstr = string.Empty;
            string boardstr = string.Empty;
            // data first holds the scaled value as text, then the packed form sent to the meter.
            // Each case assigns it before use, so no value carries over from an earlier row.
            string data = string.Empty;
            #region 基本编程

            // As in read, the finally block always resets the meter, closes the port and clears
            // busy once the try has been entered.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                #region 握手

                ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");

                // Handshake failure ends the write before any parameter is sent, and the finally
                // block still runs.
                if (!protocol.ShakingHand(ref retstr))
                {
                    ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(retstr));
                    return;
                }
                else
                    ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");


                #endregion

                #region 阈值参数

                // Uses the same indices and ids as read. The scale each case applies must be the
                // inverse of read's factor for the same i, or values would change on a read-write
                // round trip.
                for (int i = 0; i < 28; i++)
                {
                    Application.DoEvents();
                    if (this.stop)
                        return;

                    int loopnum = 0;
                    string cmdname = string.Empty;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckCurrentReverse.Checked) continue;
                            loopnum = 320000;
                            cmdname = this.ckCurrentReverse.Text;
                            // Hundredths as a UInt32: 1.25 becomes 125. The box has two decimals,
                            // so the product is already a whole number.
                            data = (Convert.ToUInt32(numCurrentReverse.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!this.ckCurrentReverseTime.Checked) continue;
                            loopnum = 320007;
                            cmdname = this.ckCurrentReverseTime.Text;
                            // Times go out unscaled as the decimal's text, so 60 becomes "60".
                            data = numCurrentReverseTime.Value.ToString();
                            break;
                        case 2:
                            if (!this.ckOverTemperature.Checked) continue;
                            loopnum = 320001;
                            cmdname = this.ckOverTemperature.Text;
                            // Tenths as a UInt32: 85.0 becomes 850.
                            data = (Convert.ToUInt32(numOverTemperature.Value * 10)).ToString();
                            break;
                        case 3:
                            if (!this.ckOverTemperatureTime.Checked) continue;
                            loopnum = 320008;
                            cmdname = this.ckOverTemperatureTime.Text;
                            data = numOverTemperatureTime.Value.ToString();
                            break;
                        case 4:
                            if (!this.ckCurrentUnblance.Checked) continue;
                            loopnum = 320004;
                            cmdname = this.ckCurrentUnblance.Text;
                            data = (Convert.ToUInt32(numCurrentUnblance.Value * 100)).ToString();
                            break;
                        case 5:
                            if (!this.ckCurrentUnblanceTime.Checked) continue;
                            loopnum = 320011;
                            cmdname = this.ckCurrentUnblanceTime.Text;
                            data = numCurrentUnblanceTime.Value.ToString();
                            break;
                        case 6:
                            if (!this.ckClockTimeShiftLimit.Checked) continue;
                            loopnum = 320017;
                            cmdname = this.ckClockTimeShiftLimit.Text;
                            data = numClockTimeShiftLimit.Value.ToString();
                            break;
                        case 7:
                            if (!this.ckThresholdForUnderVoltage.Checked) continue;
                            loopnum = 320018;
                            cmdname = this.ckThresholdForUnderVoltage.Text;
                            // Converted to UInt16, so the scaled value must stay within 0 to
                            // 65535. The box allows up to 9999.00, but any value above 655.35
                            // gives more than 65535, and Convert.ToUInt16 then throws
                            // OverflowException, which ends the loop through the finally block.
                            data = (Convert.ToUInt16(numThresholdForUnderVoltage.Value * 100)).ToString();
                            break;
                        case 8:
                            if (!this.ckTimeThresholdForUnderVoltage.Checked) continue;
                            loopnum = 320019;
                            cmdname = this.ckTimeThresholdForUnderVoltage.Text;
                            data = numTimeThresholdForUnderVoltage.Value.ToString();
                            break;
                        case 9:
                            if (!this.ckThresholdForOverVoltage.Checked) continue;
                            loopnum = 320020;
                            cmdname = this.ckThresholdForOverVoltage.Text;
                            data = (Convert.ToUInt16(numThresholdForOverVoltage.Value * 100)).ToString();
                            break;
                        case 10:
                            if (!this.ckTimeThresholdForOverVoltage.Checked) continue;
                            loopnum = 320021;
                            cmdname = this.ckTimeThresholdForOverVoltage.Text;
                            data = numTimeThresholdForOverVoltage.Value.ToString();
                            break;
                        case 11:
                            if (!this.ckThresholdForLossVoltage.Checked) continue;
                            loopnum = 320022;
                            cmdname = this.ckThresholdForLossVoltage.Text;
                            data = (Convert.ToUInt16(numThresholdForLossVoltage.Value * 100)).ToString();
                            break;
                        case 12:
                            if (!this.ckTimeThresholdForLossVoltage.Checked) continue;
                            loopnum = 320023;
                            cmdname = this.ckTimeThresholdForLossVoltage.Text;
                            data = numTimeThresholdForLossVoltage.Value.ToString();
                            break;
                        case 13:
                            if (!this.ckThresholdForLoadTangent.Checked) continue;
                            loopnum = 320024;
                            cmdname = this.ckThresholdForLoadTangent.Text;
                            // Thousandths as a UInt16: 0.400 becomes 400. Above 65.535 the
                            // conversion overflows in the same way.
                            data = (Convert.ToUInt16(numThresholdForLoadTangent.Value * 1000)).ToString();
                            break;
                        case 14:
                            if (!this.ckTimeThresholdForLoadTangent.Checked) continue;
                            loopnum = 320025;
                            cmdname = this.ckTimeThresholdForLoadTangent.Text;
                            data = numTimeThresholdForLoadTangent.Value.ToString();
                            break;
                        case 15:
                            if (!this.ckThresholdForVoltageInterrupt.Checked) continue;
                            loopnum = 320026;
                            cmdname = this.ckThresholdForVoltageInterrupt.Text;
                            data = (Convert.ToUInt16(numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            break;
                        case 16:
                            if (!this.ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            loopnum = 320027;
                            cmdname = this.ckTimeThresholdForVoltageInterrupt.Text;
                            data = numTimeThresholdForVoltageInterrupt.Value.ToString();
                            break;
                        case 17:
                            if (!this.ckThresholdForOverCurrent.Checked) continue;
                            loopnum = 320028;
                            cmdname = this.ckThresholdForOverCurrent.Text;
                            data = (Convert.ToUInt16(numThresholdForOverCurrent.Value * 100)).ToString();
                            break;
                        case 18:
                            if (!this.ckTimeThresholdForOverCurrent.Checked) continue;
                            loopnum = 320029;
                            cmdname = this.ckTimeThresholdForOverCurrent.Text;
                            data = numTimeThresholdForOverCurrent.Value.ToString();
                            break;
                        case 19:
                            if (!this.ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            loopnum = 320030;
                            cmdname = this.ckThresholdForVoltageAsymmetryCoefficient.Text;
                            data = (Convert.ToUInt16(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            break;
                        case 20:
                            if (!this.ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            loopnum = 320031;
                            cmdname = this.ckTimeThresholdForVoltageAsymmetryCoefficient.Text;
                            data = numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            break;
                        case 21:
                            if (!this.ckSteadyDeviationOfFrequency.Checked) continue;
                            loopnum = 320032;
                            cmdname = this.ckSteadyDeviationOfFrequency.Text;
                            data = (Convert.ToUInt16(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 22:
                            if (!this.ckPlusDeviationOfFrequency.Checked) continue;
                            loopnum = 320033;
                            cmdname = this.ckPlusDeviationOfFrequency.Text;
                            data = (Convert.ToUInt16(numPlusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 23:
                            if (!this.ckMinusDeviationOfFrequency.Checked) continue;
                            loopnum = 320034;
                            cmdname = this.ckMinusDeviationOfFrequency.Text;
                            data = (Convert.ToUInt16(numMinusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 24:
                            if (!this.ckTimesForVoltage.Checked) continue;
                            loopnum = 320039;
                            cmdname = this.ckTimesForVoltage.Text;
                            // Counts are sent as their text unscaled; the box Maximum of 65535
                            // keeps them within UInt16.
                            data = numTimesForVoltage.Value.ToString();
                            break;
                        case 25:
                            if (!this.ckTimesForCurrent.Checked) continue;
                            loopnum = 320040;
                            cmdname = this.ckTimesForCurrent.Text;
                            data = numTimesForCurrent.Value.ToString();
                            break;
                        case 26:
                            if (!this.ckTimeForMagnetic.Checked) continue;
                            loopnum = 320041;
                            cmdname = this.ckTimeForMagnetic.Text;
                            data = numTimeForMagnetic.Value.ToString();
                            break;
                        case 27:
                            if (!this.ckPhaseL1Thresholds.Checked) continue;
                            loopnum = 300052;
                            cmdname = this.ckPhaseL1Thresholds.Text;
                            // Two elements joined by '&', upper limit first, each written as "06"
                            // plus the value in eight hex digits. An upper limit of 50 and a lower
                            // limit of 0 give "0600000032&0600000000". The (uint) cast drops any
                            // fraction, and both boxes have no decimal places.
                            data = "06" + ((uint)numPhaseL1Thresholds_up.Value).ToString("X8") + "&" +
                                   "06" + ((uint)numPhaseL1Thresholds_down.Value).ToString("X8");
                            break;
                    }

                    ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Black, cmdname + "......");
                    // Same lookup as in read: one table row per CmdID, and a missing row skips the
                    // parameter.
                    cmdstr = "Select * From Command_UZ Where CmdID={0}";
                    cmdstr = string.Format(cmdstr, loopnum);
                    System.Data.DataTable dt = database.GetTable(cmdstr);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    //格式化DLMS格式命令
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string obis = "";
                    string[] hexObis = dt.Rows[0]["Obis"].ToString().Split('.');
                    // Same dotted-decimal to hex conversion as in read, so "1.0.12.7.0.255" again
                    // becomes "01000C0700FF".
                    for (int j = 0; j < hexObis.Length; j++)
                        obis += Convert.ToByte(hexObis[j]).ToString("X2");

                    boardstr = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    // The table's Write_YN value sets WriteOrAction for each row before the
                    // command is sent.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = boardstr;

                    // data is overwritten with its packed form, which becomes the payload of this
                    // write.
                    data = format.PackDlmsFormatData(data, dataType);
                    protocol.WriteData = data;
                    // A failed write is logged and the loop continues, so one rejected parameter
                    // does not stop the rest. Nothing is retried.
                    bool flag = protocol.Write();
                    if (!flag)
                    {
                        ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_GALLELIX)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                }

                #endregion
            }
            finally
            {
                // Runs on every exit from the try, so the meter link is reset and the port closed
                // even after a conversion error or a stop request.
                protocol.ResetMeter();

                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }

            #endregion
        }
        /// <summary>
        /// 导出配置文件
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // A local FormatData hides the field of the same name; only its PackDlmsFormatData is
            // used.
            FormatData format = new FormatData();

            // Export makes no meter connection and does not check busy; it builds lines from the
            // boxes and the table only. The try has no catch, so a conversion or lookup error
            // leaves the method with nothing saved, after the cursor is restored.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Collects the file's lines in order: the title line first, then one line per
                // exported parameter.
                ArrayList cmdlist = new ArrayList();
                string sql = string.Empty;
                string obis = string.Empty;
                string cmdstr = string.Empty;
                string data = string.Empty;

                // The first line is "#" plus the form's localized title.
                cmdlist.Add("#" + this.Text);
                string cmdname = "";

                #region 阈值参数

                // Walks the rows in the same order and with the same scaling as write, so an
                // exported value equals what write would pack and send.
                for (int i = 0; i < 27; i++)
                {
                    Application.DoEvents();
                    // stop is not reset here, so it keeps whatever value the last read or write
                    // left.
                    if (this.stop)
                        return;

                    int loopnum = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckCurrentReverse.Checked) continue;
                            loopnum = 320000;
                            // Scaled exactly as in write: 1.25 becomes "125".
                            data = (Convert.ToUInt32(numCurrentReverse.Value * 100)).ToString();
                            cmdname = ckCurrentReverse.Text;
                            break;
                        case 1:
                            if (!this.ckCurrentReverseTime.Checked) continue;
                            loopnum = 320007;
                            data = numCurrentReverseTime.Value.ToString();
                            cmdname = ckCurrentReverseTime.Text;
                            break;
                        case 2:
                            if (!this.ckOverTemperature.Checked) continue;
                            loopnum = 320001;
                            data = (Convert.ToUInt32(numOverTemperature.Value * 10)).ToString();
                            cmdname = ckOverTemperature.Text;
                            break;
                        case 3:
                            if (!this.ckOverTemperatureTime.Checked) continue;
                            loopnum = 320008;
                            data = numOverTemperatureTime.Value.ToString();
                            cmdname = ckOverTemperatureTime.Text;
                            break;
                        case 4:
                            if (!this.ckCurrentUnblance.Checked) continue;
                            loopnum = 320004;
                            data = (Convert.ToUInt32(numCurrentUnblance.Value * 100)).ToString();
                            cmdname = ckCurrentUnblance.Text;
                            break;
                        case 5:
                            if (!this.ckCurrentUnblanceTime.Checked) continue;
                            loopnum = 320011;
                            data = numCurrentUnblanceTime.Value.ToString();
                            cmdname = ckCurrentUnblanceTime.Text;
                            break;
                        case 6:
                            if (!this.ckClockTimeShiftLimit.Checked) continue;
                            loopnum = 320017;
                            data = numClockTimeShiftLimit.Value.ToString();
                            cmdname = ckClockTimeShiftLimit.Text;
                            break;
                        case 7:
                            if (!this.ckThresholdForUnderVoltage.Checked) continue;
                            loopnum = 320018;
                            // UInt16 again, so the same 655.35 limit applies: a larger value
                            // throws and ends the export unsaved.
                            data = (Convert.ToUInt16(numThresholdForUnderVoltage.Value * 100)).ToString();
                            cmdname = ckThresholdForUnderVoltage.Text;
                            break;
                        case 8:
                            if (!this.ckTimeThresholdForUnderVoltage.Checked) continue;
                            loopnum = 320019;
                            data = numTimeThresholdForUnderVoltage.Value.ToString();
                            cmdname = ckTimeThresholdForUnderVoltage.Text;
                            break;
                        case 9:
                            if (!this.ckThresholdForOverVoltage.Checked) continue;
                            loopnum = 320020;
                            data = (Convert.ToUInt16(numThresholdForOverVoltage.Value * 100)).ToString();
                            cmdname = ckThresholdForOverVoltage.Text;
                            break;
                        case 10:
                            if (!this.ckTimeThresholdForOverVoltage.Checked) continue;
                            loopnum = 320021;
                            data = numTimeThresholdForOverVoltage.Value.ToString();
                            cmdname = ckTimeThresholdForOverVoltage.Text;
                            break;
                        case 11:
                            if (!this.ckThresholdForLossVoltage.Checked) continue;
                            loopnum = 320022;
                            data = (Convert.ToUInt16(numThresholdForLossVoltage.Value * 100)).ToString();
                            cmdname = ckThresholdForLossVoltage.Text;
                            break;
                        case 12:
                            if (!this.ckTimeThresholdForLossVoltage.Checked) continue;
                            loopnum = 320023;
                            data = numTimeThresholdForLossVoltage.Value.ToString();
                            cmdname = ckTimeThresholdForLossVoltage.Text;
                            break;
                        case 13:
                            if (!this.ckThresholdForLoadTangent.Checked) continue;
                            loopnum = 320024;
                            data = (Convert.ToUInt16(numThresholdForLoadTangent.Value * 1000)).ToString();
                            cmdname = ckThresholdForLoadTangent.Text;
                            break;
                        case 14:
                            if (!this.ckTimeThresholdForLoadTangent.Checked) continue;
                            loopnum = 320025;
                            data = numTimeThresholdForLoadTangent.Value.ToString();
                            cmdname = ckTimeThresholdForLoadTangent.Text;
                            break;
                        case 15:
                            if (!this.ckThresholdForVoltageInterrupt.Checked) continue;
                            loopnum = 320026;
                            data = (Convert.ToUInt16(numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            cmdname = ckThresholdForVoltageInterrupt.Text;
                            break;
                        case 16:
                            if (!this.ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            loopnum = 320027;
                            data = numTimeThresholdForVoltageInterrupt.Value.ToString();
                            cmdname = ckTimeThresholdForVoltageInterrupt.Text;
                            break;
                        case 17:
                            if (!this.ckThresholdForOverCurrent.Checked) continue;
                            loopnum = 320028;
                            data = (Convert.ToUInt16(numThresholdForOverCurrent.Value * 100)).ToString();
                            cmdname = ckThresholdForOverCurrent.Text;
                            break;
                        case 18:
                            if (!this.ckTimeThresholdForOverCurrent.Checked) continue;
                            loopnum = 320029;
                            data = numTimeThresholdForOverCurrent.Value.ToString();
                            cmdname = ckTimeThresholdForOverCurrent.Text;
                            break;
                        case 19:
                            if (!this.ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            loopnum = 320030;
                            data = (Convert.ToUInt16(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            cmdname = ckThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 20:
                            if (!this.ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            loopnum = 320031;
                            data = numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            cmdname = ckTimeThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 21:
                            if (!this.ckSteadyDeviationOfFrequency.Checked) continue;
                            loopnum = 320032;
                            data = (Convert.ToUInt16(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            cmdname = ckSteadyDeviationOfFrequency.Text;
                            break;
                        case 22:
                            if (!this.ckPlusDeviationOfFrequency.Checked) continue;
                            loopnum = 320033;
                            data = (Convert.ToUInt16(numPlusDeviationOfFrequency.Value * 100)).ToString();
                            cmdname = ckPlusDeviationOfFrequency.Text;
                            break;
                        case 23:
                            if (!this.ckMinusDeviationOfFrequency.Checked) continue;
                            loopnum = 320034;
                            data = (Convert.ToUInt16(numMinusDeviationOfFrequency.Value * 100)).ToString();
                            cmdname = ckMinusDeviationOfFrequency.Text;
                            break;
                        case 24:
                            if (!this.ckTimesForVoltage.Checked) continue;
                            loopnum = 320039;
                            data = numTimesForVoltage.Value.ToString();
                            cmdname = ckTimesForVoltage.Text;
                            break;
                        case 25:
                            if (!this.ckTimesForCurrent.Checked) continue;
                            loopnum = 320040;
                            data = numTimesForCurrent.Value.ToString();
                            cmdname = ckTimesForCurrent.Text;
                            break;
                        case 26:
                            if (!this.ckTimeForMagnetic.Checked) continue;
                            loopnum = 320041;
                            data = numTimeForMagnetic.Value.ToString();
                            cmdname = ckTimeForMagnetic.Text;
                            break;
                        case 27:
                            if (!this.ckPhaseL1Thresholds.Checked) continue;
                            loopnum = 300052;
                            // Same packing as on write: tag "06" plus eight hex digits per
                            // element, with the elements joined by '&'. The upper box comes
                            // first, as on write.
                            data = "06" + ((uint)numPhaseL1Thresholds_up.Value).ToString("X8") + "&" +
                                   "06" + ((uint)numPhaseL1Thresholds_down.Value).ToString("X8");
                            cmdname = ckPhaseL1Thresholds.Text;
                            break;
                    }

                    // The same CmdID lookup as in read and write. A row missing from the table is
                    // left out of the file without any message.
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, loopnum);
                    System.Data.DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    //格式化DLMS格式命令
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    // Same dotted-decimal to hex OBIS conversion as in read and write.
                    obis = dt.Rows[0]["Obis"].ToString();
                    string[] hexObis = obis.Split('.');

                    obis = "";
                    for (int j = 0; j < hexObis.Length; j++)
                        obis += Convert.ToByte(hexObis[j]).ToString("X2");
                    // Built the same way as the command in read and write: ClassID, hex OBIS and
                    // Attribute concatenated with no separators.
                    cmdstr = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN is stored unchanged as the last field of the line.
                    int flag = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // Packed with the row's DataType, as write does, so the file holds the same
                    // payload that write would send.
                    data = format.PackDlmsFormatData(data, dataType);
                    // Each line is "#*" followed by the command, the packed data, the row's
                    // caption and Write_YN, joined by '*'.
                    cmdlist.Add("#*" + cmdstr + "*" + data + "*" + cmdname + "*" + flag);
                }

                #endregion

                // CfgFile receives the whole list in one call.
                CfgFile cfg = new CfgFile();
                cfg.Save(cmdlist);
            }
            finally
            {
                // Only the cursor needs restoring, since export opens no port.
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// 全选 
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Walks only the direct children of gbMeterPara, which hold every row check box and
            // ckAll itself. Setting ckAll to its own state changes nothing, so this handler does
            // not fire again for it.
            foreach (Control c in this.gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                // Hidden boxes are skipped, so rows hidden in the designer keep their current
                // state when select all is used.
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }
    }
}
