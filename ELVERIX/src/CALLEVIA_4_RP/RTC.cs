/*
 * Lets an operator read, program and export a meter's clock settings: date and time, time zone,
 * clock base, clock status, local date and time, daylight-saving begin and end with deviation and
 * enable flag, and a clock adjustment. Read and write each load serial and addressing settings
 * from sys.cfg, open a DLMS session, shake hands, then walk fixed item slots, handling only those
 * whose check box is ticked. For each item the command id is looked up in the Command_UZ table,
 * whose ClassID, OBIS and Attribute form the meter address. Read decodes replies into the
 * controls, while write and export encode control values, so all three depend on the combo-box
 * index layout that GetLocalLanguage builds.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.IO.Ports;

namespace ELVERIX.CALLEVIA_4_RP
{
    /// <summary>
    /// Child window of the main form. All meter traffic runs synchronously on the UI thread, with
    /// Application.DoEvents between items to keep the window painting.
    /// </summary>
    public class RTC : Form
    {
        /// <summary>
        /// Owner window, stored as Form and cast back to Main_CALLEVIA_4_RP whenever a progress or
        /// result line is logged. The constructor only accepts that type, so the casts hold.
        /// </summary>
        private Form main;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckClock;
        private System.Windows.Forms.TextBox txtSystem;
        private System.Windows.Forms.RadioButton rbCustom;
        private System.Windows.Forms.RadioButton rbSystem;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox ckDaylightSaving;
        private System.Windows.Forms.TextBox txtPCWeek;
        private System.Windows.Forms.Label lbBegin;
        private System.Windows.Forms.ComboBox cbBeginWeek;
        private System.Windows.Forms.Label lbWeek;
        private System.Windows.Forms.ComboBox cbBeginTime;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.ComboBox cbBeginDay;
        private System.Windows.Forms.Label lbDay;
        private System.Windows.Forms.ComboBox cbBeginMonth;
        private System.Windows.Forms.Label lbMonth;
        private System.Windows.Forms.ComboBox cbBeginYear;
        private System.Windows.Forms.Label lbYear;
        private System.Windows.Forms.Label lbEnd;
        private System.Windows.Forms.ComboBox cbEndWeek;
        private System.Windows.Forms.ComboBox cbEndTime;
        private System.Windows.Forms.ComboBox cbEndDay;
        private System.Windows.Forms.ComboBox cbEndMonth;
        private System.Windows.Forms.ComboBox cbEndYear;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numDeviation;
        private System.Windows.Forms.DateTimePicker dtCustClock;
        private System.Windows.Forms.TextBox txtCustWeek;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.TextBox txtLocalTime;
        private System.Windows.Forms.CheckBox ckLocalTime;
        private System.Windows.Forms.TextBox txtLocalDate;
        private System.Windows.Forms.CheckBox ckLocalDate;
        private System.Windows.Forms.CheckBox ckTimeZone;
        private System.Windows.Forms.CheckBox ckClockStatus;
        private System.Windows.Forms.ComboBox cbEnable;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox ckClockBase;
        private System.Windows.Forms.CheckedListBox listClockStatus;
        private System.Windows.Forms.CheckBox ckClockAdjustment;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numClockAdjustment;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numTimeZone;
        private System.Windows.Forms.ComboBox cbClockBase;
        /// <summary>
        /// Looks up display text by key. The keys for weekdays, clock bases and NotSpecified also
        /// decide which combo entries exist, and GetClockBase relies on getting the same text back
        /// for the same key.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of read and write and tested before every item in read, write and
        /// export. A true value ends the loop at once, and in export it also skips saving the file.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_UZ rows that give each command's ClassID, OBIS, Attribute,
        /// DataType and Write_YN.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from the MeterKind key of sys.cfg when the form loads.
        /// </summary>
        private String MeterKind = "";
        /// <summary>
        /// Designer container. InitializeComponent adds nothing to it, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Takes the main window plus read and write permissions. The flags only set the buttons'
        /// initial Enabled state, and each handler re-enables its own button when it finishes.
        /// </summary>
        public RTC(Main_CALLEVIA_4_RP m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Writes the PC time once right away so the box is filled before the first tick, then
        /// starts a one-second timer. The escaped slashes in the format keep '/' as the separator
        /// whatever the current culture's date separator is.
        /// </summary>
        private void InitTimer()
        {
            txtSystem.Text = DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");
            Timer Time1 = new Timer();
            Time1.Interval = 1000;
            Time1.Tick += new System.EventHandler(this.TimerDateTimeTick);
            Time1.Start();
        }

        /// <summary>
        /// Refreshes the PC time and weekday each second. DayOfWeek counts Sunday as 0 up to
        /// Saturday as 6; the single digit becomes text and '0' becomes '7'. The keys therefore run
        /// from Week1 for Monday to Week7 for Sunday: Sunday gives Week7 and Thursday gives Week4.
        /// </summary>
        private void TimerDateTimeTick(object sender, EventArgs e)
        {
            txtSystem.Text = DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");
            string Day = ((int)DateTime.Now.DayOfWeek).ToString("D").Replace('0', '7');
            txtPCWeek.Text = lang.GetLanguage("Week" + Day);
        }

        /// <summary>
        /// Load order matters. GetLocalLanguage must run before any read, because it rebuilds the
        /// combo lists whose indexes read and write translate to and from meter values.
        /// </summary>
        private void RTC_Load(object sender, EventArgs e)
        {
            InitTimer();
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
       
            btnExportCfg.Text = lang.GetLanguage("Export");
            // Fills the weekday box for the picker's starting value, since dtCustClock_Leave
            // otherwise only runs when focus leaves the picker.
            dtCustClock_Leave(sender, e);

            // Builds six clock base entries whose positions equal the values 0 to 5 sent on write
            // and matched by GetClockBase on read. Index 1 is the starting choice.
            for (int i = 0; i < 6; i++)
                cbClockBase.Items.Add(lang.GetLanguage("ClockBase" + i));
            cbClockBase.SelectedIndex = 1;
        }

        /// <summary>
        /// Sets translated captions and rebuilds the tail of each DST list while keeping every
        /// index where read, write and export expect it: year 'not specified' at 1, month at 12,
        /// day 'second last', 'last' and 'not specified' at 28, 29 and 30, and weekday 'not
        /// specified' at 7 after Monday to Sunday at 0 to 6. Each Remove reads Items[Count - 1], so
        /// the designer lists must hold at least the entries being replaced, or it throws.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("RTC");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");
            
            ckAll.Text = lang.GetLanguage("SelectAll");
            rbSystem.Text = lang.GetLanguage("SystemClock");
            rbCustom.Text = lang.GetLanguage("CustomClock");
            lbYear.Text = lang.GetLanguage("Year");
            lbMonth.Text = lang.GetLanguage("Month");
            lbDay.Text = lang.GetLanguage("Day");
            lbWeek.Text = lang.GetLanguage("Week");
            lbTime.Text = lang.GetLanguage("Time");
            //begin
            cbBeginYear.Items.Remove(cbBeginYear.Items[cbBeginYear.Items.Count - 1]);
            cbBeginYear.Items.Insert(cbBeginYear.Items.Count, lang.GetLanguage("NotSpecified"));

            cbBeginMonth.Items.Remove(cbBeginMonth.Items[cbBeginMonth.Items.Count - 1]);
            cbBeginMonth.Items.Insert(cbBeginMonth.Items.Count, lang.GetLanguage("NotSpecified"));

            // Drops the last three designer entries, leaving days 1 to 28 at indexes 0 to 27. It
            // then appends the three special entries in the order that the codes FD, FE and FF map
            // to.
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count - 1]);
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count - 1]);
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count - 1]);
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("Last2Day"));
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("LastDay"));
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("NotSpecified"));

            // Cleared and refilled rather than patched because every weekday name is translated.
            // The order Week1 to Week7 puts meter weekday values 1 to 7 at index value minus one.
            cbBeginWeek.Items.Clear();
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week1"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week2"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week3"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week4"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week5"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week6"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week7"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("NotSpecified"));
            //End
            cbEndYear.Items.Remove(cbEndYear.Items[cbEndYear.Items.Count - 1]);
            cbEndYear.Items.Insert(cbEndYear.Items.Count, lang.GetLanguage("NotSpecified"));

            cbEndMonth.Items.Remove(cbEndMonth.Items[cbEndMonth.Items.Count - 1]);
            cbEndMonth.Items.Insert(cbEndMonth.Items.Count, lang.GetLanguage("NotSpecified"));

            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count - 1]);
            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count - 1]);
            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count - 1]);
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("Last2Day"));
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("LastDay"));
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("NotSpecified"));

            cbEndWeek.Items.Clear();
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week1"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week2"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week3"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week4"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week5"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week6"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week7"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("NotSpecified"));

            lbBegin.Text = lang.GetLanguage("BeginTime");
            lbEnd.Text = lang.GetLanguage("EndTime");
            btnImport.Text = lang.GetLanguage("Import");
            btnSave.Text = lang.GetLanguage("Save");

            // Item captions come from the CmdUZ keys carrying each item's command id, the same ids
            // the handlers look up in Command_UZ.
            ckTimeZone.Text = lang.GetLanguage("CmdUZ110001");
            ckLocalDate.Text = lang.GetLanguage("CmdUZ110008");
            ckLocalTime.Text = lang.GetLanguage("CmdUZ110009");
            ckClockBase.Text = lang.GetLanguage("CmdUZ110007");

            ckClockStatus.Text = lang.GetLanguage("CmdUZ110002");
            // Item m stands for bit m of the clock status byte, bit 0 first, which is how the read
            // handler ticks them.
            listClockStatus.Items.Clear();
            for (int i = 0; i < 8; i++)
            {
                listClockStatus.Items.Add(lang.GetLanguage("ClockStatus" + (i + 1)));
            }

            ckClockAdjustment.Text = lang.GetLanguage("CmdUZ110020");

            ckClock.Text = lang.GetLanguage("Clock");
            ckDaylightSaving.Text = lang.GetLanguage("DaylightSaving");

            label2.Text = lang.GetLanguage("Deviation");
            label3.Text = lang.GetLanguage("Enable");
            // Index 0 and 1 are written as the values 0 and 1, and a read value is used directly
            // as the index, so the order must stay disabled then enabled.
            cbEnable.Items.Clear();
            cbEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbEnable.Items.Add(lang.GetLanguage("Enable"));
            // Starts both years at 'not specified', so write and export send FFFF unless a read
            // sets a numeric year. Both year boxes are disabled in the designer, so only the read
            // handler changes them.
            cbBeginYear.SelectedIndex = 1;
            cbEndYear.SelectedIndex = 1;

            label4.Text = lang.GetLanguage("unit_s");
            label5.Text = lang.GetLanguage("unit_min.");
            label1.Text = lang.GetLanguage("unit_min.");
        }
        
        private void cbDay_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cbWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mirrors the master box onto every item box. Local date, local time and clock status only
        /// take part in reading, and clock adjustment only in writing and export, so ticking all
        /// does not make the three paths handle the same items.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckClock.Checked = ckAll.Checked;
            ckDaylightSaving.Checked = ckAll.Checked;
            ckTimeZone.Checked = ckAll.Checked;
            ckClockStatus.Checked = ckAll.Checked;
            ckLocalDate.Checked = ckAll.Checked;
            ckLocalTime.Checked = ckAll.Checked;
            ckClockBase.Checked = ckAll.Checked;
            ckClockAdjustment.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Turns a decoded clock base number into the same translated text that fills cbClockBase,
        /// so the caller's IndexOf returns its position: '3' gives ClockBase3 and index 3. A value
        /// above 5 yields 'Unknow:' plus the raw text, which no list item matches, so IndexOf gives
        /// -1 and the selection clears. Text that is not a number from 0 to 255 makes
        /// Convert.ToByte throw.
        /// </summary>
        private string GetClockBase(string v)
        {
            string str = "";
            switch (Convert.ToByte(v))
            {
                case 0:
                    str = lang.GetLanguage("ClockBase0");
                    break;
                case 1:
                    str = lang.GetLanguage("ClockBase1");
                    break;
                case 2:
                    str = lang.GetLanguage("ClockBase2");
                    break;
                case 3:
                    str = lang.GetLanguage("ClockBase3");
                    break;
                case 4:
                    str = lang.GetLanguage("ClockBase4");
                    break;
                case 5:
                    str = lang.GetLanguage("ClockBase5");
                    break;
                default:
                    str = lang.GetLanguage("Unknow") + ":" + v;
                    break;
            }
            return str;
        }

        /// <summary>
        /// Reads the ticked clock items from the meter. Serial settings come from sys.cfg with
        /// defaults of COM1, 1200 baud, 200 and 1500 for the sleeping and waiting times, and
        /// primary address 17. No HLS key is set. Once inside the try, any exception leaves the
        /// handler, but the finally block still resets the meter, closes the port, re-enables the
        /// button and restores the cursor.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            string com, meterno, password;
            int baud;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            com = ini.ReadStrValue("COM", "COM", "COM1");
            baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTimer = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int TimeOut = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopTime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            meterno = ini.ReadStrValue("Config", "MeterNo", "");
            password = ini.ReadStrValue("Config", "Password", "");
            
            protocol.SetCom(com, baud);
            // Both addresses are left-padded to two characters, so '5' becomes '05'. The meter
            // number is passed as read from sys.cfg.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleepTimer;
            protocol.WaittingTime = TimeOut;
            string str = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
               
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the translated protocol error, shows the message
                // returned in str and stops; the finally block still runs.
                if (!protocol.ShakingHand(ref str))
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }
                else ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string addra = string.Empty;

                // Ten fixed slots: clock, time zone, local date, local time, clock base and clock
                // status, then four DST items (begin, end, deviation, enable) that all follow the
                // one DST box. The slot number j picks both the command id and, later, how the
                // reply is decoded, so both switches must change together.
                for (int j = 0; j < 10; j++)
                {
                    // Lets the window repaint and handle input between meter exchanges. The read
                    // button is disabled meanwhile, so it cannot start a second read.
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    
                    switch (j)
                    {
                        // Inside the switch, continue acts on the for loop, so an unticked item is
                        // skipped before any lookup or traffic.
                        case 0: if (!ckClock.Checked) continue;
                            cmdid = 110000;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckClock.Text + "......");
                            break;
                        case 1: if (!ckTimeZone.Checked) continue;
                            cmdid = 110001;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckTimeZone.Text + "......");
                            break;
                        case 2: if (!ckLocalDate.Checked) continue;
                            cmdid = 110008;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckLocalDate.Text + "......");
                            break;
                        case 3: if (!ckLocalTime.Checked) continue;
                            cmdid = 110009;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckLocalTime.Text + "......");
                            break;
                        case 4: if (!ckClockBase.Checked) continue;
                            cmdid = 110007;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckClockBase.Text + "......");
                            break;
                        case 5: if (!ckClockStatus.Checked) continue;
                            cmdid = 110002;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckClockStatus.Text + "......");
                            break;
                        case 6: if (!ckDaylightSaving.Checked) continue;
                            cmdid = 110003;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500035") + "......");
                            break;
                        case 7: if (!ckDaylightSaving.Checked) continue;
                            cmdid = 110004;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500036") + "......");
                            break;
                        case 8: if (!ckDaylightSaving.Checked) continue;
                            cmdid = 110005;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500037") + "......");
                            break;
                        case 9: if (!ckDaylightSaving.Checked) continue;
                            cmdid = 110006;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500038") + "......");
                            break;
                    }
                    //格式化命令
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt = database.GetTable(cmd);
                    // A command id with no table row is skipped. Its progress text stays in the
                    // log with no Success or Failure after it.
                    if (dt.Rows.Count == 0) continue;
                    
                    string SetValue = "";
                    UInt16 DataType = 0;
                    // The OBIS code is stored as dotted decimals and each part becomes two hex
                    // digits, so 0.0.1.0.0.255 gives 0000010000FF. The ClassID and Attribute text
                    // go before and after it unchanged to form the meter address. A part that is
                    // not a number from 0 to 255 makes Convert.ToByte throw.
                    cmd = dt.Rows[0]["Obis"].ToString();
                    int commsset_id = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] tmp = cmd.Split('.');
                    cmd = "";
                    for (int k = 0; k < tmp.Length; k++) cmd += Convert.ToByte(tmp[k]).ToString("X2");
                    addra = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    string classid = dt.Rows[0]["ClassID"].ToString();

                    protocol.MeterCmd = addra;
                    // A null or empty reply counts as failure: the translated error is logged and
                    // the loop moves to the next item without touching that item's controls.
                    cmd = protocol.Read();
                    if (cmd == null || cmd == "")
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        int year =0, month=0, day=0, week=0, tt=0;
                        switch (j)
                        {
                            case 0: //Clock
                                // The decoded clock text is reformatted and must come back exactly
                                // as dd/MM/yyyy HH:mm:ss, or ParseExact throws. The character at
                                // index 9 of the decoded text is taken as the weekday digit, with
                                // 0 mapped to 7 to match the Week keys.
                                str = format.GetDetailData_DLMS(cmd);
                                cmd = format.FormatDateTime(str, true, false);
                                dtCustClock.Value = DateTime.ParseExact(cmd, "dd/MM/yyyy HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                txtCustWeek.Text = lang.GetLanguage("Week" + str.Substring(9, 1).Replace('0', '7'));
                                break;
                            case 1: //Time Zone
                                // The decoded value must parse as a 16-bit integer. NumericUpDown
                                // rejects values outside its designer range of -900 to 900 with an
                                // exception.
                                numTimeZone.Value = (decimal)Convert.ToInt16(format.GetDetailData_DLMS(cmd));
                                break;
                            case 2: //Local Date
                                txtLocalDate.Text = format.GetDetailData_DLMS(cmd);
                                break;
                            case 3://Local Time
                                txtLocalTime.Text = format.GetDetailData_DLMS(cmd);
                                break;
                            case 4://Clock Base
                                // An unknown base clears the selection instead of failing, because
                                // GetClockBase returns text that no item matches.
                                cbClockBase.SelectedIndex =cbClockBase.Items.IndexOf(GetClockBase(format.GetDetailData_DLMS(cmd)));
                                break;
                            case 5://Clock Status
                                // The status byte is written as eight binary digits, most
                                // significant first, and item m reads character 7 - m, which is
                                // bit m. For 129 the text is 10000001, so items 0 and 7 are ticked
                                // and the rest cleared.
                                byte tmpInt = Convert.ToByte(format.GetDetailData_DLMS(cmd));
                                str = Convert.ToString(tmpInt, 2).PadLeft(8, '0');
                                for (int m = 0; m < 8; m++)
                                {
                                    if (str.Substring(7 - m, 1) == "1") listClockStatus.SetItemChecked(m, true);
                                    else  listClockStatus.SetItemChecked(m, false);
                                }
                                break;
                            case 6://Begin DST
                                // The decoded DST begin is read as hex text: four digits of year,
                                // then two each of month, day, weekday and hour. For FFFF03FE0702,
                                // the year 65535 means not specified, month 3 selects index 2, day
                                // 254 selects index 29 (last day), weekday 7 selects index 6 and
                                // hour 2 selects 02:00:00. Text shorter than twelve characters
                                // makes Substring throw.
                                cmd = format.GetDetailData_DLMS(cmd);
                                
                                year = Convert.ToUInt16(cmd.Substring(0, 4), 16);
                                month = Convert.ToInt16(cmd.Substring(4, 2), 16);
                                day = Convert.ToInt16(cmd.Substring(6, 2), 16);
                                week = Convert.ToInt16(cmd.Substring(8, 2), 16);
                                tt = Convert.ToInt16(cmd.Substring(10, 2), 16);


                                // Setting Text rather than SelectedIndex lets a year outside the
                                // two list items still be shown. Write tests SelectedIndex == 1
                                // and otherwise parses this text.
                                if (year == 65535) cbBeginYear.Text = lang.GetLanguage("NotSpecified");
                                else cbBeginYear.Text = year.ToString();

                               
                               
                                try
                                {
                                    // Month 255 selects 'not specified' at 12. A month of 0 yields
                                    // -1, which just clears the selection. Months from 14 up give
                                    // an index past the list; the exception is caught and the
                                    // selection cleared.
                                    if (month == 255) cbBeginMonth.SelectedIndex = 12;
                                    else cbBeginMonth.SelectedIndex = month - 1;
                                }
                                catch
                                {
                                    cbBeginMonth.SelectedIndex = -1;
                                }

                                // The three special day codes map to the last three entries: 253
                                // to second last day at 28, 254 to last day at 29 and 255 to not
                                // specified at 30. Other days go to day - 1. This default is not
                                // inside a try, so a day from 32 to 252 gives an index past 30,
                                // and its exception leaves the whole read through the finally
                                // block.
                                switch (day)
                                {
                                    case 255: cbBeginDay.SelectedIndex = 30; break;
                                    case 253: cbBeginDay.SelectedIndex = 28; break;
                                    case 254: cbBeginDay.SelectedIndex = 29; break;
                                    default: cbBeginDay.SelectedIndex = day - 1; break;
                                }

                                try
                                {
                                    // Weekday 255 selects 'not specified' at 7, and 1 to 7 select
                                    // Monday to Sunday. Out-of-range values are caught and clear
                                    // the selection.
                                    if (week == 255) cbBeginWeek.SelectedIndex = 7;
                                    else cbBeginWeek.SelectedIndex = week - 1;
                                }
                                catch
                                {
                                    cbBeginWeek.SelectedIndex = -1;
                                }

                                try
                                {
                                    // The hour value is the index into the 24 hourly entries, 0 to
                                    // 23. Anything larger is caught and clears the selection.
                                    cbBeginTime.SelectedIndex = tt;
                                }
                                catch
                                {
                                    cbBeginTime.SelectedIndex = -1;
                                }
                                break;
                            case 7://ENd DST
                                // Same layout and mapping as the begin block, applied to the end
                                // controls.
                                cmd = format.GetDetailData_DLMS(cmd);

                                year = Convert.ToUInt16(cmd.Substring(0, 4), 16);
                                month = Convert.ToInt16(cmd.Substring(4, 2), 16);
                                day = Convert.ToInt16(cmd.Substring(6, 2), 16);
                                week = Convert.ToInt16(cmd.Substring(8, 2), 16);
                                tt = Convert.ToInt16(cmd.Substring(10, 2), 16);


                                if (year == 65535) cbEndYear.Text = lang.GetLanguage("NotSpecified");
                                else cbEndYear.Text = year.ToString();

                                try
                                {
                                    if (month == 255) cbEndMonth.SelectedIndex = 12;
                                    else cbEndMonth.SelectedIndex = month - 1;
                                }
                                catch
                                {
                                    cbEndMonth.SelectedIndex = -1;
                                }
                                
                                switch (day)
                                {
                                    case 255: cbEndDay.SelectedIndex = 30; break;
                                    case 253: cbEndDay.SelectedIndex = 28; break;
                                    case 254: cbEndDay.SelectedIndex = 29; break;
                                    default: cbEndDay.SelectedIndex = day - 1; break;
                                }

                                try
                                {
                                    if (week == 255) cbEndWeek.SelectedIndex = 7;
                                    else cbEndWeek.SelectedIndex = week - 1;
                                }
                                catch
                                {
                                    cbEndWeek.SelectedIndex = -1;
                                }

                                try
                                {
                                    cbEndTime.SelectedIndex = tt;
                                }
                                catch
                                {
                                    cbEndTime.SelectedIndex = -1;
                                }
                                break;
                            case 8://Deviation
                                // Deviation in minutes. The designer limits it to -120 to 120, and
                                // values outside that range throw.
                                numDeviation.Value = (decimal)Convert.ToInt16(format.GetDetailData_DLMS(cmd));
                                break;
                            case 9://Enable
                                // The decoded value is used directly as the index, 0 for disabled
                                // and 1 for enabled. A larger value throws because the list has
                                // two entries.
                                cbEnable.SelectedIndex = (int)Convert.ToInt16(format.GetDetailData_DLMS(cmd));
                                break;
                        }
                    }
                }

            }
            finally
            {
                // Runs on every exit, including the early returns after a failed handshake or a
                // set stop flag, so the meter session is reset and the port closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
               
            }
        }

        /// <summary>
        /// Programs the ticked clock items into the meter, with the same connection setup as the
        /// read handler. Each value is first built as text from the controls, then packed according
        /// to the table's DataType and sent with the table's Write_YN as WriteOrAction. A failed
        /// write is logged in red and the loop goes on with the next item.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            string com, meterno, password;
            int baud;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            com = ini.ReadStrValue("COM", "COM", "COM1");
            baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTimer = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int TimeOut = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopTime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            meterno = ini.ReadStrValue("Config", "MeterNo", "");
            password = ini.ReadStrValue("Config", "Password", "");
            
            protocol.SetCom(com, baud);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), meterno );
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleepTimer;
            protocol.WaittingTime = TimeOut;
            string str = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;

                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref str))
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }
                else ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string addra = string.Empty;
                string dlmsValue = string.Empty;
                // Eight fixed slots: clock, time zone, clock base, DST begin, DST end, DST enable,
                // DST deviation and clock adjustment. The order differs from the read slots, so
                // slot numbers cannot be shared between the two handlers.
                for (int j = 0; j < 8; j++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0: if (!ckClock.Checked) continue;
                            cmdid = 110000;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckClock.Text + "......");
                            // The date is formatted day-first and rearranged to year, month, day.
                            // Year, month and day are converted from decimal to hex; the weekday
                            // is two decimal digits with Sunday's 00 turned into 07; hour, minute
                            // and second are hex. Year 2030 gives 07EE, day 25 gives 19, hour 13
                            // gives 0D and Monday gives 01. A fixed tail is appended, giving 24
                            // hex characters, which is twelve bytes.
                            if (rbSystem.Checked)
                            {
                                str = DateTime.Now.ToString("ddMMyyyy");
                                cmd = str.Substring(4, 4) + str.Substring(2, 2) + str.Substring(0, 2);
                                dlmsValue = Convert.ToUInt32(cmd.Substring(0, 4)).ToString("X4")
                                            + Convert.ToByte(cmd.Substring(4, 2)).ToString("X2")
                                            + Convert.ToByte(cmd.Substring(6, 2)).ToString("X2")
                                            + ((int)DateTime.Now.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07")
                                            + DateTime.Now.Hour.ToString("X2")
                                            + DateTime.Now.Minute.ToString("X2")
                                            + DateTime.Now.Second.ToString("X2");
                                dlmsValue = dlmsValue + "FF800000";
                            }
                            else
                            {
                                // Same encoding, taken from the custom picker instead of the PC
                                // clock.
                                str = dtCustClock.Value.ToString("ddMMyyyy");
                                cmd = str.Substring(4, 4) + str.Substring(2, 2) + str.Substring(0, 2);
                                dlmsValue = Convert.ToUInt32(cmd.Substring(0, 4)).ToString("X4")
                                            + Convert.ToByte(cmd.Substring(4, 2)).ToString("X2")
                                            + Convert.ToByte(cmd.Substring(6, 2)).ToString("X2")
                                            + ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07")
                                            + dtCustClock.Value.Hour.ToString("X2")
                                            + dtCustClock.Value.Minute.ToString("X2")
                                            + dtCustClock.Value.Second.ToString("X2");
                                dlmsValue = dlmsValue + "FF800000";
                            }
                            break;
                        case 1: if (!ckTimeZone.Checked) continue;
                            cmdid = 110001;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckTimeZone.Text + "......");
                            // Numeric values are passed as plain decimal text such as -60 and left
                            // to PackDlmsFormatData to encode for the item's DataType.
                            dlmsValue = numTimeZone.Value.ToString();
                            break;
                        case 2: if (!ckClockBase.Checked) continue;
                            cmdid = 110007;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckClockBase.Text + "......");
                            // The list position is the clock base value, 0 to 5. With nothing
                            // selected this sends -1.
                            dlmsValue = cbClockBase.SelectedIndex.ToString();
                            break;
                        case 3: if (!ckDaylightSaving.Checked) continue;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110003") + "......");
                            cmdid = 110003;
                            dlmsValue = "";
                            // Builds the DST begin as hex text, the inverse of the read decoding.
                            // Year is FFFF when 'not specified' is selected, otherwise the year
                            // text as four hex digits. Month index 12 gives FF, else index + 1.
                            // Day indexes 28, 29 and 30 give FD, FE and FF, else index + 1.
                            // Weekday index 7 gives FF, else index + 1. March, last day, Sunday
                            // and hour 2 with no year give FFFF03FE0702. A month, day or weekday
                            // with no selection is sent as 00, and a year text that is empty or
                            // not a number from 0 to 65535 throws.
                            if (cbBeginYear.SelectedIndex == 1) dlmsValue += "FFFF";
                            else dlmsValue += Convert.ToUInt16(cbBeginYear.Text).ToString("X4");

                            if (cbBeginMonth.SelectedIndex == 12) dlmsValue += "FF";
                            else dlmsValue += Convert.ToByte(cbBeginMonth.SelectedIndex + 1).ToString("X2");

                            switch (cbBeginDay.SelectedIndex)
                            {
                                case 28: dlmsValue += "FD"; break;
                                case 29: dlmsValue += "FE"; break;
                                case 30: dlmsValue += "FF"; break;
                                default: dlmsValue += Convert.ToByte(cbBeginDay.SelectedIndex + 1).ToString("X2"); break;
                            }

                            if (cbBeginWeek.SelectedIndex == 7) dlmsValue += "FF";
                            else dlmsValue += Convert.ToByte(cbBeginWeek.SelectedIndex + 1).ToString("X2");
                            // Hour index 0 to 23 is sent as one hex byte. With no selection FF
                            // (not specified) is sent.
                            dlmsValue += cbBeginTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbBeginTime.SelectedIndex).ToString("X2");
                            // Fixed tail that brings the value to 24 hex characters, twelve bytes.
                            dlmsValue += "000000800000";
                            break;
                        case 4: if (!ckDaylightSaving.Checked) continue;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110004") + "......");
                            cmdid = 110004;
                            dlmsValue = "";
                            // Same encoding as the begin value, read from the end controls.
                            if (cbEndYear.SelectedIndex == 1) dlmsValue += "FFFF";
                            else dlmsValue += Convert.ToUInt16(cbEndYear.Text).ToString("X4");

                            if (cbEndMonth.SelectedIndex == 12) dlmsValue += "FF";
                            else dlmsValue += Convert.ToByte(cbEndMonth.SelectedIndex + 1).ToString("X2");

                            switch (cbEndDay.SelectedIndex)
                            {
                                case 28: dlmsValue += "FD"; break;
                                case 29: dlmsValue += "FE"; break;
                                case 30: dlmsValue += "FF"; break;
                                default: dlmsValue += Convert.ToByte(cbEndDay.SelectedIndex + 1).ToString("X2"); break;
                            }

                            if (cbEndWeek.SelectedIndex == 7) dlmsValue += "FF";
                            else dlmsValue += Convert.ToByte(cbEndWeek.SelectedIndex + 1).ToString("X2");
                            dlmsValue += cbEndTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbEndTime.SelectedIndex).ToString("X2");
                            dlmsValue += "000000800000";
                            break;
                        case 5: if (!ckDaylightSaving.Checked) continue;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110006") + "......");
                            cmdid = 110006;
                            // The selected index is the value: 0 for disabled, 1 for enabled.
                            dlmsValue = cbEnable.SelectedIndex.ToString();
                            break;
                        case 6: if (!ckDaylightSaving.Checked) continue;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110005") + "......");
                            cmdid = 110005;
                            // Minutes, in steps of 30 between -120 and 120 as set in the designer.
                            dlmsValue = numDeviation.Value.ToString();
                            break;
                        case 7: if (!ckClockAdjustment.Checked) continue;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, ckClockAdjustment.Text + "......");
                            cmdid = 110020;
                            // Seconds, limited to -900 to 900 by the designer.
                            dlmsValue = numClockAdjustment.Value.ToString();
                            break;

                    }
                    //格式化命令
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt = database.GetTable(cmd);
                    // Items without a table row are skipped silently after their progress text is
                    // logged.
                    if (dt.Rows.Count == 0) continue;
                    
                    // DataType decides how PackDlmsFormatData encodes the text value. The
                    // OBIS-to-address conversion is the same as in the read handler.
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] tmp = cmd.Split('.');
                    cmd = "";
                    for (int k = 0; k < tmp.Length; k++) cmd += Convert.ToByte(tmp[k]).ToString("X2");
                    addra = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();

                    str = format.PackDlmsFormatData(dlmsValue, DataType);

                    // Write_YN from the table goes to the protocol unchanged as WriteOrAction,
                    // together with the address and the packed data.
                    int w_y = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.WriteOrAction = w_y;
                    protocol.MeterCmd = addra;
                    protocol.WriteData = str;
                    // Write returns false on failure; the translated error is logged and the next
                    // item still runs.
                    bool ndre = protocol.Write();
                    if (!ndre)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

            }
            finally
            {
                // Runs on every exit, as in the read handler, so the session is reset and the port
                // closed even after an early return.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
                
            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the weekday of the custom picker value. The day number is padded to two digits, 00
        /// for Sunday becomes 07, and the last digit picks the key: Sunday gives Week7 and
        /// Wednesday gives Week3. It runs only on load and when focus leaves the picker, so the box
        /// can lag while the picker is still being edited.
        /// </summary>
        private void dtCustClock_Leave(object sender, EventArgs e)
        {
            string Week=((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
            txtCustWeek.Text = lang.GetLanguage("Week" + Week.Substring(1));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the same values as the write handler without opening a port, packs them with the
        /// table's DataType and saves them as lines through CfgFile. The first line is '#' plus the
        /// form title, and each item adds '#*address*packed data*label*Write_YN'. With nothing
        /// ticked, only the title line is saved. Exceptions are not caught here; the finally block
        /// only restores the cursor.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                
                ArrayList sl = new ArrayList();
                string cmd = string.Empty;
                string obis = string.Empty;
                string data = string.Empty;
                string str = string.Empty;
                
                sl.Add("#" + this.Text);

                string funName = "";
                for (int j = 0; j < 8; j++)
                {
                    Application.DoEvents();
                    // A set stop flag returns before CfgFile.Save, so nothing is written.
                    if (stop) return;
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0: if (!ckClock.Checked) continue;
                            cmdid = 110000;
                            if (rbSystem.Checked)
                            {
                                str = DateTime.Now.ToString("ddMMyyyy");
                                cmd = str.Substring(4, 4) + str.Substring(2, 2) + str.Substring(0, 2);
                                data = Convert.ToUInt32(cmd.Substring(0, 4)).ToString("X4")
                                            + Convert.ToByte(cmd.Substring(4, 2)).ToString("X2")
                                            + Convert.ToByte(cmd.Substring(6, 2)).ToString("X2")
                                            + ((int)DateTime.Now.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07")
                                            + DateTime.Now.Hour.ToString("X2")
                                            + DateTime.Now.Minute.ToString("X2")
                                            + DateTime.Now.Second.ToString("X2");
                                data = data + "FF800000";
                                // The label stored with each line is the item's caption, or the
                                // clock source's caption for the clock item.
                                funName = rbSystem.Text;
                            }
                            else
                            {
                                str = dtCustClock.Value.ToString("ddMMyyyy");
                                cmd = str.Substring(4, 4) + str.Substring(2, 2) + str.Substring(0, 2);
                                data = Convert.ToUInt32(cmd.Substring(0, 4)).ToString("X4")
                                            + Convert.ToByte(cmd.Substring(4, 2)).ToString("X2")
                                            + Convert.ToByte(cmd.Substring(6, 2)).ToString("X2")
                                            + ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07")
                                            + dtCustClock.Value.Hour.ToString("X2")
                                            + dtCustClock.Value.Minute.ToString("X2")
                                            + dtCustClock.Value.Second.ToString("X2");
                                data = data + "FF800000";
                                funName = rbCustom.Text;
                            }
                            break;
                        case 1: if (!ckTimeZone.Checked) continue;
                            cmdid = 110001;
                            data = numTimeZone.Value.ToString();
                            funName = ckTimeZone.Text;
                            break;
                        case 2: if (!ckClockBase.Checked) continue;
                            cmdid = 110007;
                            data = cbClockBase.SelectedIndex.ToString();
                            funName = ckClockBase.Text;
                            break;
                        case 3: if (!ckDaylightSaving.Checked) continue;
                            cmdid = 110003;
                            data = "";
                            if (cbBeginYear.SelectedIndex == 1) data += "FFFF";
                            else data += Convert.ToUInt16(cbBeginYear.Text).ToString("X4");

                            if (cbBeginMonth.SelectedIndex == 12) data += "FF";
                            else data += Convert.ToByte(cbBeginMonth.SelectedIndex + 1).ToString("X2");

                            switch (cbBeginDay.SelectedIndex)
                            {
                                case 28: data += "FD"; break;
                                case 29: data += "FE"; break;
                                case 30: data += "FF"; break;
                                default: data += Convert.ToByte(cbBeginDay.SelectedIndex + 1).ToString("X2"); break;
                            }

                            if (cbBeginWeek.SelectedIndex == 7) data += "FF";
                            else data += Convert.ToByte(cbBeginWeek.SelectedIndex + 1).ToString("X2");
                            data += cbBeginTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbBeginTime.SelectedIndex).ToString("X2");
                            data += "000000800000";
                            funName = lang.GetLanguage("CmdUZ110003");
                            break;
                        case 4: if (!ckDaylightSaving.Checked) continue;
                            cmdid = 110004;
                            data = "";
                            if (cbEndYear.SelectedIndex == 1) data += "FFFF";
                            else data += Convert.ToUInt16(cbEndYear.Text).ToString("X4");

                            if (cbEndMonth.SelectedIndex == 12) data += "FF";
                            else data += Convert.ToByte(cbEndMonth.SelectedIndex + 1).ToString("X2");

                            switch (cbEndDay.SelectedIndex)
                            {
                                case 28: data += "FD"; break;
                                case 29: data += "FE"; break;
                                case 30: data += "FF"; break;
                                default: data += Convert.ToByte(cbEndDay.SelectedIndex + 1).ToString("X2"); break;
                            }

                            if (cbEndWeek.SelectedIndex == 7) data += "FF";
                            else data += Convert.ToByte(cbEndWeek.SelectedIndex + 1).ToString("X2");
                            data += cbEndTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbEndTime.SelectedIndex).ToString("X2");
                            data += "000000800000";
                            funName = lang.GetLanguage("CmdUZ110004");
                            break;
                        case 5: if (!ckDaylightSaving.Checked) continue;
                            cmdid = 110006;
                            data = cbEnable.SelectedIndex.ToString();
                            funName = lang.GetLanguage("CmdUZ110006");
                            break;
                        case 6: if (!ckDaylightSaving.Checked) continue;
                            cmdid = 110005;
                            data = numDeviation.Value.ToString();
                            funName = lang.GetLanguage("CmdUZ110005");
                            break;
                        case 7: if (!ckClockAdjustment.Checked) continue;
                            cmdid = 110020;
                            data = numClockAdjustment.Value.ToString();
                            funName = ckClockAdjustment.Text;
                            break;
                    }
                    //格式化命令
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt = database.GetTable(cmd);
                    if (dt.Rows.Count == 0) continue;
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] tmp = cmd.Split('.');
                    cmd = "";
                    for (int k = 0; k < tmp.Length; k++) cmd += Convert.ToByte(tmp[k]).ToString("X2");
                    obis = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();

                    data = format.PackDlmsFormatData(data, DataType);
                    int w_y = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    
                    // With the PC clock chosen, the packed moment is replaced by the marker
                    // SYSTEM, so the file stores no fixed time. A custom clock keeps its packed
                    // value.
                    if(cmdid==110000 && ckClock.Checked && rbSystem.Checked) data= "SYSTEM";

                    sl.Add("#*" + obis + "*" + data + "*" + funName + "*" + w_y);
                }
                CfgFile cfg = new CfgFile();
                cfg.Save(sl);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Releases designer components when disposing, then lets Form release the window and its
        /// controls.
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
        /// Designer layout. Besides positions, it sets rules the handlers rely on: the placeholder
        /// list entries that GetLocalLanguage replaces, the year boxes disabled with two entries,
        /// and the clock status list disabled for display only. It also sets the ranges: -900 to
        /// 900 for time zone and clock adjustment, and -120 to 120 in steps of 30 for deviation,
        /// which is read-only and starts at 60. The PC clock is chosen by default, and the import,
        /// save and stop buttons are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cbClockBase = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numTimeZone = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numClockAdjustment = new System.Windows.Forms.NumericUpDown();
            this.ckClockAdjustment = new System.Windows.Forms.CheckBox();
            this.ckClockStatus = new System.Windows.Forms.CheckBox();
            this.listClockStatus = new System.Windows.Forms.CheckedListBox();
            this.ckClockBase = new System.Windows.Forms.CheckBox();
            this.ckTimeZone = new System.Windows.Forms.CheckBox();
            this.txtLocalTime = new System.Windows.Forms.TextBox();
            this.ckLocalTime = new System.Windows.Forms.CheckBox();
            this.txtLocalDate = new System.Windows.Forms.TextBox();
            this.ckLocalDate = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbEnable = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbEnd = new System.Windows.Forms.Label();
            this.cbEndWeek = new System.Windows.Forms.ComboBox();
            this.cbEndTime = new System.Windows.Forms.ComboBox();
            this.cbEndDay = new System.Windows.Forms.ComboBox();
            this.cbEndMonth = new System.Windows.Forms.ComboBox();
            this.cbEndYear = new System.Windows.Forms.ComboBox();
            this.lbBegin = new System.Windows.Forms.Label();
            this.cbBeginWeek = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbWeek = new System.Windows.Forms.Label();
            this.cbBeginTime = new System.Windows.Forms.ComboBox();
            this.numDeviation = new System.Windows.Forms.NumericUpDown();
            this.lbTime = new System.Windows.Forms.Label();
            this.cbBeginDay = new System.Windows.Forms.ComboBox();
            this.lbDay = new System.Windows.Forms.Label();
            this.cbBeginMonth = new System.Windows.Forms.ComboBox();
            this.lbMonth = new System.Windows.Forms.Label();
            this.cbBeginYear = new System.Windows.Forms.ComboBox();
            this.lbYear = new System.Windows.Forms.Label();
            this.ckDaylightSaving = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dtCustClock = new System.Windows.Forms.DateTimePicker();
            this.txtCustWeek = new System.Windows.Forms.TextBox();
            this.txtPCWeek = new System.Windows.Forms.TextBox();
            this.ckClock = new System.Windows.Forms.CheckBox();
            this.txtSystem = new System.Windows.Forms.TextBox();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.rbSystem = new System.Windows.Forms.RadioButton();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeZone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClockAdjustment)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviation)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnImport);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(926, 53);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(218, 12);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 87;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = global::ELVERIX.Properties.Resources.Download;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(499, 11);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(97, 30);
            this.btnImport.TabIndex = 37;
            this.btnImport.Text = "导 入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::ELVERIX.Properties.Resources.png_0034;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(602, 12);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(97, 30);
            this.btnSave.TabIndex = 36;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(115, 12);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(396, 11);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.cbClockBase);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numTimeZone);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.numClockAdjustment);
            this.gbMeterPara.Controls.Add(this.ckClockAdjustment);
            this.gbMeterPara.Controls.Add(this.ckClockStatus);
            this.gbMeterPara.Controls.Add(this.listClockStatus);
            this.gbMeterPara.Controls.Add(this.ckClockBase);
            this.gbMeterPara.Controls.Add(this.ckTimeZone);
            this.gbMeterPara.Controls.Add(this.txtLocalTime);
            this.gbMeterPara.Controls.Add(this.ckLocalTime);
            this.gbMeterPara.Controls.Add(this.txtLocalDate);
            this.gbMeterPara.Controls.Add(this.ckLocalDate);
            this.gbMeterPara.Controls.Add(this.groupBox2);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 53);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(926, 626);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cbClockBase
            // 
            this.cbClockBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClockBase.FormattingEnabled = true;
            this.cbClockBase.Location = new System.Drawing.Point(177, 258);
            this.cbClockBase.Name = "cbClockBase";
            this.cbClockBase.Size = new System.Drawing.Size(145, 22);
            this.cbClockBase.TabIndex = 118;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(310, 177);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 14);
            this.label5.TabIndex = 117;
            this.label5.Text = "min.";
            // 
            // numTimeZone
            // 
            this.numTimeZone.Location = new System.Drawing.Point(177, 174);
            this.numTimeZone.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numTimeZone.Minimum = new decimal(new int[] {
            900,
            0,
            0,
            -2147483648});
            this.numTimeZone.Name = "numTimeZone";
            this.numTimeZone.Size = new System.Drawing.Size(127, 22);
            this.numTimeZone.TabIndex = 116;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(586, 306);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 14);
            this.label4.TabIndex = 115;
            this.label4.Text = "s";
            // 
            // numClockAdjustment
            // 
            this.numClockAdjustment.Location = new System.Drawing.Point(523, 303);
            this.numClockAdjustment.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
            this.numClockAdjustment.Minimum = new decimal(new int[] {
            900,
            0,
            0,
            -2147483648});
            this.numClockAdjustment.Name = "numClockAdjustment";
            this.numClockAdjustment.Size = new System.Drawing.Size(62, 22);
            this.numClockAdjustment.TabIndex = 114;
            // 
            // ckClockAdjustment
            // 
            this.ckClockAdjustment.AutoSize = true;
            this.ckClockAdjustment.Location = new System.Drawing.Point(366, 307);
            this.ckClockAdjustment.Name = "ckClockAdjustment";
            this.ckClockAdjustment.Size = new System.Drawing.Size(119, 18);
            this.ckClockAdjustment.TabIndex = 113;
            this.ckClockAdjustment.Text = "Clock Adjustment";
            this.ckClockAdjustment.UseVisualStyleBackColor = true;
            // 
            // ckClockStatus
            // 
            this.ckClockStatus.AutoSize = true;
            this.ckClockStatus.Location = new System.Drawing.Point(44, 289);
            this.ckClockStatus.Name = "ckClockStatus";
            this.ckClockStatus.Size = new System.Drawing.Size(91, 18);
            this.ckClockStatus.TabIndex = 109;
            this.ckClockStatus.Text = "Clock Status";
            this.ckClockStatus.UseVisualStyleBackColor = true;
            // 
            // listClockStatus
            // 
            this.listClockStatus.Enabled = false;
            this.listClockStatus.FormattingEnabled = true;
            this.listClockStatus.Items.AddRange(new object[] {
            "invalid value",
            "doubtful value",
            "different clock base",
            "invalid clock status",
            "reserved",
            "reserved",
            "reserved",
            "daylight saving active"});
            this.listClockStatus.Location = new System.Drawing.Point(177, 289);
            this.listClockStatus.Name = "listClockStatus";
            this.listClockStatus.Size = new System.Drawing.Size(143, 140);
            this.listClockStatus.TabIndex = 110;
            // 
            // ckClockBase
            // 
            this.ckClockBase.AutoSize = true;
            this.ckClockBase.Location = new System.Drawing.Point(44, 260);
            this.ckClockBase.Name = "ckClockBase";
            this.ckClockBase.Size = new System.Drawing.Size(84, 18);
            this.ckClockBase.TabIndex = 111;
            this.ckClockBase.Text = "Clock Base";
            this.ckClockBase.UseVisualStyleBackColor = true;
            // 
            // ckTimeZone
            // 
            this.ckTimeZone.AutoSize = true;
            this.ckTimeZone.Location = new System.Drawing.Point(44, 176);
            this.ckTimeZone.Name = "ckTimeZone";
            this.ckTimeZone.Size = new System.Drawing.Size(83, 18);
            this.ckTimeZone.TabIndex = 107;
            this.ckTimeZone.Text = "Time Zone";
            this.ckTimeZone.UseVisualStyleBackColor = true;
            // 
            // txtLocalTime
            // 
            this.txtLocalTime.Location = new System.Drawing.Point(177, 230);
            this.txtLocalTime.Name = "txtLocalTime";
            this.txtLocalTime.ReadOnly = true;
            this.txtLocalTime.Size = new System.Drawing.Size(143, 22);
            this.txtLocalTime.TabIndex = 88;
            // 
            // ckLocalTime
            // 
            this.ckLocalTime.AutoSize = true;
            this.ckLocalTime.Location = new System.Drawing.Point(44, 232);
            this.ckLocalTime.Name = "ckLocalTime";
            this.ckLocalTime.Size = new System.Drawing.Size(84, 18);
            this.ckLocalTime.TabIndex = 87;
            this.ckLocalTime.Text = "Local Time";
            this.ckLocalTime.UseVisualStyleBackColor = true;
            // 
            // txtLocalDate
            // 
            this.txtLocalDate.Location = new System.Drawing.Point(177, 202);
            this.txtLocalDate.Name = "txtLocalDate";
            this.txtLocalDate.ReadOnly = true;
            this.txtLocalDate.Size = new System.Drawing.Size(143, 22);
            this.txtLocalDate.TabIndex = 86;
            // 
            // ckLocalDate
            // 
            this.ckLocalDate.AutoSize = true;
            this.ckLocalDate.Location = new System.Drawing.Point(44, 204);
            this.ckLocalDate.Name = "ckLocalDate";
            this.ckLocalDate.Size = new System.Drawing.Size(83, 18);
            this.ckLocalDate.TabIndex = 85;
            this.ckLocalDate.Text = "Local Date";
            this.ckLocalDate.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbEnable);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.lbEnd);
            this.groupBox2.Controls.Add(this.cbEndWeek);
            this.groupBox2.Controls.Add(this.cbEndTime);
            this.groupBox2.Controls.Add(this.cbEndDay);
            this.groupBox2.Controls.Add(this.cbEndMonth);
            this.groupBox2.Controls.Add(this.cbEndYear);
            this.groupBox2.Controls.Add(this.lbBegin);
            this.groupBox2.Controls.Add(this.cbBeginWeek);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lbWeek);
            this.groupBox2.Controls.Add(this.cbBeginTime);
            this.groupBox2.Controls.Add(this.numDeviation);
            this.groupBox2.Controls.Add(this.lbTime);
            this.groupBox2.Controls.Add(this.cbBeginDay);
            this.groupBox2.Controls.Add(this.lbDay);
            this.groupBox2.Controls.Add(this.cbBeginMonth);
            this.groupBox2.Controls.Add(this.lbMonth);
            this.groupBox2.Controls.Add(this.cbBeginYear);
            this.groupBox2.Controls.Add(this.lbYear);
            this.groupBox2.Controls.Add(this.ckDaylightSaving);
            this.groupBox2.Location = new System.Drawing.Point(347, 29);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(397, 266);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // cbEnable
            // 
            this.cbEnable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEnable.FormattingEnabled = true;
            this.cbEnable.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.cbEnable.Location = new System.Drawing.Point(82, 228);
            this.cbEnable.Name = "cbEnable";
            this.cbEnable.Size = new System.Drawing.Size(145, 22);
            this.cbEnable.TabIndex = 113;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 232);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 14);
            this.label3.TabIndex = 112;
            this.label3.Text = "Enabled";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 202);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 14);
            this.label2.TabIndex = 111;
            this.label2.Text = "Deviation";
            // 
            // lbEnd
            // 
            this.lbEnd.AutoSize = true;
            this.lbEnd.Location = new System.Drawing.Point(292, 24);
            this.lbEnd.Name = "lbEnd";
            this.lbEnd.Size = new System.Drawing.Size(31, 14);
            this.lbEnd.TabIndex = 101;
            this.lbEnd.Text = "结束";
            // 
            // cbEndWeek
            // 
            this.cbEndWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEndWeek.FormattingEnabled = true;
            this.cbEndWeek.Items.AddRange(new object[] {
            "星期一",
            "星期二",
            "星期三",
            "星期四",
            "星期五",
            "星期六",
            "星期日",
            "not specified"});
            this.cbEndWeek.Location = new System.Drawing.Point(240, 135);
            this.cbEndWeek.Name = "cbEndWeek";
            this.cbEndWeek.Size = new System.Drawing.Size(145, 22);
            this.cbEndWeek.TabIndex = 100;
            // 
            // cbEndTime
            // 
            this.cbEndTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEndTime.FormattingEnabled = true;
            this.cbEndTime.Items.AddRange(new object[] {
            "00:00:00",
            "01:00:00",
            "02:00:00",
            "03:00:00",
            "04:00:00",
            "05:00:00",
            "06:00:00",
            "07:00:00",
            "08:00:00",
            "09:00:00",
            "10:00:00",
            "11:00:00",
            "12:00:00",
            "13:00:00",
            "14:00:00",
            "15:00:00",
            "16:00:00",
            "17:00:00",
            "18:00:00",
            "19:00:00",
            "20:00:00",
            "21:00:00",
            "22:00:00",
            "23:00:00"});
            this.cbEndTime.Location = new System.Drawing.Point(240, 166);
            this.cbEndTime.Name = "cbEndTime";
            this.cbEndTime.Size = new System.Drawing.Size(145, 22);
            this.cbEndTime.TabIndex = 99;
            // 
            // cbEndDay
            // 
            this.cbEndDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEndDay.FormattingEnabled = true;
            this.cbEndDay.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "2nd last day of month",
            "last day of month",
            "not specified"});
            this.cbEndDay.Location = new System.Drawing.Point(240, 105);
            this.cbEndDay.Name = "cbEndDay";
            this.cbEndDay.Size = new System.Drawing.Size(145, 22);
            this.cbEndDay.TabIndex = 98;
            // 
            // cbEndMonth
            // 
            this.cbEndMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEndMonth.FormattingEnabled = true;
            this.cbEndMonth.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "not specified"});
            this.cbEndMonth.Location = new System.Drawing.Point(240, 75);
            this.cbEndMonth.Name = "cbEndMonth";
            this.cbEndMonth.Size = new System.Drawing.Size(145, 22);
            this.cbEndMonth.TabIndex = 97;
            // 
            // cbEndYear
            // 
            this.cbEndYear.Enabled = false;
            this.cbEndYear.FormattingEnabled = true;
            this.cbEndYear.Items.AddRange(new object[] {
            "2012",
            "not specified"});
            this.cbEndYear.Location = new System.Drawing.Point(240, 44);
            this.cbEndYear.MaxLength = 4;
            this.cbEndYear.Name = "cbEndYear";
            this.cbEndYear.Size = new System.Drawing.Size(145, 22);
            this.cbEndYear.TabIndex = 96;
            // 
            // lbBegin
            // 
            this.lbBegin.AutoSize = true;
            this.lbBegin.Location = new System.Drawing.Point(138, 23);
            this.lbBegin.Name = "lbBegin";
            this.lbBegin.Size = new System.Drawing.Size(31, 14);
            this.lbBegin.TabIndex = 95;
            this.lbBegin.Text = "开始";
            // 
            // cbBeginWeek
            // 
            this.cbBeginWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBeginWeek.FormattingEnabled = true;
            this.cbBeginWeek.Items.AddRange(new object[] {
            "星期一",
            "星期二",
            "星期三",
            "星期四",
            "星期五",
            "星期六",
            "星期日",
            "not specified"});
            this.cbBeginWeek.Location = new System.Drawing.Point(82, 134);
            this.cbBeginWeek.Name = "cbBeginWeek";
            this.cbBeginWeek.Size = new System.Drawing.Size(145, 22);
            this.cbBeginWeek.TabIndex = 94;
            this.cbBeginWeek.SelectedIndexChanged += new System.EventHandler(this.cbWeek_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(233, 202);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 14);
            this.label1.TabIndex = 104;
            this.label1.Text = "min.";
            // 
            // lbWeek
            // 
            this.lbWeek.AutoSize = true;
            this.lbWeek.Location = new System.Drawing.Point(20, 139);
            this.lbWeek.Name = "lbWeek";
            this.lbWeek.Size = new System.Drawing.Size(19, 14);
            this.lbWeek.TabIndex = 93;
            this.lbWeek.Text = "周";
            // 
            // cbBeginTime
            // 
            this.cbBeginTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBeginTime.FormattingEnabled = true;
            this.cbBeginTime.Items.AddRange(new object[] {
            "00:00:00",
            "01:00:00",
            "02:00:00",
            "03:00:00",
            "04:00:00",
            "05:00:00",
            "06:00:00",
            "07:00:00",
            "08:00:00",
            "09:00:00",
            "10:00:00",
            "11:00:00",
            "12:00:00",
            "13:00:00",
            "14:00:00",
            "15:00:00",
            "16:00:00",
            "17:00:00",
            "18:00:00",
            "19:00:00",
            "20:00:00",
            "21:00:00",
            "22:00:00",
            "23:00:00"});
            this.cbBeginTime.Location = new System.Drawing.Point(82, 165);
            this.cbBeginTime.Name = "cbBeginTime";
            this.cbBeginTime.Size = new System.Drawing.Size(145, 22);
            this.cbBeginTime.TabIndex = 92;
            // 
            // numDeviation
            // 
            this.numDeviation.Increment = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numDeviation.Location = new System.Drawing.Point(82, 197);
            this.numDeviation.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numDeviation.Minimum = new decimal(new int[] {
            120,
            0,
            0,
            -2147483648});
            this.numDeviation.Name = "numDeviation";
            this.numDeviation.ReadOnly = true;
            this.numDeviation.Size = new System.Drawing.Size(145, 22);
            this.numDeviation.TabIndex = 103;
            this.numDeviation.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Location = new System.Drawing.Point(20, 169);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(19, 14);
            this.lbTime.TabIndex = 91;
            this.lbTime.Text = "时";
            // 
            // cbBeginDay
            // 
            this.cbBeginDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBeginDay.FormattingEnabled = true;
            this.cbBeginDay.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "2nd last day of month",
            "last day of month",
            "not specified"});
            this.cbBeginDay.Location = new System.Drawing.Point(82, 104);
            this.cbBeginDay.Name = "cbBeginDay";
            this.cbBeginDay.Size = new System.Drawing.Size(145, 22);
            this.cbBeginDay.TabIndex = 90;
            this.cbBeginDay.SelectedIndexChanged += new System.EventHandler(this.cbDay_SelectedIndexChanged);
            // 
            // lbDay
            // 
            this.lbDay.AutoSize = true;
            this.lbDay.Location = new System.Drawing.Point(20, 109);
            this.lbDay.Name = "lbDay";
            this.lbDay.Size = new System.Drawing.Size(19, 14);
            this.lbDay.TabIndex = 89;
            this.lbDay.Text = "日";
            // 
            // cbBeginMonth
            // 
            this.cbBeginMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBeginMonth.FormattingEnabled = true;
            this.cbBeginMonth.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "not specified"});
            this.cbBeginMonth.Location = new System.Drawing.Point(82, 74);
            this.cbBeginMonth.Name = "cbBeginMonth";
            this.cbBeginMonth.Size = new System.Drawing.Size(145, 22);
            this.cbBeginMonth.TabIndex = 88;
            // 
            // lbMonth
            // 
            this.lbMonth.AutoSize = true;
            this.lbMonth.Location = new System.Drawing.Point(20, 78);
            this.lbMonth.Name = "lbMonth";
            this.lbMonth.Size = new System.Drawing.Size(19, 14);
            this.lbMonth.TabIndex = 87;
            this.lbMonth.Text = "月";
            // 
            // cbBeginYear
            // 
            this.cbBeginYear.Enabled = false;
            this.cbBeginYear.FormattingEnabled = true;
            this.cbBeginYear.Items.AddRange(new object[] {
            "2012",
            "not specified"});
            this.cbBeginYear.Location = new System.Drawing.Point(82, 43);
            this.cbBeginYear.MaxLength = 4;
            this.cbBeginYear.Name = "cbBeginYear";
            this.cbBeginYear.Size = new System.Drawing.Size(145, 22);
            this.cbBeginYear.TabIndex = 86;
            // 
            // lbYear
            // 
            this.lbYear.AutoSize = true;
            this.lbYear.Location = new System.Drawing.Point(20, 48);
            this.lbYear.Name = "lbYear";
            this.lbYear.Size = new System.Drawing.Size(19, 14);
            this.lbYear.TabIndex = 85;
            this.lbYear.Text = "年";
            // 
            // ckDaylightSaving
            // 
            this.ckDaylightSaving.AutoSize = true;
            this.ckDaylightSaving.Location = new System.Drawing.Point(19, 0);
            this.ckDaylightSaving.Name = "ckDaylightSaving";
            this.ckDaylightSaving.Size = new System.Drawing.Size(139, 18);
            this.ckDaylightSaving.TabIndex = 84;
            this.ckDaylightSaving.Text = "Daylight Saving Time";
            this.ckDaylightSaving.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtCustClock);
            this.groupBox1.Controls.Add(this.txtCustWeek);
            this.groupBox1.Controls.Add(this.txtPCWeek);
            this.groupBox1.Controls.Add(this.ckClock);
            this.groupBox1.Controls.Add(this.txtSystem);
            this.groupBox1.Controls.Add(this.rbCustom);
            this.groupBox1.Controls.Add(this.rbSystem);
            this.groupBox1.Location = new System.Drawing.Point(25, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(306, 139);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // dtCustClock
            // 
            this.dtCustClock.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dtCustClock.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtCustClock.Location = new System.Drawing.Point(152, 78);
            this.dtCustClock.Name = "dtCustClock";
            this.dtCustClock.Size = new System.Drawing.Size(143, 22);
            this.dtCustClock.TabIndex = 89;
            this.dtCustClock.Leave += new System.EventHandler(this.dtCustClock_Leave);
            // 
            // txtCustWeek
            // 
            this.txtCustWeek.Location = new System.Drawing.Point(152, 107);
            this.txtCustWeek.Name = "txtCustWeek";
            this.txtCustWeek.ReadOnly = true;
            this.txtCustWeek.Size = new System.Drawing.Size(143, 22);
            this.txtCustWeek.TabIndex = 88;
            // 
            // txtPCWeek
            // 
            this.txtPCWeek.Location = new System.Drawing.Point(152, 49);
            this.txtPCWeek.Name = "txtPCWeek";
            this.txtPCWeek.ReadOnly = true;
            this.txtPCWeek.Size = new System.Drawing.Size(143, 22);
            this.txtPCWeek.TabIndex = 85;
            // 
            // ckClock
            // 
            this.ckClock.AutoSize = true;
            this.ckClock.Location = new System.Drawing.Point(19, 0);
            this.ckClock.Name = "ckClock";
            this.ckClock.Size = new System.Drawing.Size(54, 18);
            this.ckClock.TabIndex = 84;
            this.ckClock.Text = "Clock";
            this.ckClock.UseVisualStyleBackColor = true;
            // 
            // txtSystem
            // 
            this.txtSystem.Location = new System.Drawing.Point(152, 21);
            this.txtSystem.Name = "txtSystem";
            this.txtSystem.ReadOnly = true;
            this.txtSystem.Size = new System.Drawing.Size(143, 22);
            this.txtSystem.TabIndex = 82;
            // 
            // rbCustom
            // 
            this.rbCustom.AutoSize = true;
            this.rbCustom.Location = new System.Drawing.Point(35, 81);
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.Size = new System.Drawing.Size(85, 18);
            this.rbCustom.TabIndex = 80;
            this.rbCustom.Text = "自定义时钟";
            this.rbCustom.UseVisualStyleBackColor = true;
            // 
            // rbSystem
            // 
            this.rbSystem.AutoSize = true;
            this.rbSystem.Checked = true;
            this.rbSystem.Location = new System.Drawing.Point(35, 22);
            this.rbSystem.Name = "rbSystem";
            this.rbSystem.Size = new System.Drawing.Size(85, 18);
            this.rbSystem.TabIndex = 79;
            this.rbSystem.TabStop = true;
            this.rbSystem.Text = "计算机时钟";
            this.rbSystem.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(45, 18);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "RTC";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(926, 679);
            this.panel1.TabIndex = 1;
            // 
            // RTC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(926, 679);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "RTC";
            this.Text = "RTC";
            this.Load += new System.EventHandler(this.RTC_Load);
            this.panel2.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeZone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClockAdjustment)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviation)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
