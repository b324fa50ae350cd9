/*
 * Reads a monthly billing profile from a meter over a serial DLMS link and shows it in a grid, one
 * column per captured channel. The Read handler takes port and meter settings from sys.cfg and
 * handshakes. It then reads, in order, the capture period, entries in use, profile entries, the
 * channel list and the unit/scale pairs, and stops at the first read that fails.
 * CreatLoadCurveGrid builds the columns and marks special channels in the units array,
 * GetUnitAndScale fills units and scalers at the same channel indexes, and DisplayLoadProfile uses
 * both arrays to turn each received block into rows. The Stop button sets a flag that the block
 * loop checks between blocks.
 */
namespace ELVERIX.PRISAFEN
{
    using Database;
    using Protocol;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ReadMonthlyBillingProfile : Form
    {
        private Panel panel1;
        private Panel panel3;
        private Panel panel2;
        private Button btnStop;
        private Button btnExport;
        private Button btnRead;
        private DataGridView gridLoadProfile;
        private Panel panel5;
        private TextBox txtCapturePeriod;
        private Label lbCapturePeriod;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        /// <summary>
        /// Owning window, cast to Main_PRISAFEN whenever a progress or error line is written to its
        /// log.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup;
        /// <summary>
        /// Used only to look up channel captions in the ProfileItems table.
        /// </summary>
        private DatabaseTool database;
        private MyDlg dlg;
        private Language lang;
        private string MeterKind;
        private int MeterProtocol;
        /// <summary>
        /// Set by the Stop button and polled by the block loop in btnRead_Click. It is reset to
        /// false at the start of each read.
        /// </summary>
        private bool stop;
        /// <summary>
        /// Per-channel unit text or marker ("DateTime", "Status_3", "Status_1"), indexed by channel
        /// position. Channel i is shown in grid column i + 1 because column 0 holds the row number.
        /// Sized for 60 channels, so a channel index of 60 or more is out of range.
        /// </summary>
        private string[] units;
        /// <summary>
        /// Per-channel decimal power-of-ten scaler, at the same indexes as units, applied by
        /// GetProfileData.
        /// </summary>
        private int[] scales;
        private FormatData formatData;

        /// <summary>
        /// canread decides whether the Read button starts enabled. The fields are initialised
        /// before InitializeComponent, so they are ready before any designer-wired event can fire.
        /// </summary>
        public ReadMonthlyBillingProfile(Main_PRISAFEN m, bool canread)
        {
            this.tabMeterCmdGroup = new DataTable();
            this.database = new DatabaseTool(DatabaseFunc.Kind);
            this.dlg = new MyDlg();
            this.lang = new Language();
            this.MeterKind = "";
            this.MeterProtocol = 0;
            this.stop = false;
            this.units = new string[60];
            this.scales = new int[60];
            this.formatData = new FormatData();
            this.InitializeComponent();
            this.main = m;
            this.btnRead.Enabled = canread;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the cursor even if the Excel export throws.
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Every step after the handshake runs only if the step before it returned data, so a
        /// failure logs its error and returns early. The finally block then resets the meter and
        /// closes the port on every exit path, including Stop.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the startup folder. Each ReadStrValue call supplies a
            // default used when the key is absent, for example COM1 at 1200 baud.
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string comStr = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws if a configured value is not numeric. That exception happens
            // before the try block, so the port has not been set up yet.
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int num2 = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int num3 = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol protocol = new Protocol((int)Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string str5 = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comStr, baudRate);
            // Addresses are left-padded to two characters, so "5" becomes "05" and "17" stays
            // "17".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = str5;
            protocol.HLSkey = null;
            protocol.SleeppingTime = num2;
            protocol.WaittingTime = num3;
            string errInfo = "";
            FormatData format = new FormatData();
            // Old columns are removed before the handshake, so a failed read leaves an empty grid
            // rather than stale data.
            this.gridLoadProfile.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Read stays disabled while the exchange runs. This keeps a second click,
                // processed during Application.DoEvents, from starting another session on the same
                // port.
                this.btnRead.Enabled = false;
                ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref errInfo))
                {
                    ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(errInfo));
                }
                else
                {
                    ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string dataStr = string.Empty;
                    string str9 = string.Empty;
                    string str10 = "0007";
                    // str10 and str11 form the fixed prefix for every profile request below. Only
                    // the trailing part changes from request to request.
                    string str11 = format.OBISToString("1.0.98.1.0.255");
                    ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lbCapturePeriod.Text + "......");
                    // The request ending "0400" fills the capture-period box, shown with a " min"
                    // suffix.
                    str9 = str10 + str11 + "0400";
                    protocol.MeterCmd = str9;
                    // DoEvents lets the log text appear before the blocking Read call.
                    Application.DoEvents();
                    dataStr = protocol.Read();
                    if ((dataStr != "") && (dataStr != null))
                    {
                        ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                        this.txtCapturePeriod.Text = format.GetDetailData_DLMS(dataStr) + " min";
                        ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lbUsedRecord.Text + "......");
                        str9 = str10 + str11 + "0700";
                        protocol.MeterCmd = str9;
                        Application.DoEvents();
                        dataStr = protocol.Read();
                        if ((dataStr != "") && (dataStr != null))
                        {
                            ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                            this.txtUsedRecord.Text = format.GetDetailData_DLMS(dataStr);
                            ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lbMaxRecord.Text + "......");
                            str9 = str10 + str11 + "0800";
                            protocol.MeterCmd = str9;
                            Application.DoEvents();
                            dataStr = protocol.Read();
                            if ((dataStr != "") && (dataStr != null))
                            {
                                ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                                this.txtMaxRecord.Text = format.GetDetailData_DLMS(dataStr);
                                ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Channel") + "......");
                                str9 = str10 + str11 + "0300";
                                protocol.MeterCmd = str9;
                                Application.DoEvents();
                                // The channel list comes back as '&'-separated entries. It must be
                                // parsed into columns before the unit/scale step, because
                                // GetUnitAndScale writes into Columns[i + 1].
                                dataStr = protocol.Read();
                                if ((dataStr != "") && (dataStr != null))
                                {
                                    dataStr = format.GetDetailData_DLMS(dataStr);
                                    string[] strArray = dataStr.Split(new char[] { '&' });
                                    this.CreatLoadCurveGrid(strArray);
                                    ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                                    int length = strArray.Length;
                                    ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("UnitAndScale") + "......");
                                    string[] textArray1 = new string[] { "0007", format.OBISToString("1.0.94.7.1.255"), "0200" };
                                    str9 = string.Concat(textArray1);
                                    protocol.MeterCmd = str9;
                                    Application.DoEvents();
                                    dataStr = protocol.Read();
                                    if ((dataStr != "") && (dataStr != null))
                                    {
                                        ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                                        // The unit/scale reply is matched to the channels by
                                        // position, so entry i is taken to describe channel i from
                                        // the list read above.
                                        this.GetUnitAndScale(dataStr);
                                        ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Data") + "......");
                                        // Read all data sends the plain request. Otherwise a range
                                        // request is built from the two pickers.
                                        if (this.rbAllData.Checked)
                                        {
                                            str9 = str10 + str11 + "0200";
                                        }
                                        else
                                        {
                                            int year = this.dtTimeFrom.Value.Year;
                                            int month = this.dtTimeFrom.Value.Month;
                                            int day = this.dtTimeFrom.Value.Day;
                                            // Day of week becomes two digits, with Sunday's 0
                                            // turned into "07". For example, Sunday gives "00" and
                                            // then "07", and Monday gives "01".
                                            string str15 = ((int) this.dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                                            // Each date is written as hex: year as four digits,
                                            // then month, day, weekday, hour and minute, followed
                                            // by a fixed zero tail. For example, 2024-11-05 14:30
                                            // on a Tuesday gives "07E80B05020E1E0000000000".
                                            string[] textArray2 = new string[] { year.ToString("X4"), month.ToString("X2"), day.ToString("X2"), str15, this.dtTimeFrom.Value.Hour.ToString("X2"), this.dtTimeFrom.Value.Minute.ToString("X2"), "0000000000" };
                                            string str16 = string.Concat(textArray2);
                                            year = this.dtTimeTo.Value.Year;
                                            month = this.dtTimeTo.Value.Month;
                                            day = this.dtTimeTo.Value.Day;
                                            str15 = ((int) this.dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                                            string[] textArray3 = new string[] { year.ToString("X4"), month.ToString("X2"), day.ToString("X2"), str15, this.dtTimeTo.Value.Hour.ToString("X2"), this.dtTimeTo.Value.Minute.ToString("X2"), "0000000000" };
                                            string str17 = string.Concat(textArray3);
                                            // The two date strings are placed between the fixed
                                            // hex pieces to form the range request, which is sent
                                            // with "0201" after the prefix.
                                            string[] textArray4 = new string[] { "010204020412000809060000010000FF0F02120000090C", str16, "090C", str17, "0100" };
                                            string str18 = string.Concat(textArray4);
                                            string[] textArray5 = new string[] { str10, str11, "0201", str18 };
                                            str9 = string.Concat(textArray5);
                                        }
                                        protocol.MeterCmd = str9;
                                        Application.DoEvents();
                                        bool canRead = true;
                                        bool extend = false;
                                        // num7 is the 1-based block number. Block 1 is requested
                                        // with extend false and later blocks with extend true, and
                                        // DisplayLoadProfile strips a header only from block 1.
                                        int num7 = 1;
                                        this.stop = false;
                                        // ReadLoadProfile clears canRead by ref when no further
                                        // block is expected. The loop then ends normally and
                                        // success is logged after it.
                                        while (canRead)
                                        {
                                            // Processing pending messages here is what lets a Stop
                                            // click set the flag between blocks. Stopping returns
                                            // without a log line, and finally still closes the
                                            // port.
                                            Application.DoEvents();
                                            if (this.stop)
                                            {
                                                return;
                                            }
                                            if (num7 == 1)
                                            {
                                                extend = false;
                                            }
                                            else
                                            {
                                                extend = true;
                                            }
                                            dataStr = protocol.ReadLoadProfile(ref canRead, extend);
                                            if ((dataStr == "") || (dataStr == null))
                                            {
                                                ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                                return;
                                            }
                                            // A reply of exactly "0100" is treated as the end of
                                            // data and logged as success.
                                            if (dataStr == "0100")
                                            {
                                                ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                                                return;
                                            }
                                            this.DisplayLoadProfile(dataStr, num7);
                                            num7++;
                                        }
                                    }
                                    else
                                    {
                                        ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                        return;
                                    }
                                    ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                                }
                                else
                                {
                                    ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                    return;
                                }
                            }
                            else
                            {
                                ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                return;
                            }
                        }
                        else
                        {
                            ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                            return;
                        }
                    }
                    else
                    {
                        ((Main_PRISAFEN) this.main).WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                }
            }
            finally
            {
                // These always run, after success, failure or Stop, so the port is never left open
                // by this handler.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnRead.Enabled = true;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

        /// <summary>
        /// Builds one grid column per channel entry. Each entry is split on ';' into class ID, OBIS
        /// as 12 hex chars, and attribute. If the first entry is empty, only the NO. column is
        /// created.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.gridLoadProfile.Columns.Clear();
            int length = arrary.Length;
            this.gridLoadProfile.Columns.Add("Index", "NO.");
            if (arrary[0] != "")
            {
                int num2 = length - 1;
                for (int i = 0; i <= num2; i++)
                {
                    string str2 = "";
                    string str3 = arrary[i];
                    char[] separator = new char[] { ';' };
                    string[] strArray = str3.Split(separator);
                    string str4 = strArray[0];
                    string str5 = strArray[1];
                    string str6 = "";
                    for (int j = 0; j < 6; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                str6 = str6 + Convert.ToByte(str5.Substring(2 * j, 2), 0x10) + "-";
                                break;

                            case 1:
                                str6 = str6 + Convert.ToByte(str5.Substring(2 * j, 2), 0x10) + ":";
                                break;

                            default:
                                str6 = str6 + Convert.ToByte(str5.Substring(2 * j, 2), 0x10) + ".";
                                break;
                        }
                    }
                    str5 = str6.Substring(0, str6.Length - 1);
                    string str7 = strArray[2];
                    string str8 = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                    // Single quotes are doubled in each value before it is placed into the SQL
                    // text.
                    str8 = string.Format(str8, str4.Replace("'", "''"), str5.Replace("'", "''"), str7.Replace("'", "''"));
                    DataTable table = this.database.GetTable(str8);
                    // Cleared first so a channel with no ProfileItems row, or no special OBIS,
                    // keeps an empty unit until GetUnitAndScale runs.
                    this.units[i] = "";
                    if (table.Rows.Count != 0)
                    {
                        string language = this.lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                        str2 = this.lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                        // Markers set here choose the formatting in DisplayLoadProfile. The clock
                        // OBIS or attribute 5 gives date formatting, and the two status OBIS
                        // values give status explanations.
                        if ((str5 == "0-0:1.0.0.255") || (str7 == "5"))
                        {
                            this.units[i] = "DateTime";
                        }
                        if (str5 == "0-0:96.10.3.255")
                        {
                            this.units[i] = "Status_3";
                        }
                        if (str5 == "0-0:96.10.2.255")
                        {
                            this.units[i] = "Status_1";
                        }
                    }
                    else
                    {
                        // With no matching row, the OBIS text itself becomes the column caption.
                        str2 = str5;
                    }
                    this.gridLoadProfile.Columns.Add("Columns" + (i + 1), str2);
                    // Status explanations can be long, so those columns wrap.
                    if (this.units[i].Contains("Status"))
                    {
                        this.gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }
                }
            }
        }

        /// <summary>
        /// Scales a raw decimal string and converts watt-based units to kilo units. For example,
        /// "12345" with scaler -1 becomes 1234.5, and with unit "kWh" it becomes 1.2345. A scaler
        /// of 0 leaves the text unchanged before the unit step.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string str = data;
            if (scaler != 0)
            {
                str = (Convert.ToDouble(str) * Math.Pow(10.0, scaler)).ToString();
            }
            if (unit != "")
            {
                // These cases are the units that GetUnitAndScale has already prefixed with "k",
                // including lowercase "kw" produced from "w". Those values are divided by 1000 to
                // match the prefix.
                switch (unit.Trim())
                {
                    case "kw":
                    case "kVA":
                    case "kvar":
                    case "kWh":
                    case "kVAh":
                    case "kvarh":
                    case "kW":
                        str = (Convert.ToDecimal(str) / 1000.000M).ToString();
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// The first four hex characters are dropped before the reply is split on ';' into one
        /// entry per channel. Each entry is then decoded into "scaler;unitcode".
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            data = this.formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string text1 = data;
            char[] separator = new char[] { ';' };
            string[] strArray = text1.Split(separator);
            int length = strArray.Length;
            int num2 = length - 1;
            for (int i = 0; i <= num2; i++)
            {
                data = this.formatData.GetDetailData_DLMS(strArray[i]);
                string str2 = data;
                char[] chArray2 = new char[] { ';' };
                string[] strArray2 = str2.Split(chArray2);
                data = this.formatData.GetDlmsUnit(Convert.ToByte(strArray2[1]));
                // A non-empty unit name replaces whatever CreatLoadCurveGrid stored at this index,
                // including a DateTime or Status marker. An empty name keeps the earlier value.
                if (data != "")
                {
                    this.units[i] = data;
                }
                str2 = data;
                // Watt-based units get a "k" prefix, for example "Wh" becomes "kWh".
                // GetProfileData relies on this when it divides values by 1000.
                if ((str2 == "w") || (str2 == "VA") || (str2 == "var") || (str2 == "Wh") || (str2 == "VAh") || (str2 == "varh") || (str2 == "W"))
                {
                    this.units[i] = "k" + this.units[i];
                }
                // The scaler is parsed as a decimal string and can be negative.
                this.scales[i] = Convert.ToInt16(strArray2[0]);
                // Only real units are appended to the header, for example "[kWh]". Empty units and
                // the formatting markers are left off.
                if (((this.units[i] != "") && (this.units[i] != "DateTime")) && ((this.units[i] != "Status_3") && (this.units[i] != "Status_1")))
                {
                    DataGridViewColumn column = this.gridLoadProfile.Columns[i + 1];
                    column.HeaderText = column.HeaderText + "[" + this.units[i] + "]";
                }
            }
        }

        /// <summary>
        /// Replaces the designer captions with texts from the language table. btnRead_Click reuses
        /// three of these label texts as log messages, so the log follows the same language.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("ReadMonthlyBillingProfile");
            this.btnExport.Text = this.lang.GetLanguage("Export");
            this.btnStop.Text = this.lang.GetLanguage("Stop");
            this.btnRead.Text = this.lang.GetLanguage("Read");
            this.Text = this.lang.GetLanguage("ReadMonthlyBillingProfile");
            this.rbAllData.Text = this.lang.GetLanguage("AllData");
            this.rbSelectTime.Text = this.lang.GetLanguage("From");
            this.lbTo.Text = this.lang.GetLanguage("To");
            this.lbUsedRecord.Text = this.lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = this.lang.GetLanguage("ProfileEntries");
            this.lbCapturePeriod.Text = this.lang.GetLanguage("CapturePeriod");
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
        }

        /// <summary>
        /// Turns one received block into grid rows. Records are separated by '&amp;' and channel
        /// values by ';', and each value is formatted by the marker or unit at its channel index.
        /// index is the block number from the read loop.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string str2 = "";
            if (index == 1)
            {
                // Only block 1 carries a leading length field: the second hex byte. A value of 0
                // means no records. Above 0x80 it also counts extra length bytes to skip, so 0x82
                // skips 4 + 2 × 2 = 8 chars.
                int num = Convert.ToInt16(data.Substring(2, 2), 0x10);
                if (num == 0)
                {
                    return;
                }
                if (num > 0x80)
                {
                    int num2 = num - 0x80;
                    data = data.Substring(4 + (num2 * 2));
                }
                else
                {
                    data = data.Substring(4);
                }
            }
            str2 = this.formatData.GetDetailData_DLMS(data);
            string text1 = str2;
            char[] separator = new char[] { '&' };
            string[] strArray = text1.Split(separator);
            int num3 = 0;
            int num4 = 0;
            for (num4 = 0; num4 < strArray.Length; num4++)
            {
                // The row count taken before adding gives the 1-based row number. For example,
                // with 5 rows already present the new row is numbered 6.
                num3 = this.gridLoadProfile.Rows.Count;
                string str3 = strArray[num4];
                char[] chArray2 = new char[] { ';' };
                string[] strArray2 = str3.Split(chArray2);
                string[] strArray3 = new string[strArray2.Length + 1];
                // Column 0 is the row number, so value i - 1 of the record goes to column i and
                // uses units[i - 1] and scales[i - 1].
                for (int i = 0; i < (strArray2.Length + 1); i++)
                {
                    if (i == 0)
                    {
                        strArray3[i] = (num3 + 1).ToString();
                    }
                    else if (this.units[i - 1] == "DateTime")
                    {
                        strArray3[i] = this.formatData.FormatDateTime(strArray2[i - 1], true, false);
                    }
                    else if (this.units[i - 1].Contains("Status_3"))
                    {
                        strArray3[i] = this.formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(strArray2[i - 1]));
                    }
                    else if (this.units[i - 1].Contains("Status_1"))
                    {
                        strArray3[i] = this.formatData.GetLoadProfileStatusExplain(Convert.ToByte(strArray2[i - 1]));
                    }
                    else
                    {
                        strArray3[i] = this.GetProfileData(strArray2[i - 1], this.scales[i - 1], this.units[i - 1]);
                    }
                }
                this.gridLoadProfile.Rows.Add(strArray3);
                // Moving the current cell to the new row keeps the latest row in view as blocks
                // arrive.
                this.gridLoadProfile.CurrentCell = this.gridLoadProfile.Rows[num3].Cells[0];
            }
        }

    }
}
