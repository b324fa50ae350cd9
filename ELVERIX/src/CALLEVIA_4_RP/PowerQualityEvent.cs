/*
 * Shows a meter's power quality event log in a grid. It talks to the meter over a DLMS serial
 * link, and it can also export the grid or send and save one command. A read loads port and meter
 * settings from sys.cfg and handshakes with the meter. It then reads two entry counts and the
 * column list, which CreatLoadCurveGrid turns into grid headers while filling the shared units and
 * scales arrays. DisplayLoadProfile uses those arrays to format each block of rows the meter
 * returns, and the Stop button sets a flag that is checked between blocks. Both meter sessions end
 * with a meter reset and port close in a finally block.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using IniFiles;
using Protocol;
using Database;

namespace ELVERIX.CALLEVIA_4_RP
{
    /// <summary>
    /// The caller's permissions set at construction which of the read and write buttons start
    /// enabled.
    /// </summary>
    public class PowerQualityEvent : Form
    {
        /// <summary>
        /// The parent form m is kept so that every step of a meter session can be written to its
        /// log pane.
        /// </summary>
        public PowerQualityEvent(Main_CALLEVIA_4_RP m, bool canread, bool canwrite)
        {
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer's fixed captions with translated text, so it must run after
        /// InitializeComponent has created the controls.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            this.Text = this.lang.GetLanguage("PowerQualityEvent");
            this.btnExport.Text = this.lang.GetLanguage("ExportLog");
            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
            this.btnStop.Text = this.lang.GetLanguage("Stop");

            this.tabControl1.TabPages[0].Text = this.lang.GetLanguage("EventLog");
            this.rbSelectTime.Text = this.lang.GetLanguage("From");
            this.lbTo.Text = this.lang.GetLanguage("To");
            this.lbUsedRecord.Text = this.lang.GetLanguage("EntriesInUse");
            this.lbMaxRecord.Text = this.lang.GetLanguage("ProfileEntries");
            this.rbAllData.Text = this.lang.GetLanguage("AllData");


        }

        /// <summary>
        /// Row auto-size skips headers and cells wrap, so the multi-line text from
        /// GetPowerQualityStatus, joined with '\n', shows in full.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
            dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        }

        /// <summary>
        /// Reads in a fixed order: handshake, entries in use, maximum entries, column list, then
        /// data blocks. Each read logs "......" first and then Success or Failure, and any empty
        /// reply ends the session early. The column list must come before the data because it fills
        /// units and scales.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {

            //获取ini信息
            IniFiles.IniFiles inis = new IniFiles.IniFiles();
            // Each connection setting falls back to the default shown here when sys.cfg lacks the
            // key, for example port COM1 at 1200 baud.
            inis.IniFileName = Application.StartupPath + @"\sys.cfg";

            string strPort = inis.ReadStrValue("COM", "COM", "COM1");
            int intBaudRate = Convert.ToInt32(inis.ReadStrValue("COM", "BaudRate", "1200"));
            int intSeep = Convert.ToInt32(inis.ReadStrValue("COM", "SleeppingTime", "200"));
            int intWait = Convert.ToInt32(inis.ReadStrValue("COM", "WaittingTime", "1500"));

            UInt32 loopNums = Convert.ToUInt32(inis.ReadStrValue("Config", "LoopNums", "1"));
            // Clears a Stop pressed during an earlier read so this session is not cancelled at
            // once.
            this.stop = false;
           
            //建立通讯
            Protocol.Protocol P = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            P.RS485 = Convert.ToBoolean(inis.ReadStrValue("COM", "RS485", "False"));
            string str_mno = inis.ReadStrValue("Config", "MeterNo", "");
            string str_pri = inis.ReadStrValue("Config", "PriAddr", "17");
            string str_meter = inis.ReadStrValue("Config", "MeterAddr", "");
            string str_Password = inis.ReadStrValue("Config", "Password", "");
            P.SetCom(strPort, intBaudRate);
            // Both addresses are left-padded to two characters, so a configured "5" is sent as
            // "05".
            P.SetPara(str_pri.PadLeft(2, '0'), str_meter.PadLeft(2, '0'), str_mno);
            P.Password = str_Password;
            P.HLSkey = null;
            P.SleeppingTime = intSeep;
            P.WaittingTime = intWait;
            string strErrorCode = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
			 // A failed handshake both logs the protocol's error text and shows a dialog for the
			 // returned error code.
			 main.WriteLogInRichedit(Color.Black,"\r"+this.lang.GetLanguage("ShakeHand")+"......");
                if (!P.ShakingHand(ref strErrorCode))
                {
                    main.WriteLogInRichedit(Color.Red,this.lang.GetLanguage("Failure")+"("+this.lang.GetLanguage(P.ReturnErrorInfo)+")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(strErrorCode));
                    return;
                }
			   main.WriteLogInRichedit(Color.Black,this.lang.GetLanguage("Success")+"\r");

                string Data = string.Empty;
                string Cmd = string.Empty;
                string OBIS = string.Empty;
                string ClassID = string.Empty;
                ClassID = "0007";
                OBIS = format.OBISToString("0.0.99.98.9.255");

                //Used entries
                main.WriteLogInRichedit(Color.Black, this.lbUsedRecord.Text + "......");
                // Every request is the class id, then the OBIS string, then a four-hex-digit
                // suffix, all against the same object; only the suffix changes between the reads
                // below.
                Cmd = ClassID + OBIS + "0700";
                P.MeterCmd = Cmd;
                // Pumps the message queue before each blocking read so the window still repaints
                // and the Stop button can register.
                Application.DoEvents();
                Data = P.Read();
                if (Data == "" || Data == null)
                {
                    main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(P.ReturnErrorInfo) + ")\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                txtUsedRecord.Text = format.GetDetailData_DLMS(Data);

                //Maximum entries
                main.WriteLogInRichedit(Color.Black, this.lbMaxRecord.Text + "......");
                Cmd = ClassID + OBIS + "0800";
                P.MeterCmd = Cmd;
                Application.DoEvents();
                Data = P.Read();
                if (Data == "" || Data == null)
                {
                    main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(P.ReturnErrorInfo) + ")\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                txtMaxRecord.Text = format.GetDetailData_DLMS(Data);

                //Channel
                main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Channel") + "......");
                Cmd = ClassID + OBIS + "0300";
                P.MeterCmd = Cmd;
                Application.DoEvents();
                Data = P.Read();
                if (Data == "" || Data == null)
                {
                    main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(P.ReturnErrorInfo) + ")\r");
                    return;
                }
               
                Data = format.GetDetailData_DLMS(Data);

                // The decoded column list holds one '&'-separated entry per column, and
                // CreatLoadCurveGrid splits each entry again on ';'.
                string[] strAry = Data.Split('&');//用&符号隔开字符串,即getdate的结果被&符号隔开
                CreatLoadCurveGrid(strAry);
                main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                //Data
                main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Data") + "......");
                int cols = strAry.Length;
                // The All data radio button, checked by default, requests every entry; otherwise
                // the request carries the From and To pickers as a time range.
                if (rbAllData.Checked == true)
                    Cmd = ClassID + OBIS + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek gives Sunday as 0, which becomes "00" and is then replaced by
                    // "07"; Monday stays "01".
                    string dayOfWeek = ((int)(dtTimeFrom.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Fields are packed as hex. 2024-03-15 14:30, a Friday, gives "07E8", "03",
                    // "0F", "05", "0E", "1E", followed by ten zeros.
                    string selfrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";


                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dayOfWeek = ((int)(dtTimeTo.Value.DayOfWeek)).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string selto = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    // The two time strings are placed into this fixed selector after their "090C"
                    // markers.
                    string str = "010204020412000809060000010000FF0F02120000090C" + selfrom + "090C" + selto + "0100";
                    Cmd = ClassID + OBIS + "0201" + str;
                }

                P.MeterCmd = Cmd;
                Application.DoEvents();
                bool more = true;
                bool next = false;
                int i = 1;
                this.stop=false;
                while (more)
                {
                    Application.DoEvents();
                    if (this.stop)
                    {
                        break;
                    }
                    // Only the first call asks for a fresh transfer (next false); later calls ask
                    // for the following block of the same transfer.
                    if (i == 1)
                        next = false;
                    else
                        next = true;
                    // ReadLoadProfile clears more when the meter has no further blocks, which ends
                    // the loop normally.
                    Data = P.ReadLoadProfile(ref more, next);
                    if (Data == "" || Data == null)
                    {
                        main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(P.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // This exact reply is treated as the end of the data, so the session returns
                    // reporting success.
                    if (Data == "0100")
                    {
                        main.WriteLogInRichedit(Color.Black,this.lang.GetLanguage("Success")+"\r");
                        return;
                    }

                    // The block counter i lets DisplayLoadProfile strip the leading header only
                    // from the first block.
                    DisplayLoadProfile(Data, i);
                    i++;
                }
                main.WriteLogInRichedit(Color.Black,this.lang.GetLanguage("Success")+"\r");
            }
            finally
            {
                // Runs on every exit path, early returns included, so the meter is reset, the port
                // released, the button re-enabled and the cursor restored.
                P.ResetMeter();
                P.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Appends one reply block to the grid. The '&amp;'-separated rows are split into
        /// ';'-separated fields, and each field is formatted by the unit stored for its column.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string _data = "";
            if (index == 1)
            {
                // The second byte of the first block is a count. Zero means no entries and nothing
                // is added. Above 128, its low part gives how many length bytes follow: 0x82 is
                // 130, so 2 bytes follow and 4+2*2 = 8 hex characters are skipped.
                int b = Convert.ToInt16(data.Substring(2, 2), 16);
                if (b == 0)
                    return;
                if (b > 128)
                {
                    int num_len = b - 128;
                    data = data.Substring(4 + num_len * 2);
                }
                else
                    data = data.Substring(4);
            }
             _data = formatData.GetDetailData_DLMS(data);

            string[] strAry = _data.Split('&');
            int row, col;
            string strCol;
            string[] strAryCol;
            for (row = 0; row < strAry.Length; row++)
            {
                // Row numbers come from the grid's current row count, so numbering continues
                // across blocks: a block after 10 rows starts at 11.
                int index_row = dataGridView1.Rows.Count;
                strCol = strAry[row];
                strAryCol = strCol.Split(';');
                string[] cols = new string[strAryCol.Length + 1];
                for (col = 0; col < strAryCol.Length + 1; col++)
                {
                    if (col == 0)
                        cols[col] = (index_row + 1).ToString();
                    else
                    {
                        // Index col-1 matches the capture column set up at the same position by
                        // CreatLoadCurveGrid, because column 0 is the row number.
                        if (units[col - 1] == "DateTime")
                        {
                            cols[col] = formatData.FormatDateTime(strAryCol[col - 1], true, false);
                        }
                        else if (units[col - 1].Contains("Status") || units[col - 1] == "version")
                        {
                            cols[col] = GetPowerQualityStatus(strAryCol[col - 1]);
                        }
                        else if(units[col-1]=="Event")
                        {
                            // An empty translation for "PowerQualityEvent" plus the raw value
                            // falls back to showing the raw value.
                            cols[col]= this.lang.GetLanguage("PowerQualityEvent"+strAryCol[col-1]);
                            if (cols[col] == "")
                                cols[col] = strAryCol[col - 1];
                        }
                        else
                        {
                            cols[col] =  GetProfileData(strAryCol[col - 1], scales[col - 1], units[col - 1]);
                        }

                    }
                }
                dataGridView1.Rows.Add(cols);
                dataGridView1.CurrentCell = dataGridView1.Rows[index_row].Cells[0];//使当前显示行始终在可视区域内
            }
        }

        /// <summary>
        /// Turns a decimal status byte into one translated line per set bit. Bits 1 and 2 are not
        /// mapped. For "9", bits 0 and 3 give two lines; "0" returns "null"; "6" returns an empty
        /// string.
        /// </summary>
        private string GetPowerQualityStatus(string s)
        {
            byte strVal = Convert.ToByte(s);
            if (strVal == 0x0)
                return "null";             
            string strBitValue = "";
           if ((strVal & (1 << 0)) == (1 << 0))//Bit0
                strBitValue += this.lang.GetLanguage("PowerQualityEvent1") + "\n";
            if ((strVal & (1 << 3)) == (1 << 3))//Bit3
                strBitValue += this.lang.GetLanguage("PowerQualityEvent2") + "\n";
            if ((strVal & (1 << 4)) == (1 << 4))//Bit4
                strBitValue += this.lang.GetLanguage("PowerQualityEvent3") + "\n";
            if ((strVal & (1 << 5)) == (1 << 5))//Bit5
                strBitValue += this.lang.GetLanguage("PowerQualityEvent4") + "\n";
            if ((strVal & (1 << 6)) == (1 << 6))//Bit6
                strBitValue += this.lang.GetLanguage("PowerQualityEvent5") + "\n";
            if ((strVal & (1 << 7)) == (1 << 7))//Bit7
                strBitValue += this.lang.GetLanguage("PowerQualityEvent6") + "\n";

            // Drops the trailing "\n" added after the last matched bit.
            if (strBitValue != "")
                strBitValue = strBitValue.Substring(0, strBitValue.Length - 1);            
            return strBitValue;
        }

        /// <summary>
        /// Applies a power-of-ten scaler to an integer reading. "1234" with scaler -2 gives 12.34.
        /// With scaler 0 the text is returned unchanged, even if it is not numeric; unit is not
        /// used.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string value = data;
            if (scaler != 0)
            {
                value = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return value;
        }

        /// <summary>
        /// Formats a decimal code as four hex digits, so "17" becomes "0x0011", and looks up its
        /// Description in the Event table. If no row matches, the hex code itself is returned.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt1 = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt1.Rows.Count == 0)
                return code;
            else
                return dt1.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// Rebuilds the grid's columns from the column list. It always adds the "NO." column first
        /// and stops there when the list is empty. For each entry it fills units[i] and scales[i],
        /// which DisplayLoadProfile relies on.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            dataGridView1.Columns.Clear();
            int cols = arrary.Length;//列数
            dataGridView1.Columns.Add("Index", "NO.");
            if (arrary[0] == "")
                return;
            for (int i = 0; i < cols; i++)
            {
                string displayCol = "";

                string strCol = arrary[i];
                string[] strAryCol = strCol.Split(';');
                string classID = strAryCol[0];
                string obis = strAryCol[1];
                string str = "";
                // Turns 12 hex characters into dotted decimal: "0100010800FF" becomes
                // "1-0:1.8.0.255.", and the trailing dot is removed below.
                for (int ii = 0; ii < 6; ii++)
                {
                    switch (ii)
                    {
                        case 0:
                            str = str + Convert.ToByte(obis.Substring(2 * ii, 2), 16) + "-";
                            break;
                        case 1:
                            str = str + Convert.ToByte(obis.Substring(2 * ii, 2), 16) + ":";
                            break;
                        default:
                            str = str + Convert.ToByte(obis.Substring(2 * ii, 2), 16) + ".";
                            break;
                    }
                }
                obis = str.Substring(0, str.Length - 1);

                string attributeIndex = strAryCol[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes in the class id and attribute are doubled for the SQL string
                // literal.
                sql = string.Format(sql, classID.Replace("'", "''"), obis, attributeIndex.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unitValue = dt.Rows[0]["Unit"].ToString();
                    string strItem = this.lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that name a value kind rather than a physical unit are left out of the
                    // header; any other unit is appended in parentheses.
                    if (unitValue == "null" || unitValue == "" || unitValue == "DateTime" || unitValue.Contains("Status") || unitValue == "Event" || unitValue == "version")
                        displayCol = strItem;
                    else
                        displayCol = strItem + "(" + unitValue + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // A column with no ProfileItems row is headed by its OBIS text and gets no
                    // unit and scaler 0, so its values are shown raw.
                    displayCol = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                dataGridView1.Columns.Add("Columns" + (i + 1).ToString(), displayCol);
            }
        }
        /// <summary>
        /// Uses the same connection setup as a read, then sends one command. The loop runs once,
        /// for index 0, and that case sets the command, its data and action mode 2. A failed send
        /// is logged and the loop goes on.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //获取ini信息
            IniFiles.IniFiles inis = new IniFiles.IniFiles();
            inis.IniFileName = Application.StartupPath + @"\sys.cfg";

            string strPort = inis.ReadStrValue("COM", "COM", "COM1");
            int intBaudRate = Convert.ToInt32(inis.ReadStrValue("COM", "BaudRate", "1200"));
            int intSeep = Convert.ToInt32(inis.ReadStrValue("COM", "SleeppingTime", "200"));
            int intWait = Convert.ToInt32(inis.ReadStrValue("COM", "WaittingTime", "1500"));

            UInt32 loopNums = Convert.ToUInt32(inis.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;

            //建立通讯
            Protocol.Protocol P = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            P.RS485 = Convert.ToBoolean(inis.ReadStrValue("COM", "RS485", "False"));
            string str_mno = inis.ReadStrValue("Config", "MeterNo", "");
            string str_pri = inis.ReadStrValue("Config", "PriAddr", "17");
            string str_meter = inis.ReadStrValue("Config", "MeterAddr", "");
            string str_Password = inis.ReadStrValue("Config", "Password", "");
            P.SetCom(strPort, intBaudRate);
            P.SetPara(str_pri.PadLeft(2, '0'), str_meter.PadLeft(2, '0'), str_mno);
            P.Password = str_Password;
            P.HLSkey = null;
            P.SleeppingTime = intSeep;
            P.WaittingTime = intWait;
            string strErrorCode = "";

            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                main.WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                if (!P.ShakingHand(ref strErrorCode))
                {
                    main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(P.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(strErrorCode));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");

                string data = string.Empty;
                string command = string.Empty;
                string writedata = string.Empty;


                for (int index = 0; index < 1; index++)
                {
                    Application.DoEvents();
                    // Only checked before the command, so Stop cannot interrupt a send already in
                    // progress.
                    if (this.stop)
                        return;
                    int action = 1;
                    switch (index)
                    {
                        case 0://Reset event logging
                            command = "0007" + format.OBISToString("0.0.99.98.9.255") + "0100";
                            main.WriteLogInRichedit(Color.Black, "Event reset......");
                            writedata = "0F00";
                            action = 2;
                            break;
                    }

                    P.MeterCmd = command;
                    P.WriteData = writedata;
                    P.WriteOrAction = action;
                    // Before this call, MeterCmd, WriteData and WriteOrAction must all be set,
                    // since Write uses those three properties.
                    bool bIsSuccess = P.Write();
                    if (!bIsSuccess)
                    {
                        main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(P.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else
                        main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                P.ResetMeter();
                P.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Exports whatever the grid currently shows, headers included as built by
        /// CreatLoadCurveGrid; the wait cursor is restored even if the export throws.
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
        /// Writes the same command that btnWriteMeter_Click would send. The list holds a "#" title
        /// line, then one "#*command*data*tab*action" line, and is saved through CfgFile without
        /// opening the port.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList list = new ArrayList();
                string data = string.Empty;
                string writecmd = string.Empty;
                string writedata = string.Empty;
                list.Add("#" + this.Text);
                string tab = "";
                for (int index = 0; index < 1; index++)
                {
                    Application.DoEvents();
                    int action = 1;
                    switch (index)
                    {
                        case 0://Reset event logging
                            writecmd = "0007" + format.OBISToString("0.0.99.98.9.255") + "0100";
                            writedata = "0F00";
                            action = 2;
                            tab = this.Text;
                            break;
                    }
                    list.Add("#*"+writecmd+"*"+writedata+"*"+tab+"*"+action.ToString());
                }

                CfgFile cfg = new CfgFile();
                cfg.Save(list);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only sets the flag. A running read sees it after its next Application.DoEvents, between
        /// blocks.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.stop = true;
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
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
        /// Builds the layout: a top toolbar of buttons above a single tab, which holds the filter
        /// and count panel over a read-only, full-row-select grid. The write and config export
        /// buttons are created hidden, and All data starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.tabControl1 = new TabControl();
            this.tabPage2 = new TabPage();
            this.dataGridView1 = new DataGridView();
            this.panel5 = new Panel();
            this.dtTimeTo = new DateTimePicker();
            this.txtUsedRecord = new TextBox();
            this.dtTimeFrom = new DateTimePicker();
            this.lbUsedRecord = new Label();
            this.lbTo = new Label();
            this.txtMaxRecord = new TextBox();
            this.rbAllData = new RadioButton();
            this.lbMaxRecord = new Label();
            this.rbSelectTime = new RadioButton();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExportCfg = new Button();
            this.btnExport = new Button();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(855, 445);
            this.panel1.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(855, 402);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridView1);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Location = new Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(847, 375);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Event Log";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = Color.White;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Calibri", 9F);
            columnHeadersStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeadersStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(3, 46);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Calibri", 9F);
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.NullValue = "1212";
            rowHeadersStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.ForeColor = Color.FromArgb(192, 64, 0);
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(841, 326);
            this.dataGridView1.TabIndex = 109;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.dtTimeTo);
            this.panel5.Controls.Add(this.txtUsedRecord);
            this.panel5.Controls.Add(this.dtTimeFrom);
            this.panel5.Controls.Add(this.lbUsedRecord);
            this.panel5.Controls.Add(this.lbTo);
            this.panel5.Controls.Add(this.txtMaxRecord);
            this.panel5.Controls.Add(this.rbAllData);
            this.panel5.Controls.Add(this.lbMaxRecord);
            this.panel5.Controls.Add(this.rbSelectTime);
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Location = new Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(841, 43);
            this.panel5.TabIndex = 108;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(332, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new Point(559, 9);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(163, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new Point(476, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(307, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new Point(738, 9);
            this.txtMaxRecord.Name = "txtMaxRecord";
            this.txtMaxRecord.ReadOnly = true;
            this.txtMaxRecord.Size = new Size(71, 22);
            this.txtMaxRecord.TabIndex = 146;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(15, 11);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(68, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "All data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new Point(640, 13);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(110, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(50, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(855, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(222, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 30);
            this.btnStop.TabIndex = 91;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = Properties.Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(609, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(97, 30);
            this.btnExportCfg.TabIndex = 90;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(119, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 30);
            this.btnExport.TabIndex = 34;
            this.btnExport.Text = "Export log";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(506, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(97, 30);
            this.btnWriteMeter.TabIndex = 32;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Visible = false;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // PowerQualityEvent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "PowerQualityEvent";
            this.Text = "Power Quality Event";
            this.Load += new EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Parent window that receives every progress and error line during a meter session.
        /// </summary>
        private Main_CALLEVIA_4_RP main;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private TabControl tabControl1;
        private TabPage tabPage2;
        private Panel panel5;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        private Button btnWriteMeter;
        private Button btnExport;
        private DataGridView dataGridView1;
        private Button btnExportCfg;
        private Button btnStop;
        /// <summary>
        /// Translates every caption and log message through key lookups, including the keys built
        /// from event and status values.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Shared between btnStop_Click, which sets it, and the read and write sessions, which
        /// clear it at start and poll it.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Supplies the ProfileItems rows used for column headers and the Event rows used for
        /// descriptions.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        private FormatData formatData = new FormatData();

        /// <summary>
        /// Index i holds the unit of grid column i+1, filled by CreatLoadCurveGrid; sized for 30
        /// capture columns.
        /// </summary>
        private string[] units = new string[30];
        /// <summary>
        /// Power-of-ten scalers aligned with units, where 0 means values are shown as received.
        /// </summary>
        private int[] scales = new int[30];
        private IContainer components = null;
    }
}
