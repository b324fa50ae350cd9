/*
 * Reads, edits, writes and exports a fixed set of 28 meter threshold settings, each shown as a
 * checkbox plus a numeric box. The read and write handlers load port and address settings from
 * sys.cfg beside the executable, handshake through a DLMS protocol object, then walk indices 0 to
 * 27. For each checked setting they look up its Command_UZ row by a numeric command id, build a
 * command string from that row, and move a value between the meter and the numeric box with a
 * fixed decimal scale. The export handler runs the same walk without a port and passes packed
 * lines to CfgFile. A setting's step index, command id and scale must agree across all three
 * handlers and the label keys in GetLocalLanguage, and progress is logged through the Main_MIMERO
 * form given to the constructor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;

namespace ELVERIX.MIMERO
{
    /// <summary>
    /// Form whose controls come from InitializeComponent. At run time the Load handler relabels
    /// them, and the three button handlers do all meter and file work on the UI thread. The form
    /// stays responsive only through Application.DoEvents between steps.
    /// </summary>
    public class ThresholdValueSetting : Form
    {
        #region 属性

        /// <summary>
        /// Source of every display string: GetLocalLanguage and the log messages pass keys such as
        /// "Read" or "CmdUZ320000" and show what it returns.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Converts between strings and values. GetDetailData_DLMS is used on the read path and
        /// PackDlmsFormatData on the write and export paths.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails in the read or write handler.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Kept as a plain Form and cast back to Main_MIMERO at every log call, so the
        /// constructor's argument type is what makes those casts succeed.
        /// </summary>
        private Form main;
        /// <summary>
        /// Checked at the start of every step of the read, write and export loops, which return at
        /// once when it is true. The read and write handlers set it to false before they start.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// Designer component container; Dispose releases it only when it has been created.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Opened with DatabaseFunc.Kind and queried once per checked setting for that setting's
        /// Command_UZ row.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Filled in the Load handler from the MeterKind key of the Config section of sys.cfg, or
        /// set to empty when the key is absent.
        /// </summary>
        private string _metertype = "";

        #endregion

        /// <summary>
        /// Needs the Main_MIMERO that shows the log, because every meter handler writes its
        /// progress through it.
        /// </summary>
        public ThresholdValueSetting(Main_MIMERO m, bool canread, bool canwrite)
        {
            // InitializeComponent must run first, because it creates the buttons that the next
            // lines enable or disable.
            InitializeComponent();
            main = m;
            // The permission flags only set the starting state of the buttons. Each handler sets
            // its own button back to enabled in its finally block.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region 初始化

        /// <summary>
        /// Standard form disposal: the designer container is disposed only on an explicit Dispose,
        /// not on the finalizer path, and then the base Form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// "Select all" box inside gbMeterPara. Its handler copies its state to every visible
        /// checkbox in the same group box, including itself.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        /// <summary>
        /// Each setting is a trio of unit label, NumericUpDown and CheckBox. The checkbox decides
        /// whether the read, write and export loops handle the setting, and the NumericUpDown holds
        /// the value in display units.
        /// </summary>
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
        /// <summary>
        /// Unit label for the clock time shift row. The designer hides this whole row, and the
        /// select-all handler skips hidden checkboxes, so the setting stays unchecked unless code
        /// changes it.
        /// </summary>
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
        /// <summary>
        /// Counter boxes allow whole numbers up to 65535. Their values go to and from the meter
        /// without scaling.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numTimesForCurrent;
        private System.Windows.Forms.CheckBox ckTimesForCurrent;
        private System.Windows.Forms.NumericUpDown numTimesForVoltage;
        private System.Windows.Forms.CheckBox ckTimesForVoltage;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Time box with Minimum 1, like the other visible time boxes. A meter reply of 0 for any
        /// of them makes the read handler's Value assignment throw.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numTimeForMagnetic;
        private System.Windows.Forms.CheckBox ckTimeForMagnetic;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        /// <summary>
        /// Hidden pair for the L1 phase setting, the only setting that carries two numbers. On
        /// read, the reply is split on ';' and the parts go to the up and down boxes. On write,
        /// both values are sent as one "06"-prefixed, 8-hex-digit pair.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPhaseL1Thresholds_up;
        /// <summary>
        /// Disabled and read-only, so the user cannot change it. Only the read handler sets it; the
        /// write and export handlers send whatever it holds, which is 0 until a read has filled it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPhaseL1Thresholds_down;
        private System.Windows.Forms.CheckBox ckPhaseL1Thresholds;

        /// <summary>
        /// Designer layout: creates every control, places the setting rows inside gbMeterPara and
        /// the three buttons in the top panel, sets ranges, decimal places, defaults and
        /// visibility, and wires the ckAll, button and Load events. The Minimum, Maximum and
        /// DecimalPlaces set here are the ranges that the read handler's assignments must fall
        /// within.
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
            this.label19.TabIndex = 201;
            this.label19.Text = "A";
            this.label19.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(842, 230);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(14, 14);
            this.label20.TabIndex = 200;
            this.label20.Text = "A";
            this.label20.Visible = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(855, 230);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(15, 14);
            this.label21.TabIndex = 199;
            this.label21.Text = "--";
            this.label21.Visible = false;
            // 
            // numPhaseL1Thresholds_up
            // 
            this.numPhaseL1Thresholds_up.Location = new System.Drawing.Point(875, 226);
            this.numPhaseL1Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_up.Name = "numPhaseL1Thresholds_up";
            this.numPhaseL1Thresholds_up.Size = new System.Drawing.Size(50, 22);
            this.numPhaseL1Thresholds_up.TabIndex = 198;
            this.numPhaseL1Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_up.Visible = false;
            // 
            // numPhaseL1Thresholds_down
            // 
            this.numPhaseL1Thresholds_down.Enabled = false;
            this.numPhaseL1Thresholds_down.Location = new System.Drawing.Point(764, 226);
            this.numPhaseL1Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_down.Name = "numPhaseL1Thresholds_down";
            this.numPhaseL1Thresholds_down.ReadOnly = true;
            this.numPhaseL1Thresholds_down.Size = new System.Drawing.Size(77, 22);
            this.numPhaseL1Thresholds_down.TabIndex = 197;
            this.numPhaseL1Thresholds_down.Visible = false;
            // 
            // ckPhaseL1Thresholds
            // 
            this.ckPhaseL1Thresholds.AutoSize = true;
            this.ckPhaseL1Thresholds.Location = new System.Drawing.Point(460, 230);
            this.ckPhaseL1Thresholds.Name = "ckPhaseL1Thresholds";
            this.ckPhaseL1Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL1Thresholds.TabIndex = 196;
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
            this.label18.TabIndex = 195;
            this.label18.Text = "s";
            // 
            // numTimeForMagnetic
            // 
            this.numTimeForMagnetic.Location = new System.Drawing.Point(764, 199);
            this.numTimeForMagnetic.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeForMagnetic.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTimeForMagnetic.Name = "numTimeForMagnetic";
            this.numTimeForMagnetic.Size = new System.Drawing.Size(77, 22);
            this.numTimeForMagnetic.TabIndex = 194;
            this.numTimeForMagnetic.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // ckTimeForMagnetic
            // 
            this.ckTimeForMagnetic.AutoSize = true;
            this.ckTimeForMagnetic.Location = new System.Drawing.Point(460, 203);
            this.ckTimeForMagnetic.Name = "ckTimeForMagnetic";
            this.ckTimeForMagnetic.Size = new System.Drawing.Size(232, 18);
            this.ckTimeForMagnetic.TabIndex = 193;
            this.ckTimeForMagnetic.Text = "Time threshold for magnetic influence";
            this.ckTimeForMagnetic.UseVisualStyleBackColor = true;
            // 
            // numTimesForCurrent
            // 
            this.numTimesForCurrent.Location = new System.Drawing.Point(763, 171);
            this.numTimesForCurrent.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numTimesForCurrent.Name = "numTimesForCurrent";
            this.numTimesForCurrent.Size = new System.Drawing.Size(77, 22);
            this.numTimesForCurrent.TabIndex = 192;
            this.numTimesForCurrent.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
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
            this.numTimesForVoltage.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numTimesForVoltage.Name = "numTimesForVoltage";
            this.numTimesForVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimesForVoltage.TabIndex = 190;
            this.numTimesForVoltage.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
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
            this.numMinusDeviationOfFrequency.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numMinusDeviationOfFrequency.Name = "numMinusDeviationOfFrequency";
            this.numMinusDeviationOfFrequency.Size = new System.Drawing.Size(77, 22);
            this.numMinusDeviationOfFrequency.TabIndex = 187;
            this.numMinusDeviationOfFrequency.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numPlusDeviationOfFrequency.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPlusDeviationOfFrequency.Name = "numPlusDeviationOfFrequency";
            this.numPlusDeviationOfFrequency.Size = new System.Drawing.Size(77, 22);
            this.numPlusDeviationOfFrequency.TabIndex = 184;
            this.numPlusDeviationOfFrequency.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numSteadyDeviationOfFrequency.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numSteadyDeviationOfFrequency.Name = "numSteadyDeviationOfFrequency";
            this.numSteadyDeviationOfFrequency.Size = new System.Drawing.Size(77, 22);
            this.numSteadyDeviationOfFrequency.TabIndex = 181;
            this.numSteadyDeviationOfFrequency.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Name = "numTimeThresholdForVoltageAsymmetryCoefficient";
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForVoltageAsymmetryCoefficient.TabIndex = 178;
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numThresholdForVoltageAsymmetryCoefficient.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdForVoltageAsymmetryCoefficient.Name = "numThresholdForVoltageAsymmetryCoefficient";
            this.numThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForVoltageAsymmetryCoefficient.TabIndex = 175;
            this.numThresholdForVoltageAsymmetryCoefficient.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numTimeThresholdForOverCurrent.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForOverCurrent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTimeThresholdForOverCurrent.Name = "numTimeThresholdForOverCurrent";
            this.numTimeThresholdForOverCurrent.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForOverCurrent.TabIndex = 172;
            this.numTimeThresholdForOverCurrent.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numThresholdForOverCurrent.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdForOverCurrent.Name = "numThresholdForOverCurrent";
            this.numThresholdForOverCurrent.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForOverCurrent.TabIndex = 169;
            this.numThresholdForOverCurrent.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.label9.Location = new System.Drawing.Point(868, 285);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(13, 14);
            this.label9.TabIndex = 167;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numTimeThresholdForVoltageInterrupt
            // 
            this.numTimeThresholdForVoltageInterrupt.Location = new System.Drawing.Point(785, 281);
            this.numTimeThresholdForVoltageInterrupt.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForVoltageInterrupt.Name = "numTimeThresholdForVoltageInterrupt";
            this.numTimeThresholdForVoltageInterrupt.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForVoltageInterrupt.TabIndex = 166;
            this.numTimeThresholdForVoltageInterrupt.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numTimeThresholdForVoltageInterrupt.Visible = false;
            // 
            // ckTimeThresholdForVoltageInterrupt
            // 
            this.ckTimeThresholdForVoltageInterrupt.AutoSize = true;
            this.ckTimeThresholdForVoltageInterrupt.Location = new System.Drawing.Point(481, 285);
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
            this.numThresholdForVoltageInterrupt.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdForVoltageInterrupt.Name = "numThresholdForVoltageInterrupt";
            this.numThresholdForVoltageInterrupt.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForVoltageInterrupt.TabIndex = 163;
            this.numThresholdForVoltageInterrupt.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numTimeThresholdForLoadTangent.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForLoadTangent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTimeThresholdForLoadTangent.Name = "numTimeThresholdForLoadTangent";
            this.numTimeThresholdForLoadTangent.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForLoadTangent.TabIndex = 160;
            this.numTimeThresholdForLoadTangent.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numThresholdForLoadTangent.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdForLoadTangent.Name = "numThresholdForLoadTangent";
            this.numThresholdForLoadTangent.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForLoadTangent.TabIndex = 158;
            this.numThresholdForLoadTangent.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numTimeThresholdForLossVoltage.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForLossVoltage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTimeThresholdForLossVoltage.Name = "numTimeThresholdForLossVoltage";
            this.numTimeThresholdForLossVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForLossVoltage.TabIndex = 155;
            this.numTimeThresholdForLossVoltage.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numThresholdForLossVoltage.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdForLossVoltage.Name = "numThresholdForLossVoltage";
            this.numThresholdForLossVoltage.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForLossVoltage.TabIndex = 152;
            this.numThresholdForLossVoltage.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numTimeThresholdForOverVoltage.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForOverVoltage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTimeThresholdForOverVoltage.Name = "numTimeThresholdForOverVoltage";
            this.numTimeThresholdForOverVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForOverVoltage.TabIndex = 149;
            this.numTimeThresholdForOverVoltage.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numThresholdForOverVoltage.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdForOverVoltage.Name = "numThresholdForOverVoltage";
            this.numThresholdForOverVoltage.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForOverVoltage.TabIndex = 146;
            this.numThresholdForOverVoltage.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numTimeThresholdForUnderVoltage.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForUnderVoltage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTimeThresholdForUnderVoltage.Name = "numTimeThresholdForUnderVoltage";
            this.numTimeThresholdForUnderVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForUnderVoltage.TabIndex = 143;
            this.numTimeThresholdForUnderVoltage.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numThresholdForUnderVoltage.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdForUnderVoltage.Name = "numThresholdForUnderVoltage";
            this.numThresholdForUnderVoltage.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForUnderVoltage.TabIndex = 140;
            this.numThresholdForUnderVoltage.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.label1.Location = new System.Drawing.Point(405, 435);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 138;
            this.label1.Text = "s";
            this.label1.Visible = false;
            // 
            // numClockTimeShiftLimit
            // 
            this.numClockTimeShiftLimit.Location = new System.Drawing.Point(322, 431);
            this.numClockTimeShiftLimit.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numClockTimeShiftLimit.Name = "numClockTimeShiftLimit";
            this.numClockTimeShiftLimit.Size = new System.Drawing.Size(77, 22);
            this.numClockTimeShiftLimit.TabIndex = 137;
            this.numClockTimeShiftLimit.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numClockTimeShiftLimit.Visible = false;
            // 
            // ckClockTimeShiftLimit
            // 
            this.ckClockTimeShiftLimit.AutoSize = true;
            this.ckClockTimeShiftLimit.Location = new System.Drawing.Point(18, 435);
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
            this.numCurrentUnblanceTime.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numCurrentUnblanceTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCurrentUnblanceTime.Name = "numCurrentUnblanceTime";
            this.numCurrentUnblanceTime.Size = new System.Drawing.Size(77, 22);
            this.numCurrentUnblanceTime.TabIndex = 134;
            this.numCurrentUnblanceTime.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numCurrentUnblance.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numCurrentUnblance.Name = "numCurrentUnblance";
            this.numCurrentUnblance.Size = new System.Drawing.Size(77, 22);
            this.numCurrentUnblance.TabIndex = 131;
            this.numCurrentUnblance.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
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
            this.numOverTemperatureTime.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numOverTemperatureTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numOverTemperatureTime.Name = "numOverTemperatureTime";
            this.numOverTemperatureTime.Size = new System.Drawing.Size(77, 22);
            this.numOverTemperatureTime.TabIndex = 116;
            this.numOverTemperatureTime.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numOverTemperature.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numOverTemperature.Name = "numOverTemperature";
            this.numOverTemperature.Size = new System.Drawing.Size(77, 22);
            this.numOverTemperature.TabIndex = 113;
            this.numOverTemperature.Value = new decimal(new int[] {
            85,
            0,
            0,
            0});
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
            this.numCurrentReverseTime.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numCurrentReverseTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCurrentReverseTime.Name = "numCurrentReverseTime";
            this.numCurrentReverseTime.Size = new System.Drawing.Size(77, 22);
            this.numCurrentReverseTime.TabIndex = 110;
            this.numCurrentReverseTime.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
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
            this.numCurrentReverse.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numCurrentReverse.Name = "numCurrentReverse";
            this.numCurrentReverse.Size = new System.Drawing.Size(77, 22);
            this.numCurrentReverse.TabIndex = 107;
            this.numCurrentReverse.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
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

        #endregion

        #region 方法

        /// <summary>
        /// Replaces the designer texts with strings from lang. Each setting checkbox uses the key
        /// "CmdUZ" plus the command id that its step uses in the handlers; for example,
        /// ckCurrentReverse uses CmdUZ320000 and step 0 queries CmdID 320000. A renamed or added
        /// setting therefore needs both places changed. The checkbox text set here is also what the
        /// handlers log and what export stores as the setting's label.
        /// </summary>
        private void GetLocalLanguage()
        {
            // Window title and button captions come first. The export caption set here is assigned
            // again by the Load handler.
            this.Text = lang.GetLanguage("ThresholdValueSetting");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            ckAll.Text = lang.GetLanguage("SelectAll");
            ckCurrentReverse.Text = lang.GetLanguage("CmdUZ320000");//电流反向阀值
            ckCurrentReverseTime.Text = lang.GetLanguage("CmdUZ320007");//电流反向门限延时
            ckOverTemperature.Text = lang.GetLanguage("CmdUZ320001");//过温阈值
            ckOverTemperatureTime.Text = lang.GetLanguage("CmdUZ320008");//过温门限延时
            ckCurrentUnblance.Text = lang.GetLanguage("CmdUZ320004");//电流不平衡/漏电流(SP)阀值
            ckCurrentUnblanceTime.Text = lang.GetLanguage("CmdUZ320011");//电流不平衡/漏电流(SP)门限延时
            ckClockTimeShiftLimit.Text = lang.GetLanguage("CmdUZ320017");//时钟时间偏移限制值
            ckThresholdForUnderVoltage.Text = lang.GetLanguage("CmdUZ320018");//失电门限电压
            ckTimeThresholdForUnderVoltage.Text = lang.GetLanguage("CmdUZ320019");//失电压延迟时间门限
            ckThresholdForOverVoltage.Text = lang.GetLanguage("CmdUZ320020");//过压门限电压
            ckTimeThresholdForOverVoltage.Text = lang.GetLanguage("CmdUZ320021");//过压延迟时间门限
            ckThresholdForLossVoltage.Text = lang.GetLanguage("CmdUZ320022");//断相门限电压
            ckTimeThresholdForLossVoltage.Text = lang.GetLanguage("CmdUZ320023");//断相判断延迟时间门限
            ckThresholdForLoadTangent.Text = lang.GetLanguage("CmdUZ320024");//线路壁障感性无功起动功率
            ckTimeThresholdForLoadTangent.Text = lang.GetLanguage("CmdUZ320025");//线路壁障感性无功伏安延迟定值
            ckThresholdForVoltageInterrupt.Text = lang.GetLanguage("CmdUZ320026");//电压暂降暂升门限电压
            ckTimeThresholdForVoltageInterrupt.Text = lang.GetLanguage("CmdUZ320027");//电压暂降额定电压判定时间
            ckThresholdForOverCurrent.Text = lang.GetLanguage("CmdUZ320028");//过流门限电流
            ckTimeThresholdForOverCurrent.Text = lang.GetLanguage("CmdUZ320029");//过流延迟时间门限
            ckThresholdForVoltageAsymmetryCoefficient.Text = lang.GetLanguage("CmdUZ320030");//不对称系数阈值
            ckTimeThresholdForVoltageAsymmetryCoefficient.Text = lang.GetLanguage("CmdUZ320031");//不对称系数延迟时间门限
            ckSteadyDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320032");//稳定偏差
            ckPlusDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320033");//正偏差
            ckMinusDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320034");//负偏差
            ckTimesForVoltage.Text = lang.GetLanguage("CmdUZ320039");//电压异常次数阀值
            ckTimesForCurrent.Text = lang.GetLanguage("CmdUZ320040");//电流异常次数阀值
            ckTimeForMagnetic.Text = lang.GetLanguage("CmdUZ320041");//磁场检查延时时间
            // Uses key CmdUZ300052, matching the command id 300052 of step 27; it is the only
            // setting id outside the 3200xx range.
            ckPhaseL1Thresholds.Text = lang.GetLanguage("CmdUZ300052");//Supervision Current phase L1 thresholds

            // Only the seconds labels are localized; the %, °C, Hz and A labels keep their
            // designer text.
            lbCurrentReverseTime.Text = lang.GetLanguage("unit_s");
            lbOverTemperatureTime.Text = lang.GetLanguage("unit_s");
            lbCurrentUnblanceTime.Text = lang.GetLanguage("unit_s");
            label3.Text = lang.GetLanguage("unit_s");
            label5.Text = lang.GetLanguage("unit_s");
            label6.Text = lang.GetLanguage("unit_s");
            label8.Text = lang.GetLanguage("unit_s");
            label11.Text = lang.GetLanguage("unit_s");
            label13.Text = lang.GetLanguage("unit_s");
            label18.Text = lang.GetLanguage("unit_s"); 
        }

        /// <summary>
        /// Runs once when the form loads. It localizes the texts first, then reads the meter kind
        /// from sys.cfg.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // sys.cfg is an INI-style file in the executable's folder. Every handler reads it
            // again, so edits to it take effect on the next click.
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = inif.ReadStrValue("Config", "MeterKind", "");
            // Sets the same export text that GetLocalLanguage already assigned.
            btnExportCfg.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Reads every checked setting from the meter and shows it in its numeric box. Port, timing
        /// and address values come from sys.cfg, and the protocol object is set up and handshaken.
        /// Steps 0 to 27 then run in a fixed order; a failed step is logged and skipped rather than
        /// ending the run. Parsing and range errors are not caught here, but the finally block
        /// still resets the meter link, closes the port, and restores the cursor and button.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Defaults apply when a key is missing: COM1, 1200 baud, 200 and 1500 for the two
            // timing values, and a loop count of 1. A present but non-numeric value makes Convert
            // throw here, before the try, so nothing has been opened or disabled yet.
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingtime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before each run, so a stop left from an earlier run does not end this one at
            // its first step.
            stop = false;

            // Protocol object for this click only. All meter traffic of the run goes through p,
            // and p is closed in finally.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);//DLMS(HDLC)
            p.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string PrimeAddress = inif.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddress = inif.ReadStrValue("Config", "MeterAddr", "");
            string pw = inif.ReadStrValue("Config", "Password", "");

            p.SetCom(com, baud);
            // PadLeft fills on the left to two characters. For example, "7" becomes "07" and an
            // empty MeterAddr becomes "00", while "17" or a longer value passes unchanged.
            p.SetPara(PrimeAddress.PadLeft(2, '0'), MeterAddress.PadLeft(2, '0'), MeterNo);
            p.Password = pw;
            // HLSkey is left null; the authentication input given to the protocol is the password
            // from sys.cfg.
            p.HLSkey = null;
            p.SleeppingTime = sleepingtime;
            p.WaittingTime = waitingtime;

            string err = "";
            // Separate FormatData used only for the two-value L1 reply in step 27. Every other
            // step parses with the format field.
            FormatData fd = new FormatData();
            try
            {
                // The wait cursor and disabled button stay until the finally block, which also
                // runs on the early returns below.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                (main as Main_MIMERO).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // The handshake must succeed before any read. On failure, the reason is logged in
                // red and the method returns, and finally still resets and closes the port.
                if (p.ShakingHand(ref err) == false)
                {
                    (main as Main_MIMERO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    // err is filled by ShakingHand through ref and is translated as a language key
                    // before it is shown.
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }

                (main as Main_MIMERO).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string select = string.Empty;
                string cmd = string.Empty;
                // Twenty-eight steps, one per setting. n selects the command id in the first
                // switch and the scaling in the second, so both switches must use the same index
                // for a given setting.
                for (int n = 0; n < 28; n++)
                {
                    // DoEvents lets the form repaint and handle input between blocking meter
                    // exchanges. It also lets other event handlers run in the middle of this loop.
                    Application.DoEvents();
                    // Stop is honoured only between steps, not during a meter exchange. Returning
                    // here still runs finally.
                    if (stop) return;
                    int cmdid = 0;
                    switch (n)
                    {
                        case 0:
                            // An unchecked setting skips the whole step, including the database
                            // lookup and the meter exchange.
                            if (ckCurrentReverse.Checked == false) continue;
                            cmdid = 320000;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckCurrentReverse.Text + "......");
                            break;
                        case 1:
                            if (ckCurrentReverseTime.Checked == false) continue;
                            cmdid = 320007;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckCurrentReverseTime.Text + "......");
                            break;
                        case 2:
                            if (ckOverTemperature.Checked == false) continue;
                            cmdid = 320001;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckOverTemperature.Text + "......");
                            break;
                        case 3:
                            if (ckOverTemperatureTime.Checked == false) continue;
                            cmdid = 320008;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckOverTemperatureTime.Text + "......");
                            break;
                        case 4:
                            if (ckCurrentUnblance.Checked == false) continue;
                            cmdid = 320004;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckCurrentUnblance.Text + "......");
                            break;
                        case 5:
                            if (ckCurrentUnblanceTime.Checked == false) continue;
                            cmdid = 320011;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckCurrentUnblanceTime.Text + "......");
                            break;
                        case 6:
                            if (ckClockTimeShiftLimit.Checked == false) continue;
                            cmdid = 320017;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckClockTimeShiftLimit.Text + "......");
                            break;
                        case 7:
                            if (ckThresholdForUnderVoltage.Checked == false) continue;
                            cmdid = 320018;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForUnderVoltage.Text + "......");
                            break;
                        case 8:
                            if (ckTimeThresholdForUnderVoltage.Checked == false) continue;
                            cmdid = 320019;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForUnderVoltage.Text + "......");
                            break;
                        case 9:
                            if (ckThresholdForOverVoltage.Checked == false) continue;
                            cmdid = 320020;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForOverVoltage.Text + "......");
                            break;
                        case 10:
                            if (ckTimeThresholdForOverVoltage.Checked == false) continue;
                            cmdid = 320021;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverVoltage.Text + "......");
                            break;
                        case 11:
                            if (ckThresholdForLossVoltage.Checked == false) continue;
                            cmdid = 320022;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForLossVoltage.Text + "......");
                            break;
                        case 12:
                            if (ckTimeThresholdForLossVoltage.Checked == false) continue;
                            cmdid = 320023;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForLossVoltage.Text + "......");
                            break;
                        case 13:
                            if (ckThresholdForLoadTangent.Checked == false) continue;
                            cmdid = 320024;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForLoadTangent.Text + "......");
                            break;
                        case 14:
                            if (ckTimeThresholdForLoadTangent.Checked == false) continue;
                            cmdid = 320025;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForLoadTangent.Text + "......");
                            break;
                        case 15:
                            if (ckThresholdForVoltageInterrupt.Checked == false) continue;
                            cmdid = 320026;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForVoltageInterrupt.Text + "......");
                            break;
                        case 16:
                            if (ckTimeThresholdForVoltageInterrupt.Checked == false) continue;
                            cmdid = 320027;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageInterrupt.Text + "......");
                            break;
                        case 17:
                            if (ckThresholdForOverCurrent.Checked == false) continue;
                            cmdid = 320028;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForOverCurrent.Text + "......");
                            break;
                        case 18:
                            if (ckTimeThresholdForOverCurrent.Checked == false) continue;
                            cmdid = 320029;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverCurrent.Text + "......");
                            break;
                        case 19:
                            if (ckThresholdForVoltageAsymmetryCoefficient.Checked == false) continue;
                            cmdid = 320030;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            break;
                        case 20:
                            if (ckTimeThresholdForVoltageAsymmetryCoefficient.Checked == false) continue;
                            cmdid = 320031;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            break;
                        case 21:
                            if (ckSteadyDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320032;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckSteadyDeviationOfFrequency.Text + "......");
                            break;
                        case 22:
                            if (ckPlusDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320033;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckPlusDeviationOfFrequency.Text + "......");
                            break;
                        case 23:
                            if (ckMinusDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320034;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckMinusDeviationOfFrequency.Text + "......");
                            break;
                        case 24:
                            if (ckTimesForVoltage.Checked == false) continue;
                            cmdid = 320039;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimesForVoltage.Text + "......");
                            break;
                        case 25:
                            if (ckTimesForCurrent.Checked == false) continue;
                            cmdid = 320040;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimesForCurrent.Text + "......");
                            break;
                        case 26:
                            if (ckTimeForMagnetic.Checked == false) continue;
                            cmdid = 320041;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeForMagnetic.Text + "......"); 
                            break;
                        case 27:
                            if (ckPhaseL1Thresholds.Checked == false) continue;
                            cmdid = 300052;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......"); 
                            break;
                        default:
                            break;

                    }
                    // The command id is an int, so the formatted query holds only digits in its
                    // condition.
                    select = "Select * From Command_UZ Where CmdID={0}";
                    select = string.Format(select, cmdid);
                    DataTable dt = database.GetTable(select);

                    // A command id with no Command_UZ row skips the step silently. The setting
                    // name has already been logged, and no result follows it.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    string res = "";
                    int dataType;
                    // select now holds the row's OBIS text. The variable is reused for the query,
                    // the OBIS conversion, and later the meter reply.
                    select = dt.Rows[0]["Obis"].ToString();
                    int CommandID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] n1 = select.Split('.');
                    select = "";
                    // Each dot-separated OBIS part becomes two uppercase hex digits; for example,
                    // "1.0.96.5.0.255" becomes "0100600500FF". A part that is not a number from 0
                    // to 255 makes Convert.ToByte throw and ends the run.
                    for (int m = 0; m < n1.Length; m++) select += Convert.ToByte(n1[m]).ToString("X2");
                    // Command string given to the protocol: the ClassID text, the hex OBIS, then
                    // the Attribute text, joined with no separators.
                    cmd = dt.Rows[0]["ClassID"].ToString() + select + dt.Rows[0]["Attribute"].ToString();
                    p.MeterCmd = cmd;

                    // Read returns the raw reply. A null or empty reply counts as failure: it is
                    // logged in red with the protocol's error text, and the step is skipped.
                    select = p.Read();
                    if (select == "" || select == null)
                    {
                        (main as Main_MIMERO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    (main as Main_MIMERO).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    //CmdUZ320000//电流反向门限
                    //CmdUZ320001//过温门限
                    //CmdUZ320004//电流不平衡/漏电流(SP)门限
                    //CmdUZ320007//电流反向门限延时
                    //CmdUZ320008//过温门限延时
                    //CmdUZ320011//电流不平衡/漏电流(SP)门限延时
                    //CmdUZ320017//时钟时间偏移限制值
                    //CmdUZ320018//失电门限电压
                    //CmdUZ320019//失电压延迟时间门限
                    //CmdUZ320020//过压门限电压
                    //CmdUZ320021//过压延迟时间门限
                    //CmdUZ320022//断相门限电压
                    //CmdUZ320023//断相判断延迟时间门限
                    //CmdUZ320024//线路壁障感性无功起动功率
                    //CmdUZ320025//线路壁障感性无功伏安延迟定值
                    //CmdUZ320026//电压暂降暂升门限电压
                    //CmdUZ320027//电压暂降额定电压判定时间
                    //CmdUZ320028//过流门限电流
                    //CmdUZ320029//过流延迟时间门限
                    //CmdUZ320030//不对称系数阈值
                    //CmdUZ320031//不对称系数延迟时间门限
                    //CmdUZ320032//稳定偏差
                    //CmdUZ320033//正偏差
                    //CmdUZ320034//负偏差
                    //CmdUZ320039//电压异常次数阀值
                    //CmdUZ320040//电流异常次数阀值
                    //CmdUZ320041//磁场检查延时时间
                    //CmdUZ300052//Supervision Current phase L1 thresholds
                    switch (n)
                    {
                        // Second switch, keyed by the same n. The reply is parsed to a number and
                        // multiplied by the power of ten that undoes the write side's scale; for
                        // example, a current reverse reply of 125 gives 125 × 0.01 = 1.25.
                        case 0:
                            res = (Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2))).ToString();
                            // This box allows 0 to 50, so a raw reply above 5000 makes this
                            // assignment throw ArgumentOutOfRangeException, which ends the run
                            // through finally.
                            numCurrentReverse.Value = (decimal)(Convert.ToDecimal(res));
                            break;
                        case 1:
                            // Times use 10^0, so the reply is shown as is.
                            res = (Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0))).ToString();
                            numCurrentReverseTime.Value = (decimal)(Convert.ToDecimal(res));
                            break;
                        case 2:
                            // Temperature uses one decimal: a reply of 853 shows as 85.3, matching
                            // the ×10 on the write side.
                            res = (Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -1))).ToString();
                            numOverTemperature.Value = (decimal)(Convert.ToDecimal(res));
                            break;
                        case 3:
                            res = (Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0))).ToString();
                            numOverTemperatureTime.Value = (decimal)(Convert.ToDecimal(res));
                            break;
                        case 4:
                            res = (Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2))).ToString();
                            numCurrentUnblance.Value = (decimal)(Convert.ToDecimal(res));
                            break;
                        case 5:
                            res = (Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0))).ToString();
                            numCurrentUnblanceTime.Value = (decimal)(Convert.ToDecimal(res));
                            break;
                        case 6:
                            // From here, the cases assign without the intermediate string. The
                            // scaling is the same: ×1 for times and ×0.01 for two-decimal values.
                            numClockTimeShiftLimit.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0)));
                            break;
                        case 7:
                            // Hundredths again: a reply of 2300 becomes 23.00 in the box.
                            numThresholdForUnderVoltage.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 8:
                            numTimeThresholdForUnderVoltage.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0)));
                            break;
                        case 9:
                            numThresholdForOverVoltage.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 10:
                            numTimeThresholdForOverVoltage.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0)));
                            break;
                        case 11:
                            numThresholdForLossVoltage.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 12:
                            numTimeThresholdForLossVoltage.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0)));
                            break;
                        case 13:
                            // The load tangent is the only setting with three decimals: a reply of
                            // 500 becomes 0.500, undoing the write side's ×1000.
                            numThresholdForLoadTangent.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -3)));
                            break;
                        case 14:
                            numTimeThresholdForLoadTangent.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0)));
                            break;
                        case 15:
                            numThresholdForVoltageInterrupt.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 16:
                            numTimeThresholdForVoltageInterrupt.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0)));
                            break;
                        case 17:
                            numThresholdForOverCurrent.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 18:
                            numTimeThresholdForOverCurrent.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0)));
                            break;
                        case 19:
                            numThresholdForVoltageAsymmetryCoefficient.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 20:
                            numTimeThresholdForVoltageAsymmetryCoefficient.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, 0)));
                            break;
                        case 21:
                            numSteadyDeviationOfFrequency.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 22:
                            numPlusDeviationOfFrequency.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 23:
                            numMinusDeviationOfFrequency.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)) * (decimal)(Math.Pow(10, -2)));
                            break;
                        case 24:
                            // Counts and the magnetic time are shown without scaling.
                            numTimesForVoltage.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)));
                            break;
                        case 25:
                            numTimesForCurrent.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)));
                            break;
                        case 26:
                            numTimeForMagnetic.Value = (decimal)(Convert.ToDecimal(format.GetDetailData_DLMS(select)));
                            break;
                        case 27:
                            // Step 27 replaces the reply's first two characters with "02" before
                            // parsing. It then expects a ';'-separated result with at least two
                            // parts; fewer parts make s[1] throw.
                            select = "02" + select.Substring(2, select.Length - 2); 
                            string res1 = fd.GetDetailData_DLMS(select);
                            string[] s = res1.Split(';');

                            // Parts are parsed as unsigned integers, the second into the down box
                            // and the first into the up box. A negative or non-numeric part
                            // throws.
                            numPhaseL1Thresholds_down.Value = (decimal)Convert.ToUInt32(s[1]);
                            numPhaseL1Thresholds_up.Value = (decimal)Convert.ToUInt32(s[0]);
                            break;
                    }

                }
            }
            finally
            {
                // Runs on every exit, including handshake failure, stop and exceptions. The meter
                // link is reset and the port closed before the UI is restored.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Writes every checked setting from its numeric box to the meter. It uses the same
        /// configuration, handshake, step order and Command_UZ lookup as the read handler. Each
        /// value becomes a decimal integer string at the meter's scale, is packed for the row's
        /// DataType, and is sent with the row's Write_YN as the write-or-action selector. A failed
        /// write is logged and the loop goes on with the next setting.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Same sys.cfg keys and defaults as the read handler. They are read before the try, so
            // a bad numeric value throws before the port is touched.
            string com = inif.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingtime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared here for the same reason as in the read handler.
            stop = false;

            // Fresh DLMS protocol object for each click; finally closes it.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);//DLMS(HDLC)
            p.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            string PrimeAddress = inif.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddress = inif.ReadStrValue("Config", "MeterAddr", "");
            string pw = inif.ReadStrValue("Config", "Password", "");

            p.SetCom(com, baud);
            // Same padding rule as in the read handler: values shorter than two characters get
            // leading zeros.
            p.SetPara(PrimeAddress.PadLeft(2, '0'), MeterAddress.PadLeft(2, '0'), MeterNo);
            p.Password = pw;
            p.HLSkey = null;
            p.SleeppingTime = sleepingtime;
            p.WaittingTime = waitingtime;

            string err = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                (main as Main_MIMERO).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // Nothing is written unless the handshake succeeds. On failure the error is logged
                // and shown, and finally still closes the port.
                if (p.ShakingHand(ref err) == false)
                {
                    (main as Main_MIMERO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }

                (main as Main_MIMERO).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // select is reused for the query and then the OBIS text and its hex form; cmd
                // holds the final command string.
                string select = string.Empty;
                string cmd = string.Empty;
                // Every case that reaches the lookup sets this, so a value from an earlier step is
                // never sent for a later one.
                string writedata = string.Empty;

                // Index n and the command ids match the read handler's first switch, so a setting
                // keeps the same step number in both directions.
                for (int n = 0; n < 28; n++)
                {
                    // As in the read loop, DoEvents runs between writes so the form stays
                    // responsive.
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (n)
                    {
                        case 0:
                            if (ckCurrentReverse.Checked == false) continue;
                            cmdid = 320000;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckCurrentReverse.Text + "......");
                            // A two-decimal value becomes hundredths: 1.25 gives 125. The uint
                            // cast drops any fraction left after the multiply.
                            writedata = ((uint)(numCurrentReverse.Value * 100)).ToString();
                            break;
                        case 1:
                            if (ckCurrentReverseTime.Checked == false) continue;
                            cmdid = 320007;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckCurrentReverseTime.Text + "......");
                            // Times are whole seconds and are sent as the box value's text, for
                            // example "60".
                            writedata = numCurrentReverseTime.Value.ToString();
                            break;
                        case 2:
                            if (ckOverTemperature.Checked == false) continue;
                            cmdid = 320001;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckOverTemperature.Text + "......");
                            // Temperature is sent in tenths: 85.3 gives 853.
                            writedata = ((uint)(numOverTemperature.Value * 10)).ToString();
                            break;
                        case 3:
                            if (ckOverTemperatureTime.Checked == false) continue;
                            cmdid = 320008;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckOverTemperatureTime.Text + "......");
                            writedata = numOverTemperatureTime.Value.ToString();
                            break;
                        case 4:
                            if (ckCurrentUnblance.Checked == false) continue;
                            cmdid = 320004;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckCurrentUnblance.Text + "......");
                            writedata = ((uint)(numCurrentUnblance.Value * 100)).ToString();
                            break;
                        case 5:
                            if (ckCurrentUnblanceTime.Checked == false) continue;
                            cmdid = 320011;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckCurrentUnblanceTime.Text + "......");
                            writedata = numCurrentUnblanceTime.Value.ToString();
                            break;
                        case 6:
                            if (ckClockTimeShiftLimit.Checked == false) continue;
                            cmdid = 320017;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckClockTimeShiftLimit.Text + "......");
                            writedata = numClockTimeShiftLimit.Value.ToString();
                            break;
                        case 7:
                            if (ckThresholdForUnderVoltage.Checked == false) continue;
                            cmdid = 320018;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForUnderVoltage.Text + "......");
                            // UInt16 accepts products up to 65535, so 655.35 is the largest value
                            // that gets through. The box allows up to 9999, and a larger product
                            // makes the cast throw OverflowException, which ends the run through
                            // finally.
                            writedata = ((UInt16)(numThresholdForUnderVoltage.Value * 100)).ToString();
                            break;
                        case 8:
                            if (ckTimeThresholdForUnderVoltage.Checked == false) continue;
                            cmdid = 320019;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForUnderVoltage.Text + "......");
                            writedata = numTimeThresholdForUnderVoltage.Value.ToString();
                            break;
                        case 9:
                            if (ckThresholdForOverVoltage.Checked == false) continue;
                            cmdid = 320020;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForOverVoltage.Text + "......");
                            writedata = ((UInt16)(numThresholdForOverVoltage.Value * 100)).ToString();
                            break;
                        case 10:
                            if (ckTimeThresholdForOverVoltage.Checked == false) continue;
                            cmdid = 320021;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverVoltage.Text + "......");
                            writedata = numTimeThresholdForOverVoltage.Value.ToString();
                            break;
                        case 11:
                            if (ckThresholdForLossVoltage.Checked == false) continue;
                            cmdid = 320022;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForLossVoltage.Text + "......");
                            writedata = ((UInt16)(numThresholdForLossVoltage.Value * 100)).ToString();
                            break;
                        case 12:
                            if (ckTimeThresholdForLossVoltage.Checked == false) continue;
                            cmdid = 320023;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForLossVoltage.Text + "......");
                            writedata = numTimeThresholdForLossVoltage.Value.ToString();
                            break;
                        case 13:
                            if (ckThresholdForLoadTangent.Checked == false) continue;
                            cmdid = 320024;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForLoadTangent.Text + "......");
                            // Thousandths: 0.5 gives 500. The UInt16 limit caps this value at
                            // 65.535.
                            writedata = ((UInt16)(numThresholdForLoadTangent.Value * 1000)).ToString();
                            break;
                        case 14:
                            if (ckTimeThresholdForLoadTangent.Checked == false) continue;
                            cmdid = 320025;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForLoadTangent.Text + "......");
                            writedata = numTimeThresholdForLoadTangent.Value.ToString();
                            break;
                        case 15:
                            if (ckThresholdForVoltageInterrupt.Checked == false) continue;
                            cmdid = 320026;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForVoltageInterrupt.Text + "......");
                            writedata = ((UInt16)(numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            break;
                        case 16:
                            if (ckTimeThresholdForVoltageInterrupt.Checked == false) continue;
                            cmdid = 320027;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageInterrupt.Text + "......");
                            writedata = numTimeThresholdForVoltageInterrupt.Value.ToString();
                            break;
                        case 17:
                            if (ckThresholdForOverCurrent.Checked == false) continue;
                            cmdid = 320028;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForOverCurrent.Text + "......");
                            writedata = ((UInt16)(numThresholdForOverCurrent.Value * 100)).ToString();
                            break;
                        case 18:
                            if (ckTimeThresholdForOverCurrent.Checked == false) continue;
                            cmdid = 320029;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverCurrent.Text + "......");
                            writedata = numTimeThresholdForOverCurrent.Value.ToString();
                            break;
                        case 19:
                            if (ckThresholdForVoltageAsymmetryCoefficient.Checked == false) continue;
                            cmdid = 320030;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            writedata = ((UInt16)(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            break;
                        case 20:
                            if (ckTimeThresholdForVoltageAsymmetryCoefficient.Checked == false) continue;
                            cmdid = 320031;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            writedata = numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            break;
                        case 21:
                            if (ckSteadyDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320032;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckSteadyDeviationOfFrequency.Text + "......");
                            writedata = ((UInt16)(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 22:
                            if (ckPlusDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320033;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckPlusDeviationOfFrequency.Text + "......");
                            writedata = ((UInt16)(numPlusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 23:
                            if (ckMinusDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320034;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckMinusDeviationOfFrequency.Text + "......");
                            writedata = ((UInt16)(numMinusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 24:
                            if (ckTimesForVoltage.Checked == false) continue;
                            cmdid = 320039;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimesForVoltage.Text + "......");
                            // Counts are sent unscaled; the box already limits them to 0 to 65535.
                            writedata = numTimesForVoltage.Value.ToString();
                            break;
                        case 25:
                            if (ckTimesForCurrent.Checked == false) continue;
                            cmdid = 320040;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimesForCurrent.Text + "......");
                            writedata = numTimesForCurrent.Value.ToString();
                            break;
                        case 26:
                            if (ckTimeForMagnetic.Checked == false) continue;
                            cmdid = 320041;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckTimeForMagnetic.Text + "......");
                            writedata = numTimeForMagnetic.Value.ToString();
                            break;
                        case 27:
                            if (ckPhaseL1Thresholds.Checked == false) continue;
                            cmdid = 300052;
                            (main as Main_MIMERO).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            // Two values, each "06" followed by the number as eight uppercase hex
                            // digits, joined by "&" with up first. With up 50 and down 0 this
                            // gives "0600000032&0600000000".
                            writedata = "06" + ((uint)numPhaseL1Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL1Thresholds_down.Value).ToString("X8");
                            break;
                        default:
                            break;
                    }
                    select = "Select * From Command_UZ Where CmdID={0}";
                    select = string.Format(select, cmdid);
                    DataTable dt = database.GetTable(select);

                    // A missing row skips the write silently, after the setting name has been
                    // logged.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    // The row's DataType tells PackDlmsFormatData how to encode writedata. It is
                    // parsed before the OBIS, so a non-numeric DataType throws before any command
                    // is built.
                    int dataType = System.Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    select = dt.Rows[0]["Obis"].ToString();
                    string[] n1 = select.Split('.');
                    select = "";
                    // Same OBIS conversion as the read handler: each decimal part becomes two hex
                    // digits.
                    for (int m = 0; m < n1.Length; m++) select += Convert.ToByte(n1[m]).ToString("X2");
                    cmd = dt.Rows[0]["ClassID"].ToString() + select + dt.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN is given to the protocol as the write-or-action selector
                    // before the command and data are set.
                    p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                    p.MeterCmd = cmd;
                    // The packed data is built from writedata, as set by the first switch, and
                    // from the row's data type.
                    p.WriteData = format.PackDlmsFormatData(writedata, dataType);

                    // A false result logs the protocol's error in red and moves on, so one
                    // rejected setting does not stop the others.
                    bool opret = p.Write();
                    if (!opret)
                    {
                        (main as Main_MIMERO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    (main as Main_MIMERO).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Runs on every exit path, like the read handler's finally.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a configuration list from the checked settings without talking to the meter. The
        /// same 28 steps and scales as the write handler produce, for each setting, the command
        /// string, the packed data, the checkbox text and the Write_YN value. The list starts with
        /// a '#' header taken from the form title and goes to CfgFile.Save. Exceptions are not
        /// caught here; finally only restores the cursor. The designer sets the Export button's
        /// Visible to false.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // One string per output line; index 0 is the header.
                System.Collections.ArrayList lstcfg = new System.Collections.ArrayList();
                string select = string.Empty, cmdAll = string.Empty, cmd = string.Empty, writedata = string.Empty;

                // The header is '#' plus the form title as localized by GetLocalLanguage.
                lstcfg.Add("#" + this.Text);
                string Identification = "";

                // Fixed 28-step order with the same indices and command ids as the read and write
                // loops, so exported lines follow step order rather than screen order.
                for (int n = 0; n < 28; n++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (n)
                    {
                        case 0:
                            if (ckCurrentReverse.Checked == false) continue;
                            cmdid = 320000;
                            // Same scales as the write handler: hundredths for two-decimal values,
                            // tenths for temperature, thousandths for the load tangent, and no
                            // scaling for seconds and counts. Keeping the two switches in step
                            // makes an exported line match what a direct write would send.
                            writedata = ((uint)(numCurrentReverse.Value * 100)).ToString();
                            // Identification carries the checkbox's current, localized text into
                            // the exported line.
                            Identification = ckCurrentReverse.Text;
                            break;
                        case 1:
                            if (ckCurrentReverseTime.Checked == false) continue;
                            cmdid = 320007;
                            writedata = numCurrentReverseTime.Value.ToString();
                            Identification = ckCurrentReverseTime.Text;
                            break;
                        case 2:
                            if (ckOverTemperature.Checked == false) continue;
                            cmdid = 320001;
                            writedata = ((uint)(numOverTemperature.Value * 10)).ToString();
                            Identification = ckOverTemperature.Text;
                            break;
                        case 3:
                            if (ckOverTemperatureTime.Checked == false) continue;
                            cmdid = 320008;
                            writedata = numOverTemperatureTime.Value.ToString();
                            Identification = ckOverTemperatureTime.Text;
                            break;
                        case 4:
                            if (ckCurrentUnblance.Checked == false) continue;
                            cmdid = 320004;
                            writedata = ((uint)(numCurrentUnblance.Value * 100)).ToString();
                            Identification = ckCurrentUnblance.Text;
                            break;
                        case 5:
                            if (ckCurrentUnblanceTime.Checked == false) continue;
                            cmdid = 320011;
                            writedata = numCurrentUnblanceTime.Value.ToString();
                            Identification = ckCurrentUnblanceTime.Text;
                            break;
                        case 6:
                            if (ckClockTimeShiftLimit.Checked == false) continue;
                            cmdid = 320017;
                            writedata = numClockTimeShiftLimit.Value.ToString();
                            Identification = ckClockTimeShiftLimit.Text;
                            break;
                        case 7:
                            if (ckThresholdForUnderVoltage.Checked == false) continue;
                            cmdid = 320018;
                            writedata = ((UInt16)(numThresholdForUnderVoltage.Value * 100)).ToString();
                            Identification = ckThresholdForUnderVoltage.Text;
                            break;
                        case 8:
                            if (ckTimeThresholdForUnderVoltage.Checked == false) continue;
                            cmdid = 320019;
                            writedata = numTimeThresholdForUnderVoltage.Value.ToString();
                            Identification = ckTimeThresholdForUnderVoltage.Text;
                            break;
                        case 9:
                            if (ckThresholdForOverVoltage.Checked == false) continue;
                            cmdid = 320020;
                            writedata = ((UInt16)(numThresholdForOverVoltage.Value * 100)).ToString();
                            Identification = ckThresholdForOverVoltage.Text;
                            break;
                        case 10:
                            if (ckTimeThresholdForOverVoltage.Checked == false) continue;
                            cmdid = 320021;
                            writedata = numTimeThresholdForOverVoltage.Value.ToString();
                            Identification = ckTimeThresholdForOverVoltage.Text;
                            break;
                        case 11:
                            if (ckThresholdForLossVoltage.Checked == false) continue;
                            cmdid = 320022;
                            writedata = ((UInt16)(numThresholdForLossVoltage.Value * 100)).ToString();
                            Identification = ckThresholdForLossVoltage.Text;
                            break;
                        case 12:
                            if (ckTimeThresholdForLossVoltage.Checked == false) continue;
                            cmdid = 320023;
                            writedata = numTimeThresholdForLossVoltage.Value.ToString();
                            Identification = ckTimeThresholdForLossVoltage.Text;
                            break;
                        case 13:
                            if (ckThresholdForLoadTangent.Checked == false) continue;
                            cmdid = 320024;
                            // Same UInt16 limit as on the write path: a load tangent above 65.535
                            // throws here.
                            writedata = ((UInt16)(numThresholdForLoadTangent.Value * 1000)).ToString();
                            Identification = ckThresholdForLoadTangent.Text;
                            break;
                        case 14:
                            if (ckTimeThresholdForLoadTangent.Checked == false) continue;
                            cmdid = 320025;
                            writedata = numTimeThresholdForLoadTangent.Value.ToString();
                            Identification = ckTimeThresholdForLoadTangent.Text;
                            break;
                        case 15:
                            if (ckThresholdForVoltageInterrupt.Checked == false) continue;
                            cmdid = 320026;
                            writedata = ((UInt16)(numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            Identification = ckThresholdForVoltageInterrupt.Text;
                            break;
                        case 16:
                            if (ckTimeThresholdForVoltageInterrupt.Checked == false) continue;
                            cmdid = 320027;
                            writedata = numTimeThresholdForVoltageInterrupt.Value.ToString();
                            Identification = ckTimeThresholdForVoltageInterrupt.Text;
                            break;
                        case 17:
                            if (ckThresholdForOverCurrent.Checked == false) continue;
                            cmdid = 320028;
                            writedata = ((UInt16)(numThresholdForOverCurrent.Value * 100)).ToString();
                            Identification = ckThresholdForOverCurrent.Text;
                            break;
                        case 18:
                            if (ckTimeThresholdForOverCurrent.Checked == false) continue;
                            cmdid = 320029;
                            writedata = numTimeThresholdForOverCurrent.Value.ToString();
                            Identification = ckTimeThresholdForOverCurrent.Text;
                            break;
                        case 19:
                            if (ckThresholdForVoltageAsymmetryCoefficient.Checked == false) continue;
                            cmdid = 320030;
                            writedata = ((UInt16)(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            Identification = ckThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 20:
                            if (ckTimeThresholdForVoltageAsymmetryCoefficient.Checked == false) continue;
                            cmdid = 320031;
                            writedata = numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            Identification = ckTimeThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 21:
                            if (ckSteadyDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320032;
                            writedata = ((UInt16)(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            Identification = ckSteadyDeviationOfFrequency.Text;
                            break;
                        case 22:
                            if (ckPlusDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320033;
                            writedata = ((UInt16)(numPlusDeviationOfFrequency.Value * 100)).ToString();
                            Identification = ckPlusDeviationOfFrequency.Text;
                            break;
                        case 23:
                            if (ckMinusDeviationOfFrequency.Checked == false) continue;
                            cmdid = 320034;
                            writedata = ((UInt16)(numMinusDeviationOfFrequency.Value * 100)).ToString();
                            Identification = ckMinusDeviationOfFrequency.Text;
                            break;
                        case 24:
                            if (ckTimesForVoltage.Checked == false) continue;
                            cmdid = 320039;
                            writedata = numTimesForVoltage.Value.ToString();
                            Identification = ckTimesForVoltage.Text;
                            break;
                        case 25:
                            if (ckTimesForCurrent.Checked == false) continue;
                            cmdid = 320040;
                            writedata = numTimesForCurrent.Value.ToString();
                            Identification = ckTimesForCurrent.Text;
                            break;
                        case 26:
                            if (ckTimeForMagnetic.Checked == false) continue;
                            cmdid = 320041;
                            writedata = numTimeForMagnetic.Value.ToString();
                            Identification = ckTimeForMagnetic.Text;
                            break;
                        case 27:
                            if (ckPhaseL1Thresholds.Checked == false) continue;
                            cmdid = 300052;
                            // Same "06" + 8-hex-digit form as the write handler, joined by "&",
                            // with the up value first and then the down value.
                            writedata = "06" + ((uint)numPhaseL1Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL1Thresholds_down.Value).ToString("X8");
                            Identification = ckPhaseL1Thresholds.Text;
                            break;
                        default:
                            break;
                    }
                    select = "Select * From Command_UZ Where CmdID={0}";
                    select = string.Format(select, cmdid);
                    DataTable dt = database.GetTable(select);

                    // A setting without a Command_UZ row is left out of the export.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    // Row fields are used exactly as in the write handler, so a line holds the
                    // same command string and packed data that the write handler would send.
                    int dataType = System.Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    select = dt.Rows[0]["Obis"].ToString();
                    string[] n1 = select.Split('.');
                    select = "";
                    for (int m = 0; m < n1.Length; m++) select += Convert.ToByte(n1[m]).ToString("X2");
                    cmd = dt.Rows[0]["ClassID"].ToString() + select + dt.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN, the value the write handler gives to WriteOrAction, is
                    // stored at the end of the line.
                    int write_yn = System.Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                    // writedata is overwritten with its packed form; the next step sets it again
                    // before using it.
                    writedata = format.PackDlmsFormatData(writedata, dataType);
                    // Line layout: "#*", then the command, packed data, checkbox text and
                    // Write_YN, separated by '*'.
                    lstcfg.Add("#*" + cmd + "*" + writedata + "*" + Identification + "*" + write_yn.ToString() + "");
                }

                // When no setting is checked, the list passed here holds only the header line.
                CfgFile cf = new CfgFile();
                cf.Save(lstcfg);
            }
            finally
            {
                // Only the cursor is restored; this handler opened no port and disabled no button.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the select-all state to every visible CheckBox directly inside gbMeterPara. ckAll
        /// is among them, but assigning its own value changes nothing, so CheckedChanged does not
        /// fire again. Hidden settings keep their state, so select-all reaches only the 18 visible
        /// setting rows.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach(Control crl in gbMeterPara.Controls)
            {
                CheckBox ck = crl as CheckBox;

                // Controls that are not checkboxes give null from the as-cast and are skipped.
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        #endregion

    }
}
