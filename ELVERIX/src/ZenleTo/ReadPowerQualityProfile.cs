/*
 * Reads a power-quality profile from a meter over a serial DLMS link and shows it in a grid that
 * can be exported to Excel. A Read click loads port and meter settings from sys.cfg and shakes
 * hands. It then reads the capture period, entries in use, entry count and channel list of one
 * profile object, building one grid column per channel. A second object's reply gives each
 * channel's unit and scaler, which are stored by position in the shared units and scales arrays,
 * and then profile blocks are read in a loop and turned into rows. CreatLoadCurveGrid must run
 * before GetUnitAndScale, and both before DisplayLoadProfile, because each step reads what the
 * previous one wrote into those arrays.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.ZenleTo
{
    public partial class ReadPowerQualityProfile : Form
    {
        /// <summary>
        /// Held as Form but cast to Main_ZenleTo each time a line is written to its log box.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button; the read loop checks it after each Application.DoEvents call,
        /// and btnRead_Click clears it before reading.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Per-channel unit text, indexed by channel position (grid column minus one); besides real
        /// units it can hold the markers DateTime, Status_3 and Status_1, which DisplayLoadProfile
        /// uses to pick a formatter.
        /// </summary>
        private string[] units = new string[60];
        /// <summary>
        /// Per-channel power-of-ten scaler with the same indexing as units, filled by
        /// GetUnitAndScale and applied in GetProfileData.
        /// </summary>
        private int[] scales = new int[60];
        private FormatData formatData = new FormatData();

        /// <summary>
        /// canread decides whether the Read button starts enabled; the main form is kept for log
        /// output.
        /// </summary>
        public ReadPowerQualityProfile(Main_ZenleTo m, bool canread)
        {
            InitializeComponent();

            main = m;
            btnRead.Enabled =canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Replaces the designer captions with texts looked up by key in the current language, so
        /// the label texts used later as log prefixes are the translated ones.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadPowerQualityProfile");
            
            rbAllData.Text =lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

        /// <summary>
        /// The finally block restores the cursor even if SaveToExcel throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the grid columns: a fixed NO. column, then one column per channel string of the
        /// form classID;OBIS hex;attribute. If the first entry is empty, only the NO. column is
        /// left. The header comes from the ProfileItems table through a language key, or is the
        /// dotted OBIS when no row matches, and units[i] is reset to empty or set to a marker here.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int count = arrary.Length;

            gridLoadProfile.Columns.Add("Index", "NO.");
            if (arrary[0] == "")
                return;

            for (int i = 0; i < count; i++)
            {
                string title = "";

                string[] obis = arrary[i].Split(';');
                string classID = obis[0];
                string OBIS = obis[1];
                string sOBIS = "";
                // Turns the 12 hex digits into six decimal bytes joined as a-b:c.d.e.f. and drops
                // the trailing dot afterwards; for example 0000010000FF becomes 0-0:1.0.0.255.
                for (int k = 0; k < 6; k++)
                {
                    switch (k)
                    { 
                        case 0:
                            sOBIS = sOBIS + Convert.ToByte(OBIS.Substring(2 * k, 2), 16) + "-";
                            break;
                        case 1:
                            sOBIS = sOBIS + Convert.ToByte(OBIS.Substring(2 * k, 2), 16) + ":";
                            break;
                        default:
                            sOBIS = sOBIS + Convert.ToByte(OBIS.Substring(2 * k, 2), 16) + ".";
                            break;
                    }
                }
                OBIS = sOBIS.Substring(0, sOBIS.Length - 1);
                string attr = obis[2];

                // The dotted OBIS form built above is what gets matched against the table's OBIS
                // column.
                string cmd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                cmd = string.Format(cmd, classID.Replace("'", "''"), OBIS, attr.Replace("'", "''"));
                DataTable tab = database.GetTable(cmd);

                units[i] = "";
                if (tab.Rows.Count != 0)
                {
                    string itemName = tab.Rows[0]["ItemName"].ToString();
                    title = lang.GetLanguage("proFileItem" + tab.Rows[0]["Item"].ToString());
                    // This OBIS or attribute 5 marks the column as a date-time; the two status
                    // OBIS codes mark columns whose raw numbers are later turned into explanation
                    // text.
                    if ((OBIS == "0-0:1.0.0.255") || (attr == "5"))
                        units[i] = "DateTime";
                    if (OBIS == "0-0:96.10.3.255")
                        units[i] = "Status_3";
                    if (OBIS == "0-0:96.10.2.255")
                        units[i] = "Status_1";
                }
                else
                    title = OBIS;
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), title);
                // Status columns get wrapped cells.
                if (units[i].Contains("Status"))
                    gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Parses the reply holding one scaler-and-unit pair per channel. For channel i it stores
        /// the scaler in scales[i] and stores the unit in units[i] only when it is non-empty, so
        /// markers set by CreatLoadCurveGrid survive. It then appends [unit] to column i+1's header
        /// unless that column holds a marker. Power and energy units get a k prefix, so Wh becomes
        /// kWh, which matches the division by 1000 in GetProfileData.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            // The first four characters of the reply are dropped before the list is split into
            // per-channel items.
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] profileItems = data.Split(';');
            for (int i = 0; i < profileItems.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(profileItems[i]);
                // Each item splits into the scaler (datas[0]) and the unit code (datas[1]).
                string[] datas = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(datas[1]));
                if (data != "")
                    units[i] = data;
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

                scales[i] = Convert.ToInt16(datas[0]);

                if ((units[i] != "") &&
                    (units[i] != "DateTime") &&
                    (units[i] != "Status_3") &&
                    (units[i] != "Status_1"))
                    gridLoadProfile.Columns[i + 1].HeaderText = gridLoadProfile.Columns[i + 1].HeaderText + "[" + units[i] + "]";
            }
        }

        /// <summary>
        /// Runs the whole read on the UI thread, calling Application.DoEvents so the window and the
        /// Stop button keep responding. Every failed step logs the error and returns. The finally
        /// block then always resets the meter, closes the port, restores the cursor and re-enables
        /// Read.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // Port, timing and address settings come from sys.cfg beside the executable, with the
            // defaults given here when a key is missing; a non-numeric value makes Convert throw
            // before the try block is entered.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep =Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint ReadNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string macAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");

            p.SetCom(com, baud);
            // Addresses are left-padded to at least two characters, so a value of 1 becomes 01.
            p.SetPara(priAddr.PadLeft(2, '0'), macAddr.PadLeft(2, '0'), MeterNo);
            p.Password = password;
            p.HLSkey = null;
            p.SleeppingTime = sleep;
            p.WaittingTime = waitting;

            string rtnStr = "";
            FormatData formatData = new FormatData();
            gridLoadProfile.Columns.Clear();
            try
            {
                btnRead.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref rtnStr))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(rtnStr));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success")+"\r");

                string data = string.Empty;
                string cmd = string.Empty;

                // The same prefix and profile OBIS are reused for the next four reads, and only
                // the four-hex-digit suffix changes; the suffixes pair with the capture period,
                // entries in use, profile entries and channel log labels.
                string meterPassword = "0007";
                string OBIS = formatData.OBISToString("1.0.94.7.7.255");

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                cmd = meterPassword + OBIS + "0400";
                p.MeterCmd = cmd;
                Application.DoEvents();
                data = p.Read();
                if ((data == "") || (data == null))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                data = formatData.GetDetailData_DLMS(data);
                // The reply is taken as seconds and shown in whole minutes, so 900 gives 15 min
                // and 90 gives 1 min.
                txtCapturePeriod.Text = (Convert.ToUInt32(data) / 60).ToString() + " min";

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmd = meterPassword + OBIS + "0700";
                p.MeterCmd = cmd;
                Application.DoEvents();
                data = p.Read();
                if ((data == "") || (data == null))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(data);

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd = meterPassword + OBIS + "0800";
                p.MeterCmd = cmd;
                Application.DoEvents();
                data = p.Read();
                if ((data == "") || (data == null))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(data);

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmd = meterPassword + OBIS + "0300";
                p.MeterCmd = cmd;
                Application.DoEvents();
                data = p.Read();
                if ((data == "") || (data == null))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                data = formatData.GetDetailData_DLMS(data);
                // Channels are separated by &, and the number of entries sets the number of data
                // columns.
                string[] profileItems = data.Split('&');
                CreatLoadCurveGrid(profileItems);
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                int count = profileItems.Length;

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Units and scalers are read from a different object, and the code pairs its
                // entries with channels by position.
                cmd = "0007" + formatData.OBISToString("1.0.94.7.5.255") + "0200";
                p.MeterCmd = cmd;
                Application.DoEvents();
                data = p.Read();
                if ((data == "") || (data == null))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                GetUnitAndScale(data);

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Reading all data uses the plain suffix; otherwise suffix 0201 is followed by a
                // fixed selector with the from and to date-times inserted.
                if (rbAllData.Checked)
                    cmd = meterPassword + OBIS + "0200";
                else
                {
                    // Each date-time is 12 bytes in hex: a four-digit year, then month, day,
                    // weekday, hour and minute, then five zero bytes. For 15 March 2024 08:30, a
                    // Friday, the start is 07E8 03 0F 05 08 1E 0000000000. Sunday, which .NET
                    // numbers 0, is written as 07.
                    string yearFrom = dtTimeFrom.Value.Year.ToString("X4");
                    string monthFrom = dtTimeFrom.Value.Month.ToString("X2");
                    string dayFrom = dtTimeFrom.Value.Day.ToString("X2");
                    string weekFrom = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    string timeFrom = yearFrom + monthFrom + dayFrom + weekFrom + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    string yearTo = dtTimeTo.Value.Year.ToString("X4");
                    string monthTo = dtTimeTo.Value.Month.ToString("X2");
                    string dayTo = dtTimeTo.Value.Day.ToString("X2");
                    string weekTo = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeTo = yearTo + monthTo + dayTo + weekTo + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    
                    string timeSection = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";

                    cmd = meterPassword + OBIS + "0201" + timeSection;
                }
                p.MeterCmd = cmd;
                Application.DoEvents();

                // first is passed by ref and updated by ReadLoadProfile, and the loop ends when it
                // turns false. next is false only for the first block. i is also the block index
                // that tells DisplayLoadProfile to strip the leading length field.
                bool first = true;
                bool next = false;
                int i = 1;
                stop = false;
                while (first)
                {
                    Application.DoEvents();
                    // Stopping keeps the rows read so far and still logs success after the loop.
                    if (this.stop)
                    {
                        break;
                    }

                    if (i == 1)
                        next = false;
                    else
                        next = true;

                    data = p.ReadLoadProfile(ref first, next);
                    if ((data == "") || (data == null))
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    // A reply of exactly 0100 ends the read as a success without adding rows.
                    if (data == "0100")
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(data, i);
                    i++;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        /// <summary>
        /// Applies the scaler as a power of ten, then divides kilo units by 1000. For example,
        /// value 12345 with scaler -2 gives 123.45, and with unit kWh it becomes 0.12345. A zero
        /// scaler and an empty unit return the text unchanged.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string realdata = data;
            if (scaler != 0)
            {
                realdata = (Convert.ToDouble(realdata) * Math.Pow(10, scaler)).ToString();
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
                        realdata = (Convert.ToDecimal(realdata) / 1000.000m).ToString();
                        break;
                }
            }
            return realdata;
        }

        /// <summary>
        /// Appends the rows carried by one profile block to the grid. Rows are separated by &amp;
        /// and values by ;, and value k goes to column k+1 after the running NO. column. Each value
        /// is formatted according to the marker or unit held in units at the same position.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string profilesData = "";
            // Only the first block carries the leading length field, read from characters 2 and 3,
            // and a length of 0 means no rows. Above 128, the low bits count extra length bytes
            // that are skipped; for example, 82 skips two more bytes (4+4 characters). Otherwise
            // only the first four characters are dropped.
            if (index == 1)
            {
                int byteno = Convert.ToInt16(data.Substring(2, 2), 16);
                if (byteno == 0)
                    return;
                if (byteno > 128)
                { 
                    byteno = byteno - 128;
                    data = data.Substring(4 + byteno*2);
                }
                else
                    data = data.Substring(4);
            }
            profilesData = formatData.GetDetailData_DLMS(data);
            string[] lineData = profilesData.Split('&');
            for (int i = 0; i < lineData.Length; i++)
            {
                int rowCount = gridLoadProfile.Rows.Count;
                string lineValue = lineData[i];
                string[] value = lineValue.Split(';');
                string[] objects = new string[value.Length + 1];
                for (int k = 0; k < value.Length + 1; k++)
                {
                    if (k == 0)
                        objects[k] = (rowCount + 1).ToString();
                    else
                    { 
                        if (units[k - 1] == "DateTime")
                        {
                            objects[k] = formatData.FormatDateTime(value[k - 1], true, false);
                        }
                        else if (units[k - 1].Contains("Status_3"))
                        {
                            objects[k] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(value[k - 1]));
                        }
                        else if (units[k - 1].Contains("Status_1"))
                        {
                            objects[k] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(value[k - 1]));
                        }
                        else
                        {
                            objects[k] = GetProfileData(value[k - 1], scales[k - 1], units[k - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add((object[])objects);
                // Moving the current cell to the new row keeps the newest row in view.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[rowCount].Cells[0];
            }
        }

    }
}
