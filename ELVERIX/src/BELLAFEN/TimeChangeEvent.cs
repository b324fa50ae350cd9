/*
 * Reads a meter's time change event log from a DLMS profile over the serial port and shows it in a
 * grid; it can also reset that profile or save the reset command to a config file. A read first
 * does a handshake and fills the entries-in-use and profile-entries boxes. It then reads the
 * capture-object list, which CreatLoadCurveGrid turns into grid columns and into the shared units
 * and scales arrays. The buffer is then fetched block by block, either whole or limited to the
 * picker range, and DisplayLoadProfile formats each record using those arrays by field position.
 * The stop field is shared between the Stop button and the read and write loops, which call
 * Application.DoEvents so a Stop click can be handled while they run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.BELLAFEN
{
    public partial class TimeChangeEvent : Form
    {
        #region 变量定义
        /// <summary>
        /// Kept as a plain Form, but every log call casts it to Main_BELLAFEN to use its rich-edit
        /// log.
        /// </summary>
        private System.Windows.Forms.Form main = null;

        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared when a read or write starts and set by btnStop_Click; the read loop checks it
        /// once per block and the write loop once before its write.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Used for the ProfileItems lookup that names columns and for the Event table lookup.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        string _metertype = "";
        /// <summary>
        /// The FormatData instance DisplayLoadProfile uses; the click handlers make their own local
        /// one named format, which hides the format field.
        /// </summary>
        FormatData formatData = new FormatData();
        /// <summary>
        /// Indexed by capture-object position: CreatLoadCurveGrid fills entry i for column i+1, and
        /// DisplayLoadProfile reads entry j-1 for field j-1. Columns must be built before any
        /// record is shown, or this holds the previous read's layout.
        /// </summary>
        string[] units = new string[30];
        /// <summary>
        /// Power-of-ten exponents, kept in step with units by position; 0 means the value is shown
        /// unscaled.
        /// </summary>
        int[] scales = new int[30];
        #endregion

        #region 构造函数
        /// <summary>
        /// canread and canwrite only enable the buttons. main must be a Main_BELLAFEN, because
        /// every log line casts it to one.
        /// </summary>
        public TimeChangeEvent(Main_BELLAFEN m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        #endregion

        #region 窗体加载
        /// <summary>
        /// Runs on Load and overwrites the designer texts, some of which are not English, with
        /// strings from Language. The grid's column headers are built later, when data is read.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("TimeChangeEvent");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");

            // The tab is addressed by position, so this relies on the event log page staying
            // first.
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventLog");

            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        #endregion

        #region 读取设备信息
        /// <summary>
        /// Steps run in a fixed order: handshake, entries in use, profile entries, capture objects,
        /// then the buffer. Each failed step logs the protocol's error text and returns early. Only
        /// a failed handshake also shows a dialog.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 初始化
            // Every serial and meter setting comes from sys.cfg in the start-up folder; each key
            // has a fallback such as COM1 at 1200 baud. A non-numeric value makes Convert throw
            // before the try block starts.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol meterProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meterProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            meterProtocol.SetCom(com, baudrate);
            // Both addresses are left-padded to two characters, so a stored "5" is sent as "05".
            meterProtocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            meterProtocol.Password = password;
            meterProtocol.HLSkey = null;
            meterProtocol.SleeppingTime = sleeptime;
            meterProtocol.WaittingTime = waittime;
            string errinfo = "";
            FormatData format = new FormatData();
            #endregion IniFiles

            // The finally block resets the meter, closes the port and re-enables the button even
            // after an early return or an exception.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                #region 握手   
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!meterProtocol.ShakingHand(ref errinfo))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo)); return;
                }
                else ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region 读取设备数据
                string tmpString = string.Empty;
                string meterCmd = string.Empty;
                string itemString = string.Empty;
                string itemDescription = string.Empty;

                //Used records
                itemString = "0007";
                // The same prefix and OBIS text are reused for all four reads; only the
                // four-character suffix added to each command changes.
                itemDescription = format.OBISToString("0.0.99.98.13.255");
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                meterCmd = itemString + itemDescription + "0700";
                meterProtocol.MeterCmd = meterCmd;
                Application.DoEvents();
                tmpString = meterProtocol.Read();
                if (tmpString == "" || tmpString == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = format.GetDetailData_DLMS(tmpString);

                //Max records
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                meterCmd = itemString + itemDescription + "0800";
                meterProtocol.MeterCmd = meterCmd;
                Application.DoEvents();
                tmpString = meterProtocol.Read();
                if (tmpString == "" || tmpString == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = format.GetDetailData_DLMS(tmpString);

                //Capture Object
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                meterCmd = itemString + itemDescription + "0300";
                meterProtocol.MeterCmd = meterCmd;
                Application.DoEvents();
                tmpString = meterProtocol.Read();
                if (tmpString == "" || tmpString == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded capture list is '&'-separated, one "classid;obis;attribute" group
                // per column, and it sets how many fields each record below should have.
                tmpString = format.GetDetailData_DLMS(tmpString);
                string[] titles = tmpString.Split('&');
                CreatLoadCurveGrid(titles);
                
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //Load Curve
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // itemCount is computed here but not read by the loop below.
                int itemCount = titles.Length;
                if (rbAllData.Checked)
                    meterCmd = itemString + itemDescription + "0200";
                else
                {
                    #region 设置时间范围
                    int Y = dtTimeFrom.Value.Year;
                    int M = dtTimeFrom.Value.Month;
                    int D = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0, so Sunday becomes "07" while other days stay
                    // "01" to "06"; for example Monday gives "01".
                    string W = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year as four hex digits, then month, day, weekday, hour and minute as two
                    // each, then fixed zeros. For example, month 12 gives "0C" and minute 30 gives
                    // "1E".
                    string From = Y.ToString("X4") + M.ToString("X2") + D.ToString("X2") + W + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    Y = dtTimeTo.Value.Year;
                    M = dtTimeTo.Value.Month;
                    D = dtTimeTo.Value.Day;
                    W = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string To = Y.ToString("X4") + M.ToString("X2") + D.ToString("X2") + W + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The fixed hex around From and To is sent to the meter as given; only the two
                    // timestamps change with the pickers.
                    string time_b = "010204020412000809060000010000FF0F02120000090C" + From + "090C" + To + "0100";
                    meterCmd = itemString + itemDescription + "0201" + time_b;
                    #endregion
                }
                meterProtocol.MeterCmd = meterCmd;
                Application.DoEvents();
                // haveNext is passed by reference, so ReadLoadProfile sets it and ends the loop
                // when no block follows.
                bool haveNext = true;
                bool noNext = false;
                int index = 1;
                stop = false;
                while (haveNext)
                {
                    Application.DoEvents();
                    // Stopping leaves the rows already added in the grid and still logs Success
                    // below.
                    if (stop) break;

                    // The first call passes noNext false and every later call passes true, which
                    // tells ReadLoadProfile whether this is the first block.
                    if (index == 1) noNext = false;
                    else noNext = true;
                    tmpString = meterProtocol.ReadLoadProfile(ref haveNext, noNext);
                    if (tmpString == "" || tmpString == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A block of exactly "0100" is taken as an empty result and ends the read as a
                    // success.
                    if (tmpString == "0100")
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // index tells DisplayLoadProfile whether this is the first block, which
                    // carries a length header.
                    DisplayLoadProfile(tmpString, index);
                    index++;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion
            }
            finally
            {
                #region 关闭串口
                meterProtocol.ResetMeter();
                meterProtocol.CloseCom();
                #endregion

                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Adds one grid row per record in a decoded block. Each row has a running number, then one
        /// cell per field, formatted by the unit stored for that field's position.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string tmpString = "";
            // Only the first block starts with a length header, which is removed here. The byte at
            // chars 2-3 is the length; above 128 it gives a count of extra length bytes to skip.
            // For example, 0x82 is 130, so length2 is 2 and 4+4 = 8 chars are dropped.
            if (index == 1)
            {
                int length1 = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero length means the buffer is empty, so no rows are added.
                if (length1 == 0) return;
                else if (length1 > 128)
                {
                    int length2 = length1 - 128;
                    data = data.Substring(4 + length2 * 2);
                }
                else data = data.Substring(4);
            }

            tmpString = formatData.GetDetailData_DLMS(data);

            // Records are '&'-separated and fields within a record are ';'-separated, in the same
            // order as the capture objects.
            string[] itemGroup = tmpString.Split('&');
            for (int i = 0; i < itemGroup.Length; i++)
            {
                // The current row count gives both the running number and the new row's index. For
                // example, with 10 rows the next row is numbered 11 at index 10.
                int index1 = gridEventLog.Rows.Count;
                string item = itemGroup[i];
                string[] note = item.Split(';');
                string[] temp = new string[note.Length + 1];
                for (int j = 0; j < note.Length + 1; j++)
                {
                    if (j == 0) temp[j] = (index1 + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            temp[j] = formatData.FormatDateTime(note[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status") || units[j - 1] == "version")
                        {
                            temp[j] = note[j - 1];
                        }
                        else if (units[j - 1] == "Event")
                        {
                            // The event code is looked up under the key "TimeChangeEvent" followed
                            // by the code. An empty result falls back to the raw code.
                            temp[j] =lang.GetLanguage("TimeChangeEvent"+ note[j - 1]);
                            if (temp[j] == "") temp[j] = note[j - 1];
                        }
                        else if (units[j - 1] == "Channel")
                        {
                            // The field must be a decimal integer that fits Int16, or Convert
                            // throws.
                            temp[j] = GetChannel(Convert.ToInt16(note[j - 1]));
                        }
                        else
                        {
                            temp[j] = GetProfileData(note[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(temp);
                // Moving the current cell to the new row keeps the latest record in view as blocks
                // arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[index1].Cells[0];
            }
        }
        /// <summary>
        /// Codes 1 to 5 map to fixed channel names; any other code is shown as its number.
        /// </summary>
        private string GetChannel(int v)
        {
            string channel = v.ToString();
            switch (v)
            {
                case 1: channel = "RS485-1"; break;
                case 2: channel = "Optical"; break;
                case 3: channel = "PLC"; break;
                case 4: channel = "GPRS"; break;
                case 5: channel = "RS485-2"; break;
            }
            return channel;
        }
        /// <summary>
        /// A non-zero scaler multiplies the integer value by ten to that power, so "1234" with
        /// scaler -2 gives 12.34. With scaler 0 the text is returned unchanged, so it does not need
        /// to be numeric. unit does not affect the result.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string tmp = data;
            if (scaler != 0)
            {
                tmp = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return tmp;
        }
        private string GetEventDescription(string code)
        {
            // The decimal code becomes four upper-case hex digits, so "26" becomes "0x001A". That
            // text is the key for the Event table and is also the return value when no row
            // matches.
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(String.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt.Rows.Count == 0) return code;
            else return dt.Rows[0]["Description"].ToString();
        }
        /// <summary>
        /// Rebuilds the grid's columns from the capture list. Column 0 is always the NO. column,
        /// followed by one column per capture object in list order.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            #region 建立所有class对应的gridView
            gridEventLog.Columns.Clear();

            int itemCount = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            // An empty first entry means the meter reported no capture objects, so only the NO.
            // column remains and units and scales keep their old values.
            if (arrary[0] == "") return;
            for (int i = 0; i < itemCount; i++)
            {
                string itemName = "";
                string item = arrary[i];
                string[] note = item.Split(';');
                string classid = note[0];
                string obiscode = note[1];
                string desc = "";
                // The OBIS text must be at least twelve hex characters. Its six bytes become
                // decimal groups like "1-0:1.8.0.255.", and the trailing '.' is removed below.
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            desc += Convert.ToByte(obiscode.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            desc += Convert.ToByte(obiscode.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            desc += Convert.ToByte(obiscode.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                obiscode = desc.Substring(0, desc.Length - 1);
                string attr = note[2];

                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                strSql = string.Format(strSql, classid.Replace("'", "''"), obiscode, attr.Replace("'", "''"));
                DataTable dt = database.GetTable(strSql);
                if (dt.Rows.Count != 0)
                {
                    string unitString = dt.Rows[0]["Unit"].ToString();
                    string title = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that are display types rather than measurement units leave the column
                    // title without a "(unit)" suffix.
                    if (unitString == "null" || unitString == "" || unitString == "DateTime" || unitString.Contains("Status") || unitString == "Event" || unitString == "version" || unitString == "Channel")
                        itemName = title;
                    else
                        itemName = title + "(" + unitString + ")";
                    // units and scales are set at the column's position; items not found in the
                    // table get an empty unit and scaler 0. Both arrays hold 30 entries.
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // An item not found in the table is titled with its dotted OBIS text.
                    itemName = obiscode;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), itemName);
            }
            #endregion
        }
        #endregion

        #region 写设备信息
        /// <summary>
        /// Uses the same sys.cfg setup and handshake as reading, then sends one write that logs as
        /// "Event reset". A failed write is logged but does not stop the method.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            #region 初始化
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol meterProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meterProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            meterProtocol.SetCom(com, baudrate);
            meterProtocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            meterProtocol.Password = password;
            meterProtocol.HLSkey = null;
            meterProtocol.SleeppingTime = sleeptime;
            meterProtocol.WaittingTime = waittime;
            string errinfo = "";
            FormatData format = new FormatData();
            #endregion IniFiles

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;

                #region 握手   
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!meterProtocol.ShakingHand(ref errinfo))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo)); return;
                }
                else ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region 写设备数据
                string tmpString = string.Empty;
                string meterCmd = string.Empty;
                string tmpString1 = string.Empty;

                // The loop runs once, with the single reset step in case 0. Stop is checked before
                // that step, and returning there still runs the finally block.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    switch (i)
                    {
                        case 0:
                            meterCmd = "0007" + format.OBISToString("0.0.99.98.13.255") + "0100";
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "Event reset......");
                            tmpString1 = "0F00";
                            // The write mode is set to 2, the same op value btnExportCfg_Click
                            // records for this command.
                            meterProtocol.WriteOrAction = 2;
                            break;
                    }
                    meterProtocol.MeterCmd = meterCmd;
                    meterProtocol.WriteData = tmpString1;
                    bool result = meterProtocol.Write();
                    if (!result)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")\r");

                    }
                    else ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #endregion

                // The beep runs after the write whether it succeeded or not, but not after a
                // handshake failure or a stop.
                PubFunc.BeepUtility.BeepAsync(3000, 100);
            }
            finally
            {
                #region 关闭串口
                meterProtocol.ResetMeter();
                meterProtocol.CloseCom();
                #endregion

                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 数据输出
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports whatever rows and columns the grid holds at the time of the click.
                ExportFileTool.SaveToExcel(gridEventLog);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// 生成参数文件
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                #region 生成数据
                ArrayList thelist = new ArrayList();
                string tmpString = string.Empty;
                string meterCmd = string.Empty;
                string tmpString1 = string.Empty;
                thelist.Add("#" + this.Text);
                string ItemName = "";
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    // op defaults to 1 and is set to 2 for the reset step, matching WriteOrAction
                    // in btnWriteMeter_Click.
                    int op = 1;
                    switch (i)
                    {
                        case 0:
                            meterCmd = "0007" + format.OBISToString("0.0.99.98.13.255") + "0100";
                            tmpString1 = "0F00";
                            op = 2;
                            ItemName = this.Text;
                            break;
                    }
                    thelist.Add("#*" + meterCmd + "*" + tmpString1 + "*" + ItemName + "*" + op);
                }
                #endregion

                #region 保存数据到文件
                CfgFile cfg = new CfgFile();
                cfg.Save(thelist);
                #endregion
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag. A read stops after the current ReadLoadProfile call returns, because
        /// the loop checks the flag at the top of each pass.
        /// </summary>
        private void btnStop_Click(object sender, System.EventArgs e)
        {
            stop = true;
        }
    }
}
