/*
 * Reads an event log from a meter over DLMS, on the serial port set in sys.cfg, shows it in a
 * grid, and can send a reset action to that log. The read handler first gets the counts and the
 * list of capture objects, then builds the grid columns from them. That step fills the shared
 * units and scales arrays, which DisplayLoadProfile later uses to format each value column of each
 * buffer packet. The stop flag is shared between the Stop button and the read and write loops, and
 * is checked between packets. Each meter session closes the port in a finally block. The export
 * buttons save the grid to Excel, or save the reset step to a config file.
 */
using System;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;
using System.Drawing;

namespace ELVERIX.ZenleTo
{
    public class TeleAlarmLog : Form
    {
        /// <summary>
        /// Stored as a plain Form but cast to Main_ZenleTo wherever progress is written to the log,
        /// so the constructor only accepts that type.
        /// </summary>
        Form main = null;

        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView gridEventLog;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.TextBox txtUsedRecord;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Label lbUsedRecord;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.TextBox txtMaxRecord;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.Label lbMaxRecord;
        private System.Windows.Forms.RadioButton rbSelectTime;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Button btnStop;

        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Set by the Stop button and read between steps. It only takes effect because the loops
        /// call Application.DoEvents, which lets the click run on the same UI thread.
        /// </summary>
        bool stop = false;

        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        string _metertype = "";

        /// <summary>
        /// Used by DisplayLoadProfile. The read handler parses with its own local FormatData, and
        /// the write and export paths use format.
        /// </summary>
        FormatData formatData = new FormatData();
        /// <summary>
        /// Indexed by capture-object position: entry i describes grid column i+1, because column 0
        /// is the row number. The capture list must fit in these 30 slots.
        /// </summary>
        string[] units = new string[30];
        int[] scales = new int[30];

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread and canwrite only set the initial Enabled state of the two meter buttons.
        /// </summary>
        public TeleAlarmLog(Main_ZenleTo m,bool canread,bool canwrite)
        {
            InitializeComponent();
            
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Runs on Load. The translated texts of lbUsedRecord and lbMaxRecord are reused as step
        /// captions in the read log, so changing them also changes the log.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("TeleAlarmLog");
            this.btnExport.Text = lang.GetLanguage("ExportLog");
            this.btnExportCfg.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");

            tabControl1.TabPages[0].Text = lang.GetLanguage("EventLog");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            this.lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            this.rbAllData.Text = lang.GetLanguage("AllData");

        }

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Runs one whole read session: it builds the protocol from sys.cfg, handshakes, reads the
        /// entries in use and the profile entries, then the capture objects, and finally the
        /// buffer, packet by packet. Any failed step logs the error and returns; the finally block
        /// still resets the meter, closes the port and re-enables the button.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            // Each click builds a new protocol object, so no link state is carried between
            // sessions.
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, baudRate);
            // The two addresses are left-padded to two characters, so "5" is sent as "05"; an
            // empty MeterAddr becomes "00".
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = pass;
            pro.HLSkey = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;

