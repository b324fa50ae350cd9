/*
 * Reads, writes and exports the access-control event filter of a meter over a serial DLMS link,
 * and reads the meter's access-control event log into a grid. When the form loads, it fills the
 * filter grid from the Filter_AccessControlEvent table. GetFilterString packs the ticked rows into
 * a hex bitmap that is used both for writing and for the exported config. Reading parses the same
 * bitmap back into the ticks. Reading the log runs in a fixed order: CreatLoadCurveGrid builds the
 * columns and fills the shared units/scales arrays, and DisplayLoadProfile then formats each
 * received frame with those arrays. Long reads call Application.DoEvents, so the Stop button can
 * set the shared stop flag while a read is running.
 */
namespace ELVERIX.ZenleTo
{
    using Database;
    using ELVERIX;
    using IniFiles;
    using Properties;
    using Protocol;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// One window serves both the filter tab and the log tab, and every meter session opens and
    /// closes its own serial port inside a single click handler.
    /// </summary>
    public class AccessControlEvent : Form
    {
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel3;
        private DataGridView gridFilter;
        private CheckBox ckEventFilter;
        private Panel panel4;
        private CheckBox ckEventLog;
        private DataGridView gridEventLog;
        private Panel panel5;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        private Button btnWriteMeter;
        private Button btnExport;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
        private DataGridViewCheckBoxColumn LogFilter;
        private DataGridViewTextBoxColumn EventCode;
        private DataGridViewTextBoxColumn Description;
        private Button btnExportCfg;
        private Button btnStop;
        private Form main;
        private IContainer components = null;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set only by btnStop_Click and cleared at the start of each read or write. The loops see
        /// a click only because they pump messages with Application.DoEvents before each check.
        /// </summary>
        private bool stop = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        /// <summary>
        /// A second FormatData instance, used only by DisplayLoadProfile. The read handler uses a
        /// local instance instead.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Indexed by log column position, where index 0 is the first column after "NO.".
        /// CreatLoadCurveGrid fills both arrays and DisplayLoadProfile reads them. A column index
        /// of 30 or more throws IndexOutOfRangeException. For a column with no database match, the
        /// entries are left unset: a null unit with scale 0 falls through to GetProfileData, which
        /// returns the raw text.
        /// </summary>
        private string[] units = new string[30];
        private int[] scales = new int[30];

