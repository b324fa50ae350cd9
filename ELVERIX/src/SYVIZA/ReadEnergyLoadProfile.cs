/*
 * Reads a load profile from a meter over a serial link and shows it in a grid that can be
 * exported. A click on Read runs one long sequence: handshake, then reads of the capture period,
 * entries in use, profile entries, capture objects and units/scales, then the profile records
 * frame by frame. CreatLoadCurveGrid, GetUnitAndScale and DisplayLoadProfile share the units and
 * scales arrays by column position, so they must run in that order: columns first, then units and
 * scales, then data rows. Progress and failures are written to the owning main form's log, and
 * Stop only sets a flag that the record loop checks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.SYVIZA
{
    public partial class ReadEnergyLoadProfile : Form
    {
        /// <summary>
        /// Held as Form but cast to Main_SYVIZA at each log write, so the constructor's Main_SYVIZA
        /// argument is what makes those casts succeed.
        /// </summary>
        private Form main;
        private System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable();
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by btnStop_Click and read between frames in btnRead_Click; Application.DoEvents in
        /// that loop is what lets the Stop click be handled during a read.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// One entry per capture object, indexed by column position minus one. It holds either a
        /// unit text or one of the markers "DateTime", "Status_3" or "Status_1", which
        /// DisplayLoadProfile uses to pick how a cell is formatted.
        /// </summary>
        private string[] units = new string[60];
        /// <summary>
        /// Power-of-ten exponent per capture object, filled by GetUnitAndScale and applied by
        /// GetProfileData.
        /// </summary>
        private int[] scales = new int[60];
       
        private FormatData formatData = new FormatData();
        public ReadEnergyLoadProfile(Main_SYVIZA m, bool canread)
        {
            InitializeComponent();
            this.main = m;
            // The caller decides whether reading is allowed at all; export and stop stay enabled
            // either way.
            this.btnRead.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Replaces the captions set in the designer, including the button texts, with texts
            // from the language table each time the form loads.
            GetLocalLanguage();
        }
        
        /// <summary>
        /// Local language
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadEnergyLoadProfile");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }


        #region Button for Start,Stop,Clear,Export...
        private void btnStop_Click(object sender, EventArgs e)
        {
            // This does not interrupt a request in progress; the read loop stops before asking for
            // the next frame.
            this.stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The finally block puts the cursor back even if saving throws.
                ExportFileTool.SaveToExcel(this.gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Rebuilding from scratch drops columns and rows from an earlier read, so column
            // positions always match the current capture objects.
            gridLoadProfile.Columns.Clear();
            int n = arrary.Length;
            // Create columns
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty reply splits into a single empty string, which leaves the grid with only
            // the row-number column.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < n; i++)
            {
                // Data item
                string columnname = "";
                // Each entry is "classid;obis-hex;attribute"; an entry with fewer than three parts
                // would throw on the index below.
                string[] dataitem = arrary[i].Split(';');
                string classid = dataitem[0];
                string obisk = dataitem[1];
                string obis = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            obis += Convert.ToByte(obisk.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            obis += Convert.ToByte(obisk.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            obis += Convert.ToByte(obisk.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                obis = obis.Substring(0, obis.Length - 1); // Delete the last '.'
                string attr = dataitem[2];
                // Initiate column
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes in class id and attribute are doubled so they stay inside the SQL
                // string literals; the OBIS text is built only from numbers and separators.
                sql = string.Format(sql, classid.Replace("'", "''"), obis, attr.Replace("'", "''"));
                System.Data.DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string itemname = dt.Rows[0]["ItemName"].ToString();
                    // The display name comes from the language table keyed by the matched row's
                    // Item value.
                    columnname = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // units[i] is cleared here and for unknown items, so no value from a previous
                    // read stays on a column.
                    units[i] = "";
                    // These markers later route cells to date formatting or status explanations
                    // instead of scaling. An item that matches none of them keeps the empty unit
                    // set just above.
                    if (obis == "0-0:1.0.0.255" || attr == "5")
                        units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255")
                        units[i] = "Status_3";
                    if (obis == "0-0:96.10.2.255")
                        units[i] = "Status_1";
                }
                else
                {
                    // An item not found in ProfileItems gets its OBIS text as the header and no
                    // unit.
                    columnname = obis;
                    units[i] = "";
                }
                // Column i+1 belongs to capture object i, because column 0 holds the row number.
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), columnname);
                if (units[i].Contains("Status"))
                    gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        private void GetUnitAndScale(string data)
        {
            // Skips the first four characters of the reply before parsing; the result is one entry
            // per capture object, split on ';'.
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string tdata = data;
            string[] detdata = tdata.Split(';');
            for (int i = 0; i < detdata.Length; i++)
            {
                // Each entry is parsed again into "scale;unit-code"; the unit code goes to
                // GetDlmsUnit and the scale is stored as an exponent.
                data = formatData.GetDetailData_DLMS(detdata[i]);
                string tempdata = data;
                string[] tempdata1 = tempdata.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(tempdata1[1]));
                // Only a non-empty unit overwrites the slot, so markers set by CreatLoadCurveGrid
                // survive when the unit lookup returns nothing.
                if (data != "")
                    units[i] = data;
                switch (data)
                {
                    // These units get a "k" prefix, e.g. "Wh" becomes "kWh", and GetProfileData
                    // divides their values by 1000 to match.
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
                scales[i] = Convert.ToInt16(tempdata1[0]);
                // Marker columns keep their header; other columns with a unit get it appended,
                // e.g. "[kWh]".
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {

                    DataGridViewColumn Column = gridLoadProfile.Columns[i+1];
                    Column.HeaderText += "[" + units[i] + "]";
                }
            }
        }
        
        /// <summary>
        /// Read Energt Load Proile
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            // Get Port ID
            IniFiles.IniFiles ifObj = new IniFiles.IniFiles();
            // All connection and meter settings come from sys.cfg beside the executable, with the
            // shown defaults when a key is absent.
            ifObj.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strPort = ifObj.ReadStrValue("COM", "COM", "COM1");
            int iBaud = Convert.ToInt32(ifObj.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ifObj.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ifObj.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ifObj.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before the read so that a Stop from a previous run does not end this one at
            // once.
            this.stop = false;
            //  Protocol 
            Protocol.Protocol m_protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            m_protocol.RS485 = Convert.ToBoolean(ifObj.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = ifObj.ReadStrValue("Config", "MeterNo", "");
            string strPrilAddr = ifObj.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ifObj.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ifObj.ReadStrValue("Config", "Password", "");
            m_protocol.SetCom(strPort, iBaud);
            m_protocol.SetPara(strPrilAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            m_protocol.Password = strPassword;
            m_protocol.HLSkey = null;
            m_protocol.SleeppingTime = sleeptime;
            m_protocol.WaittingTime = waittime;
            string retvalue = "";
            FormatData formatdata = new FormatData();
            // Clear Grid data
            gridLoadProfile.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnRead.Enabled = false;
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the method returns early, but the finally block still resets the
                // meter, closes the port and enables Read again.
                if (!m_protocol.ShakingHand(ref retvalue))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retvalue));
                    return;
                }
                else
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");                    
                //// Read Capture Period
                string mdata = string.Empty;
                string meterr = string.Empty;
                string classid = string.Empty;
                string obisy = string.Empty;
                classid = "0007";
                obisy = formatdata.OBISToString("1.0.99.1.0.255");
                //  Capture period
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                // Every request here is the class id, the converted OBIS string and a four-digit
                // attribute suffix, sent through MeterCmd before Read.
                meterr = classid + obisy + "0400";
                m_protocol.MeterCmd = meterr;
                Application.DoEvents();
                mdata = m_protocol.Read();
                // An empty or null reply is treated as failure for this and each later step,
                // ending the whole read.
                if (mdata == "" || mdata == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                mdata = formatdata.GetDetailData_DLMS(mdata);
                // The value is divided by 60 using integer division, e.g. 900 shows as "15 min"
                // and 90 as "1 min".
                txtCapturePeriod.Text = (Convert.ToUInt32(mdata)/60).ToString() + " min";
                // Entries in use
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                meterr = classid + obisy + "0700";
                m_protocol.MeterCmd = meterr;
                Application.DoEvents();
                mdata = m_protocol.Read();
                if (mdata == "" || mdata == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatdata.GetDetailData_DLMS(mdata);
                // Profile entries
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                meterr = classid + obisy + "0800";
                m_protocol.MeterCmd = meterr;
                Application.DoEvents();
                mdata = m_protocol.Read();
                if (mdata == "" || mdata == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatdata.GetDetailData_DLMS(mdata);

                // Capture Objects
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                meterr = classid + obisy + "0300";
                m_protocol.MeterCmd = meterr;
                Application.DoEvents();
                mdata = m_protocol.Read();
                if (mdata == "" || mdata == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                mdata = formatdata.GetDetailData_DLMS(mdata);
                string  multheadata= mdata;
                // Display to grid
                string[] dataarray = multheadata.Split('&');
                // Capture objects are separated by '&', one grid column per object.
                CreatLoadCurveGrid(dataarray);
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int n = dataarray.Length;
                // Scales and units 
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Units and scales come from a separate object whose order must match the capture
                // objects, since GetUnitAndScale pairs them by position.
                meterr = "0007" + formatdata.OBISToString("1.0.94.7.4.255") + "0200";
                m_protocol.MeterCmd = meterr;
                Application.DoEvents();
                mdata = m_protocol.Read();
                if (mdata == "" || mdata == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(mdata);
                
                // Read Load profile data
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // "Read all data" sends a plain request; otherwise a range request is built from
                // the two date pickers.
                if (rbAllData.Checked == true)
                    meterr = classid + obisy + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0; padding gives "00", which is replaced by "07",
                    // while Monday stays "01".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each bound is 24 hex characters: four for the year, two each for month, day,
                    // weekday, hour and minute, then ten zeros. Hour 14, for example, becomes
                    // "0E".
                    string timefrom = year.ToString("X4")
                        + month.ToString("X2") + day.ToString("X2") + week
                        + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2")
                        + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeto = year.ToString("X4")
                        + month.ToString("X2") + day.ToString("X2") + week
                        + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2")
                        + "0000000000";
                    // The two bounds are placed in a fixed request body after their "090C"
                    // prefixes.
                    string cmd = "010204020412000809060000010000FF0F02120000090C" + timefrom + "090C" + timeto + "0100";
                    meterr = classid + obisy + "0201" + cmd;
                }
                m_protocol.MeterCmd = meterr;
                Application.DoEvents();
                bool havedata = true;
                bool multdata = false;
                int iread = 1;
                stop = false;
                while (havedata == true)
                {
                    Application.DoEvents();
                    if (stop == true)
                        break;
                    // Only the first call is made with multdata false; every later frame is
                    // fetched with true.
                    if (iread == 1)
                        multdata = false;
                    else
                        multdata = true;
                    // ReadLoadProfile updates havedata, and the loop ends when it returns false.
                    retvalue = m_protocol.ReadLoadProfile(ref havedata, multdata);
                    if (retvalue == "" || retvalue == null)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // End
                    if (retvalue == "0100")
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // The frame number is passed so that DisplayLoadProfile strips the leading
                    // header from the first frame only.
                    DisplayLoadProfile(retvalue, iread);
                    iread += 1;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit path, including early returns and Stop, so the port is closed
                // each time.
                m_protocol.ResetMeter();
                m_protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        private string GetProfileData(string data, int scaler, string unit)
        {
            string retdata = data;
            // Scales
            if (scaler != 0 ) 
            {
                retdata = (Convert.ToDouble(retdata) * Math.Pow(10, scaler)).ToString();
            }
            // units
            if (unit != "")
            {
                // For the "k" units set by GetUnitAndScale the value is divided by 1000, so 123.45
                // in kWh shows as 0.12345.
                switch (unit.Trim())
                {
                    case "kw": 
                    case "kVA": 
                    case "kvar": 
                    case "kWh": 
                    case "kVAh": 
                    case "kvarh": 
                    case "kW":
                        retdata = (Convert.ToDecimal(retdata) / 1000.000m).ToString();
                        break;
                }
            }
            return retdata;
        }
        private void DisplayLoadProfile(string data , int index)
        {
            
            string retvalue = "";
            int colidx = 0;
            int addlen = 0;
            // In the first frame, the byte at characters 2-3 gives either a count or, above 128,
            // the number of extra length bytes to skip. For example 0x82 is 130, so 2 extra bytes
            // and 8 characters in all are dropped; 0 means no records and nothing is added.
            if (index == 1)
            {
                colidx = Convert.ToInt16(data.Substring(2, 2), 16);
                if (colidx == 0)
                    return;
                if (colidx > 128)
                {
                    addlen = colidx - 128;
                    data = data.Substring(4 + addlen * 2);
                }
                 else 
                    data = data.Substring(4);
            }
            retvalue = formatData.GetDetailData_DLMS(data);
            string multheadata= retvalue;
            // Display to grid 
            string[] dataarray = multheadata.Split('&');
            // Records are separated by '&' and their values by ';', in capture-object order.
            int i = 0;
            // Each record count
            for ( i = 0; i < dataarray.Length; i++)
            {
                // The row count before adding gives both the new row's position and, plus one, its
                // number in column 0, so numbering continues across frames.
                int rowindex = gridLoadProfile.Rows.Count;
                string strdat = dataarray[i];
                string[] dataarray1 = strdat.Split(';');
                string[] rowdata = new string[dataarray1.Length + 1];
                int j;
                // Item count
                for (j = 0; j < dataarray1.Length+1; j++)
                {
                    if (j == 0)
                        rowdata[j] = (rowindex + 1).ToString();
                    else
                    {
                        // Value j-1 goes to column j, and its units slot decides whether it
                        // becomes a date, a status explanation, or a scaled number.
                        if (units[j - 1] == "DateTime")
                        {
                                rowdata[j] = formatData.FormatDateTime(dataarray1[j - 1],true,false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            rowdata[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(dataarray1[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            rowdata[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(dataarray1[j - 1]));
                        }
                        else
                            rowdata[j] = GetProfileData(dataarray1[j - 1], scales[j - 1], units[j - 1]);
                    }
                }     
                gridLoadProfile.Rows.Add(rowdata);
                // Moving the current cell to the new row keeps the latest record scrolled into
                // view as frames arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[rowindex].Cells[0];
            }
        }

    }
}