            string recevice = "";
            FormatData formatdata = new FormatData();

            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake, the text the protocol returns in recevice is translated
                // and shown as a dialog, as well as being logged.
                if (!pro.ShakingHand(ref recevice))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(recevice));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region Read Event Log Info

                string rece = string.Empty;
                string meterCmd = string.Empty;
                string ClassID = string.Empty;
                string obis = string.Empty;

                #region Get LOGBOOKS data
                ClassID = "0007";
                // Every request in this method addresses the same class and object. Only the
                // trailing attribute field changes.
                obis = formatdata.OBISToString("1.0.94.7.6.255");

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // The request is ClassID, then the OBIS string, then a four-character attribute
                // field. The value that comes back is shown in txtUsedRecord.
                meterCmd = ClassID + obis + "0700";
                pro.MeterCmd = meterCmd;
                Application.DoEvents();
                rece = pro.Read();
                // Both empty and null count as a failed read.
                if (rece == "" || rece == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatdata.GetDetailData_DLMS(rece);

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                meterCmd = ClassID + obis + "0800";
                pro.MeterCmd = meterCmd;
                Application.DoEvents();
                rece = pro.Read();
                if (rece == "" || rece == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatdata.GetDetailData_DLMS(rece);
                #endregion

                // Read Structure
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // This response lists the capture objects. After GetDetailData_DLMS, entries are
                // separated by '&' and fields within an entry by ';'.
                meterCmd = ClassID + obis + "0300";
                pro.MeterCmd = meterCmd;
                Application.DoEvents();
                rece = pro.Read();
                if (rece == "" || rece == null)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                rece = formatdata.GetDetailData_DLMS(rece);
                string[] arrary = rece.Split('&');

                // The columns have to exist, and units and scales have to be filled, before any
                // buffer packet is displayed.
                CreatLoadCurveGrid(arrary);


                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region Read Buffer
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int arrayLength = arrary.Length;
                // "All data" asks for the whole buffer. Otherwise a selective request is built
                // that carries the From and To times.
                if (rbAllData.Checked)
                    meterCmd = ClassID + obis + "0200";
                else
                {
                    #region Select By Date
                    int EventYear = dtTimeFrom.Value.Year;
                    int EventMonth = dtTimeFrom.Value.Month;
                    int EventDay = dtTimeFrom.Value.Day;
                    // Sunday is DayOfWeek 0, which becomes "00" and is then replaced with "07".
                    // Monday stays "01".
                    string DayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    DayOfWeek = DayOfWeek.Replace("00", "07");
                    // Each part is hex encoded: for hour 13 and minute 5 this gives "0D" and "05".
                    // A fixed tail of zeros follows the minutes.
                    string DateFrom = EventYear.ToString("X4") + EventMonth.ToString("X2") + EventDay.ToString("X2") + DayOfWeek + dtTimeFrom.Value.Hour.ToString("X2")
                        + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    EventYear = dtTimeTo.Value.Year;
                    EventMonth = dtTimeTo.Value.Month;
                    EventDay = dtTimeTo.Value.Day;
                    DayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    DayOfWeek = DayOfWeek.Replace("00", "07");
                    string DateTo = EventYear.ToString("X4") + EventMonth.ToString("X2") + EventDay.ToString("X2") + DayOfWeek + dtTimeTo.Value.Hour.ToString("X2")
                        + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The To time goes through the same encoding and follows the From time in the
                    // request.
                    string Apdu = "010204020412000809060000010000FF0F02120000090C" + DateFrom + "090C" + DateTo + "0100";
                    meterCmd = ClassID + obis + "0201" + Apdu;
                    #endregion
                }

                pro.MeterCmd = meterCmd;
                Application.DoEvents();

                // ReadLoadProfile clears this flag when the meter has no more packets, which ends
                // the loop normally.
                bool MoredataFlag = true;
                bool HadDateTime = false;

                // Counts packets from 1. Only the first packet is treated as having no time and as
                // having its own header stripped in DisplayLoadProfile.
                int index = 1;
                stop = false;
                while (MoredataFlag)
                {
                    Application.DoEvents();

                    if (stop)
                    {
                        break;
                    }

                    if (index == 1)
                        HadDateTime = false;    //第一包数据不带时间
                    else
                        HadDateTime = true;

                    // An empty result logs the failure and stops the read.
                    rece = pro.ReadLoadProfile(ref MoredataFlag,HadDateTime);
                    if (rece == "" || rece == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" is treated as no more records: it logs success and
                    // ends the read without adding rows.
                    if (rece == "0100")
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // The index is passed so DisplayLoadProfile knows whether to strip the first
                    // packet's header.
                    DisplayLoadProfile(rece, index);

                    index++;
                }

                #endregion

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
            }
            finally
            {
                // Runs on every exit path, including the early returns after a failed step.
                pro.ResetMeter();
                pro.CloseCom();

                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Parses one buffer packet into grid rows and appends them. Rows are separated by '&amp;'
        /// and values by ';', and each value column is formatted by the units entry built for that
        /// column.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string rece = "";
            int length;

            if (index == 1)
            {
                // Only the first packet has a header to strip. Its second byte is a length: "05"
                // is 5, so 4 characters are skipped. "82" is 130, which is above 128, so the
                // length becomes 2 and 4 + 2*2 = 8 characters are skipped. A length of 0 means an
                // empty buffer, and no rows are added.
                length = Convert.ToInt16(data.Substring(2, 2), 16);
                if (length == 0)
                    return;

                if (length > 128)
                {
                    length = length - 128;
                    data = data.Substring(4 + length * 2);
                }
                else
                    data = data.Substring(4);
            }

            rece = formatData.GetDetailData_DLMS(data);

            #region Show On gridView

            string[] rowArray = rece.Split('&');

            int rowIndex = 0;
            #region Display
            for (rowIndex = 0; rowIndex < rowArray.Length; rowIndex++)
            {
                // The row count before adding is used as the number in the NO. column, so
                // numbering carries on across packets: after 10 rows, the next row gets 11.
                int currentRecord = gridEventLog.Rows.Count;

                string rowString = rowArray[rowIndex];
                string[] columnArray = rowString.Split(';');
                // One extra slot for the NO. column, so data value i-1 goes to grid column i.
                string[] rowData = new string[columnArray.Length + 1];
                for (int i = 0; i < columnArray.Length + 1; i++)
                {
                    if (i == 0)
                        rowData[i] = (currentRecord + 1).ToString();
                    else
                    {
                        // units[i - 1] is empty for columns with no ProfileItems match, so such
                        // columns show the raw value.
                        if (units[i - 1] == "DateTime")
                        {
                            // Columns with the DateTime unit are formatted by FormatDateTime.
                            // Status and version columns keep the parsed text as it is.
                            rowData[i] = formatData.FormatDateTime(columnArray[i - 1],true, false);
                        }
                        else if (units[i - 1].Contains("Status")|| units[i-1] == "version")
                        {
                            rowData[i] = columnArray[i - 1];
                        }
                        else if (units[i - 1] == "Event")
                        {
                            switch (i - 1)    //第二列开始。第一列为NO.无data
                            {
                                case 1:
                                    rowData[i] = lang.GetLanguage("VoltageEvent" + columnArray[i - 1]);
                                    break;
                                case 2:
                                    rowData[i] = lang.GetLanguage("SwitchEvent" + columnArray[i - 1]);
                                    break;
                                case 3:
                                    rowData[i] = lang.GetLanguage("ExternalActionsEvent" + columnArray[i - 1]);
                                    break;
                                default:
                                    break;
                            }
                            // When the language table has no text for the composed key, the raw
                            // event code is shown instead.
                            if (rowData[i] == "")
                                rowData[i] = columnArray[i - 1];        //no defined
                        }
                        else if (units[i - 1] == "Channel")
                        {
                            // The value must be an integer that fits in Int16, otherwise Convert
                            // throws.
                            rowData[i] = GetChannel(Convert.ToInt16(columnArray[i - 1]));
                        }

                        else
                        {
                            // Every other unit is scaled by its power-of-ten scaler. Columns from
                            // unknown objects have scaler 0, so their raw value is shown.
                            rowData[i] = GetProfileData(columnArray[i - 1], scales[i - 1], units[i - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(rowData);
                // Moves the current cell to the row just added, which keeps the newest record in
                // view.
                gridEventLog.CurrentCell = gridEventLog.Rows[currentRecord].Cells[0];
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Maps the numeric channel codes 1 to 4 to names. Any other value comes back as its
        /// decimal text, for example 7 becomes "7".
        /// </summary>
        private string GetChannel(int v)
        {
            string retstr = v.ToString();

            switch (v)
            {
                case 1:
                    retstr = "RS485";
                    break;
                case 2:
                    retstr = "Optical";
                    break;
                case 3:
                    retstr = "PLC";
                    break;
                case 4:
                    retstr = "GPRS";
                    break;
                default:
                    break;
            }

            return retstr;
        }

        /// <summary>
        /// A scaler of 0 returns the text unchanged. Otherwise data must be an integer string:
        /// "1234" with scaler -2 gives 1234 * 0.01 = 12.34, and with scaler 3 gives 1234000. The
        /// unit argument does not affect the result.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string retstr = data;
            if (scaler != 0)
            {
                retstr = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return retstr;
        }

        /// <summary>
        /// Looks up the text for an event code in the Event table, falling back to the code in hex
        /// when no row matches.
        /// </summary>
        private string GetEventDescription(string code)
        {
            // The decimal code is rewritten as four hex digits with a prefix: "17" becomes
            // "0x0011", and that is the form matched against EventCode.
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            System.Data.DataTable table = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (table.Rows.Count == 0)
                return code;
            else
                return table.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// Rebuilds the grid columns from the capture-object list: first the NO. column, then one
        /// column per object. It also records each object's unit and scaler in units and scales at
        /// the same position.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            //Creat DataGridView Columns
            gridEventLog.Columns.Clear();
            int length = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            // An empty first entry means there are no capture objects, so only the NO. column is
            // left.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < length; i++)
            {
                string columnHeader = "";

                #region Was Defined
                string capture = arrary[i];
                // Each entry must have at least three ';' fields, in the order class, logical
                // name, attribute. The logical name must be 12 hex characters.
                string[] data = capture.Split(';');
                string classID = data[0];
                string logicName = data[1];

                #region Format OBIS
                string retobis = "";
                // Each of the six bytes is written in decimal, followed by "-" after the first,
                // ":" after the second and "." after the rest. For example, "0000010000FF" becomes
                // "0-0:1.0.0.255." and the trailing dot is then removed.
                for (int index = 0; index < 6; index++)
                {
                    switch (index)
                    {
                        case 0:
                            retobis += Convert.ToByte(logicName.Substring(2 * index, 2), 16) + "-";
                            break;
                        case 1:
                            retobis += Convert.ToByte(logicName.Substring(2 * index, 2), 16) + ":";
                            break;
                        default:
                            retobis += Convert.ToByte(logicName.Substring(2 * index, 2), 16) + ".";
                            break;
                    }
                }
                logicName = retobis.Substring(0, retobis.Length - 1);
                #endregion
                string attribute = data[2];

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // The formatted OBIS string, not the raw hex, is what is matched against the
                // ProfileItems table.
                sql = string.Format(sql, classID.Replace("'", "''"), logicName, attribute.Replace("'", "''"));
                System.Data.DataTable table = database.GetTable(sql);

                // Unknown capture objects use their OBIS as the header, with an empty unit and a
                // scaler of 0 for that column position.
                if (table.Rows.Count != 0)
                {
                    string unit = table.Rows[0]["Unit"].ToString();
                    string tem = lang.GetLanguage("proFileItem" + table.Rows[0]["Item"].ToString());
                    if(unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event"|| unit=="version" || unit=="Channel")
                        columnHeader = tem ;
                    else
                        columnHeader = tem + "(" + unit + ")";
                    // The header hides the unit for the special units listed above, but the raw
                    // Unit value is stored, because DisplayLoadProfile chooses its formatting from
                    // it.
                    units[i] = table.Rows[0]["Unit"].ToString();
                    // The Scaler column must hold an integer that fits in Int16.
                    scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    columnHeader = logicName;
                    units[i] = "";
                    scales[i] = 0;
                }
                #endregion

                // Column names are Columns1, Columns2 and so on, matching positions in units and
                // scales.
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), columnHeader);
            }
        }

        /// <summary>
        /// Opens a session with the same sys.cfg settings as a read, sends one reset step to the
        /// event-log object, and logs the result. The finally block resets the meter and closes the
        /// port on every exit.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pass = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, baudRate);
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = pass;
            pro.HLSkey = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;

            string recevice = "";

            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref recevice))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(recevice));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #region Reset Event Log

                string rece = string.Empty;
                string meterCmd = string.Empty;
                string writeData = string.Empty;
                // Runs once. Each case sets the command, data and WriteOrAction for one step. More
                // steps would need a larger loop bound and more cases.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    switch (i)
                    {
                        case 0:
                            // Reset Event Log
                            meterCmd = "0007" + format.OBISToString("1.0.94.7.6.255") + "0100";
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "Event reset......");
                            // Together with WriteOrAction 2, this step is sent as an action with
                            // this data rather than as an attribute write.
                            writeData = "0F00";
                            pro.WriteOrAction = 2;
                            break;

                        default:
                            break;
                    }
                    pro.MeterCmd = meterCmd;
                    pro.WriteData = writeData;

                    // A failed write is logged and the loop goes on. There is only one step, so
                    // the session then ends.
                    if (!pro.Write())
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");

                    }
                    else
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
                #endregion
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();

                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Saves whatever rows the grid holds at that moment. It makes no meter call.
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
        /// Writes the same reset step used by the write handler as a line of a config file, without
        /// contacting the meter.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                System.Collections.ArrayList recordList = new System.Collections.ArrayList();
                string rece = string.Empty;
                string meterCmd = string.Empty;
                string writeData = string.Empty;

                // The file starts with a "#" line holding the form title.
                recordList.Add("#" + this.Text);
                string menu = "";
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();

                    decimal task = 1;
                    switch (i)
                    {
                        case 0:
                            // Reset Event Log
                            meterCmd = "0007" + format.OBISToString("1.0.94.7.6.255") + "0100";
                            writeData = "0F00";
                            // Task 2 matches the WriteOrAction value used for this step in
                            // btnWriteMeter_Click.
                            task = 2;
                            menu = this.Text;
                            break;

                        default:
                            break;
                    }
                    // Each step is one line of fields separated by '*': command, data, menu
                    // caption, task. For example, "#*<cmd>*0F00*<title>*2".
                    recordList.Add("#*" + meterCmd + "*" + writeData + "*" + menu + "*" + task.ToString());
                }

                CfgFile file = new CfgFile();
                file.Save(recordList);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag. The running loop stops at its next check, so a packet already
            // requested still completes.
            stop = true;
        }

        /// <summary>
        /// Releases the designer component container, if there is one, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events. The write and config-export
        /// buttons start hidden, the Stop button is always enabled, and "All data" is checked by
        /// default.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gridEventLog = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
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
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(855, 445);
            this.panel1.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(855, 402);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridEventLog);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(847, 375);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Event Log";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gridEventLog
            // 
            this.gridEventLog.AllowDrop = true;
            this.gridEventLog.AllowUserToAddRows = false;
            this.gridEventLog.AllowUserToOrderColumns = true;
            this.gridEventLog.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridEventLog.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridEventLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEventLog.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.Location = new System.Drawing.Point(3, 46);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridEventLog.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridEventLog.RowTemplate.Height = 23;
            this.gridEventLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridEventLog.Size = new System.Drawing.Size(841, 326);
            this.gridEventLog.TabIndex = 109;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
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
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(841, 43);
            this.panel5.TabIndex = 108;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(330, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new System.Drawing.Point(559, 9);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(161, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(474, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(305, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new System.Drawing.Point(738, 9);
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
            this.rbAllData.Size = new System.Drawing.Size(68, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "All data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new System.Drawing.Point(640, 13);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(107, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(50, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(855, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(221, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 96;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(617, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 95;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(114, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 34;
            this.btnExport.Text = "Export log";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(514, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 32;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Visible = false;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // TeleAlarmLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "TeleAlarmLog";
            this.Text = "Tele Alarm Log";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
