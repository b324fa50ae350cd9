/*
 * Reads a profile table from a meter over a serial DLMS link and shows its rows in a grid that can
 * be exported to Excel. btnRead_Click loads port and address settings from sys.cfg, connects, then
 * reads the profile object's entries in use, profile entries and capture objects. The capture
 * objects go to CreatLoadCurveGrid, which builds one column per object. Unit and scaler data from
 * a second object go to GetUnitAndScale. The buffer is then read packet by packet, and each packet
 * goes to DisplayLoadProfile. The units and scales arrays carry each column's type and scaling
 * between these steps, and the stop flag lets btnStop end the packet loop.
 */
using System;
using System.Windows.Forms;

namespace ELVERIX.CYDATRA
{
    public partial class ReadInsProfile : Form
    {
        /// <summary>
        /// The main form is kept so the read can write progress lines to its log; canread only sets
        /// the starting state of the Read button.
        /// </summary>
        public ReadInsProfile(Main_CYDATRA m, bool canread)
        {
            InitializeComponent();
            main = m; 
            btnRead.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            //多语言
            GetLocalLanguage();
        }

        /// <summary>
        /// 获取本地多语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Replaces the designer's fixed texts with strings looked up by key in the current
            // language, so this must run after InitializeComponent.
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadCurrentProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
        }

        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the packet loop in btnRead_Click checks it before each packet,
            // so the packet being read is finished first, and its finally block still resets the
            // meter and closes the port.
            stop = true;
        }

        /// <summary>
        /// 导出excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The wait cursor is restored in finally even if the export throws.
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 创建显示剖面的表格
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Column 0 is always the row-number column, so capture object j ends up in grid column
            // j + 1, while its type stays in units[j].
            gridLoadProfile.Columns.Clear();
            int num = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty first entry means the meter listed no capture objects, and the grid keeps
            // only the number column.
            if (arrary[0] == "")
                return;
            for (int j = 0; j < num; j++)
            {
                string profileItemName = "";
                // Each entry is "classid;obis;attribute", with the OBIS code as 12 hex characters.
                string[] items = arrary[j].Split(';');
                string classid = items[0];
                string obis = items[1];
                string obisExplain = "";
                // Turns the six hex bytes into dotted OBIS text; for example "0100010800FF"
                // becomes "1-0:1.8.0.255." and the trailing dot is removed below.
                for (int i = 0; i < 6; i++)
                {
                    switch (i)
                    {
                        case 0:
                            obisExplain = obisExplain + Convert.ToByte(obis.Substring(2 * i, 2),16) + "-";
                            break;
                        case 1:
                            obisExplain = obisExplain + Convert.ToByte(obis.Substring(2 * i, 2), 16) + ":";
                            break;
                        default:
                            obisExplain = obisExplain + Convert.ToByte(obis.Substring(2 * i, 2), 16) + ".";
                            break;
                    }
                }
                obis = obisExplain.Substring(0, obisExplain.Length - 1);
                string att = items[2];
                string sql = "Select * From ProfileItems_NewIns Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled in the class ID and attribute; the OBIS text is built
                // only from numbers and separators.
                sql = string.Format(sql, classid.Replace("'", "''"), obis, att.Replace("'", "''"));
                System.Data.DataTable dt = database.GetTable(sql);
                // Reset for every column so a marker from an earlier read cannot stay behind;
                // units has 60 slots, so j must stay below 60.
                units[j] = "";
                if (dt.Rows.Count != 0)
                {
                    string currItem = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    profileItemName = lang.GetLanguage("proFileItem_NewIns" + dt.Rows[0]["Item"].ToString());
                    // These markers tell DisplayLoadProfile to format the column as a date-time or
                    // a status text rather than scale it as a number.
                    if (obis == "0-0:1.0.0.255" || att == "5")
                        units[j] = "DateTime";
                    if (obis == "0-0:96.10.3.255")
                        units[j] = "Status_3";
                    if (obis == "0-0:96.10.2.255")
                        units[j] = "Status_1";
                }
                else
                    profileItemName = obis;

                // If the item is not found in the table, the dotted OBIS text is used as the
                // header.
                gridLoadProfile.Columns.Add("Columns" + (j + 1).ToString(), profileItemName);
                if (units[j].Contains("Status"))
                    gridLoadProfile.Columns[j + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// 测算各列的名称和量纲
        /// </summary>
        /// <param name="data"></param>
        private void GetUnitAndScale(string data)
        {
            // The first two bytes (four hex characters) of the reply are dropped before the
            // remainder is split into one "scaler;unit code" entry per column.
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] units = data.Split(';');
            for (int i = 0; i < units.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(units[i]);
                string[] unitItem = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(unitItem[1]));
                // A non-empty unit replaces the marker CreatLoadCurveGrid set for that column; an
                // empty unit leaves the marker in place.
                if (data != "")
                    this.units[i] = data;
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // The "k" prefix pairs with GetProfileData, which divides values in these
                        // units by 1000.
                        this.units[i] = "k" + this.units[i];
                        break;
                    default:
                        break;
                }
                // The scaler is a power of ten that GetProfileData applies to every value in the
                // column.
                scales[i] = Convert.ToInt16(unitItem[0]);
                if (this.units[i] != "" && this.units[i] != "DateTime" && this.units[i] != "Status_3" && this.units[i] != "Status_1")
                {
                    // Columns marked DateTime or Status get no unit suffix; for example "Energy"
                    // with unit Wh becomes "Energy[kWh]".
                    gridLoadProfile.Columns[i + 1].HeaderText = gridLoadProfile.Columns[i + 1].HeaderText + "[" + this.units[i] + "]";
                }
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles initfile = new IniFiles.IniFiles();
            // Settings are read from sys.cfg in the program folder, with defaults of COM1, 1200
            // baud, 200 ms sleep and 1500 ms wait.
            initfile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = initfile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(initfile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(initfile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(initfile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(initfile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(initfile.ReadStrValue("COM", "RS485", "False"));
            string mno = initfile.ReadStrValue("Config", "MeterNo", "");
            string pri = initfile.ReadStrValue("Config", "PriAddr", "17");
            string mad = initfile.ReadStrValue("Config", "MeterAddr", "");
            string psw = initfile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, baudrate);
            // Both addresses are padded to at least two characters before they are handed to the
            // protocol.
            protocol.SetPara(pri.PadLeft(2, '0'), mad.PadLeft(2, '0'), mno);
            protocol.Password = psw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waitting;

            string result = "";
            FormatData fd = new FormatData();
            // Clearing the columns first means a failed read leaves an empty grid instead of
            // columns from the last meter.
            gridLoadProfile.Columns.Clear();
            try
            {
                // Every return below still runs the finally block, which resets the meter, closes
                // the port and turns the button back on.
                btnRead.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string meterresd = string.Empty;
                string mstring = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;

                // Class 7 is the DLMS profile generic class; each command is the class ID, the
                // OBIS code and a suffix whose first byte picks the attribute: 07 entries in use,
                // 08 profile entries, 03 capture objects, 02 buffer.
                classid = "0007";
                obis = fd.OBISToString("1.0.94.7.10.255");
                ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lbUsedRecord.Text + "......");
                mstring = classid + obis + "0700";
                protocol.MeterCmd = mstring;
                // Lets the log text paint before the blocking read starts.
                Application.DoEvents();
                meterresd = protocol.Read();
                if (meterresd == "" || meterresd == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }
                txtUsedRecord.Text = fd.GetDetailData_DLMS(meterresd);
                ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lbMaxRecord.Text + "......");
                mstring = classid + obis + "0800";
                protocol.MeterCmd = mstring;
                Application.DoEvents();
                meterresd = protocol.Read();
                if (meterresd == "" || meterresd == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }
                txtMaxRecord.Text = fd.GetDetailData_DLMS(meterresd);
                ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Channel") + "......");
                mstring = classid + obis + "0300";
                protocol.MeterCmd = mstring;
                Application.DoEvents();
                meterresd = protocol.Read();
                if (meterresd == "" || meterresd == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                meterresd = fd.GetDetailData_DLMS(meterresd);
                // One '&'-separated entry per capture object, in column order.
                string[] profiles = meterresd.Split('&');
                CreatLoadCurveGrid(profiles);
                ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                int profileLength = profiles.Length;

                ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Unit and scaler information comes from a second object, and it must be read
                // after the grid is built because GetUnitAndScale writes to the headers of columns
                // 1 and up.
                mstring = "0007" + fd.OBISToString("1.0.94.7.11.255") + "0200";
                protocol.MeterCmd = mstring;
                Application.DoEvents();
                meterresd = protocol.Read();
                if (meterresd == "" || meterresd == null)
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return; 
                }
                else
                {
                    ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }
                GetUnitAndScale(meterresd);

                ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Data") + "......");
                // Reading everything asks only for the buffer; a time range puts the start and end
                // times into a fixed selective-access template after the "0201" suffix.
                if (rbAllData.Checked)
                    mstring = classid + obis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0, so "00" becomes "07"; Monday stays "01" and
                    // Saturday stays "06".
                    string week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year takes two bytes and month, day, weekday, hour and minute one byte each,
                    // all in hex (month 12 gives "0C", minute 30 gives "1E"); the ten zeros fill
                    // the last five bytes, making a 12-byte date-time.
                    string startTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endTime = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    string classstring = "010204020412000809060000010000FF0F02120000090C" + startTime + "090C" + endTime + "0100";
                    mstring = classid + obis + "0201" + classstring;
                }
                protocol.MeterCmd = mstring;
                Application.DoEvents();
                bool fg = true;
                bool startTimeFlg = false;
                // The first call (startTimeFlg false) sends the request; later calls pass true so
                // the protocol confirms the previous packet and fetches the next one.
                int subNum = 1;//分包序号，大于1的时候，要发送分包确认
                stop = false;
                // ReadLoadProfile may clear fg through the ref parameter, and the loop ends once
                // it does.
                while (fg)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (subNum == 1)
                        startTimeFlg = false;
                    else
                        startTimeFlg = true;
                    meterresd = protocol.ReadLoadProfile(ref fg, startTimeFlg);
                    if (meterresd == "" || meterresd == null)
                    {
                        ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" is treated as a finished read with no rows to
                    // show.
                    if (meterresd == "0100")
                    {
                        ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // subNum tells DisplayLoadProfile whether this is the first packet, because
                    // only the first one starts with a length header.
                    DisplayLoadProfile(meterresd, subNum);
                    subNum++;
                }
                ((Main_CYDATRA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        /// <summary>
        /// 换算单位
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string profiledata = data;
            if (scaler != 0)
            {
                profiledata = (Convert.ToDouble(profiledata) * Math.Pow(10, scaler)).ToString();
            }
            if (unit != "")
            {
                // The "k" units come from GetUnitAndScale, so a Wh value of 123.45 becomes 0.12345
                // kWh.
                switch (unit.Trim())
                {
                    case "kw":
                    case "kVA":
                    case "kvar":
                    case "kWh":
                    case "kVAh":
                    case "kvarh":
                    case "kW":
                        profiledata = (Convert.ToDecimal(profiledata) / 1000.000m).ToString();
                        break;
                    default:
                        break;
                }
            }
            return profiledata;
        }

        /// <summary>
        /// 显示剖面数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        private void DisplayLoadProfile(string data, int index)
        {
            string displayData = "";
            if (index == 1)
            {
                // The second byte is a length; 0 means the buffer is empty and nothing is added.
                int header = Convert.ToInt16(data.Substring(2, 2), 16);
                if (header == 0)
                    return;
                // Above 128, the low bits give how many length bytes follow, which are skipped
                // too; for example 0x82 = 130 means two more bytes, so eight hex characters are
                // dropped instead of four.
                if (header > 128)
                {
                    int byte1 = header - 128;
                    data = data.Substring(4 + byte1 * 2);
                }
                else
                    data = data.Substring(4);
            }
            displayData = formatData.GetDetailData_DLMS(data);
            string[] rows = displayData.Split('&');
            for (int j = 0; j < rows.Length; j++)
            {
                // Row numbers continue from the current row count, so numbering stays unbroken
                // across packets.
                int num = gridLoadProfile.Rows.Count;
                string row = rows[j];
                string[] items = row.Split(';');
                string[] temps = new string[items.Length + 1];
                for (int i = 0; i < items.Length + 1; i++)
                {
                    if (i == 0)
                        temps[i] = (num + 1).ToString();
                    else
                    {
                        // units[i - 1] describes the value in field i - 1, which goes into grid
                        // column i after the number column.
                        if (units[i - 1] == "DateTime")
                        {
                            temps[i] = formatData.FormatDateTime(items[i - 1], true, false);
                        }
                        else if (units[i - 1].Contains("Status_3"))
                        {
                            temps[i] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(items[i - 1]));
                        }
                        else if (units[i - 1].Contains("Status_1"))
                        {
                            temps[i] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(items[i - 1]));
                        }
                        else
                        {
                            temps[i] = GetProfileData(items[i - 1], scales[i - 1], units[i - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(temps);
                // Moving the current cell to the new row scrolls the grid so the latest row stays
                // visible while packets arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[num].Cells[0];
            }
        }

        /// <summary>
        /// 是否停止操作
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Both arrays are indexed by capture-object position (grid column minus one):
        /// CreatLoadCurveGrid and GetUnitAndScale fill them, and DisplayLoadProfile reads them for
        /// every row.
        /// </summary>
        private string[] units = new string[60];//量纲
        private int[] scales = new int[60];//比例
        private FormatData formatData = new FormatData();
    }
}
