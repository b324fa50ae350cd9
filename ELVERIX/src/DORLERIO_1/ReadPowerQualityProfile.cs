/*
 * Reads a DLMS load profile from a meter over the serial port and shows it in a grid.
 * btnRead_Click opens the link with settings from sys.cfg and handshakes. It then reads the
 * profile's capture period, entry counts and capture-object list, builds one grid column per
 * capture object through CreatLoadCurveGrid, and adds units and scalers through GetUnitAndScale.
 * Next it pulls the buffer packet by packet, and DisplayLoadProfile turns each packet into rows.
 * The units and scales arrays link each grid column to the formatting of its values, so the
 * columns must be built before either array is used; the meter is reset and the port closed on
 * every exit path.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Linq;
using IniFiles;
using Protocol;
using Dial;
using ELVERIX.DORLERIO_1;
using ELVERIX.Properties;

namespace ELVERIX.DORLERIO_1
{
    public partial class ReadPowerQualityProfile : Form
    {
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used only by CreatLoadCurveGrid to look up column headers in the ProfileItems table.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        string MeterKind = "";
        int MeterProtocol = 0;
        Form main;
        /// <summary>
        /// Set by btnStop_Click and read by the packet loop in btnRead_Click. The click is only
        /// seen because that loop calls Application.DoEvents on each pass; btnRead_Click clears the
        /// flag before each read.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// One slot per capture object, indexed by grid column minus one. Each slot holds a unit
        /// text or one of the markers DateTime, Status_3 or Status_1, which DisplayLoadProfile uses
        /// to choose a formatter.
        /// </summary>
        string[] units = new string[60];
        /// <summary>
        /// Power-of-ten exponent per capture object, filled by GetUnitAndScale and applied by
        /// GetProfileData; it is not cleared between reads.
        /// </summary>
        int[] scales = new int[60];
        FormatData formatData = new FormatData();
        /// <summary>
        /// main is stored as a Form and cast back to Main_DORLERIO_1 for every log line.
        /// </summary>
        public ReadPowerQualityProfile(Main_DORLERIO_1 m, bool canread)
        {
            InitializeComponent();
            main = m;
            // canread decides whether the Read button starts out enabled.
            btnRead.Enabled = canread;
        }
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Replaces the designer's fixed captions with texts from the Language table once the
            // form loads.
            GetLocalLanguage();
        }
        private void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadPowerQualityProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            // The flag is only checked at the top of the packet loop, so reading stops after the
            // packet in progress.
            stop = true;
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The cursor is restored in finally even if the export throws.
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Rebuilds the grid columns from the capture-object list: column 0 holds the row number,
        /// then one column per object, titled from the database or with the raw OBIS. Also resets
        /// units to the markers the row formatter relies on.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int count = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty capture list splits into one empty string; the grid then keeps only the NO.
            // column.
            if (arrary[0] == "") return;
            for (int i = 0; i < count; i++)
            {//find OBIS
                string header = "";
                string obis = arrary[i];
                // Each entry has the form classID;OBIS;attribute, with the OBIS as 12 hex digits.
                string[] objectlist = obis.Split(';');
                string classID = objectlist[0];
                string m_OBIS = objectlist[1];
                string obiss = "";
                // Turns each hex byte into decimal, e.g. 0000010000FF becomes 0-0:1.0.0.255. (with
                // a trailing dot), which is dropped below.
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            obiss += Convert.ToByte(m_OBIS.Substring(j * 2, 2), 16) + "-";
                            break;

                        case 1:
                            obiss += Convert.ToByte(m_OBIS.Substring(j * 2, 2), 16) + ":";
                            break;

                        default:
                            obiss += Convert.ToByte(m_OBIS.Substring(j * 2, 2), 16) + ".";
                            break;

                    }
                }
                m_OBIS = obiss.Substring(0, obiss.Length - 1);
                string attr_index = objectlist[2];
                string Sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes in the class and attribute are doubled for the SQL literals; m_OBIS holds
                // only digits and separators after the conversion.
                Sql = string.Format(Sql, classID.Replace("'", "''"), m_OBIS, attr_index.Replace("'", "''"));
                DataTable tab = database.GetTable(Sql);
                units[i] = "";
                if (tab.Rows.Count != 0)
                {
                    string ItemName = tab.Rows[0]["ItemName"].ToString();
                    header = lang.GetLanguage("proFileItem" + tab.Rows[0]["Item"].ToString());
                    // The clock object or any attribute 5 is shown as a date; the two status
                    // objects get markers for their explain functions.
                    if (m_OBIS == "0-0:1.0.0.255" || attr_index == "5") units[i] = "DateTime";
                    if (m_OBIS == "0-0:96.10.3.255") units[i] = "Status_3";
                    if (m_OBIS == "0-0:96.10.2.255") units[i] = "Status_1";
                }
                else
                    header = m_OBIS;

                // Column i+1 belongs to capture object i because column 0 is the row number;
                // GetUnitAndScale and DisplayLoadProfile use the same offset.
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), header);
                // Status explanations can be long, so those columns wrap text.
                if (units[i].Contains("Status")) gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }
        private void GetUnitAndScale(string data)
        {

            // Drops the first four hex characters of the reply, then splits the rest into one
            // ';'-separated entry per capture object. Each entry decodes again to scaler;unit
            // code.
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] arrayCaptureObjects = data.Split(';');
            for (int i = 0; i < arrayCaptureObjects.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(arrayCaptureObjects[i]);
                string[] cols = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(cols[1]));
                // An empty unit text leaves the marker set by CreatLoadCurveGrid in place.
                if (data != "") units[i] = data;
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // Power and energy units get a k prefix, and GetProfileData divides the
                        // matching values by 1000, so W becomes kW.
                        units[i] = "k" + units[i];
                        break;
                    default:
                        break;
                }
                // The scaler is a signed power-of-ten exponent, e.g. -2 means hundredths.
                scales[i] = Convert.ToInt16(cols[0]);
                // Only real units are appended to the header, e.g. Voltage[V]; the markers are
                // not.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    gridLoadProfile.Columns[i + 1].HeaderText += "[" + units[i] + "]";
                }
            }
        }
        private void btnRead_Click(object sender, EventArgs e)
        {
            // Port, timing, address and password come from sys.cfg next to the executable, with
            // the defaults given here when a key is missing.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SP = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WT = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string usn             = iniFile.ReadStrValue("Config", "MeterNo", "");
            string pri_addr        = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string meter_addr      = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = iniFile.ReadStrValue("Config", "Password", "");
            meter.SetCom(Com, BaudRate);
            // Addresses are left-padded to two characters, e.g. 5 becomes 05.
            meter.SetPara(pri_addr.PadLeft(2, '0'), meter_addr.PadLeft(2, '0'), usn);
            meter.Password = pwd;
            meter.HLSkey = null;
            meter.SleeppingTime = SP;
            meter.WaittingTime = WT;
            string s_return = "";
            FormatData objFormat = new FormatData();
            // Clears the old columns first so that a failed read does not leave a stale layout.
            gridLoadProfile.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnRead.Enabled = false;
                //握手
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A handshake failure also raises a dialog; this return and all later ones still
                // run the finally block.
                if (!meter.ShakingHand(ref s_return))
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(s_return));
                    return;
                }
                else
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                string s_cmd = string.Empty;
                string data = string.Empty;
                string classLN = string.Empty;
                string obis = string.Empty;
                //Capture period
                classLN = "0007";
                // Commands are class id (4 hex), OBIS (12 hex), attribute (2 hex), then 00 for a
                // plain read or 01 followed by a selective-access block.
                obis = objFormat.OBISToString("1.0.94.7.7.255");
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                // Attribute 4 is the capture period in seconds.
                data = classLN + obis + "0400";
                meter.MeterCmd = data;
                Application.DoEvents();
                s_return = meter.Read();
                if (s_return == "" || s_return == null)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                else
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                s_return = objFormat.GetDetailData_DLMS(s_return);
                // Whole minutes only: 900 s shows as 15 min, 90 s as 1 min.
                txtCapturePeriod.Text = (Convert.ToUInt32(s_return) / 60).ToString() + " min";
                //Entries in use
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Attribute 7, the number of entries in use.
                data = classLN + obis + "0700";
                meter.MeterCmd = data;
                Application.DoEvents();
                s_return = meter.Read();
                if (s_return == "" || s_return == null)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                else
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                txtUsedRecord.Text = objFormat.GetDetailData_DLMS(s_return);
                //Profile Entries
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                // Attribute 8, the number of entries the profile can hold.
                data = classLN + obis + "0800";
                meter.MeterCmd = data;
                Application.DoEvents();
                s_return = meter.Read();
                if (s_return == "" || s_return == null)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                else
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                txtMaxRecord.Text = objFormat.GetDetailData_DLMS(s_return);
                //读取channel
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Attribute 3, the list of capture objects, which defines the grid columns.
                data = classLN + obis + "0300";
                meter.MeterCmd = data;
                Application.DoEvents();
                s_return = meter.Read();
                if (s_return == "" || s_return == null)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                s_return = objFormat.GetDetailData_DLMS(s_return);
                // Capture objects are separated by '&' and their fields by ';'.
                string[] col_lists = s_return.Split('&');
                CreatLoadCurveGrid(col_lists);
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int column = col_lists.Length;
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Uses a literal command, so obis still names 1.0.94.7.7.255 when the data is read
                // below.
                data = "0007" + objFormat.OBISToString("1.0.94.7.5.255") + "0200";
                meter.MeterCmd = data;
                Application.DoEvents();
                s_return = meter.Read();
                if (s_return == "" || s_return == null)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // Must run after CreatLoadCurveGrid, which created the columns and reset units.
                GetUnitAndScale(s_return);
                //读取负荷曲线数据
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Attribute 2 is the buffer; 00 reads it all.
                if (rbAllData.Checked) data = classLN + obis + "0200";
                else
                {
                    int fYear = dtTimeFrom.Value.Year;
                    int fMonth = dtTimeFrom.Value.Month;
                    int fDay = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0; the replace turns that into 07, so Monday to
                    // Sunday become 01 to 07.
                    string fDayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Builds a 12-byte date-time: year in 4 hex digits, then month, day, weekday,
                    // hour and minute in 2 each (hour 13 gives 0D), then zero seconds, hundredths,
                    // deviation and status.
                    string s_time_from = fYear.ToString("X4") + fMonth.ToString("X2") + fDay.ToString("X2") + fDayOfWeek
                            + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    fYear = dtTimeTo.Value.Year;
                    fMonth = dtTimeTo.Value.Month;
                    fDay = dtTimeTo.Value.Day;
                    fDayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string s_time_To = fYear.ToString("X4") + fMonth.ToString("X2") + fDay.ToString("X2") + fDayOfWeek
                            + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // Range selector 1, filtered on attribute 2 of the clock object 0.0.1.0.0.255,
                    // with the two dates as bounds and an empty column list, meaning all columns.
                    string profileObj = "010204020412000809060000010000FF0F02120000090C" + s_time_from + "090C" + s_time_To + "0100";
                    data = classLN + obis + "0201" + profileObj;
                }
                meter.MeterCmd = data;
                Application.DoEvents();
                bool isOver = true;
                // isFirst is passed as false on the first call and true on every later one.
                bool isFirst = false;
                int countPackets = 1;//一次抄回的总数据包数
                stop = false;
                while (isOver)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (countPackets == 1) isFirst = false;
                    else isFirst = true;
                    // ReadLoadProfile updates isOver, and the loop ends once it turns false.
                    s_return = meter.ReadLoadProfile(ref isOver, isFirst);
                    if (s_return == "" || s_return == null)
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    // 0100 is an empty array, meaning the profile holds no entries in the range.
                    if (s_return == "0100")
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;//List无数据
                    }
                    // countPackets 1 tells DisplayLoadProfile to strip the array header only from
                    // the first packet.
                    DisplayLoadProfile(s_return, countPackets);
                    countPackets++;
                }
                ((Main_DORLERIO_1)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs after success, failure, stop or an exception, leaving the port closed and
                // the Read button enabled.
                meter.ResetMeter();
                meter.CloseCom();
                btnRead.Enabled = true;
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Applies the scaler and then the kilo conversion, so a value can be shown in the unit
        /// that GetUnitAndScale put in the header.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string s_value = data;
            if (scaler != 0)
            {
                // E.g. "12345" with scaler -2 gives 123.45; with scaler 0 the raw text passes
                // through unchanged.
                s_value = (Convert.ToDouble(s_value) * Math.Pow(10, scaler)).ToString();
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
                        // new decimal(1000000,0,0,false,3) is 1000.000, so 123.45 under kW becomes
                        // 0.12345.
                        s_value = (Convert.ToDecimal(s_value) / new decimal(1000000, 0, 0, false, 3)).ToString();
                        break;
                    default:
                        break;
                }
            }
            return s_value;
        }
        /// <summary>
        /// Adds one grid row per profile entry in a packet, with the running number first and each
        /// value formatted by the units marker of its column.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {

            string str = "";
            if (index == 1)
            {
                // The first packet starts with the array tag and a length byte. From 0x81 up, the
                // low bits count extra length bytes to skip, e.g. 82 skips two bytes, 8 hex
                // characters in all.
                int len_schedulName = Convert.ToInt16(data.Substring(2, 2), 16);
                // A length of zero means the array holds no entries.
                if (len_schedulName == 0) return;
                if (len_schedulName > 128)
                {
                    int k = len_schedulName - 128;
                    data = data.Substring(4 + k * 2);
                }
                else data = data.Substring(4);
            }
            // Entries are separated by '&' and the values within an entry by ';'.
            str = formatData.GetDetailData_DLMS(data);
            string[] vle = str.Split('&');
            for (int i = 0; i < vle.Length; i++)
            {
                // The grid allows no user-added rows, so Rows.Count equals the number of rows
                // already shown, and numbering continues across packets.
                int count = gridLoadProfile.Rows.Count;
                string temp_vle = vle[i];
                string[] temp = temp_vle.Split(';');
                string[] arr = new string[temp.Length + 1];
                for (int j = 0; j < temp.Length + 1; j++)
                {
                    if (j == 0) arr[j] = (count + 1).ToString();
                    else
                    {
                        // The markers pick a date formatter, a 32-bit status explanation or an
                        // 8-bit status explanation; every other value goes through scaling.
                        if (units[j - 1] == "DateTime")
                        {
                            arr[j] = formatData.FormatDateTime(temp[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            arr[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(temp[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            arr[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(temp[j - 1]));
                        }
                        else
                        {
                            arr[j] = GetProfileData(temp[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(arr);
                // Moves the current cell to the new row so the grid scrolls as data arrives.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[count].Cells[0];
            }
        }
    }
}
