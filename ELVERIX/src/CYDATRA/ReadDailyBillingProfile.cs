/*
 * Reads a daily billing profile from a meter over a serial DLMS link and shows it in a grid that
 * can be exported to Excel. btnRead_Click runs the whole session in a fixed order: handshake, the
 * profile's capture period, entries in use and maximum entries, then its capture-object list, then
 * a scaler/unit list, and finally the buffer in blocks. CreatLoadCurveGrid builds one grid column
 * per capture object and stores a per-column marker in units; GetUnitAndScale then fills units and
 * scales by the same position. DisplayLoadProfile reads both arrays to format each cell, so the
 * two setup steps must finish before any block is shown. The stop and reading flags let the UI
 * interrupt the block loop and block a second, overlapping read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
using Excel = Microsoft.Office.Interop.Excel;

namespace ELVERIX.CYDATRA
{
    public class ReadDailyBillingProfile : Form
    {
        private System.Windows.Forms.Form main;
        private System.Data.DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// The owner is kept as a plain Form and cast to Main_CYDATRA wherever a log line is
        /// written; canread decides whether the Read button starts enabled.
        /// </summary>
        public ReadDailyBillingProfile(Main_CYDATRA m, bool canread)
        {
            InitializeComponent();
            main = m;
            this.btnRead.Enabled = canread;
        }
        /// <summary>
        /// Used only to look up capture objects in the ProfileItems table when the column headers
        /// are built.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private String MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and polled once per block in the read loop; the click can only be
        /// handled because the loop calls Application.DoEvents.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Guards btnRead_Click against re-entry, since the DoEvents calls inside a read can
        /// dispatch another Read click; it is cleared in that method's finally block.
        /// </summary>
        private bool reading = false;
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        /// <summary>
        /// Replaces the designer captions with text looked up by key, so labels follow the
        /// configured language.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadDailyBillingProfile");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The cursor is restored in the finally block even if the export throws.
                Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Each array entry is "classId;obisHex;attribute". Column 0 is a running row number, so
        /// capture object i lands in grid column i + 1 and in units[i].
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int arrarylength = arrary.Length;
            gridLoadProfile.Columns.Add("Index",  "NO.");
            // An empty first entry means the meter listed no capture objects; only the number
            // column is left.
            if (arrary[0] == "") return;
            for (int i = 0; i < arrarylength; i++)
            {
                String Hint = "";
                string[] strAllData = arrary[i].Split(';');
                string classId = strAllData[0];
                string obis = strAllData[1];
                string temp = "";
                for (int j = 0; j < 6; j++
                 )
                {
                    switch (j)
                    {
                        case 0: temp += Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + "-"; break;
                        case 1: temp += Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + ":"; break;
                        default: temp += Convert.ToByte(obis.Substring(2 * j, 2), 16).ToString() + "."; break;
                    }
                }
                obis = temp.Substring(0, temp.Length - 1);
                string attribute = strAllData[2];
                string strTemp;
                strTemp = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled before the values are placed inside the quoted SQL
                // literals.
                strTemp = string.Format(strTemp, classId.Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
                DataTable datatableTemp = database.GetTable(strTemp);
                if (datatableTemp.Rows.Count != 0)
                {
                    string columnName = lang.GetLanguage("proFileItem" + datatableTemp.Rows[0]["Item"].ToString());
                    Hint = lang.GetLanguage("proFileItem" + datatableTemp.Rows[0]["Item"].ToString());

                    #region Scaler and Unit
                    // units[i] doubles as a display marker: "DateTime" for the clock object or
                    // attribute 5, and "Status_3" or "Status_1" for the status objects, which
                    // DisplayLoadProfile formats specially.
                    units[i] = "";
                    if (obis == "0-0:1.0.0.255" || attribute == "5")
                        units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255")
                        units[i] = "Status_3";
                    if (obis == "0-0:96.10.2.255" || obis == "0-0:96.5.1.255")
                        units[i] = "Status_1";
                    #endregion
                }
                else
                {
                    // With no ProfileItems match, the header is the dotted OBIS text and the
                    // column gets no marker.
                    Hint = obis;
                    units[i] = "";
                }
                this.gridLoadProfile.Columns.Add("Columns" + (i+1).ToString(), Hint);
               
                // Status cells get text explanations, so they wrap instead of widening the column.
                if(units[i].Contains("Status"))
                    this.gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }
        /// <summary>
        /// Shared decoder used by GetUnitAndScale and DisplayLoadProfile; btnRead_Click uses its
        /// own local instance.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Indexed by capture-object position, sized for 60 entries; units holds markers or unit
        /// names and scales holds the power-of-ten exponent for each column.
        /// </summary>
        private string[] units = new string[60];
        private int[] scales = new int[60];
        /// <summary>
        /// Must run after CreatLoadCurveGrid, because it appends the unit to the header of grid
        /// column i + 1 and keeps that method's markers. The first four hex characters of the reply
        /// are skipped, and each ';'-separated part decodes to "scaler;unitCode".
        /// </summary>
        private void GetUnitAndScale(string data)
        {         
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string strData = data;
            string[] arrayData = strData.Split(';');
            for (int i = 0; i < arrayData.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(arrayData[i]);
                string strTemp = data;
                string[] arrayTemp = strTemp.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(arrayTemp[1]));
                // An empty unit name leaves the earlier value, so DateTime and Status markers
                // survive.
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
                        // Power and energy units get a "k" prefix, e.g. "Wh" becomes "kWh";
                        // GetProfileData then divides those values by 1000 to match.
                        units[i] = "k" + units[i];
                        break;
                }
                scales[i] = Convert.ToInt16(arrayTemp[0]);
                // Only real units are shown in the header, e.g. "Energy" becomes "Energy[kWh]";
                // marker values are never appended.
                if (units[i] != "" && units[i] != "DateTime"
                    && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn column = gridLoadProfile.Columns[i + 1];
                    column.HeaderText += "[" + units[i] + "]";
                }
            }
        }
        private void btnRead_Click(object sender, EventArgs e)
        {
            if (reading)
                return;
            // Port, timing and meter address settings come from sys.cfg next to the executable,
            // with the defaults given here when a key is absent.
            IniFiles.IniFiles myInifiles = new IniFiles.IniFiles();
            myInifiles.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sCom = myInifiles.ReadStrValue("COM", "COM", "COM1");
            int iBaud = Convert.ToInt32(myInifiles.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleepTime = Convert.ToInt32(myInifiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaitTime = Convert.ToInt32(myInifiles.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNum = Convert.ToUInt32(myInifiles.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(myInifiles.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = myInifiles.ReadStrValue("Config", "MeterNo", "");
            string sPriaddr = myInifiles.ReadStrValue("Config", "PriAddr", "17");
            string sMeteraddr = myInifiles.ReadStrValue("Config", "MeterAddr", "");
            string sPassword = myInifiles.ReadStrValue("Config", "Password", "");
            protocol.SetCom(sCom, iBaud);
            // Addresses are left-padded to two characters, so a configured "1" is sent as "01".
            protocol.SetPara(sPriaddr.PadLeft(2, '0'), sMeteraddr.PadLeft(2, '0'), sMeterNo);
            protocol.Password = sPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime  = iSleepTime;
            protocol.WaittingTime = iWaitTime;
            string strCmdID="";
            string strData;
            FormatData formatData = new FormatData();
            // Old columns are removed before the read, so a failed read leaves no stale headers.
            gridLoadProfile.Columns.Clear();
            reading = true;
            try
            {
                Cursor = Cursors.WaitCursor;
                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the method returns, and the finally block still resets the
                // meter and closes the port.
                if (!protocol.ShakingHand(ref strCmdID))
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strCmdID));
                    return;
                }
                else
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strResult = string.Empty;
                String strClassId = string.Empty;
                String strObis = string.Empty;
                String strMeterCmd = string.Empty;
                strClassId = "0007";
                strObis = formatData.OBISToString("1.0.98.2.0.255");
                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, this.lbCapturePeriod.Text + "......");
                // A request is the class id, the OBIS in hex, then the attribute byte and a
                // trailing "00" byte; this one asks for attribute 4, the capture period.
                strMeterCmd = strClassId + strObis + "0400";
                protocol.MeterCmd = strMeterCmd;
                // Lets the window repaint and show the log line before the blocking read.
                Application.DoEvents();
                strResult = protocol.Read();
                if (strResult == "" || strResult == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The value is divided by 60 before display, so 86400 is shown as "1440 min".
                this.txtCapturePeriod.Text = (Convert.ToUInt32(formatData.GetDetailData_DLMS(strResult)) / 60).ToString()+" min";
                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, this.lbUsedRecord.Text + "......");
                // Attribute 7 is read next and shown as entries in use.
                strMeterCmd = strClassId + strObis + "0700";
                protocol.MeterCmd = strMeterCmd;
                Application.DoEvents();
                strResult = protocol.Read();
                if (strResult == "" || strResult == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtUsedRecord.Text = formatData.GetDetailData_DLMS(strResult);
                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, this.lbMaxRecord.Text + "......");
                // Attribute 8 is read next and shown as the profile's entry count.
                strMeterCmd = strClassId + strObis + "0800";
                protocol.MeterCmd = strMeterCmd;
                Application.DoEvents();
                strResult = protocol.Read();
                if (strResult == "" || strResult == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                this.txtMaxRecord.Text = formatData.GetDetailData_DLMS(strResult);
                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Attribute 3 returns the capture-object list; '&' separates objects and becomes
                // the grid's columns.
                strMeterCmd = strClassId + strObis + "0300";
                protocol.MeterCmd = strMeterCmd;
                Application.DoEvents();
                strResult = protocol.Read();
                if (strResult == "" || strResult == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                strResult = formatData.GetDetailData_DLMS(strResult);
                string strColumns = strResult;
                string[] arrayColumns = strColumns.Split('&');
                CreatLoadCurveGrid(arrayColumns);
                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int arraylength = arrayColumns.Length;

                #region  Scaler and Unit
                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Scalers and units come from a separate class-7 object's attribute 2, one entry
                // per capture column in the same order.
                strMeterCmd = "0007" + formatData.OBISToString("1.0.94.7.2.255") + "0200";
                protocol.MeterCmd = strMeterCmd;
                Application.DoEvents();
                strResult = protocol.Read();
                if (strResult == "" || strResult == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(strResult);
                #endregion

                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // "All data" reads attribute 2 without a filter; otherwise "0201" asks for a
                // filtered read, with the filter bytes appended.
                if (rbAllData.Checked)
                    strMeterCmd = strClassId + strObis + "0200";
                else
                {
                    int year = this.dtTimeFrom.Value.Year;
                    int month = this.dtTimeFrom.Value.Month;
                    int day = this.dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0; padding gives "00", which is replaced by "07",
                    // so Monday to Sunday are sent as "01" to "07".
                    string week = ((int)this.dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year is four hex digits, then month, day, weekday, hour and minute as two
                    // each, and ten zeros for the rest; e.g. month 12, hour 13 and minute 30 give
                    // "0C", "0D" and "1E".
                    string strDateTimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week
                        + this.dtTimeFrom.Value.Hour.ToString("X2") + this.dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = this.dtTimeTo.Value.Year;
                    month = this.dtTimeTo.Value.Month;
                    day = this.dtTimeTo.Value.Day;
                    week = ((int)this.dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string strDateTimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week
                        + this.dtTimeTo.Value.Hour.ToString("X2") + this.dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The two encoded date-times are spliced into fixed filter bytes, each one
                    // after "090C".
                    string strWhereFilter = "010204020412000809060000010000FF0F02120000090C" + strDateTimeFrom + "090C" + strDateTimeTo + "0100";
                    strMeterCmd = strClassId + strObis + "0201" + strWhereFilter;
                }
                protocol.MeterCmd = strMeterCmd;
                Application.DoEvents();
                bool more = true;
                bool nextBlock = false;
                int index = 1;
                stop = false;
                // The first call asks for the first block and later calls ask for the next one;
                // ReadLoadProfile sets more through the ref argument, and the loop ends when it
                // turns false.
                while (more)
                {
                    Application.DoEvents();
                    // Stopping skips the remaining blocks but keeps the rows already shown and
                    // logs success.
                    if (stop)
                    {
                        break;
                    }
                    if (index == 1)
                        nextBlock = false;
                    else
                        nextBlock = true;
                    strData = protocol.ReadLoadProfile(ref more, nextBlock);
                    if (strData == "" || strData == null)
                    {
                        ((Main_CYDATRA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // This exact reply is treated as a finished read with nothing to add.
                    if (strData == "0100")
                    {
                        ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(strData, index);
                    index++;
                }
                ((Main_CYDATRA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit, whether a return, a stop or an exception: it resets the
                // meter, closes the port and clears the reading flag.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                reading = false;
            }
        }
        /// <summary>
        /// The raw number is multiplied by 10^scaler, then values with a kilo unit are divided by
        /// 1000. For example "12345" with scaler -2 gives 123.45, and "12345" with scaler 0 and
        /// unit "kWh" gives 12.345.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;
            if (scaler != 0)
            {
                result = (Convert.ToDouble(result) * Math.Pow(10, scaler)).ToString();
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
                        result = (Convert.ToDecimal(result) / 1000.000m).ToString();
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// Only the first block starts with a header. The byte at hex characters 2-3 is a count: 0
        /// means no entries, above 128 means (value - 128) more length bytes follow, and otherwise
        /// the data starts after four characters. For example 0x82 skips 4 + 2*2 = 8 characters.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string strData="";
            if (index == 1)
            {
                Int16 flagProfileInfo = Convert.ToInt16(data.Substring(2, 2), 16);
                if (flagProfileInfo == 0)
                    return;
                if (flagProfileInfo > 128)
                {
                    Int16 iLength = (Int16)(flagProfileInfo - 128);
                    data = data.Substring(4 + iLength * 2);
                }
                else
                    data = data.Substring(4);
            }
            strData = formatData.GetDetailData_DLMS(data);
            string strAllData = strData;
            // Entries are separated by '&' and fields by ';'; field j-1 belongs to grid column j
            // and uses units[j-1] and scales[j-1].
            string[] arrayAllData = strAllData.Split('&');
            string strEachData;
            int i = 0;
            for (i = 0; i < arrayAllData.Length; i++)
            {
                strEachData = arrayAllData[i];
                string strTemp = strEachData;
                string[] arrayTemp = strTemp.Split(';');
                string[] arrayShowData = new string[arrayTemp.Length + 1];
                #region Total Data
                for (int j = 0; j < arrayTemp.Length + 1; j++)
                {
                    if (j == 0)
                        arrayShowData[j] = (gridLoadProfile.Rows.Count + 1).ToString();
                    else
                    {
                        #region DateTime
                        if (units[j - 1] == "DateTime")
                        {
                            arrayShowData[j] = formatData.FormatDateTime(arrayTemp[j - 1], true, false);
                        }
                        #endregion
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            // The Status_3 field is parsed as an unsigned number, Status_1 as a
                            // single byte, and each is turned into explanation text.
                            arrayShowData[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(arrayTemp[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                             arrayShowData[j] = formatData.GetLoadProfileStatusExplain_Billing(Convert.ToByte(arrayTemp[j - 1]));
                        }
                        else
                        {
                            arrayShowData[j] = GetProfileData(arrayTemp[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                #endregion

                int lineNo = gridLoadProfile.Rows.Count;
                gridLoadProfile.Rows.Add(arrayShowData);
                // Moving the current cell to the new row scrolls the grid as blocks arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[lineNo].Cells[0];
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.DataGridView gridLoadProfile;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox txtCapturePeriod;
        private System.Windows.Forms.Label lbCapturePeriod;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.TextBox txtUsedRecord;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Label lbUsedRecord;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.TextBox txtMaxRecord;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.Label lbMaxRecord;
        private System.Windows.Forms.RadioButton rbSelectTime;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the button bar and the filter/info panel at the top and fills the rest with the
        /// read-only grid, then wires the Load and button click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gridLoadProfile = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.txtCapturePeriod = new System.Windows.Forms.TextBox();
            this.lbCapturePeriod = new System.Windows.Forms.Label();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.txtUsedRecord = new System.Windows.Forms.TextBox();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.lbUsedRecord = new System.Windows.Forms.Label();
            this.lbTo = new System.Windows.Forms.Label();
            this.txtMaxRecord = new System.Windows.Forms.TextBox();
            this.rbAllData = new System.Windows.Forms.RadioButton();
            this.lbMaxRecord = new System.Windows.Forms.Label();
            this.rbSelectTime = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(865, 565);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gridLoadProfile);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 46);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(865, 519);
            this.panel3.TabIndex = 1;
            // 
            // gridLoadProfile
            // 
            this.gridLoadProfile.AllowDrop = true;
            this.gridLoadProfile.AllowUserToAddRows = false;
            this.gridLoadProfile.AllowUserToOrderColumns = true;
            this.gridLoadProfile.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLoadProfile.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.gridLoadProfile.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLoadProfile.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridLoadProfile.BackgroundColor = System.Drawing.Color.White;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font("Calibri", 9F);
            columnHeadersStyle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            columnHeadersStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.gridLoadProfile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLoadProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLoadProfile.Location = new System.Drawing.Point(0, 69);
            this.gridLoadProfile.MultiSelect = false;
            this.gridLoadProfile.Name = "gridLoadProfile";
            this.gridLoadProfile.ReadOnly = true;
            this.gridLoadProfile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font("Calibri", 9F);
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.NullValue = "1212";
            rowHeadersStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.gridLoadProfile.RowHeadersVisible = false;
            rowsStyle.Font = new System.Drawing.Font("Calibri", 9F);
            rowsStyle.ForeColor = System.Drawing.Color.Black;
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle = rowsStyle;
            this.gridLoadProfile.RowTemplate.Height = 23;
            this.gridLoadProfile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridLoadProfile.Size = new System.Drawing.Size(865, 450);
            this.gridLoadProfile.TabIndex = 107;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.txtCapturePeriod);
            this.panel5.Controls.Add(this.lbCapturePeriod);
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
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(865, 69);
            this.panel5.TabIndex = 106;
            // 
            // txtCapturePeriod
            // 
            this.txtCapturePeriod.Location = new System.Drawing.Point(112, 39);
            this.txtCapturePeriod.Name = "txtCapturePeriod";
            this.txtCapturePeriod.ReadOnly = true;
            this.txtCapturePeriod.Size = new System.Drawing.Size(71, 22);
            this.txtCapturePeriod.TabIndex = 155;
            // 
            // lbCapturePeriod
            // 
            this.lbCapturePeriod.AutoSize = true;
            this.lbCapturePeriod.Location = new System.Drawing.Point(15, 43);
            this.lbCapturePeriod.Name = "lbCapturePeriod";
            this.lbCapturePeriod.Size = new System.Drawing.Size(88, 14);
            this.lbCapturePeriod.TabIndex = 154;
            this.lbCapturePeriod.Text = "Capture period";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(405, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new System.Drawing.Point(293, 39);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(226, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(196, 41);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(376, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new System.Drawing.Point(472, 38);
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
            this.rbAllData.Size = new System.Drawing.Size(96, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "read all data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new System.Drawing.Point(374, 42);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(128, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(81, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnRead);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(865, 46);
            this.panel2.TabIndex = 0;
            // 
            // btnRead
            // 
            this.btnRead.Image = ELVERIX.Properties.Resources.reading1;
            this.btnRead.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRead.Location = new System.Drawing.Point(9, 8);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(97, 30);
            this.btnRead.TabIndex = 25;
            this.btnRead.Text = "抄表";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(215, 8);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(112, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // ReadDailyBillingProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ReadDailyBillingProfile";
            this.Text = "Read Daily Billing Profile";
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
