/*
 * Reads a DLMS meter's event log over a serial link and shows it in a grid, and also sends a reset
 * command and exports data. Connection settings come from sys.cfg beside the executable on each
 * button press. A read makes four requests in a fixed order: entries in use, maximum entries,
 * capture objects, then the buffer, fetched whole or by a time range and then frame by frame.
 * CreatLoadCurveGrid must run before DisplayLoadProfile because it fills the shared units and
 * scales arrays, which the display step uses to format each column. The stop flag set by the Stop
 * button ends the frame loop at its next pass.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using ELVERIX.Properties;
using Database;
using ELVERIX.MIMERO;

namespace ELVERIX.MIMERO
{
    //事件记录
    public partial class TangentExcessEvent : Form
    {
        /// <summary>
        /// Looks up display text by key. Every label, log line and event description on this form
        /// goes through it.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Used only by the write and config-export handlers to build the command string. Reading
        /// and display use formatData.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Set by btnStop_Click and polled inside the read loop and the write loop. Both handlers
        /// clear it when they start, so an earlier Stop press does not carry over.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Gives the ProfileItems lookup in CreatLoadCurveGrid and the Event lookup in
        /// GetEventDescription.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind); 
        //电表类型
        private string _metertype = "";
       
        /// <summary>
        /// Shared by DisplayLoadProfile and CreatLoadCurveGrid for decoding values and parsing OBIS
        /// text.
        /// </summary>
        FormatData formatData = new FormatData();
        //各列的单位
        private string[] units = new string[30];
        //各列的scale
        private int[] scales = new int[30];

        /// <summary>
        /// The owner passed in must be a Main_MIMERO, because every log call casts main to it.
        /// </summary>
        public TangentExcessEvent(Main_MIMERO m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons set below are created inside
            // InitializeComponent.
            InitializeComponent();
            main = m;
            // The read and write handlers set these buttons back to enabled in their finally
            // blocks, but a button disabled here cannot be clicked, so that path never runs for
            // it.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer's fixed texts with looked-up text. The form has a single tab, so
        /// index 0 is the event log page.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("TangentExcessEvent");
            btnExport.Text = lang.GetLanguage("ExportLog");
            btnExportCfg.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            tabControl1.TabPages[0].Text = lang.GetLanguage("EventLog");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }

        //本界面加载
        private void MDPara_Load(object sender, EventArgs e)
        {
            // Runs once, when the form loads.
            GetLocalLanguage();
        }

        //读表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // The settings are read again on every click, so changes to sys.cfg apply without
            // reopening the form. Each value has a default for a missing key, but a non-numeric
            // value makes Convert throw before the try block starts.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));

            int sleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            // Clears any Stop press left over from an earlier read.
            stop = false;

            Protocol.Protocol m_protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            m_protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = iniFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");//主站地址
            string meterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");

            m_protocol.SetCom(port, baud);
            // Both addresses are left-padded to two characters, so "7" becomes "07". The primary
            // address defaults to "17".
            m_protocol.SetPara((priAddr).PadLeft(2, '0'), (meterAddr).PadLeft(2, '0'), meterno);
            m_protocol.Password = password;
            m_protocol.HLSkey = null;
            m_protocol.SleeppingTime = sleeppingTime;

            m_protocol.WaittingTime = waittingTime;

            string errCode = "";
            FormatData formatData = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // When the handshake fails, the handler returns. The finally block still resets
                // the meter and closes the port.
                if (!m_protocol.ShakingHand(ref errCode))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string retData = string.Empty;
                string meterCmd = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;

                // The same prefix, classID followed by the converted OBIS, starts all four read
                // commands. Only the four-character suffix changes between them.
                classID = "0007";
                obis = formatData.OBISToString("0.0.99.98.8.255");

                //读取事件记录的使用项
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Each of the first three reads ends the whole operation on an empty or null
                // reply. The earlier text boxes keep what they were set to.
                meterCmd =classID+ obis + "0700";
                m_protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                retData = m_protocol.Read();

                if (retData == "" || retData == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Shows the decoded reply as text. The value is not parsed as a number.
                    txtUsedRecord.Text = formatData.GetDetailData_DLMS(retData);
                }
 
                //读取事件记录的最大值
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                meterCmd = classID+obis + "0800";
                m_protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                retData = m_protocol.Read();
                if (retData == "" || retData == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    txtMaxRecord.Text = formatData.GetDetailData_DLMS(retData);
                }

                //读取捕获对象
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The capture-object reply decodes to '&'-separated entries. CreatLoadCurveGrid
                // turns each one into a column and records its unit and scale for the data pass.
                meterCmd = classID + obis + "0300";
                m_protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                retData = m_protocol.Read();
                string[] arrary;
                if (retData == "" || retData == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    string arr = formatData.GetDetailData_DLMS(retData);
                    arrary = arr.Split('&');
                    // Rebuilds the columns before any data row is added, so the frame loop can
                    // index units and scales by column position.
                    CreatLoadCurveGrid(arrary);
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }



                //读取事件记录的命令
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int num = arrary.Length;
                // With "All data", the whole buffer is requested. Otherwise a selective request
                // with the two picker times is sent.
                if (rbAllData.Checked)
                    meterCmd =classID+obis+ "0200";//读取该事件记录所有的值command 2
                else
                {
                    int yearFrom = dtTimeFrom.Value.Year;
                    int monthFrom = dtTimeFrom.Value.Month;
                    int dayFrom = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0. After padding, "00" is replaced with "07", so
                    // Sunday is sent as "07" and Monday as "01".
                    string weekFrom = ((int)(dtTimeFrom.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year uses four hex digits, and month, day, hour and minute use two each. For
                    // example, 13:45 becomes "0D2D". Seconds and the remaining fields are sent as
                    // a fixed run of zeros.
                    string timeFrom = yearFrom.ToString("X4") + monthFrom.ToString("X2") + dayFrom.ToString("X2") + weekFrom + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    int yearTo = dtTimeTo.Value.Year;
                    int monthTo = dtTimeTo.Value.Month;
                    int dayTo = dtTimeTo.Value.Day;
                    string weekTo = ((int)(dtTimeTo.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string timeTo = yearTo.ToString("X4") + monthTo.ToString("X2") + dayTo.ToString("X2") + weekTo + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The fixed hex around the two times is passed through unchanged. Only the
                    // timeFrom and timeTo parts depend on the pickers.
                    string capt = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";

                    meterCmd =classID+ obis+"0201" + capt;//按时间范围读取该事件记录的值command 2
                }

                m_protocol.MeterCmd = meterCmd;
                Application.DoEvents();

                // The protocol's ReadLoadProfile updates bContinueRead through its ref parameter,
                // and the loop runs until that is false, a reply ends it, or Stop is pressed.
                bool bContinueRead = true;
                bool sendNRComm = false;
                int fNum = 1;//帧数
                stop = false;

                while (bContinueRead)
                {
                    Application.DoEvents();
                    // DoEvents just above lets a Stop click run its handler on this same UI
                    // thread, and this check then breaks out before the next frame is requested.
                    if (stop)
                    {
                        break;
                    }

                    // The first frame is sent as a plain request. Every later pass sets sendNRComm
                    // so the protocol asks for the next block.
                    if (fNum == 1)
                        sendNRComm = false;
                    else
                        sendNRComm = true;

                    //读取事件记录
                    retData = m_protocol.ReadLoadProfile(ref bContinueRead, sendNRComm);

                    // An empty reply is logged as a failure. The reply "0100" is logged as success
                    // and ends the read. In both cases, rows added by earlier frames stay in the
                    // grid.
                    if (retData == "" || retData == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else if (retData == "0100")
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // fNum tells DisplayLoadProfile whether this is the first frame, because only
                    // that frame carries the array header.
                    DisplayLoadProfile(retData, fNum);
                    fNum++;
                }

                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                // Runs on every exit path, including the early returns and any exception, so the
                // port is always closed and the button turned back on.
                m_protocol.ResetMeter();
                m_protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }


        private void DisplayLoadProfile(string data, int index)
        {
            string strData = "";
            // Only the first frame starts with an array type byte and a length, and these are
            // removed before decoding. Later frames are decoded as they arrive.
            if (index == 1)
            {
                // Reads the second byte as the element count. A count of 0 means an empty buffer,
                // so no rows are added.
                int lenth = Convert.ToInt16(data.Substring(2, 2), 16);

                if (lenth == 0)
                    return;

                // A length byte above 128 gives the number of length bytes that follow. For
                // "0182…", x is 2, so 4 + 4 = 8 hex characters are skipped. Otherwise only the
                // first 4 hex characters are skipped.
                if (lenth > 128)//如果长度超过128字节0x80
                {
                    int x = lenth - 128;
                    data = data.Substring(4 + x * 2);
                }
                else
                    data = data.Substring(4);        //跳过数组类型和长度
            }

            // The decoded text separates records with '&' and the values within a record with ';'.
            // Each record becomes one grid row.
            strData = formatData.GetDetailData_DLMS(data);
            string detailData = strData;
            string[] datastr;
            datastr = detailData.Split('&');//得到每项值

            int lineCount = 0;
            lineCount = 0;
            for (int i = 0; i < datastr.Length; i++)
            {
                // The count is taken before the add, so rows+1 is the new row's number, and
                // Rows[rows] below is the row just added.
                int rows = gridEventLog.Rows.Count;     //记录表中的总行数
                string adata = datastr[i];
                string[] datavalue;                        //每次记录的值
                datavalue = adata.Split(';');          //每次记录的值
                // Slot 0 holds the running row number, so the value for column k sits at k+1 and
                // uses units[k] and scales[k].
                string[] valuearray = new string[datavalue.Length + 1];
                for (int j = 0; j < datavalue.Length + 1; j++)
                {

                    if (j == 0)
                        valuearray[j] = (rows + 1).ToString();
                    else
                    {
                        // The unit saved for the column decides the formatting: date-time, raw
                        // text for status and version, a looked-up name for events, and scaled
                        // numbers for everything else.
                        if (units[j - 1] == "DateTime")
                        {
                            valuearray[j] = formatData.FormatDateTime(datavalue[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status") || units[j - 1] == "version")
                        {
                            valuearray[j] = datavalue[j - 1];
                        }
                        else  if (units[j - 1] == "Event")
                        {
                            // The event code is added to a language key. If the lookup returns an
                            // empty string, the raw code is shown instead.
                            valuearray[j] = lang.GetLanguage("TangentExcessEvent"+datavalue[j - 1]);
                            if (valuearray[j] == "")
                                valuearray[j] = datavalue[j - 1];
                        }
                        else
                        {
                            // Columns with no ProfileItems match have an empty unit and a scale of
                            // 0, so their values pass through unchanged.
                            valuearray[j] = GetProfileData(datavalue[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEventLog.Rows.Add(valuearray);

                // Moving the current cell to the new row keeps the latest record in view while
                // frames arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[rows].Cells[0];
            }
        }

        /// <summary>
        /// 根据script factor换算Profile generic的值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            // The value is multiplied by ten to the power of the scaler. For example, "125" with
            // scaler -1 gives "12.5", and "42" with scaler 2 gives "4200". With scaler 0 the text
            // is returned unchanged, so a non-integer value only throws when the scaler is
            // nonzero.
            string value = data;
            if (scaler != 0)//如果Script factor不是0，计算需要转换的值
            {
                value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return value;
        }
        /// <summary>
        /// 获取Event的描述
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetEventDescription(string code)
        {
            // The code is parsed as a decimal number and formatted as four hex digits, so "258"
            // becomes "0x0102". A value outside the UInt16 range throws.
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            // When no Event row matches, the formatted hex code is returned instead of a
            // description.
            if (dt.Rows.Count == 0)
                return code;
            else
                return dt.Rows[0]["Description"].ToString();
        }

        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clears the old columns and adds the index column first, so capture column i is grid
            // column i+1.
            gridEventLog.Columns.Clear();
            int num = arrary.Length;
            //******************定义和添加列头***************************************** 
            gridEventLog.Columns.Add("Index", "NO.");
            // An empty first entry means the meter reported no capture objects, so only the index
            // column is left.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < num; i++)
            {
                string a1 = "";
                string aCol = arrary[i];
                //*************解析捕获对象抬头格式(ClassID;OBIS;Attribute;DataIndex;)*******

                string[] array;
                // Each entry is split into class ID, OBIS as twelve hex characters, and attribute.
                // Fewer than three fields throws.
                array = aCol.Split(';');//捕获对象抬头

                string classid = array[0];//捕获对象的ClassID
                string baseobis = array[1];

                //对OBIS进行转换
                string obis = "";
                // Each byte pair is turned into decimal. A dash follows the first, a colon the
                // second, and dots the rest. For example, "0102030405FF" becomes "1-2:3.4.5.255."
                // before the trailing dot is removed.
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            obis += Convert.ToByte(baseobis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            obis += Convert.ToByte(baseobis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            obis += Convert.ToByte(baseobis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }

                obis = obis.Substring(0,obis.Length-1);//捕获对象的OBIS
                string certain_Feature = array[2];//捕获对象的Certain feature：如果Certain feature有“00”,该值为零
                string sql1 = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ProfileItems is matched on class, OBIS and attribute. When no row matches, the
                // header is the OBIS text, with an empty unit and a scale of 0.
                sql1 = string.Format(sql1, classid.Replace("'", "''"), obis, certain_Feature.Replace("'", "''"));
                DataTable myProfileItem = database.GetTable(sql1);
                // Only the first matching row is used.
                if (myProfileItem.Rows.Count != 0)
                {
                    string unit = myProfileItem.Rows[0]["Unit"].ToString();
                    string name = lang.GetLanguage("proFileItem" + myProfileItem.Rows[0]["Item"].ToString());
                    // Date-time, status, event, version and empty or "null" units get a bare
                    // header. Other units are shown in brackets after the name.
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version")
                        a1 = name;
                    else
                        a1 = name + "(" + unit + ")";

                    //保存单位
                    units[i] = myProfileItem.Rows[0]["Unit"].ToString();
                    //保存scale
                    scales[i] = Convert.ToInt16(myProfileItem.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    a1 = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // The column names "Columns1", "Columns2" and so on follow the capture order,
                // which DisplayLoadProfile depends on.
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), a1);
            }
        }

        //编程
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The same settings and protocol setup as the read handler. Both must stay in step so
            // reads and writes reach the same meter.
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));

            int sleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol m_protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            m_protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string meterno = iniFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");//主站地址
            string meterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            m_protocol.SetCom(port, baud);
            m_protocol.SetPara((priAddr).PadLeft(2, '0'), (meterAddr).PadLeft(2, '0'), meterno);
            m_protocol.Password = password;
            m_protocol.HLSkey = null;
            m_protocol.SleeppingTime = sleeppingTime;
            m_protocol.WaittingTime = waittingTime;
            string errCode = "";
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // A handshake failure shows the error dialog and returns. The finally block still
                // closes the port.
                if (!m_protocol.ShakingHand(ref errCode))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string retData = string.Empty;
                string meterCmd = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;

                // The loop has a single pass, and case 0 is the only command.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    bool WriteResult;

                    switch (i)//根据command定义对应write方法
                    {
                        case 0://复位
                            // The command uses the same class and OBIS prefix as the reads, with
                            // its own suffix.
                            meterCmd = "0007"+format.OBISToString("0.0.99.98.8.255")+ "0100";
                            ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "Event reset......");
                            // The value put in classID here is what is sent as WriteData below.
                            classID = "0F00";
                            // This value is passed to the protocol with the command. The config
                            // export records the same 2 as its type field.
                            m_protocol.WriteOrAction = 2;
                            break;
                    }

                    m_protocol.MeterCmd = meterCmd;
                    m_protocol.WriteData = classID;

                    // A failed write is only logged in red. No dialog is shown and no retry is
                    // made.
                    WriteResult = m_protocol.Write();
                    if (!WriteResult)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m_protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                m_protocol.ResetMeter();
                m_protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        //导出Log
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;


                // Exports what the grid currently shows, so a read has to finish first for there
                // to be rows.
                ExportFileTool.SaveToExcel(gridEventLog);


                
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        //导出配置文件
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList SaveData = new ArrayList();
                string classID = string.Empty;
                string obis = string.Empty;
                string attrID = string.Empty;
                // The first line is the form's title with "#" in front. Each command then adds one
                // line.
                SaveData.Add("#" + this.Text);

                string strItemName = "";
                int wtype = 0;

                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    wtype = 1;
                    switch (i)//根据command定义对应write方法
                    {
                        case 0://复位
                            // This builds the same command string and data as the reset in
                            // btnWriteMeter_Click. If one changes, the other must change with it,
                            // or the exported file will not match what the button sends.
                            obis = "0007" + format.OBISToString("0.0.99.98.8.255") + "0100";
                            attrID = "0F00";
                            wtype = 2;//复位动作
                            strItemName = this.Text;
                            break;
                    }
                    // Line layout: "#*" then command, data, item name and type, separated by '*'.
                    SaveData.Add("#*" + obis + "*" + attrID + "*" + strItemName + "*" + wtype);
                }
                CfgFile cfg = new CfgFile();
                cfg.Save(SaveData);

            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // This only sets the flag. The read loop or the write loop sees it at its next check,
            // so the current request still completes.
            stop = true;
        }
    }
}