        /// <summary>
        /// The form is kept as a Form but cast back to Main_ZenleTo for every log line, so it must
        /// be opened from that window.
        /// </summary>
        public AccessControlEvent(Main_ZenleTo m,bool canread,bool canwrite)
        {
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Language texts are applied first, so LoadFilter and later log lines use the localized
        /// labels. Both checkboxes are then ticked, so a plain Read covers the filter and the log.
        /// </summary>
        private void AccessControlEvent_Load(object sender, EventArgs e)
        {
            int num;
            this.GetLocalLanguage();
            this.LoadFilter();
            this.ckEventFilter.Checked = true;
            this.ckEventLog.Checked = true;
            // Turns off header-click sorting on every filter column.
            for (num = 0; num < this.gridFilter.Columns.Count; num++)
            {
                this.gridFilter.Columns[num].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Sends the current event log grid to Excel. The cursor is restored in finally even if the
        /// export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                base.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.gridEventLog);
            }
            finally
            {
                base.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds a list of text lines for CfgFile.Save. The first line is "#" plus the window
        /// title. A line for the event filter follows, in the form "#*&lt;command&gt;*&lt;filter
        /// bitmap&gt;*&lt;checkbox text&gt;*1".
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                int num;
                base.Cursor = Cursors.WaitCursor;
                ArrayList pk = new ArrayList();
                string s = string.Empty;
                string str2 = string.Empty;
                string str3 = string.Empty;
                pk.Add("#" + this.Text);
                string str4 = "";
                // With a bound of 1, only the event-filter entry is built.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    num = 1;
                    switch (i)
                    {
                        case 0:
                            // When the box is unticked, continue skips the Add below, so the saved
                            // list holds only the title line.
                            if (!this.ckEventFilter.Checked)
                            {
                                continue;
                            }
                            str2 = "0001" + this.format.OBISToString("0.0.96.11.136.255") + "0200";
                            str3 = this.GetFilterString();
                            num = 1;
                            str4 = this.ckEventFilter.Text;
                            break;

                        case 1:
                            if (!this.ckEventLog.Checked)
                            {
                                continue;
                            }
                            str2 = "0007" + this.format.OBISToString("0.0.99.98.6.255") + "0100";
                            str3 = "0F00";
                            num = 2;
                            str4 = this.ckEventLog.Text;
                            break;
                    }
                    // The fields are joined with '*'. The trailing number is the num value set in
                    // the chosen case.
                    pk.Add(string.Concat(new object[] { "#*", str2, "*", str3, "*", str4, "*", num }));
                }
                CfgFile config = new CfgFile();
                config.Save(pk);
            }
            finally
            {
                base.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Port, baud rate, timing and addresses come from sys.cfg in the startup folder, with
        /// defaults such as COM1 and 1200 baud. A non-numeric value makes Convert throw here,
        /// before the try, so nothing is opened or reset.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles ini = new IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string sPort = ini.ReadStrValue("COM", "COM", "COM1");
            int bps = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint global = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol protocol = new Protocol((int)Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string pass = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(sPort, bps);
            // Both addresses are left-padded to two characters, so "5" becomes "05". An empty
            // MeterAddr becomes "00".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), pass);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waitting;

            string result = "";
            FormatData data = new FormatData();
            try
            {
                // The button stays disabled while DoEvents pumps messages, so a second click
                // cannot start a second session on the same port.
                this.btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure, the log shows ReturnErrorInfo and the dialog shows the
                // localized result text. The finally block still resets the meter and closes the
                // port.
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(result));
                    return;
                }
                ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                string BodyData = string.Empty;
                string MeterCmd = string.Empty;
                string DI = string.Empty;
                string OBIS = string.Empty;
                string[] strArray;
                // The filter is read only when its box is ticked. The reply is hex text that holds
                // the bitmap in the layout GetFilterString writes.
                if (this.ckEventFilter.Checked)
                {
                    DI = "0001";
                    OBIS = data.OBISToString("0.0.96.11.136.255");
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.ckEventFilter.Text + "......");
                    string str10 = DI + OBIS + "0200";
                    protocol.MeterCmd = str10;
                    Application.DoEvents();

                    BodyData = protocol.Read();
                    // An empty or null reply stops the whole read. The filter ticks and the log
                    // section are left untouched.
                    if (BodyData == "" || BodyData == null)
                    {
                        ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    // strArray[1] is the text between the first and second "04820100" in the
                    // reply. In the layout GetFilterString writes, that is the first
                    // 32-byte block.
                    strArray = Regex.Split(BodyData, "04820100", RegexOptions.IgnoreCase);
                    BodyData = "";
                    // Each hex pair becomes 8 binary digits, most significant bit first. "A0"
                    // becomes "10100000". Character position n in the result is event code n.
                    for (int i = 0; i < (strArray[1].Length / 2); i++)
                    {
                        byte num4 = Convert.ToByte(strArray[1].Substring(2 * i, 2), 0x10);
                        BodyData = BodyData + Convert.ToString(num4, 2).PadLeft(8, '0');
                    }
                    strArray[1] = BodyData;
                    foreach (DataGridViewRow row in (IEnumerable)this.gridFilter.Rows)
                    {
                        // EventCode must parse as a byte (0 to 255). A code beyond the length of
                        // the bit string throws ArgumentOutOfRangeException. A full 32-byte block
                        // gives 256 characters, which covers every byte value.
                        byte num5 = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                        if (strArray[1].Substring(num5, 1) == "1")
                        {
                            row.Cells["LogFilter"].Value = true;
                        }
                        else
                        {
                            row.Cells["LogFilter"].Value = false;
                        }
                    }
                }
                // The log is read in four steps in a fixed order: entries in use ("0700"), profile
                // entries ("0800"), the column list ("0300"), then the data. The column step must
                // come before the data, because it fills units and scales for DisplayLoadProfile.
                if (this.ckEventLog.Checked)
                {
                    DI = "0007";
                    OBIS = data.OBISToString("0.0.99.98.6.255");
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lbUsedRecord.Text + "......");
                    string str11 = DI + OBIS + "0700";
                    protocol.MeterCmd = str11;
                    Application.DoEvents();
                    BodyData = protocol.Read();
                    if (BodyData == "" || BodyData == null)
                    {
                        ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    // GetDetailData_DLMS turns the reply into display text, which is shown as is.
                    this.txtUsedRecord.Text = data.GetDetailData_DLMS(BodyData);
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lbMaxRecord.Text + "......");
                    str11 = DI + OBIS + "0800";
                    protocol.MeterCmd = str11;
                    Application.DoEvents();
                    BodyData = protocol.Read();
                    if (BodyData == "" || BodyData == null)
                    {
                        ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    this.txtMaxRecord.Text = data.GetDetailData_DLMS(BodyData);
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Channel") + "......");
                    str11 = DI + OBIS + "0300";
                    protocol.MeterCmd = str11;
                    Application.DoEvents();
                    BodyData = protocol.Read();
                    if (BodyData == "" || BodyData == null)
                    {
                        ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // The column list arrives as entries separated by '&', one per column. Each
                    // entry has three ';' fields that CreatLoadCurveGrid parses.
                    BodyData = data.GetDetailData_DLMS(BodyData);
                    string kf = BodyData;
                    string[] strArray2 = kf.Split(new char[] { '&' });
                    this.CreatLoadCurveGrid(strArray2);
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Data") + "......");
                    int length = strArray2.Length;
                    // "All data" sends the plain "0200" request. Otherwise a time-range selector
                    // is appended after "0201".
                    if (this.rbAllData.Checked)
                    {
                        str11 = DI + OBIS + "0200";
                    }
                    else
                    {
                        string str14;
                        int year = this.dtTimeFrom.Value.Year;
                        int month = this.dtTimeFrom.Value.Month;
                        int day = this.dtTimeFrom.Value.Day;
                        // DayOfWeek gives Sunday as 0, so "00" is replaced with "07". Monday to
                        // Saturday stay "01" to "06", and only the Sunday value can contain "00".
                        string str7 = ((int)this.dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string[] textArray1 = new string[7];
                        // Each bound becomes 24 hex digits: a 4-digit year, 2-digit month, day,
                        // weekday, hour and minute, then ten zeros. Hour 14 becomes "0E", minute
                        // 30 "1E", month 12 "0C".
                        textArray1[0] = year.ToString("X4");
                        textArray1[1] = month.ToString("X2");
                        textArray1[2] = day.ToString("X2");
                        textArray1[3] = str7;
                        textArray1[4] = this.dtTimeFrom.Value.Hour.ToString("X2");
                        textArray1[5] = this.dtTimeFrom.Value.Minute.ToString("X2");
                        textArray1[6] = "0000000000";
                        string str8 = string.Concat(textArray1);
                        year = this.dtTimeTo.Value.Year;
                        month = this.dtTimeTo.Value.Month;
                        day = this.dtTimeTo.Value.Day;
                        str7 = ((int)this.dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                        textArray1 = new string[7];
                        textArray1[0] = year.ToString("X4");
                        textArray1[1] = month.ToString("X2");
                        textArray1[2] = day.ToString("X2");
                        textArray1[3] = str7;
                        textArray1[4] = this.dtTimeTo.Value.Hour.ToString("X2");
                        textArray1[5] = this.dtTimeTo.Value.Minute.ToString("X2");
                        textArray1[6] = "0000000000";
                        string str9 = string.Concat(textArray1);
                        // The fixed prefix and the two separator pieces wrap the from-time and
                        // to-time strings. The result is appended to the command after "0201".
                        textArray1 = new string[] { "010204020412000809060000010000FF0F02120000090C", str8, "090C", str9, "0100" };
                        str14 = string.Concat(textArray1);
                        str11 = DI + OBIS + "0201" + str14;
                    }
                    protocol.MeterCmd = str11;
                    Application.DoEvents();
                    // ReadLoadProfile clears haveMoreFrame by ref when the meter has no more
                    // frames. The first call passes isMoreFrame false and later calls pass true.
                    // workFrame starts at 1, because DisplayLoadProfile strips a header only from
                    // frame 1.
                    bool haveMoreFrame = true;
                    bool isMoreFrame = false;
                    int workFrame = 1;
                    this.stop = false;
                    while (haveMoreFrame)
                    {
                        Application.DoEvents();
                        // A Stop click is seen only here, after DoEvents. Breaking out still
                        // reaches the Success log line after the loop.
                        if (this.stop)
                        {
                            break;
                        }
                        if (workFrame == 1)
                        {
                            isMoreFrame = false;
                        }
                        else
                        {
                            isMoreFrame = true;
                        }
                        BodyData = protocol.ReadLoadProfile(ref haveMoreFrame, isMoreFrame);
                        if (BodyData == "" || BodyData == null)
                        {
                            ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        // A reply of exactly "0100" is logged as success and ends the read without
                        // adding rows.
                        if (BodyData == "0100")
                        {
                            ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                            return;
                        }
                        this.DisplayLoadProfile(BodyData, workFrame);
                        workFrame++;
                    }
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // This runs on every exit after the try starts, including early returns and
                // exceptions: the meter is reset, then the port is closed, then the UI is
                // restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Only sets the flag. Nothing stops until a running read or write loop next checks it.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

        /// <summary>
        /// Uses the same sys.cfg setup as the read handler, then writes the filter bitmap from
        /// GetFilterString to the meter. As in the read path, a non-numeric setting throws before
        /// the try.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles ini = new IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string sPort = ini.ReadStrValue("COM", "COM", "COM1");
            int bps = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint global = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol protocol = new Protocol((int)Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string pass = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(sPort, bps);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), pass);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waitting;

            string result = "";
            FormatData data = new FormatData();
            try
            {
                this.btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(result));
                    return;
                }
                ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                string OBIS = string.Empty;
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    // Returning here still runs the finally block, so the meter is reset and the
                    // port closed.
                    if (this.stop)
                    {
                        return;
                    }
                    switch (i)
                    {
                        case 0:
                            // When the box is unticked, nothing is sent and the handler ends after
                            // the finally block.
                            if (!this.ckEventFilter.Checked)
                            {
                                Application.DoEvents();
                                continue;
                            }
                            MeterCmd = "0001" + data.OBISToString("0.0.96.11.136.255") + "0200";
                            ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.ckEventFilter.Text + "......");
                            WriteData = this.GetFilterString();
                            // WriteOrAction, MeterCmd and WriteData are all set on the protocol
                            // object before Write uses them.
                            protocol.WriteOrAction = 1;
                            break;
                    }
                    protocol.MeterCmd = MeterCmd;
                    protocol.WriteData = WriteData;
                    // A failed write is reported only in the log. No dialog is shown and no
                    // exception is thrown.
                    if (!protocol.Write())
                    {
                        ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {
                        ((Main_ZenleTo)this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    }
                    Application.DoEvents();
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Maps channel numbers 1 to 5 to fixed names. Any other value comes back as its decimal
        /// text, so 7 gives "7".
        /// </summary>
        private string GetChannel(int v)
        {
            string str = v.ToString();
            switch (v)
            {
                case 1:
                    return "RS485-1";

                case 2:
                    return "Optical";

                case 3:
                    return "PLC";

                case 4:
                    return "GPRS";

                case 5:
                    return "RS485-2";
            }
            return str;
        }

        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.gridEventLog.Columns.Clear();
            int length = arrary.Length;
            this.gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "")
            {
                return;
            }
            for (int i = 0; i < length; i++)
            {
                string str6;
                string key = "";
                string str2 = arrary[i];
                string[] strArray = str2.Split(new char[] { ';' });
                string str3 = strArray[0];
                string str4 = strArray[1];
                string str5 = "";
                for (int index = 0; index < 6; index++)
                {
                    switch (index)
                    {
                        case 0:
                            str5 = str5 + Convert.ToByte(str4.Substring(2 * index, 2), 0x10) + "-";
                            break;

                        case 1:
                            str5 = str5 + Convert.ToByte(str4.Substring(2 * index, 2), 0x10) + ":";
                            break;

                        default:
                            str5 = str5 + Convert.ToByte(str4.Substring(2 * index, 2), 0x10) + ".";
                            break;
                    }
                }
                // Drops the trailing '.' left by the last byte.
                str5 = str5.Substring(0, (int)(str5.Length - 1));
                string str7 = strArray[2];
                string str8 = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled in the class id and attribute. The OBIS text is built
                // only from digits and separators.
                str8 = string.Format(str8, str3.Replace("'", "''"), str5, str7.Replace("'", "''"));
                DataTable table = this.database.GetTable(str8);
                if (table.Rows.Count != 0)
                {
                    string str9 = table.Rows[0]["Unit"].ToString();
                    str6 = this.lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    // A unit appears in the header only when it is a real unit. The markers null,
                    // empty, DateTime, anything containing Status, Event, version and Channel are
                    // left out, because DisplayLoadProfile uses them to pick formatting.
                    if (((((str9 != "null") && (str9 != "")) && ((str9 != "DateTime") && !str9.Contains("Status"))) && ((str9 != "Event") && (str9 != "version"))) && (str9 != "Channel"))
                    {
                        key = str6 + "(" + str9 + ")";
                    }
                    else
                    {
                        key = str6;
                    }
                    this.units[i] = table.Rows[0]["Unit"].ToString();
                    // A Scaler value that is not a whole number in Int16 range throws.
                    this.scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    key = str5;
                }
                // Column i+1 is named "Columns(i+1)" and pairs with units[i] and scales[i].
                // DisplayLoadProfile relies on this same one-column offset.
                this.gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), key);
            }
        }

        /// <summary>
        /// Turns a decimal code into "0x" plus four hex digits, so "26" becomes "0x001A", and looks
        /// it up in the Event table. If no row is found, the formatted code itself is returned.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable table = this.database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (table.Rows.Count == 0)
            {
                return code;
            }
            return table.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// Appends one received frame to the log grid. Frame 1 starts with a header. If its second
        /// byte is 0, there are no entries and nothing is added. A value above 0x80 means that many
        /// minus 0x80 extra bytes are skipped, so "82" starts the data at character 8. Exactly 0x80
        /// or less starts it at character 4.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string str = "";
            if (index == 1)
            {
                int num2 = Convert.ToInt16(data.Substring(2, 2), 0x10);
                if (num2 == 0)
                {
                    return;
                }
                if (num2 > 0x80)
                {
                    int num3 = num2 - 0x80;
                    data = data.Substring(4 + (num3 * 2));
                }
                else
                {
                    data = data.Substring(4);
                }
                str = this.formatData.GetDetailData_DLMS(data);
            }
            else
            {
                str = this.formatData.GetDetailData_DLMS(data);
            }
            string s = str;
            // Records are separated by '&' and fields by ';'. The index cell is the current row
            // count plus 1, so numbering continues across frames.
            string[] strArray = s.Split(new char[] { '&' });
            for (int i = 0; i < strArray.Length; i++)
            {
                int rowIndex = this.gridEventLog.Rows.Count;
                string str4 = strArray[i];
                string[] strArray2 = str4.Split(new char[] { ';' });
                string[] strArray3 = new string[strArray2.Length + 1];
                for (int j = 0; j < (strArray2.Length + 1); j++)
                {
                    if (j == 0)
                    {
                        strArray3[j] = (rowIndex + 1).ToString();
                    }
                    else if (this.units[j - 1] == "DateTime")
                    {
                        // DateTime columns go through FormatDateTime with the flags true and
                        // false.
                        strArray3[j] = this.formatData.FormatDateTime(strArray2[j - 1], true, false);
                    }
                    else if ((this.units[j - 1] != null && this.units[j - 1].Contains("Status")) || (this.units[j - 1] == "version"))
                    {
                        strArray3[j] = strArray2[j - 1];
                    }
                    else if (this.units[j - 1] == "Event")
                    {
                        // Uses the same language-key prefix as the filter descriptions in
                        // LoadFilter. If the key has no text, the raw code is shown instead.
                        strArray3[j] = this.lang.GetLanguage("AccessControlEvent" + strArray2[j - 1]);
                        if (strArray3[j] == "")
                        {
                            strArray3[j] = strArray2[j - 1];
                        }
                    }
                    else if (this.units[j - 1] == "Channel")
                    {
                        // The value must parse as Int16, or this throws.
                        strArray3[j] = this.GetChannel(Convert.ToInt16(strArray2[j - 1]));
                    }
                    else
                    {
                        // Any other unit is scaled by GetProfileData with the scaler stored for
                        // that column.
                        strArray3[j] = this.GetProfileData(strArray2[j - 1], this.scales[j - 1], this.units[j - 1]);
                    }
                }
                this.gridEventLog.Rows.Add((object[])strArray3);
                // Making the new row current scrolls the grid to the latest record as frames
                // arrive.
                this.gridEventLog.CurrentCell = this.gridEventLog.Rows[rowIndex].Cells[0];
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds 256 '0' characters, one per event code from 0 to 255, and sets '1' for each
        /// ticked row. These are packed into 32 bytes, leftmost bit first: ticking codes 0 and 7
        /// makes the first byte "10000001", which is "81". The result is "010204820100", then 64
        /// hex digits, then "04820100", then 64 hex digits from the second string. No row sets that
        /// second string, so it packs to all "00". The total length is 148 characters.
        /// </summary>
        private string GetFilterString()
        {
            string str = "";
            string value = "0".PadLeft(256, '0');
            string str3 = "0".PadLeft(256, '0');
            foreach (DataGridViewRow row in (IEnumerable)this.gridFilter.Rows)
            {
                // Codes above 255 make Convert.ToByte throw. For code 255, the tail Substring is
                // empty, which is valid.
                byte index = Convert.ToByte(row.Cells["EventCode"].Value.ToString());
                if (Convert.ToBoolean(row.Cells["LogFilter"].Value))
                {
                    value = value.Substring(0, index) + "1" + value.Substring(index + 1);
                }
            }
            string str4 = "";
            for (int i = 0; i < 0x20; i++)
            {
                string s = value.Substring(8 * i, 8);
                byte num4 = Convert.ToByte(s, 2);
                str4 = str4 + num4.ToString("X2");
            }
            str = "010204820100" + str4;
            str4 = "";
            for (int j = 0; j < 0x20; j++)
            {
                string str6 = str3.Substring(8 * j, 8);
                byte num6 = Convert.ToByte(str6, 2);
                str4 = str4 + num6.ToString("X2");
            }
            return (str + "04820100" + str4);
        }

        /// <summary>
        /// With a non-zero scaler, the value is parsed as Int64 and multiplied by 10 to the power
        /// scaler: "12345" with -2 gives 123.45. With scaler 0, the text is returned unchanged,
        /// even if it is not numeric.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string str = data;
            if (scaler != 0)
            {
                str = (Convert.ToInt64(data) * Math.Pow(10.0, scaler)).ToString();
            }
            return str;
        }

        /// <summary>
        /// The checkbox and label texts set here are also reused as log prefixes and as the
        /// exported config label, so changing a key changes those outputs too.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            this.Text = this.lang.GetLanguage("AccessControlEvent");
            this.btnExport.Text = this.lang.GetLanguage("ExportLog");
            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
            this.btnStop.Text = this.lang.GetLanguage("Stop");
            this.tabControl1.TabPages[0].Text = this.lang.GetLanguage("EventFilter");
            this.tabControl1.TabPages[1].Text = this.lang.GetLanguage("EventLog");
            this.ckEventLog.Text = this.lang.GetLanguage("EventLog");
            this.ckEventFilter.Text = this.lang.GetLanguage("EventFilter");
            this.gridFilter.Columns["LogFilter"].HeaderText = this.lang.GetLanguage("LogFilter");
            this.gridFilter.Columns["EventCode"].HeaderText = this.lang.GetLanguage("EventCode");
            this.gridFilter.Columns["Description"].HeaderText = this.lang.GetLanguage("Description");
            this.rbSelectTime.Text = this.lang.GetLanguage("From");
            this.lbTo.Text = this.lang.GetLanguage("To");
            this.lbUsedRecord.Text = this.lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = this.lang.GetLanguage("ProfileEntries");
            this.rbAllData.Text = this.lang.GetLanguage("AllData");
        }

        /// <summary>
        /// Designer layout. It also wires the Load, button Click and menu Click handlers. The
        /// column names LogFilter, EventCode and Description are looked up by string elsewhere, so
        /// renaming them breaks those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gridFilter = new System.Windows.Forms.DataGridView();
            this.LogFilter = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.EventCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ckEventFilter = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gridEventLog = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.txtUsedRecord = new System.Windows.Forms.TextBox();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.lbUsedRecord = new System.Windows.Forms.Label();
            this.lbTo = new System.Windows.Forms.Label();
            this.txtMaxRecord = new System.Windows.Forms.TextBox();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbMaxRecord = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ckEventLog = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFilter)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(855, 445);
            this.panel1.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(855, 402);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gridFilter);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(847, 375);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Event Filter";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gridFilter
            // 
            this.gridFilter.AllowDrop = true;
            this.gridFilter.AllowUserToAddRows = false;
            this.gridFilter.AllowUserToOrderColumns = true;
            this.gridFilter.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridFilter.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridFilter.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridFilter.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridFilter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridFilter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFilter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LogFilter,
            this.EventCode,
            this.Description});
            this.gridFilter.ContextMenuStrip = this.contextMenuStrip1;
            this.gridFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFilter.Location = new System.Drawing.Point(3, 27);
            this.gridFilter.MultiSelect = false;
            this.gridFilter.Name = "gridFilter";
            this.gridFilter.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridFilter.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridFilter.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridFilter.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridFilter.RowTemplate.Height = 23;
            this.gridFilter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFilter.Size = new System.Drawing.Size(841, 345);
            this.gridFilter.TabIndex = 108;
            // 
            // LogFilter
            // 
            this.LogFilter.HeaderText = "Log Filter";
            this.LogFilter.Name = "LogFilter";
            this.LogFilter.Width = 63;
            // 
            // EventCode
            // 
            this.EventCode.HeaderText = "Event Code";
            this.EventCode.Name = "EventCode";
            this.EventCode.ReadOnly = true;
            this.EventCode.Width = 91;
            // 
            // Description
            // 
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.Width = 94;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSelectAll,
            this.menuClearAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(164, 48);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.Size = new System.Drawing.Size(163, 22);
            this.menuSelectAll.Text = "Select all filters";
            this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new System.Drawing.Size(163, 22);
            this.menuClearAll.Text = "Clear all filters";
            this.menuClearAll.Click += new System.EventHandler(this.menuClearAll_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ckEventFilter);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(841, 24);
            this.panel3.TabIndex = 0;
            // 
            // ckEventFilter
            // 
            this.ckEventFilter.AutoSize = true;
            this.ckEventFilter.Location = new System.Drawing.Point(5, 3);
            this.ckEventFilter.Name = "ckEventFilter";
            this.ckEventFilter.Size = new System.Drawing.Size(87, 18);
            this.ckEventFilter.TabIndex = 0;
            this.ckEventFilter.Text = "Event Filter";
            this.ckEventFilter.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridEventLog);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Controls.Add(this.panel4);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(847, 375);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Event Log";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gridEventLog
            // 
            this.gridEventLog.AllowDrop = true;
            this.gridEventLog.AllowUserToAddRows = false;
            this.gridEventLog.AllowUserToOrderColumns = true;
            this.gridEventLog.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridEventLog.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.gridEventLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEventLog.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.Location = new System.Drawing.Point(3, 70);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.NullValue = "1212";
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridEventLog.RowHeadersVisible = false;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.gridEventLog.RowTemplate.Height = 23;
            this.gridEventLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridEventLog.Size = new System.Drawing.Size(841, 302);
            this.gridEventLog.TabIndex = 109;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.dtTimeTo);
            this.panel5.Controls.Add(this.txtUsedRecord);
            this.panel5.Controls.Add(this.dtTimeFrom);
            this.panel5.Controls.Add(this.lbUsedRecord);
            this.panel5.Controls.Add(this.lbTo);
            this.panel5.Controls.Add(this.txtMaxRecord);
            this.panel5.Controls.Add(this.rbAllData);
            this.panel5.Controls.Add(this.lbMaxRecord);
            this.panel5.Controls.Add(this.rbSelectTime);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 27);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(841, 43);
            this.panel5.TabIndex = 108;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(331, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new System.Drawing.Point(559, 9);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(162, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(475, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(306, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new System.Drawing.Point(738, 9);
            this.txtMaxRecord.Name = "txtMaxRecord";
            this.txtMaxRecord.ReadOnly = true;
            this.txtMaxRecord.Size = new System.Drawing.Size(71, 22);
            this.txtMaxRecord.TabIndex = 146;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(15, 11);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(68, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "All data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new System.Drawing.Point(640, 13);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(110, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(50, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ckEventLog);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(841, 24);
            this.panel4.TabIndex = 1;
            // 
            // ckEventLog
            // 
            this.ckEventLog.AutoSize = true;
            this.ckEventLog.Location = new System.Drawing.Point(5, 3);
            this.ckEventLog.Name = "ckEventLog";
            this.ckEventLog.Size = new System.Drawing.Size(76, 18);
            this.ckEventLog.TabIndex = 0;
            this.ckEventLog.Text = "Event Log";
            this.ckEventLog.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(855, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(423, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 86;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(320, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 85;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(217, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 34;
            this.btnExport.Text = "Export log";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(114, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 32;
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
            // AccessControlEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "AccessControlEvent";
            this.Text = "Access Control Event";
            this.Load += new System.EventHandler(this.AccessControlEvent_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFilter)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds one grid row per table row, in EventCode order. LogFilter "1" ticks the row and any
        /// other value leaves it unticked. n equals each new row's index only because the grid
        /// starts empty and user-added rows are disabled.
        /// </summary>
        private void LoadFilter()
        {
            DataTable table = this.database.GetTable("Select * from Filter_AccessControlEvent Order by EventCode");
            int n = 0;
            foreach (DataRow row in table.Rows)
            {
                this.gridFilter.Rows.Add();
                if (row["LogFilter"].ToString() == "1")
                {
                    this.gridFilter.Rows[n].Cells["LogFilter"].Value = true;
                }
                else
                {
                    this.gridFilter.Rows[n].Cells["LogFilter"].Value = false;
                }
                this.gridFilter.Rows[n].Cells["EventCode"].Value = row["EventCode"].ToString();
                // Descriptions come from the language file under "AccessControlEvent" plus the
                // code, not from the database row.
                this.gridFilter.Rows[n].Cells["Description"].Value = this.lang.GetLanguage("AccessControlEvent" + row["EventCode"].ToString());
                n++;
            }
        }

        /// <summary>
        /// Column 0 is the LogFilter check column, by the order set in the designer. Only the grid
        /// changes until Write sends it.
        /// </summary>
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in (IEnumerable)this.gridFilter.Rows)
            {
                row.Cells[0].Value = false;
            }
        }

        /// <summary>
        /// Ticks every filter row. As with Clear, the meter is unchanged until Write is pressed.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in (IEnumerable)this.gridFilter.Rows)
            {
                row.Cells[0].Value = true;
            }
        }
    }
}
