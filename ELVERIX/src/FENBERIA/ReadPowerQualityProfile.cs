using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Trial;

namespace ELVERIX.FENBERIA
{
    public partial class ReadPowerQualityProfile : Form
    {
        System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable();
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        string MeterKind = "";
        int MeterProtocol = 0;
        bool stop = false;
        /// <summary>
        /// Both arrays are indexed by channel position and sized for up to 60 channels. Entries
        /// past the current channel count keep values from an earlier read.
        /// </summary>
        string[] units = new string[60];
        int[] scales = new int[60];
        FormatData formatData = new FormatData();
        Form main;

        public ReadPowerQualityProfile(Main_FENBERIA m, bool canread)
        {
            InitializeComponent();
            main = m;
            // Without read permission the form can still export what is already in the grid.
            btnRead.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        private void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadPowerQualityProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int num = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // With an empty channel list only the NO. column is built and no units are set.
            if (arrary[0] == "") return;
            for (int i = 0; i < num; i++)
            {
                string name = "";
                string item = arrary[i];
                string[] s = item.Split(';');
                string ID = s[0];
                string OB = s[1];
                string OBIS = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            OBIS = OBIS + Convert.ToByte(OB.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            OBIS = OBIS + Convert.ToByte(OB.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            OBIS = OBIS + Convert.ToByte(OB.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                // Drops the trailing '.' left by the last group.
                OB = OBIS.Substring(0, OBIS.Length - 1);
                string attr = s[2];
                string cmdstr = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes are doubled in the values taken from the reply. OB is built from byte
                // values only, so it holds no quotes.
                cmdstr = string.Format(cmdstr, ID.Replace("'", "''"), OB, attr.Replace("'", "''"));
                System.Data.DataTable tab = database.GetTable(cmdstr);
                // Cleared per channel so a unit from a previous read does not stick to this
                // position.
                units[i] = "";
                if (tab.Rows.Count != 0)
                {
                    name = lang.GetLanguage("proFileItem"+tab.Rows[0]["Item"].ToString());
                    if (OB == "0-0:1.0.0.255" || attr == "5") units[i] = "DateTime";
                    if (OB == "0-0:96.10.3.255") units[i] = "Status_3";
                    if (OB == "0-0:96.10.2.255") units[i] = "Status_1";
                }
                else name = OB;
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), name);
                if (units[i].Contains("Status")) gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// DLMS协议不同，需要解析表格头的质数和单位
        /// </summary>
        /// <param name="data">0103KK&K0300l&0301m KK和mm看成一个word</param>
        private void GetUnitAndScale(string data)
        {
            // The first four characters of the reply are skipped before the per-channel items are
            // split out.
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] s2 = data.Split(';');
            for (int i = 0; i < s2.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(s2[i]);
                string[] s = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(s[1]));
                // An empty unit keeps what CreatLoadCurveGrid set, so DateTime and status channels
                // keep their special handling.
                if (data != "") units[i] = data;//getunit
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // The prefix pairs with the division by 1000 in GetProfileData. A unit
                        // listed here must also be listed there, with its "k", or values are shown
                        // a thousand times too large.
                        units[i] = "k" + units[i];
                        break;
                }
                // Signed power-of-ten exponent used by GetProfileData, stored per channel
                // position.
                scales[i] = Convert.ToInt16(s[0]);//col[i] no.0
                // Only real measurement units are added to the header. DateTime and status columns
                // keep their plain names.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn dgvColumn = gridLoadProfile.Columns[i + 1];//分开是为了防止颜色
                    dgvColumn.HeaderText = dgvColumn.HeaderText + "[" + units[i] + "]";
                }
            }
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string s_ComPort = inifile.ReadStrValue("COM", "COM", "COM1");
            int i_BaudRate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int i_SleeppingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int i_WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint ui_LoopNums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string password = inifile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(s_ComPort, i_BaudRate);
            // Addresses are padded to two characters, so "7" is sent as "07".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = i_SleeppingTime;
            protocol.WaittingTime = i_WaittingTime;
            string errorInfo = "";
            FormatData fd = new FormatData();
            gridLoadProfile.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnRead.Enabled = false;

                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref errorInfo))
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorInfo));
                    return;
                }
                else ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string data = string.Empty;
                string temp = string.Empty;
                string cid = string.Empty;
                string obis = string.Empty;
                cid = "0007";
                obis = fd.OBISToString("1.0.94.7.7.255");
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
                // The trailing four characters pick what is read from the profile object. This one
                // feeds the capture period box, 0700 and 0800 the entry counts, 0300 the channel
                // list, and 0200 the records.
                temp = cid + obis + "0400";//功能：Q-60 
                protocol.MeterCmd = temp;
                //清掉已经发生的事件
                Application.DoEvents();
                //与表进行数据通讯
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //显示表中读取的数据
                data = fd.GetDetailData_DLMS(data);
                // The reply is divided by 60 for a minute display, e.g. 900 shows "15 min".
                // Integer division drops any remainder, so 90 shows "1 min".
                txtCapturePeriod.Text = (Convert.ToUInt32(data) / 60).ToString() + " min";
                //
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                temp = cid + obis + "0700";
                protocol.MeterCmd = temp;
                //清掉已经发生的事件
                Application.DoEvents();
                //与表进行数据通讯
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //显示表中读取的数据
                txtUsedRecord.Text = fd.GetDetailData_DLMS(data);
                //
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                temp = cid + obis + "0800";
                protocol.MeterCmd = temp;
                //清掉已经发生的事件
                Application.DoEvents();
                //与表进行数据通讯
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //显示表中读取的数据
                txtMaxRecord.Text = fd.GetDetailData_DLMS(data);
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                temp = cid + obis + "0300";
                protocol.MeterCmd = temp;
                //清掉已经发生的事件
                Application.DoEvents();
                //与表进行数据通讯
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                data = fd.GetDetailData_DLMS(data);
                string[] sData = data.Split('&');
                CreatLoadCurveGrid(sData);
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int num = sData.Length;
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Must come after CreatLoadCurveGrid, because GetUnitAndScale writes units by
                // channel position and appends them to the headers of columns that must already
                // exist.
                temp = cid + fd.OBISToString("1.0.94.7.5.255") + "0200";
                protocol.MeterCmd = temp;
                //清掉已经发生的事件
                Application.DoEvents();
                //与表进行数据通讯
                data = protocol.Read();
                if (data == "" || data == null)
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //显示表中读取的数据
                GetUnitAndScale(data);
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                if (rbAllData.Checked) temp = cid + obis + "0200";//RL-PRO62
                else
                {
                    //按时间读取
                    int intYear = dtTimeFrom.Value.Year;
                    int intMonth = dtTimeFrom.Value.Month;
                    int intday = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0. Replacing "00" with "07" numbers the days
                    // Monday 1 to Sunday 7. Only Sunday yields "00", so no other day is changed.
                    string strWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // 4 + 2 + 2 + 2 + 2 + 2 + 10 = 24 hex characters, i.e. 12 bytes, matching the
                    // "090C" placed before each time in chargePlan.
                    string startTime = intYear.ToString("X4") + intMonth.ToString("X2") + intday.ToString("X2") + strWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    intYear = dtTimeTo.Value.Year;
                    intMonth = dtTimeTo.Value.Month;
                    intday = dtTimeTo.Value.Day;
                    strWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endTime = intYear.ToString("X4") + intMonth.ToString("X2") + intday.ToString("X2") + strWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    string chargePlan = "010204020412000809060000010000FF0F02120000090C" + startTime + "090C" + endTime + "0100";

                    // "0201" asks for the records restricted by the time range that follows,
                    // instead of the whole buffer.
                    temp = cid + obis + "0201" + chargePlan;
                }
                protocol.MeterCmd = temp;
                //清掉已经发生的事件
                Application.DoEvents();
                bool flag = true;
                bool isNext = false;
                int count = 1;
                //循环直到数据总读取完毕
                stop = false;
                while (flag)
                {
                    // Lets the Stop click be processed between blocks. Breaking out still logs
                    // success for the rows already shown.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // Only the first call asks for a fresh buffer. Later calls fetch the next
                    // block, and ReadLoadProfile clears flag when no more blocks follow.
                    if (count == 1) isNext = false;
                    else isNext = true;
                    data = protocol.ReadLoadProfile(ref flag, isNext);
                    if (data == "" || data == null)
                    {
                        ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // This exact reply is treated as an empty result: success is logged and no
                    // rows are added.
                    if (data == "0100")
                    {
                        ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    //显示表中读取的负荷曲线数据
                    DisplayLoadProfile(data, count);
                    count++;
                }
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every early return as well, so the meter is reset and the port closed
                // even after a failed handshake or read.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }

        }
        /// <summary>
        /// Applies the power-of-ten scaler, then divides by 1000 for the units that GetUnitAndScale
        /// gave a "k" prefix. Example: raw 12345, scaler -1, unit kWh gives 1234.5, then 1.2345.
        /// With scaler 0 the raw string passes through unchanged.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string newdata = data;
            if (scaler != 0)
            {
                newdata = (Convert.ToDouble(newdata) * Math.Pow(10, scaler)).ToString();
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
                        newdata = (Convert.ToDecimal(newdata) / 1000.000m).ToString();
                        break;
                }
            }
            return newdata;
        }
        /// <summary>
        /// 显示负荷曲线数据
        /// </summary>
        /// <param name="data">内部数据，未解析</param>
        private void DisplayLoadProfile(string data, int index)
        {
            string r = "";
            if (index == 1)
            {
                // The first block opens with a tag byte and a length byte. A length of 0 means no
                // records. Above 0x80 the low bits give how many length bytes follow, so 0x82
                // means 2 more, and (2 + 2) * 2 = 8 characters are skipped. Otherwise 2 bytes (4
                // characters) are skipped.
                int startindex = Convert.ToInt16(data.Substring(2, 2), 16);//开始索引
                if (startindex == 0) return;
                if (startindex > 0x80)//长度大于127个字节时高位是以0x81开始，0x82
                {
                    int count = startindex - 0x80;
                    data = data.Substring((2 + count) * 2);
                }
                else data = data.Substring(2 * 2);
            }
            r = formatData.GetDetailData_DLMS(data);
            string[] scol = r.Split('&');//col
            for (int i = 0; i < scol.Length; i++)//total row
            {
                // Numbering continues from the rows already in the grid, so rows from later blocks
                // follow on from the first.
                int row = gridLoadProfile.Rows.Count;
                string scell = scol[i];
                string[] array = scell.Split(';');//col
                string[] pCols = new string[array.Length + 1];
                for (int j = 0; j < array.Length + 1; j++)
                {
                    if (j == 0) pCols[j] = (row + 1).ToString();
                    else
                    {
                        // Value j - 1 in a record belongs to channel j - 1, whose unit decides how
                        // it is shown.
                        if (units[j - 1] == "DateTime")
                        {
                            pCols[j] = formatData.FormatDateTime(array[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))//96.10.3
                        {
                            pCols[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(array[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))//96.10.2
                        {
                            pCols[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(array[j - 1]));
                        }
                        else
                        {
                            pCols[j] = GetProfileData(array[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(pCols);
                // Moving the current cell keeps the newest row in view as blocks arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[row].Cells[0];
            }
        }
    }
}
