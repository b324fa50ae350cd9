/*
 * Reads, writes and exports a fixed set of meter threshold settings, each shown as a check box
 * paired with a numeric box. The read and write handlers open a DLMS link configured from sys.cfg,
 * handshake once, then walk 32 numbered slots. Each checked slot is looked up in the Command_UZ
 * table by a command id to build the meter address, and its value is either read and scaled into
 * its numeric box or scaled from the box, packed and written. Export walks the same slots and
 * scaling without a link and saves packed lines to a configuration file. Read and write log each
 * step to the owner form.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using Database;
using ELVERIX.DORLERIO_1;
namespace ELVERIX.DORLERIO_1
{
    public partial class ThresholdValueSetting : Form
    {
        /// <summary>
        /// Resolves display text from keys. Slot captions use "CmdUZ" followed by the same command
        /// id that the read and write loops look up, so a caption and its database row share one
        /// number.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Packs a plain value string into meter frame data with PackDlmsFormatData for the write
        /// and export paths. The read path decodes with its own local FormatData instance instead.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails. The dialog text is the translated
        /// handshake reply, not the protocol error code that goes to the log.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Held as a plain Form and cast to Main_DORLERIO_1 on every log call, so a wrong owner
        /// type only shows up as an InvalidCastException at the first log line of a read or write.
        /// </summary>
        Form main;
        /// <summary>
        /// Checked before each slot in all three loops; when it is true the loop returns at once.
        /// For read and write, the finally block still resets the meter and closes the port. Read
        /// and write set it to false before they start.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Set while a read or write holds the port. Both loops call Application.DoEvents, which
        /// can deliver another button click, and each handler returns at once while this is true,
        /// so two sessions never share the port. Export does not check it.
        /// </summary>
        bool busy = false;
        /// <summary>
        /// Queried once per checked slot with a CmdID lookup in Command_UZ. The row gives the
        /// address parts (ClassID, Obis, Attribute), the packing type (DataType) and the write mode
        /// (Write_YN).
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Filled from the MeterKind entry of sys.cfg when the form loads; empty if the entry is
        /// missing.
        /// </summary>
        String _metertype = "";
        /// <summary>
        /// m is stored as a Form and cast back to Main_DORLERIO_1 for every log call, so the owner
        /// passed in must be that type. The read and write buttons follow the caller's permissions.
        /// </summary>
        public ThresholdValueSetting(Main_DORLERIO_1 m,bool canread,bool canwrite)
        {
            // Must run before the button lines below, because the controls are created inside it
            // and are null until then.
            this.InitializeComponent();
            main = (Form)m;
            // The Export button is hidden in the designer and is not affected by these permission
            // flags.
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Replaces the designer captions with translated text. The form title, the three buttons,
        /// Select all, every slot check box and the seconds unit labels are covered; the percent,
        /// degree and hidden ampere labels keep their designer text.
        /// </summary>
        void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ThresholdValueSetting");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            btnExportCfg.Text = lang.GetLanguage("Export");

            ckAll.Text = lang.GetLanguage("SelectAll");
            // The key is "CmdUZ" plus the command id that the read, write and export loops use for
            // this box, here 320000 for slot 0.
            this.ckCurrentReverse.Text = lang.GetLanguage("CmdUZ320000");
            this.ckCurrentReverseTime.Text = lang.GetLanguage("CmdUZ320007");
            this.ckOverTemperature.Text = lang.GetLanguage("CmdUZ320001");
            this.ckOverTemperatureTime.Text = lang.GetLanguage("CmdUZ320008");
            this.ckCurrentUnblance.Text = lang.GetLanguage("CmdUZ320004");
            this.ckCurrentUnblanceTime.Text = lang.GetLanguage("CmdUZ320011");
            this.ckClockTimeShiftLimit.Text = lang.GetLanguage("CmdUZ320017");
            this.ckThresholdForUnderVoltage.Text = lang.GetLanguage("CmdUZ320018");
            this.ckTimeThresholdForUnderVoltage.Text = lang.GetLanguage("CmdUZ320019");
            this.ckThresholdForOverVoltage.Text = lang.GetLanguage("CmdUZ320020");
            this.ckTimeThresholdForOverVoltage.Text = lang.GetLanguage("CmdUZ320021");
            this.ckThresholdForLossVoltage.Text = lang.GetLanguage("CmdUZ320022");
            this.ckTimeThresholdForLossVoltage.Text = lang.GetLanguage("CmdUZ320023");
            this.ckThresholdForLoadTangent.Text = lang.GetLanguage("CmdUZ320024");
            this.ckTimeThresholdForLoadTangent.Text = lang.GetLanguage("CmdUZ320025");
            this.ckThresholdForVoltageInterrupt.Text = lang.GetLanguage("CmdUZ320026");
            this.ckTimeThresholdForVoltageInterrupt.Text = lang.GetLanguage("CmdUZ320027");
            this.ckThresholdForOverCurrent.Text = lang.GetLanguage("CmdUZ320028");
            this.ckTimeThresholdForOverCurrent.Text = lang.GetLanguage("CmdUZ320029");
            this.ckThresholdForVoltageAsymmetryCoefficient.Text = lang.GetLanguage("CmdUZ320030");
            this.ckTimeThresholdForVoltageAsymmetryCoefficient.Text = lang.GetLanguage("CmdUZ320031");
            this.ckSteadyDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320032");
            this.ckPlusDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320033");
            this.ckMinusDeviationOfFrequency.Text = lang.GetLanguage("CmdUZ320034");
            // The sequence reverse pair sits at slots 24 and 25 in the loops, but its keys use ids
            // 320002 and 320009, so the slot order does not follow the id order.
            this.ckThresholdForSequenceReverse.Text = lang.GetLanguage("CmdUZ320002");
            this.ckTimeThresholdForSequenceReverse.Text = lang.GetLanguage("CmdUZ320009");
            this.ckTimesForVoltage.Text = lang.GetLanguage("CmdUZ320039");
            this.ckTimesForCurrent.Text = lang.GetLanguage("CmdUZ320040");
            this.ckTimeForMagnetic.Text = lang.GetLanguage("CmdUZ320041");

            // The three phase caption keys use ids 300052 to 300054, the same ids that slots 29 to
            // 31 look up, not the 3200xx range used by the other slots.
            ckPhaseL1Thresholds.Text = lang.GetLanguage("CmdUZ300052");
            ckPhaseL2Thresholds.Text = lang.GetLanguage("CmdUZ300053");
            ckPhaseL3Thresholds.Text = lang.GetLanguage("CmdUZ300054");


            // Only the seconds labels of the visible time rows are translated here. The hidden
            // seconds labels (label1 and label9) keep their designer text.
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
        /// Runs once when the form first loads, after the constructor has applied the button
        /// permissions. Translation happens here rather than in the constructor, so captions set by
        /// the designer show until the form loads.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // The third argument is the fallback, so a missing section or key leaves the field as
            // an empty string.
            _metertype = iniFile.ReadStrValue("Config", "MeterKind", "");
            // Sets the same key that GetLocalLanguage has already applied to the Export button
            // just above.
            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
        }
        /// <summary>
        /// Reads each checked slot from the meter into its numeric box over one DLMS session. The
        /// order is fixed: configure the port, handshake, then for each slot look up the command,
        /// read, and decode with a per-slot scale. A failed slot is logged and skipped, and the
        /// loop moves on. The finally block always resets the meter, closes the port and clears
        /// busy.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // Blocks re-entry while a read or write is in progress. Without this check, a click
            // pumped by DoEvents inside a running loop would start a second session on the same
            // port.
            if (busy) return;
            // sys.cfg is read from the application's start folder on every click, so edits to the
            // file take effect on the next read without reopening the form.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strcom = iniFile.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric BaudRate, SleeppingTime or
            // WaittingTime throws FormatException here, before busy is set or the port is touched.
            // The defaults are 1200 baud, 200 and 1500.
            int rate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int delaytime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int timeout = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            // Clears any earlier stop request so that this session starts fresh.
            stop = false;

            // A new protocol object is created for each click and closed in the finally block, so
            // no link state carries over from one read to the next.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any case; any other text in the RS485
            // entry throws FormatException, still outside the try block.
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = iniFile.ReadStrValue("Config", "MeterNo", "");
            string pri = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meter = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strcom, rate);
            // Both address strings are left-padded to two characters. For example, the PriAddr
            // default "17" stays "17", "5" becomes "05", and an empty MeterAddr becomes "00".
            protocol.SetPara(pri.PadLeft(2, '0'), meter.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            // Cleared explicitly so that the session authenticates with the password set above and
            // no key from the object's defaults is used.
            protocol.HLSkey = null;
            // The sleep and wait times from sys.cfg are passed to the protocol unchanged, with no
            // unit conversion.
            protocol.SleeppingTime = delaytime;
            protocol.WaittingTime = timeout;

            // Filled by ShakingHand with the reply text. On failure, this text is translated and
            // shown in the error dialog.
            string returnstr = "";
            // A fresh FormatData is used for decoding in this method; the class-level format field
            // is used only by write and export.
            FormatData fd = new FormatData();
            try
            {
                // busy is set inside the try block, so every exit path, including the early return
                // after a failed handshake, passes through the finally block that clears it.
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A single handshake covers all 32 slots. If it fails, nothing is read and the
                // method returns.
                if (protocol.ShakingHand(ref returnstr) == false)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnstr));
                    // Returning from inside the try block still runs the finally block, so the
                    // meter is reset, the port is closed and the cursor is restored even after a
                    // failed handshake.
                    return ;
                }
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // meterCmd is rebuilt for each slot from its database row; readData holds the raw
                // reply of the current read.
                string cmd = "";
                string meterCmd = "";
                string readData = "";
                // Slots 0 to 31 map one-to-one to the 32 check boxes. The slot number decides the
                // read order and which decoding case applies; it is not the command id.
                for (int n = 0; n < 32; n++)
                {
                    // Lets the window repaint and process input between slots. The busy flag is
                    // what keeps a pumped button click from starting a second read.
                    Application.DoEvents();
                    if (stop == true) return;

                    int cmdid = 0;
                    // Inside this switch, continue applies to the enclosing for loop. An unchecked
                    // box therefore skips the whole slot: no log line, no lookup and no read.
                    switch (n)
                    {
                        // Each case writes the check box caption followed by dots without a line
                        // break. The Success or Failure text logged after the read completes the
                        // same log line.
                        case 0:
                            if (!this.ckCurrentReverse.Checked) continue;
                            cmdid = 320000;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckCurrentReverse.Text + "......");
                            break;
                        case 1:
                            if (!this.ckCurrentReverseTime.Checked) continue;
                            cmdid = 320007;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckCurrentReverseTime.Text + "......");
                            break;
                        case 2:
                            if (!this.ckOverTemperature.Checked) continue;
                            cmdid = 320001;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverTemperature.Text + "......");
                            break;
                        case 3:
                            if (!this.ckOverTemperatureTime.Checked) continue;
                            cmdid = 320008;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverTemperatureTime.Text + "......");
                            break;
                        case 4:
                            if (!this.ckCurrentUnblance.Checked) continue;
                            cmdid = 320004;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckCurrentUnblance.Text + "......");
                            break;
                        case 5:
                            if (!this.ckCurrentUnblanceTime.Checked) continue;
                            cmdid = 320011;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckCurrentUnblanceTime.Text + "......");
                            break;
                        case 6:
                            if (!this.ckClockTimeShiftLimit.Checked) continue;
                            cmdid = 320017;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckClockTimeShiftLimit.Text + "......");
                            break;
                        case 7:
                            if (!this.ckThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320018;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForUnderVoltage.Text + "......");
                            break;
                        case 8:
                            if (!this.ckTimeThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320019;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForUnderVoltage.Text + "......");
                            break;
                        case 9:
                            if (!this.ckThresholdForOverVoltage.Checked) continue;
                            cmdid = 320020;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForOverVoltage.Text + "......");
                            break;
                        case 10:
                            if (!this.ckTimeThresholdForOverVoltage.Checked) continue;
                            cmdid = 320021;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverVoltage.Text + "......");
                            break;
                        case 11:
                            if (!this.ckThresholdForLossVoltage.Checked) continue;
                            cmdid = 320022;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForLossVoltage.Text + "......");
                            break;
                        case 12:
                            if (!this.ckTimeThresholdForLossVoltage.Checked) continue;
                            cmdid = 320023;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForLossVoltage.Text + "......");
                            break;
                        case 13:
                            if (!this.ckThresholdForLoadTangent.Checked) continue;
                            cmdid = 320024;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForLoadTangent.Text + "......");
                            break;
                        case 14:
                            if (!this.ckTimeThresholdForLoadTangent.Checked) continue;
                            cmdid = 320025;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForLoadTangent.Text + "......");
                            break;
                        case 15:
                            if (!this.ckThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320026;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForVoltageInterrupt.Text + "......");
                            break;
                        case 16:
                            if (!this.ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320027;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageInterrupt.Text + "......");
                            break;
                        case 17:
                            if (!this.ckThresholdForOverCurrent.Checked) continue;
                            cmdid = 320028;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForOverCurrent.Text + "......");
                            break;
                        case 18:
                            if (!this.ckTimeThresholdForOverCurrent.Checked) continue;
                            cmdid = 320029;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverCurrent.Text + "......");
                            break;
                        case 19:
                            if (!this.ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320030;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            break;
                        case 20:
                            if (!this.ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320031;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            break;
                        case 21:
                            if (!this.ckSteadyDeviationOfFrequency.Checked) continue;
                            cmdid = 320032;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckSteadyDeviationOfFrequency.Text + "......");
                            break;
                        case 22:
                            if (!this.ckPlusDeviationOfFrequency.Checked) continue;
                            cmdid = 320033;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckPlusDeviationOfFrequency.Text + "......");
                            break;
                        case 23:
                            if (!this.ckMinusDeviationOfFrequency.Checked) continue;
                            cmdid = 320034;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckMinusDeviationOfFrequency.Text + "......");
                            break;
                        case 24:
                            if (!this.ckThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320002;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForSequenceReverse.Text + "......");
                            break;
                        case 25:
                            if (!this.ckTimeThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320009;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForSequenceReverse.Text + "......");
                            break;
                        case 26:
                            if (!this.ckTimesForVoltage.Checked) continue;
                            cmdid = 320039;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimesForVoltage.Text + "......");
                            break;
                        case 27:
                            if (!this.ckTimesForCurrent.Checked) continue;
                            cmdid = 320040;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimesForCurrent.Text + "......");
                            break;
                        case 28:
                            if (!this.ckTimeForMagnetic.Checked) continue;
                            cmdid = 320041;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeForMagnetic.Text + "......");
                            break;
                        // Slots 29 to 31 belong to the phase boxes, which the designer hides.
                        // Select all only touches visible boxes, so these slots run only if code
                        // elsewhere checks their boxes.
                        case 29:
                            if (!this.ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            break;
                        case 30:
                            if (!this.ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            break;
                        case 31:
                            if (!this.ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            break;
                    }

                    // The command id comes from the switch above; it is an integer, so the
                    // formatted query contains only digits.
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt0 = database.GetTable(cmd);
                    // If no row exists for the id, the slot is skipped silently. The caption
                    // already written to the log is left without a Success or Failure text.
                    if (dt0.Rows.Count == 0) continue;

                    // s and dataType are declared here but not used on the read path; DataType
                    // only matters when packing data for a write.
                    string s = "";
                    int dataType = 0;
                    // The dotted Obis text becomes two hex digits per part. For example,
                    // "1.2.3.4.5.255" gives "0102030405FF". Convert.ToByte throws if a part is not
                    // a number from 0 to 255.
                    cmd = dt0.Rows[0]["Obis"].ToString();
                    int paraid = Convert.ToInt32(dt0.Rows[0]["CmdID"].ToString());
                    string[] array1 = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < array1.Length; i++)
                        cmd += Convert.ToByte(array1[i]).ToString("X2");
                    // The address is the ClassID text, the hex Obis and the Attribute text joined
                    // as stored, with no padding or separators; each column must already hold the
                    // exact form the protocol expects.
                    meterCmd = dt0.Rows[0]["ClassID"].ToString() + cmd + dt0.Rows[0]["Attribute"].ToString();


                    protocol.MeterCmd = meterCmd;
                    // Reads the attribute that MeterCmd points to. An empty or null reply means
                    // the read failed.
                    readData = protocol.Read();
                    // An empty string and null are treated the same. The failure is logged with
                    // the translated protocol error and the loop moves on to the next slot.
                    if (readData == "" || readData == null)
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Decodes the reply per slot. Most slots turn the decoded text into a decimal
                    // and multiply it by a power of ten that undoes the integer scaling used on
                    // the write path.
                    switch (n)
                    {
                        case 0:
                            // Two decimal places: a raw 125 becomes 1.25. The box's Maximum is 50,
                            // so a raw value above 5000 makes the assignment throw
                            // ArgumentOutOfRangeException, which ends the loop through the finally
                            // block.
                            decimal current = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            this.numCurrentReverse.Value = current;
                            break;
                        case 1:
                            // A factor of 10 to the power 0 leaves the value as read. The box's
                            // Minimum is 1, so a raw 0 is rejected by the assignment with an
                            // exception.
                            decimal currenttime = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            this.numCurrentReverseTime.Value = currenttime;
                            break;
                        case 2:
                            // One decimal place: a raw 855 becomes 85.5, matching the ×10 used
                            // when the value is written.
                            decimal temperature = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -1);
                            this.numOverTemperature.Value = temperature;
                            break;
                        case 3:
                            decimal temperaturetime = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            this.numOverTemperatureTime.Value = temperaturetime;
                            break;
                        case 4:
                            decimal unblance = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            this.numCurrentUnblance.Value = unblance;
                            break;
                        case 5:
                            decimal unblancetime = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            this.numCurrentUnblanceTime.Value = unblancetime;
                            break;
                        case 6:
                            // The clock shift box is hidden but is still filled whenever its slot
                            // runs.
                            this.numClockTimeShiftLimit.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 7:
                            // Voltage thresholds use two decimal places: a raw 9000 shows as
                            // 90.00.
                            this.numThresholdForUnderVoltage.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 8:
                            this.numTimeThresholdForUnderVoltage.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 9:
                            this.numThresholdForOverVoltage.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 10:
                            this.numTimeThresholdForOverVoltage.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 11:
                            this.numThresholdForLossVoltage.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 12:
                            this.numTimeThresholdForLossVoltage.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 13:
                            // The load tangent uses three decimal places, matching the box's
                            // DecimalPlaces of 3: a raw 950 becomes 0.950.
                            this.numThresholdForLoadTangent.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -3);
                            break;
                        case 14:
                            this.numTimeThresholdForLoadTangent.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 15:
                            this.numThresholdForVoltageInterrupt.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 16:
                            this.numTimeThresholdForVoltageInterrupt.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 17:
                            this.numThresholdForOverCurrent.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 18:
                            this.numTimeThresholdForOverCurrent.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 19:
                            this.numThresholdForVoltageAsymmetryCoefficient.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 20:
                            this.numTimeThresholdForVoltageAsymmetryCoefficient.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 21:
                            this.numSteadyDeviationOfFrequency.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 22:
                            this.numPlusDeviationOfFrequency.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 23:
                            this.numMinusDeviationOfFrequency.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 24:
                            this.numThresholdForSequenceReverse.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 25:
                            this.numTimeThresholdForSequenceReverse.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData)) * (decimal)Math.Pow(10, 0);
                            break;
                        case 26:
                            // Slots 26 to 28 are plain counts or seconds and are shown without
                            // scaling. The two count boxes allow values up to 65535.
                            this.numTimesForVoltage.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData));
                            break;
                        case 27:
                            this.numTimesForCurrent.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData));
                            break;
                        case 28:
                            this.numTimeForMagnetic.Value = Convert.ToDecimal(fd.GetDetailData_DLMS(readData));
                            break;

                        case 29:
                            // The first two characters of the reply are replaced with "02" before
                            // decoding. The decoded text is expected to hold two values separated
                            // by ';'.
                            string data1 = "02" + readData.Substring(2);
                            string key1 = fd.GetDetailData_DLMS(data1);
                            string[] key1_list = key1.Split(';');
                            // Index 1 goes to the read-only _down box and index 0 to the _up box.
                            // A reply with fewer than two parts throws IndexOutOfRangeException,
                            // and a part that is not a non-negative integer makes ToUInt32 throw.
                            numPhaseL1Thresholds_down.Value = Convert.ToUInt32(key1_list[1]);
                            numPhaseL1Thresholds_up.Value = Convert.ToUInt32(key1_list[0]);
                            break;
                        case 30:
                            string data2 = "02" + readData.Substring(2);
                            string key2 = fd.GetDetailData_DLMS(data2);
                            string[] key2_list = key2.Split(';');
                            numPhaseL2Thresholds_down.Value = Convert.ToUInt32(key2_list[1]);
                            numPhaseL2Thresholds_up.Value = Convert.ToUInt32(key2_list[0]);
                            break;
                        case 31:
                            string data3 = "02" + readData.Substring(2);
                            string key3 = fd.GetDetailData_DLMS(data3);
                            string[] key3_list = key3.Split(';');
                            numPhaseL3Thresholds_down.Value = Convert.ToUInt32(key3_list[1]);
                            numPhaseL3Thresholds_up.Value = Convert.ToUInt32(key3_list[0]);
                            break;

                    }
                }
            }
            finally
            {
                // The finally block always runs: after the last slot, after the stop check, after
                // a failed handshake, or after an exception in decoding or in a box assignment.
                // The meter is reset before the port is closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
            // Exceptions are not caught in this method; after the finally block they pass to the
            // WinForms event dispatcher.
            return;
        }
        /// <summary>
        /// Writes each checked slot from its numeric box to the meter. Each value is turned into an
        /// integer string with the inverse of the read scaling, packed according to the row's
        /// DataType, and sent with the write mode from Write_YN. A failed slot is logged and
        /// skipped. The connection setup and the finally block are the same as on the read path.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            // The same re-entry guard as on the read path; a click during a running read is
            // ignored here, and the reverse also holds.
            if (busy) return;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // The configuration is read and the protocol is set up exactly as in
            // btnReadMeter_Click, including the conversions that can throw before the try block.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strcom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int rate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int delaytime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int timeout = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = iniFile.ReadStrValue("Config", "MeterNo", "");
            string pri = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meter = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strcom, rate);
            protocol.SetPara(pri.PadLeft(2, '0'), meter.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = delaytime;
            protocol.WaittingTime = timeout;
            string returnstr = "";
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (protocol.ShakingHand(ref returnstr) == false)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnstr));
                    return;
                }
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = "";
                string meterCmd = "";
                string strdata = "";
                // The slot order and the 32 slots match the read loop, so a given slot index
                // refers to the same box and command id on both paths.
                for (int n = 0; n < 32; n++)
                {
                    Application.DoEvents();
                    if (stop == true) return;
                    int cmdid = 0;
                    switch (n)
                    {
                        case 0:
                            if (!this.ckCurrentReverse.Checked) continue;
                            cmdid = 320000;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckCurrentReverse.Text + "......");
                            // Two decimal places become an integer: 1.25 becomes 125. The uint
                            // cast drops any fraction left after the multiply, so 1.257 would send
                            // 125.
                            strdata = ((uint)(numCurrentReverse.Value * 100)).ToString();
                            break;
                        case 1:
                            if (!this.ckCurrentReverseTime.Checked) continue;
                            cmdid = 320007;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckCurrentReverseTime.Text + "......");
                            // Time boxes have no decimal places and are sent as their plain
                            // decimal text, for example "60".
                            strdata = this.numCurrentReverseTime.Value.ToString();
                            break;
                        case 2:
                            if (!this.ckOverTemperature.Checked) continue;
                            cmdid = 320001;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverTemperature.Text + "......");
                            // Degrees are sent in tenths: 85.5 becomes 855.
                            strdata = ((uint)(this.numOverTemperature.Value *10)).ToString();
                            break;
                        case 3:
                            if (!this.ckOverTemperatureTime.Checked) continue;
                            cmdid = 320008;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckOverTemperatureTime.Text + "......");
                            strdata = this.numOverTemperatureTime.Value.ToString();
                            break;
                        case 4:
                            if (!this.ckCurrentUnblance.Checked) continue;
                            cmdid = 320004;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckCurrentUnblance.Text + "......");
                            // The unbalance box allows at most 50, so the sent value stays at or
                            // below 5000.
                            strdata = ((uint)(this.numCurrentUnblance.Value * 100)).ToString();
                            break;
                        case 5:
                            if (!this.ckCurrentUnblanceTime.Checked) continue;
                            cmdid = 320011;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckCurrentUnblanceTime.Text + "......");
                            strdata = this.numCurrentUnblanceTime.Value.ToString();
                            break;
                        case 6:
                            if (!this.ckClockTimeShiftLimit.Checked) continue;
                            cmdid = 320017;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckClockTimeShiftLimit.Text + "......");
                            // The clock shift box is hidden; its value is sent only if its check
                            // box is checked.
                            strdata = this.numClockTimeShiftLimit.Value.ToString();
                            break;
                        case 7:
                            if (!this.ckThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320018;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForUnderVoltage.Text + "......");
                            // Voltage percentages are sent as hundredths in a ushort. A box value
                            // above 655.35 makes the decimal-to-ushort cast throw
                            // OverflowException, which ends the loop through the finally block.
                            strdata = ((ushort)(numThresholdForUnderVoltage.Value * 100)).ToString();
                            break;
                        case 8:
                            if (!this.ckTimeThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320019;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForUnderVoltage.Text + "......");
                            strdata = this.numTimeThresholdForUnderVoltage.Value.ToString();
                            break;
                        case 9:
                            if (!this.ckThresholdForOverVoltage.Checked) continue;
                            cmdid = 320020;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForOverVoltage.Text + "......");
                            strdata = ((ushort)(numThresholdForOverVoltage.Value * 100)).ToString();
                            break;
                        case 10:
                            if (!this.ckTimeThresholdForOverVoltage.Checked) continue;
                            cmdid = 320021;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverVoltage.Text + "......");
                            strdata =this.numTimeThresholdForOverVoltage.Value.ToString();
                            break;
                        case 11:
                            if (!this.ckThresholdForLossVoltage.Checked) continue;
                            cmdid = 320022;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForLossVoltage.Text + "......");
                            strdata = ((ushort)(numThresholdForLossVoltage.Value * 100)).ToString();
                            break;
                        case 12:
                            if (!this.ckTimeThresholdForLossVoltage.Checked) continue;
                            cmdid = 320023;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForLossVoltage.Text + "......");
                            strdata = this.numTimeThresholdForLossVoltage.Value.ToString();
                            break;
                        case 13:
                            if (!this.ckThresholdForLoadTangent.Checked) continue;
                            cmdid = 320024;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForLoadTangent.Text + "......");
                            // The tangent is sent in thousandths: 0.95 becomes 950. Values above
                            // 65.535 overflow the ushort cast in the same way.
                            strdata = ((ushort)(numThresholdForLoadTangent.Value * 1000)).ToString();
                            break;
                        case 14:
                            if (!this.ckTimeThresholdForLoadTangent.Checked) continue;
                            cmdid = 320025;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForLoadTangent.Text + "......");
                            strdata = this.numTimeThresholdForLoadTangent.Value.ToString();
                            break;
                        case 15:
                            if (!this.ckThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320026;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForVoltageInterrupt.Text + "......");
                            strdata = ((ushort)(this.numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            break;
                        case 16:
                            if (!this.ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320027;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageInterrupt.Text + "......");
                            strdata = this.numTimeThresholdForVoltageInterrupt.Value.ToString();
                            break;
                        case 17:
                            if (!this.ckThresholdForOverCurrent.Checked) continue;
                            cmdid = 320028;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForOverCurrent.Text + "......");
                            strdata = ((ushort)(this.numThresholdForOverCurrent.Value * 100)).ToString();
                            break;
                        case 18:
                            if (!this.ckTimeThresholdForOverCurrent.Checked) continue;
                            cmdid = 320029;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForOverCurrent.Text + "......");
                            strdata= this.numTimeThresholdForOverCurrent.Value.ToString();
                            break;
                        case 19:
                            if (!this.ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320030;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            strdata = ((ushort)(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            break;
                        case 20:
                            if (!this.ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320031;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForVoltageAsymmetryCoefficient.Text + "......");
                            strdata= this.numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            break;
                        case 21:
                            if (!this.ckSteadyDeviationOfFrequency.Checked) continue;
                            cmdid = 320032;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckSteadyDeviationOfFrequency.Text + "......");
                            strdata = ((ushort)(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 22:
                            if (!this.ckPlusDeviationOfFrequency.Checked) continue;
                            cmdid = 320033;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckPlusDeviationOfFrequency.Text + "......");
                            strdata = ((ushort)(this.numPlusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 23:
                            if (!this.ckMinusDeviationOfFrequency.Checked) continue;
                            cmdid = 320034;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckMinusDeviationOfFrequency.Text + "......");
                            strdata = ((ushort)(this.numMinusDeviationOfFrequency.Value * 100)).ToString();
                            break;
                        case 24:
                            if (!this.ckThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320002;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckThresholdForSequenceReverse.Text + "......");
                            strdata = ((ushort)(numThresholdForSequenceReverse.Value * 100)).ToString();
                            break;
                        case 25:
                            if (!this.ckTimeThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320009;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeThresholdForSequenceReverse.Text + "......");
                            // Unlike the other time slots, this one is cast to ushort before
                            // conversion to text. The box's maximum of 9999 fits.
                            strdata = ((ushort)this.numTimeThresholdForSequenceReverse.Value).ToString();
                            break;
                        case 26:
                            if (!this.ckTimesForVoltage.Checked) continue;
                            cmdid = 320039;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimesForVoltage.Text + "......");
                            // Count boxes allow up to 65535 and are sent as plain text.
                            strdata = this.numTimesForVoltage.Value.ToString();
                            break;
                        case 27:
                            if (!this.ckTimesForCurrent.Checked) continue;
                            cmdid = 320040;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimesForCurrent.Text + "......");
                            strdata = this.numTimesForCurrent.Value.ToString();
                            break;
                        case 28:
                            if (!this.ckTimeForMagnetic.Checked) continue;
                            cmdid = 320041;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckTimeForMagnetic.Text + "......");
                            strdata = this.numTimeForMagnetic.Value.ToString();
                            break;
                        case 29:
                            if (!this.ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            // Each phase value is sent as "06" followed by its uint in eight hex
                            // digits, with the _up value first and then "&" and the _down value.
                            // For example, up 50 and down 0 give "0600000032&0600000000".
                            strdata = "06" + ((uint)numPhaseL1Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL1Thresholds_down.Value).ToString("X8");
                            break;
                        case 30:
                            if (!this.ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            strdata = "06" + ((uint)numPhaseL2Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL2Thresholds_down.Value).ToString("X8");
                            break;
                        case 31:
                            if (!this.ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            strdata = "06" + ((uint)numPhaseL3Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL3Thresholds_down.Value).ToString("X8");
                            break;
                    }

                    // The lookup and address build match the read path; only the DataType and
                    // Write_YN columns are used in addition.
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt0 = database.GetTable(cmd);
                    // If no row exists, nothing is written and the caption logged for this slot is
                    // left without a result.
                    if (dt0.Rows.Count == 0) continue;
                    // DataType chooses how PackDlmsFormatData encodes strdata. A non-numeric or
                    // out-of-range value in the column throws here.
                    int dataType = System.Convert.ToInt16(dt0.Rows[0]["DataType"].ToString());
                    cmd = dt0.Rows[0]["Obis"].ToString();
                    string[] array = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < array.Length; i++)
                        cmd += Convert.ToByte(array[i]).ToString("X2");
                    meterCmd = dt0.Rows[0]["ClassID"].ToString() + cmd + dt0.Rows[0]["Attribute"].ToString();

                    // The Write_YN column is passed to the protocol unchanged as its WriteOrAction
                    // setting.
                    protocol.WriteOrAction = Convert.ToInt16(dt0.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = meterCmd;
                    // The packed bytes come from the value string built in the switch. strdata is
                    // reassigned in every case that reaches this line, so no value from an earlier
                    // slot is sent.
                    protocol.WriteData = this.format.PackDlmsFormatData(strdata, dataType);
                    // Write returns false on failure. The variable name aside, this is the result
                    // of the write.
                    bool read = protocol.Write();
                    // A failed write is logged with the translated protocol error and the loop
                    // moves on to the next slot.
                    if (read == false)
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // The same cleanup as on the read path; it runs after a failed handshake, a stop
                // request or an exception such as a cast overflow.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Saves the checked slots to a configuration file instead of the meter. Each slot becomes
        /// one line holding the meter address, the packed value, the caption and the write mode,
        /// built with the same scaling and packing as the write path. No port is opened and busy is
        /// not used.
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {

            // There is no connection here, so the finally block only restores the cursor;
            // exceptions from lookup, packing or saving pass to the caller.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList cfgdata = new ArrayList();
                string cmd = string.Empty;
                string meterCmd = string.Empty;
                string strdata = string.Empty;
                // The first line is "#" followed by the current window title, which
                // GetLocalLanguage sets to translated text.
                cfgdata.Add("#" + this.Text);
                string cfgname = "";

                for (int n = 0; n < 32; n++)
                {
                    Application.DoEvents();
                    // A stop request ends the loop before saving, so nothing is written to the
                    // file and only the cursor is restored.
                    if (stop == true) return;
                    int cmdid = 0;
                    switch (n)
                    {
                        case 0:
                            if (!this.ckCurrentReverse.Checked) continue;
                            cmdid = 320000;
                            // The scaling matches the write path exactly, so an exported value is
                            // the same integer the meter would receive: 1.25 becomes 125.
                            strdata = ((uint)(numCurrentReverse.Value * 100)).ToString();
                            // The current caption text of the check box is stored as the item's
                            // name, so the file holds whatever language was active when it was
                            // exported.
                            cfgname = ckCurrentReverse.Text;
                            break;
                        case 1:
                            if (!this.ckCurrentReverseTime.Checked) continue;
                            cmdid = 320007;
                            strdata = this.numCurrentReverseTime.Value.ToString();
                            cfgname = ckCurrentReverseTime.Text;
                            break;
                        case 2:
                            if (!this.ckOverTemperature.Checked) continue;
                            cmdid = 320001;
                            strdata = ((uint)(this.numOverTemperature.Value * 10)).ToString();
                            cfgname = ckOverTemperature.Text;
                            break;
                        case 3:
                            if (!this.ckOverTemperatureTime.Checked) continue;
                            cmdid = 320008;
                            strdata = this.numOverTemperatureTime.Value.ToString();
                            cfgname = ckOverTemperatureTime.Text;
                            break;
                        case 4:
                            if (!this.ckCurrentUnblance.Checked) continue;
                            cmdid = 320004;
                            strdata = ((uint)(this.numCurrentUnblance.Value * 100)).ToString();
                            cfgname = ckCurrentUnblance.Text;
                            break;
                        case 5:
                            if (!this.ckCurrentUnblanceTime.Checked) continue;
                            cmdid = 320011;
                            strdata = this.numCurrentUnblanceTime.Value.ToString();
                            cfgname = ckCurrentUnblanceTime.Text;
                            break;
                        case 6:
                            if (!this.ckClockTimeShiftLimit.Checked) continue;
                            cmdid = 320017;
                            strdata = this.numClockTimeShiftLimit.Value.ToString();
                            cfgname = ckClockTimeShiftLimit.Text;
                            break;
                        case 7:
                            if (!this.ckThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320018;
                            // The same hundredths and ushort limits apply as on the write path; a
                            // value above 655.35 throws before anything is saved.
                            strdata = ((ushort)(numThresholdForUnderVoltage.Value * 100)).ToString();
                            cfgname = ckThresholdForUnderVoltage.Text;
                            break;
                        case 8:
                            if (!this.ckTimeThresholdForUnderVoltage.Checked) continue;
                            cmdid = 320019;
                            strdata = this.numTimeThresholdForUnderVoltage.Value.ToString();
                            cfgname = ckTimeThresholdForUnderVoltage.Text;
                            break;
                        case 9:
                            if (!this.ckThresholdForOverVoltage.Checked) continue;
                            cmdid = 320020;
                            strdata = ((ushort)(numThresholdForOverVoltage.Value * 100)).ToString();
                            cfgname = ckThresholdForOverVoltage.Text;
                            break;
                        case 10:
                            if (!this.ckTimeThresholdForOverVoltage.Checked) continue;
                            cmdid = 320021;
                            strdata = this.numTimeThresholdForOverVoltage.Value.ToString();
                            cfgname = ckTimeThresholdForOverVoltage.Text;
                            break;
                        case 11:
                            if (!this.ckThresholdForLossVoltage.Checked) continue;
                            cmdid = 320022;
                            strdata = ((ushort)(numThresholdForLossVoltage.Value * 100)).ToString();
                            cfgname = ckThresholdForLossVoltage.Text;
                            break;
                        case 12:
                            if (!this.ckTimeThresholdForLossVoltage.Checked) continue;
                            cmdid = 320023;
                            strdata = this.numTimeThresholdForLossVoltage.Value.ToString();
                            cfgname = ckTimeThresholdForLossVoltage.Text;
                            break;
                        case 13:
                            if (!this.ckThresholdForLoadTangent.Checked) continue;
                            cmdid = 320024;
                            // The tangent is exported in thousandths, as when it is written.
                            strdata = ((ushort)(numThresholdForLoadTangent.Value * 1000)).ToString();
                            cfgname = ckThresholdForLoadTangent.Text;
                            break;
                        case 14:
                            if (!this.ckTimeThresholdForLoadTangent.Checked) continue;
                            cmdid = 320025;
                            strdata = this.numTimeThresholdForLoadTangent.Value.ToString();
                            cfgname = ckTimeThresholdForLoadTangent.Text;
                            break;
                        case 15:
                            if (!this.ckThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320026;
                            strdata = ((ushort)(this.numThresholdForVoltageInterrupt.Value * 100)).ToString();
                            cfgname = ckThresholdForVoltageInterrupt.Text;
                            break;
                        case 16:
                            if (!this.ckTimeThresholdForVoltageInterrupt.Checked) continue;
                            cmdid = 320027;
                            strdata = this.numTimeThresholdForVoltageInterrupt.Value.ToString();
                            cfgname = ckTimeThresholdForVoltageInterrupt.Text;
                            break;
                        case 17:
                            if (!this.ckThresholdForOverCurrent.Checked) continue;
                            cmdid = 320028;
                            strdata = ((ushort)(this.numThresholdForOverCurrent.Value * 100)).ToString();
                            cfgname = ckThresholdForOverCurrent.Text;
                            break;
                        case 18:
                            if (!this.ckTimeThresholdForOverCurrent.Checked) continue;
                            cmdid = 320029;
                            strdata = this.numTimeThresholdForOverCurrent.Value.ToString();
                            cfgname = ckTimeThresholdForOverCurrent.Text;
                            break;
                        case 19:
                            if (!this.ckThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320030;
                            strdata = ((ushort)(numThresholdForVoltageAsymmetryCoefficient.Value * 100)).ToString();
                            cfgname = ckThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 20:
                            if (!this.ckTimeThresholdForVoltageAsymmetryCoefficient.Checked) continue;
                            cmdid = 320031;
                            strdata = this.numTimeThresholdForVoltageAsymmetryCoefficient.Value.ToString();
                            cfgname = ckTimeThresholdForVoltageAsymmetryCoefficient.Text;
                            break;
                        case 21:
                            if (!this.ckSteadyDeviationOfFrequency.Checked) continue;
                            cmdid = 320032;
                            strdata = ((ushort)(numSteadyDeviationOfFrequency.Value * 100)).ToString();
                            cfgname = ckSteadyDeviationOfFrequency.Text;
                            break;
                        case 22:
                            if (!this.ckPlusDeviationOfFrequency.Checked) continue;
                            cmdid = 320033;
                            strdata = ((ushort)(this.numPlusDeviationOfFrequency.Value * 100)).ToString();
                            cfgname = ckPlusDeviationOfFrequency.Text;
                            break;
                        case 23:
                            if (!this.ckMinusDeviationOfFrequency.Checked) continue;
                            cmdid = 320034;
                            strdata = ((ushort)(this.numMinusDeviationOfFrequency.Value * 100)).ToString();
                            cfgname = ckMinusDeviationOfFrequency.Text;
                            break;
                        case 24:
                            if (!this.ckThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320002;
                            strdata = ((ushort)(numThresholdForSequenceReverse.Value * 100)).ToString();
                            cfgname = ckThresholdForSequenceReverse.Text;
                            break;
                        case 25:
                            if (!this.ckTimeThresholdForSequenceReverse.Checked) continue;
                            cmdid = 320009;
                            // The ushort cast matches the write path for this slot.
                            strdata = ((ushort)this.numTimeThresholdForSequenceReverse.Value).ToString();
                            cfgname = ckTimeThresholdForSequenceReverse.Text;
                            break;
                        case 26:
                            if (!this.ckTimesForVoltage.Checked) continue;
                            cmdid = 320039;
                            strdata = this.numTimesForVoltage.Value.ToString();
                            cfgname = ckTimesForVoltage.Text;
                            break;
                        case 27:
                            if (!this.ckTimesForCurrent.Checked) continue;
                            cmdid = 320040;
                            strdata = this.numTimesForCurrent.Value.ToString();
                            cfgname = ckTimesForCurrent.Text;
                            break;
                        case 28:
                            if (!this.ckTimeForMagnetic.Checked) continue;
                            cmdid = 320041;
                            strdata = this.numTimeForMagnetic.Value.ToString();
                            cfgname = ckTimeForMagnetic.Text;
                            break;
                        case 29:
                            if (!this.ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            // The export packs the same two 06-tagged eight-digit fields as the
                            // write path, with the _up box first and the _down box second.
                            strdata = "06" + ((uint)numPhaseL1Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL1Thresholds_down.Value).ToString("X8");
                            // cfgname is reassigned in every case that reaches the lookup, so each
                            // line carries its own slot's caption.
                            cfgname = ckPhaseL1Thresholds.Text;
                            break;
                        case 30:
                            if (!this.ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            strdata = "06" + ((uint)numPhaseL2Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL2Thresholds_down.Value).ToString("X8");
                            cfgname = ckPhaseL2Thresholds.Text;
                            break;
                        case 31:
                            if (!this.ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            strdata = "06" + ((uint)numPhaseL3Thresholds_up.Value).ToString("X8") + "&06" + ((uint)numPhaseL3Thresholds_down.Value).ToString("X8");
                            cfgname = ckPhaseL3Thresholds.Text;
                            break;
                    }

                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt0 = this.database.GetTable(cmd);
                    // A slot with no database row adds no line to the file.
                    if (dt0.Rows.Count == 0) continue;
                    // DataType is read for packing, exactly as on the write path.
                    int dataType = System.Convert.ToInt16(dt0.Rows[0]["DataType"].ToString());
                    cmd = dt0.Rows[0]["Obis"].ToString();
                    string[] array = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < array.Length; i++)
                        cmd += Convert.ToByte(array[i]).ToString("X2");
                    meterCmd = dt0.Rows[0]["ClassID"].ToString() + cmd + dt0.Rows[0]["Attribute"].ToString();

                    // The raw Write_YN value is saved at the end of the line, so the stored file
                    // keeps the write mode for the item.
                    int wriyn = System.Convert.ToInt16(dt0.Rows[0]["Write_YN"].ToString());
                    // strdata is replaced by its packed form, so the file holds the same bytes
                    // that the write path would send.
                    strdata = format.PackDlmsFormatData(strdata, dataType);
                    // Line layout: "#*", the address, "*", the packed data, "*", the caption, "*",
                    // the write mode. For example: "#*" + address + "*" + data + "*Name*1".
                    cfgdata.Add("#*" + meterCmd + "*" + strdata + "*" + cfgname + "*" + wriyn);
                }

                // All lines, including the title line, are passed to CfgFile.Save in the order
                // they were added.
                CfgFile cfgfile = new CfgFile();
                cfgfile.Save(cfgdata);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #region grid
        /// <summary>
        /// Sets every visible check box in the group to the state of Select all. Hidden slots keep
        /// their current state, so the hidden rows are not included. ckAll is itself in the group;
        /// setting it to its own value does not raise the event again.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control ctl in this.gbMeterPara.Controls)
            {
                CheckBox ck = ctl as CheckBox;
                // Control.Visible is true only when the control and all its parents are shown.
                // Boxes hidden in the designer are never toggled, and neither is any box while the
                // form is hidden.
                if (ck != null && ck.Visible)
                    ck.Checked = this.ckAll.Checked;
            }
        }
        #endregion

    }
}
