/*
 * Reads an event-log profile from a meter over a serial port using the DLMS protocol, shows its
 * rows in a grid, and can also reset the log, export the grid to Excel or save the reset step as a
 * config script. A read runs in a fixed order: settings come from sys.cfg, a handshake is made,
 * then the entry counts are read, then the column list, which CreatLoadCurveGrid turns into grid
 * columns while filling the shared units and scales arrays, and only then the data blocks, which
 * DisplayLoadProfile formats using those arrays. The stop field lets the Stop button break the
 * block loop, because Application.DoEvents is pumped between blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using Database;
using System.Collections;

using IniFiles;
using Protocol;
namespace ELVERIX.SYVIZA
{
    public partial class TeleAlarmLog : Form
    {
        /// <summary>
        /// Looks up display text by key; GetLocalLanguage and every log and error message use it.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();//MYDlg
        /// <summary>
        /// Set by btnStop_Click and cleared at the start of each read or write; only the read block
        /// loop and the write step loop check it.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Serves the ProfileItems lookup in CreatLoadCurveGrid and the Event lookup in
        /// GetEventDescription.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Held as Form but always cast to Main_SYVIZA to write the progress log, which works
        /// because the constructor only accepts a Main_SYVIZA.
        /// </summary>
        Form main;//main  

        /// <summary>
        /// The permission flags only enable the two buttons; the write button also starts out
        /// hidden by the designer settings.
        /// </summary>
        public TeleAlarmLog(Main_SYVIZA m, bool canread, bool canwrite)
        {
            InitializeComponent();
            this.main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Runs on Load, so these looked-up texts replace the captions set by InitializeComponent.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("TeleAlarmLog");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventLog");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text  = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
       }

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Reads the whole profile in four exchanges on one connection: entries in use, profile
        /// entries, the column list and then the data. Any empty reply logs a failure and returns,
        /// and the finally block always resets the meter, closes the port and re-enables the
        /// button, even after an early return.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles syscfg = new IniFiles.IniFiles();
            syscfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = syscfg.ReadStrValue("COM", "COM", "COM1");
            // Non-numeric values in sys.cfg make these Convert calls throw before the port is
            // opened.
            int baud = Convert.ToInt32(syscfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(syscfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(syscfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(syscfg.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol _prtcl = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            _prtcl.RS485 = Convert.ToBoolean(syscfg.ReadStrValue("COM", "RS485", "False"));
            string sMN = syscfg.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = syscfg.ReadStrValue("Config", "PriAddr", "17");
            string sMTAddr = syscfg.ReadStrValue("Config", "MeterAddr", "");
            string sPassward = syscfg.ReadStrValue("Config", "Password", "");

            _prtcl.SetCom(com, baud);
            // Both addresses are padded to two characters, so "7" becomes "07"; the primary
            // address defaults to "17".
            _prtcl.SetPara(sPriAddr.PadLeft(2, '0'), sMTAddr.PadLeft(2, '0'), sMN);
            _prtcl.Password = sPassward;
            _prtcl.HLSkey = null;
            _prtcl.SleeppingTime = sleepTime;
            _prtcl.WaittingTime = waitTime;

            string errInfo = "";
            FormatData objFormatData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!_prtcl.ShakingHand(ref errInfo))//handshake
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(_prtcl.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //Used
                string rTmp = string.Empty;
                string MeterCmd = string.Empty;
                string ClassID = string.Empty;
                string OBIS = string.Empty;
                ClassID = "0007";
                // The OBIS text is converted to the hex form that follows the four-digit class id
                // in every command below.
                OBIS = objFormatData.OBISToString("1.0.94.7.6.255");
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // The last four hex digits select what is read: 07 here for entries in use, then
                // 08 for profile entries, 03 for the column list and 02 for the data.
                MeterCmd = ClassID + OBIS + "0700";
                _prtcl.MeterCmd = MeterCmd;
                // Lets the log line above paint before the blocking read starts.
                Application.DoEvents();
                rTmp = _prtcl.Read();
                if (rTmp == "" || rTmp == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(_prtcl.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                 txtUsedRecord.Text = objFormatData.GetDetailData_DLMS(rTmp);
                //Max Record
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                MeterCmd = ClassID + OBIS + "0800";
                _prtcl.MeterCmd = MeterCmd;
                Application.DoEvents();
                rTmp = _prtcl.Read();
                if (rTmp == "" || rTmp == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(_prtcl.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = objFormatData.GetDetailData_DLMS(rTmp);

                //Channel
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                MeterCmd = ClassID + OBIS + "0300";
                _prtcl.MeterCmd = MeterCmd;
                Application.DoEvents();
                rTmp = _prtcl.Read();
                if (rTmp == "" || rTmp == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(_prtcl.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The column list comes back as items separated by '&', each item holding class
                // id, OBIS and attribute separated by ';'.
                string metername = objFormatData.GetDetailData_DLMS(rTmp);

               
                //load profile item
                string[] aryProfileItem = metername.Split('&');

                // The columns, units and scales must be set up here before any data block is
                // shown, because DisplayLoadProfile looks up each field's unit and scale by its
                // column position.
                CreatLoadCurveGrid(aryProfileItem);
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //Data
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int i = aryProfileItem.Length;
                // With All data checked the plain data request is sent; otherwise "0201" plus a
                // range built from the two pickers asks only for entries between the two times.
                if (rbAllData.Checked)
                    MeterCmd = ClassID + OBIS + "0200";
                else
                {
                    int year = 0;
                    int month = 0;
                    int day = 0;
                    string week = "";
                    string first = "";
                    string end = "";
                    string range = "";
                    //first
                    year = dtTimeFrom.Value.Year;
                    month = dtTimeFrom.Value.Month;
                    day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives 0 for Sunday through 6 for Saturday; padding gives "00"…"06"
                    // and the replace turns Sunday into "07", so days run 01 to 07 with Monday as
                    // 01.
                    week = ((dtTimeFrom.Value.DayOfWeek).ToString("D")).PadLeft(2, '0').Replace("00", "07");

                    // Year takes four hex digits and every other field two, so hour 13 becomes
                    // "0D" and minute 5 becomes "05"; the trailing zeros pad the stamp to the
                    // twelve bytes that the 090C prefix in the range announces.
                    first = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    //end
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((dtTimeTo.Value.DayOfWeek).ToString("D")).PadLeft(2, '0').Replace("00", "07");

                    end = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The fixed hex prefix and the trailing "0100" wrap the two time stamps; only
                    // first and end change between requests.
                    range = "010204020412000809060000010000FF0F02120000090C" + first + "090C" + end + "0100";
                    MeterCmd = ClassID + OBIS + "0201" + range;
                }
                _prtcl.MeterCmd = MeterCmd;
                Application.DoEvents();
                bool hasNextBlock = true;
                bool toRead = false;
                int readCount = 1;
                // Cleared again here so a Stop pressed during the earlier exchanges does not end
                // the block loop before it starts.
                stop = false;
                while (hasNextBlock == true)
                {
                    Application.DoEvents();
                    if (stop) break;
                    // Only the first call passes false; later calls pass true to fetch the next
                    // block, and ReadLoadProfile sets hasNextBlock through the ref argument to end
                    // the loop.
                    if (readCount == 1) toRead = false; else toRead = true;
                    rTmp = _prtcl.ReadLoadProfile(ref hasNextBlock, toRead);
                    if (rTmp == "" || rTmp == null)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(_prtcl.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    //no date
                    if (rTmp == "0100")
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // The block counter goes with the data because only the first block carries
                    // the list header that DisplayLoadProfile strips.
                    DisplayLoadProfile(rTmp, readCount);
                    readCount++;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                _prtcl.ResetMeter();
                _prtcl.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

        }

        /// <summary>
        /// Decodes one block into rows and appends them to the grid, numbering each row from the
        /// current row count and choosing each cell's format by the unit that CreatLoadCurveGrid
        /// stored for that column.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string displayValue = "";
            if (index == 1)
            {
                //1:List;2:Length;3:ItemsLength;4:content
                int itemlength = Convert.ToInt16(data.Substring(2, 2), 16);
                // A short-form length of zero means the buffer is empty, so no rows are added.
                if (itemlength == 0) return;

                if (itemlength > 128)
                {
                    int length = itemlength - 128;
                    data = data.Substring(4 + length * 2);
                }
                else
                    data = data.Substring(4);
            }
            // The decoder returns rows separated by '&' and fields within a row separated by ';'.
            displayValue = formatData.GetDetailData_DLMS(data);
            
            //display
            string[] aryProfileData = displayValue.Split('&');

            int j = 0;

            for (int i = 0; i < aryProfileData.Length; i++)
            {
                int rowid = gridEventLog.Rows.Count;//rowcount
                string strProfileData = aryProfileData[i];

                string[] aryrow = strProfileData.Split(';');

                // One slot more than the fields, because slot 0 holds the running row number.
                string[] value = new string[aryrow.Length + 1];
                for (j = 0; j < aryrow.Length + 1; j++)
                {
                    if (j == 0) value[j] = (rowid + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            value[j] = formatData.FormatDateTime(aryrow[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status")||units[j-1]=="version")
                        {
                            value[j] = aryrow[j - 1];
                        }
                        else if (units[j - 1] == "Event")
                        {
                            // Event text is picked by field position: the second, third and fourth
                            // fields use the voltage, switch and external-action key prefixes with
                            // the raw code appended.
                            switch (j - 1)
                            { 
                                case 1:
                                    value[j]=lang.GetLanguage("VoltageEvent" + aryrow[j - 1]);
                                    break;
                                case 2:
                                    value[j] = lang.GetLanguage("SwitchEvent" + aryrow[j - 1]);
                                    break;
                                case 3:
                                    value[j] = lang.GetLanguage("ExternalActionsEvent" + aryrow[j - 1]);
                                    break;
                            }                            
                            // When the language lookup gives an empty string the raw event code is
                            // shown instead.
                            if (value[j] == "") value[j] = aryrow[j - 1];
                        }
                        else if (units[j - 1] == "Channel")
                        {
                            // The field must be a decimal integer, or Convert.ToInt16 throws.
                            value[j] = GetChannel(Convert.ToInt16(aryrow[j - 1]));
                        }
                        else
                        {
                            // Fields with any other unit, including columns with no ProfileItems
                            // row (unit "" and scale 0), go through the scaler step.
                            value[j] = GetProfileData(aryrow[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(value);
                // Moving the current cell to each new row keeps the latest entry scrolled into
                // view.
                gridEventLog.CurrentCell = gridEventLog.Rows[rowid].Cells[0];
            }
            
        }

        /// <summary>
        /// Maps channel codes 1 to 4 to interface names; any other code is shown as its number.
        /// </summary>
        private string GetChannel(int v)
        {
            string c = v.ToString();
            switch (v)
            {
                case 1:
                    c = "RS485";
                    break;
                case 2:
                    c = "Optical";
                    break;
                case 3:
                    c = "PLC";
                    break;
                case 4:
                    c = "GPRS";
                    break;
            }
            return c;
        }

        /// <summary>
        /// A scaler of 0 returns the text unchanged; otherwise the integer is multiplied by ten to
        /// the scaler, so "1234" with scaler -3 gives 1.234. Text that is not an integer makes
        /// Convert.ToInt64 throw.
        /// </summary>
        private string GetProfileData(string data, int scaler,string unit)
        {
            string v = data;
            if (scaler != 0)
            {
                v = (Convert.ToInt64(data) * Math.Pow(10, scaler )).ToString();
            }

            return v;
        }

        /// <summary>
        /// Turns a decimal code into "0x" plus four hex digits, so "17" becomes "0x0011", and looks
        /// it up in the Event table; when no row matches, that formatted code is returned.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable tbl = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (tbl.Rows.Count == 0) return code;
            return tbl.Rows[0]["Description"].ToString();
            
        }

        /// <summary>
        /// Sized for 30 columns and indexed by column position; CreatLoadCurveGrid fills them and
        /// DisplayLoadProfile reads them, and they are not cleared between reads.
        /// </summary>
        private string[] units = new string[30];
        private int[] scales = new int[30];

        private string _metertype = "";
        /// <summary>
        /// Used by DisplayLoadProfile, while the read handler decodes with its own FormatData and
        /// the write and export steps use format.
        /// </summary>
        private FormatData formatData = new FormatData();

        /// <summary>
        /// create curve grid
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // The index column is always added; when the column list is empty, splitting it gives
            // one empty item and the grid keeps only that column.
            gridEventLog.Columns.Clear();

            int i = arrary.Length;

            gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;

            for (int j = 0; j < i; j++)
            {
                string HeadName = "";
                string strArray = arrary[j];
                string[] aryItem = strArray.Split(';');
                string classID = aryItem[0];
                string OBIS = aryItem[1];
                string tmp = "";
                for (int k = 0; k < 6; k++)
                {
                    switch (k)
                    {
                        case 0:
                            tmp += Convert.ToByte(OBIS.Substring(2 * k, 2), 16) + "-";
                            break;
                        case 1:
                            tmp += Convert.ToByte(OBIS.Substring(2 * k, 2), 16) + ":";
                            break;
                        default:
                            tmp += Convert.ToByte(OBIS.Substring(2 * k, 2), 16) + ".";
                            break;
                    }
                }
                OBIS = tmp.Substring(0, tmp.Length - 1);
                string ProfileVersion = aryItem[2];
                string sqlString = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes in the class id and attribute are doubled for the SQL literal; the
                // OBIS text is built only from digits and separators.
                sqlString = string.Format(sqlString, classID.Replace("'", "''"), OBIS, ProfileVersion.Replace("'", "''"));

                DataTable tbl = database.GetTable(sqlString);
                if (tbl.Rows.Count != 0)
                {
                    string unit = tbl.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem"+tbl.Rows[0]["Item"].ToString());
                    // Units that are not physical quantities (empty, "null", DateTime, Status,
                    // Event, version, Channel) are left out of the header; others are shown in
                    // parentheses.
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status")||unit=="Event" || unit == "version" || unit == "Channel") HeadName = item; else HeadName = item + "(" + unit + ")";
                    units[j] = tbl.Rows[0]["Unit"].ToString();
                    scales[j] = Convert.ToInt16(tbl.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Without a ProfileItems row the header is the OBIS text and the column gets
                    // unit "" and scale 0, so its values are shown as received.
                    HeadName = OBIS;
                    units[j] = "";
                    scales[j] = 0;
                }

                gridEventLog.Columns.Add("Columns" + (j + 1).ToString(), HeadName);
            }
        }

        /// <summary>
        /// Sets up the connection the same way as the read handler, then runs the reset step. A
        /// failed write is logged and the loop moves on; the finally block always resets the meter,
        /// closes the port and re-enables the button.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles syscfg = new IniFiles.IniFiles();
            syscfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = syscfg.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(syscfg.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(syscfg.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(syscfg.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(syscfg.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol _prtcl = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            _prtcl.RS485 = Convert.ToBoolean(syscfg.ReadStrValue("COM", "RS485", "False"));
            string sMN = syscfg.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = syscfg.ReadStrValue("Config", "PriAddr", "17");
            string sMTAddr = syscfg.ReadStrValue("Config", "MeterAddr", "");
            string sPassward = syscfg.ReadStrValue("Config", "Password", "");

            _prtcl.SetCom(com, baud);
            _prtcl.SetPara(sPriAddr.PadLeft(2, '0'), sMTAddr.PadLeft(2, '0'), sMN);
            _prtcl.Password = sPassward;
            _prtcl.HLSkey = null;
            _prtcl.SleeppingTime = sleepTime;
            _prtcl.WaittingTime = waitTime;

            string errInfo = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                // set one by one
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!_prtcl.ShakingHand(ref errInfo))//handshake
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(_prtcl.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errInfo));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string rTmp = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                // The loop has one step; a new step needs both a case here and a raised loop
                // bound.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    switch (i)
                    {
                        case 0:
                            // The command and data must stay identical to the entry that
                            // btnExportCfg_Click writes.
                            MeterCmd = "0007" + format.OBISToString("1.0.94.7.6.255") + "0100";
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "Event reset......");
                            WriteData = "0F00";
                            // Set to 2 for this step, the same value that btnExportCfg_Click
                            // records as the step's status.
                            _prtcl.WriteOrAction = 2;
                            break;
                    }
                    _prtcl.MeterCmd = MeterCmd;
                    _prtcl.WriteData = WriteData;
                    bool flg = _prtcl.Write();
                    if (!flg)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(_prtcl.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                _prtcl.ResetMeter();
                _prtcl.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// The cursor is restored in finally even when saving throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridEventLog);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the reset step as a script line of the form "#*command*data*name*status" after a
        /// "#" title line, with status 2 mirroring WriteOrAction in the write handler. The button
        /// starts out hidden by the designer settings.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList al = new ArrayList();
                string rTmp = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                al.Add("#" + this.Text);
                string testname = "";
                int i;
                int dlmsstatus;
                for (i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    dlmsstatus = 1;
                    switch (i)
                    {
                        case 0:
                            MeterCmd = "0007" + format.OBISToString("1.0.94.7.6.255") + "0100";
                            WriteData = "0F00";
                            dlmsstatus = 2;
                            testname = this.Text;
                            break;

                    }
                    al.Add("#*" + MeterCmd + "*" + WriteData + "*" + testname + "*" + dlmsstatus);
                }

                CfgFile cfgfile = new CfgFile();
                cfgfile.Save(al);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only takes effect at the next check in the read block loop or the write step loop, which
        /// DoEvents lets this click reach.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
