/*
 * Reads a profile from a meter over a serial link through the DLMS protocol object and shows its
 * entries as rows in gridLoadProfile, with buttons to export the grid to Excel and to stop a read.
 * A read runs entirely on the UI thread. btnRead_Click handshakes and reads two counters into the
 * text boxes. It then reads the channel list that CreatLoadCurveGrid turns into columns, the units
 * and scalers that GetUnitAndScale applies to the headers, and the data packets that
 * DisplayLoadProfile turns into rows. The units and scales arrays are filled per channel position
 * before any row is decoded, so this order must be kept; the stop flag set by btnStop_Click is
 * polled between packets.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Protocol;
using Database;

namespace ELVERIX.DORLERIO_1
{
    public partial class ReadYearlyBillingProfile : Form
    {
        /// <summary>
        /// Owning window, cast to Main_DORLERIO_1 whenever a line is written to its log.
        /// </summary>
        private Form main;
        private System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable();

        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private string MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by btnStop_Click; it is reset at the start of each read and checked before every
        /// packet request.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Per-channel unit text, indexed by channel position, so entry i belongs to grid column
        /// i+1. Besides real units it holds the markers "DateTime", "Status_3" and "Status_1",
        /// which DisplayLoadProfile uses to pick a formatter. The array holds 60 channels, so a
        /// channel index must stay below 60.
        /// </summary>
        private string[] units = new string[60];

        /// <summary>
        /// Per-channel power-of-ten exponent reported by the meter, indexed like units and applied
        /// in GetProfileData.
        /// </summary>
        private int[] scales = new int[60];

        private FormatData formatData = new FormatData();

        /// <summary>
        /// canread only sets the initial state of the read button; m is kept for logging.
        /// </summary>
        public ReadYearlyBillingProfile(Main_DORLERIO_1 m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnRead.Enabled = canread;
        }
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        /// <summary>
        /// Replaces the designer's fixed captions with strings looked up by key in the current
        /// language; it runs on Load, after InitializeComponent has set the designer texts.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadYearlyBillingProfile");

            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }
        /// <summary>
        /// The cursor is restored in finally, so a failing export does not leave the wait cursor
        /// showing.
        /// </summary>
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
        /// <summary>
        /// Rebuilds the grid columns from the channel list: a leading row-number column, then one
        /// column per entry. Each entry is "classID;obisHex;attribute", where obisHex holds six hex
        /// byte pairs. The caption comes from the ProfileItems table when a matching row exists;
        /// otherwise the dotted OBIS text is used.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int n = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty first entry means no channels, and the grid keeps only the number column.
            if (arrary[0] == "") return;
            for (int i = 0; i < n; i++)
            {
                string itemname = "";
                string cmdname = arrary[i];
                string[] cmd = cmdname.Split(';');
                string stClassID = cmd[0];
                string stobis = cmd[1];
                string ss = "";
               
                // Converts each hex pair to decimal and joins the pairs with "-", ":" and "." in
                // turn. For example, "0100010800FF" gives "1-0:1.8.0.255.", and the trailing dot
                // is cut off below.
                for (int k = 0; k < 6; k++)
                {
                    switch (k)
                    {
                        case 0:
                            ss = ss + Convert.ToByte(stobis.Substring(2 * k, 2), 16) + "-";
                            break;
                        case 1:
                            ss = ss + Convert.ToByte(stobis.Substring(2 * k, 2), 16) + ":";
                            break;
                        default:  //2-5
                            ss = ss + Convert.ToByte(stobis.Substring(2 * k, 2), 16) + ".";
                            break;
                    }

                }

                stobis = ss.Substring(0, ss.Length - 1);
                string strattribute = cmd[2];
                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so the values cannot end the SQL string literal early.
                sql = string.Format(sql, stClassID.Replace("'", "''"), stobis.Replace("'", "''"), strattribute.Replace("'", "''"));
                System.Data.DataTable tab = database.GetTable(sql);
                // Reset first, so a channel with no table match has an empty unit and is shown as
                // a scaled number.
                units[i] = "";
                if (tab.Rows.Count != 0)
                {
                    string cmddetail = tab.Rows[0]["ItemName"].ToString();
                    itemname = lang.GetLanguage("proFileItem"+ tab.Rows[0]["Item"].ToString());
                    // These checks only run when the table has a row. They mark columns that
                    // DisplayLoadProfile formats as date/time or status text instead of numbers.
                    if (stobis == "0-0:1.0.0.255" || strattribute == "5") units[i] = "DateTime";
                    if (stobis == "0-0:96.10.3.255") units[i] = "Status_3";
                    if (stobis == "0-0:96.10.2.255") units[i] = "Status_1";
                }
                else
                    itemname = stobis;

                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), itemname);


                // Status columns wrap because their explanation text can be longer than a number.
                if (units[i].Contains("Status"))
                    gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }

        }
        /// <summary>
        /// Reads the unit and scaler list and matches it to the channels by position. Entry i sets
        /// scales[i], sets units[i] when its unit code maps to text, and decorates grid column i+1.
        /// The first four hex characters of the reply are skipped before the list is split on ';'.
        /// The columns must already exist, so this runs after CreatLoadCurveGrid.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] cmd = data.Split(';');
            for (int i = 0; i < cmd.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(cmd[i]);
                string[] scalerAndUnit = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(scalerAndUnit[1]));
                // A non-empty unit replaces any marker CreatLoadCurveGrid set for that channel; an
                // empty one leaves the marker in place.
                if (data != "") units[i] = data;
                // Power and energy units get a "k" prefix, e.g. "Wh" becomes "kWh". GetProfileData
                // then divides those values by 1000 so the cells match the header.
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        units[i] = "k" + units[i];
                        break;
                }
                scales[i] = Convert.ToInt16(scalerAndUnit[0]);
                // Marker columns keep their plain header; only real units are appended in
                // brackets, e.g. "[kWh]".
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn col = gridLoadProfile.Columns[i + 1];
                    col.HeaderText = col.HeaderText + "[" + units[i] + "]";
                }
            }
        }
        /// <summary>
        /// Runs the whole read synchronously. Each step logs its name, sends one request and
        /// returns early on an empty reply. Whichever step ends the read, the finally block resets
        /// the meter, closes the port and re-enables the button. Connection settings come from
        /// sys.cfg in the application folder, using the default in each ReadStrValue call when a
        /// key is missing.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strcom = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol meterProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meterProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            meterProtocol.SetCom(strcom, baud);

            // Both addresses are padded to at least two characters, e.g. "5" becomes "05".
            meterProtocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), meterno);
            meterProtocol.Password = pwd;
            meterProtocol.HLSkey = null;
            meterProtocol.SleeppingTime = sleepTime;
            meterProtocol.WaittingTime = WaittingTime;

            string strResult = "";

            FormatData fd = new FormatData();


            // Clearing here removes the previous result even if the handshake then fails.
            gridLoadProfile.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnRead.Enabled = false;

                //****************Shake hand****************//
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!meterProtocol.ShakingHand(ref strResult))
                {
                    (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strResult));
                    return;
                }
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string cmdCode = string.Empty;

                string classID = "0007";
                string obis = fd.OBISToString("0.0.99.98.14.255");

                //*********************************读负荷曲线事件数组个数**********************************//
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmdCode = classID + obis + "0700";
                meterProtocol.MeterCmd = cmdCode;
                // DoEvents lets the log text repaint before the blocking read.
                Application.DoEvents();
                strResult = meterProtocol.Read();
                if (strResult == "" || strResult == null)
                {
                    (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = fd.GetDetailData_DLMS(strResult);

                //****************************读负荷曲线事件参数个数**********************************//
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmdCode = classID + obis + "0800";
                meterProtocol.MeterCmd = cmdCode;
                Application.DoEvents();
                strResult = meterProtocol.Read();
                if (strResult == "" || strResult == null)
                {
                    (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = fd.GetDetailData_DLMS(strResult);

                //****************Read Chanell****************//
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmdCode = classID + obis + "0300";
                meterProtocol.MeterCmd = cmdCode;
                Application.DoEvents();
                strResult = meterProtocol.Read();
                if (strResult == "" || strResult == null)
                {
                    (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                // The decoded channel list separates entries with '&'. It must become columns
                // before units and rows are added.
                strResult = fd.GetDetailData_DLMS(strResult);
                string[] cmds = strResult.Split('&');
                CreatLoadCurveGrid(cmds);
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int n = cmds.Length;
                //*******************************read unit and scaler******************************//
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                cmdCode = "0007" + fd.OBISToString("1.0.94.7.8.255") + "0200";
                meterProtocol.MeterCmd = cmdCode;
                Application.DoEvents();
                strResult = meterProtocol.Read();
                if (strResult == "" || strResult == null)
                {
                    (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(strResult);
                //***************Read Profile Data************//
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // With "read all data" the whole buffer is requested; otherwise a range request is
                // built from the two pickers.
                if (rbAllData.Checked) cmdCode = classID + obis + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // The numeric day of week is padded to two digits, and Sunday's "00" becomes
                    // "07"; since values run 0 to 6, no other value contains "00". As an example,
                    // year 2023 becomes "07E7", a Sunday "07" and 14:30 "0E1E", followed by ten
                    // zeros.
                    string dayOfWeek = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");

                    string stTimeFrom = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    dayOfWeek = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string stTimeTo = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + dayOfWeek + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    string cmddetail = "010204020412000809060000010000FF0F02120000090C" + stTimeFrom + "090C" + stTimeTo + "0100";
                    cmdCode = classID + obis + "0201" + cmddetail;

                }

                meterProtocol.MeterCmd = cmdCode;
                Application.DoEvents();
                // ReadLoadProfile clears GetNextPacket through ref when no more packets follow.
                // The first call is made with IsNextPacket false and every later one with true.
                bool GetNextPacket = true;
                bool IsNextPacket = false;
                int index = 1;
                // Reset again so a Stop click during the earlier steps does not end the data loop
                // before it starts.
                stop = false;

                while (GetNextPacket)
                {
                    // Pumping messages here lets a Stop click reach btnStop_Click while this loop
                    // runs. Breaking out still logs success and goes through finally.
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (index == 1)
                        IsNextPacket = false;
                    else
                        IsNextPacket = true;
                    strResult = meterProtocol.ReadLoadProfile(ref GetNextPacket, IsNextPacket);
                    if (strResult == "" || strResult == null)
                    {
                        (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meterProtocol.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    // A reply of exactly "0100" ends the read as a success with no rows added.
                    if (strResult == "0100")
                    {
                        (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(strResult, index);
                    // index only tells DisplayLoadProfile whether this is the first packet, whose
                    // header it must strip.
                    index += 1;

                }
                (main as Main_DORLERIO_1).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                meterProtocol.ResetMeter();
                meterProtocol.CloseCom();
                btnRead.Enabled = true;
                
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Applies the scaler as a power of ten, then divides k-prefixed values by 1000 (the
        /// decimal constant is 1000.000). For example, raw "12345" with scaler 1 and unit "kWh"
        /// becomes 123450 and then 123.45. With a zero scaler and an empty or other unit, the text
        /// is returned unchanged.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string meterData = data;
            if (scaler != 0)
            {
                meterData = (Convert.ToDouble(meterData) * Math.Pow(10, scaler)).ToString();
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
                        meterData = (Convert.ToDecimal(meterData) / new decimal(1000000, 0, 0, false, 3)).ToString();
                        break;
                }
            }
            return meterData;
        }
        /// <summary>
        /// Adds one grid row per '&amp;'-separated entry in a packet, with one cell per
        /// ';'-separated field after the row number. Only the first packet carries a length header,
        /// whose length byte sits at hex characters 2-3. When that byte is above 128, its excess
        /// over 128 is the count of extra length bytes to skip, e.g. 0x82 skips two more bytes
        /// (four characters). A zero length means no entries, and nothing is added.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string cmd = "";
            if (index == 1)
            {
                int nlen = Convert.ToInt16(data.Substring(2, 2), 16);
                if (nlen == 0) return;
                if (nlen > 128)
                {
                    int nbytes = nlen - 128;
                    data = data.Substring(4 + nbytes * 2);
                }
                else
                    data = data.Substring(4);
            }
            cmd = formatData.GetDetailData_DLMS(data);
            string[] cmds = cmd.Split('&');
            for (int i = 0; i < cmds.Length; i++)
            {
                // Numbering comes from the rows already present, so it continues across packets.
                int n = gridLoadProfile.Rows.Count;
                string onedata = cmds[i];
                string[] subcmds = onedata.Split(';');
                object[] buf = new object[subcmds.Length + 1];
                for (int k = 0; k < subcmds.Length + 1; k++)
                {
                    if (k == 0) buf[k] = (n + 1).ToString();  //index
                    else
                    {
                        // Field k-1 belongs to channel k-1, so its units marker picks the
                        // formatter; unmarked fields are scaled as numbers.
                        if (units[k - 1] == "DateTime")
                        {
                            buf[k] = formatData.FormatDateTime(subcmds[k - 1], true, false);
                        }
                        else if (units[k - 1].Contains("Status_3"))
                        {
                            buf[k] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(subcmds[k - 1]));
                        }
                        else if (units[k - 1].Contains("Status_1"))
                        {
                            buf[k] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(subcmds[k - 1]));
                        }
                        else
                        {
                            buf[k] = GetProfileData(subcmds[k - 1], scales[k-1], units[k-1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(buf);
                // Moving the current cell to the new row scrolls the grid to it as rows arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[n].Cells[0];
            }

        }
        

    }
}
