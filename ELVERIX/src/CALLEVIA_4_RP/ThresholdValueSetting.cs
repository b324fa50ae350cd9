/*
 * Drives a window for reading and writing meter threshold settings, where each checkbox row pairs
 * with one or two NumericUpDown controls. The Read, Write and Export handlers walk the same 32
 * numbered items and skip any that are unticked. For each ticked item, a fixed CmdID selects a row
 * from the Command_UZ table, and that row's ClassID, dotted Obis and Attribute are joined into the
 * command code given to a DLMS Protocol object. Reading scales each decoded reply into its
 * control; writing and exporting scale the control value back into an integer string that
 * PackDlmsFormatData encodes by the row's DataType. Serial and addressing settings come from
 * sys.cfg in the start-up folder, progress is logged to the main window, and ckAll ticks every
 * visible checkbox.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Protocol;
using IniFiles;
using Database;

namespace ELVERIX.CALLEVIA_4_RP
{
    public partial class ThresholdValueSetting : Form
    {
        /// <summary>
        /// Resolves display text by key. The captions, every log line and the handshake error
        /// dialog all go through it, so a key missing from the language table shows wherever that
        /// text is used.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// The read, write and export handlers each declare a local FormatData named format, which
        /// shadows this field inside those methods.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Used by the read and write handlers to show the handshake error text in a dialog before
        /// they return.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// All three loops check this between items and return at once when it is true. The read
        /// and write handlers set it to false before they start; the export handler reads it
        /// without resetting it.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the Command_UZ rows that map each item's CmdID to its ClassID, Obis,
        /// Attribute, DataType and Write_YN columns. The store kind comes from DatabaseFunc.Kind.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from the MeterKind key of sys.cfg when the form loads, and empty until then.
        /// </summary>
        private string _metertype = "";
        private Form main;

        /// <summary>
        /// Takes the owning main window, which every handler later uses for logging, and two
        /// permission flags that set the starting state of the Read and Write buttons. The Export
        /// button is created hidden in InitializeComponent and these flags do not touch it.
        /// </summary>
        public ThresholdValueSetting(Main_CALLEVIA_4_RP m, bool canread, bool canwrite)
        {
            // Must run first. Every control field is null until the designer code creates it, so
            // the button assignments below depend on this call.
            InitializeComponent();

            // Stored as Form and cast back to Main_CALLEVIA_4_RP when a session starts.
            main = m;
            // This is only the starting state. The read and write handlers disable their own
            // button while a session runs and set it enabled again in their finally blocks.
            btnReadMeter.Enabled = canread;

            btnWriteMeter.Enabled = canwrite;
        }

        #region 语言
        /// <summary>
        /// Replaces the designer captions with text looked up by key, so the two meter buttons show
        /// localized Read and Write text instead of the captions set in InitializeComponent. Each
        /// checkbox key is CmdUZ followed by the same CmdID that the loops send to Command_UZ, so a
        /// caption and its command share one number.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ThresholdValueSetting");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            // ckAll is relabelled too. ckAll_CheckedChanged uses only its Checked state, so the
            // text can change freely.
            ckAll.Text = lang.GetLanguage("SelectAll");

            // The six left-hand rows use CmdIDs 320000, 320007, 320001, 320008, 320004 and 320011,
            // in the order of cases 0 to 5 in each loop. The numbers are not consecutive, so the
            // case order and the CmdID order differ.
            ckCurrentReverse.Text = lang.GetLanguage("CmdUZ320000");//  "电流反极性起始平均功率"
            ckCurrentReverseTime.Text = lang.GetLanguage("CmdUZ320007");//  "电流反极性判断时间"
            ckOverTemperature.Text = lang.GetLanguage("CmdUZ320001");//  "过温度起始平均功率"
            ckOverTemperatureTime.Text = lang.GetLanguage("CmdUZ320008");//  "过温度判断时间"
            ckCurrentUnblance.Text = lang.GetLanguage("CmdUZ320004");//  "电流不平衡/地线功率起始平均功率"
            ckCurrentUnblanceTime.Text = lang.GetLanguage("CmdUZ320011");//  "电流不平衡/地线负载判断时间"

            // These rows are cases 6 to 23 in the loops and use the consecutive CmdIDs 320017 to
            // 320034. Several of them are created hidden, so their captions are set but not seen.
            ckClockTimeShiftLimit.Text = lang.GetLanguage("CmdUZ320017");//  "时钟误差极限"
            ckThresholdForUnderVoltage.Text = lang.GetLanguage("CmdUZ320018");//  "失压/断相起始电压"
            ckTimeThresholdForUnderVoltage.Text = lang.GetLanguage("CmdUZ320019");//  "失压/断相判断时间"
            ckThresholdForOverVoltage.Text = lang.GetLanguage("CmdUZ320020");//  "过压起始电压"
            ckTimeThresholdForOverVoltage.Text = lang.GetLanguage("CmdUZ320021");//  "过压判断时间"
            ckThresholdForLossVoltage.Text = lang.GetLanguage("CmdUZ320022");//  "欠压起始电压"
            ckTimeThresholdForLossVoltage.Text = lang.GetLanguage("CmdUZ320023");//  "欠压判断时间"
            ckThresholdForLoadTangent.Text = lang.GetLanguage("CmdUZ320024");//  "过载起始视在功率"
            ckTimeThresholdForLoadTangent.Text = lang.GetLanguage("CmdUZ320025");//  "过载判断时间"
            ckThresholdForVoltageInterrupt.Text = lang.GetLanguage("CmdUZ320026");//  "电压中断起始电压"
            ckTimeThresholdForVoltageInterrupt.Text = lang.GetLanguage("CmdUZ320027");//  "电压中断判断时间"
            ckThresholdForOverCurrent.Text = lang.GetLanguage("CmdUZ320028");//  "过电流起始电流"
            ckTimeThresholdForOverCurrent.Text = lang.GetLanguage("CmdUZ320029");//  "过电流判断时间"
            ckThresholdForVoltageAsymmetryCoefficient.Text = lang.GetLanguage("CmdUZ320030");//  "电压不平衡系数起始值"
            ckTimeThresholdForVoltageAsymmetryCoefficient.Text = lang.GetLanguage("CmdUZ320031");//  "电压不平衡系数判断时间"
            ckSteadyDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320032");//  "频偏限值"
            ckPlusDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320033");//  "正向频偏限值"
            ckMinusDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320034");//  "反向频偏限值"

            // The sequence-reverse pair, cases 24 and 25, uses CmdIDs 320002 and 320009 rather
            // than continuing the run above.
            ckThresholdForSequenceReverse.Text = lang.GetLanguage("CmdUZ320002");//  "相序异常起始电压不平衡率"
            ckTimeThresholdForSequenceReverse.Text = lang.GetLanguage("CmdUZ320009");//  "相序异常判断时间"

            // The two counters and the magnetic time are cases 26 to 28, on CmdIDs 320039 to
            // 320041.
            ckTimesForVoltage.Text = lang.GetLanguage("CmdUZ320039");//  "失压判定数"
            ckTimesForCurrent.Text = lang.GetLanguage("CmdUZ320040");//  "失流判定数"
            ckTimeForMagnetic.Text = lang.GetLanguage("CmdUZ320041");//  "外部强恒定磁场干扰阈值"

            // The three phase rows use a separate 3000xx key range, matching CmdIDs 300052 to
            // 300054 in cases 29 to 31. They are created hidden, together with their up and down
            // controls.
            ckPhaseL1Thresholds.Text = lang.GetLanguage("CmdUZ300052");//  "监测电流A相阈值"
            ckPhaseL2Thresholds.Text = lang.GetLanguage("CmdUZ300053");//  "监测电流B相阈值"
            ckPhaseL3Thresholds.Text = lang.GetLanguage("CmdUZ300054");//  "监测电流C相阈值"

            // Only the seconds labels are relocalized. The percent, degree, hertz and ampere
            // labels keep the text set in InitializeComponent.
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
        #endregion

        #region 窗体加载
        /// <summary>
        /// Runs once when the form first loads, after the constructor. It localizes the captions
        /// and caches the meter kind for this form.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // sys.cfg is resolved against the application start-up folder. The read and write
            // handlers reopen the same file on each click, so edits to it take effect on the next
            // click.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // The empty default leaves _metertype empty when the Config section has no MeterKind
            // key.
            _metertype = ini.ReadStrValue("Config", "MeterKind", "");

            btnExportCfg.Text = lang.GetLanguage("Export");

        }
        #endregion

        #region 客户端读表
        /// <summary>
        /// Reads every ticked threshold from the meter in one session: it loads port and meter
        /// settings from sys.cfg, performs the handshake, then for each of the 32 items looks up
        /// its command, reads it and scales the reply into the matching control. A failed read is
        /// logged and skipped, so one bad reply does not stop the others. An exception ends the
        /// session, and in every case the finally block resets the meter and closes the port.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each setting has a default used when its key is missing: COM1, 1200 baud, and 200
            // and 1500 for the sleeping and waiting times.
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric value in sys.cfg therefore
            // throws FormatException before the port is configured or the cursor changes, and the
            // finally block is never entered.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint count = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Set to false for this run, so a stop flag left true does not end the loop at its
            // first item.
            stop = false;

            // The cast is needed because main is typed as Form. The constructor only accepts a
            // Main_CALLEVIA_4_RP, and the field is assigned nowhere else, so the cast holds.
            Main_CALLEVIA_4_RP m = (Main_CALLEVIA_4_RP)main;
            // A new DLMS protocol object is created on every click, so no link state carries over
            // from an earlier session.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            // Convert.ToBoolean accepts True or False in any letter case, and throws
            // FormatException for any other text in the RS485 key.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            // PriAddr defaults to 17 and the other Config keys default to empty strings.
            string primaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baud);
            // Both addresses are left-padded to two characters: 1 becomes 01, 17 stays 17, an
            // empty MeterAddr becomes 00, and longer values pass through unchanged.
            protocol.SetPara(primaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            // HLSkey is set to null, so the Password from sys.cfg is the only credential
            // configured for this session.
            protocol.HLSkey = null;
            // SleeppingTime and WaittingTime are passed through exactly as read from sys.cfg, 200
            // and 1500 by default.
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;

            // strResult is reused throughout: first as handshake output, then for each item's SQL
            // text, Obis string, hex Obis and meter reply.
            string strResult = "";
            FormatData format = new FormatData();
            try
            {
                // The button stays disabled for the whole session, so the DoEvents calls inside
                // the loop cannot start a second read on the same port.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                // Each log entry is written in two pieces: the caption followed by dots, then
                // Success or Failure with a line break, so one item ends up as one line in the
                // main window.
                m.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake, the handler logs the protocol's error, shows strResult
                // through the language table in a dialog, and returns. The finally block still
                // resets the meter and closes the port.
                if (!protocol.ShakingHand(ref strResult))
                {
                    m.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strResult));
                    return;
                }
                m.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmdcode = string.Empty;
                // The index only orders the work. The first switch maps it to a checkbox and
                // CmdID, and the second switch, keyed on the same i, maps the reply to its
                // control. Adding an item therefore means extending both switches here, the
                // switches in the write and export loops, and the bound of 32 in all three.
                for (int i = 0; i < 32; i++)
                {
                    // Lets the window repaint and handle pending input between items, so a change
                    // to stop made by an event handler is seen right after this call.
                    Application.DoEvents();
                    // Returning inside the try block still runs the finally block, so the port is
                    // closed when the run stops early.
                    if (stop) return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            // continue skips an unticked item before anything is logged or sent.
                            // Every case below follows the same pattern.
                            if (!ckCurrentReverse.Checked) continue;
                            // The CmdID only selects a Command_UZ row; it is not itself sent to
                            // the meter.
                            cmdid = 320000;
                            // The caption is logged before the command is looked up, so an item
                            // with no table row leaves this text in the log without a result.
                            m.WriteLogInRichedit(Color.Black, ckCurrentReverse.Text + "......");
                            break;
                        case 1:
                            if (!ckCurrentReverseTime.Checked) continue;
                            cmdid = 320007;
                            m.WriteLogInRichedit(Color.Black, ckCurrentReverseTime.Text + "......");
                            break;
                        case 2:
                            if (!ckOverTemperature.Checked) continue;
                            cmdid = 320001;
                            m.WriteLogInRichedit(Color.Black, ckOverTemperature.Text + "......");
                            break;
                        case 3:
                            if (!ckOverTemperatureTime.Checked) continue;
                            cmdid = 320008;
                            m.WriteLogInRichedit(Color.Black, ckOverTemperatureTime.Text + "......");
                            break;
                        case 4:
                            if (!ckCurrentUnblance.Checked) continue;
                            cmdid = 320004;
                            m.WriteLogInRichedit(Color.Black, ckCurrentUnblance.Text + "......");
                            break;
                        case 5:
                            if (!ckCurrentUnblanceTime.Checked) continue;
                            cmdid = 320011;
                            m.WriteLogInRichedit(Color.Black, ckCurrentUnblanceTime.Text + "......");
                            break;
                        case 6:
                            if (!ckClockTimeShiftLimit.Checked) continue;
                            cmdid = 320017;
                            m.WriteLogInRichedit(Color.Black, ckClockTimeShiftLimit.Text + "......");
                            break;
                        case 7:
                            if (!ckThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320018;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForUnderVoltage.Text + "......");
                            break;
                        case 8:
                            if (!ckTimeThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320019;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForUnderVoltage.Text + "......");
                            break;
                        case 9:
                            if (!ckThresholdForOverVoltage.Checked) continue;
                            cmdid = 320020;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForOverVoltage.Text + "......");
                            break;
                        case 10:
                            if (!ckTimeThresholdForOverVoltage.Checked) continue;
                            cmdid = 320021;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForOverVoltage.Text + "......");
                            break;
                        case 11:
                            if (!ckThresholdForLossVoltage.Checked) continue;
                            cmdid = 320022;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForLossVoltage.Text + "......");
                            break;
                        case 12:
                            if (!ckTimeThresholdForLossVoltage.Checked) continue;
                            cmdid = 320023;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForLossVoltage.Text + "......");
                            break;
                        case 13:
                            if (!ckThresholdForLoadTangent.Checked) continue;
                            cmdid = 320024;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForLoadTangent.Text + "......");
                            break;
                        case 14:
                            if (!ckTimeThresholdForLoadTangent.Checked) continue;
                            cmdid = 320025;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForLoadTangent.Text + "......");
                            break;
                        case 15:
                            if (!ckThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320026;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForVoltageInterrupt.Text + "......");
                            break;
                        case 16:
                            if (!ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320027;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageInterrupt.Text + "......");
                            break;
                        case 17:
                            if (!ckThresholdForOverCurrent.Checked) continue;
                            cmdid = 320028;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForOverCurrent.Text + "......");
                            break;
                        case 18:
                            if (!ckTimeThresholdForOverCurrent.Checked) continue;
                            cmdid = 320029;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForOverCurrent.Text + "......");
                            break;
                        case 19:
                            if (!ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320030;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            break;
                        case 20:
                            if (!ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320031;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            break;
                        case 21:
                            if (!ckSteadyDeviationOfFrequency.Checked) continue;
                            cmdid = 320032;
                            m.WriteLogInRichedit(Color.Black, ckSteadyDeviationOfFrequency.Text + "......");
                            break;
                        case 22:
                            if (!ckPlusDeviationOfFrequency.Checked) continue;
                            cmdid = 320033;
                            m.WriteLogInRichedit(Color.Black, ckPlusDeviationOfFrequency.Text + "......");
                            break;
                        case 23:
                            if (!ckMinusDeviationOfFrequency.Checked) continue;
                            cmdid = 320034;
                            m.WriteLogInRichedit(Color.Black, ckMinusDeviationOfFrequency.Text + "......");
                            break;
                        case 24:
                            if (!ckThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320002;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForSequenceReverse.Text + "......");
                            break;
                        case 25:
                            if (!ckTimeThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320009;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForSequenceReverse.Text + "......");
                            break;
                        case 26:
                            if (!ckTimesForVoltage.Checked) continue;
                            cmdid = 320039;
                            m.WriteLogInRichedit(Color.Black, ckTimesForVoltage.Text + "......");
                            break;
                        case 27:
                            if (!ckTimesForCurrent.Checked) continue;
                            cmdid = 320040;
                            m.WriteLogInRichedit(Color.Black, ckTimesForCurrent.Text + "......");
                            break;
                        case 28:
                            if (!ckTimeForMagnetic.Checked) continue;
                            cmdid = 320041;
                            m.WriteLogInRichedit(Color.Black, ckTimeForMagnetic.Text + "......");
                            break;
                        case 29:
                            if (!ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            m.WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            break;
                        case 30:
                            if (!ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            m.WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            break;
                        case 31:
                            if (!ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            m.WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            break;
                    }

                    // cmdid is an int, so the formatted query contains only digits, for example
                    // Select * From Command_UZ Where CmdID=320000.
                    strResult = "Select * From Command_UZ Where CmdID={0}";
                    strResult = string.Format(strResult, cmdid);
                    DataTable dt = database.GetTable(strResult);
                    // With no matching row, the item is skipped without a Success or Failure
                    // entry, so the next item's caption continues on the same log line.
                    if (dt.Rows.Count == 0) continue;

                    // The Obis column holds dotted decimal fields, and each field becomes two
                    // uppercase hex digits: 1.2.3.4.5.255 becomes 0102030405FF. A field that is
                    // not a number from 0 to 255 makes Convert.ToByte throw, which ends the
                    // session.
                    strResult = dt.Rows[0]["Obis"].ToString();
                    int type = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());

                    string ccc = strResult;
                    string[] _ststr = ccc.Split('.');
                    strResult = "";
                    for (int j = 0; j < _ststr.Length; j++)
                        strResult += Convert.ToByte(_ststr[j]).ToString("X2");

                    // The command code is ClassID, hex Obis and Attribute joined exactly as stored
                    // in the table, with no separator or padding added here.
                    cmdcode = dt.Rows[0]["ClassID"].ToString() + strResult + dt.Rows[0]["Attribute"].ToString();

                    protocol.MeterCmd = cmdcode;
                    // Read returns the reply as a string. An empty or null result counts as
                    // failure, and ReturnErrorInfo is then used as the language key for the
                    // reason.
                    strResult = protocol.Read();

                    if (strResult == "" || strResult == null)
                    {
                        // A failed item is logged in red and the loop moves on, with the session
                        // still open for the next item.
                        m.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else
                    {
                        // Success is logged before the value is converted, so a conversion error
                        // that follows still leaves Success in the log.
                        m.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        // The decoded reply text goes through Convert.ToDecimal, which throws if
                        // it is not a number, and is then multiplied by a power of ten chosen per
                        // item. Setting NumericUpDown.Value outside the control's Minimum and
                        // Maximum throws ArgumentOutOfRangeException, and either exception ends
                        // the session through the finally block.
                        decimal _value = new decimal();
                        switch (i)
                        {
                            case 0:
                                // Percent values use a factor of 10^-2: a raw 150 gives 150 × 0.01
                                // = 1.50. This control allows 0 to 50, so raw values above 5000
                                // throw. new decimal(double) keeps at most 15 significant digits,
                                // so 0.01 arrives as exactly 0.01.
                                _value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                numCurrentReverse.Value = _value;
                                break;
                            case 1:
                                // 10^0 is 1, so times keep their raw value. The time controls have
                                // a Minimum of 1, so a raw 0 throws.
                                _value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                numCurrentReverseTime.Value = _value;
                                break;
                            case 2:
                                // Temperature uses one decimal place: a raw 855 becomes 85.5. The
                                // write path multiplies by 10 to get back to 855.
                                _value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -1)));
                                numOverTemperature.Value = _value;
                                break;
                            case 3:
                                _value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                numOverTemperatureTime.Value = _value;
                                break;
                            case 4:
                                // Uses the same ×0.01 as case 0, and this control also has a 0 to
                                // 50 range.
                                _value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                numCurrentUnblance.Value = _value;
                                break;
                            case 5:
                                _value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                numCurrentUnblanceTime.Value = _value;
                                break;
                            case 6:
                                // From here to case 25, the scaled value is assigned directly
                                // without the _value temporary; the result is the same.
                                numClockTimeShiftLimit.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 7:
                                // Voltage thresholds use ×0.01, so a raw 9000 shows as 90.00.
                                // These controls allow up to 9999.
                                numThresholdForUnderVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 8:
                                numTimeThresholdForUnderVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 9:
                                numThresholdForOverVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 10:
                                numTimeThresholdForOverVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 11:
                                numThresholdForLossVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 12:
                                numTimeThresholdForLossVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 13:
                                // The load tangent uses three decimals: a raw 500 shows as 0.500,
                                // matching the control's DecimalPlaces of 3.
                                numThresholdForLoadTangent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -3)));
                                break;
                            case 14:
                                numTimeThresholdForLoadTangent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 15:
                                numThresholdForVoltageInterrupt.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 16:
                                numTimeThresholdForVoltageInterrupt.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 17:
                                numThresholdForOverCurrent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 18:
                                numTimeThresholdForOverCurrent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 19:
                                numThresholdForVoltageAsymmetryCoefficient.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 20:
                                numTimeThresholdForVoltageAsymmetryCoefficient.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 21:
                                // The three frequency rows all use ×0.01, and their controls are
                                // created hidden.
                                numSteadyDeviationOfFrequency.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 22:
                                numPlusDeviationOfFrequency.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 23:
                                numMinusDeviationOfFrequency.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 24:
                                // The sequence-reverse threshold uses ×0.01 and its time uses ×1,
                                // like the other threshold and time pairs.
                                numThresholdForSequenceReverse.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, -2)));
                                break;
                            case 25:
                                numTimeThresholdForSequenceReverse.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult)) * (decimal)(new decimal(Math.Pow(10, 0)));
                                break;
                            case 26:
                                // The counters and the magnetic time are copied unscaled.
                                // numTimeForMagnetic has a Minimum of 1, and the two counters a
                                // Maximum of 65535.
                                numTimesForVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult));
                                break;
                            case 27:
                                numTimesForCurrent.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult));
                                break;
                            case 28:
                                numTimeForMagnetic.Value = Convert.ToDecimal(format.GetDetailData_DLMS(strResult));
                                break;
                            case 29:
                                {
                                    // For the phase rows, the reply's first two characters are
                                    // replaced with 02, the DLMS structure tag, before decoding.
                                    // The decoded text is split on ';', with element 0 going to
                                    // the up control and element 1 to the down control. A result
                                    // with fewer than two elements makes the index throw.
                                    strResult = "02" + strResult.Substring(2);
                                    string df = format.GetDetailData_DLMS(strResult);
                                    string[] _st = df.Split(';');
                                    // The down control is filled before the up control. Both
                                    // accept 0 to 9999, and Convert.ToUInt32 throws on text that
                                    // is not a whole number.
                                    numPhaseL1Thresholds_down.Value = Convert.ToUInt32(_st[1]);
                                    numPhaseL1Thresholds_up.Value = Convert.ToUInt32(_st[0]);
                                    break;
                                }
                            case 30:
                                {
                                    // Same handling as L1, applied to the L2 pair of controls.
                                    strResult = "02" + strResult.Substring(2);
                                    string df = format.GetDetailData_DLMS(strResult);
                                    string[] _st = df.Split(';');
                                    numPhaseL2Thresholds_down.Value = Convert.ToUInt32(_st[1]);
                                    numPhaseL2Thresholds_up.Value = Convert.ToUInt32(_st[0]);
                                    break;
                                }
                            case 31:
                                {
                                    // Same handling as L1, applied to the L3 pair of controls.
                                    strResult = "02" + strResult.Substring(2);
                                    string df = format.GetDetailData_DLMS(strResult);
                                    string[] _st = df.Split(';');
                                    numPhaseL3Thresholds_down.Value = Convert.ToUInt32(_st[1]);
                                    numPhaseL3Thresholds_up.Value = Convert.ToUInt32(_st[0]);
                                    break;
                                }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the handshake return, a stop and any exception.
                // The meter link is reset and the port closed before the button and cursor are
                // restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        #region 客户端写表
        /// <summary>
        /// Writes every ticked threshold to the meter in one session, following the same order as
        /// the read handler. Its first switch also turns each control's value into an integer
        /// string, which PackDlmsFormatData encodes by the row's DataType before Write sends it.
        /// Each item succeeds or fails on its own, and the finally block always resets the meter
        /// and closes the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Uses the same sys.cfg keys and defaults as the read handler, reread on every click.
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint count = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Set to false so an earlier stop does not abort this run.
            stop = false;

            Main_CALLEVIA_4_RP m = (Main_CALLEVIA_4_RP)main;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string primaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baud);
            protocol.SetPara(primaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;

            string strResult = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button stays disabled during the session so that DoEvents cannot start a
                // second write.
                this.btnWriteMeter.Enabled = false;
                m.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns before any item is written. The finally block still
                // closes the port.
                if (!protocol.ShakingHand(ref strResult))
                {
                    m.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strResult));
                    return;
                }
                m.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmdcode = string.Empty;
                // Holds the unpacked value for the current item. Every ticked case overwrites it
                // before it is used.
                string packdata = string.Empty;
                // The index-to-item order here must stay identical to the read and export loops.
                for (int i = 0; i < 32; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckCurrentReverse.Checked) continue;
                            cmdid = 320000;
                            m.WriteLogInRichedit(Color.Black, ckCurrentReverse.Text + "......");
                            // Percent values are scaled by 100 into whole numbers: 1.50 becomes
                            // 150. The decimal-to-uint cast truncates toward zero, so 1.239 would
                            // send 123.
                            packdata = ((uint)(numCurrentReverse.Value * (decimal)100)).ToString();
                            break;
                        case 1:
                            if (!ckCurrentReverseTime.Checked) continue;
                            cmdid = 320007;
                            m.WriteLogInRichedit(Color.Black, ckCurrentReverseTime.Text + "......");
                            // Times are sent unscaled as the decimal's text, for example 60.
                            packdata = numCurrentReverseTime.Value.ToString();
                            break;
                        case 2:
                            if (!ckOverTemperature.Checked) continue;
                            cmdid = 320001;
                            m.WriteLogInRichedit(Color.Black, ckOverTemperature.Text + "......");
                            // Temperature is scaled by 10 to undo the ×0.1 applied when reading:
                            // 85.5 becomes 855.
                            packdata = ((uint)(numOverTemperature.Value * (decimal)10)).ToString();
                            break;
                        case 3:
                            if (!ckOverTemperatureTime.Checked) continue;
                            cmdid = 320008;
                            m.WriteLogInRichedit(Color.Black, ckOverTemperatureTime.Text + "......");
                            packdata = numOverTemperatureTime.Value.ToString();
                            break;
                        case 4:
                            if (!ckCurrentUnblance.Checked) continue;
                            cmdid = 320004;
                            m.WriteLogInRichedit(Color.Black, ckCurrentUnblance.Text + "......");
                            // Scaled by 100 into a uint like case 0. The control caps it at 50.00,
                            // which sends 5000.
                            packdata = ((uint)(numCurrentUnblance.Value * (decimal)100)).ToString();
                            break;
                        case 5:
                            if (!ckCurrentUnblanceTime.Checked) continue;
                            cmdid = 320011;
                            m.WriteLogInRichedit(Color.Black, ckCurrentUnblanceTime.Text + "......");
                            packdata = numCurrentUnblanceTime.Value.ToString();
                            break;
                        case 6:
                            if (!ckClockTimeShiftLimit.Checked) continue;
                            cmdid = 320017;
                            m.WriteLogInRichedit(Color.Black, ckClockTimeShiftLimit.Text + "......");
                            packdata = numClockTimeShiftLimit.Value.ToString();
                            break;
                        case 7:
                            if (!ckThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320018;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForUnderVoltage.Text + "......");
                            // From here, the percent rows cast to ushort. A decimal-to-ushort cast
                            // throws OverflowException above 65535, so a control value above
                            // 655.35 ends the session instead of writing. For example, 90.00 sends
                            // 9000.
                            packdata = ((ushort)(numThresholdForUnderVoltage.Value * 100)).ToString();
                            break;
                        case 8:
                            if (!ckTimeThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320019;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForUnderVoltage.Text + "......");
                            packdata = numTimeThresholdForUnderVoltage.Value.ToString();
                            break;
                        case 9:
                            if (!ckThresholdForOverVoltage.Checked) continue;
                            cmdid = 320020;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForOverVoltage.Text + "......");
                            packdata = ((ushort)(numThresholdForOverVoltage.Value * 100)).ToString();
                            break;
                        case 10:
                            if (!ckTimeThresholdForOverVoltage.Checked) continue;
                            cmdid = 320021;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForOverVoltage.Text + "......");
                            packdata = numTimeThresholdForOverVoltage.Value.ToString();
                            break;
                        case 11:
                            if (!ckThresholdForLossVoltage.Checked) continue;
                            cmdid = 320022;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForLossVoltage.Text + "......");
                            packdata = ((ushort)(numThresholdForLossVoltage.Value * 100)).ToString();
                            break;
                        case 12:
                            if (!ckTimeThresholdForLossVoltage.Checked) continue;
                            cmdid = 320023;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForLossVoltage.Text + "......");
                            packdata = numTimeThresholdForLossVoltage.Value.ToString();
                            break;
                        case 13:
                            if (!ckThresholdForLoadTangent.Checked) continue;
                            cmdid = 320024;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForLoadTangent.Text + "......");
                            // The load tangent is scaled by 1000, so 0.500 sends 500. Values above
                            // 65.535 make the ushort cast throw.
                            packdata = ((ushort)(numThresholdForLoadTangent.Value * (decimal)1000)).ToString();
                            break;
                        case 14:
                            if (!ckTimeThresholdForLoadTangent.Checked) continue;
                            cmdid = 320025;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForLoadTangent.Text + "......");
                            packdata = numTimeThresholdForLoadTangent.Value.ToString();
                            break;
                        case 15:
                            if (!ckThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320026;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForVoltageInterrupt.Text + "......");
                            packdata = ((ushort)(numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            break;
                        case 16:
                            if (!ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320027;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageInterrupt.Text + "......");
                            packdata = numTimeThresholdForVoltageInterrupt.Value.ToString();
                            break;
                        case 17:
                            if (!ckThresholdForOverCurrent.Checked) continue;
                            cmdid = 320028;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForOverCurrent.Text + "......");
                            packdata = ((ushort)(numThresholdForOverCurrent.Value * 100)).ToString();
                            break;
                        case 18:
                            if (!ckTimeThresholdForOverCurrent.Checked) continue;
                            cmdid = 320029;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForOverCurrent.Text + "......");
                            packdata = numTimeThresholdForOverCurrent.Value.ToString();
                            break;
                        case 19:
                            if (!ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320030;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            packdata = ((ushort)(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            break;
                        case 20:
                            if (!ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320031;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            packdata = numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            break;
                        case 21:
                            if (!ckSteadyDeviationOfFrequency.Checked) continue;
                            cmdid = 320032;
                            m.WriteLogInRichedit(Color.Black, ckSteadyDeviationOfFrequency.Text + "......");
                            packdata = ((ushort)(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 22:
                            if (!ckPlusDeviationOfFrequency.Checked) continue;
                            cmdid = 320033;
                            m.WriteLogInRichedit(Color.Black, ckPlusDeviationOfFrequency.Text + "......");
                            packdata = ((ushort)(numPlusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 23:
                            if (!ckMinusDeviationOfFrequency.Checked) continue;
                            cmdid = 320034;
                            m.WriteLogInRichedit(Color.Black, ckMinusDeviationOfFrequency.Text + "......");
                            packdata = ((ushort)(numMinusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 24:
                            if (!ckThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320002;
                            m.WriteLogInRichedit(Color.Black, ckThresholdForSequenceReverse.Text + "......");
                            packdata = ((ushort)(numThresholdForSequenceReverse.Value * 100)).ToString();
                            break;
                        case 25:
                            if (!ckTimeThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320009;
                            m.WriteLogInRichedit(Color.Black, ckTimeThresholdForSequenceReverse.Text + "......");
                            // The sequence-reverse time is also cast to ushort. Its control stops
                            // at 9999, inside that range.
                            packdata = ((ushort)numTimeThresholdForSequenceReverse.Value).ToString();
                            break;
                        case 26:
                            if (!ckTimesForVoltage.Checked) continue;
                            cmdid = 320039;
                            m.WriteLogInRichedit(Color.Black, ckTimesForVoltage.Text + "......");
                            // The counters are sent unscaled; their controls stop at 65535.
                            packdata = numTimesForVoltage.Value.ToString();
                            break;
                        case 27:
                            if (!ckTimesForCurrent.Checked) continue;
                            cmdid = 320040;
                            m.WriteLogInRichedit(Color.Black, ckTimesForCurrent.Text + "......");
                            packdata = numTimesForCurrent.Value.ToString();
                            break;
                        case 28:
                            if (!ckTimeForMagnetic.Checked) continue;
                            cmdid = 320041;
                            m.WriteLogInRichedit(Color.Black, ckTimeForMagnetic.Text + "......");
                            packdata = numTimeForMagnetic.Value.ToString();
                            break;
                        case 29:
                            if (!ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            m.WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            // Each phase row is built as two elements joined by '&', with the up
                            // value first. Each element is 06, the DLMS double-long-unsigned tag,
                            // followed by eight uppercase hex digits. Up 50 and down 0 give
                            // 0600000032&0600000000.
                            packdata = "06" + ((uint)numPhaseL1Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL1Thresholds_down.Value).ToString("X8");
                            break;
                        case 30:
                            if (!ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            m.WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            packdata = "06" + ((uint)numPhaseL2Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL2Thresholds_down.Value).ToString("X8");
                            break;
                        case 31:
                            if (!ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            m.WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            packdata = "06" + ((uint)numPhaseL3Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL3Thresholds_down.Value).ToString("X8");
                            break;
                    }

                    // Uses the same lookup as reading; a missing row skips the item after its
                    // caption has been logged.
                    strResult = "Select * From Command_UZ Where CmdID={0}";
                    strResult = string.Format(strResult, cmdid);
                    DataTable dt = database.GetTable(strResult);
                    if (dt.Rows.Count == 0) continue;
                    // DataType tells PackDlmsFormatData how to encode packdata. Convert.ToInt16
                    // throws on empty or non-numeric column text.
                    int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    // Uses the same dotted-decimal to hex conversion as the read handler.
                    strResult = dt.Rows[0]["Obis"].ToString();
                    string ccc = strResult;
                    string[] _ststr = ccc.Split('.');
                    strResult = "";
                    for (int j = 0; j < _ststr.Length; j++)
                        strResult += Convert.ToByte(_ststr[j]).ToString("X2");

                    cmdcode = dt.Rows[0]["ClassID"].ToString() + strResult + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN from the row is handed to WriteOrAction, so the table, not this
                    // form, sets the mode for each command.
                    protocol.WriteOrAction = (int)Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = cmdcode;
                    // The meter receives the packed form, not packdata itself.
                    protocol.WriteData = format.PackDlmsFormatData(packdata, type);
                    // Write reports success as a bool. On false, the protocol's ReturnErrorInfo is
                    // logged and the loop continues with the next item.
                    bool isSuccess = protocol.Write();
                    if (!isSuccess)
                    {
                        m.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    m.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Runs on every exit, as in the read handler: the meter is reset and the port
                // closed, then the button and cursor are restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 导出CFG
        /// <summary>
        /// Builds a configuration list from the ticked items without contacting the meter. The
        /// first entry is the form title, and each item adds a line holding its command code,
        /// DataType-packed value, caption and Write_YN number, separated by '*'. The list goes to
        /// CfgFile.Save only after every item has been processed. Value scaling matches the write
        /// handler case for case.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                // There is no catch block, so an overflowing cast or a bad table row ends the
                // handler with the cursor restored and nothing saved.
                this.Cursor = Cursors.WaitCursor;

                ArrayList data = new ArrayList();
                string strResult = string.Empty;
                string cmdcode = string.Empty;
                string packdata = string.Empty;

                // The header line starts with # and carries the localized form title.
                data.Add("#" + this.Text);

                // Caption of the current item, written as the fourth field of its line.
                string str1 = "";
                for (int i = 0; i < 32; i++)
                {
                    Application.DoEvents();
                    // Returning here skips CfgFile.Save, so nothing from this run is written.
                    if (stop) return;

                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckCurrentReverse.Checked) continue;
                            cmdid = 320000;
                            // Scaling matches the write handler, so an exported value equals what
                            // Write would send: 1.50 becomes 150.
                            packdata = ((uint)(numCurrentReverse.Value * (decimal)100)).ToString();
                            str1 = ckCurrentReverse.Text;
                            break;
                        case 1:
                            if (!ckCurrentReverseTime.Checked) continue;
                            cmdid = 320007;
                            packdata = numCurrentReverseTime.Value.ToString();
                            str1 = ckCurrentReverseTime.Text;
                            break;
                        case 2:
                            if (!ckOverTemperature.Checked) continue;
                            cmdid = 320001;
                            // Temperature is scaled by 10, as in writing: 85.5 becomes 855.
                            packdata = ((uint)(numOverTemperature.Value * (decimal)10)).ToString();
                            str1 = ckOverTemperature.Text;
                            break;
                        case 3:
                            if (!ckOverTemperatureTime.Checked) continue;
                            cmdid = 320008;
                            packdata = numOverTemperatureTime.Value.ToString();
                            str1 = ckOverTemperatureTime.Text;
                            break;
                        case 4:
                            if (!ckCurrentUnblance.Checked) continue;
                            cmdid = 320004;
                            packdata = ((uint)(numCurrentUnblance.Value * (decimal)100)).ToString();
                            str1 = ckCurrentUnblance.Text;
                            break;
                        case 5:
                            if (!ckCurrentUnblanceTime.Checked) continue;
                            cmdid = 320011;
                            packdata = numCurrentUnblanceTime.Value.ToString();
                            str1 = ckCurrentUnblanceTime.Text;
                            break;
                        case 6:
                            if (!ckClockTimeShiftLimit.Checked) continue;
                            cmdid = 320017;
                            packdata = numClockTimeShiftLimit.Value.ToString();
                            str1 = ckClockTimeShiftLimit.Text;
                            break;
                        case 7:
                            if (!ckThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320018;
                            // These ushort casts throw OverflowException above 655.35, as in
                            // writing, which ends the export before anything is saved.
                            packdata = ((ushort)(numThresholdForUnderVoltage.Value * 100)).ToString();
                            str1 = ckThresholdForUnderVoltage.Text;
                            break;
                        case 8:
                            if (!ckTimeThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320019;
                            packdata = numTimeThresholdForUnderVoltage.Value.ToString();
                            str1 = ckTimeThresholdForUnderVoltage.Text;
                            break;
                        case 9:
                            if (!ckThresholdForOverVoltage.Checked) continue;
                            cmdid = 320020;
                            packdata = ((ushort)(numThresholdForOverVoltage.Value * 100)).ToString();
                            str1 = ckThresholdForOverVoltage.Text;
                            break;
                        case 10:
                            if (!ckTimeThresholdForOverVoltage.Checked) continue;
                            cmdid = 320021;
                            packdata = numTimeThresholdForOverVoltage.Value.ToString();
                            str1 = ckTimeThresholdForOverVoltage.Text;
                            break;
                        case 11:
                            if (!ckThresholdForLossVoltage.Checked) continue;
                            cmdid = 320022;
                            packdata = ((ushort)(numThresholdForLossVoltage.Value * 100)).ToString();
                            str1 = ckThresholdForLossVoltage.Text;
                            break;
                        case 12:
                            if (!ckTimeThresholdForLossVoltage.Checked) continue;
                            cmdid = 320023;
                            packdata = numTimeThresholdForLossVoltage.Value.ToString();
                            str1 = ckTimeThresholdForLossVoltage.Text;
                            break;
                        case 13:
                            if (!ckThresholdForLoadTangent.Checked) continue;
                            cmdid = 320024;
                            // The load tangent is scaled by 1000, so 0.500 becomes 500.
                            packdata = ((ushort)(numThresholdForLoadTangent.Value * (decimal)1000)).ToString();
                            str1 = ckThresholdForLoadTangent.Text;
                            break;
                        case 14:
                            if (!ckTimeThresholdForLoadTangent.Checked) continue;
                            cmdid = 320025;
                            packdata = numTimeThresholdForLoadTangent.Value.ToString();
                            str1 = ckTimeThresholdForLoadTangent.Text;
                            break;
                        case 15:
                            if (!ckThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320026;
                            packdata = ((ushort)(numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            str1 = ckThresholdForVoltageInterrupt.Text;
                            break;
                        case 16:
                            if (!ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320027;
                            packdata = numTimeThresholdForVoltageInterrupt.Value.ToString();
                            str1 = ckTimeThresholdForVoltageInterrupt.Text;
                            break;
                        case 17:
                            if (!ckThresholdForOverCurrent.Checked) continue;
                            cmdid = 320028;
                            packdata = ((ushort)(numThresholdForOverCurrent.Value * 100)).ToString();
                            str1 = ckThresholdForOverCurrent.Text;
                            break;
                        case 18:
                            if (!ckTimeThresholdForOverCurrent.Checked) continue;
                            cmdid = 320029;
                            packdata = numTimeThresholdForOverCurrent.Value.ToString();
                            str1 = ckTimeThresholdForOverCurrent.Text;
                            break;
                        case 19:
                            if (!ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320030;
                            packdata = ((ushort)(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            str1 = ckThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 20:
                            if (!ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320031;
                            packdata = numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            str1 = ckTimeThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 21:
                            if (!ckSteadyDeviationOfFrequency.Checked) continue;
                            cmdid = 320032;
                            packdata = ((ushort)(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            str1 = ckSteadyDeviationOfFrequency.Text;
                            break;
                        case 22:
                            if (!ckPlusDeviationOfFrequency.Checked) continue;
                            cmdid = 320033;
                            packdata = ((ushort)(numPlusDeviationOfFrequency.Value * 100)).ToString();
                            str1 = ckPlusDeviationOfFrequency.Text;
                            break;
                        case 23:
                            if (!ckMinusDeviationOfFrequency.Checked) continue;
                            cmdid = 320034;
                            packdata = ((ushort)(numMinusDeviationOfFrequency.Value * 100)).ToString();
                            str1 = ckMinusDeviationOfFrequency.Text;
                            break;
                        case 24:
                            if (!ckThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320002;
                            packdata = ((ushort)(numThresholdForSequenceReverse.Value * 100)).ToString();
                            str1 = ckThresholdForSequenceReverse.Text;
                            break;
                        case 25:
                            if (!ckTimeThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320009;
                            // The sequence-reverse time is cast to ushort here too, matching the
                            // write path.
                            packdata = ((ushort)numTimeThresholdForSequenceReverse.Value).ToString();
                            str1 = ckTimeThresholdForSequenceReverse.Text;
                            break;
                        case 26:
                            if (!ckTimesForVoltage.Checked) continue;
                            cmdid = 320039;
                            packdata = numTimesForVoltage.Value.ToString();
                            str1 = ckTimesForVoltage.Text;
                            break;
                        case 27:
                            if (!ckTimesForCurrent.Checked) continue;
                            cmdid = 320040;
                            packdata = numTimesForCurrent.Value.ToString();
                            str1 = ckTimesForCurrent.Text;
                            break;
                        case 28:
                            if (!ckTimeForMagnetic.Checked) continue;
                            cmdid = 320041;
                            packdata = numTimeForMagnetic.Value.ToString();
                            str1 = ckTimeForMagnetic.Text;
                            break;
                        case 29:
                            if (!ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            // The export packs the upper value first and the lower value second,
                            // as the write path above does.
                            packdata = "06" + ((uint)numPhaseL1Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL1Thresholds_down.Value).ToString("X8");
                            str1 = ckPhaseL1Thresholds.Text;
                            break;
                        case 30:
                            if (!ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            packdata = "06" + ((uint)numPhaseL2Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL2Thresholds_down.Value).ToString("X8");
                            str1 = ckPhaseL2Thresholds.Text;
                            break;
                        case 31:
                            if (!ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            // Same up-then-down element order as the L1 line.
                            packdata = "06" + ((uint)numPhaseL3Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL3Thresholds_down.Value).ToString("X8");
                            str1 = ckPhaseL3Thresholds.Text;
                            break;
                    }

                    strResult = "Select * From Command_UZ Where CmdID={0}";
                    strResult = string.Format(strResult, cmdid);
                    DataTable dt = database.GetTable(strResult);
                    // Items with no Command_UZ row are left out of the list without any notice.
                    if (dt.Rows.Count == 0) continue;

                    // DataType is read before the Obis conversion; a non-numeric value throws and
                    // ends the export.
                    int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strResult = dt.Rows[0]["Obis"].ToString();
                    string ccc = strResult;
                    string[] _ststr = ccc.Split('.');
                    strResult = "";
                    for (int j = 0; j < _ststr.Length; j++)
                        strResult += Convert.ToByte(_ststr[j]).ToString("X2");

                    cmdcode = dt.Rows[0]["ClassID"].ToString() + strResult + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN is kept as the last field of the line, so the saved entry records
                    // the same mode Write would use.
                    int strAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                    // Uses the same PackDlmsFormatData encoding as Write, so the list holds the
                    // packed string Write would send.
                    packdata = format.PackDlmsFormatData(packdata, type);
                    // Line layout is #*command code*packed value*caption*Write_YN. The caption is
                    // the localized checkbox text, so any '*' inside it would appear as an extra
                    // separator.
                    data.Add("#" + "*" + cmdcode + "*" + packdata + "*" + str1 + "*" + strAction);
                }


                // Every line is collected before this call, so an exception earlier in the loop
                // saves nothing.
                CfgFile cf = new CfgFile();
                cf.Save(data);
            }
            finally
            {
                // Restores the cursor on every exit, including the stop return and any exception.
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        //全选
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Walks only the direct children of gbMeterPara, which holds every item checkbox and
            // ckAll itself.
            foreach (Control ctrl in gbMeterPara.Controls)
            {
                CheckBox ck = ctrl as CheckBox;
                // Hidden rows are skipped, so this handler never ticks the phase, frequency,
                // voltage-interrupt, loss-voltage threshold or clock-shift items. ckAll itself
                // passes this test, but setting it to its own value changes nothing and raises no
                // second event.
                if (ck == null || ck.Visible == false) continue;
                // Unticking ckAll clears every visible item checkbox in the same pass.
                ck.Checked = ckAll.Checked;
            }
        }

    }
}
