/*
 * Reads a power quality event log from a meter over a serial link and shows it in a grid, and can
 * also reset the log, export the grid and export a config entry. A read runs in a fixed order:
 * handshake, then two counters, then the capture-object list, which builds the grid columns and
 * fills the parallel units/scales arrays, then the buffer in blocks. DisplayLoadProfile depends on
 * those arrays, so it only gives correct output after CreatLoadCurveGrid has run for the same
 * read. The busy and stop flags are shared by the meter handlers and the Stop button, and
 * Application.DoEvents lets that button be handled while a read is in progress.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ELVERIX.Properties;
using Database;
using IniFiles;
using Protocol;
using System.Drawing;
using System.Collections;

namespace ELVERIX.PRISAFEN
{
    public partial class PowerQualityEvent : Form
    {
        /// <summary>
        /// Owning main form; it is cast back to Main_PRISAFEN wherever log text is written, so only
        /// that form type may be passed in.
        /// </summary>
        private Form main;
        /// <summary>
        /// Supplies every user-visible string: labels, log messages, status-bit names and event
        /// names. An empty lookup result is treated as "no translation" in DisplayLoadProfile.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set only by the Stop button and polled before each block read, so a stop takes effect
        /// between blocks, not in the middle of one.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Blocks a second meter operation from starting, because the DoEvents calls inside a
        /// running operation would otherwise let another button click start a new one on the same
        /// port.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// Used for the ProfileItems lookups that name grid columns, and for the Event table
        /// lookup.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Indexed by capture-object position. Grid column j holds units[j - 1] and scales[j - 1],
        /// because column 0 is the row number.
        /// </summary>
        private string[] units = new string[30];
        private int[] scales = new int[30];

        /// <summary>
        /// The canread and canwrite flags only set whether the read and write buttons are enabled.
        /// Nothing else in the form checks permissions.
        /// </summary>
        public PowerQualityEvent(Main_PRISAFEN m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer's fixed captions with localized text. lbUsedRecord and lbMaxRecord
        /// are later reused as log prefixes, so the log also shows the localized names.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("PowerQualityEvent");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventLog");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }

        /// <summary>
        /// Turns on wrapping and sizes rows to their content, so the multi-line status strings from
        /// GetPowerQualityStatus show every line.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            // Connection and addressing settings come from sys.cfg in the startup folder. Each key
            // falls back to the default shown if it is missing, and a value that is not numeric
            // makes Convert throw before the try block starts.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo, PriAddr, MeterAddr, Password;
            MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            Password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudrate);
            // Both addresses are left-padded to two characters: "5" becomes "05" and an empty
            // MeterAddr becomes "00".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string msg = "";
            FormatData fd = new FormatData();
            // The finally block resets the meter, closes the port and clears busy on every path,
            // including the early returns after a failed step.
            try
            {
                busy = true;
                Cursor = Cursors.WaitCursor;
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref msg))
                {
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" +
                        lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(msg));
                    return;
                }
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string result = string.Empty;
                string cmd = string.Empty;
                string classno = string.Empty;
                string obis = string.Empty;
                classno = "0007";
                obis = fd.OBISToString("0.0.99.98.9.255");
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");

                // Each request is the class number, then the OBIS string, then a four-hex-digit
                // suffix. Only the suffix changes between the counter, channel and data reads.
                cmd = classno + obis + "0700";
                protocol.MeterCmd = cmd;
                // Pumps pending messages so the log text written just before is painted before
                // Read blocks.
                Application.DoEvents();
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" +
                        lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = fd.GetDetailData_DLMS(result);

                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd = classno + obis + "0800";
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" +
                        lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = fd.GetDetailData_DLMS(result);

                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmd = classno + obis + "0300";
                protocol.MeterCmd = cmd;
                Application.DoEvents();
                result = protocol.Read();
                if (result == "" || result == null)
                {
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" +
                        lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded capture-object list has one '&'-separated entry per channel.
                // Building the grid from it here also fills units and scales, which every later
                // DisplayLoadProfile call needs.
                result = fd.GetDetailData_DLMS(result);
                string[] temp_data = result.Split('&');
                this.CreatLoadCurveGrid(temp_data);
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int record_num = temp_data.Length;

                // "All data" sends the plain request. Otherwise the selected time range is encoded
                // and spliced into a fixed selector string.
                if (rbAllData.Checked)
                    cmd = classno + obis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 to 6 with Sunday as 0. Padding gives "00" to "06", and the
                    // Replace turns only Sunday's "00" into "07", so Monday to Sunday become 01 to
                    // 07.
                    string week = ((Enum)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Fields are written as upper-case hex, for example month 12 as "0C", hour 14
                    // as "0E" and minute 30 as "1E". With the ten trailing zeros, each timestamp
                    // is 24 hex digits long.
                    string start = year.ToString("X4") + month.ToString("X2")
                        + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2")
                        + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((Enum)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string end = year.ToString("X4") + month.ToString("X2")
                        + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2")
                        + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    string temp = "010204020412000809060000010000FF0F02120000090C" + start
                        + "090C" + end + "0100";
                    cmd = classno + obis + "0201" + temp;
                }

                protocol.MeterCmd = cmd;
                Application.DoEvents();
                bool _readable = true;
                bool _nextBlock = false;
                int nums = 1;
                stop = false;
                // ReadLoadProfile clears _readable through its ref argument once no further block
                // follows, and that ends the loop. A stop request also ends it, through break, and
                // both cases log Success.
                while (_readable)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // Only the first call asks for a fresh transfer. Every later call asks for the
                    // next block.
                    if (nums == 1)
                        _nextBlock = false;
                    else
                        _nextBlock = true;
                    result = protocol.ReadLoadProfile(ref _readable, _nextBlock);
                    // An empty or null block is logged as a failure and ends the read. A block
                    // equal to "0100" is logged as success and ends the read with no rows added.
                    if (result == "" || result == null)
                    {
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red,
                            lang.GetLanguage("Failure") + "(" +
                            lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else if (result == "0100")
                    {
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // nums tells DisplayLoadProfile whether this is the first block, which is the
                    // only one carrying a leading header to strip.
                    this.DisplayLoadProfile(result, nums);
                    nums++;
                }
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                // These run even after a handshake or read failure, so the port is always closed
                // before busy is cleared.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Appends one grid row per '&amp;'-separated record in a buffer block. Each ';'-separated
        /// field is formatted by the unit that CreatLoadCurveGrid stored for its column position.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string real_data = "";
            if (index == 1)
            {
                // The second byte decides how much to skip. A value of 0 means the block holds no
                // records. Above 128, the low part gives how many extra length bytes follow.
                int flag = Convert.ToInt16(data.Substring(2, 2), 16);
                if (flag == 0)
                    return;
                else if (flag > 128)
                {
                    // For example, flag 0x82 (130) gives length 2, so 4 + 2 * 2 = 8 hex chars are
                    // dropped. A flag of exactly 128 goes to the else branch, which drops only 4.
                    int length = flag - 128;
                    data = data.Substring(4 + length * 2);
                }
                else
                    data = data.Substring(4);
            }
            real_data = formatData.GetDetailData_DLMS(data);
            string[] items = real_data.Split('&');
            for (int i = 0; i < items.Length; i++)
            {
                // Row numbers come from the current row count, so numbering continues across
                // blocks instead of restarting at 1 for each block.
                int row_index = dataGridView1.Rows.Count;
                string item = items[i];
                string[] temp = item.Split(';');
                string[] value = new string[temp.Length + 1];
                for (int j = 0; j < temp.Length + 1; j++)
                {
                    if (j == 0)
                        value[j] = (row_index + 1).ToString();
                    else
                    {
                        // Dispatches on the stored unit: DateTime fields are formatted as dates,
                        // any "Status" unit or "version" is decoded as bits, Event fields get a
                        // language name, and all other fields are scaled numbers.
                        if (units[j - 1] == "DateTime")
                        {
                            value[j] = formatData.FormatDateTime(temp[j - 1], true, false);
                        }
                        else if (units[j-1].Contains("Status")||units[j-1]=="version")
                        {
                            value[j] = GetPowerQualityStatus(temp[j - 1]);
                        }
                        else if (units[j - 1] == "Event")
                        {
                            // The event code is appended to the language key, so code 3 looks up
                            // "PowerQualityEvent3". If no translation exists, the raw code is
                            // shown.
                            value[j] = lang.GetLanguage("PowerQualityEvent" + temp[j - 1]);
                            if (value[j] == "")
                                value[j] = temp[j - 1];
                        }
                        else 
                        {
                            value[j] = GetProfileData(temp[j - 1], scales[j-1], units[j-1]);
                        }
                    }
                }
                dataGridView1.Rows.Add(value);
                // Moving the current cell to the new row scrolls the grid so the latest record
                // stays in view while blocks arrive.
                dataGridView1.CurrentCell = dataGridView1.Rows[row_index].Cells[0];
            }
        }

        /// <summary>
        /// Parses a decimal string into a byte and names each set bit from a fixed list. Bits 0x02
        /// and 0x04 have no name, so a value such as 6 returns an empty string, while 0 returns
        /// "null".
        /// </summary>
        private string GetPowerQualityStatus(string s)
        {
            byte status=Convert.ToByte(s);
            if (status == 0)
                return "null";
            else
            {
                string result = "";
                if ((status & 0x01) == 0x01)
                    result = result + lang.GetLanguage("PowerQualityEvent1") + "\n";
                if ((status & 0x08) == 0x08)
                    result = result + lang.GetLanguage("PowerQualityEvent2") + "\n";
                if ((status & 0x10) == 0x10)
                    result = result + lang.GetLanguage("PowerQualityEvent3") + "\n";
                if ((status & 0x20) == 0x20)
                    result = result + lang.GetLanguage("PowerQualityEvent4") + "\n";
                if ((status & 0x40) == 0x40)
                    result = result + lang.GetLanguage("PowerQualityEvent5") + "\n";
                if ((status & 0x80) == 0x80)
                    result = result + lang.GetLanguage("PowerQualityEvent6") + "\n";
                // Removes the trailing newline, so 9 (0x01 | 0x08) yields exactly two lines: event
                // 1, then event 2.
                if (result != "")
                    result = result.Substring(0, result.Length - 1);
                return result;
            }
        }

        /// <summary>
        /// Applies a power-of-ten scaler to an integer string, for example "1234" with scaler -2
        /// gives 12.34. A scaler of 0 returns the text unchanged without parsing it, so non-numeric
        /// text only throws when a scaler is set.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string temp = data;
            if (scaler != 0)
            {
                temp = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return temp;
        }

        /// <summary>
        /// Formats a decimal code as "0x" plus four hex digits, for example "257" becomes "0x0101",
        /// and looks that up in the Event table. If no row matches, the formatted code itself is
        /// returned.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format(
                    "Select * from Event Where EventCode='{0}'", code));
            if (dt.Rows.Count == 0)
                return code;
            else
                return dt.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// 根据已读到的表中profile生成相应的Grid
        /// </summary>
        /// <param name="arrary">已读到的表中profile</param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing the columns also resets the row layout, so each read rebuilds the grid. The
            // index column is added first, which shifts every data column right by one.
            this.dataGridView1.Columns.Clear();
            int colnum = arrary.Length;
            this.dataGridView1.Columns.Add("Index", "NO.");
            // Splitting an empty capture list yields a single empty entry, and the grid is then
            // left with only the index column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < colnum; i++)
            {
                string colName = "";
                string temp = arrary[i];
                string[] columns = temp.Split(';');
                string classno = columns[0];
                string obis = columns[1];
                string temp2 = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            temp2 = temp2 + Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            temp2 = temp2 + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            temp2 = temp2 + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                obis = temp2.Substring(0, temp2.Length - 1);
                string attribute = columns[2];

                #region 生成colname
                string ss = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Apostrophes in the class number and attribute are doubled so the SQL literal
                // stays well-formed. The OBIS is already digits and separators only.
                ss = string.Format(ss, classno.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(ss);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that hold dates, status bits, events or versions, or no unit at all,
                    // get a bare item name. Measured values get the unit in brackets, as in
                    // "item(unit)".
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version")
                        colName = item;
                    else
                        colName = item + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An unknown capture object gets its dotted OBIS as the header, and an empty
                    // unit with scaler 0, so its values go through GetProfileData unchanged.
                    colName = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                #endregion

                this.dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), colName);
            }
        }

        /// <summary>
        /// Uses the same connection setup and busy/finally protection as the read. After a
        /// handshake, it sends one write step logged as an event reset.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo, PriAddr, MeterAddr, Password;
            MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            Password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudrate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string msg = "";
            try
            {
                busy = true;
                Cursor = Cursors.WaitCursor;
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black,
                    "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref msg))
                {
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" +
                        lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(msg));
                    return;
                }
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black,
                    lang.GetLanguage("Success") + "\r");
                string result = string.Empty;
                string cmd = string.Empty;
                string writedata = string.Empty;

                // A single-step loop: case 0 is the only step, and stop is still checked before it
                // runs.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    bool nooperate;
                    switch (i)
                    {
                        case 0:
                            cmd = "0007" + format.OBISToString("0.0.99.98.9.255") + "0100";
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, "Event reset......");
                            writedata = "0F00";
                            // The protocol mode is set together with the command and data of this
                            // step.
                            protocol.WriteOrAction = 2;
                            break;
                    }
                    protocol.MeterCmd = cmd;
                    protocol.WriteData = writedata;
                    Application.DoEvents();
                    nooperate = protocol.Write();

                    // A failed write is only logged. Because the loop has one step, the method
                    // ends either way and the finally block runs.
                    if (!nooperate)
                    {
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red,
                            lang.GetLanguage("Failure") + "(" +
                            lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black,
                            lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Hands the grid as currently shown, including localized headers, to the spreadsheet
        /// export. The wait cursor is always restored, even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes a config list holding the form title and one entry built from the same command
        /// and data as the write button, so the reset step can be saved to a file.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {

            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList temparray = new ArrayList();
                string cmd = string.Empty;
                string cmd2 = string.Empty;
                string cmd3 = string.Empty;
                temparray.Add("#" + this.Text);
                string text = "";
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    int times = 1;
                    switch (i)
                    {
                        case 0:
                            cmd2 = "0007" + format.OBISToString("0.0.99.98.9.255") + "0100";
                            cmd3 = "0F00";
                            times = 2;
                            text = this.Text;
                            break;
                    }
                    // Each entry has the form "#*command*data*title*times". For the single step,
                    // that gives the class-7 command, "0F00", the form title and 2.
                    temparray.Add("#*" + cmd2 + "*" + cmd3 + "*" + text + "*" + times);
                }
                CfgFile cfg = new CfgFile();
                cfg.Save(temparray);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only raises the flag. The running read notices it before its next block request.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
