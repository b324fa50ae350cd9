/*
 * Reads a monthly billing profile from a meter over a serial link and shows it in a grid that can
 * be exported to Excel. A click on the Read button runs one sequence: it reads connection settings
 * from sys.cfg, does a handshake, and reads the capture period, entries in use and profile entries
 * into the text boxes. It then reads the list of captured objects, which sets the grid columns,
 * and a unit-and-scaler list, which fills the shared units and scales arrays. Last it reads the
 * profile buffer in blocks, turning each value into a row. Columns are built before units and
 * scalers are applied, and the data comes last, because each step indexes the results of the one
 * before it. The Stop button only sets a flag that the block loop checks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.ALVOVIA
{
    public partial class ReadMonthlyBillingProfile : Form
    {
        /// <summary>
        /// Kept as a plain Form and cast back to Main_ALVOVIA each time a line is written to its
        /// log.
        /// </summary>
        private Form main;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        /// <summary>
        /// Set by the Stop button and checked at the top of each pass of the block-reading loop;
        /// btnRead_Click clears it before each read.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Holds the unit or special tag of each captured object, one slot per object: column i+1
        /// of the grid belongs to slot i. CreatLoadCurveGrid resets a slot to "" and may tag it
        /// DateTime, Status_3 or Status_1; GetUnitAndScale may then overwrite it with a unit.
        /// </summary>
        private string[] units = new string[60];
        /// <summary>
        /// Power-of-ten exponent for each captured object, in the same slots as units;
        /// GetProfileData applies it to each raw value.
        /// </summary>
        private int[] scales = new int[60];
        private FormatData formatData = new FormatData();
        public ReadMonthlyBillingProfile(Main_ALVOVIA m, bool canread)
        {
            InitializeComponent();
            main = m;
            // A form opened with canread false cannot start a read, but it can still export
            // whatever is in the grid.
            btnRead.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Labels are swapped for localized text at load, so the text set by the designer only
            // shows when a key has no translation.
            GetLocalLanguage();
        }
        #region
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
        #endregion

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag. It takes effect because the read loop calls
            // Application.DoEvents, which lets this click be handled while a read is running.
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridLoadProfile);

            }
            finally
            {
                // The finally block puts the normal cursor back even if the export throws.
                this.Cursor = Cursors.Default;
            }
           
           
        }

        /// <summary>
        /// Each entry has the form "classId;obisHex;attribute". Entry i becomes column i+1 after
        /// the fixed index column, and units[i] gets the tag that DisplayLoadProfile uses to pick a
        /// formatter.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            //retrieve the item name for each captured object
            gridLoadProfile.Columns.Clear();
            int m = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // If the first entry is empty, the grid keeps only the index column and no unit slots
            // are reset.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < m; i++)
            {
                string name = "";
                string[] pfField = arrary[i].Split(';');
                string ClassID = pfField[0];
                string obis = pfField[1];
                string strr = "";
                //convert data to string

                for (int j = 0; j < 6; j++)
                {

                    switch (j)
                    {
                        case 0:
                            strr = strr + (Convert.ToByte(obis.Substring((2 * j), 2), 16)).ToString() + "-";
                            break;
                        case 1:
                            strr = strr + (Convert.ToByte(obis.Substring((2 * j), 2), 16)).ToString() + ":";
                            break;
                        default:
                            strr = strr + (Convert.ToByte(obis.Substring((2 * j), 2), 16)).ToString() + ".";
                            break;
                    }
                }
                // Drops the trailing "." that the last pass of the loop leaves.
                obis = strr.Substring(0, strr.Length - 1);
                string sAttribute = pfField[2];
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so a quote in a field cannot end the SQL literal
                // early.
                strSql = string.Format(strSql, ClassID.Replace("'", "''"), obis.Replace("'", "''"), sAttribute.Replace("'", "''"));
                DataTable datatableTemp = database.GetTable(strSql);
                units[i] = "";
                if (datatableTemp.Rows.Count != 0)
                {
                    string itemName = datatableTemp.Rows[0]["ItemName"].ToString();
                    // The column header comes from the language table, keyed by the Item column of
                    // the matching row; the ItemName read just above is not used.
                    name = lang.GetLanguage(("proFileItem" + datatableTemp.Rows[0]["Item"].ToString()));
                    // The clock object, or any object read through attribute 5, is formatted as a
                    // date and time instead of a number.
                    if (obis == "0-0:1.0.0.255" || sAttribute == "5")
                        units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255")
                        units[i] = "Status_3";
                    if (obis == "0-0:96.10.2.255")
                        units[i] = "Status_1";
                }
                else
                    name = obis;

                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), name);
                // Status columns hold long explanation text, so their cells wrap.
                if (units[i].Contains("Status"))
                    gridLoadProfile.Columns[(i + 1)].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }

        }

        /// <summary>
        /// Must run after CreatLoadCurveGrid, because it writes into the same units slots and adds
        /// text to the headers of columns that already exist.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            // The first four hex characters of the reply are skipped before the outer list is
            // parsed; each element is then one "scaler;unitCode" pair.
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string strMeterUSs = data;
            string[] arrayUnitScaler = strMeterUSs.Split(';');
            for (int i = 0; i < arrayUnitScaler.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(arrayUnitScaler[i]);
                string strUnitScaler = data;
                string[] pUnitScaler = strUnitScaler.Split(';');
                    data = formatData.GetDlmsUnit(Convert.ToByte(pUnitScaler[1]));

                    // An empty unit name leaves the slot as CreatLoadCurveGrid set it, so a
                    // DateTime or Status tag survives.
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
                            // Power and energy units get a "k" prefix; GetProfileData matches
                            // these prefixed names and divides by 1000 so the values fit the
                            // header.
                            units[i] = "k" + units[i];
                            break;
                    }
                    scales[i] = Convert.ToInt16(pUnitScaler[0]);
                    // Headers get a "[unit]" suffix only for real units, not for the internal tags
                    // or empty slots.
                    if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                    {
                        DataGridViewColumn cmc = gridLoadProfile.Columns[i + 1];
                        cmc.HeaderText = cmc.HeaderText + "[" + units[i] + "]";
                    }


            }
        }

        /// <summary>
        /// Every early return below still runs the finally block, which resets the meter, closes
        /// the port and enables the button again.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string myCom = ini.ReadStrValue("COM", "COM", "COM1");
            int myBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int myPauseTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int myWaaitingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            // myLoop is read from the config but not used anywhere in this method.
            uint myLoop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string myMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string myPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string myMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string myPwd = ini.ReadStrValue("Config", "Password", "");
            meter.SetCom(myCom, myBaudRate);
            // Primary and meter addresses are padded to at least two characters; "1" becomes "01".
            meter.SetPara(myPriAddr.PadLeft(2, '0'), myMeterAddr.PadLeft(2, '0'), myMeterNo);
            meter.Password = myPwd;
            meter.HLSkey = null;
            meter.SleeppingTime = myPauseTime;
            meter.WaittingTime = myWaaitingTime;
            string arr = "";
            FormatData fD = new FormatData();
            gridLoadProfile.Columns.Clear();
            try
            {
                btnRead.Enabled = false;

                #region 握手通讯
                this.Cursor = Cursors.WaitCursor;
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the log shows the meter's error text, and a dialog shows
                // the localized text of whatever arr holds.
                if (!meter.ShakingHand(ref arr))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(arr));
                    return;
                }
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #endregion
                #region Read Capture Period
                string strReceiveData = string.Empty;
                string strSendData = string.Empty;
                string attributeIndex = string.Empty;
                string className = string.Empty;
                attributeIndex = "0007";
                className = fD.OBISToString("1.0.98.1.0.255");
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                // The same object and prefix are used for the next reads; only the trailing
                // selector changes, to get the capture period, entries in use, profile entries,
                // captured objects and buffer that the log lines name.
                strSendData = attributeIndex + className + "0400";
                meter.MeterCmd = strSendData;
                // Lets the log line appear, and Stop clicks be handled, before the blocking read.
                Application.DoEvents();
                strReceiveData = meter.Read();
                
                if (strReceiveData == "" || strReceiveData == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The decoded value is shown with a fixed " min" suffix.
                    txtCapturePeriod.Text = fD.GetDetailData_DLMS(strReceiveData) + " min";
                }
                #endregion

                    #region Read Entries in use
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                strSendData = attributeIndex + className + "0700";
                meter.MeterCmd = strSendData;
                Application.DoEvents();
                strReceiveData = meter.Read();
                if (strReceiveData == "" || strReceiveData == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    txtUsedRecord.Text = fD.GetDetailData_DLMS(strReceiveData);
                }

                #endregion

                #region Read Profile Entries
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                strSendData = attributeIndex + className + "0800";
                meter.MeterCmd = strSendData;
                Application.DoEvents();
                strReceiveData = meter.Read();
                if (strReceiveData == "" || strReceiveData == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    txtMaxRecord.Text = fD.GetDetailData_DLMS(strReceiveData);
                }
                #endregion

                #region Read items
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                strSendData = attributeIndex + className + "0300";
                meter.MeterCmd = strSendData;
                Application.DoEvents();
                strReceiveData = meter.Read();

                if (strReceiveData == "" || strReceiveData == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    // The decoded object list separates entries with "&" and fields with ";",
                    // which is what CreatLoadCurveGrid expects.
                    strReceiveData = fD.GetDetailData_DLMS(strReceiveData);
                    string strLP = strReceiveData;
                    //Create Grid
                    string[] arrayProfile = strLP.Split('&');
                    CreatLoadCurveGrid(arrayProfile);
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // newIndex is computed but not used later.
                    int newIndex = arrayProfile.Length;
                    #endregion

                    #region read unit&scaler
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                    // The unit-and-scaler list is read from a different object than the profile
                    // itself, so it matches the columns only by position.
                    strSendData = "0007" + fD.OBISToString("1.0.94.7.1.255") + "0200";

                    meter.MeterCmd = strSendData;
                    Application.DoEvents();
                    strReceiveData = meter.Read();
                    if (strReceiveData == "" || strReceiveData == null)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    //retrive scaler&unit
                    GetUnitAndScale(strReceiveData);

                    #endregion

                    #region Read profile data

                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                    // "read all data" asks for the whole buffer; otherwise a range request is
                    // built from the two pickers.
                    if (rbAllData.Checked)
                        strSendData = attributeIndex + className + "0200";
                    else
                    {

                        int year = dtTimeFrom.Value.Year;
                        int month = dtTimeFrom.Value.Month;
                        int day = dtTimeFrom.Value.Day;
                        // Sunday gives DayOfWeek 0, which becomes "00" and then "07"; Monday stays
                        // "01".
                        string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                        // Each field is written as fixed-width hex, for example minute 30 gives
                        // "1E", and the fixed zero tail fills out the timestamp.
                        string strTimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        year = dtTimeTo.Value.Year;
                        month = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                        string strTimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";


                        // The request wraps the two encoded times in a fixed byte frame; only
                        // strTimeFrom and strTimeTo change between requests.
                        string strParam = "010204020412000809060000010000FF0F02120000090C" + strTimeFrom + "090C" + strTimeTo + "0100";
                        strSendData = attributeIndex + className + "0201" + strParam;
                    }
                    meter.MeterCmd = strSendData;
                    Application.DoEvents();
                    // hasMoreData is passed by ref, so ReadLoadProfile ends the loop when the
                    // meter reports its last block.
                    bool hasMoreData = true;
                    bool block = false;
                    int n = 1;
                    stop = false;


                    while (hasMoreData)
                    {
                        Application.DoEvents();
                        if (stop)
                        {
                            break;
                        }
                        // The first call is made with block false and every later call with block
                        // true, so the first reply is read differently from the ones after it.
                        if (n == 1)
                            block = false;
                        else
                            block = true;

                        strReceiveData = meter.ReadLoadProfile(ref hasMoreData, block);
                        if (strReceiveData == "" || strReceiveData == null)
                        {
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        // A reply of exactly "0100" is taken to mean there are no entries; it is
                        // logged as success and the method returns through the finally block.
                        if (strReceiveData == "0100")
                        {
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            return;
                        }
                        // n tells DisplayLoadProfile whether this is the first reply, which
                        // carries the extra length header it strips.
                        DisplayLoadProfile(strReceiveData, n);
                        n = n + 1;
                    }
                    #endregion
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, (lang.GetLanguage("Success") + "\r"));

                }
            }
            finally
            {
                // Runs on every exit path, including exceptions, so the port is released and the
                // button comes back on.
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        /// <summary>
        /// For example, with scaler -1 and raw "12345" the value becomes 1234.5; if the unit is
        /// "kWh" it then becomes 1.2345.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string displayData = data;

            if (scaler != 0)
            {
                displayData = (Convert.ToDouble(displayData) * Math.Pow(10, scaler)).ToString();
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
                        displayData = (Convert.ToDecimal(displayData) / 1000.000m).ToString();
                        break;
                }
            }

            return displayData;
        }

        /// <summary>
        /// Appends one grid row for each record in the reply. Column 0 holds a running row number,
        /// and column j is formatted using units[j-1] and scales[j-1].
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string displayData = "";
            if (index == 1)
            {
                // On the first block, the byte at characters 2 and 3 is the element count. Values
                // above 128 say that many more length bytes follow; for example 0x82 gives m = 2,
                // so 4 + 4 characters are skipped.
                int n = Convert.ToInt16(data.Substring(2, 2), 16);
                // A count of zero means the first block has no records, so no rows are added.
                if (n == 0)
                    return;
                if (n > 128)
                {
                    int m = n - 128;
                    data = data.Substring(4 + m * 2);
                }
                else
                    data = data.Substring(4);
            }
            displayData = formatData.GetDetailData_DLMS(data);

            string strArrayData = displayData;
            // Records are separated by "&" and the values inside each record by ";".
            string[] strManyData = strArrayData.Split('&');
            for (int i = 0; i < strManyData.Length; i++)
            {
                // The row number continues from the rows already in the grid, so numbering runs on
                // across blocks.
                int index1 = gridLoadProfile.Rows.Count;
                string strData = strManyData[i];
                string[] strOneData = strData.Split(';');
                string[] strData1 = new string[strOneData.Length + 1];
                for (int j = 0; j < strOneData.Length + 1; j++)
                {
                    if (j == 0)
                        strData1[j] = (index1 + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {

                            // Status_3 values are read as 32-bit numbers and Status_1 values as
                            // single bytes before they are explained; a value out of range for
                            // that type throws.
                            strData1[j] = formatData.FormatDateTime(strOneData[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                            strData1[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(strOneData[j - 1]));
                        else if (units[j - 1].Contains("Status_1"))
                            strData1[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(strOneData[j - 1]));
                        else
                        {
                            strData1[j] = GetProfileData(strOneData[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(strData1);
                // Moving the current cell to the new row scrolls the grid so the latest record
                // stays in view.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[index1].Cells[0];

            }
        }
    }
}
