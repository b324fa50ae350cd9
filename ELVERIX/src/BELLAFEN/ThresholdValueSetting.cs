/*
 * Lets an operator choose meter threshold parameters, read them from a meter, write edited values
 * back, or export them as configuration lines. The read, write and export handlers share one
 * pattern. Each walks indexes 0 to 31 in a fixed order and skips any index whose checkbox is
 * unchecked. It maps the rest to a command ID and looks that ID up in the Command_UZ table for the
 * class ID, OBIS code, attribute, data type and write flag. Read and write open a DLMS session
 * from sys.cfg settings, handshake once, send one request per checked item and log each result to
 * the main form. Values travel as scaled integers: outgoing values are multiplied by 10, 100 or
 * 1000, and replies are multiplied by the matching negative power of ten.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Database;

namespace ELVERIX.BELLAFEN
{
    /// <summary>
    /// Each parameter row is a checkbox that selects it, a NumericUpDown holding its value in
    /// display units, and usually a unit label. Only the checkbox's Checked state decides whether a
    /// row takes part in read, write or export; the field's own Enabled or Visible state does not.
    /// </summary>
    public class ThresholdValueSetting : Form
    {
        /// <summary>
        /// Designer container released by Dispose; it stays null unless the designer adds
        /// non-visual components to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Translation lookup used for captions and for the handshake, success and failure text
        /// written to the log.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails in read or write.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Abort flag tested before every item in all three loops. Read and write set it to false
        /// when they start; export does not reset it, so export sees whatever value it was last
        /// left with.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_UZ rows that turn a command ID into a meter address, a data type
        /// and a write flag.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Meter kind read from sys.cfg when the form loads; it is empty when the key is absent.
        /// </summary>
        private string _metertype = "";

        private CheckBox ckAll;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        private Label lbCurrentReverse;
        private NumericUpDown numCurrentReverse;
        private CheckBox ckCurrentReverse;
        private Label lbCurrentReverseTime;
        private NumericUpDown numCurrentReverseTime;
        private CheckBox ckCurrentReverseTime;
        private Label lbCurrentUnblanceTime;
        private NumericUpDown numCurrentUnblanceTime;
        private CheckBox ckCurrentUnblanceTime;
        private Label lbCurrentUnblance;
        private NumericUpDown numCurrentUnblance;
        private CheckBox ckCurrentUnblance;
        private Label lbOverTemperatureTime;
        private NumericUpDown numOverTemperatureTime;
        private CheckBox ckOverTemperatureTime;
        private Label lbOverTemperature;
        private NumericUpDown numOverTemperature;
        private CheckBox ckOverTemperature;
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
        private Label label18;
        private NumericUpDown numTimeThresholdForSequenceReverse;
        private CheckBox ckTimeThresholdForSequenceReverse;
        private Label label19;
        private NumericUpDown numThresholdForSequenceReverse;
        private CheckBox ckThresholdForSequenceReverse;
        private NumericUpDown numTimesForCurrent;
        private CheckBox ckTimesForCurrent;
        private NumericUpDown numTimesForVoltage;
        private CheckBox ckTimesForVoltage;
        private Label label20;
        private NumericUpDown numTimeForMagnetic;
        private CheckBox ckTimeForMagnetic;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private NumericUpDown numPhaseL3Thresholds_up;
        private NumericUpDown numPhaseL3Thresholds_down;
        private CheckBox ckPhaseL3Thresholds;
        private Label label28;
        private NumericUpDown numPhaseL2Thresholds_up;
        private NumericUpDown numPhaseL2Thresholds_down;
        private CheckBox ckPhaseL2Thresholds;
        private Label label29;
        private NumericUpDown numPhaseL1Thresholds_up;
        private NumericUpDown numPhaseL1Thresholds_down;
        private CheckBox ckPhaseL1Thresholds;
        /// <summary>
        /// Owning main window, stored as a plain Form. Every log call casts it back to
        /// Main_BELLAFEN, and the constructor's parameter type is what keeps those casts valid.
        /// </summary>
        private Form main;

        /// <summary>
        /// Releases the designer container before the base Form disposes its child controls and
        /// window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel with the read, write and export buttons, and a group box
        /// filling the rest with every parameter row plus Select all. Time fields run from 1 to
        /// 9999, percentage fields show two decimals, load tangent three and temperature one. The
        /// clock shift, loss-voltage threshold, voltage interrupt, frequency deviation and phase
        /// threshold rows start hidden, as does the export button. The phase down fields are
        /// disabled and read-only, so only a read changes them.
        /// </summary>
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
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(936, 341);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(14, 14);
            this.label21.TabIndex = 219;
            this.label21.Text = "A";
            this.label21.Visible = false;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(853, 341);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 14);
            this.label22.TabIndex = 218;
            this.label22.Text = "A";
            this.label22.Visible = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(853, 313);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(14, 14);
            this.label23.TabIndex = 217;
            this.label23.Text = "A";
            this.label23.Visible = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(936, 313);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(14, 14);
            this.label24.TabIndex = 216;
            this.label24.Text = "A";
            this.label24.Visible = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(936, 284);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(14, 14);
            this.label25.TabIndex = 215;
            this.label25.Text = "A";
            this.label25.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(853, 285);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(14, 14);
            this.label26.TabIndex = 214;
            this.label26.Text = "A";
            this.label26.Visible = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(864, 341);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(15, 14);
            this.label27.TabIndex = 213;
            this.label27.Text = "--";
            this.label27.Visible = false;
            // 
            // numPhaseL3Thresholds_up
            // 
            this.numPhaseL3Thresholds_up.Location = new System.Drawing.Point(880, 337);
            this.numPhaseL3Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_up.Name = "numPhaseL3Thresholds_up";
            this.numPhaseL3Thresholds_up.Size = new System.Drawing.Size(52, 22);
            this.numPhaseL3Thresholds_up.TabIndex = 212;
            this.numPhaseL3Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_up.Visible = false;
            // 
            // numPhaseL3Thresholds_down
            // 
            this.numPhaseL3Thresholds_down.Enabled = false;
            this.numPhaseL3Thresholds_down.Location = new System.Drawing.Point(773, 337);
            this.numPhaseL3Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_down.Name = "numPhaseL3Thresholds_down";
            this.numPhaseL3Thresholds_down.ReadOnly = true;
            this.numPhaseL3Thresholds_down.Size = new System.Drawing.Size(77, 22);
            this.numPhaseL3Thresholds_down.TabIndex = 211;
            this.numPhaseL3Thresholds_down.Visible = false;
            // 
            // ckPhaseL3Thresholds
            // 
            this.ckPhaseL3Thresholds.AutoSize = true;
            this.ckPhaseL3Thresholds.Location = new System.Drawing.Point(454, 338);
            this.ckPhaseL3Thresholds.Name = "ckPhaseL3Thresholds";
            this.ckPhaseL3Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL3Thresholds.TabIndex = 210;
            this.ckPhaseL3Thresholds.Text = "Supervision Current phase L3 thresholds";
            this.ckPhaseL3Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL3Thresholds.Visible = false;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(864, 313);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(15, 14);
            this.label28.TabIndex = 209;
            this.label28.Text = "--";
            this.label28.Visible = false;
            // 
            // numPhaseL2Thresholds_up
            // 
            this.numPhaseL2Thresholds_up.Location = new System.Drawing.Point(880, 309);
            this.numPhaseL2Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_up.Name = "numPhaseL2Thresholds_up";
            this.numPhaseL2Thresholds_up.Size = new System.Drawing.Size(52, 22);
            this.numPhaseL2Thresholds_up.TabIndex = 208;
            this.numPhaseL2Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_up.Visible = false;
            // 
            // numPhaseL2Thresholds_down
            // 
            this.numPhaseL2Thresholds_down.Enabled = false;
            this.numPhaseL2Thresholds_down.Location = new System.Drawing.Point(773, 309);
            this.numPhaseL2Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_down.Name = "numPhaseL2Thresholds_down";
            this.numPhaseL2Thresholds_down.ReadOnly = true;
            this.numPhaseL2Thresholds_down.Size = new System.Drawing.Size(77, 22);
            this.numPhaseL2Thresholds_down.TabIndex = 207;
            this.numPhaseL2Thresholds_down.Visible = false;
            // 
            // ckPhaseL2Thresholds
            // 
            this.ckPhaseL2Thresholds.AutoSize = true;
            this.ckPhaseL2Thresholds.Location = new System.Drawing.Point(454, 310);
            this.ckPhaseL2Thresholds.Name = "ckPhaseL2Thresholds";
            this.ckPhaseL2Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL2Thresholds.TabIndex = 206;
            this.ckPhaseL2Thresholds.Text = "Supervision Current phase L2 thresholds";
            this.ckPhaseL2Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL2Thresholds.Visible = false;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(864, 285);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(15, 14);
            this.label29.TabIndex = 205;
            this.label29.Text = "--";
            this.label29.Visible = false;
            // 
            // numPhaseL1Thresholds_up
            // 
            this.numPhaseL1Thresholds_up.Location = new System.Drawing.Point(880, 281);
            this.numPhaseL1Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_up.Name = "numPhaseL1Thresholds_up";
            this.numPhaseL1Thresholds_up.Size = new System.Drawing.Size(52, 22);
            this.numPhaseL1Thresholds_up.TabIndex = 204;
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
            this.numPhaseL1Thresholds_down.Location = new System.Drawing.Point(773, 281);
            this.numPhaseL1Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_down.Name = "numPhaseL1Thresholds_down";
            this.numPhaseL1Thresholds_down.ReadOnly = true;
            this.numPhaseL1Thresholds_down.Size = new System.Drawing.Size(77, 22);
            this.numPhaseL1Thresholds_down.TabIndex = 203;
            this.numPhaseL1Thresholds_down.Visible = false;
            // 
            // ckPhaseL1Thresholds
            // 
            this.ckPhaseL1Thresholds.AutoSize = true;
            this.ckPhaseL1Thresholds.Location = new System.Drawing.Point(454, 282);
            this.ckPhaseL1Thresholds.Name = "ckPhaseL1Thresholds";
            this.ckPhaseL1Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL1Thresholds.TabIndex = 202;
            this.ckPhaseL1Thresholds.Text = "Supervision Current phase L1 thresholds";
            this.ckPhaseL1Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL1Thresholds.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(856, 256);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(13, 14);
            this.label20.TabIndex = 201;
            this.label20.Text = "s";
            // 
            // numTimeForMagnetic
            // 
            this.numTimeForMagnetic.Location = new System.Drawing.Point(773, 252);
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
            this.numTimeForMagnetic.TabIndex = 200;
            this.numTimeForMagnetic.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // ckTimeForMagnetic
            // 
            this.ckTimeForMagnetic.AutoSize = true;
            this.ckTimeForMagnetic.Location = new System.Drawing.Point(454, 257);
            this.ckTimeForMagnetic.Name = "ckTimeForMagnetic";
            this.ckTimeForMagnetic.Size = new System.Drawing.Size(232, 18);
            this.ckTimeForMagnetic.TabIndex = 199;
            this.ckTimeForMagnetic.Text = "Time threshold for magnetic influence";
            this.ckTimeForMagnetic.UseVisualStyleBackColor = true;
            // 
            // numTimesForCurrent
            // 
            this.numTimesForCurrent.Location = new System.Drawing.Point(773, 225);
            this.numTimesForCurrent.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numTimesForCurrent.Name = "numTimesForCurrent";
            this.numTimesForCurrent.Size = new System.Drawing.Size(77, 22);
            this.numTimesForCurrent.TabIndex = 198;
            this.numTimesForCurrent.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // ckTimesForCurrent
            // 
            this.ckTimesForCurrent.AutoSize = true;
            this.ckTimesForCurrent.Location = new System.Drawing.Point(454, 229);
            this.ckTimesForCurrent.Name = "ckTimesForCurrent";
            this.ckTimesForCurrent.Size = new System.Drawing.Size(230, 18);
            this.ckTimesForCurrent.TabIndex = 197;
            this.ckTimesForCurrent.Text = "Times threshold for abnormal current";
            this.ckTimesForCurrent.UseVisualStyleBackColor = true;
            // 
            // numTimesForVoltage
            // 
            this.numTimesForVoltage.Location = new System.Drawing.Point(773, 197);
            this.numTimesForVoltage.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numTimesForVoltage.Name = "numTimesForVoltage";
            this.numTimesForVoltage.Size = new System.Drawing.Size(77, 22);
            this.numTimesForVoltage.TabIndex = 196;
            this.numTimesForVoltage.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // ckTimesForVoltage
            // 
            this.ckTimesForVoltage.AutoSize = true;
            this.ckTimesForVoltage.Location = new System.Drawing.Point(454, 201);
            this.ckTimesForVoltage.Name = "ckTimesForVoltage";
            this.ckTimesForVoltage.Size = new System.Drawing.Size(232, 18);
            this.ckTimesForVoltage.TabIndex = 195;
            this.ckTimesForVoltage.Text = "Times threshold for abnormal voltage";
            this.ckTimesForVoltage.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(856, 173);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(13, 14);
            this.label18.TabIndex = 194;
            this.label18.Text = "s";
            // 
            // numTimeThresholdForSequenceReverse
            // 
            this.numTimeThresholdForSequenceReverse.Location = new System.Drawing.Point(773, 169);
            this.numTimeThresholdForSequenceReverse.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForSequenceReverse.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTimeThresholdForSequenceReverse.Name = "numTimeThresholdForSequenceReverse";
            this.numTimeThresholdForSequenceReverse.Size = new System.Drawing.Size(77, 22);
            this.numTimeThresholdForSequenceReverse.TabIndex = 193;
            this.numTimeThresholdForSequenceReverse.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // ckTimeThresholdForSequenceReverse
            // 
            this.ckTimeThresholdForSequenceReverse.AutoSize = true;
            this.ckTimeThresholdForSequenceReverse.Location = new System.Drawing.Point(454, 173);
            this.ckTimeThresholdForSequenceReverse.Name = "ckTimeThresholdForSequenceReverse";
            this.ckTimeThresholdForSequenceReverse.Size = new System.Drawing.Size(226, 18);
            this.ckTimeThresholdForSequenceReverse.TabIndex = 192;
            this.ckTimeThresholdForSequenceReverse.Text = "Time threshold for sequence reverse";
            this.ckTimeThresholdForSequenceReverse.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(856, 146);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(16, 14);
            this.label19.TabIndex = 191;
            this.label19.Text = "%";
            // 
            // numThresholdForSequenceReverse
            // 
            this.numThresholdForSequenceReverse.DecimalPlaces = 2;
            this.numThresholdForSequenceReverse.Location = new System.Drawing.Point(773, 141);
            this.numThresholdForSequenceReverse.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numThresholdForSequenceReverse.Name = "numThresholdForSequenceReverse";
            this.numThresholdForSequenceReverse.Size = new System.Drawing.Size(77, 22);
            this.numThresholdForSequenceReverse.TabIndex = 190;
            this.numThresholdForSequenceReverse.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // ckThresholdForSequenceReverse
            // 
            this.ckThresholdForSequenceReverse.AutoSize = true;
            this.ckThresholdForSequenceReverse.Location = new System.Drawing.Point(454, 145);
            this.ckThresholdForSequenceReverse.Name = "ckThresholdForSequenceReverse";
            this.ckThresholdForSequenceReverse.Size = new System.Drawing.Size(198, 18);
            this.ckThresholdForSequenceReverse.TabIndex = 189;
            this.ckThresholdForSequenceReverse.Text = "Threshold for sequence reverse";
            this.ckThresholdForSequenceReverse.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(929, 527);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(16, 14);
            this.label17.TabIndex = 188;
            this.label17.Text = "%";
            this.label17.Visible = false;
            // 
            // numMinusDeviationOfFrequency
            // 
            this.numMinusDeviationOfFrequency.DecimalPlaces = 2;
            this.numMinusDeviationOfFrequency.Location = new System.Drawing.Point(846, 522);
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
            this.ckMinusDeviationOfFrequency.Location = new System.Drawing.Point(542, 526);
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
            this.label16.Location = new System.Drawing.Point(929, 499);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(16, 14);
            this.label16.TabIndex = 185;
            this.label16.Text = "%";
            this.label16.Visible = false;
            // 
            // numPlusDeviationOfFrequency
            // 
            this.numPlusDeviationOfFrequency.DecimalPlaces = 2;
            this.numPlusDeviationOfFrequency.Location = new System.Drawing.Point(846, 494);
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
            this.ckPlusDeviationOfFrequency.Location = new System.Drawing.Point(542, 498);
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
            this.label15.Location = new System.Drawing.Point(929, 471);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(20, 14);
            this.label15.TabIndex = 182;
            this.label15.Text = "Hz";
            this.label15.Visible = false;
            // 
            // numSteadyDeviationOfFrequency
            // 
            this.numSteadyDeviationOfFrequency.DecimalPlaces = 2;
            this.numSteadyDeviationOfFrequency.Location = new System.Drawing.Point(846, 466);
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
            this.ckSteadyDeviationOfFrequency.Location = new System.Drawing.Point(542, 470);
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
            this.label13.Location = new System.Drawing.Point(856, 117);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 14);
            this.label13.TabIndex = 179;
            this.label13.Text = "s";
            // 
            // numTimeThresholdForVoltageAsymmetryCoefficient
            // 
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(773, 113);
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numTimeThresholdForVoltageAsymmetryCoefficient.Minimum = new decimal(new int[] {
            1,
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
            // 
            // ckTimeThresholdForVoltageAsymmetryCoefficient
            // 
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.AutoSize = true;
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(454, 117);
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Name = "ckTimeThresholdForVoltageAsymmetryCoefficient";
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(290, 18);
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.TabIndex = 177;
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Text = "Time threshold for voltage asymmetry coefficient";
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(856, 90);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(16, 14);
            this.label14.TabIndex = 176;
            this.label14.Text = "%";
            // 
            // numThresholdForVoltageAsymmetryCoefficient
            // 
            this.numThresholdForVoltageAsymmetryCoefficient.DecimalPlaces = 2;
            this.numThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(773, 85);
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
            // 
            // ckThresholdForVoltageAsymmetryCoefficient
            // 
            this.ckThresholdForVoltageAsymmetryCoefficient.AutoSize = true;
            this.ckThresholdForVoltageAsymmetryCoefficient.Location = new System.Drawing.Point(454, 89);
            this.ckThresholdForVoltageAsymmetryCoefficient.Name = "ckThresholdForVoltageAsymmetryCoefficient";
            this.ckThresholdForVoltageAsymmetryCoefficient.Size = new System.Drawing.Size(262, 18);
            this.ckThresholdForVoltageAsymmetryCoefficient.TabIndex = 174;
            this.ckThresholdForVoltageAsymmetryCoefficient.Text = "Threshold for voltage asymmetry coefficient";
            this.ckThresholdForVoltageAsymmetryCoefficient.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(856, 61);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 14);
            this.label11.TabIndex = 173;
            this.label11.Text = "s";
            // 
            // numTimeThresholdForOverCurrent
            // 
            this.numTimeThresholdForOverCurrent.Location = new System.Drawing.Point(773, 57);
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
            this.ckTimeThresholdForOverCurrent.Location = new System.Drawing.Point(454, 61);
            this.ckTimeThresholdForOverCurrent.Name = "ckTimeThresholdForOverCurrent";
            this.ckTimeThresholdForOverCurrent.Size = new System.Drawing.Size(194, 18);
            this.ckTimeThresholdForOverCurrent.TabIndex = 171;
            this.ckTimeThresholdForOverCurrent.Text = "Time threshold for оver current";
            this.ckTimeThresholdForOverCurrent.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(856, 34);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(16, 14);
            this.label12.TabIndex = 170;
            this.label12.Text = "%";
            // 
            // numThresholdForOverCurrent
            // 
            this.numThresholdForOverCurrent.DecimalPlaces = 2;
            this.numThresholdForOverCurrent.Location = new System.Drawing.Point(773, 29);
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
            this.ckThresholdForOverCurrent.Location = new System.Drawing.Point(454, 33);
            this.ckThresholdForOverCurrent.Name = "ckThresholdForOverCurrent";
            this.ckThresholdForOverCurrent.Size = new System.Drawing.Size(166, 18);
            this.ckThresholdForOverCurrent.TabIndex = 168;
            this.ckThresholdForOverCurrent.Text = "Threshold for оver current";
            this.ckThresholdForOverCurrent.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(963, 419);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(13, 14);
            this.label9.TabIndex = 167;
            this.label9.Text = "s";
            this.label9.Visible = false;
            // 
            // numTimeThresholdForVoltageInterrupt
            // 
            this.numTimeThresholdForVoltageInterrupt.Location = new System.Drawing.Point(880, 411);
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
            this.ckTimeThresholdForVoltageInterrupt.Location = new System.Drawing.Point(561, 415);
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
            this.label10.Location = new System.Drawing.Point(926, 449);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(16, 14);
            this.label10.TabIndex = 164;
            this.label10.Text = "%";
            this.label10.Visible = false;
            // 
            // numThresholdForVoltageInterrupt
            // 
            this.numThresholdForVoltageInterrupt.DecimalPlaces = 2;
            this.numThresholdForVoltageInterrupt.Location = new System.Drawing.Point(843, 444);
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
            this.ckThresholdForVoltageInterrupt.Location = new System.Drawing.Point(539, 448);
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
            this.label8.Location = new System.Drawing.Point(421, 372);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 14);
            this.label8.TabIndex = 161;
            this.label8.Text = "s";
            // 
            // numTimeThresholdForLoadTangent
            // 
            this.numTimeThresholdForLoadTangent.Location = new System.Drawing.Point(338, 368);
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
            this.ckTimeThresholdForLoadTangent.Location = new System.Drawing.Point(33, 372);
            this.ckTimeThresholdForLoadTangent.Name = "ckTimeThresholdForLoadTangent";
            this.ckTimeThresholdForLoadTangent.Size = new System.Drawing.Size(270, 18);
            this.ckTimeThresholdForLoadTangent.TabIndex = 159;
            this.ckTimeThresholdForLoadTangent.Text = "Time threshold for fixing excess load tangent";
            this.ckTimeThresholdForLoadTangent.UseVisualStyleBackColor = true;
            // 
            // numThresholdForLoadTangent
            // 
            this.numThresholdForLoadTangent.DecimalPlaces = 3;
            this.numThresholdForLoadTangent.Location = new System.Drawing.Point(338, 340);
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
            this.ckThresholdForLoadTangent.Location = new System.Drawing.Point(33, 344);
            this.ckThresholdForLoadTangent.Name = "ckThresholdForLoadTangent";
            this.ckThresholdForLoadTangent.Size = new System.Drawing.Size(242, 18);
            this.ckThresholdForLoadTangent.TabIndex = 157;
            this.ckThresholdForLoadTangent.Text = "Threshold for fixing excess load tangent";
            this.ckThresholdForLoadTangent.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(420, 316);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(13, 14);
            this.label6.TabIndex = 156;
            this.label6.Text = "s";
            // 
            // numTimeThresholdForLossVoltage
            // 
            this.numTimeThresholdForLossVoltage.Location = new System.Drawing.Point(337, 312);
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
            this.ckTimeThresholdForLossVoltage.Location = new System.Drawing.Point(33, 316);
            this.ckTimeThresholdForLossVoltage.Name = "ckTimeThresholdForLossVoltage";
            this.ckTimeThresholdForLossVoltage.Size = new System.Drawing.Size(196, 18);
            this.ckTimeThresholdForLossVoltage.TabIndex = 154;
            this.ckTimeThresholdForLossVoltage.Text = "Time threshold for loss voltage";
            this.ckTimeThresholdForLossVoltage.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(451, 511);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 14);
            this.label7.TabIndex = 153;
            this.label7.Text = "%";
            this.label7.Visible = false;
            // 
            // numThresholdForLossVoltage
            // 
            this.numThresholdForLossVoltage.DecimalPlaces = 2;
            this.numThresholdForLossVoltage.Location = new System.Drawing.Point(368, 506);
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
            this.ckThresholdForLossVoltage.Location = new System.Drawing.Point(64, 510);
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
            this.label5.Location = new System.Drawing.Point(420, 285);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(13, 14);
            this.label5.TabIndex = 150;
            this.label5.Text = "s";
            // 
            // numTimeThresholdForOverVoltage
            // 
            this.numTimeThresholdForOverVoltage.Location = new System.Drawing.Point(337, 281);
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
            this.ckTimeThresholdForOverVoltage.Location = new System.Drawing.Point(33, 285);
            this.ckTimeThresholdForOverVoltage.Name = "ckTimeThresholdForOverVoltage";
            this.ckTimeThresholdForOverVoltage.Size = new System.Drawing.Size(196, 18);
            this.ckTimeThresholdForOverVoltage.TabIndex = 148;
            this.ckTimeThresholdForOverVoltage.Text = "Time threshold for over voltage";
            this.ckTimeThresholdForOverVoltage.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(420, 258);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 14);
            this.label4.TabIndex = 147;
            this.label4.Text = "%";
            // 
            // numThresholdForOverVoltage
            // 
            this.numThresholdForOverVoltage.DecimalPlaces = 2;
            this.numThresholdForOverVoltage.Location = new System.Drawing.Point(337, 253);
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
            this.ckThresholdForOverVoltage.Location = new System.Drawing.Point(33, 257);
            this.ckThresholdForOverVoltage.Name = "ckThresholdForOverVoltage";
            this.ckThresholdForOverVoltage.Size = new System.Drawing.Size(168, 18);
            this.ckThresholdForOverVoltage.TabIndex = 145;
            this.ckThresholdForOverVoltage.Text = "Threshold for over voltage";
            this.ckThresholdForOverVoltage.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(420, 229);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 14);
            this.label3.TabIndex = 144;
            this.label3.Text = "s";
            // 
            // numTimeThresholdForUnderVoltage
            // 
            this.numTimeThresholdForUnderVoltage.Location = new System.Drawing.Point(337, 225);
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
            this.ckTimeThresholdForUnderVoltage.Location = new System.Drawing.Point(33, 229);
            this.ckTimeThresholdForUnderVoltage.Name = "ckTimeThresholdForUnderVoltage";
            this.ckTimeThresholdForUnderVoltage.Size = new System.Drawing.Size(205, 18);
            this.ckTimeThresholdForUnderVoltage.TabIndex = 142;
            this.ckTimeThresholdForUnderVoltage.Text = "Time threshold for under voltage";
            this.ckTimeThresholdForUnderVoltage.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(420, 202);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 14);
            this.label2.TabIndex = 141;
            this.label2.Text = "%";
            // 
            // numThresholdForUnderVoltage
            // 
            this.numThresholdForUnderVoltage.DecimalPlaces = 2;
            this.numThresholdForUnderVoltage.Location = new System.Drawing.Point(337, 197);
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
            this.ckThresholdForUnderVoltage.Location = new System.Drawing.Point(33, 201);
            this.ckThresholdForUnderVoltage.Name = "ckThresholdForUnderVoltage";
            this.ckThresholdForUnderVoltage.Size = new System.Drawing.Size(177, 18);
            this.ckThresholdForUnderVoltage.TabIndex = 139;
            this.ckThresholdForUnderVoltage.Text = "Threshold for under voltage";
            this.ckThresholdForUnderVoltage.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(473, 471);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 138;
            this.label1.Text = "s";
            this.label1.Visible = false;
            // 
            // numClockTimeShiftLimit
            // 
            this.numClockTimeShiftLimit.Location = new System.Drawing.Point(390, 467);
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
            this.ckClockTimeShiftLimit.Location = new System.Drawing.Point(86, 471);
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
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

        /// <summary>
        /// m is stored as a Form and cast back to Main_BELLAFEN for every log line. canread and
        /// canwrite only enable the two buttons, and the export handler does not check them.
        /// </summary>
        public ThresholdValueSetting(Main_BELLAFEN m, bool canread, bool canwrite)
        {
            // The controls must exist before the lines below set the two buttons' Enabled flags.
            InitializeComponent();
            main = m;
            // These flags only gate the buttons; the handlers themselves do not test read or write
            // permission again.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces designer captions with translated text. It runs from the load handler, so the
        /// checkbox Text values that read and write later put in the log are the translated ones.
        /// </summary>
        private void GetLocalLanguage()
        {
            //语言
            this.Text = lang.GetLanguage("ThresholdValueSetting");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");
            ckAll.Text = lang.GetLanguage("SelectAll");

            // Each checkbox key is CmdUZ followed by the same command ID its loop case uses, which
            // keeps captions and meter commands paired. The order of these assignments has no
            // effect on the order of meter traffic.
            ckCurrentReverse.Text = lang.GetLanguage("CmdUZ320000"); // Current reverse - Threshold(%)
            ckCurrentReverseTime.Text = lang.GetLanguage("CmdUZ320007"); // Current reverse - Time threshold(s)
            ckOverTemperature.Text = lang.GetLanguage("CmdUZ320001"); // Over temperature - Threshold(°C)
            ckOverTemperatureTime.Text = lang.GetLanguage("CmdUZ320008"); // Over temperature - Time threshold(s)
            ckCurrentUnblance.Text = lang.GetLanguage("CmdUZ320004"); // CmdUZ320004	Current unblance/Earth load(SP) - Threshold(%)
            ckCurrentUnblanceTime.Text = lang.GetLanguage("CmdUZ320011"); // CmdUZ320011	Current unblance/Earth load(SP) - Time threshold(s)
            ckClockTimeShiftLimit.Text = lang.GetLanguage("CmdUZ320017"); // CmdUZ320017	Clock time shift limit
            ckThresholdForUnderVoltage.Text = lang.GetLanguage("CmdUZ320018"); // CmdUZ320018	Threshold for under voltage
            ckTimeThresholdForUnderVoltage.Text = lang.GetLanguage("CmdUZ320019"); // CmdUZ320019	Time threshold for under voltage
            ckThresholdForOverVoltage.Text = lang.GetLanguage("CmdUZ320020"); // CmdUZ320020	Threshold for over voltage
            ckTimeThresholdForOverVoltage.Text = lang.GetLanguage("CmdUZ320021"); // CmdUZ320021	Time threshold for over voltage
            ckThresholdForLossVoltage.Text = lang.GetLanguage("CmdUZ320022"); // CmdUZ320022	Threshold for loss voltage
            ckTimeThresholdForLossVoltage.Text = lang.GetLanguage("CmdUZ320023"); // CmdUZ320023	Time threshold for loss voltage
            ckThresholdForLoadTangent.Text = lang.GetLanguage("CmdUZ320024"); // CmdUZ320024	Threshold for fixing excess load tangent
            ckTimeThresholdForLoadTangent.Text = lang.GetLanguage("CmdUZ320025"); // CmdUZ320025	Time threshold for fixing excess load tangent
            ckThresholdForVoltageInterrupt.Text = lang.GetLanguage("CmdUZ320026"); // CmdUZ320026	Threshold for voltage interrupt
            ckTimeThresholdForVoltageInterrupt.Text = lang.GetLanguage("CmdUZ320027"); // CmdUZ320027	Time threshold for voltage interrupt
            ckThresholdForOverCurrent.Text = lang.GetLanguage("CmdUZ320028"); // CmdUZ320028	Threshold for over current
            ckTimeThresholdForOverCurrent.Text = lang.GetLanguage("CmdUZ320029"); // CmdUZ320029	Time threshold for over current
            ckThresholdForVoltageAsymmetryCoefficient.Text = lang.GetLanguage("CmdUZ320030"); // CmdUZ320030	Threshold for voltage asymmetry coefficient
            ckTimeThresholdForVoltageAsymmetryCoefficient.Text = lang.GetLanguage("CmdUZ320031"); // CmdUZ320031	Time threshold for voltage asymmetry coefficient
            ckSteadyDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320032"); // CmdUZ320032	Steady deviation of Frequency
            ckPlusDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320033"); // CmdUZ320033	Plus deviation of frequency in %
            ckMinusDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320034"); // CmdUZ320034	Minus deviation of frequency in %
            ckThresholdForSequenceReverse.Text = lang.GetLanguage("CmdUZ320002"); // CmdUZ320002	Threshold for sequence reverse
            ckTimeThresholdForSequenceReverse.Text = lang.GetLanguage("CmdUZ320009"); // CmdUZ320009	Time threshold for sequence reverse
            ckTimesForVoltage.Text = lang.GetLanguage("CmdUZ320039"); // CmdUZ320039	Times threshold for abnormal voltage
            ckTimesForCurrent.Text = lang.GetLanguage("CmdUZ320040"); // CmdUZ320040	Times threshold for abnormal current
            ckTimeForMagnetic.Text = lang.GetLanguage("CmdUZ320041"); // CmdUZ320041	Time threshold for magnetic influence
            // The phase rows use the 3000xx command range, not 3200xx, matching the IDs set in the
            // read, write and export cases.
            ckPhaseL1Thresholds.Text = lang.GetLanguage("CmdUZ300052"); // CmdUZ300052	L1相补差阈值
            ckPhaseL2Thresholds.Text = lang.GetLanguage("CmdUZ300053"); // CmdUZ300053	L2相补差阈值
            ckPhaseL3Thresholds.Text = lang.GetLanguage("CmdUZ300054"); // CmdUZ300054	L3相补差阈值

            // Only the seconds labels are translated; the percent, degree, hertz, ampere and dash
            // labels keep their designer text.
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
        /// Runs when the form is first shown: it translates the captions first, then reads the
        /// meter kind from the configuration file.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            // sys.cfg sits in the executable's startup folder; read and write open the same file
            // for port and meter settings.
            f.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = f.ReadStrValue("Config", "MeterKind", "");

            // Applies the same translated caption that GetLocalLanguage already set on the export
            // button.
            btnExportCfg.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Reads every checked parameter from the meter and fills its field. Connection settings
        /// are reread from sys.cfg on each click, so edits to that file apply without reopening the
        /// form. After one handshake, each checked item costs one database lookup and one Read; a
        /// failed item is logged and the loop moves on. The finally block resets and closes the
        /// link on every exit: the early return after a failed handshake, and any exception from a
        /// conversion or a value outside a field's range.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Missing keys fall back to COM1, 1200 baud, and 200 and 1500 for the sleep and wait
            // times. A present but non-numeric value makes Convert.ToInt32 throw here, before the
            // try block, so neither the button nor the cursor is changed.
            string port = f.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));
            uint curLoop = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared at the start so a stop request left from an earlier run does not end this
            // read before its first item.
            stop = false;
            // Each click builds its own DLMS protocol object, configured by the lines that follow.
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // The RS485 text must parse as a boolean, True or False in any letter case; any other
            // text makes Convert.ToBoolean throw.
            pro.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));
            string meterno = f.ReadStrValue("Config", "MeterNo", "");
            string pri = f.ReadStrValue("Config", "PriAddr", "17");
            string mac = f.ReadStrValue("Config", "MeterAddr", "");
            string pwd = f.ReadStrValue("Config", "Password", "");
            pro.SetCom(port, baud);
            // Both addresses are left-padded to two characters: a PriAddr of 5 becomes 05, an
            // empty MeterAddr becomes 00, and 17 stays 17.
            pro.SetPara(pri.PadLeft(2, '0'), mac.PadLeft(2, '0'), meterno);
            pro.Password = pwd;
            // The high-level security key is cleared, so the password from sys.cfg is the only
            // credential this code supplies.
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;
            string errinfo = "";
            // Separate formatter used only for the phase threshold replies; every other case uses
            // the shared format field.
            FormatData fData = new FormatData();
            try
            {
                // Wait cursor for the whole session; the finally block restores the default cursor
                // on every exit.
                this.Cursor = Cursors.WaitCursor;
                // The button is disabled because Application.DoEvents in the loop processes
                // clicks. Without this, a second click could start a nested read on the same port
                // while the first is still running.
                this.btnReadMeter.Enabled = false;
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // One handshake per click; every item read afterwards uses this session.
                bool bRet = pro.ShakingHand(ref errinfo);
                if (bRet == false)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    // The log shows pro.ReturnErrorInfo while the dialog shows errinfo from
                    // ShakingHand; both pass through translation first.
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    // Returning inside the try still runs the finally block, which resets and
                    // closes the link and re-enables the button.
                    return;
                }
                else ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string oad = string.Empty;

                // Index order, not command ID order, sets the sequence of meter requests: index 0
                // is current reverse and 31 is phase L3. Adding an item means raising the bound
                // and adding matching cases here, in both switches, and in the write and export
                // loops.
                for (int idx = 0; idx < 32; idx++)
                {
                    // Lets the window repaint and handle input between items. This check is the
                    // only point where a stop request can end the loop.
                    Application.DoEvents();
                    if (stop == true)
                        return;
                    // Every index from 0 to 31 has a case that either sets a real ID or continues,
                    // so the lookup below never runs with zero.
                    uint CMDID = 0;
                    switch (idx)
                    {
                        // All cases follow one pattern. An unchecked box ends the pass with
                        // continue before anything is logged. A checked box sets the command ID
                        // and logs its caption followed by dots, and the result is appended to
                        // that same log line after the read.
                        case 0:
                            if (ckCurrentReverse.Checked == false)
                                continue;
                            CMDID = 320000; // CMDID 320000	current reverese threshold
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckCurrentReverse.Text + "......");
                            break;
                        case 1:
                            if (ckCurrentReverseTime.Checked == false)
                                continue;
                            CMDID = 320007; // CMDID 320007 current reverse time threshold
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckCurrentReverseTime.Text + "......");
                            break;
                        case 2:
                            if (ckOverTemperature.Checked == false)
                                continue;
                            CMDID = 320001; // CMDID 320001	Over temperature threshold
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckOverTemperature.Text + "......");
                            break;
                        case 3:
                            if (ckOverTemperatureTime.Checked == false)
                                continue;
                            CMDID = 320008; // CMDID 320008	Over temperature time threshold
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckOverTemperatureTime.Text + "......");
                            break;
                        case 4:
                            if (ckCurrentUnblance.Checked == false)
                                continue;
                            CMDID = 320004; // CmdUZ320004	Current unblance/Earth load(SP) - Threshold(%)
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckCurrentUnblance.Text + "......");
                            break;
                        case 5:
                            if (ckCurrentUnblanceTime.Checked == false)
                                continue;
                            CMDID = 320011; // CmdUZ320011	Current unblance/Earth load(SP) - Time threshold(s)
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckCurrentUnblanceTime.Text + "......");
                            break;
                        // Clock time shift limit is read without scaling. Its row is hidden, so
                        // Select all leaves it unchecked and it is read only if it was checked
                        // some other way.
                        case 6:
                            if (ckClockTimeShiftLimit.Checked == false)
                                continue;
                            CMDID = 320017; // CmdUZ320017	Clock time shift limit
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckClockTimeShiftLimit.Text + "......");
                            break;
                        case 7:
                            if (ckThresholdForUnderVoltage.Checked == false)
                                continue;
                            CMDID = 320018; // CmdUZ320018	Threshold for under voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForUnderVoltage.Text + "......");
                            break;
                        case 8:
                            if (ckTimeThresholdForUnderVoltage.Checked == false)
                                continue;
                            CMDID = 320019; // CmdUZ320019	Time threshold for under voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForUnderVoltage.Text + "......");
                            break;
                        case 9:
                            if (ckThresholdForOverVoltage.Checked == false)
                                continue;
                            CMDID = 320020; // CmdUZ320020	Threshold for over voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForOverVoltage.Text + "......");
                            break;
                        case 10:
                            if (ckTimeThresholdForOverVoltage.Checked == false)
                                continue;
                            CMDID = 320021; // CmdUZ320021	Time threshold for over voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverVoltage.Text + "......");
                            break;
                        case 11:
                            if (ckThresholdForLossVoltage.Checked == false)
                                continue;
                            CMDID = 320022; // CmdUZ320022	Threshold for loss voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForLossVoltage.Text + "......");
                            break;
                        case 12:
                            if (ckTimeThresholdForLossVoltage.Checked == false)
                                continue;
                            CMDID = 320023; // CmdUZ320023	Time threshold for loss voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForLossVoltage.Text + "......");
                            break;
                        // Load tangent is the only item scaled by thousandths; see its conversion
                        // case below.
                        case 13:
                            if (ckThresholdForLoadTangent.Checked == false)
                                continue;
                            CMDID = 320024; // CmdUZ320024	Threshold for fixing excess load tangent
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForLoadTangent.Text + "......");
                            break;
                        case 14:
                            if (ckTimeThresholdForLoadTangent.Checked == false)
                                continue;
                            CMDID = 320025; // CmdUZ320025	Time threshold for fixing excess load tangent
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForLoadTangent.Text + "......");
                            break;
                        case 15:
                            if (ckThresholdForVoltageInterrupt.Checked == false)
                                continue;
                            CMDID = 320026; // CmdUZ320026	Threshold for voltage interrupt
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForVoltageInterrupt.Text + "......");
                            break;
                        case 16:
                            if (ckTimeThresholdForVoltageInterrupt.Checked == false)
                                continue;
                            CMDID = 320027; // CmdUZ320027	Time threshold for voltage interrupt
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageInterrupt.Text + "......");
                            break;
                        case 17:
                            if (ckThresholdForOverCurrent.Checked == false)
                                continue;
                            CMDID = 320028; // CmdUZ320028	Threshold for over current
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForOverCurrent.Text + "......");
                            break;
                        case 18:
                            if (ckTimeThresholdForOverCurrent.Checked == false)
                                continue;
                            CMDID = 320029; // CmdUZ320029	Time threshold for over current
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverCurrent.Text + "......");
                            break;
                        case 19:
                            if (ckThresholdForVoltageAsymmetryCoefficient.Checked == false)
                                continue;
                            CMDID = 320030; // CmdUZ320030	Threshold for voltage asymmetry coefficient
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            break;
                        case 20:
                            if (ckTimeThresholdForVoltageAsymmetryCoefficient.Checked == false)
                                continue;
                            CMDID = 320031; // CmdUZ320031	Time threshold for voltage asymmetry coefficient
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            break;
                        case 21:
                            if (ckSteadyDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320032; // CmdUZ320032	Steady deviation of Frequency
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckSteadyDeviationOfFrequency.Text + "......");
                            break;
                        case 22:
                            if (ckPlusDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320033; // CmdUZ320033	Plus deviation of frequency
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckPlusDeviationOfFrequency.Text + "......");
                            break;
                        case 23:
                            if (ckMinusDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320034; // CmdUZ320034	Minus deviation of frequency
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckMinusDeviationOfFrequency.Text + "......");
                            break;
                        case 24:
                            if (ckThresholdForSequenceReverse.Checked == false)
                                continue;
                            CMDID = 320002; // CmdUZ320002	Threshold for sequence reverse
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForSequenceReverse.Text + "......");
                            break;
                        case 25:
                            if (ckTimeThresholdForSequenceReverse.Checked == false)
                                continue;
                            CMDID = 320009; // CmdUZ320009	Time threshold for sequence reverse
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForSequenceReverse.Text + "......");
                            break;
                        // The two count items and the magnetic time are read without any scaling.
                        case 26:
                            if (ckTimesForVoltage.Checked == false)
                                continue;
                            CMDID = 320039; // CmdUZ320039	Times threshold for abnormal voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimesForVoltage.Text + "......");
                            break;
                        case 27:
                            if (ckTimesForCurrent.Checked == false)
                                continue;
                            CMDID = 320040; // CmdUZ320040	Times threshold for abnormal current
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimesForCurrent.Text + "......");
                            break;
                        case 28:
                            if (ckTimeForMagnetic.Checked == false)
                                continue;
                            CMDID = 320041; // CmdUZ320041	Time threshold for magnetic influence
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeForMagnetic.Text + "......");
                            break;
                        // The phase rows return two values per reply, and their conversion cases
                        // below split the reply rather than scaling it.
                        case 29:
                            if (ckPhaseL1Thresholds.Checked == false)
                                continue;
                            CMDID = 300052; // CmdUZ300052	L1相补差阈值
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            break;
                        case 30:
                            if (ckPhaseL2Thresholds.Checked == false)
                                continue;
                            CMDID = 300053; // CmdUZ300053	L2相补差阈值
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            break;
                        case 31:
                            if (ckPhaseL3Thresholds.Checked == false)
                                continue;
                            CMDID = 300054; // CmdUZ300054	L3相补差阈值
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            break;
                    }
                    // CMDID is a uint set by the switch, so the formatted query holds only digits.
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CMDID);
                    DataTable dtbl = database.GetTable(sql);
                    // A command ID missing from Command_UZ is skipped silently, leaving the
                    // caption's log line with no Success or Failure after it.
                    if (dtbl.Rows.Count == 0)
                        continue;

                    string res = string.Empty;
                    uint dotCnt = 0;
                    // The sql variable is reused to hold the OBIS text from the row, in
                    // dot-separated form.
                    sql = dtbl.Rows[0]["Obis"].ToString();
                    int comdid = Convert.ToInt32(dtbl.Rows[0]["CmdID"].ToString());

                    // Each dot-separated OBIS part becomes two hex digits: 1.0.99.1.0.255 turns
                    // into 0100630100FF. A part above 255 or not numeric makes Convert.ToByte
                    // throw, which ends the whole read through the finally block.
                    string[] obis = sql.Split('.');
                    sql = "";
                    for (int j = 0; j < obis.Length; ++j)
                        sql += Convert.ToByte(obis[j]).ToString("X2");
                    // The request address joins the ClassID text, the hex OBIS and the Attribute
                    // text directly, with no separator or padding, so the column text is sent
                    // exactly as stored.
                    oad = dtbl.Rows[0]["ClassID"].ToString() + sql + dtbl.Rows[0]["Attribute"].ToString();
                    pro.MeterCmd = oad;
                    // Read returns the reply as text; both an empty string and null count as
                    // failure.
                    res = pro.Read();
                    if (res == "" || res == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        // A failed item does not stop the loop; later checked items are still
                        // requested.
                        continue;
                    }
                    else
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // Holds the scaled value for the first six cases; later cases assign the
                        // converted value straight to the field.
                        decimal dec3ret;
                        // Each case undoes the scaling that write applies, by multiplying the raw
                        // reply by ten to a zero or negative power.
                        switch (idx)
                        {
                            case 0:
                                // The meter holds hundredths, so a raw 125 becomes 1.25 percent.
                                // This field's Maximum is 50, so a raw value above 5000 makes the
                                // Value setter throw ArgumentOutOfRangeException, which ends the
                                // read.
                                dec3ret = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                numCurrentReverse.Value = dec3ret;
                                break;
                            case 1:
                                // Time values arrive in whole seconds and pass through with a
                                // factor of one. A raw 0 is below this field's Minimum of 1, so
                                // the setter throws.
                                dec3ret = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                numCurrentReverseTime.Value = dec3ret;
                                break;
                            case 2:
                                // Tenths of a degree: a raw 850 becomes 85.0 degrees.
                                dec3ret = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -1);
                                numOverTemperature.Value = dec3ret;
                                break;
                            case 3:
                                dec3ret = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                numOverTemperatureTime.Value = dec3ret;
                                break;
                            case 4:
                                // Hundredths, with the same Maximum of 50 percent as current
                                // reverse, so a raw value above 5000 throws.
                                dec3ret = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                numCurrentUnblance.Value = dec3ret;
                                break;
                            case 5:
                                dec3ret = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                numCurrentUnblanceTime.Value = dec3ret;
                                break;
                            case 6:
                                // Seconds with no scaling; this field sets no Minimum, so a raw
                                // zero is accepted here.
                                numClockTimeShiftLimit.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 7:
                                // Voltage percentages use hundredths: a raw 6000 becomes 60.00
                                // percent.
                                numThresholdForUnderVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 8:
                                numTimeThresholdForUnderVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 9:
                                numThresholdForOverVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 10:
                                numTimeThresholdForOverVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 11:
                                numThresholdForLossVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 12:
                                numTimeThresholdForLossVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 13:
                                // Thousandths: a raw 600 becomes 0.600, which the field shows with
                                // its three decimals.
                                numThresholdForLoadTangent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -3);
                                break;
                            case 14:
                                numTimeThresholdForLoadTangent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 15:
                                numThresholdForVoltageInterrupt.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 16:
                                numTimeThresholdForVoltageInterrupt.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 17:
                                numThresholdForOverCurrent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 18:
                                numTimeThresholdForOverCurrent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 19:
                                numThresholdForVoltageAsymmetryCoefficient.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 20:
                                numTimeThresholdForVoltageAsymmetryCoefficient.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 21:
                                // The steady, plus and minus frequency deviations all use
                                // hundredths, matching the factor of 100 that write applies.
                                numSteadyDeviationOfFrequency.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 22:
                                numPlusDeviationOfFrequency.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 23:
                                numMinusDeviationOfFrequency.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 24:
                                // Sequence reverse is also in hundredths, like the other
                                // percentage thresholds.
                                numThresholdForSequenceReverse.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, -2);
                                break;
                            case 25:
                                numTimeThresholdForSequenceReverse.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res)) * (decimal)Math.Pow(10, 0);
                                break;
                            case 26:
                                // The counts come back unscaled, and their fields accept values up
                                // to 65535.
                                numTimesForVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res));
                                break;
                            case 27:
                                numTimesForCurrent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res));
                                break;
                            case 28:
                                // The magnetic time is also unscaled; its field runs from 1 to
                                // 9999, so zero or anything larger throws.
                                numTimeForMagnetic.Value = Convert.ToDecimal(format.GetDetailData_DLMS(res));
                                break;
                            case 29:
                                // The first two characters of the reply are replaced with 02
                                // before parsing. A reply shorter than two characters makes
                                // Substring throw.
                                res = "02" + res.Substring(2);
                                // The parsed text is split on semicolons. Index 1 is read, so
                                // fewer than two parts throw IndexOutOfRangeException.
                                string[] str = fData.GetDetailData_DLMS(res).Split(';');
                                // The second part fills the read-only down field and the first
                                // fills the editable up field. Write and export also put the up
                                // value first in their payload.
                                numPhaseL1Thresholds_down.Value = Convert.ToUInt32(str[1]);
                                numPhaseL1Thresholds_up.Value = Convert.ToUInt32(str[0]);
                                break;
                            case 30:
                                res = "02" + res.Substring(2);
                                string[] str1 = fData.GetDetailData_DLMS(res).Split(';');
                                numPhaseL2Thresholds_down.Value = Convert.ToUInt32(str1[1]);
                                numPhaseL2Thresholds_up.Value = Convert.ToUInt32(str1[0]);
                                break;
                            case 31:
                                res = "02" + res.Substring(2);
                                string[] str2 = fData.GetDetailData_DLMS(res).Split(';');
                                numPhaseL3Thresholds_down.Value = Convert.ToUInt32(str2[1]);
                                numPhaseL3Thresholds_up.Value = Convert.ToUInt32(str2[0]);
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try: reset the meter session, close the port, then
                // restore the button and cursor.
                pro.ResetMeter();
                pro.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the value of every checked field to the meter. Setup matches read: settings from
        /// sys.cfg, one handshake, then one database lookup and one Write per checked item, with
        /// failures logged and skipped. Each case turns the display value into the integer text the
        /// meter stores. PackDlmsFormatData then encodes that text by the row's DataType before it
        /// is sent.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = f.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));
            uint curLoop = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared so a stop request left from an earlier run does not end this write before it
            // starts.
            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));
            string meterno = f.ReadStrValue("Config", "MeterNo", "");
            string pri = f.ReadStrValue("Config", "PriAddr", "17");
            string mac = f.ReadStrValue("Config", "MeterAddr", "");
            string pwd = f.ReadStrValue("Config", "Password", "");
            pro.SetCom(port, baud);
            pro.SetPara(pri.PadLeft(2, '0'), mac.PadLeft(2, '0'), meterno);
            pro.Password = pwd;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;
            string errinfo = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the same reason as in read: DoEvents in the loop would otherwise
                // let a second click start a nested write on the same port.
                this.btnWriteMeter.Enabled = false;
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                bool bRet = pro.ShakingHand(ref errinfo);
                if (bRet == false)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    // The early return still runs the finally block, which closes the port and
                    // re-enables the button.
                    return;
                }
                else ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string oad = string.Empty;
                // Holds the current item's unpacked value text; every checked case overwrites it
                // before it is used.
                string data = string.Empty;

                // Same index order and command IDs as read, so a read followed by a write touches
                // the items in the same sequence.
                for (int idx = 0; idx < 32; idx++)
                {
                    Application.DoEvents();
                    if (stop == true)
                        return;
                    uint CMDID = 0;
                    switch (idx)
                    {
                        case 0:
                            if (ckCurrentReverse.Checked == false)
                                continue;
                            CMDID = 320000; // CMDID 320000	current reverese threshold
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckCurrentReverse.Text + "......");
                            // Hundredths: 1.25 percent becomes 125. The uint cast drops any
                            // fraction beyond two decimals instead of rounding.
                            data = ((uint)(numCurrentReverse.Value * 100)).ToString();
                            break;
                        case 1:
                            if (ckCurrentReverseTime.Checked == false)
                                continue;
                            CMDID = 320007; // CMDID 320007 current reverse time threshold
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckCurrentReverseTime.Text + "......");
                            // Time fields hold whole numbers, so ToString gives plain digits such
                            // as 60.
                            data = numCurrentReverseTime.Value.ToString();
                            break;
                        case 2:
                            if (ckOverTemperature.Checked == false)
                                continue;
                            CMDID = 320001; // CMDID 320001	Over temperature threshold
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckOverTemperature.Text + "......");
                            // Tenths: 85.0 degrees becomes 850, the inverse of the factor read
                            // applies.
                            data = ((uint)(numOverTemperature.Value * 10)).ToString();
                            break;
                        case 3:
                            if (ckOverTemperatureTime.Checked == false)
                                continue;
                            CMDID = 320008; // CMDID 320008	Over temperature time threshold
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckOverTemperatureTime.Text + "......");
                            data = numOverTemperatureTime.Value.ToString();
                            break;
                        case 4:
                            if (ckCurrentUnblance.Checked == false)
                                continue;
                            CMDID = 320004; // CmdUZ320004	Current unblance/Earth load(SP) - Threshold(%)
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckCurrentUnblance.Text + "......");
                            // Hundredths, as for current reverse; the field's Maximum of 50 caps
                            // the result at 5000.
                            data = ((uint)(numCurrentUnblance.Value * 100)).ToString();
                            break;
                        case 5:
                            if (ckCurrentUnblanceTime.Checked == false)
                                continue;
                            CMDID = 320011; // CmdUZ320011	Current unblance/Earth load(SP) - Time threshold(s)
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckCurrentUnblanceTime.Text + "......");
                            data = numCurrentUnblanceTime.Value.ToString();
                            break;
                        case 6:
                            if (ckClockTimeShiftLimit.Checked == false)
                                continue;
                            CMDID = 320017; // CmdUZ320017	Clock time shift limit
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckClockTimeShiftLimit.Text + "......");
                            data = numClockTimeShiftLimit.Value.ToString();
                            break;
                        case 7:
                            if (ckThresholdForUnderVoltage.Checked == false)
                                continue;
                            CMDID = 320018; // CmdUZ320018	Threshold for under voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForUnderVoltage.Text + "......");
                            // Voltage thresholds pass through ushort: 60.00 percent becomes 6000.
                            // The field allows up to 9999, but anything above 655.35 exceeds
                            // ushort, and the decimal conversion throws OverflowException, which
                            // ends the write through the finally block.
                            data = ((ushort)(numThresholdForUnderVoltage.Value * 100)).ToString();
                            break;
                        case 8:
                            if (ckTimeThresholdForUnderVoltage.Checked == false)
                                continue;
                            CMDID = 320019; // CmdUZ320019	Time threshold for under voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForUnderVoltage.Text + "......");
                            data = numTimeThresholdForUnderVoltage.Value.ToString();
                            break;
                        case 9:
                            if (ckThresholdForOverVoltage.Checked == false)
                                continue;
                            CMDID = 320020; // CmdUZ320020	Threshold for over voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForOverVoltage.Text + "......");
                            data = ((ushort)(numThresholdForOverVoltage.Value * 100)).ToString();
                            break;
                        case 10:
                            if (ckTimeThresholdForOverVoltage.Checked == false)
                                continue;
                            CMDID = 320021; // CmdUZ320021	Time threshold for over voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverVoltage.Text + "......");
                            data = numTimeThresholdForOverVoltage.Value.ToString();
                            break;
                        case 11:
                            if (ckThresholdForLossVoltage.Checked == false)
                                continue;
                            CMDID = 320022; // CmdUZ320022	Threshold for loss voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForLossVoltage.Text + "......");
                            data = ((ushort)(numThresholdForLossVoltage.Value * 100)).ToString();
                            break;
                        case 12:
                            if (ckTimeThresholdForLossVoltage.Checked == false)
                                continue;
                            CMDID = 320023; // CmdUZ320023	Time threshold for loss voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForLossVoltage.Text + "......");
                            data = numTimeThresholdForLossVoltage.Value.ToString();
                            break;
                        case 13:
                            if (ckThresholdForLoadTangent.Checked == false)
                                continue;
                            CMDID = 320024; // CmdUZ320024	Threshold for fixing excess load tangent
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForLoadTangent.Text + "......");
                            // Thousandths: 0.600 becomes 600. Values above 65.535 exceed the
                            // ushort cast and throw.
                            data = ((ushort)(numThresholdForLoadTangent.Value * 1000)).ToString();
                            break;
                        case 14:
                            if (ckTimeThresholdForLoadTangent.Checked == false)
                                continue;
                            CMDID = 320025; // CmdUZ320025	Time threshold for fixing excess load tangent
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForLoadTangent.Text + "......");
                            data = numTimeThresholdForLoadTangent.Value.ToString();
                            break;
                        case 15:
                            if (ckThresholdForVoltageInterrupt.Checked == false)
                                continue;
                            CMDID = 320026; // CmdUZ320026	Threshold for voltage interrupt
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForVoltageInterrupt.Text + "......");
                            data = ((ushort)(numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            break;
                        case 16:
                            if (ckTimeThresholdForVoltageInterrupt.Checked == false)
                                continue;
                            CMDID = 320027; // CmdUZ320027	Time threshold for voltage interrupt
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageInterrupt.Text + "......");
                            data = numTimeThresholdForVoltageInterrupt.Value.ToString();
                            break;
                        case 17:
                            if (ckThresholdForOverCurrent.Checked == false)
                                continue;
                            CMDID = 320028; // CmdUZ320028	Threshold for over current
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForOverCurrent.Text + "......");
                            // Same hundredths encoding and the same 655.35 ceiling as the voltage
                            // thresholds.
                            data = ((ushort)(numThresholdForOverCurrent.Value * 100)).ToString();
                            break;
                        case 18:
                            if (ckTimeThresholdForOverCurrent.Checked == false)
                                continue;
                            CMDID = 320029; // CmdUZ320029	Time threshold for over current
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverCurrent.Text + "......");
                            data = numTimeThresholdForOverCurrent.Value.ToString();
                            break;
                        case 19:
                            if (ckThresholdForVoltageAsymmetryCoefficient.Checked == false)
                                continue;
                            CMDID = 320030; // CmdUZ320030	Threshold for voltage asymmetry coefficient
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            data = ((ushort)(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            break;
                        case 20:
                            if (ckTimeThresholdForVoltageAsymmetryCoefficient.Checked == false)
                                continue;
                            CMDID = 320031; // CmdUZ320031	Time threshold for voltage asymmetry coefficient
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            data = numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            break;
                        case 21:
                            if (ckSteadyDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320032; // CmdUZ320032	Steady deviation of Frequency
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckSteadyDeviationOfFrequency.Text + "......");
                            // The frequency deviations use the same hundredths encoding, which
                            // read reverses with a factor of ten to the minus two.
                            data = ((ushort)(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 22:
                            if (ckPlusDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320033; // CmdUZ320033	Plus deviation of frequency in %
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckPlusDeviationOfFrequency.Text + "......");
                            data = ((ushort)(numPlusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 23:
                            if (ckMinusDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320034; // CmdUZ320034	Minus deviation of frequency in %
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckMinusDeviationOfFrequency.Text + "......");
                            data = ((ushort)(numMinusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 24:
                            if (ckThresholdForSequenceReverse.Checked == false)
                                continue;
                            CMDID = 320002; // CmdUZ320002	Threshold for sequence reverse
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckThresholdForSequenceReverse.Text + "......");
                            data = ((ushort)(numThresholdForSequenceReverse.Value * 100)).ToString();
                            break;
                        case 25:
                            if (ckTimeThresholdForSequenceReverse.Checked == false)
                                continue;
                            CMDID = 320009; // CmdUZ320009	Time threshold for sequence reverse
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForSequenceReverse.Text + "......");
                            // Only this time value goes through ushort before ToString. Within the
                            // field's range of 1 to 9999, the text matches the plain ToString used
                            // for the other times.
                            data = ((ushort)numTimeThresholdForSequenceReverse.Value).ToString();
                            break;
                        case 26:
                            if (ckTimesForVoltage.Checked == false)
                                continue;
                            CMDID = 320039; // CmdUZ320039	Times threshold for abnormal voltage
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimesForVoltage.Text + "......");
                            // Counts are sent unscaled, up to the field Maximum of 65535.
                            data = numTimesForVoltage.Value.ToString();
                            break;
                        case 27:
                            if (ckTimesForCurrent.Checked == false)
                                continue;
                            CMDID = 320040; // CmdUZ320040	Times threshold for abnormal current
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimesForCurrent.Text + "......");
                            data = numTimesForCurrent.Value.ToString();
                            break;
                        case 28:
                            if (ckTimeForMagnetic.Checked == false)
                                continue;
                            CMDID = 320041; // CmdUZ320041	Time threshold for magnetic influence
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckTimeForMagnetic.Text + "......");
                            data = numTimeForMagnetic.Value.ToString();
                            break;
                        case 29:
                            if (ckPhaseL1Thresholds.Checked == false)
                                continue;
                            CMDID = 300052; // CmdUZ300052	L1相补差阈值
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            // Builds two parts joined by &, each made of 06 and eight hex digits
                            // of a value: up 50 and down 0 give 0600000032&0600000000. Up comes
                            // first, matching read, which takes the up value from the first parsed
                            // part.
                            data = "06" + ((uint)(numPhaseL1Thresholds_up.Value)).ToString("X8") + "&06" + ((uint)(numPhaseL1Thresholds_down.Value)).ToString("X8");
                            break;
                        case 30:
                            if (ckPhaseL2Thresholds.Checked == false)
                                continue;
                            CMDID = 300053; // CmdUZ300053	L2相补差阈值
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            data = "06" + ((uint)(numPhaseL2Thresholds_up.Value)).ToString("X8") + "&06" + ((uint)(numPhaseL2Thresholds_down.Value)).ToString("X8");
                            break;
                        case 31:
                            if (ckPhaseL3Thresholds.Checked == false)
                                continue;
                            CMDID = 300054; // CmdUZ300054	L3相补差阈值
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            data = "06" + ((uint)(numPhaseL3Thresholds_up.Value)).ToString("X8") + "&06" + ((uint)(numPhaseL3Thresholds_down.Value)).ToString("X8");
                            break;
                    }
                    // Same lookup as read: the command ID selects one Command_UZ row.
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CMDID);
                    DataTable dtbl = database.GetTable(sql);
                    // An unknown command ID is skipped without a result on its log line.
                    if (dtbl.Rows.Count == 0)
                        continue;

                    // DataType decides how PackDlmsFormatData encodes the value text. Text that is
                    // not a number, or is out of the Int16 range, throws here.
                    int dataType = Convert.ToInt16(dtbl.Rows[0]["DataType"].ToString());

                    // The OBIS text is turned into hex two digits per part, exactly as in read, so
                    // both handlers address the same object.
                    sql = dtbl.Rows[0]["Obis"].ToString();
                    string[] obis = sql.Split('.');
                    sql = "";
                    for (int j = 0; j < obis.Length; ++j)
                        sql += Convert.ToByte(obis[j]).ToString("X2");

                    oad = dtbl.Rows[0]["ClassID"].ToString() + sql + dtbl.Rows[0]["Attribute"].ToString();
                    // The Write_YN column is passed to the protocol as WriteOrAction for this
                    // item.
                    pro.WriteOrAction = (int)Convert.ToInt16(dtbl.Rows[0]["Write_YN"].ToString());
                    pro.MeterCmd = oad;
                    // Packing happens after the address is set. For the phase rows the text
                    // already holds the 06 prefixes and the & separator built in the case above.
                    pro.WriteData = format.PackDlmsFormatData(data, dataType);
                    // Write reports failure as false; the log then takes its error text from
                    // ReturnErrorInfo.
                    bool bret = pro.Write();
                    if (bret == false)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        // A failed write does not stop the loop; later checked items are still
                        // sent.
                        continue;
                    }
                    else
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Runs on every exit: reset the session, close the port, and restore the button
                // and cursor, as in read.
                pro.ResetMeter();
                pro.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds configuration lines for every checked item without contacting the meter, then
        /// passes the list to CfgFile.Save. The value encoding matches write exactly, so each
        /// exported line carries the same packed payload that write would send for that item.
        /// Command IDs missing from Command_UZ produce no line. It does not disable its button or
        /// reset the stop flag.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is restored in the finally block even if a conversion or lookup
                // throws.
                this.Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList lst = new System.Collections.ArrayList();
                string sqlstr = string.Empty;
                string oad = string.Empty;
                string wdata = string.Empty;
                // The first line is a header built from the form title, which GetLocalLanguage has
                // already translated.
                lst.Add("#" + this.Text);
                // Caption of the current item, stored as the description field of its line.
                string desc = "";

                for (int idx = 0; idx < 32; idx++)
                {
                    Application.DoEvents();
                    // Returning here skips the CfgFile.Save call after the loop, so nothing is
                    // written.
                    if (stop == true)
                        return;
                    uint CMDID = 0;
                    switch (idx)
                    {
                        case 0:
                            if (ckCurrentReverse.Checked == false)
                                continue;
                            CMDID = 320000; // CMDID 320000	current reverese threshold
                            // Encoded as in write: 1.25 percent becomes 125.
                            wdata = ((uint)(numCurrentReverse.Value * 100)).ToString();
                            desc = ckCurrentReverse.Text;
                            break;
                        case 1:
                            if (ckCurrentReverseTime.Checked == false)
                                continue;
                            CMDID = 320007; // CMDID 320007 current reverse time threshold
                            wdata = numCurrentReverseTime.Value.ToString();
                            desc = ckCurrentReverseTime.Text;
                            break;
                        case 2:
                            if (ckOverTemperature.Checked == false)
                                continue;
                            CMDID = 320001; // CMDID 320001	Over temperature threshold
                            // Tenths, as in write: 85.0 degrees becomes 850.
                            wdata = ((uint)(numOverTemperature.Value * 10)).ToString();
                            desc = ckOverTemperature.Text;
                            break;
                        case 3:
                            if (ckOverTemperatureTime.Checked == false)
                                continue;
                            CMDID = 320008; // CMDID 320008	Over temperature time threshold
                            wdata = numOverTemperatureTime.Value.ToString();
                            desc = ckOverTemperatureTime.Text;
                            break;
                        case 4:
                            if (ckCurrentUnblance.Checked == false)
                                continue;
                            CMDID = 320004; // CmdUZ320004	Current unblance/Earth load(SP) - Threshold(%)
                            wdata = ((uint)(numCurrentUnblance.Value * 100)).ToString();
                            desc = ckCurrentUnblance.Text;
                            break;
                        case 5:
                            if (ckCurrentUnblanceTime.Checked == false)
                                continue;
                            CMDID = 320011; // CmdUZ320011	Current unblance/Earth load(SP) - Time threshold(s)
                            wdata = numCurrentUnblanceTime.Value.ToString();
                            desc = ckCurrentUnblanceTime.Text;
                            break;
                        case 6:
                            if (ckClockTimeShiftLimit.Checked == false)
                                continue;
                            CMDID = 320017; // CmdUZ320017	Clock time shift limit
                            wdata = numClockTimeShiftLimit.Value.ToString();
                            desc = ckClockTimeShiftLimit.Text;
                            break;
                        case 7:
                            if (ckThresholdForUnderVoltage.Checked == false)
                                continue;
                            CMDID = 320018; // CmdUZ320018	Threshold for under voltage
                            // Voltage thresholds pass through ushort as in write, with the same
                            // 655.35 ceiling before OverflowException.
                            wdata = ((ushort)(numThresholdForUnderVoltage.Value * 100)).ToString();
                            desc = ckThresholdForUnderVoltage.Text;
                            break;
                        case 8:
                            if (ckTimeThresholdForUnderVoltage.Checked == false)
                                continue;
                            CMDID = 320019; // CmdUZ320019	Time threshold for under voltage
                            wdata = numTimeThresholdForUnderVoltage.Value.ToString();
                            desc = ckTimeThresholdForUnderVoltage.Text;
                            break;
                        case 9:
                            if (ckThresholdForOverVoltage.Checked == false)
                                continue;
                            CMDID = 320020; // CmdUZ320020	Threshold for over voltage
                            wdata = ((ushort)(numThresholdForOverVoltage.Value * 100)).ToString();
                            desc = ckThresholdForOverVoltage.Text;
                            break;
                        case 10:
                            if (ckTimeThresholdForOverVoltage.Checked == false)
                                continue;
                            CMDID = 320021; // CmdUZ320021	Time threshold for over voltage
                            wdata = numTimeThresholdForOverVoltage.Value.ToString();
                            desc = ckTimeThresholdForOverVoltage.Text;
                            break;
                        case 11:
                            if (ckThresholdForLossVoltage.Checked == false)
                                continue;
                            CMDID = 320022; // CmdUZ320022	Threshold for loss voltage
                            wdata = ((ushort)(numThresholdForLossVoltage.Value * 100)).ToString();
                            desc = ckThresholdForLossVoltage.Text;
                            break;
                        case 12:
                            if (ckTimeThresholdForLossVoltage.Checked == false)
                                continue;
                            CMDID = 320023; // CmdUZ320023	Time threshold for loss voltage
                            wdata = numTimeThresholdForLossVoltage.Value.ToString();
                            desc = ckTimeThresholdForLossVoltage.Text;
                            break;
                        case 13:
                            if (ckThresholdForLoadTangent.Checked == false)
                                continue;
                            CMDID = 320024; // CmdUZ320024	Threshold for fixing excess load tangent
                            // Thousandths, as in write: 0.600 becomes 600.
                            wdata = ((ushort)(numThresholdForLoadTangent.Value * 1000)).ToString();
                            desc = ckThresholdForLoadTangent.Text;
                            break;
                        case 14:
                            if (ckTimeThresholdForLoadTangent.Checked == false)
                                continue;
                            CMDID = 320025; // CmdUZ320025	Time threshold for fixing excess load tangent
                            wdata = numTimeThresholdForLoadTangent.Value.ToString();
                            desc = ckTimeThresholdForLoadTangent.Text;
                            break;
                        case 15:
                            if (ckThresholdForVoltageInterrupt.Checked == false)
                                continue;
                            CMDID = 320026; // CmdUZ320026	Threshold for voltage interrupt
                            wdata = ((ushort)(numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            desc = ckThresholdForVoltageInterrupt.Text;
                            break;
                        case 16:
                            if (ckTimeThresholdForVoltageInterrupt.Checked == false)
                                continue;
                            CMDID = 320027; // CmdUZ320027	Time threshold for voltage interrupt
                            wdata = numTimeThresholdForVoltageInterrupt.Value.ToString();
                            desc = ckTimeThresholdForVoltageInterrupt.Text;
                            break;
                        case 17:
                            if (ckThresholdForOverCurrent.Checked == false)
                                continue;
                            CMDID = 320028; // CmdUZ320028	Threshold for over current
                            wdata = ((ushort)(numThresholdForOverCurrent.Value * 100)).ToString();
                            desc = ckThresholdForOverCurrent.Text;
                            break;
                        case 18:
                            if (ckTimeThresholdForOverCurrent.Checked == false)
                                continue;
                            CMDID = 320029; // CmdUZ320029	Time threshold for over current
                            wdata = numTimeThresholdForOverCurrent.Value.ToString();
                            desc = ckTimeThresholdForOverCurrent.Text;
                            break;
                        case 19:
                            if (ckThresholdForVoltageAsymmetryCoefficient.Checked == false)
                                continue;
                            CMDID = 320030; // CmdUZ320030	Threshold for voltage asymmetry coefficient
                            wdata = ((ushort)(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            desc = ckThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 20:
                            if (ckTimeThresholdForVoltageAsymmetryCoefficient.Checked == false)
                                continue;
                            CMDID = 320031; // CmdUZ320031	Time threshold for voltage asymmetry coefficient
                            wdata = numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            desc = ckTimeThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 21:
                            if (ckSteadyDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320032; // CmdUZ320032	Steady deviation of Frequency
                            wdata = ((ushort)(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            desc = ckSteadyDeviationOfFrequency.Text;
                            break;
                        case 22:
                            if (ckPlusDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320033; // CmdUZ320033	Plus deviation of frequency in %
                            wdata = ((ushort)(numPlusDeviationOfFrequency.Value * 100)).ToString();
                            desc = ckPlusDeviationOfFrequency.Text;
                            break;
                        case 23:
                            if (ckMinusDeviationOfFrequency.Checked == false)
                                continue;
                            CMDID = 320034; // CmdUZ320034	Minus deviation of frequency in %
                            wdata = ((ushort)(numMinusDeviationOfFrequency.Value * 100)).ToString();
                            desc = ckMinusDeviationOfFrequency.Text;
                            break;
                        case 24:
                            if (ckThresholdForSequenceReverse.Checked == false)
                                continue;
                            CMDID = 320002; // CmdUZ320002	Threshold for sequence reverse
                            wdata = ((ushort)(numThresholdForSequenceReverse.Value * 100)).ToString();
                            desc = ckThresholdForSequenceReverse.Text;
                            break;
                        case 25:
                            if (ckTimeThresholdForSequenceReverse.Checked == false)
                                continue;
                            CMDID = 320009; // CmdUZ320009	Time threshold for sequence reverse
                            // The same ushort cast as write, giving identical text for this time
                            // threshold.
                            wdata = ((ushort)numTimeThresholdForSequenceReverse.Value).ToString();
                            desc = ckTimeThresholdForSequenceReverse.Text;
                            break;
                        case 26:
                            if (ckTimesForVoltage.Checked == false)
                                continue;
                            CMDID = 320039; // CmdUZ320039	Times threshold for abnormal voltage
                            wdata = numTimesForVoltage.Value.ToString();
                            desc = ckTimesForVoltage.Text;
                            break;
                        case 27:
                            if (ckTimesForCurrent.Checked == false)
                                continue;
                            CMDID = 320040; // CmdUZ320040	Times threshold for abnormal current
                            wdata = numTimesForCurrent.Value.ToString();
                            desc = ckTimesForCurrent.Text;
                            break;
                        case 28:
                            if (ckTimeForMagnetic.Checked == false)
                                continue;
                            CMDID = 320041; // CmdUZ320041	Time threshold for magnetic influence
                            wdata = numTimeForMagnetic.Value.ToString();
                            desc = ckTimeForMagnetic.Text;
                            break;
                        case 29:
                            if (ckPhaseL1Thresholds.Checked == false)
                                continue;
                            CMDID = 300052; // CmdUZ300052	L1相补差阈值
                            // Same two-part payload as write: up value first, then down, each as
                            // 06 followed by eight hex digits.
                            wdata = "06" + ((uint)(numPhaseL1Thresholds_up.Value)).ToString("X8") + "&06" + ((uint)(numPhaseL1Thresholds_down.Value)).ToString("X8");
                            desc = ckPhaseL1Thresholds.Text;
                            break;
                        case 30:
                            if (ckPhaseL2Thresholds.Checked == false)
                                continue;
                            CMDID = 300053; // CmdUZ300053	L2相补差阈值
                            wdata = "06" + ((uint)(numPhaseL2Thresholds_up.Value)).ToString("X8") + "&06" + ((uint)(numPhaseL2Thresholds_down.Value)).ToString("X8");
                            desc = ckPhaseL2Thresholds.Text;
                            break;
                        case 31:
                            if (ckPhaseL3Thresholds.Checked == false)
                                continue;
                            CMDID = 300054; // CmdUZ300054	L3相补差阈值
                            wdata = "06" + ((uint)(numPhaseL3Thresholds_up.Value)).ToString("X8") + "&06" + ((uint)(numPhaseL3Thresholds_down.Value)).ToString("X8");
                            desc = ckPhaseL3Thresholds.Text;
                            break;
                    }
                    sqlstr = "Select * From Command_UZ Where CmdID={0}";
                    sqlstr = string.Format(sqlstr, CMDID);
                    DataTable dttbl = database.GetTable(sqlstr);
                    // Items whose command ID is not in Command_UZ add no line to the file.
                    if (dttbl.Rows.Count == 0)
                        continue;

                    // DataType selects the packing, the same way it does in write.
                    int dataType = Convert.ToInt16(dttbl.Rows[0]["DataType"].ToString());

                    sqlstr = dttbl.Rows[0]["Obis"].ToString();
                    string[] obis = sqlstr.Split('.');
                    sqlstr = "";
                    for (int j = 0; j < obis.Length; ++j)
                        sqlstr += Convert.ToByte(obis[j]).ToString("X2");
                    // The address is built exactly as in read and write: ClassID, OBIS in hex,
                    // then Attribute.
                    oad = dttbl.Rows[0]["ClassID"].ToString() + sqlstr + dttbl.Rows[0]["Attribute"].ToString();
                    // Write flag recorded as the last field of the line; here it goes into the
                    // file only, not to a protocol object.
                    int writeable = Convert.ToInt16(dttbl.Rows[0]["Write_YN"].ToString());
                    // wdata is replaced by its packed form, the same text that write would assign
                    // to WriteData.
                    wdata = format.PackDlmsFormatData(wdata, dataType);

                    // Each item line starts with #* and holds address, payload, caption and write
                    // flag, separated by asterisks.
                    lst.Add("#*" + oad + "*" + wdata + "*" + desc + "*" + writeable.ToString());
                }
                // Save receives the whole list once, after the loop, with the header first and
                // item lines in index order.
                CfgFile f = new CfgFile();
                f.Save(lst);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the Select all state to every visible checkbox in the group box, so the hidden
        /// rows keep their own state. ckAll is in that collection and visible, but assigning its
        /// current state does not change it, so its CheckedChanged event is not raised again.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                // The as cast leaves null for labels and numeric fields, so only checkboxes are
                // touched.
                if ((ck != null) && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
        }

        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }
    }
}
