/*
 * Reads and writes a meter's communication-event filter over DLMS and shows the meter's
 * communication event log in a grid. On load the filter grid is filled from the
 * Filter_CommunicationEvent table. Read opens a session from sys.cfg settings and can then do two
 * things: copy the meter's 256-bit filter into the grid's checkboxes, and read the event profile,
 * whose capture objects build the log grid's columns and fill the shared units and scales arrays
 * before buffer blocks are turned into rows. Write packs the checkboxes into a bit string with
 * GetFilterString, and Export saves that same command to a config file. The stop flag is set by
 * the Stop button and is polled between steps, because Application.DoEvents lets that click run
 * while a read is in progress.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ELVERIX.Properties;
using System.Data.OleDb;
using Protocol;
using IniFiles;
using Dial;
using Database;


namespace ELVERIX.BELLAFEN
{
    public partial class CommunicationEvent : Form
    {
        #region  参数定义

        /// <summary>
        /// The canread and canwrite flags only set the enabled state of the Read and Write buttons.
        /// The read and write handlers disable their button while they run and enable it again in
        /// finally, so a button that started disabled can become enabled after use.
        /// </summary>
        public CommunicationEvent(Main_BELLAFEN m, bool canread, bool canwrite)
        {
            InitializeComponent();
            // Kept so the handlers can write progress and failure lines to the main window's log.
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        private Main_BELLAFEN main;
        /// <summary>
        /// 语言
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set to true by btnStop_Click and reset to false when a read or write starts. It is only
        /// seen where a loop calls Application.DoEvents and then tests it.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Shared by LoadFilter, CreatLoadCurveGrid and GetEventDescription for their table
        /// lookups.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        FormatData formatData = new FormatData();
        /// <summary>
        /// Unit names for the log grid's data columns, one per capture object. Index i belongs to
        /// grid column i+1, because column 0 is the NO. counter. CreatLoadCurveGrid fills these
        /// entries and DisplayLoadProfile reads them.
        /// </summary>
        string[] units = new string[30];
        /// <summary>
        /// Power-of-ten scalers, kept in step with units and using the same indexing. A value of 0
        /// means the raw text is shown unchanged.
        /// </summary>
        int[] scales = new int[30];
        #endregion

        #region  方法定义

        /// <summary>
        /// 获取本机的语言设定
        /// </summary>
        private void GetLocalLanguage()
        {
            // Replaces the designer's fixed button, tab, column and label captions with text from
            // the Language table, looked up by key.
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("CommunicationEvent");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventFilter");
            tabControl1.TabPages[1].Text = lang.GetLanguage("EventLog");
            ckEventLog.Text = lang.GetLanguage("EventLog");
            ckEventFilter.Text = lang.GetLanguage("EventFilter");
            gridFilter.Columns["LogFilter"].HeaderText = lang.GetLanguage("LogFilter");
            gridFilter.Columns["EventCode"].HeaderText = lang.GetLanguage("EventCode");
            gridFilter.Columns["Description"].HeaderText = lang.GetLanguage("Description");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");  
        }

        #endregion
     

        #region  控件事件

        /// <summary>
        /// The language must load before LoadFilter, because LoadFilter takes each row's
        /// description from the same Language lookup.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            LoadFilter();
            // Both sections start selected, so a plain Read fetches both the filter and the log.
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;

            // Sorting is switched off on every filter column, so the rows keep the EventCode order
            // they were loaded in.
            for (int i = 0; i < gridFilter.Columns.Count; i++)
                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;

        }

        private void LoadFilter()
        {
            // Only records with ThreePhase false are loaded, sorted by EventCode, and each one
            // gives one grid row.
            DataTable dt = database.GetTable("Select * from Filter_CommunicationEvent  Where ThreePhase=false Order by EventCode");
            // Counts the rows added here. It matches the new row's index only because the grid
            // starts empty and this runs once, from Load.
            int i=0;
            foreach (DataRow dr in dt.Rows)
            {
                gridFilter.Rows.Add();
                // The stored flag counts as set only when its text is exactly "1". Any other
                // value, including an empty one, leaves the box unchecked.
                if (dr["LogFilter"].ToString() == "1") gridFilter.Rows[i].Cells["LogFilter"].Value = true;
                else gridFilter.Rows[i].Cells["LogFilter"].Value = false;
                gridFilter.Rows[i].Cells["EventCode"].Value = dr["EventCode"].ToString();
                // The description is the language text under key "CommunicationEvent" plus the
                // code, for example CommunicationEvent5 for code 5.
                gridFilter.Rows[i].Cells["Description"].Value = lang.GetLanguage("CommunicationEvent" + dr["EventCode"].ToString());
                i++;
            }
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //根据配置文件连接终端
            IniFiles.IniFiles sysini = new IniFiles.IniFiles();
            // Each setting has a fallback for a missing entry: port COM1, 1200 baud, 200 and 1500
            // for the sleep and wait times, primary address 17. A value that is present but not a
            // number makes Convert throw before the session opens.
            sysini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string sComPort = sysini.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(sysini.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(sysini.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(sysini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNum = Convert.ToUInt32(sysini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol mProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            mProtocol.RS485 = Convert.ToBoolean(sysini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = sysini.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = sysini.ReadStrValue("Config", "PriAddr", "17");
            string sMeterAddr = sysini.ReadStrValue("Config", "MeterAddr", "");
            string sPass = sysini.ReadStrValue("Config", "Password", "");
            mProtocol.SetCom(sComPort, iBaudRate);
            // Both addresses are left-padded to two characters, so "7" becomes "07", while the
            // default "17" stays as it is.
            mProtocol.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            mProtocol.Password = sPass;
            mProtocol.HLSkey = null;
            mProtocol.SleeppingTime = iSleeppingTime;
            mProtocol.WaittingTime = iWaittingTime;

            string sResult = "";

            FormatData ft = new FormatData();
            // The finally block below resets the meter, closes the port and restores the button
            // and cursor. This happens on every return inside, including a failed handshake or a
            // failed read.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                #region 握手
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the method returns before any read. The error text comes
                // from the Language table, keyed by the result string.
                if (!mProtocol.ShakingHand(ref sResult))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(sResult));
                    return;
                }
                else
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string sMeterCmd = string.Empty;
                string sMeterData = string.Empty;
                string baseOBIS = string.Empty;
                string obis = string.Empty;
                if (ckEventFilter.Checked)
                {
                    #region 读取事件标记
                    //读取事件标记
                    baseOBIS = "0001";
                    obis = ft.OBISToString("0.0.96.11.135.255");
                    main.WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    // The request is the class id as four hex digits, then the OBIS code turned
                    // into hex by OBISToString, then attribute 02 with access selector 00.
                    sMeterCmd = baseOBIS + obis + "0200";
                    mProtocol.MeterCmd = sMeterCmd;
                    // Lets queued UI messages, such as a Stop click or log repaints, run before
                    // the call blocks on the serial read.
                    Application.DoEvents();
                    sResult = mProtocol.Read();
                    if ((sResult == "") || (sResult == null))
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                        // A failed filter read returns at once, so the event log read is skipped
                        // as well, even when it was selected.
                        return;
                    }
                    else //04820100
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    // 04820100 comes before a 256-bit string, the same header GetFilterString
                    // writes. sretArray[1] holds the hex that follows the first match, whatever
                    // its case.
                    string[] sretArray = System.Text.RegularExpressions.Regex.Split(sResult, "04820100", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    //分析数据
                    sResult = "";
                    // Each hex byte becomes eight binary digits, most significant bit first. For
                    // example "A0" becomes "10100000", so bit index 0 is the top bit of the first
                    // byte.
                    for (int i = 0; i < sretArray[1].Length / 2; i++)
                    {
                        byte value = Convert.ToByte(sretArray[1].Substring(2 * i, 2), 16);
                        sResult += Convert.ToString(value, 2).PadLeft(8, '0');
                    }
                    sretArray[1] = sResult;
                    foreach (DataGridViewRow dr in gridFilter.Rows)
                    {
                        // The event code is used directly as a bit index into the binary string.
                        // Code 9, for example, reads character 9, the second-highest bit of the
                        // second byte.
                        byte code = Convert.ToByte(dr.Cells["EventCode"].Value.ToString());
                        if (sretArray[1].Substring(code, 1) == "1") dr.Cells["LogFilter"].Value=true;
                        else dr.Cells["LogFilter"].Value = false;
                    }
                    #endregion
                }
                if (ckEventLog.Checked)
                {
                    #region 读取事件记录
                    //读取事件记录
                    baseOBIS = "0007";
                    // The next four reads use class 7 on this one OBIS, asking in turn for
                    // attributes 7, 8, 3 and 2: the entries in use, the profile entries, the
                    // capture objects and the buffer.
                    obis = ft.OBISToString("0.0.99.98.5.255");
                    main.WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                    sMeterCmd = baseOBIS + obis + "0700";
                    mProtocol.MeterCmd = sMeterCmd;
                    Application.DoEvents();
                    sResult = mProtocol.Read();
                    if ((sResult == "") || (sResult == null))
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    // GetDetailData_DLMS turns the meter's raw reply into display text, and that
                    // text goes straight into the read-only box.
                    txtUsedRecord.Text = ft.GetDetailData_DLMS(sResult);

                    main.WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                    sMeterCmd = baseOBIS + obis + "0800";
                    mProtocol.MeterCmd = sMeterCmd;
                    Application.DoEvents();
                    sResult = mProtocol.Read();
                    if ((sResult == "") || (sResult == null))
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    txtMaxRecord.Text = ft.GetDetailData_DLMS(sResult);
                   
                   
                    #region 生成表头
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                    sMeterCmd = baseOBIS + obis + "0300";
                    mProtocol.MeterCmd = sMeterCmd;
                    Application.DoEvents();
                    sResult = mProtocol.Read();
                    if ((sResult == "") || (sResult == null))
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    sResult = ft.GetDetailData_DLMS(sResult);
                    string sCaptureObjects = sResult;
                    // Each capture object is split on '&' into a "class;obis-hex;attribute" entry.
                    // The order of the entries sets the order of the grid columns and of units and
                    // scales.
                    string[] col = sCaptureObjects.Split('&');
                    // Must run before any buffer block is shown, because DisplayLoadProfile
                    // formats each cell from the units and scales filled here.
                    CreatLoadCurveGrid(col);

                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #endregion

                    #region 读取数据
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                    int cols = col.Length;
                    // All data asks for attribute 2 with no selective access. The else branch
                    // appends a range selection built from the two date pickers.
                    if (rbAllData.Checked) //读取所有的数据
                        sMeterCmd = baseOBIS + obis + "0200";
                    else //读取部分数据
                    {
                        int year, mon, day, Season, hour, min;
                        string sWeek;
                        year = dtTimeFrom.Value.Year;
                        mon = dtTimeFrom.Value.Month;
                        day = dtTimeFrom.Value.Day;
                        // DayOfWeek gives 0 for Sunday, which becomes "07". Other days keep their
                        // value, so Monday is "01".
                        sWeek = Convert.ToString((int)dtTimeFrom.Value.DayOfWeek, 16).PadLeft(2, '0').Replace("00", "07");
                        hour = dtTimeFrom.Value.Hour;
                        min = dtTimeFrom.Value.Minute;
                        // Builds a 12-byte date-time as 24 hex characters: year in 4 digits, then
                        // month, day, weekday, hour and minute in 2 each, then 10 zeros for the
                        // remaining fields. Hour 13 and minute 5 give "0D05".
                        string sFromTime = year.ToString("X4") + mon.ToString("X2") + day.ToString("X2") + sWeek + hour.ToString("X2") + min.ToString("X2") + "0000000000";
                        year = dtTimeTo.Value.Year;
                        mon = dtTimeTo.Value.Month;
                        day = dtTimeTo.Value.Day;
                        sWeek = Convert.ToString((int)dtTimeTo.Value.DayOfWeek, 16).PadLeft(2, '0').Replace("00", "07");
                        hour = dtTimeTo.Value.Hour;
                        min = dtTimeTo.Value.Minute;
                        string sToTime = year.ToString("X4") + mon.ToString("X2") + day.ToString("X2") + sWeek + hour.ToString("X2") + min.ToString("X2") + "0000000000";
                        // A range descriptor (selector 01) with a four-element structure: a
                        // restricting-object structure, the from and to times as 12-byte octet
                        // strings (09 0C), and an empty selected-values array (0100).
                        string temp = "01"+ "0204"+ "02" + "04" + "12" + "0008" + "09" + "06" + "0000010000FF" + "0F" + "02" + "12" + "0000" + "09" + "0C"+ sFromTime + "09" + "0C" + sToTime + "0100";
                        // 0201 asks for attribute 2 with selective access present, followed by the
                        // descriptor above.
                        sMeterCmd = baseOBIS + obis + "0201" + temp;
                    }
                    mProtocol.MeterCmd = sMeterCmd;
                    Application.DoEvents();
                    // ReadLoadProfile resets bflag through ref, and the loop keeps requesting
                    // blocks while it stays true.
                    bool bflag = true;
                    bool Repeat = false;
                    int index = 1;
                    stop = false;
                    while (bflag)
                    {
                        Application.DoEvents();
                        // Stop breaks out of the loop and falls through to the Success line,
                        // leaving the rows shown so far in the grid.
                        if (stop) break;
                        // Only the first call starts a new request; each later call passes Repeat
                        // true.
                        if (index == 1) Repeat = false;
                        else Repeat = true;
                        sResult = mProtocol.ReadLoadProfile(ref bflag,Repeat);
                        if ((sResult == "") || (sResult == null))//读取数据失败,结束
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        else if (sResult == "0100")//没有有效数据，结束
                        {
                            // "0100" is an empty array, so the read ends with nothing added to the
                            // grid.
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            return;
                        }

                        // The block index tells DisplayLoadProfile whether the reply still carries
                        // the array header.
                        DisplayLoadProfile(sResult, index);
                        index++;
                    }
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #endregion
                    #endregion
                }
            }
            finally
            {
                mProtocol.ResetMeter();
                mProtocol.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Maps channel codes 1 to 5 to fixed names. Any other value is shown as its decimal
        /// number, for example 7 as "7".
        /// </summary>
        private string GetChannel(int v)
        {
            string ret = v.ToString();
            switch (v)
            {
                case 1:
                    ret = "RS485-1";
                    break;
                case 2:
                    ret = "Optical";
                    break;
                case 3:
                    ret = "PLC";
                    break;
                case 4:
                    ret = "GPRS";
                    break;
                case 5:
                    ret = "RS485-2";
                    break;
                default:
                    break;
            }
            return ret;
        }

        private void DisplayLoadProfile(string data, int index)
        {
            string strValue = "";
            // Only the first block starts with an array tag and a length byte. The second byte
            // gives the entry count, and zero entries means nothing to show.
            if (index == 1)
            {
                int lenReterValue = Convert.ToInt16(data.Substring(2, 2), 16);
                if (lenReterValue == 0) return;
                // A length byte over 128 gives the count of length bytes that follow. For
                // "0182..." the byte is 0x82 = 130, so num is 2 and 4+2*2 = 8 hex characters are
                // skipped. A single-byte count like 0x05 skips only 4.
                if (lenReterValue > 128)
                {
                    int num = lenReterValue - 128;
                    data = data.Substring(4 + num * 2);
                }
                else data = data.Substring(4);
            }
            strValue = formatData.GetDetailData_DLMS(data);
            // The decoded text holds one entry per '&', and each entry holds one ';'-separated
            // value per capture object, in column order.
            string[] LoadData = strValue.Split('&');
            //写入数据
            for (int i = 0; i < LoadData.Length; i++)
            {
                int rows = gridEventLog.Rows.Count;
                string temp = LoadData[i];
                string[] col = temp.Split(';');
                string[] values = new string[col.Length + 1];
                for (int j = 0; j < col.Length + 1; j++)
                {
                    // Column 0 is a running number taken from the grid's row count, so numbering
                    // continues across blocks and does not restart for each one.
                    if (j == 0) values[j] = (rows + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            values[j] = formatData.FormatDateTime(col[j - 1], true,false);
                        }
                        else if (units[j - 1].Contains("Status") || units[j - 1] == "version")
                        {
                            values[j] = col[j - 1];
                        }
                        else if (units[j - 1] == "Event")
                        {
                            values[j] = lang.GetLanguage("CommunicationEvent" + col[j - 1]);
                            // If an event code has no language text, the raw code is shown
                            // instead.
                            if (values[j] == "") values[j] = col[j - 1];
                        }
                        else if (units[j - 1] == "Channel")
                        {
                            values[j] = GetChannel(Convert.ToInt16(col[j - 1]));
                        }
                        else
                        {
                            // Any unit not handled above, including "" for capture objects not
                            // found in ProfileItems, is passed through the scaler.
                            values[j] = GetProfileData(col[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(values);
                // Moves the current cell to the row just added, so the grid scrolls to follow the
                // newest entry.
                gridEventLog.CurrentCell = gridEventLog.Rows[rows].Cells[0];
            }

        }
        private string GetProfileData(string  data,int scaler,string unit)
        {
            string strValue = data; 
            // The value is multiplied by ten to the power of the scaler: "1234" with scaler -2
            // becomes 12.34, and with scaler 1 becomes 12340. The data must be an integer string,
            // or Convert.ToInt64 throws.
            if (scaler != 0)
            {
                strValue = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return strValue;
        }
        private string GetEventDescription(string code)
        {
            // The decimal code is rewritten as 0x with four upper-case hex digits, so "17" becomes
            // "0x0011". The table is searched by that form, and the method falls back to it when
            // no row matches.
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'",code));
            if (dt.Rows.Count == 0) return code;
            else return dt.Rows[0]["Description"].ToString();
        }
        //根据要显示的条件，配置表头
        private void CreatLoadCurveGrid(string[] arrary)
        {

            // Rebuilds the columns from scratch for each read, with the NO. counter first. An
            // empty capture list splits into a single "" and leaves only that column.
            gridEventLog.Columns.Clear();
            int arraylenght = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int i = 0; i < arraylenght; i++)
            {
                string title = "";
                string[] str = arrary[i].Split(';');
                string ClassId = str[0];
                string obis = str[1];
                string obisTemp = "";
                for (int k = 0; k < 6; k++)
                {
                    switch (k)
                    {
                        case 0:
                            obisTemp = obisTemp + Convert.ToByte(obis.Substring(2 * k, 2), 16).ToString() + "-";
                            break;
                        case 1:
                            obisTemp = obisTemp + Convert.ToByte(obis.Substring(2 * k, 2), 16).ToString() + ":";
                            break;
                        default:
                            obisTemp = obisTemp + Convert.ToByte(obis.Substring(2 * k, 2), 16).ToString() + ".";
                            break;
                    }
                }
                obis = obisTemp.Substring(0, obisTemp.Length - 1); ;
                string attribute = str[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // The ClassID and Attribute values have their single quotes doubled before they go
                // into the query. The OBIS is already reduced to digits and separators.
                sql = string.Format(sql, ClassId.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string sUnit = dt.Rows[0]["Unit"].ToString();
                    string sItemName = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that mark dates, statuses, events, versions, channels or no unit leave
                    // the header as the plain item name. All others add the unit in brackets, for
                    // example "Name(kWh)" for a unit of kWh.
                    if (sUnit == "null" || sUnit == "" ||  sUnit == "DateTime" || sUnit.Contains("Status") || sUnit== "Event" || sUnit == "version" || sUnit == "Channel") title = sItemName;
                    else title = sItemName+ "(" + sUnit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // A capture object not found in ProfileItems uses its dotted OBIS as the
                    // header, an empty unit and scaler 0.
                    title = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), title);
            }
        }


        //写表
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //根据配置文件连接终端
            IniFiles.IniFiles sysini = new IniFiles.IniFiles();
            sysini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string sComPort = sysini.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(sysini.ReadStrValue("COM", "BaudRate", "1200"));
            int iSleeppingTime = Convert.ToInt32(sysini.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(sysini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNum = Convert.ToUInt32(sysini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol mProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            mProtocol.RS485 = Convert.ToBoolean(sysini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = sysini.ReadStrValue("Config", "MeterNo", "");
            string sPriAddr = sysini.ReadStrValue("Config", "PriAddr", "17");
            string sMeterAddr = sysini.ReadStrValue("Config", "MeterAddr", "");
            string sPass = sysini.ReadStrValue("Config", "Password", "");
            mProtocol.SetCom(sComPort, iBaudRate);
            mProtocol.SetPara(sPriAddr.PadLeft(2, '0'), sMeterAddr.PadLeft(2, '0'), sMeterNo);
            mProtocol.Password = sPass;
            mProtocol.HLSkey = null;
            mProtocol.SleeppingTime = iSleeppingTime;
            mProtocol.WaittingTime = iWaittingTime;          
            string sResult = "";

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;

                #region 握手
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!mProtocol.ShakingHand(ref sResult))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(sResult));
                    return;
                }
                else
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string sMeterCmd = string.Empty;
                string sMeterData = string.Empty;
                // Only step 0 runs. If the filter box is unchecked, continue skips the write and
                // nothing is sent after the handshake.
                for (int step = 0; step < 1; step++)
                {
                    #region 操作
                    Application.DoEvents();
                    if (stop) return;

                    switch (step)
                    {
                        case 0:
                            #region 写事件过滤
                            if (!ckEventFilter.Checked) continue;
                            // Writes attribute 2 of the same class 1 object that the read handler
                            // reads the filter from.
                            sMeterCmd = "0001" + format.OBISToString("0.0.96.11.135.255") + "0200";
                            main.WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                            sMeterData = GetFilterString();
                            mProtocol.WriteOrAction = 1;//Write方法
                            break;
                        #endregion
                    }


                    mProtocol.MeterCmd = sMeterCmd;
                    mProtocol.WriteData = sMeterData;
                    bool bFlag = mProtocol.Write();

                    if (!bFlag)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mProtocol.ReturnErrorInfo) + ")\r");
                        // A failed write is logged, and the finally block still resets the meter
                        // and closes the port.
                        continue;
                    }
                    else
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #endregion
                }
            }
            finally
            {
                mProtocol.ResetMeter();
                mProtocol.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
        private string GetFilterString()
        {
            string EventFilterString = "";
            // Two 256-character strings of '0', one character for each possible byte event code.
            string eventfilter = "0".PadLeft(256, '0');
            string eventlogfilter = "0".PadLeft(256, '0');
            byte code;
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                code = Convert.ToByte(dr.Cells["EventCode"].Value.ToString());
                // Each checked row sets the character at its event code. Code 0 sets the top bit
                // of byte 0, and code 9 sets the second-highest bit of byte 1, which gives 0x40.
                if (Convert.ToBoolean(dr.Cells["LogFilter"].Value)) eventfilter = eventfilter.Substring(0, code) + "1" + eventfilter.Substring(code + 1);
            }
            string str = "";
            // The 256 characters are read as 32 groups of 8 binary digits, and each group becomes
            // one two-digit hex byte, 64 hex characters in all.
            for (int i = 0; i < 32; i++)
            {
                string temp = eventfilter.Substring(8 * i, 8);
                byte value = Convert.ToByte(temp, 2);
                str += value.ToString("X2");
            }
            // The first bit string comes after the 0102 header, each string after its own 04820100
            // bit-string header.
            EventFilterString = "010204820100" + str;
            str = "";
            for (int i = 0; i < 32; i++)
            {
                string temp = eventlogfilter.Substring(8 * i, 8);
                byte value = Convert.ToByte(temp, 2);
                str += value.ToString("X2");
            }
            // The second bit string is built from eventlogfilter, which no checkbox changes, so it
            // is always 64 zeros.
            EventFilterString = EventFilterString + "04820100" + str;
            return EventFilterString;
        }


        #region  通信日志操作

        //保存文件
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports the event log grid as it is on screen. The cursor is restored in finally
                // even if saving throws.
                ExportFileTool.SaveToExcel(gridEventLog);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                // Cells[0] is the LogFilter checkbox, because cell indexes follow the column
                // collection and not the order the user drags the columns into.
                dr.Cells[0].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in gridFilter.Rows)
            {
                dr.Cells[0].Value = false;
            }
        }

        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList arrayList = new ArrayList();
                string sMeterCmd = string.Empty;
                string sMeterData = string.Empty;
                string title = string.Empty;
                // The first line is the form's title after "#". Each operation then adds a line
                // "#*command*data*label*flag".
                arrayList.Add("#"+this.Text);
                string str = "";
                int readWriteFlag = 0;
                // Only step 0 runs, so at most one line is added, and only when the filter box is
                // checked.
                for (int step = 0; step < 1; step++)
                {
                    #region 操作
                    Application.DoEvents();
                    readWriteFlag = 1;
                    switch (step)
                    {
                        case 0:
                            #region 写事件过滤
                            if (!ckEventFilter.Checked) continue;
                            // The command and data match those sent by btnWriteMeter_Click, so the
                            // saved line reproduces that filter write.
                            sMeterCmd = "0001" + format.OBISToString("0.0.96.11.135.255") + "0200";
                            sMeterData = GetFilterString();
                            readWriteFlag = 1;
                            str = ckEventFilter.Text;
                            break;
                        case 1:
                            if (!ckEventLog.Checked) continue;
                            sMeterCmd = "0007" + format.OBISToString("0.0.99.98.5.255") + "0100";
                            sMeterData = "0F00";
                            readWriteFlag = 2;
                            str = ckEventLog.Text;
                            break;
                        #endregion
                    }
                    arrayList.Add("#*" + sMeterCmd + "*" + sMeterData + "*" + str + "*" + readWriteFlag);
                    #endregion
                }
                CfgFile cfg = new CfgFile();
                // CfgFile.Save receives the list of lines built above.
                cfg.Save(arrayList);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Takes effect only at the next point where the read or write loop polls the flag
            // after Application.DoEvents. A single blocking Read or Write already in progress is
            // not cut short.
            stop = true;
        }

        #endregion
    }
}
#endregion
