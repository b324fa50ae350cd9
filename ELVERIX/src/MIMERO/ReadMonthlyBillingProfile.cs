/*
 * Reads a profile object from a meter over DLMS on a serial port and shows its entries in a grid
 * that can be exported. A read first handshakes, then fetches several attributes of the object in
 * a fixed order: capture period, entries in use, profile entries, capture objects and the buffer.
 * The capture objects build one grid column per channel. A separate object supplies each channel's
 * scaler and unit. The `units` and `scales` arrays link these steps by channel index, so
 * `CreatLoadCurveGrid` must run before `GetUnitAndScale`, and both must run before any
 * `DisplayLoadProfile` call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Windows.Forms;

namespace ELVERIX.MIMERO
{
    public partial class ReadMonthlyBillingProfile : Form
    {
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used only by `CreatLoadCurveGrid` to look up a display name for each captured item in
        /// the `ProfileItems` table.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        String MeterKind = "";
        int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and checked once per block in the buffer loop; the click can only
        /// land there because the loop calls `Application.DoEvents`.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Per-channel tag, where channel i is grid column i+1. It holds "" (plain number),
        /// "DateTime", "Status_3", "Status_1" or a unit text from `GetDlmsUnit`, and it decides how
        /// `DisplayLoadProfile` formats each field. It has room for 60 channels.
        /// </summary>
        String[] units = new String[60];
        /// <summary>
        /// Power-of-ten exponent per channel, applied by `GetProfileData`; same indexing as
        /// `units`.
        /// </summary>
        int[] scales = new int[60];
        FormatData formatData = new FormatData();

        /// <summary>
        /// `canread` only sets the initial state of the Read button; `m` is kept in `main` and cast
        /// back to `Main_MIMERO` to write the progress log.
        /// </summary>
        public ReadMonthlyBillingProfile(Main_MIMERO m, bool canread)
        {
            InitializeComponent();
            this.main = m;
            btnRead.Enabled = canread;
        }

        /// <summary>
        /// Runs once when the form loads, so the localized captions replace the designer texts
        /// before the user sees them.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadMonthlyBillingProfile");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadMonthlyBillingProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }

        /// <summary>
        /// Only raises the flag; the buffer loop in `btnRead_Click` stops before its next block
        /// request, and rows already added stay in the grid.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The `finally` puts the cursor back even if the Excel export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.gridLoadProfile);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds all grid columns from the decoded capture-object list. Column 0 is the running
        /// number, and column i+1 belongs to entry i. Each entry is "ClassID;OBIS;Attribute" with
        /// the OBIS as 12 hex digits. The method also resets and tags `units[i]`.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.gridLoadProfile.Columns.Clear();
            int length = arrary.Length;
            this.gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty capture list arrives as a single "" entry after the split, so the grid
            // keeps only the "NO." column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < length; i++)
            {
                String itemName = "";
                String columns = arrary[i];
                String[] List = columns.Split(';');
                String ClassID = List[0];
                String OBIS = List[1];
                String OBIS_Show = "";
                // Turns each hex byte pair into decimal text with the separators "-", ":", then
                // "." for the rest, e.g. "0100020300FF" becomes "1-0:2.3.0.255." before the
                // trailing dot is cut off.
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            OBIS_Show += Convert.ToByte(OBIS.Substring(2 * j, 2), 16).ToString() + "-";
                            break;
                        case 1:
                            OBIS_Show += Convert.ToByte(OBIS.Substring(2 * j, 2), 16).ToString() + ":";
                            break;
                        default:
                            OBIS_Show += Convert.ToByte(OBIS.Substring(2 * j, 2), 16).ToString() + ".";
                            break;
                    }
                }
                OBIS = OBIS_Show.Substring(0, OBIS_Show.Length - 1);
                String Attribute = List[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so values cannot break out of the quoted SQL literals.
                sql = string.Format(sql, ClassID.Replace("'", "''"), OBIS.Replace("'", "''"), Attribute.Replace("'", "''"));
                DataTable tab = database.GetTable(sql);
                // Cleared before the lookup so a tag from an earlier read cannot carry over to
                // this channel.
                units[i] = "";
                if (tab.Rows.Count != 0)
                {
                    String Item = tab.Rows[0]["ItemName"].ToString();
                    itemName = lang.GetLanguage("proFileItem" + tab.Rows[0]["Item"].ToString());
                    // These tags switch the channel to date/time or status text in
                    // `DisplayLoadProfile` instead of numeric scaling.
                    if (OBIS == "0-0:1.0.0.255" || Attribute == "5")
                        units[i] = "DateTime";
                    if (OBIS == "0-0:96.10.3.255")
                        units[i] = "Status_3";
                    if (OBIS == "0-0:96.10.2.255")
                        units[i] = "Status_1";
                }
                else
                    itemName = OBIS;
                // The header is the localized item name if the lookup found a row, or else the
                // dotted OBIS text. Names "Columns1".."ColumnsN" keep the offset of one from the
                // index column.
                this.gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), itemName);
                // Status values are expanded into explanatory text, so these columns wrap instead
                // of growing very wide.
                if (units[i].Contains("Status"))
                    this.gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// The 4 leading characters are dropped, and the rest is split into one entry per channel.
        /// Each entry decodes to "scaler;unit code". It relies on the channel order matching the
        /// capture objects, and it appends "[unit]" to header i+1, so the grid columns must already
        /// exist.
        /// </summary>
        private void GetUnitAndScale(String data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            String str = data;
            String[] List = str.Split(';');
            for (int i = 0; i < List.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(List[i]);
                String str1 = data;
                String[] data_List = str1.Split(';');

                data = formatData.GetDlmsUnit(Convert.ToByte(data_List[1]));
                // A non-empty unit text replaces the tag set by `CreatLoadCurveGrid`; an empty one
                // leaves it.
                if (data != "")
                    units[i] = data;
                // Power and energy units get a "k" prefix, e.g. "Wh" becomes "kWh";
                // `GetProfileData` then divides those values by 1000 to match.
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        units[i] = "k" + units[i];
                        break;
                }
                scales[i] = Convert.ToInt16(data_List[0]);
                // Only real units are shown in the header, e.g. "Energy" becomes "Energy[kWh]";
                // the internal tags are not.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn col = gridLoadProfile.Columns[i + 1];
                    col.HeaderText = col.HeaderText + "[" + units[i] + "]";
                }
            }
        }

        /// <summary>
        /// Takes the port, timing and meter addressing from sys.cfg, with the given defaults when a
        /// key is absent. It then reads the object's attributes one at a time, logging each step,
        /// and stops at the first empty reply. The `finally` resets the meter, closes the port and
        /// re-enables the button on every exit path.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {

            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            String Port = inifile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            
            int SleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums","1"));
            // Cleared here so a Stop pressed during an earlier read does not end this one at once.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            
            String MeterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            String PriAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            String MeterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            String Password = inifile.ReadStrValue("Config", "Password", "");

            protocol.SetCom(Port, BaudRate);
            // Addresses are left-padded to two characters, e.g. "5" becomes "05".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            String Result = "";

            FormatData format = new FormatData();

            // Cleared before talking to the meter, so a failed read leaves an empty grid rather
            // than columns from a previous meter.
            gridLoadProfile.Columns.Clear();
            try
            {
                Cursor = Cursors.WaitCursor ;
                // Disabled because the `DoEvents` calls below would otherwise let a second click
                // start a nested read on the same port.
                btnRead.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the reason is logged and shown in a dialog; the `return`
                // still passes through `finally`, so the port gets closed.
                if (!protocol.ShakingHand(ref Result))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Result));
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                String Class = string.Empty;
                String MeterCmd = string.Empty;
                String ClassID = string.Empty;
                String OBIS = string.Empty;
                ClassID = "0007";
                OBIS = format.OBISToString("1.0.98.1.0.255");
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                // The command is class id, OBIS in hex, attribute byte and "00". The code uses 04
                // capture period, 07 entries in use, 08 profile entries, 03 capture objects and 02
                // buffer, the standard attribute numbers of the DLMS profile generic class 7.
                MeterCmd = ClassID + OBIS + "0400";
                protocol.MeterCmd = MeterCmd;
                // Lets the log line written just before appear while the blocking read runs.
                Application.DoEvents();
                Class = protocol.Read();
                if (Class == "" || Class == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtCapturePeriod.Text = format.GetDetailData_DLMS(Class) + " min";

                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                MeterCmd = ClassID + OBIS + "0700";
                protocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                Class = protocol.Read();
                if (Class == "" || Class == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = format.GetDetailData_DLMS(Class);

                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                MeterCmd = ClassID + OBIS + "0800";
                protocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                Class = protocol.Read();
                if (Class == "" || Class == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = format.GetDetailData_DLMS(Class);

                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel")+"......");
                MeterCmd = ClassID + OBIS + "0300";
                protocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                Class = protocol.Read();
                if (Class == "" || Class == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded capture list separates objects with '&' and fields with ';'; it
                // drives the grid layout.
                Class = format.GetDetailData_DLMS(Class);
                String str = Class;
                String[] List = str.Split('&');
                CreatLoadCurveGrid(List);
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //读取捕获的条目个数
                int ColumnNum = List.Length;

                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale")+"......");
                // Scalers and units come from a separate class 7 object's buffer, not from the
                // profile being read.
                MeterCmd = "0007" + format.OBISToString("1.0.94.7.1.255") + "0200";
                protocol.MeterCmd = MeterCmd;
                Application.DoEvents();
                Class = protocol.Read();
                if (Class == "" || Class == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // Must follow `CreatLoadCurveGrid`, because it edits headers of existing columns
                // and refines the tags set there.
                this.GetUnitAndScale(Class);
                
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data")+"......");
                // "All data" requests attribute 2 plainly, while "Read from" uses selective access
                // ("0201") with the two picker times as the range.
                if (rbAllData.Checked)
                    MeterCmd = ClassID + OBIS + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // The day of the week is written as two digits, with Sunday (0) mapped to
                    // "07", so Monday gives "01" and Sunday gives "07".
                    String week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    // Builds 24 hex digits: 4 for the year, then 2 each for month, day, weekday,
                    // hour and minute, then ten zeros. For example, hour 14 gives "0E" and minute
                    // 30 gives "1E".
                    String timeStart = year.ToString("X4") + 
                        month.ToString("X2") + 
                        day.ToString("X2") + 
                        week +
                        dtTimeFrom.Value.Hour.ToString("X2") + 
                        dtTimeFrom.Value.Minute.ToString("X2") +
                        "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    String timeEnd = year.ToString("X4") +
                        month.ToString("X2") +
                        day.ToString("X2") +
                        week +
                        dtTimeTo.Value.Hour.ToString("X2") +
                        dtTimeTo.Value.Minute.ToString("X2") +
                        "0000000000";
                    // The two timestamps are inserted after the "090C" markers inside the fixed
                    // request text.
                    String time = "010204020412000809060000010000FF0F02120000090C" + timeStart + "090C" + timeEnd + "0100";
                    MeterCmd = ClassID + OBIS + "0201"+time;
                }
                protocol.MeterCmd = MeterCmd;
                Application.DoEvents();

                // `ReadLoadProfile` fetches one block per call and clears `isRun` after the last
                // one. `IsSecond` is false only for the first call. `runs` also tells
                // `DisplayLoadProfile` when to strip the header of the first block.
                bool isRun = true;
                bool IsSecond = false;
                int runs = 1;
                stop = false;
                while (isRun)
                {
                    Application.DoEvents();
                    // Stopping leaves the loop and is logged as success with the rows gathered so
                    // far.
                    if (stop)
                        break;
                    if (runs == 1)
                        IsSecond = false;
                    else IsSecond = true;
                    Class = protocol.ReadLoadProfile(ref isRun, IsSecond);
                    if (Class == "" || Class == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A "0100" reply ends the read as a success without adding rows.
                    if (Class == "0100")
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(Class, runs);
                    runs++;
                }
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                return;
            }
            finally
            {
                // Runs after every return and exception above, so the meter is reset and the port
                // closed even when a step fails.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }

        }

        /// <summary>
        /// Applies the scaler, then the "k" conversion. For example, raw "12345" with scaler -1 and
        /// unit "kWh" becomes 1234.5 and then 1.2345. With scaler 0 and no "k" unit, the text is
        /// returned unchanged. Non-numeric text reaching a conversion throws.
        /// </summary>
        String GetProfileData(string data, int scaler, string unit)
        {
            String data02 = data;
            if (scaler!=0)
            {
                data02 = (Convert.ToDouble(data02) * Math.Pow(10,scaler)).ToString();
            }
            if (unit!="")
            {
                switch (unit.Trim())
                {
                    case "kw":
                    case "kVA":
                    case "kvar":
                    case "kWh":
                    case "kVAh":
                    case "kvarh":
                    case "kW":
                        data02 = (Convert.ToDecimal(data02) / 1000.000m).ToString();
                        break;
                }
            }
            return data02;
        }

        /// <summary>
        /// Turns one decoded buffer block into grid rows. On the first block (`index` 1), the hex
        /// length byte after the first byte is read: 0 means no entries, and a value above 0x80
        /// means that many extra length bytes follow and are skipped. For example, "0182…" gives
        /// 0x82, so 2 extra bytes and 8 characters are dropped. Later blocks are decoded as they
        /// are.
        /// </summary>
        void DisplayLoadProfile(String data, int index)
        {
            String str1 = "";
            if (index == 1)
            {
                int len = Convert.ToInt16(data.Substring(2, 2), 16);
                if (len == 0)
                    return;
                else
                {
                    if (len > 0x80)
                    {
                        int multi = len - 0x80;
                        data = data.Substring(4 + multi * 2);
                    }
                    else
                        data = data.Substring(4);
                }
            }


            FormatData format = new FormatData();
            str1 = format.GetDetailData_DLMS(data);
            String str = str1;
            // Entries are separated by '&' and fields within an entry by ';'. Field k maps to
            // `units[k]`, `scales[k]` and grid column k+1.
            String[] List = str.Split('&');


            String[] arrayData = new String[1];
            int i = 0;
            for (i = 0; i < List.Length; i++)
            {
                // Taking the row count before adding makes the "NO." column keep counting across
                // blocks; `AllowUserToAddRows` is off, so no placeholder row inflates it.
                int RowIndex = this.gridLoadProfile.Rows.Count;
                arrayData[0] = List[i];
                String str2 = arrayData[0];
                String[] List1 = str2.Split(';');
                int Data_BufferLength = List1.Length;
                String[] row = new String[List1.Length+1];

                for (int j = 0; j < Data_BufferLength+1; j++)
                {
                    if (j == 0)
                        row[j] = (RowIndex+1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            row[j] = format.FormatDateTime(List1[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            row[j] = format.GetMeterInternalStatusExplain(Convert.ToUInt32(List1[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            row[j] = format.GetLoadProfileStatusExplain(Convert.ToByte(List1[j - 1]));
                        }
                        else
                        {
                            row[j] = GetProfileData(List1[j - 1], scales[j-1], units[j - 1]);
                        }
                    }
                }
                this.gridLoadProfile.Rows.Add(row);
                // Moving the current cell to the new row keeps the latest entry scrolled into view
                // while blocks arrive.
                this.gridLoadProfile.CurrentCell = this.gridLoadProfile.Rows[RowIndex].Cells[0];
            }
        }
    }
}
