/*
 * Reads a meter's power-quality event profile over DLMS and shows it in a grid, and can also reset
 * that profile or export the reset command to a configuration file. The read button opens the
 * serial link using settings from sys.cfg and shakes hands. It then reads entries in use, profile
 * entries and capture objects of the class 7 object 0.0.99.98.9.255, and finally fetches its
 * buffer block by block. CreatLoadCurveGrid builds the columns and fills the units and scales
 * arrays, and DisplayLoadProfile uses them to format every cell of each block, so the capture
 * objects must be read before the buffer. The handlers share the busy and stop fields: busy blocks
 * a second read or write while Application.DoEvents keeps the form responsive, and stop lets the
 * stop button end a running loop.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Protocol;
using IniFiles;
using Database;
using System.Collections;

namespace ELVERIX.ALVOVIA
{
    public partial class PowerQualityEvent : Form
    {
        /// <summary>
        /// Supplies captions and log texts by key; the event column falls back to the raw code when
        /// its lookup yields an empty string.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Set by btnStop_Click and polled between buffer blocks and between reset steps; each read
        /// or write clears it before starting.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// True while a read or write owns the serial link. Both handlers return at once when it is
        /// set, because DoEvents can let a second click through mid-transfer. Their finally blocks
        /// clear it.
        /// </summary>
        private bool busy = false;
        private string _metertype = "";
        /// <summary>
        /// Second FormatData instance, used by DisplayLoadProfile for the DLMS decode and the
        /// date-time cells.
        /// </summary>
        FormatData formatData = new FormatData();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Unit text of each capture object in capture order, filled by CreatLoadCurveGrid. Grid
        /// column j (after the NO. column) reads entry j-1. Sized for 30 capture objects.
        /// </summary>
        string[] units = new string[30];
        /// <summary>
        /// Power-of-ten scaler of each capture object, in the same order as units; 0 leaves the
        /// value as read.
        /// </summary>
        int[] scales = new int[30];

        /// <summary>
        /// Keeps the owning window so the handlers can cast it back to Main_ALVOVIA and write log
        /// lines; canread and canwrite only enable the read and reset buttons.
        /// </summary>
        public PowerQualityEvent(Main_ALVOVIA m, bool canread, bool canwrite)
        {
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer captions with translated texts; it runs from the Load handler, so
        /// the translations override the designer defaults.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            this.Text = lang.GetLanguage("PowerQualityEvent");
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

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // Wrapping plus this row auto-size mode lets the multi-line texts from
            // GetPowerQualityStatus show in full, without sizing rows to their headers.
            dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.AutoSizeRowsMode =
     DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        /// <summary>
        /// Sends four requests in a fixed order on one connection and logs each to the main window.
        /// Any failure returns early, and the finally block still resets the meter and closes the
        /// port.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Connection settings come from sys.cfg beside the executable, and each key has a
            // default; with no COM section the link is COM1 at 1200 baud.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint tryLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol i_protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            i_protocol.RS485 =Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string PriWord = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterWord = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            i_protocol.SetCom(com, baud);
            // Both addresses are left-padded to two characters, so a PriAddr of 7 is sent as 07.
            i_protocol.SetPara(PriWord.PadLeft(2, '0'), MeterWord.PadLeft(2, '0'), meterno);
            i_protocol.Password = password;
            i_protocol.HLSkey = null;
            i_protocol.SleeppingTime = SleeppingTime;
            i_protocol.WaittingTime = WaittingTime;

            string errDesp = "";
            FormatData format = new FormatData();
            try
            {
                // busy is set inside the try, so the finally block always clears it.
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                // Shaking Hand
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake must succeed before any request. On failure the reason is logged
                // and shown in a dialog, and the finally block still closes the link.
                if (!i_protocol.ShakingHand(ref errDesp))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(i_protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errDesp));
                    return;
                }
                else
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string returndata = string.Empty;
                string meterCmd = string.Empty;
                string classID = string.Empty;
                string obis = string.Empty;
                string attributeVaule = string.Empty;

                // Every request addresses class 7 at this OBIS. meterCmd is the class ID, the OBIS
                // bytes, the attribute index and one more byte: 00 for a plain get, 01 when an
                // access selector follows.
                classID = "0007";
                obis = format.OBISToString("0.0.99.98.9.255");
                //atrributes={ logical_name, buffer, capture_objects, capture_period, sort_method, 
                //sort_selected_obj, entries_in_use, profile_entries }


                //----------------------------------------------
                //entries_in_use 
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Attribute 7, entries_in_use, shown as the number of stored records.
                meterCmd = classID + obis + "0700";
                i_protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                returndata = i_protocol.Read();
                // An empty or null reply counts as failure; the logged reason comes from
                // ReturnErrorInfo.
                if (returndata == "" || returndata == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(i_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                txtUsedRecord.Text = format.GetDetailData_DLMS(returndata);

  
                //----------------------------------------------
                //profile_entries

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                // Attribute 8, profile_entries, shown as the capacity of the buffer.
                meterCmd = classID + obis + "0800";
                i_protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                returndata = i_protocol.Read();
                if (returndata == "" || returndata == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(i_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = format.GetDetailData_DLMS(returndata);

                //----------------------------------------------
                //capture_objects
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Attribute 3, capture_objects, decodes into one '&'-separated item per column;
                // each item holds the class ID, OBIS and attribute separated by ';'.
                meterCmd = classID + obis + "0300";
                i_protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                returndata = i_protocol.Read();
                if (returndata == "" || returndata == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(i_protocol.ReturnErrorInfo) + ")\r");
                    return;
                }

                returndata = format.GetDetailData_DLMS(returndata);

                // 根据CaptureObject定义的内容构造gridview表格
                string strCaptureObject = returndata;
                string[] strChArray = strCaptureObject.Split('&');
                // Columns, units and scales must be rebuilt here before any buffer block is shown,
                // because DisplayLoadProfile formats cells by column position.
                CreatLoadCurveGrid(strChArray);
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                //----------------------------------------------
                //buffer
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int columncount = strChArray.Length;

                // All data reads attribute 2 whole; otherwise attribute 2 is read with selective
                // access by time range.
                if (rbAllData.Checked)
                    meterCmd = classID + obis + "0200";
                else
                {                           
                    int year, month, day;
                    string strDayofWeek;
                    year = dtTimeFrom.Value.Year;
                    month = dtTimeFrom.Value.Month;
                    day = dtTimeFrom.Value.Day;
                    //转换星期几（0至6，0表示周日）：7表示周日，1至6表示周一到周六
                    strDayofWeek = ((int)(dtTimeFrom.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Builds a 12-byte DLMS date-time in hex. It holds a four-digit year, then
                    // month, day, weekday, hour and minute, then five zero bytes for seconds,
                    // hundredths, deviation and status. For example, 14:30 contributes 0E1E, and
                    // only minute resolution is sent.
                    string FromTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + strDayofWeek + dtTimeFrom.Value.Hour.ToString("X2") 
                        + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";


                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    //转换星期几（0至6，0表示周日）：7表示周日，1至6表示周一到周六
                    strDayofWeek = ((int)(dtTimeTo.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string ToTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + strDayofWeek + dtTimeTo.Value.Hour.ToString("X2") 
                        + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";                    

                    // Range descriptor (selector 01) whose restricting object is the clock: class
                    // 8 at 0.0.1.0.0.255, attribute 2. The from and to date-times follow as
                    // 12-byte octet strings (090C), then an empty array (0100) that selects all
                    // columns.
                    string strData = "010204020412000809060000010000FF0F02120000090C" + FromTime + "090C" + ToTime + "0100";
                    meterCmd = classID + obis + "0201" + strData;
                }

                i_protocol.MeterCmd = meterCmd;
                Application.DoEvents();
                // ReadLoadProfile updates isLastByte by reference, and the loop continues while it
                // stays true. The first request goes out as a normal get and every later one as a
                // block request, tracked by blockIndex.
                bool isLastByte = true;
                bool isNeedBlock = false;
                int blockIndex = 1;
                stop = false;
                while (isLastByte)
                {
                    Application.DoEvents();
                    // The stop click can only take effect here because the DoEvents call above
                    // lets it run.
                    if (stop) break;
                    if (blockIndex == 1)
                        isNeedBlock = false;
                    else
                        isNeedBlock = true;
                    returndata = i_protocol.ReadLoadProfile(ref isLastByte, isNeedBlock);

                    if (returndata == "" || returndata == null)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(i_protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of 0100 is an empty array, meaning no records, so the read ends as a
                    // success.
                    if (returndata == "0100")
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // blockIndex tells DisplayLoadProfile whether to strip the array header, which
                    // only the first block carries.
                    DisplayLoadProfile(returndata, blockIndex);
                    blockIndex++;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit, including the early returns after failures.
                i_protocol.ResetMeter();
                i_protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }		
        }

        //显示负荷数据
        private void DisplayLoadProfile(string data, int index)
        {
            // Decodes one buffer block and appends one grid row per record, formatting each field
            // by the unit and scaler stored for its column.
            string result = "";
            if (index == 1)  // 第1块查找Data
            {
                // In the first block the second byte is the array length. Zero means no records.
                // Above 128, the excess gives how many length bytes follow: hex 82 means 2, so
                // 2+4+2 = 8 characters are dropped. Otherwise the first four characters are
                // dropped.
                int seqLength = Convert.ToInt16(data.Substring(2, 2), 16);
                if (seqLength == 0) 
                    return; // 没有分块起始信息                
                else if (seqLength > 128)
                {
                    int mLength = seqLength - 128;
                    data = data.Substring((2 + mLength * 2) + 2);
                }
                else
                {
                    data=data.Substring(4);
                }
            }
            // The decoder output separates records with '&' and fields with ';'.
            result = formatData.GetDetailData_DLMS(data);

            string strHead;
            string[] strRowArray = result.Split('&');
            string[] strColumnArray;

            for (int row = 0; row < strRowArray.Length; row++)
            {
                // The row count is taken before each add, so the NO. column numbers rows 1, 2, 3
                // and so on across all blocks.
                int rowcount = dataGridView1.Rows.Count;
                strHead = strRowArray[row];
                strColumnArray = strHead.Split(';');
                string[] strColumns = new string[strColumnArray.Length + 1];
                for (int j = 0; j < strColumnArray.Length + 1; j++)
                {
                    if (j == 0)
                        strColumns[j] = (rowcount + 1).ToString();
                    else
                    {
                        // The column's unit picks the formatting. Status_2 is tested before the
                        // broader Contains("Status") check so that it gets its own decoder.
                        if (units[j - 1] == "DateTime")
                        {
                            strColumns[j] = formatData.FormatDateTime(strColumnArray[j - 1], true, false);
                            continue;
                        }
                        if (units[j - 1] == "Status_2")
                        {
                            strColumns[j] = format.GetStatus2Explain(Convert.ToUInt16(strColumnArray[j - 1]));
                            continue;
                        }
                        if (units[j - 1].Contains("Status")|| units[j - 1]=="version")
                        {
                            strColumns[j] = GetPowerQualityStatus(strColumnArray[j - 1]);
                            continue;
                        }
                        if (units[j - 1] == "Event")
                        {
                            // Event codes map to translation keys such as PowerQualityEvent3; a
                            // code with no translation is shown as is.
                            strColumns[j] = lang.GetLanguage("PowerQualityEvent"+strColumnArray[j - 1]);
                            if (strColumns[j] == "")
                                strColumns[j] = strColumnArray[j - 1];
                            continue;
                        }
                        // Every other column is a number scaled by its column's scaler.
                        strColumns[j] = GetProfileData(strColumnArray[j - 1], scales[j - 1], units[j - 1]);
                    }
                }
                dataGridView1.Rows.Add(strColumns);
                // Moving the current cell to the new row keeps the latest record in view.
                dataGridView1.CurrentCell = dataGridView1.Rows[rowcount].Cells[0];
            }
        }

        private string GetPowerQualityStatus(string s)
        {
            // Turns a decimal status byte into one translated line per set bit. Bits 0x01, 0x08,
            // 0x10, 0x20, 0x40 and 0x80 map to PowerQualityEvent1 to 6, while 0x02 and 0x04 add
            // nothing. For example, 9 gives events 1 and 2 on two lines; zero returns "null"; text
            // outside 0 to 255 makes Convert.ToByte throw.
            byte sByte=Convert.ToByte(s);
            if (sByte == 0)
            {
                return "null";
            }
            else
            {
                string result = "";
                if ((sByte & 0x01) == 0x01)
                    result = result + lang.GetLanguage("PowerQualityEvent1") + "\n";
                if ((sByte & 0x08) == 0x08)
                    result = result + lang.GetLanguage("PowerQualityEvent2") + "\n";
                if ((sByte & 0x10) == 0x10)
                    result = result + lang.GetLanguage("PowerQualityEvent3") + "\n";
                if ((sByte & 0x20) == 0x20)
                    result = result + lang.GetLanguage("PowerQualityEvent4") + "\n";
                if ((sByte & 0x40) == 0x40)
                    result = result + lang.GetLanguage("PowerQualityEvent5") + "\n";
                if ((sByte & 0x80) == 0x80)
                    result = result + lang.GetLanguage("PowerQualityEvent6") + "\n";
                // Drops the trailing newline; a value with only bits 0x02 or 0x04 set returns an
                // empty string.
                if (result != "")
                    result = result.Substring(0, result.Length - 1);
                return result;
            }
        }


        /// <summary>
        /// 获取负荷数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            // Multiplies the integer reading by ten to the power of the scaler: 1234 with scaler
            // -2 becomes 12.34, and with scaler 3 becomes 1234000. A zero scaler returns the text
            // untouched, so only then can a non-numeric value pass.
            string result = data;
            if (scaler != 0)
            {
                result = (Convert.ToInt64(data) * Math.Pow(10, (int)scaler)).ToString();
            }
            return result;
        }

        /// <summary>
        /// 根据代码获取说明
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetEventDescription(string code)
        {
            // Formats a decimal code as 0x plus four hex digits, so 17 becomes 0x0011, to match
            // the Event table's EventCode text. With no matching row, that formatted code is
            // returned.
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable items = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (items.Rows.Count == 0)
                return code;
            else
                return items.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// 根据CaptureObject构造gridview表格
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Starts over with only the NO. column; an empty first item means no capture objects
            // were reported, so only that column remains.
            dataGridView1.Columns.Clear();
            int columncount = arrary.Length;
            dataGridView1.Columns.Add("Index", "NO.");

            if (arrary[0] == "") return;
            for (int i = 0; i < columncount; i++)
            {
                string strItemString = "";
                string str = arrary[i];
                string[] strtmp = str.Split(';');
                // Each item is class ID;OBIS;attribute, with the OBIS as 12 hex characters.
                string classID = strtmp[0];
                string obis = strtmp[1];
                string temp = "";
                // Rewrites the six OBIS bytes in decimal as A-B:C.D.E.F, the form looked up in
                // ProfileItems; 0100010800FF becomes 1-0:1.8.0.255.
                for (int j = 0; j < 6; j++)
                {
                    if (j == 0)
                        temp = temp + Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                    else if (j == 1)
                        temp = temp + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                    else
                        temp = temp + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                }
                obis = temp.Substring(0, temp.Length - 1);
                string attribute = strtmp[2];
                string strAdd = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes in the class ID and attribute are doubled for the SQL literal; the
                // rebuilt OBIS holds only digits and separators.
                strAdd = string.Format(strAdd, classID.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable proItems = database.GetTable(strAdd);
                if (proItems.Rows.Count != 0)
                {
                    string strUnit = proItems.Rows[0]["Unit"].ToString();
                    string strItem = lang.GetLanguage("proFileItem" + proItems.Rows[0]["Item"].ToString());
                    // Units that name a formatting kind rather than a physical unit stay out of
                    // the header; other units are appended in parentheses, as in Item(V).
                    if (strUnit == "null" || strUnit == "" || strUnit == "DateTime" || strUnit.Contains("Status")
                        || strUnit == "Event" || strUnit == "version")
                        strItemString = strItem;
                    else
                        strItemString = strItem + "(" + strUnit + ")";
                    // Stored at capture position i, which is the column DisplayLoadProfile later
                    // formats with units[j-1].
                    units[i] = proItems.Rows[0]["Unit"].ToString();

                    scales[i] = Convert.ToInt16(proItems.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Objects not found in ProfileItems are headed by their OBIS and shown raw,
                    // with no unit and a zero scaler.
                    strItemString = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), strItemString);
            }         
           
        }

        /// <summary>
        /// Resets the event profile: the same connection setup and handshake as the read, followed
        /// by one request to the object.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint tryLoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));


            stop = false;

            Protocol.Protocol i_protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            i_protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string PriWord = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterWord = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            i_protocol.SetCom(com, baud);
            i_protocol.SetPara(PriWord.PadLeft(2, '0'), MeterWord.PadLeft(2, '0'), meterno);
            i_protocol.Password = password;
            i_protocol.HLSkey = null;
            i_protocol.SleeppingTime = SleeppingTime;
            i_protocol.WaittingTime = WaittingTime;

            string errDesp = "";
            // Shaking Hand
            FormatData format = new FormatData();
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!i_protocol.ShakingHand(ref errDesp))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(i_protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errDesp));
                    return;
                }
                else
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string returndata = string.Empty;
                string meterCmd = string.Empty;
                string writeData = string.Empty;
                //-------------------------------------------------------------
                //                   事件记录清零
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) break;
                    bool flag;
                    switch (i)
                    {
                        case 0:
                            // Method 1 of this class 7 object, which the DLMS profile generic
                            // class defines as reset and which clears its buffer. 0F00 is an
                            // integer 0 parameter, and WriteOrAction is set to 2, the same flag
                            // the export writes.
                            meterCmd = "0007" + format.OBISToString("0.0.99.98.9.255") + "0100";
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "Event reset......");
                            writeData = "0F00";
                            i_protocol.WriteOrAction = 2;

                            break;
                    }

                    i_protocol.MeterCmd = meterCmd;
                    i_protocol.WriteData = writeData;
                    flag = i_protocol.Write();
                    if (!flag)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(i_protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                i_protocol.ResetMeter();
                i_protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Saves the grid as currently shown, with its translated headers and formatted cells,
        /// through ExportFileTool.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the reset step to a configuration file instead of sending it. The file gets a #
        /// line with the form title, then a #*-separated line of command, data, title and flag 2,
        /// the same values btnWriteMeter_Click uses.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList list = new ArrayList();
                string meterCmd = string.Empty;
                string writeData = string.Empty;
                string writeorActionFlag = string.Empty;
                list.Add("#" + this.Text);
                string title = "";

                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    string flag = "1";
                    switch (i)
                    {
                        case 0:
                            meterCmd = "0007" + format.OBISToString("0.0.99.98.9.255") + "0100";
                            writeorActionFlag = "0F00";
                            flag = "2";
                            title = this.Text;
                            break;
                    }
                    list.Add("#*" + meterCmd + "*" + writeorActionFlag + "*" + title + "*" + flag);                    
                    
                }
                CfgFile csFile = new CfgFile();
                csFile.Save(list);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only raises the flag; the running loop ends at its next check after DoEvents, and its
        /// finally block then closes the link.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
    }
}
