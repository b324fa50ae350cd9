/*
 * Reads a table of time-stamped records from a meter over a DLMS serial link, shows it in a grid,
 * and can either send one fixed write to the meter or save that write as a config line. The read
 * handler shakes hands and then reads three values in order: entries in use, profile entries, and
 * the list of captured columns. It then pulls the record buffer in chunks until the meter reports
 * no more or the user presses Stop. CreatLoadCurveGrid builds the grid columns and fills the
 * shared units and scales arrays, which DisplayLoadProfile uses to format each cell, so the column
 * read must come before any data. Each meter handler resets the meter, closes the port and
 * restores the cursor and button in its finally block, and all progress is written to the owning
 * window's log.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Protocol;
using IniFiles;
using Database;
using ELVERIX.Properties;

namespace ELVERIX.SYVIZA
{
    /// <summary>
    /// 时间修改事件日志
    /// </summary>
    public class TimeChangeEvent : Form
    {
        /// <summary>
        /// Held as a plain Form; every use casts it back to Main_SYVIZA to write the progress
        /// log, so the constructor's parameter type is what keeps those casts valid.
        /// </summary>
        private System.Windows.Forms.Form main;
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
        /// <summary>
        /// Supplies the translated UI and log texts; a key with no translation can come back empty,
        /// which the Event branch of DisplayLoadProfile checks for.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        //消息提示框
        private MyDlg dlg = new MyDlg();
        //停止读取
        private bool stop = false;
        /// <summary>
        /// Used for the ProfileItems lookup that names the columns and for the Event table lookup.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";

        /// <summary>
        /// Used by DisplayLoadProfile to decode reply chunks and format date-time cells.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Holds the unit text for each captured column; CreatLoadCurveGrid writes slot i for
        /// captured column i, and DisplayLoadProfile reads it for grid cell i+1.
        /// </summary>
        private string[] units = new string[30];
        /// <summary>
        /// Holds the power-of-ten scaler for each captured column, indexed like units; 0 means the
        /// value is shown as received.
        /// </summary>
        private int[] scales = new int[30];
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread and canwrite only set the buttons' initial Enabled state; InitializeComponent
        /// creates btnWriteMeter hidden, so canwrite has no visible effect while it stays hidden.
        /// </summary>
        public TimeChangeEvent(Main_SYVIZA m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        //获取当前语言
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("TimeChangeEvent");
            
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

        /// <summary>
        /// 参数设置界面---OnLoad
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MDPara_Load(object sender, EventArgs e)
        {
            // Runs on Load, after InitializeComponent, so the translated texts replace the
            // designer defaults; the two record labels set here are later reused as log prefixes
            // by the read handler.
            GetLocalLanguage();
        }
        /// <summary>
        /// 读取表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //读取通讯参数
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the startup folder, and each missing key falls back to
            // the default given, e.g. BaudRate 1200; a non-numeric value makes Convert throw here,
            // before the try block, so its finally does not run.
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ifile.ReadStrValue("COM", "COM", "COM1");          //通讯口
            int baudrate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));     //波特率
            int sleepingTime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));     //客户端请求间隔
            int waitTime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));     //等待时间
            uint loops = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));    //调试次数
            this.stop = false;

            //通信类
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));  //RS485控制
            string meterNo = ifile.ReadStrValue("Config", "MeterNo", "");    //表地址
            string priAddress = ifile.ReadStrValue("Config", "PriAddr", "17");    //表地址
            string meterAddr = ifile.ReadStrValue("Config", "MeterAddr", "");//用户地址
            string password = ifile.ReadStrValue("Config", "Password", "");    //用户密码

            //设置表参数以及端口参数
            protocol.SetCom(port, baudrate);
            // PadLeft turns a one-digit address such as "5" into "05"; values of two or more
            // characters pass through unchanged.
            protocol.SetPara(priAddress.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waitTime;

            string recDLMSLayer = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // DoEvents is called during the read and lets clicks through, so disabling the
                // button keeps a second read from starting while this one runs.
                btnReadMeter.Enabled = false;

                //应用层握手
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the text in recDLMSLayer is also shown in a dialog, and the
                // return still passes through the finally block.
                if (!protocol.ShakingHand(ref recDLMSLayer))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(recDLMSLayer));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string dataRet = string.Empty;
                string meterCmd = string.Empty;
                string blockReq = string.Empty;

                blockReq = "0007";
                // Every read below uses the command blockReq + strObis + a two-byte suffix, and
                // only the suffix changes from one read to the next.
                string strObis = format.OBISToString("0.0.99.98.13.255");

                #region Used record
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                meterCmd = blockReq + strObis + "0700";
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                dataRet = protocol.Read();

                // An empty or null reply aborts the whole read, leaving any values already placed
                // in the text boxes as they are.
                if (dataRet == "" || dataRet == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // GetDetailData_DLMS turns the raw reply into the display text put in the box.
                txtUsedRecord.Text = format.GetDetailData_DLMS(dataRet);
                #endregion

                #region Max record
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                meterCmd = blockReq + strObis + "0800";
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                dataRet = protocol.Read();

                if (dataRet == "" || dataRet == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = format.GetDetailData_DLMS(dataRet);
                #endregion

                #region Channel
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                meterCmd = blockReq + strObis + "0300";
                protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                dataRet = protocol.Read();

                if (dataRet == "" || dataRet == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded column list is split on '&' into one entry per captured column, each
                // of the form classID;obisHex;attr, and this must be done before any data is read
                // because it fills units and scales.
                dataRet = format.GetDetailData_DLMS(dataRet);
                string recData = dataRet;
                string[] lines = recData.Split('&');
                CreatLoadCurveGrid(lines);
                #endregion

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                #region Read data from meter
                int length = lines.Length;
                // The All data option reads the whole buffer with no filter; otherwise a range
                // request is built from the two date pickers.
                if (rbAllData.Checked)
                    meterCmd = blockReq + strObis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int mon = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek runs from 0 for Sunday to 6 for Saturday, and PadLeft gives "00"
                    // to "06"; Replace only affects "00", so Sunday is sent as "07" and Monday as
                    // "01".
                    string dayOfweek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    // For example, 14:30 on 5 March 2024 (a Tuesday) gives "07E8" "03" "05" "02"
                    // "0E" "1E" followed by ten zero characters, so the seconds and the remaining
                    // fields are always sent as zero.
                    string from = year.ToString("X4") + mon.ToString("X2") + day.ToString("X2") + dayOfweek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    mon = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dayOfweek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    string to = year.ToString("X4") + mon.ToString("X2") + day.ToString("X2") + dayOfweek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The from and to values are placed between fixed hex text, and the to time is
                    // used as picked, with no check that it comes after from.
                    string limit = "010204020412000809060000010000FF0F02120000090C" + from + "090C" + to + "0100";
                    meterCmd = blockReq + strObis + "0201" + limit;
                }

                protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                // bMore is passed by reference to ReadLoadProfile, and the loop ends once that
                // call leaves it false; iRecNo counts chunks, starting at 1.
                bool bMore = true;
                bool bNeedReq = false;
                int iRecNo = 1;
                this.stop = false;
                while (bMore)
                {
                    // DoEvents lets a Stop click run and set stop before the next request;
                    // breaking out still logs Success and passes through the finally block.
                    Application.DoEvents();
                    if (stop)
                        break;

                    //判断是否需同服务器继续请求
                    if (iRecNo == 1)
                        bNeedReq = false;
                    else
                        bNeedReq = true;

                    // The first call sends the request already placed in MeterCmd, and every later
                    // call passes true to ask for the next block.
                    dataRet = protocol.ReadLoadProfile(ref bMore, bNeedReq);
                    // An empty reply aborts with a failure message, and a reply of "0100" is taken
                    // as the end of the data and logged as Success.
                    if (dataRet == "" || dataRet == null)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else if (dataRet == "0100")
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // The chunk number tells DisplayLoadProfile whether the leading header bytes
                    // must be stripped.
                    DisplayLoadProfile(dataRet, iRecNo);
                    iRecNo = iRecNo + 1;
                }
                #endregion

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Because this sits in finally, the meter is reset and the port closed on every
                // return above, including a failed handshake or an empty reply.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// 显示所有负荷数据
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data, int index)
        {
            string recData = "";
            // Only the first chunk starts with header bytes. The byte at characters 2–3 is read as
            // hex, and 0 means there are no rows. Above 128, a further length−128 bytes are
            // skipped too: "0182…" gives 130, num 2, Substring(8). At or below 128, e.g. "0105…",
            // only the first four characters are dropped.
            if (index == 1)
            {
                int length = Convert.ToInt16(data.Substring(2, 2), 16);
                if (length == 0) return;
                if (length > 128)
                {
                    int num = length - 128;
                    data = data.Substring(4 + num * 2);
                }
                else
                    data = data.Substring(4);
            }
            recData = formatData.GetDetailData_DLMS(data);
            string recData1 = recData;
            // Records in the decoded text are separated by '&', and the fields within a record by
            // ';'.
            string[] lines = recData1.Split('&');
            for (int j = 0; j < lines.Length; j++)
            {
                // index1 is the row count before the add, so the serial number is index1+1 and
                // index1 is the new row's index; numbering continues across chunks.
                int index1 = gridEventLog.Rows.Count;
                string record = lines[j];

                string recordData = record;
                string[] Items = recordData.Split(';');

                // Cell 0 holds the serial number, so field k−1 goes into cell k and is formatted
                // with units[k−1] and scales[k−1].
                string[] strDisplayData = new string[Items.Length + 1];
                for (int k = 0; k < Items.Length + 1; k++)
                {
                    if (k == 0)
                        strDisplayData[k] = (index1 + 1).ToString();  //显示序号
                    else
                    {
                        //根据不同单位显示不同数据
                        if (units[k - 1] == "DateTime")
                        {
                            strDisplayData[k] = formatData.FormatDateTime(Items[k - 1], true,false);
                        }
                        else if (units[k - 1].Contains("Status") || units[k - 1] == "version")
                        {
                            strDisplayData[k] = Items[k - 1];
                        }
                        else if (units[k - 1] == "Event")
                        {
                            // The raw event value is looked up under a key such as
                            // "TimeChangeEvent3", and the raw value is shown when the translation
                            // is empty.
                            strDisplayData[k] = lang.GetLanguage("TimeChangeEvent" + Items[k - 1]);
                            if (strDisplayData[k] == "")
                                strDisplayData[k] = Items[k - 1];
                        }
                        else if (units[k - 1] == "Channel")
                        {
                            // The field is parsed as a 16-bit number before being mapped to a link
                            // name.
                            strDisplayData[k] = GetChannel(Convert.ToInt16(Items[k - 1]));
                        }
                        else
                        {
                            // Any other unit goes through the scaler, so the unit text itself is
                            // not shown in the cell.
                            strDisplayData[k] = GetProfileData(Items[k - 1], scales[k - 1], units[k - 1]);
                        }
                    }
                }
                //在表格中显示负荷数据
                gridEventLog.Rows.Add(strDisplayData);
                // Moving the current cell to the new row makes the grid follow the newest record
                // as chunks arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[index1].Cells[0];
            }
        }
        /// <summary>
        /// Codes 1 to 4 map to link names; any other value, e.g. 7, is shown as its decimal number.
        /// </summary>
        private string GetChannel(int v)
        {
            string ch = v.ToString();
            switch (v)
            {
                case 1:
                    ch = "RS485";
                    break;
                case 2:
                    ch = "Optical";
                    break;
                case 3:
                    ch = "PLC";
                    break;
                case 4:
                    ch = "GPRS";
                    break;
            }
            return ch;
        }
        private string GetProfileData(string data, int scaler, string unit)
        {
            string strDisplayData = data;
            // With a non-zero scaler the field is parsed as a whole number and multiplied by
            // 10^scaler: "1234" with −2 gives 12.34, and with 1 gives 12340. With 0 the text is
            // returned untouched, so a non-numeric field only passes when the scaler is zero.
            if (scaler != 0)
            {
                strDisplayData = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return strDisplayData;
        }
        /// <summary>
        /// 获取事件对应描述
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetEventDescription(string code)
        {
            // The decimal code becomes "0x" plus four uppercase hex digits, e.g. "26" gives
            // "0x001A", and is matched against EventCode; with no match that hex text is returned,
            // otherwise the first row's Description.
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dtEvent = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));

            if (dtEvent.Rows.Count == 0)
                return code;

            return dtEvent.Rows[0]["Description"].ToString();
        }
        /// <summary>
        /// 生成负荷数据表格
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Clearing first means each read rebuilds the columns from the meter's current list,
            // and the "NO." serial column always comes first.
            gridEventLog.Columns.Clear();
            //生成表格
            int lines = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");

            // An empty first entry leaves only the serial column, and units and scales keep
            // whatever a previous read stored.
            if (arrary[0] == "")
                return;
            for (int i = 0; i < lines; i++)
            {
                string columnname = "";
                string recData = arrary[i];

                string recordData = recData;
                string[] strsplit;

                strsplit = recordData.Split(';');
                string classID = strsplit[0];
                string obis = strsplit[1];
                //根据OBIS字符串转换成OBIS
                string strResult = "";
                // Turns twelve hex characters into six decimal parts with the separators "-", ":"
                // and then "."; e.g. "0100010800FF" becomes "1-0:1.8.0.255." and the trailing dot
                // is removed below.
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            strResult = strResult + Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            strResult = strResult + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            strResult = strResult + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }

                obis = strResult.Substring(0, strResult.Length - 1);
                string attr = strsplit[2];

                //根据ClassID,OBIS和attr查询Profile参数
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes in classID and attr are doubled before they go into the SQL text; obis
                // needs no doubling because it now holds only digits and separators.
                strSql = string.Format(strSql, classID.Replace("'", "''"), obis, attr.Replace("'", "''"));
                DataTable dtRecParm = database.GetTable(strSql);
                if (dtRecParm.Rows.Count != 0)
                {
                    string unit = dtRecParm.Rows[0]["Unit"].ToString();
                    string itemID = lang.GetLanguage("proFileItem" + dtRecParm.Rows[0]["Item"].ToString());
                    // Units that name a kind of value rather than a measurement are kept out of
                    // the header, so only real units add a suffix, e.g. a unit "kWh" gives
                    // "Name(kWh)".
                    if (unit == "null" || unit == "" || unit=="DateTime" || unit.Contains("Status") || unit=="Event" || unit=="version" || unit=="Channel")
                        columnname = itemID;
                    else
                        columnname = itemID + "(" + unit + ")";

                    // Set from the table here; unknown columns get an empty unit and a scale of 0,
                    // meaning no scaling.
                    units[i] = dtRecParm.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws if the Scaler value is empty or non-numeric, which
                    // ends the read through the handler's finally block.
                    scales[i] = Convert.ToInt16(dtRecParm.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no matching table row the header shows the dotted OBIS text, and the
                    // column is displayed unscaled.
                    columnname = obis;
                    units[i] = "";
                    scales[i] = 0;
                }

                // Columns are named "Columns1", "Columns2" and so on, so grid column i+1 lines up
                // with units[i] and scales[i].
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), columnname);
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //读取通讯参数
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            // Uses the same sys.cfg settings and defaults as the read handler, with the same
            // throw-before-try behaviour for non-numeric values.
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ifile.ReadStrValue("COM", "COM", "COM1");          //通讯口
            int baudrate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));     //波特率
            int sleepingTime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));     //客户端请求间隔
            int waitTime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));     //等待时间
            uint loops = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));    //调试次数
            this.stop = false;

            //通信类
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));  //RS485控制
            string meterNo = ifile.ReadStrValue("Config", "MeterNo", "");    //表地址
            string priAddress = ifile.ReadStrValue("Config", "PriAddr", "17");    //表地址
            string meterAddr = ifile.ReadStrValue("Config", "MeterAddr", "");//用户地址
            string password = ifile.ReadStrValue("Config", "Password", "");    //用户密码

            //设置表参数以及端口参数
            protocol.SetCom(port, baudrate);
            protocol.SetPara(priAddress.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waitTime;

            string recDLMSLayer = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Disabled for the duration of the write, because DoEvents below lets further
                // clicks through.
                btnWriteMeter.Enabled = false;

                //应用层握手
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref recDLMSLayer))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(recDLMSLayer));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string dataRet = string.Empty;
                string meterCmd = string.Empty;
                string writeData = string.Empty;
                //条数
                for (int j = 0; j < 1; j++)
                {
                    Application.DoEvents();
                    // stop was cleared just above, so only a Stop click processed by the preceding
                    // DoEvents can cancel the write, and that return still runs finally.
                    if (stop) return;

                    bool ret;
                    switch (j)
                    {
                        case 0:
                            // Uses the same OBIS string as the reads, with its own suffix; the
                            // payload and the WriteOrAction value are handed to protocol
                            // unchanged.
                            meterCmd = "0007" + format.OBISToString("0.0.99.98.13.255") + "0100";
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "Event reset......");
                            writeData = "0F00";
                            protocol.WriteOrAction = 2;
                            break;
                    }

                    protocol.MeterCmd = meterCmd;
                    protocol.WriteData = writeData;
                    Application.DoEvents();
                    ret = protocol.Write();
                    // A failed write is logged but does not return early, so control flows on to
                    // the finally block as it does after a success.
                    if (!ret)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    Application.DoEvents();
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Exports the grid as currently displayed, with the translated headers and
                // formatted cells, and the cursor is restored even if the export throws.
                ExportFileTool.SaveToExcel(gridEventLog);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// 导出配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                //保存时，文件里记录数据
                ArrayList arySave = new ArrayList();
                string dataRet = string.Empty;
                string meterCmd = string.Empty;
                string writeData = string.Empty;
                //标头
                arySave.Add("#" + this.Text);

                string classname = "";
                //条数
                for (int j = 0; j < 1; j++)
                {
                    Application.DoEvents();
                    string mt = "1";
                    switch (j)
                    {
                        case 0:
                            meterCmd = "0007" + format.OBISToString("0.0.99.98.13.255") + "0100";
                            writeData = "0F00";
                            mt = "2";
                            classname = this.Text;
                            break;
                    }

                    // Each entry becomes one line such as "#*<command>*0F00*<title>*2", where the
                    // last field is the same value the write handler puts in WriteOrAction.
                    arySave.Add("#*" + meterCmd + "*" + writeData + "*" + classname + "*" + mt);
                }

                //存储文件
                CfgFile cf = new CfgFile();
                // The collected lines are handed to CfgFile.Save as a single list.
                cf.Save(arySave);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the read loop and the write loop see it after their DoEvents
            // calls.
            this.stop = true;
        }

        protected override void Dispose(bool disposing)
        {
            // components is null unless designer components were added, in which case they are
            // released along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a top button bar over a tab holding a filter strip and a read-only grid with no
        /// user-added rows. All data is selected by default, and the write and export-config
        /// buttons are created hidden. Load is wired to MDPara_Load, which applies the translated
        /// texts.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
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
            alternatingStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridEventLog.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.gridEventLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEventLog.BackgroundColor = System.Drawing.Color.White;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("Calibri", 9F);
            headerStyle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            headerStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = headerStyle;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.Location = new System.Drawing.Point(3, 46);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Calibri", 9F);
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.gridEventLog.RowHeadersVisible = false;
            rowsStyle.Font = new System.Drawing.Font("Calibri", 9F);
            rowsStyle.ForeColor = System.Drawing.Color.Black;
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = rowsStyle;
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
            this.rbSelectTime.Location = new System.Drawing.Point(108, 11);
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
            this.btnStop.Image = Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(221, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 97;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(454, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 96;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = Resources.excel;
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
            this.btnWriteMeter.Image = Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(351, 6);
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
            this.btnReadMeter.Image = Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // TimeChangeEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "TimeChangeEvent";
            this.Text = "Time Change Event";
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
