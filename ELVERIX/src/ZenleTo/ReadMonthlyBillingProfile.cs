/*
 * Reads a monthly billing profile from a meter over DLMS on a serial port, shows it in a grid, and
 * lets the user stop the read or export the grid to Excel. btnRead_Click drives the whole session:
 * it loads port and meter settings from sys.cfg, handshakes, reads the profile's header values,
 * then reads the channel list and builds the columns with CreatLoadCurveGrid. Next it reads units
 * and scalers with GetUnitAndScale, then pulls data blocks in a loop and passes each to
 * DisplayLoadProfile. The units and scales arrays carry per-channel state between these steps, so
 * the columns must be built before units are read, and both must happen before any rows are shown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Database;

namespace ELVERIX.ZenleTo
{
    public partial class ReadMonthlyBillingProfile : Form
    {
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Parent window, used only to write progress and failure lines into its log.
        /// </summary>
        private Form main;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        MyDlg dlg = new MyDlg();
        Language lang = new Language();

        string MeterKind = "";
        int MeterProtocol = 0;

        /// <summary>
        /// Set by the Stop button and polled by the read loop in btnRead_Click.
        /// Application.DoEvents in that loop lets the click be handled while the read runs on the
        /// UI thread.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Indexed by channel position, up to 60 slots; column i+1 in the grid belongs to slot i,
        /// because column 0 holds the row number. A slot holds a real unit string or one of the
        /// markers "DateTime", "Status_1" or "Status_3", which DisplayLoadProfile uses to pick a
        /// formatter.
        /// </summary>
        string[] units = new string[60];
        /// <summary>
        /// Power-of-ten exponent for each channel, filled by GetUnitAndScale and applied in
        /// GetProfileData.
        /// </summary>
        int[] scales = new int[60];
        /// <summary>
        /// Used by the helper methods; btnRead_Click declares its own local FormatData instead.
        /// </summary>
        FormatData formatData = new FormatData();

        /// <summary>
        /// canread sets only the initial state of the Read button; the finally block of
        /// btnRead_Click re-enables it after each read.
        /// </summary>
        public ReadMonthlyBillingProfile(Main_ZenleTo m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnRead.Enabled = canread;
        }
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces the designer's captions with text from the language table when the form loads.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadMonthlyBillingProfile");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");//抄表
            this.Text = lang.GetLanguage("ReadMonthlyBillingProfile");

            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");

            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The finally block restores the cursor even if SaveToExcel throws. Only what is currently
        /// in the grid is exported.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Each entry of arrary is "classid;logicalname;index", with logicalname as 12 hex
        /// characters. The method rebuilds the columns: a "NO." column first, then one column per
        /// entry. If the first entry is empty, only the "NO." column is left.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int len = arrary.Length;

            gridLoadProfile.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int i = 0; i < len; i++)
            {
                string text = "";

                string[] data = arrary[i].Split(';');
                string classid = data[0];
                string logicalname = data[1];
                string ss = "";
                // Turns each hex byte into decimal and joins the bytes with '-', ':', then '.', so
                // each pass adds one separator. For example, "0100010800FF" becomes
                // "1-0:1.8.0.255." and the next step drops the trailing dot.
                for (int k = 0; k < 6; k++)
                {
                    switch (k)
                    {
                        case 0:
                            ss = ss + Convert.ToByte(logicalname.Substring(2 * k, 2), 16) + "-";
                            break;
                        case 1:
                            ss = ss + Convert.ToByte(logicalname.Substring(2 * k, 2), 16) + ":";
                            break;
                        default:
                            ss = ss + Convert.ToByte(logicalname.Substring(2 * k, 2), 16) + ".";
                            break;
                    }
                }

                logicalname = ss.Substring(0, ss.Length - 1);
                string index = data[2];

                // Single quotes in the three values are doubled before formatting, so a quote
                // inside a value cannot end the SQL literal.
                string sqlCmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                sqlCmd = string.Format(sqlCmd, classid.Replace("'", "''"), logicalname.Replace("'", "''"), index.Replace("'", "''"));
                DataTable tab = database.GetTable(sqlCmd);
                // Reset first so a slot never keeps a marker from an earlier read when this entry
                // has no ProfileItems row.
                units[i] = "";
                // When a matching row exists, the header comes from the language key "proFileItem"
                // plus the row's Item value, and some entries get a formatter marker. When no row
                // exists, the dotted logical name becomes the header.
                if (tab.Rows.Count != 0)
                {
                    string name = tab.Rows[0]["ItemName"].ToString();

                    text = lang.GetLanguage("proFileItem" + tab.Rows[0]["Item"].ToString());
                    if (logicalname == "0-0:1.0.0.255" || index == "5")//date & time
                        units[i] = "DateTime";
                    if (logicalname == "0-0:96.10.3.255")//meter internal status
                        units[i] = "Status_3";
                    if (logicalname == "0-0:96.10.2.255")//load profile status
                        units[i] = "Status_1";
                }
                else
                    text = logicalname;

                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), text);
                // Status columns can hold long explanation text, so they wrap instead of widening
                // the row.
                if (units[i].Contains("Status"))
                    gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Removes the first four characters of the reply, splits the decoded list into one entry
        /// per channel in column order, and decodes each entry into "scaler;unit-code". A non-empty
        /// unit name overwrites the slot, markers included. An empty name leaves the marker or the
        /// empty string set by CreatLoadCurveGrid.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] list = data.Split(';');
            for (int i = 0; i < list.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(list[i]);
                string[] unitscale = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(unitscale[1]));
                if (data != "")
                    units[i] = data;
                // Power and energy units get a "k" prefix. GetProfileData then divides values in
                // these units by 1000, so the header and the shown number agree.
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
                scales[i] = Convert.ToInt16(unitscale[0]);
                // Marker slots and empty units get no "[unit]" suffix on their header.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    gridLoadProfile.Columns[i + 1].HeaderText = gridLoadProfile.Columns[i + 1].HeaderText + "[" + units[i] + "]";
                }
            }
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            //读取系统配置扥文件
            IniFiles.IniFiles ini;
            // These settings are read before the try block, so a non-numeric value throws here,
            // before the port is set up, and the finally cleanup does not run.
            ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\" + "sys.cfg";

            string MeterCom = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string passwor = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(MeterCom, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = passwor;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string returnValue = "";
            FormatData formatData = new FormatData();
            // The grid loses its old columns and rows right away; if a later step fails, the grid
            // stays empty.
            gridLoadProfile.Columns.Clear();

            try
            {
                btnRead.Enabled = false;
                Cursor = Cursors.WaitCursor;
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Every early return inside this try still goes through the finally block, which
                // resets the meter, closes the port, restores the cursor and re-enables Read.
                if (!protocol.ShakingHand(ref returnValue))
                {
                    (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnValue));
                    return;
                }
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string classid = string.Empty;
                string logicalname = string.Empty;
                string index = string.Empty;
                string command = string.Empty;
                index = "0007";
                // Each header read sends index + this converted logical name + a four-character
                // suffix; only the suffix changes between the next four reads.
                command = formatData.OBISToString("1.0.98.1.0.255");

                //capture period
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                logicalname = index + command + "0400";
                protocol.MeterCmd = logicalname;
                Application.DoEvents();
                returnValue = protocol.Read();
                // Each read treats a null or empty reply as failure: it logs the protocol's error
                // text and ends the whole session.
                if (returnValue == "" || returnValue == null)
                {
                    (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtCapturePeriod.Text = formatData.GetDetailData_DLMS(returnValue) + " min";

                //used entries
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                logicalname = index + command + "0700";
                protocol.MeterCmd = logicalname;
                Application.DoEvents();
                returnValue = protocol.Read();
                if (returnValue == "" || returnValue == null)
                {
                    (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(returnValue);

                //profile entries
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                logicalname = index + command + "0800";
                protocol.MeterCmd = logicalname;
                Application.DoEvents();
                returnValue = protocol.Read();
                if (returnValue == "" || returnValue == null)
                {
                    (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(returnValue);

                //channel
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                logicalname = index + command + "0300";
                protocol.MeterCmd = logicalname;
                Application.DoEvents();
                returnValue = protocol.Read();
                if (returnValue == "" || returnValue == null)
                {
                    (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                returnValue = formatData.GetDetailData_DLMS(returnValue);
                // The decoded channel list uses '&' between entries and ';' within an entry, which
                // is the format CreatLoadCurveGrid expects.
                string[] ss = returnValue.Split('&');
                CreatLoadCurveGrid(ss);
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                int banco = ss.Length;

                //get Unit and scale
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                logicalname = "0007" + formatData.OBISToString("1.0.94.7.1.255") + "0200";
                protocol.MeterCmd = logicalname;
                Application.DoEvents();
                returnValue = protocol.Read();
                if (returnValue == "" || returnValue == null)
                {
                    (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                GetUnitAndScale(returnValue);

                //read cursor of load profile
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // "All data" sends the plain suffix. A time range sends suffix "0201" followed by
                // a buffer that wraps the two encoded date-times in fixed hex.
                if (rbAllData.Checked)
                    logicalname = index + command + "0200";
                else
                {
                    //1:from
                    int yearfrom = dtTimeFrom.Value.Year;
                    int monthfrom = dtTimeFrom.Value.Month;
                    int dayfrom = dtTimeFrom.Value.Day;
                    // DayOfWeek runs from 0 for Sunday to 6 for Saturday. After two-digit padding
                    // only Sunday reads "00", and the Replace changes it to "07", so the weekday
                    // runs 01 to 07.
                    string weekdayfrom = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year as four hex digits, then month, day, weekday, hour and minute as two
                    // digits each, plus ten zero characters: 24 hex characters, or 12 bytes. For
                    // example, hour 14 gives "0E" and minute 30 gives "1E".
                    string strfrom = yearfrom.ToString("X4") + monthfrom.ToString("X2") + dayfrom.ToString("X2") + weekdayfrom + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    //2:to
                    int yearto = dtTimeTo.Value.Year;
                    int monthto = dtTimeTo.Value.Month;
                    int dayto = dtTimeTo.Value.Day;
                    string weekdayto = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string strto = yearto.ToString("X4") + monthto.ToString("X2") + dayto.ToString("X2") + weekdayto + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    string buffer = "010204020412000809060000010000FF0F02120000090C" + strfrom + "090C" + strto + "0100";

                    logicalname = index + command + "0201" + buffer;
                }

                //Load Profile
                protocol.MeterCmd = logicalname;
                Application.DoEvents();
                // ReadLoadProfile clears flag through ref when no more blocks follow, which ends
                // the loop.
                bool flag = true;
                bool blGetNext = false;
                int count = 1;
                stop = false;
                while (flag)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // The first request asks for the data and later ones ask for the next block,
                    // so count must start at 1 and rise by one per block.
                    if (count == 1)
                        blGetNext = false;
                    else
                        blGetNext = true;
                    returnValue = protocol.ReadLoadProfile(ref flag, blGetNext);
                    if (returnValue == "" || returnValue == null)
                    {
                        (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A "0100" reply means the meter holds no matching entries; the read is logged
                    // as a success and no rows are added.
                    if (returnValue == "0100")//no data
                    {
                        (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(returnValue, count);

                    count++;
                }
                (main as ELVERIX.ZenleTo.Main_ZenleTo).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        /// <summary>
        /// Multiplies the raw value by 10 to the power of the scaler, then divides "k" units by
        /// 1000. For example, raw "12345" with scaler -1 gives 1234.5, and with unit "kWh" that
        /// becomes 1.2345. With scaler 0 the raw string is kept as it is until the unit step.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string ss = data;
            if (scaler != 0)
            {
                ss = (Convert.ToDouble(ss) * Math.Pow(10.0, scaler)).ToString();
            }
            if (unit != "")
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
                        ss = (Convert.ToDecimal(ss) / 1000.000m).ToString();
                        break;
                }
            }
            return ss;
        }

        private void DisplayLoadProfile(string data, int index)
        {
            string ss = "";
            // Only the first block carries a leading entry count. Characters 2–3 are read as a
            // byte: 0 means no rows. A value above 128 says that many minus 128 extra length bytes
            // follow, and they are skipped too. For example, 0x82 (130) skips 4 + 2×2 = 8
            // characters. Any other value skips 4 characters.
            if (index == 1)
            {
                int tt = Convert.ToInt16(data.Substring(2, 2), 16);
                if (tt == 0) return;
                if (tt > 128)
                {
                    int jj = tt - 128;
                    data = data.Substring(4 + jj * 2);
                }
                else
                    data = data.Substring(4);
            }
            ss = formatData.GetDetailData_DLMS(data);

            // Rows are split on '&' and fields on ';'. Field j-1 is formatted according to
            // units[j-1], so the fields must come in the same order as the columns built earlier.
            string[] texts = ss.Split('&');
            for (int i = 0; i < texts.Length; i++)
            {
                // The grid does not allow user-added rows, so Rows.Count equals the number of data
                // rows, and count + 1 is the new row's running number across all blocks.
                int count = gridLoadProfile.Rows.Count;
                ss = texts[i];
                string[] dd = ss.Split(';');
                string[] lp = new string[dd.Length + 1];
                for (int j = 0; j < dd.Length + 1; j++)
                {
                    if (j == 0)
                        lp[j] = (count + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            lp[j] = formatData.FormatDateTime(dd[j - 1], true,false);
                        }
                        else if (units[j - 1].Contains("Status_3"))//meter internal status
                        {
                            lp[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(dd[j-1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))//load profile status
                        {
                            lp[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(dd[j - 1]));
                        }
                        else
                        {
                            lp[j] = GetProfileData(dd[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(lp);
                // Moving the current cell to the new row scrolls the grid so the latest row stays
                // in view during a long read.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[count].Cells[0];
            }
        }
    }
}
