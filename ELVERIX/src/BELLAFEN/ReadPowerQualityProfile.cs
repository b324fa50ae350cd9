/*
 * Reads a profile from an electricity meter over a serial link using DLMS/COSEM and shows it in
 * the grid. btnRead_Click loads port and meter settings from sys.cfg and does the handshake. It
 * then reads the profile object's capture period, entries in use, entry count and capture-object
 * list. It also reads a separate scaler-unit list and finally pulls the buffer block by block. The
 * shared units and scales arrays are indexed by capture-object position: CreatLoadCurveGrid fills
 * them first, GetUnitAndScale refines them, and DisplayLoadProfile uses them to format each cell,
 * so that call order must hold. The stop flag, set from btnStop, is polled between buffer blocks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;


namespace ELVERIX.BELLAFEN
{
    public partial class ReadPowerQualityProfile : Form
    {
        /// <summary>
        /// Held as Form but cast to Main_BELLAFEN in btnRead_Click to write progress lines into its
        /// log window.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();

        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by btnStop_Click and polled at the top of each buffer-read iteration;
        /// Application.DoEvents in that loop is what lets the click get through.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Per-column unit text or marker ("DateTime", "Status_3", "Status_1"), indexed by
        /// capture-object position, so grid column i+1 matches slot i; sized for up to 60 capture
        /// objects.
        /// </summary>
        private string[] units = new string[60];
        /// <summary>
        /// Power-of-ten scaler per capture object, same indexing as units; stays 0 for slots
        /// GetUnitAndScale does not reach, which leaves values unscaled.
        /// </summary>
        private int[] scales = new int[60];

        /// <summary>
        /// Used by the helper methods; btnRead_Click declares its own local FormatData of the same
        /// name, which it uses for that method's body.
        /// </summary>
        private FormatData formatData = new FormatData();

        /// <summary>
        /// canread only sets the initial state of btnRead; btnRead_Click re-enables the button in
        /// its finally block whatever this value was.
        /// </summary>
        public ReadPowerQualityProfile(Main_BELLAFEN m, bool canread)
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
        /// Replaces the designer's fixed captions with strings looked up by key, so all visible
        /// text follows the current language.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            Text = lang.GetLanguage("ReadPowerQualityProfile");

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
        /// The finally block restores the cursor even if the export throws.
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
        /// Each element of arrary is "classID;logicalNameHex;attribute…"; column 0 is the row
        /// number, so capture object i becomes column i+1. Names come from the ProfileItems table,
        /// falling back to the dotted logical name when no row matches.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int len = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty capture list arrives here as a single empty string after Split, so the grid
            // keeps only the index column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < len; i++)
            {
                string arryName2 = "";
                string index = arrary[i];
                string[] arrary2 = index.Split(';');
				string classID = arrary2[0];
                string strLogical = arrary2[1];
                string Logical = "";
                // Turns the 12 hex digits into dotted decimal form; e.g. "0100010800FF" becomes
                // "1-0:1.8.0.255." and the trailing dot is cut below.
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            Logical += (Convert.ToByte(strLogical.Substring(2 * j, 2), 16)).ToString("") + "-";
                            break;
                        case 1:
                            Logical += (Convert.ToByte(strLogical.Substring(2 * j, 2), 16)).ToString("") + ":";
                            break;
                        default:
                            Logical += (Convert.ToByte(strLogical.Substring(2 * j, 2), 16)).ToString("") + ".";
                            break;
                    }
                }

                strLogical = Logical.Substring(0, Logical.Length - 1);
                string attribute = arrary2[2];
                string sqlstring = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so each value stays inside its SQL literal.
                sqlstring = string.Format(sqlstring, classID.Replace("'", "''"), strLogical.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(sqlstring);
                units[i] = "";
                if (dt.Rows.Count != 0)
                {
					string arryName1 = dt.Rows[0]["ItemName"].ToString();
                    arryName2 = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // The clock logical name or attribute 5 marks a date-time column; the two
                    // status logical names mark columns that DisplayLoadProfile turns into text
                    // explanations instead of numbers.
                    if (strLogical == "0-0:1.0.0.255"||attribute=="5")
                        units[i] = "DateTime";
                    if (strLogical == "0-0:96.10.3.255")
                        units[i] = "Status_3";
                    if (strLogical == "0-0:96.10.2.255")
                        units[i] = "Status_1";
                }
                else
                    arryName2 = strLogical;
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), arryName2);
                // Status explanations can be long, so only those columns wrap their text.
                if (units[i].Contains("Status"))
                    gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Skips the first two bytes (four hex chars) of the response, splits the decoded list on
        /// ';' and decodes each item into "scaler;unitCode". Position i must line up with the
        /// capture objects, because the result goes into units[i], scales[i] and the header of
        /// column i+1.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string data2 = data;
            string[] strArry;
            strArry = data2.Split(';');
            for (int i = 0; i < strArry.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(strArry[i]);
                string data1 = data;
                string[] data3;
                data3 = data1.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(data3[1]));
                // An empty unit text leaves units[i] as CreatLoadCurveGrid set it, so date-time
                // and status markers survive.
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
                        // Power and energy units gain a "k" prefix; GetProfileData then divides
                        // those values by 1000 so they match the label.
                        units[i] = "k" + units[i];
						break;
                }
                scales[i] = Convert.ToInt16(data3[0]);
                // Marker entries are internal flags, not units, so they are not added to the
                // header.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn tmpcol = gridLoadProfile.Columns[i + 1];
                    tmpcol.HeaderText += "[" + units[i] + "]";
                }
            }
        }

        /// <summary>
        /// Every meter request below follows the same pattern: set MeterCmd, call Read, and on an
        /// empty or null reply log the failure and return. Returning still runs the finally block,
        /// which resets the meter and closes the port.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
			// Missing keys fall back to the defaults given here, e.g. COM1 at 1200 baud.
			string IniFile = Application.StartupPath + "\\sys.cfg";
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = IniFile;
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol Protocol = new Protocol.Protocol(3);
            Protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo","");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr","17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            Protocol.SetCom(COM, BaudRate);
            // Both addresses are padded to at least two characters, so "5" is sent as "05".
            Protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            Protocol.Password = Password;
            Protocol.HLSkey = null;
            Protocol.SleeppingTime = SleeppingTime;
            Protocol.WaittingTime = WaittingTime;
            string returnStr = "";
            FormatData formatData = new FormatData();
            gridLoadProfile.Columns.Clear();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnRead.Enabled = false;
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!Protocol.ShakingHand(ref returnStr))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnStr));
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");				
                string ProfileSelectCmd = string.Empty;
                string CosemSelectCmd = string.Empty;
                string OBIS = string.Empty;
                string msgStr = string.Empty;
                // OBIS holds the class id prefix 0007 (profile generic), and msgStr holds the
                // encoded logical name; each command appends the attribute number and a selector
                // byte.
                OBIS = "0007";
                msgStr = formatData.OBISToString("1.0.94.7.7.255");
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                // Attribute 4 is the capture period, returned in seconds.
                CosemSelectCmd = OBIS + msgStr + "0400";
                Protocol.MeterCmd = CosemSelectCmd;
                Application.DoEvents();
                ProfileSelectCmd = Protocol.Read();
                if (ProfileSelectCmd == "" || ProfileSelectCmd == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ProfileSelectCmd = formatData.GetDetailData_DLMS(ProfileSelectCmd);
                // Integer division by 60 gives whole minutes, e.g. 900 shows "15 min" and 90 shows
                // "1 min".
                txtCapturePeriod.Text = (Convert.ToUInt32(ProfileSelectCmd) / 60).ToString() + " min";

                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Attribute 7 is the number of entries in use, and attribute 8 below is the number
                // of entries the profile can hold.
                CosemSelectCmd = OBIS + msgStr + "0700";
                Protocol.MeterCmd = CosemSelectCmd;
                Application.DoEvents();
                ProfileSelectCmd = Protocol.Read();
                if (ProfileSelectCmd == "" || ProfileSelectCmd == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(ProfileSelectCmd);

                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                CosemSelectCmd = OBIS + msgStr + "0800";
                Protocol.MeterCmd = CosemSelectCmd;
                Application.DoEvents();
                ProfileSelectCmd = Protocol.Read();
                if (ProfileSelectCmd == "" || ProfileSelectCmd == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(ProfileSelectCmd);


                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Attribute 3 is the capture-object list; entries are split on '&' and must be
                // turned into columns before the unit and scaler step, which edits those column
                // headers.
                CosemSelectCmd = OBIS + msgStr + "0300";
                Protocol.MeterCmd = CosemSelectCmd;
                Application.DoEvents();
                ProfileSelectCmd = Protocol.Read();
                if (ProfileSelectCmd == "" || ProfileSelectCmd == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ProfileSelectCmd = formatData.GetDetailData_DLMS(ProfileSelectCmd);
                string Channel = ProfileSelectCmd;
                string[] arry;
                arry = Channel.Split('&');
                CreatLoadCurveGrid(arry);
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int ColumnCnt = arry.Length;
				((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Reads attribute 2 of a second object whose value is parsed as the scaler and
                // unit list for the columns just built.
                CosemSelectCmd = "0007" + formatData.OBISToString("1.0.94.7.5.255") + "0200";
                Protocol.MeterCmd = CosemSelectCmd;
                Application.DoEvents();
                ProfileSelectCmd = Protocol.Read();
                if (ProfileSelectCmd == "" || ProfileSelectCmd == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(ProfileSelectCmd);

                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Attribute 2 is the buffer; selector 00 asks for every entry, while the else
                // branch sends selector 01 with a range descriptor limited by the two pickers.
                if (rbAllData.Checked)
                    CosemSelectCmd = OBIS + msgStr + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0; the replace makes Sunday 07, so Monday to
                    // Sunday are sent as 01 to 07.
                    string weekday = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Builds a 12-byte date-time: a 2-byte year, then month, day, weekday, hour
                    // and minute, plus five zero bytes for seconds, hundredths, deviation and
                    // status. For example, month 12 becomes "0C" and minute 45 becomes "2D".
                    string dateFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    weekday = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string dateTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The fixed prefix names the object and attribute the range applies to; the
                    // two 12-byte octet strings are the from and to values, and the trailing 0100
                    // is an empty column selection, so all columns are returned.
                    string BufferRangeDescriptor = "010204020412000809060000010000FF0F02120000090C" + dateFrom + "090C" + dateTo + "0100"; 
                    CosemSelectCmd = OBIS + msgStr + "0201" + BufferRangeDescriptor;
                }
                Protocol.MeterCmd = CosemSelectCmd;
                Application.DoEvents();
                bool flg = true;
                bool continued = false;
                // entry_index counts buffer blocks, not rows; block 1 is read as a new request and
                // later blocks as continuations.
                int entry_index = 1;
                stop = false;
                while (flg)
                {
                    Application.DoEvents();
                    if (stop)
                        break;
                    if (entry_index == 1)
                        continued = false;
                    else
                        continued = true;
                    // ReadLoadProfile clears flg through the ref parameter when no more blocks
                    // follow, which ends the loop.
                    ProfileSelectCmd = Protocol.ReadLoadProfile(ref flg, continued);
                    if (ProfileSelectCmd == "" || ProfileSelectCmd == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // "0100" is an array with zero elements, meaning no entries matched; this is
                    // logged as success with no rows.
                    if (ProfileSelectCmd == "0100" )
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(ProfileSelectCmd, entry_index);
                    entry_index++;

                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit path, including early returns and a pressed stop, so the
                // meter session is reset and the port is freed before the button comes back.
                Protocol.ResetMeter();
                Protocol.CloseCom();
                btnRead.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies the power-of-ten scaler first, then scales kilo units down by 1000. For example,
        /// "12345" with scaler -1 and unit "kWh" becomes 1234.5 and then 1.2345.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string str = data;
            if (scaler != 0)
            {
                str = (Convert.ToDouble(str) * Math.Pow(10, scaler)).ToString();
            }
            if (unit!= "")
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
                        str = (Convert.ToDecimal(str) / 1000.000m).ToString();
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// Only the first block starts with the array header: a tag byte, then the entry count.
        /// Continuation blocks are decoded as they arrive.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string data1 = "";
            if (index == 1)
            {
                int EntryLen = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero count means the first block holds no entries, so no rows are added.
                if (EntryLen == 0)
                    return;
                // A count byte above 128 means the next (count - 128) bytes hold the real count;
                // e.g. 0x82 skips 4 + 2*2 = 8 hex chars.
                if (EntryLen > 128)
                {
                    int lens = EntryLen - 128;
                    data = data.Substring(4 + lens * 2);
                }
                else
                    data = data.Substring(4);
            }
            data1 = formatData.GetDetailData_DLMS(data);
            string tmpdata = data1;
            string[] strArry;
            // Decoded entries are separated by '&' and the fields inside each entry by ';'.
            strArry = tmpdata.Split('&');

            for (int i = 0; i < strArry.Length; i++)
            {
                string[] arry;
                // The row number continues from rows already present, so numbering runs on across
                // blocks.
                int Rowindex = gridLoadProfile.Rows.Count;
                string tmp = strArry[i];
                arry = tmp.Split(';');
                string[] arry1 = new string[arry.Length + 1];
                for (int j = 0; j < arry.Length + 1; j++)
                {
                    if (j == 0)
                        arry1[j] = (Rowindex + 1).ToString();
                    else
                    {
                        // Field j-1 is formatted according to its marker in units; any other field
                        // goes through scaling and kilo conversion.
                        if (units[j - 1] == "DateTime")
                        {
                            arry1[j] = formatData.FormatDateTime(arry[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            arry1[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(arry[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            arry1[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(arry[j - 1]));
                        }
                        else
                        {
                            arry1[j] = GetProfileData(arry[j - 1],scales[j-1],units[j-1]);
                        }
                    }
                }
                this.gridLoadProfile.Rows.Add(arry1);
                // Moving the current cell to the newest row makes the grid scroll along as rows
                // arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[Rowindex].Cells[0];
            }
        }
    }
}
