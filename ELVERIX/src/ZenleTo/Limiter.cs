    /*
     * A WinForms dialog that reads, writes and exports eleven limiter settings of a meter: power,
     * current and voltage thresholds with their over and under durations, plus two magnetic-field
     * durations. Each of the three buttons walks the same index from 0 to 10 and skips items whose
     * checkbox is cleared. For each remaining item it looks up one row of the Command_UZ table by
     * a fixed command ID and builds a DLMS command string from its ClassID, its OBIS code as hex
     * and its Attribute. Reading decodes the meter's reply and scales it into the controls.
     * Writing scales the control values up, packs them and sends them. Exporting packs the same
     * values into text lines for CfgFile, without any serial traffic. The group checkboxes cascade
     * their state down to the item checkboxes that decide which indices run.
     */
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using IniFiles;
    using Protocol;
    using Database;
    using System.Collections;
namespace ELVERIX.ZenleTo
{

    /// <summary>
    /// The translated texts are applied by the Load handler, not by the constructor, so control
    /// texts are still the designer defaults until the form loads.
    /// </summary>
    public class Limiter : Form
    {
        /// <summary>
        /// Master checkbox. It only sets the four group checkboxes, and their own CheckedChanged
        /// handlers then set the item checkboxes.
        /// </summary>
        private CheckBox ckAll;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        /// <summary>
        /// Group checkbox over groupBox1, which holds the power items (indices 0 to 2).
        /// </summary>
        private CheckBox ckPhaseL1Thresholds;
        /// <summary>
        /// Group checkbox over groupBox4, which holds the two magnetic-field items (indices 9 and
        /// 10). Its handler is ckAmbientTemperature_CheckedChanged.
        /// </summary>
        private CheckBox ckmagneticFieldImpact;
        /// <summary>
        /// Group checkbox over groupBox3, which holds the voltage items (indices 6 to 8).
        /// </summary>
        private CheckBox ckPhaseL3Thresholds;
        /// <summary>
        /// Group checkbox over groupBox2, which holds the current items (indices 3 to 5).
        /// </summary>
        private CheckBox ckPhaseL2Thresholds;
        private GroupBox groupBox1;
        private CheckBox ckThresholdActive_power;
        /// <summary>
        /// Power threshold in kW with three decimals. It crosses the link as the control value
        /// times 1000, so 20.000 kW becomes 20000.
        /// </summary>
        private NumericUpDown numThresholdNormal_power;
        private CheckBox ckUnderThreshold_power;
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
        /// Voltage threshold with two decimals. It crosses the link as the control value times 100,
        /// so 250 becomes 25000.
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
        /// Current threshold with two decimals. It crosses the link as the control value times 100,
        /// so 80.25 becomes 8025.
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
        /// Supplies every translated text, including the log messages and the error texts keyed by
        /// the protocol's error info.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Decodes DLMS replies in the read path and packs values into DLMS format in the write and
        /// export paths.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Reset to false at the start of read and write, and checked before each item. If it is
        /// true, the loop returns early and the finally block still releases the port.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Source of the Command_UZ rows that give each command ID its ClassID, Obis, Attribute,
        /// DataType and Write_YN values.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Kept as a plain Form. Every log call casts it back to Main_ZenleTo,
        /// so the constructor only accepts that type.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// canread and canwrite set the initial Enabled state of the read and write buttons. Export
        /// is not gated by either flag.
        /// </summary>
        public Limiter(Main_ZenleTo m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Sets the form title, the buttons, the group and item checkboxes and the unit labels from
        /// language keys. The three item checkboxes of the power, current and voltage groups share
        /// the same keys, so they show the same text in each group.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("Limiter");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            ckPhaseL1Thresholds.Text = lang.GetLanguage("PhaseL1Thresholds");
            ckPhaseL2Thresholds.Text = lang.GetLanguage("PhaseL2Thresholds");
            ckPhaseL3Thresholds.Text = lang.GetLanguage("PhaseL3Thresholds");

            ckThresholdActive_power.Text = lang.GetLanguage("ThresholdActive");
            ckOverThreshold_power.Text = lang.GetLanguage("OverThreshold");
            ckUnderThreshold_power.Text = lang.GetLanguage("UnderThreshold");
            ckThresholdActive_current.Text = lang.GetLanguage("ThresholdActive");
            ckOverThreshold_current.Text = lang.GetLanguage("OverThreshold");
            ckUnderThreshold_current.Text = lang.GetLanguage("UnderThreshold");
            ckThresholdActive_voltage.Text = lang.GetLanguage("ThresholdActive");
            ckOverThreshold_voltage.Text = lang.GetLanguage("OverThreshold");
            ckUnderThreshold_voltage.Text = lang.GetLanguage("UnderThreshold");

            ckmagneticFieldImpact.Text = lang.GetLanguage("MagneticFieldImpact");
            ckOverThreshold_mag.Text = lang.GetLanguage("OverThreshold");
            ckUnderThreshold_mag.Text = lang.GetLanguage("UnderThreshold");

            label12.Text = lang.GetLanguage("unit_kW");
            label2.Text = lang.GetLanguage("unit_s");
            label3.Text = lang.GetLanguage("unit_s");
            label4.Text = lang.GetLanguage("unit_s");
            label5.Text = lang.GetLanguage("unit_s");
            label7.Text = lang.GetLanguage("unit_s");
            label8.Text = lang.GetLanguage("unit_s");
            label10.Text = lang.GetLanguage("unit_s");
            label11.Text = lang.GetLanguage("unit_s");

            label14.Text = lang.GetLanguage("unit_V");
        }
        /// <summary>
        /// Wired to the form's Load event, so translation happens once the form is about to be
        /// shown.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        /// <summary>
        /// Reads the checked limiter items from the meter into the controls. A failure on one item
        /// is logged and the loop moves on to the next item.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            // Serial and addressing settings are reread from sys.cfg in the startup folder on
            // every click, so edits to that file take effect without reopening the form.
            ifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = ifile.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws FormatException on a non-numeric entry. This happens before
            // the try block, so the cursor and button are not touched yet.
            int baud = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));
            string meterno = ifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ifile.ReadStrValue("Config", "PriAddr", "17");
            string seconaddr = ifile.ReadStrValue("Config", "MeterAddr", "");
            string password = ifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            // Both addresses are left-padded to two characters: "5" becomes "05" and an empty
            // secondary address becomes "00". The default primary address "17" passes through
            // unchanged.
            protocol.SetPara(priaddr.PadLeft(2, '0'), seconaddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            // HLSkey is cleared, and the password from sys.cfg is the only credential set on the
            // protocol object.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;
            string retstr = "";
            try
            {
                // The button stays disabled while the loop runs, and DoEvents keeps the window
                // responsive. The finally block turns it back on.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the protocol's error info, shows retstr in a dialog and
                // returns. The finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref retstr))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retstr));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string meterCmd = string.Empty;
                // Index j ties each item to a checkbox, a command ID and, in the second switch
                // below, a target control and scale. The same mapping appears in the write and
                // export handlers and must stay aligned in all three places.
                for (int j = 0; j < 11; j++)
                {
                    // Lets the UI process pending messages between items, which is also the only
                    // point where a change to stop can be seen.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (j)
                    {
                        case 0:
                            // An unchecked item is skipped before anything is logged for it.
                            if (!ckThresholdActive_power.Checked) continue;
                            cmdID = 300056;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckThresholdActive_power.Text + "......");
                            break;
                        case 1:
                            if (!ckOverThreshold_power.Checked) continue;
                            cmdID = 300058;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckOverThreshold_power.Text + "......");
                            break;
                        case 2:
                            if (!ckUnderThreshold_power.Checked) continue;
                            cmdID = 300059;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_power.Text + "......");
                            break;
                        case 3:
                            if (!ckThresholdActive_current.Checked) continue;
                            cmdID = 300060;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckThresholdActive_current.Text + "......");
                            break;
                        case 4:
                            if (!ckOverThreshold_current.Checked) continue;
                            cmdID = 300062;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckOverThreshold_current.Text + "......");
                            break;
                        case 5:
                            if (!ckUnderThreshold_current.Checked) continue;
                            cmdID = 300063;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_current.Text + "......");
                            break;
                        case 6:
                            if (!ckThresholdActive_voltage.Checked) continue;
                            cmdID = 300064;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckThresholdActive_voltage.Text + "......");
                            break;
                        case 7:
                            if (!ckOverThreshold_voltage.Checked) continue;
                            cmdID = 300066;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckOverThreshold_voltage.Text + "......");
                            break;
                        case 8:
                            if (!ckUnderThreshold_voltage.Checked) continue;
                            cmdID = 300067;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_voltage.Text + "......");
                            break;
                        case 9:
                            if (!ckOverThreshold_mag.Checked) continue;
                            cmdID = 300070;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckOverThreshold_mag.Text + "......");
                            break;
                        case 10:
                            if (!ckUnderThreshold_mag.Checked) continue;
                            cmdID = 300071;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_mag.Text + "......");
                            break;
                    }
                    // cmdID is always set here, because the switch assigns it for every j from 0
                    // to 10 or skips the item. The ID is an integer formatted into the query text.
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = String.Format(sql, cmdID);
                    DataTable dtcmd = database.GetTable(sql);
                    // A command ID without a row is skipped silently. Its "......" log line is
                    // then left without a Success or Failure ending.
                    if (dtcmd.Rows.Count == 0)
                    {
                        continue;
                    }
                    // The Obis value is dot-separated decimal bytes. Each byte becomes two hex
                    // digits, so "1.0.1.8.0.255" becomes "0100010800FF". A part above 255 or not
                    // numeric makes Convert.ToByte throw.
                    sql = dtcmd.Rows[0]["Obis"].ToString();
                    string[] obis = sql.Split(new char[1] { '.' });
                    sql = "";
                    for (int i = 0; i < obis.Length; i++)
                        sql += (Convert.ToByte(obis[i])).ToString("X2");
                    // The command string is ClassID, then the hex OBIS, then Attribute, joined as
                    // text with no separators.
                    meterCmd = dtcmd.Rows[0]["ClassID"].ToString() + sql + dtcmd.Rows[0]["Attribute"].ToString();
                    protocol.MeterCmd = meterCmd;

                    retstr = protocol.Read();
                    // A null or empty reply counts as failure and the protocol's error info is
                    // logged. The control keeps its previous value.
                    if (retstr == "" || retstr == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (j)
                        {
                            case 0:
                                // The threshold items are divided back by their scale. For power,
                                // a raw 20000 divided by 1000 gives 20 kW. The result goes to Text
                                // rather than Value.
                                numThresholdNormal_power.Text = (Convert.ToUInt32(format.GetDetailData_DLMS(retstr)) / 1000.0M).ToString();
                                break;
                            case 1:
                                // Duration items are assigned unscaled. A decoded value above the
                                // control's Maximum of 999999 makes the Value setter throw
                                // ArgumentOutOfRangeException, which ends the loop through the
                                // finally block.
                                numOverThreshold_power.Value = Convert.ToUInt32(format.GetDetailData_DLMS(retstr));
                                break;
                            case 2:
                                numUnderThreshold_power.Value = Convert.ToUInt32(format.GetDetailData_DLMS(retstr));
                                break;
                            case 3:
                                // Current is divided by 100, so a raw 8025 shows as 80.25.
                                numThresholdNormal_current.Text = (Convert.ToUInt32(format.GetDetailData_DLMS(retstr)) / 100.0M).ToString();
                                break;
                            case 4:
                                numOverThreshold_current.Value = Convert.ToUInt32(format.GetDetailData_DLMS(retstr));
                                break;
                            case 5:
                                numUnderThreshold_current.Value = Convert.ToUInt32(format.GetDetailData_DLMS(retstr));
                                break;
                            case 6:
                                // Voltage is divided by 100, so a raw 25000 shows as 250.
                                numThresholdNormal_voltage.Text = (Convert.ToUInt32(format.GetDetailData_DLMS(retstr)) / 100.0M).ToString();
                                break;
                            case 7:
                                numOverThreshold_voltage.Value = Convert.ToUInt32(format.GetDetailData_DLMS(retstr));
                                break;
                            case 8:
                                numUnderThreshold_voltage.Value = Convert.ToUInt32(format.GetDetailData_DLMS(retstr));
                                break;
                            case 9:
                                numOverThreshold_mag.Value = Convert.ToUInt32(format.GetDetailData_DLMS(retstr));
                                break;
                            case 10:
                                numUnderThreshold_mag.Value = Convert.ToUInt32(format.GetDetailData_DLMS(retstr));
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit: success, handshake failure, stop or exception. The meter is
                // reset before the port is closed, and the cursor and button are restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Writes the checked limiter items from the controls to the meter. Apart from the value
        /// packing and the write call, it follows the same configuration, handshake and item path
        /// as the read handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = ifile.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));
            // Same settings block as the read handler. A change to the serial setup has to be made
            // in both places.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));
            string meterno = ifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ifile.ReadStrValue("Config", "PriAddr", "17");
            string seconaddr = ifile.ReadStrValue("Config", "MeterAddr", "");
            string password = ifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            protocol.SetPara(priaddr.PadLeft(2, '0'), seconaddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;
            string retstr = "";
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref retstr))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retstr));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string meterCmd = string.Empty;
                // val holds the decimal text of the scaled value for the current item before it is
                // packed.
                string val = string.Empty;
                for (int j = 0; j < 11; j++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdID = 0;
                    switch (j)
                    {
                        case 0:
                            if (!ckThresholdActive_power.Checked) continue;
                            cmdID = 300056;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckThresholdActive_power.Text + "......");
                            // Multiplying by 1000 and casting to uint turns 20.5 kW into 20500.
                            // The control's three decimals mean nothing is lost to truncation.
                            val = ((uint)(numThresholdNormal_power.Value * 1000)).ToString();
                            break;
                        case 1:
                            if (!ckOverThreshold_power.Checked) continue;
                            cmdID = 300058;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckOverThreshold_power.Text + "......");
                            // Durations are sent as whole numbers, because the cast drops any
                            // fraction.
                            val = ((uint)numOverThreshold_power.Value).ToString();
                            break;
                        case 2:
                            if (!ckUnderThreshold_power.Checked) continue;
                            cmdID = 300059;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_power.Text + "......");
                            val = ((uint)numUnderThreshold_power.Value).ToString();
                            break;
                        case 3:
                            if (!ckThresholdActive_current.Checked) continue;
                            cmdID = 300060;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckThresholdActive_current.Text + "......");
                            // A current of 80.25 becomes 8025 after multiplying by 100.
                            val = ((uint)(numThresholdNormal_current.Value * 100)).ToString();
                            break;
                        case 4:
                            if (!ckOverThreshold_current.Checked) continue;
                            cmdID = 300062;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckOverThreshold_current.Text + "......");
                            val = ((uint)numOverThreshold_current.Value).ToString();
                            break;
                        case 5:
                            if (!ckUnderThreshold_current.Checked) continue;
                            cmdID = 300063;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_current.Text + "......");
                            val = ((uint)numUnderThreshold_current.Value).ToString();
                            break;
                        case 6:
                            if (!ckThresholdActive_voltage.Checked) continue;
                            cmdID = 300064;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckThresholdActive_voltage.Text + "......");
                            // A voltage of 250 becomes 25000 after multiplying by 100.
                            val = ((uint)(numThresholdNormal_voltage.Value * 100)).ToString();
                            break;
                        case 7:
                            if (!ckOverThreshold_voltage.Checked) continue;
                            cmdID = 300066;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckOverThreshold_voltage.Text + "......");
                            val = ((uint)numOverThreshold_voltage.Value).ToString();
                            break;
                        case 8:
                            if (!ckUnderThreshold_voltage.Checked) continue;
                            cmdID = 300067;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_voltage.Text + "......");
                            val = ((uint)numUnderThreshold_voltage.Value).ToString();
                            break;
                        case 9:
                            if (!ckOverThreshold_mag.Checked) continue;
                            cmdID = 300070;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckOverThreshold_mag.Text + "......");
                            val = ((uint)numOverThreshold_mag.Value).ToString();
                            break;
                        case 10:
                            if (!ckUnderThreshold_mag.Checked) continue;
                            cmdID = 300071;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckUnderThreshold_mag.Text + "......");
                            val = ((uint)numUnderThreshold_mag.Value).ToString();
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = String.Format(sql, cmdID);
                    DataTable dtcmd = database.GetTable(sql);
                    // A command ID with no row is skipped, as in the read handler, after its
                    // "......" text has been logged.
                    if (dtcmd.Rows.Count == 0)
                    {
                        continue;
                    }
                    int datatype = 0;
                    // DataType in the row decides how PackDlmsFormatData encodes the value. A
                    // non-numeric entry makes Convert.ToInt16 throw.
                    datatype = Convert.ToInt16(dtcmd.Rows[0]["DataType"].ToString());
                    sql = dtcmd.Rows[0]["Obis"].ToString();
                    string[] obis = sql.Split(new char[1] { '.' });
                    sql = "";
                    for (int i = 0; i < obis.Length; i++)
                        sql += (Convert.ToByte(obis[i])).ToString("X2");

                    meterCmd = dtcmd.Rows[0]["ClassID"].ToString() + sql + dtcmd.Rows[0]["Attribute"].ToString();
                    // Write_YN from the same row is handed to the protocol as its WriteOrAction
                    // value.
                    protocol.WriteOrAction = Convert.ToInt16(dtcmd.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = meterCmd;
                    // The decimal text is packed according to the row's DataType before Write
                    // sends it with MeterCmd.
                    protocol.WriteData = format.PackDlmsFormatData(val, datatype);
                    // Write returns false on failure. The error is logged and the loop goes on to
                    // the next checked item.
                    bool ret_b = protocol.Write();
                    if (!ret_b)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Same cleanup as the read handler: reset the meter, close the port, restore the
                // cursor and re-enable the write button.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Builds a settings list from the checked items and their current control values, with the
        /// same scaling and packing as the write handler. It never opens the serial port.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The first entry is "#" followed by the form title, so after translation the
                // header is in the current language.
                ArrayList SetArray = new ArrayList();
                string meterCmd = string.Empty;
                string val = string.Empty;
                SetArray.Add("#" + this.Text);
                string strcmd = "";
                for (int j = 0; j < 11; j++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    // Export never resets stop. Its last value from a read or write decides
                    // whether this loop returns early.
                    if (stop) return;
                    int cmdID = 0;
                    // strdisplay carries the item's checkbox text into the exported line as its
                    // label.
                    string strdisplay = "";
                    switch (j)
                    {
                        case 0:
                            if (!ckThresholdActive_power.Checked) continue;
                            cmdID = 300056;
                            // Same scaling as in the write handler: power times 1000, current and
                            // voltage times 100, durations unscaled.
                            val = ((uint)(numThresholdNormal_power.Value * 1000)).ToString();
                            strdisplay = ckThresholdActive_power.Text;
                            break;
                        case 1:
                            if (!ckOverThreshold_power.Checked) continue;
                            cmdID = 300058;
                            val = ((uint)numOverThreshold_power.Value).ToString();
                            strdisplay = ckOverThreshold_power.Text;
                            break;
                        case 2:
                            if (!ckUnderThreshold_power.Checked) continue;
                            cmdID = 300059;
                            val = ((uint)numUnderThreshold_power.Value).ToString();
                            strdisplay = ckUnderThreshold_power.Text;
                            break;
                        case 3:
                            if (!ckThresholdActive_current.Checked) continue;
                            cmdID = 300060;
                            val = ((uint)(numThresholdNormal_current.Value * 100)).ToString();
                            strdisplay = ckThresholdActive_current.Text;
                            break;
                        case 4:
                            if (!ckOverThreshold_current.Checked) continue;
                            cmdID = 300062;
                            val = ((uint)numOverThreshold_current.Value).ToString();
                            strdisplay = ckOverThreshold_current.Text;
                            break;
                        case 5:
                            if (!ckUnderThreshold_current.Checked) continue;
                            cmdID = 300063;
                            val = ((uint)numUnderThreshold_current.Value).ToString();
                            strdisplay = ckUnderThreshold_current.Text;
                            break;
                        case 6:
                            if (!ckThresholdActive_voltage.Checked) continue;
                            cmdID = 300064;
                            val = ((uint)(numThresholdNormal_voltage.Value * 100)).ToString();
                            strdisplay = ckThresholdActive_voltage.Text;
                            break;
                        case 7:
                            if (!ckOverThreshold_voltage.Checked) continue;
                            cmdID = 300066;
                            val = ((uint)numOverThreshold_voltage.Value).ToString();
                            strdisplay = ckOverThreshold_voltage.Text;
                            break;
                        case 8:
                            if (!ckUnderThreshold_voltage.Checked) continue;
                            cmdID = 300067;
                            val = ((uint)numUnderThreshold_voltage.Value).ToString();
                            strdisplay = ckUnderThreshold_voltage.Text;
                            break;
                        case 9:
                            if (!ckOverThreshold_mag.Checked) continue;
                            cmdID = 300070;
                            val = ((uint)numOverThreshold_mag.Value).ToString();
                            strdisplay = ckOverThreshold_mag.Text;
                            break;
                        case 10:
                            if (!ckUnderThreshold_mag.Checked) continue;
                            cmdID = 300071;
                            val = ((uint)numUnderThreshold_mag.Value).ToString();
                            strdisplay = ckUnderThreshold_mag.Text;
                            break;
                    }
                    strcmd = "Select * From Command_UZ Where CmdID={0}";
                    strcmd = String.Format(strcmd, cmdID);
                    DataTable dtcmd = database.GetTable(strcmd);
                    // An item with no Command_UZ row is left out of the export without any
                    // message.
                    if (dtcmd.Rows.Count == 0)
                    {
                        continue;
                    }
                    int datatype = Convert.ToInt16(dtcmd.Rows[0]["DataType"].ToString());
                    strcmd = dtcmd.Rows[0]["Obis"].ToString();
                    string[] obis = strcmd.Split(new char[1] { '.' });
                    strcmd = "";
                    for (int i = 0; i < obis.Length; i++)
                        strcmd += (Convert.ToByte(obis[i])).ToString("X2");
                    // The command string is built the same way as in the read and write handlers:
                    // ClassID, hex OBIS, then Attribute.
                    meterCmd = dtcmd.Rows[0]["ClassID"].ToString() + strcmd + dtcmd.Rows[0]["Attribute"].ToString();
                    int yn = Convert.ToInt16(dtcmd.Rows[0]["Write_YN"].ToString());
                    // val is overwritten with its packed DLMS form, so the file stores the encoded
                    // value rather than the decimal text.
                    val = format.PackDlmsFormatData(val, datatype);
                    // Each entry has the layout "#*command*packed value*label*Write_YN", with "*"
                    // between the fields.
                    SetArray.Add("#*" + meterCmd + "*" + val + "*" + strdisplay + "*" + yn);//设置值
                }

                CfgFile cfgFile = new CfgFile();
                // The whole list, header included, is handed to CfgFile.Save after the loop. A
                // stop return inside the loop skips the save.
                cfgFile.Save(SetArray);//存配置参数
            }
            finally
            {
                // Only the cursor needs restoring here, because the export button is never
                // disabled.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Each group assignment raises that group's CheckedChanged only when its state actually
        /// changes, and that handler then sets the items inside the group.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckPhaseL1Thresholds.Checked = ckAll.Checked;
            ckPhaseL2Thresholds.Checked = ckAll.Checked;
            ckPhaseL3Thresholds.Checked = ckAll.Checked;
            ckmagneticFieldImpact.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Sets every visible checkbox in groupBox1 to this group's state. That includes
        /// ckPhaseL1Thresholds itself, which gets its own value back, so no extra event fires.
        /// Visible is false while the form is not shown, so nothing changes until it is displayed.
        /// </summary>
        private void ckPhaseL1Thresholds_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in groupBox1.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckPhaseL1Thresholds.Checked;
            }
        }

        /// <summary>
        /// Same cascade as for groupBox1, applied to the current items in groupBox2.
        /// </summary>
        private void ckPhaseL2Thresholds_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in groupBox2.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckPhaseL2Thresholds.Checked;
            }
        }

        /// <summary>
        /// Same cascade as for groupBox1, applied to the voltage items in groupBox3.
        /// </summary>
        private void ckPhaseL3Thresholds_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in groupBox3.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckPhaseL3Thresholds.Checked;
            }
        }

        /// <summary>
        /// Attached to ckmagneticFieldImpact. It cascades that checkbox's state over groupBox4, the
        /// only group without a threshold-active item.
        /// </summary>
        private void ckAmbientTemperature_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in groupBox4.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckmagneticFieldImpact.Checked;
            }
        }

        /// <summary>
        /// Disposes the designer component container, if one exists, before the base Form cleanup.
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
        /// Designer-generated layout. It nests the four item groups and the master checkbox in
        /// gbMeterPara, puts the buttons in the top panel, sets the control ranges, decimals and
        /// defaults, and attaches the click, checked-changed and load handlers. Every NumericUpDown
        /// keeps the default Minimum of 0, which matches the uint casts in the write and export
        /// paths.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.numUnderThreshold_mag = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numOverThreshold_mag = new System.Windows.Forms.NumericUpDown();
            this.ckmagneticFieldImpact = new System.Windows.Forms.CheckBox();
            this.ckUnderThreshold_mag = new System.Windows.Forms.CheckBox();
            this.ckOverThreshold_mag = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.numUnderThreshold_voltage = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numOverThreshold_voltage = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL3Thresholds = new System.Windows.Forms.CheckBox();
            this.numThresholdNormal_voltage = new System.Windows.Forms.NumericUpDown();
            this.ckUnderThreshold_voltage = new System.Windows.Forms.CheckBox();
            this.ckOverThreshold_voltage = new System.Windows.Forms.CheckBox();
            this.ckThresholdActive_voltage = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numUnderThreshold_current = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numOverThreshold_current = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL2Thresholds = new System.Windows.Forms.CheckBox();
            this.numThresholdNormal_current = new System.Windows.Forms.NumericUpDown();
            this.ckUnderThreshold_current = new System.Windows.Forms.CheckBox();
            this.ckOverThreshold_current = new System.Windows.Forms.CheckBox();
            this.ckThresholdActive_current = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numUnderThreshold_power = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numOverThreshold_power = new System.Windows.Forms.NumericUpDown();
            this.numThresholdNormal_power = new System.Windows.Forms.NumericUpDown();
            this.ckUnderThreshold_power = new System.Windows.Forms.CheckBox();
            this.ckOverThreshold_power = new System.Windows.Forms.CheckBox();
            this.ckThresholdActive_power = new System.Windows.Forms.CheckBox();
            this.ckPhaseL1Thresholds = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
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
            this.gbMeterPara.Controls.Add(this.groupBox4);
            this.gbMeterPara.Controls.Add(this.groupBox3);
            this.gbMeterPara.Controls.Add(this.groupBox2);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(917, 495);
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
            this.groupBox4.Location = new System.Drawing.Point(440, 159);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(408, 114);
            this.groupBox4.TabIndex = 108;
            this.groupBox4.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(380, 62);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(13, 14);
            this.label10.TabIndex = 97;
            this.label10.Text = "s";
            // 
            // numUnderThreshold_mag
            // 
            this.numUnderThreshold_mag.Location = new System.Drawing.Point(307, 60);
            this.numUnderThreshold_mag.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numUnderThreshold_mag.Name = "numUnderThreshold_mag";
            this.numUnderThreshold_mag.Size = new System.Drawing.Size(69, 22);
            this.numUnderThreshold_mag.TabIndex = 96;
            this.numUnderThreshold_mag.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(380, 34);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 14);
            this.label11.TabIndex = 95;
            this.label11.Text = "s";
            // 
            // numOverThreshold_mag
            // 
            this.numOverThreshold_mag.Location = new System.Drawing.Point(307, 32);
            this.numOverThreshold_mag.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numOverThreshold_mag.Name = "numOverThreshold_mag";
            this.numOverThreshold_mag.Size = new System.Drawing.Size(69, 22);
            this.numOverThreshold_mag.TabIndex = 94;
            this.numOverThreshold_mag.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // ckmagneticFieldImpact
            // 
            this.ckmagneticFieldImpact.AutoSize = true;
            this.ckmagneticFieldImpact.Location = new System.Drawing.Point(9, 0);
            this.ckmagneticFieldImpact.Name = "ckmagneticFieldImpact";
            this.ckmagneticFieldImpact.Size = new System.Drawing.Size(280, 18);
            this.ckmagneticFieldImpact.TabIndex = 104;
            this.ckmagneticFieldImpact.Text = "Limiter of magnetic field impact user switch-off";
            this.ckmagneticFieldImpact.UseVisualStyleBackColor = true;
            this.ckmagneticFieldImpact.CheckedChanged += new System.EventHandler(this.ckAmbientTemperature_CheckedChanged);
            // 
            // ckUnderThreshold_mag
            // 
            this.ckUnderThreshold_mag.AutoSize = true;
            this.ckUnderThreshold_mag.Location = new System.Drawing.Point(18, 61);
            this.ckUnderThreshold_mag.Name = "ckUnderThreshold_mag";
            this.ckUnderThreshold_mag.Size = new System.Drawing.Size(190, 18);
            this.ckUnderThreshold_mag.TabIndex = 90;
            this.ckUnderThreshold_mag.Text = "Min. under threshold duration";
            this.ckUnderThreshold_mag.UseVisualStyleBackColor = true;
            // 
            // ckOverThreshold_mag
            // 
            this.ckOverThreshold_mag.AutoSize = true;
            this.ckOverThreshold_mag.Location = new System.Drawing.Point(18, 33);
            this.ckOverThreshold_mag.Name = "ckOverThreshold_mag";
            this.ckOverThreshold_mag.Size = new System.Drawing.Size(181, 18);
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
            this.groupBox3.Location = new System.Drawing.Point(26, 159);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(408, 114);
            this.groupBox3.TabIndex = 107;
            this.groupBox3.TabStop = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(380, 30);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(14, 14);
            this.label14.TabIndex = 101;
            this.label14.Text = "V";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(380, 82);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(13, 14);
            this.label7.TabIndex = 97;
            this.label7.Text = "s";
            // 
            // numUnderThreshold_voltage
            // 
            this.numUnderThreshold_voltage.Location = new System.Drawing.Point(307, 80);
            this.numUnderThreshold_voltage.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numUnderThreshold_voltage.Name = "numUnderThreshold_voltage";
            this.numUnderThreshold_voltage.Size = new System.Drawing.Size(69, 22);
            this.numUnderThreshold_voltage.TabIndex = 96;
            this.numUnderThreshold_voltage.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(380, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 14);
            this.label8.TabIndex = 95;
            this.label8.Text = "s";
            // 
            // numOverThreshold_voltage
            // 
            this.numOverThreshold_voltage.Location = new System.Drawing.Point(307, 52);
            this.numOverThreshold_voltage.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numOverThreshold_voltage.Name = "numOverThreshold_voltage";
            this.numOverThreshold_voltage.Size = new System.Drawing.Size(69, 22);
            this.numOverThreshold_voltage.TabIndex = 94;
            this.numOverThreshold_voltage.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // ckPhaseL3Thresholds
            // 
            this.ckPhaseL3Thresholds.AutoSize = true;
            this.ckPhaseL3Thresholds.Location = new System.Drawing.Point(6, 2);
            this.ckPhaseL3Thresholds.Name = "ckPhaseL3Thresholds";
            this.ckPhaseL3Thresholds.Size = new System.Drawing.Size(230, 18);
            this.ckPhaseL3Thresholds.TabIndex = 100;
            this.ckPhaseL3Thresholds.Text = "Limiter of over voltage user switch-off";
            this.ckPhaseL3Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL3Thresholds.CheckedChanged += new System.EventHandler(this.ckPhaseL3Thresholds_CheckedChanged);
            // 
            // numThresholdNormal_voltage
            // 
            this.numThresholdNormal_voltage.DecimalPlaces = 2;
            this.numThresholdNormal_voltage.Location = new System.Drawing.Point(307, 25);
            this.numThresholdNormal_voltage.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdNormal_voltage.Name = "numThresholdNormal_voltage";
            this.numThresholdNormal_voltage.Size = new System.Drawing.Size(69, 22);
            this.numThresholdNormal_voltage.TabIndex = 92;
            this.numThresholdNormal_voltage.Value = new decimal(new int[] { 250, 0, 0, 0 });
            // 
            // ckUnderThreshold_voltage
            // 
            this.ckUnderThreshold_voltage.AutoSize = true;
            this.ckUnderThreshold_voltage.Location = new System.Drawing.Point(18, 82);
            this.ckUnderThreshold_voltage.Name = "ckUnderThreshold_voltage";
            this.ckUnderThreshold_voltage.Size = new System.Drawing.Size(190, 18);
            this.ckUnderThreshold_voltage.TabIndex = 90;
            this.ckUnderThreshold_voltage.Text = "Min. under threshold duration";
            this.ckUnderThreshold_voltage.UseVisualStyleBackColor = true;
            // 
            // ckOverThreshold_voltage
            // 
            this.ckOverThreshold_voltage.AutoSize = true;
            this.ckOverThreshold_voltage.Location = new System.Drawing.Point(18, 54);
            this.ckOverThreshold_voltage.Name = "ckOverThreshold_voltage";
            this.ckOverThreshold_voltage.Size = new System.Drawing.Size(181, 18);
            this.ckOverThreshold_voltage.TabIndex = 89;
            this.ckOverThreshold_voltage.Text = "Min. over threshold duration";
            this.ckOverThreshold_voltage.UseVisualStyleBackColor = true;
            // 
            // ckThresholdActive_voltage
            // 
            this.ckThresholdActive_voltage.AutoSize = true;
            this.ckThresholdActive_voltage.Location = new System.Drawing.Point(18, 26);
            this.ckThresholdActive_voltage.Name = "ckThresholdActive_voltage";
            this.ckThresholdActive_voltage.Size = new System.Drawing.Size(115, 18);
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
            this.groupBox2.Location = new System.Drawing.Point(440, 37);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(408, 113);
            this.groupBox2.TabIndex = 106;
            this.groupBox2.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(379, 27);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 14);
            this.label13.TabIndex = 98;
            this.label13.Text = "A";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(380, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 14);
            this.label4.TabIndex = 97;
            this.label4.Text = "s";
            // 
            // numUnderThreshold_current
            // 
            this.numUnderThreshold_current.Location = new System.Drawing.Point(307, 80);
            this.numUnderThreshold_current.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numUnderThreshold_current.Name = "numUnderThreshold_current";
            this.numUnderThreshold_current.Size = new System.Drawing.Size(69, 22);
            this.numUnderThreshold_current.TabIndex = 96;
            this.numUnderThreshold_current.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(380, 54);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(13, 14);
            this.label5.TabIndex = 95;
            this.label5.Text = "s";
            // 
            // numOverThreshold_current
            // 
            this.numOverThreshold_current.Location = new System.Drawing.Point(307, 52);
            this.numOverThreshold_current.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numOverThreshold_current.Name = "numOverThreshold_current";
            this.numOverThreshold_current.Size = new System.Drawing.Size(69, 22);
            this.numOverThreshold_current.TabIndex = 94;
            this.numOverThreshold_current.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // ckPhaseL2Thresholds
            // 
            this.ckPhaseL2Thresholds.AutoSize = true;
            this.ckPhaseL2Thresholds.Location = new System.Drawing.Point(6, 0);
            this.ckPhaseL2Thresholds.Name = "ckPhaseL2Thresholds";
            this.ckPhaseL2Thresholds.Size = new System.Drawing.Size(231, 18);
            this.ckPhaseL2Thresholds.TabIndex = 96;
            this.ckPhaseL2Thresholds.Text = "Limiter  of over current user switch-off";
            this.ckPhaseL2Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL2Thresholds.CheckedChanged += new System.EventHandler(this.ckPhaseL2Thresholds_CheckedChanged);
            // 
            // numThresholdNormal_current
            // 
            this.numThresholdNormal_current.DecimalPlaces = 2;
            this.numThresholdNormal_current.Location = new System.Drawing.Point(307, 25);
            this.numThresholdNormal_current.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numThresholdNormal_current.Name = "numThresholdNormal_current";
            this.numThresholdNormal_current.Size = new System.Drawing.Size(69, 22);
            this.numThresholdNormal_current.TabIndex = 92;
            this.numThresholdNormal_current.Value = new decimal(new int[] { 80, 0, 0, 0 });
            // 
            // ckUnderThreshold_current
            // 
            this.ckUnderThreshold_current.AutoSize = true;
            this.ckUnderThreshold_current.Location = new System.Drawing.Point(18, 82);
            this.ckUnderThreshold_current.Name = "ckUnderThreshold_current";
            this.ckUnderThreshold_current.Size = new System.Drawing.Size(190, 18);
            this.ckUnderThreshold_current.TabIndex = 90;
            this.ckUnderThreshold_current.Text = "Min. under threshold duration";
            this.ckUnderThreshold_current.UseVisualStyleBackColor = true;
            // 
            // ckOverThreshold_current
            // 
            this.ckOverThreshold_current.AutoSize = true;
            this.ckOverThreshold_current.Location = new System.Drawing.Point(18, 54);
            this.ckOverThreshold_current.Name = "ckOverThreshold_current";
            this.ckOverThreshold_current.Size = new System.Drawing.Size(181, 18);
            this.ckOverThreshold_current.TabIndex = 89;
            this.ckOverThreshold_current.Text = "Min. over threshold duration";
            this.ckOverThreshold_current.UseVisualStyleBackColor = true;
            // 
            // ckThresholdActive_current
            // 
            this.ckThresholdActive_current.AutoSize = true;
            this.ckThresholdActive_current.Location = new System.Drawing.Point(18, 26);
            this.ckThresholdActive_current.Name = "ckThresholdActive_current";
            this.ckThresholdActive_current.Size = new System.Drawing.Size(115, 18);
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
            this.groupBox1.Location = new System.Drawing.Point(26, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(408, 113);
            this.groupBox1.TabIndex = 105;
            this.groupBox1.TabStop = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(380, 27);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(24, 14);
            this.label12.TabIndex = 98;
            this.label12.Text = "kW";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(380, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 14);
            this.label3.TabIndex = 97;
            this.label3.Text = "s";
            // 
            // numUnderThreshold_power
            // 
            this.numUnderThreshold_power.Location = new System.Drawing.Point(307, 78);
            this.numUnderThreshold_power.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numUnderThreshold_power.Name = "numUnderThreshold_power";
            this.numUnderThreshold_power.Size = new System.Drawing.Size(69, 22);
            this.numUnderThreshold_power.TabIndex = 96;
            this.numUnderThreshold_power.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(380, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 14);
            this.label2.TabIndex = 95;
            this.label2.Text = "s";
            // 
            // numOverThreshold_power
            // 
            this.numOverThreshold_power.Location = new System.Drawing.Point(307, 50);
            this.numOverThreshold_power.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numOverThreshold_power.Name = "numOverThreshold_power";
            this.numOverThreshold_power.Size = new System.Drawing.Size(69, 22);
            this.numOverThreshold_power.TabIndex = 94;
            this.numOverThreshold_power.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // numThresholdNormal_power
            // 
            this.numThresholdNormal_power.DecimalPlaces = 3;
            this.numThresholdNormal_power.Location = new System.Drawing.Point(307, 22);
            this.numThresholdNormal_power.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numThresholdNormal_power.Name = "numThresholdNormal_power";
            this.numThresholdNormal_power.Size = new System.Drawing.Size(69, 22);
            this.numThresholdNormal_power.TabIndex = 92;
            this.numThresholdNormal_power.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // ckUnderThreshold_power
            // 
            this.ckUnderThreshold_power.AutoSize = true;
            this.ckUnderThreshold_power.Location = new System.Drawing.Point(18, 80);
            this.ckUnderThreshold_power.Name = "ckUnderThreshold_power";
            this.ckUnderThreshold_power.Size = new System.Drawing.Size(190, 18);
            this.ckUnderThreshold_power.TabIndex = 90;
            this.ckUnderThreshold_power.Text = "Min. under threshold duration";
            this.ckUnderThreshold_power.UseVisualStyleBackColor = true;
            // 
            // ckOverThreshold_power
            // 
            this.ckOverThreshold_power.AutoSize = true;
            this.ckOverThreshold_power.Location = new System.Drawing.Point(18, 52);
            this.ckOverThreshold_power.Name = "ckOverThreshold_power";
            this.ckOverThreshold_power.Size = new System.Drawing.Size(181, 18);
            this.ckOverThreshold_power.TabIndex = 89;
            this.ckOverThreshold_power.Text = "Min. over threshold duration";
            this.ckOverThreshold_power.UseVisualStyleBackColor = true;
            // 
            // ckThresholdActive_power
            // 
            this.ckThresholdActive_power.AutoSize = true;
            this.ckThresholdActive_power.Location = new System.Drawing.Point(18, 26);
            this.ckThresholdActive_power.Name = "ckThresholdActive_power";
            this.ckThresholdActive_power.Size = new System.Drawing.Size(115, 18);
            this.ckThresholdActive_power.TabIndex = 87;
            this.ckThresholdActive_power.Text = "Threshold active";
            this.ckThresholdActive_power.UseVisualStyleBackColor = true;
            // 
            // ckPhaseL1Thresholds
            // 
            this.ckPhaseL1Thresholds.AutoSize = true;
            this.ckPhaseL1Thresholds.Location = new System.Drawing.Point(6, 0);
            this.ckPhaseL1Thresholds.Name = "ckPhaseL1Thresholds";
            this.ckPhaseL1Thresholds.Size = new System.Drawing.Size(224, 18);
            this.ckPhaseL1Thresholds.TabIndex = 86;
            this.ckPhaseL1Thresholds.Text = "Limiter of over power user switch-off";
            this.ckPhaseL1Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL1Thresholds.CheckedChanged += new System.EventHandler(this.ckPhaseL1Thresholds_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(917, 538);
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
            this.panel2.Size = new System.Drawing.Size(917, 43);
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
            // Limiter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(917, 538);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "Limiter";
            this.Text = "Limiter";
            this.Load += new System.EventHandler(this.MDPara_Load);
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
    }
}
