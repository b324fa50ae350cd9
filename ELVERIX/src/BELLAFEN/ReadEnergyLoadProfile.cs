/*
 * Reads a meter's load profile over a serial link and shows it in a grid that can be exported to
 * Excel. On Read, btnRead_Click loads port and meter settings from sys.cfg and performs the
 * handshake. It then issues a fixed series of reads: capture period, entries in use, profile
 * entries, channel list, units and scales, and finally the profile data, either all of it or only
 * the range between the two date pickers. CreatLoadCurveGrid builds one column per channel and
 * marks special columns in units; GetUnitAndScale then fills units and scales, and
 * DisplayLoadProfile uses both arrays to turn each returned block into rows. Stop only sets a flag
 * that the block loop checks between reads, and the finally block resets the meter, closes the
 * port and re-enables Read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;

namespace ELVERIX.BELLAFEN
{
    /// <summary>
    /// Form that drives one load-profile read session and holds the per-column decoding state
    /// shared by the grid-building and row-filling methods.
    /// </summary>
    public class ReadEnergyLoadProfile : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owning main form; btnRead_Click casts it to Main_BELLAFEN to write progress and failure
        /// lines to its log.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnRead;
        private DataGridView gridLoadProfile;
        private Panel panel5;
        private TextBox txtCapturePeriod;
        private Label lbCapturePeriod;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        DataTable tabMeterCmdGroup = new DataTable();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        string MeterKind = "";
        int MeterProtocol = 0;
        /// <summary>
        /// Set by btnStop_Click and checked at the top of each pass of the block loop in
        /// btnRead_Click; Application.DoEvents lets the click run while a read is in progress.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Per-channel kind or unit, indexed by channel position (grid column minus one):
        /// "DateTime", "Status_3", "Status_1", a unit string such as "kWh", or "" for a plain
        /// number; sized for at most 60 capture columns.
        /// </summary>
        private string[] units = new string[60];//NumberOfProfileItem
        /// <summary>
        /// Per-channel decimal exponent set by GetUnitAndScale; GetProfileData multiplies the raw
        /// value by 10 to this power.
        /// </summary>
        private int[] scales=new int[60];
        FormatData formatData = new FormatData();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread only decides whether Read starts enabled; btnRead_Click disables the button
        /// during a read and re-enables it afterwards.
        /// </summary>
        public ReadEnergyLoadProfile(Main_BELLAFEN m, bool canread)
        {
            InitializeComponent();
            main = m;

            //按钮有读的权限
            this.btnRead.Enabled = canread;
        }

        /// <summary>
        /// 界面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReadEnergy_Load(object sender, System.EventArgs e)
        {
            // Runs at load so the translated texts replace the designer defaults before the user
            // can start a read.
            GetLocalLanguage();
        }

        /// <summary>
        /// 读取本地语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // The label texts set here are also reused as progress prefixes in the log by
            // btnRead_Click.
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadEnergyLoadProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }

        

        /// <summary>
        /// stop reading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStop_Click(object sender, System.EventArgs e)
        {
            // Takes effect only at the next block-loop check, so the block currently being read
            // still finishes.
            stop = true;
        }

        private void btnExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Resetting the cursor in finally keeps the wait cursor from sticking if the
                // export throws.
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the grid columns from the channel list: each entry is
        /// "ClassID;OBIS-hex;Attribute". Column 0 is the row number, and channel i becomes column
        /// i+1 with a header from the ProfileItems table, or the dotted OBIS when the table has no
        /// match.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            this.gridLoadProfile.Columns.Clear();
            int len = arrary.Length;
            this.gridLoadProfile.Columns.Add("Index", "NO.");

            //如果没有数据，则只留序号一列
            if (arrary[0] == "") return;

            for (int i = 0; i < len; i++)
            {
                string headtext = "";
                string str = arrary[i];
                string[] data = str.Split(';');
                string ClassID = data[0];
                string OBIS = data[1];
                string proOBIS = "";
                // Turns the 12 hex characters into six decimal bytes separated by "-", ":" and "."
                // in turn. For example, "0100010800FF" becomes "1-0:1.8.0.255." and the trailing
                // dot is removed below.
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            proOBIS = proOBIS + Convert.ToByte(OBIS.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            proOBIS = proOBIS + Convert.ToByte(OBIS.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            proOBIS = proOBIS + Convert.ToByte(OBIS.Substring(2 * j, 2), 16) + ".";
                            break;
                    }

                }

                OBIS = proOBIS.Substring(0, proOBIS.Length - 1);

                String Attribute = data[2];
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassID and Attribute have their quotes doubled; OBIS needs no escaping because
                // it was rebuilt from numbers and separators only.
                strSql = String.Format(strSql, ClassID.Replace("'", "''"), OBIS, Attribute.Replace("'", "''"));
                DataTable tmpTb = database.GetTable(strSql);
                if (tmpTb.Rows.Count != 0)
                {
                    string ItemName = tmpTb.Rows[0]["ItemName"].ToString();
                    headtext = lang.GetLanguage("proFileItem" + tmpTb.Rows[0]["Item"].ToString());
                    units[i] = "";
                   
                    // These markers make DisplayLoadProfile format the column as a date or as a
                    // status explanation instead of scaling it, and make GetUnitAndScale leave the
                    // header without a unit suffix.
                    if (OBIS == "0-0:1.0.0.255" || Attribute == "5")
                        units[i] = "DateTime";
                    if (OBIS == "0-0:96.10.3.255")
                        units[i] = "Status_3";
                    if (OBIS == "0-0:96.10.2.255")
                        units[i] = "Status_1";
                }
                else
                {
                    headtext = OBIS;
                    units[i] = "";
                }

                // Added in channel order, so column i+1 matches units[i] and the field order
                // inside each data record.
                this.gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), headtext);
                if (units[i].Contains("Status"))
                    this.gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Parses the units-and-scales response. The first 4 hex characters are dropped, the rest
        /// is split into one ';' entry per channel, and each entry gives scale;unit-code. It must
        /// run after CreatLoadCurveGrid because it writes into units and edits the header of column
        /// i+1.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string str = data;
            string[] attribute = str.Split(new char[] { ';' });
            for (int i = 0; i < attribute.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(attribute[i]);
                string[] dat1 = (data).Split(new char[] { ';' });
                data = formatData.GetDlmsUnit(Convert.ToByte(dat1[1]));
                // An empty unit leaves the marker set by CreatLoadCurveGrid in place.
                if (data != "") units[i] = data;
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        // Power and energy units get a "k" prefix; GetProfileData divides values
                        // with these prefixed units by 1000 to match. For example, "Wh" becomes
                        // "kWh".
                        units[i] = "k" + units[i];
                        break;
                }
               
                scales[i] = Convert.ToInt16(dat1[0]);
                // Marker columns and unitless columns keep their plain header; other headers gain
                // the unit, for example "Energy" becomes "Energy[kWh]".
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn col = this.gridLoadProfile.Columns[i + 1];
                    col.HeaderText = col.HeaderText + "[" + units[i] + "]";
                }
            }
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRead_Click(object sender, System.EventArgs e)
        {

            // Every setting has a default, so a missing sys.cfg or key still gives COM1 at 1200
            // baud with 200 ms sleep and 1500 ms wait.
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = inifile.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
           
            int sp = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int wa = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            FTHMS_Normal d = new FTHMS_Normal();
            bool RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));

            string meterNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string meterPass = inifile.ReadStrValue("Config", "Password", "");

            d.SetCom(com, baud);
            // The two address values are padded to at least two characters, so a one-digit "5" is
            // sent as "05".
            d.SetPara(PriAddr.PadLeft(2,'0'), MeterAddr.PadLeft(2,'0'), meterNo);
            d.Password = meterPass;
            d.HLSkey = null;
            d.SleeppingTime = sp;
            d.WaittingTime = wa;
            d.RS485 = RS485;

            string str = "";
            FormatData fd = new FormatData();
            // Columns are cleared before the handshake so a failed read does not leave the
            // previous result's headers showing.
            this.gridLoadProfile.Columns.Clear();
            try
            {
                this.btnRead.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                
                //协商
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure, return still passes through finally, so the port is closed
                // and Read is re-enabled.
                if (!d.ShakingHand(ref str))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(d.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }
                
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    
                //读取capture period
                string s = string.Empty;
                string response = string.Empty;
                string classid = string.Empty;
                string obis = string.Empty;
                // Every request below is class id + OBIS hex + a two-byte suffix, placed in
                // MeterCmd and sent by Read; the suffix picks which value comes back.
                classid = "0007";
                obis = fd.OBISToString("1.0.99.1.0.255");

                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, this.lbCapturePeriod.Text +"......");
                response = classid + obis + "0400";
                d.MeterCmd = response;
                Application.DoEvents();
                    
                s = d.Read();
                if (s == "" || s == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(d.ReturnErrorInfo) + ")\r");
                    return;
                }

                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                s = fd.GetDetailData_DLMS(s);
                // The meter returns seconds, and this is integer division to whole minutes: 900
                // shows "15 min", while 90 shows "1 min".
                this.txtCapturePeriod.Text = (Convert.ToUInt32(s) /60).ToString() + " min";
                    
                //最大记录数
               
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                    response = classid + obis + "0700";
                    d.MeterCmd=response;
                    Application.DoEvents();
                    
                    s = d.Read();
                    if (s == "" || s == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(d.ReturnErrorInfo) + ")\r");
                        return;
                    }

                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    this.txtUsedRecord.Text = fd.GetDetailData_DLMS(s);
                    
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                    response = classid + obis + "0800";
                    d.MeterCmd = response;
                    Application.DoEvents();
                    
                    s = d.Read();
                    if (s == "" || s == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(d.ReturnErrorInfo) + ")\r");
                        return;
                    }

                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    this.txtMaxRecord.Text = fd.GetDetailData_DLMS(s);
                //通道
                
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                response = classid + obis + "0300";
                d.MeterCmd = response;
                Application.DoEvents();
                    
                s = d.Read();
                if (s == "" || s == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(d.ReturnErrorInfo) + ")\r");
                    return;
                }
                s = fd.GetDetailData_DLMS(s);
                string text = s;
                // Channels arrive as '&'-separated entries, each of which CreatLoadCurveGrid
                // splits on ';'.
                string[] sArray = text.Split(new char[] { '&' });
                CreatLoadCurveGrid(sArray);
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int len = sArray.Length;

                //刻度
                
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                response = "0007" + fd.OBISToString("1.0.94.7.4.255") + "0200";
                d.MeterCmd = response;
                Application.DoEvents();
                    
                s = d.Read();
                if (s == "" || s == null)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(d.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // Reads a different OBIS than the profile itself; its entries are matched to
                // channels only by position.
                GetUnitAndScale(s);
                
                
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // The all-data request uses the plain suffix, while the range request uses a
                // different suffix followed by a selective-access block built from the two
                // pickers.
                if (rbAllData.Checked)
                    response = classid + obis + "0200";
                else
                {
                    //读时间段选项
                    int iYear = dtTimeFrom.Value.Year;
                    int iMonth = dtTimeFrom.Value.Month;
                    int iDay = dtTimeFrom.Value.Day;
                    // DayOfWeek numbers Sunday as 0, which pads to "00" and is rewritten as "07";
                    // Monday to Saturday stay "01" to "06".
                    string sWeek = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");

                    //00 00 front time
                    string sTimeFrom = iYear.ToString("X4") + iMonth.ToString("X2") + iDay.ToString("X2") + sWeek
                                        + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    
                    iYear = dtTimeTo.Value.Year;
                    iMonth = dtTimeTo.Value.Month;
                    iDay = dtTimeTo.Value.Day;
                    sWeek = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");

                    //00 00 back time
                    string sTimeTo = iYear.ToString("X4") + iMonth.ToString("X2") + iDay.ToString("X2") + sWeek
                                     + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The fixed hex prefix and the "090C" markers are sent exactly as written,
                    // with the from and to timestamps placed between them.
                    string CaptureObject = "010204020412000809060000010000FF0F02120000090C" + sTimeFrom
                                            + "090C" + sTimeTo + "0100";

                    response = classid + obis + "0201" + CaptureObject;
                }
                d.MeterCmd = response;
                Application.DoEvents();

                //回抄
                bool more = true;
                bool repeat = false;
                int iBlock = 1;
                stop = false;

                while (more)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }

                    // Only the first call asks for a new transfer; later calls pass repeat=true to
                    // get the next block, and ReadLoadProfile clears more after the last block.
                    if (iBlock == 1)
                        repeat = false;
                    else
                        repeat = true;

                    s = d.ReadLoadProfile(ref more, repeat);
                    if (s == "" || s == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(d.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A bare "0100" reply is treated as the end of the data and logged as success,
                    // with no rows added.
                    if (s == "0100")
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // iBlock tells DisplayLoadProfile whether the block still carries the header
                    // that must be skipped.
                    DisplayLoadProfile(s, iBlock);
                    iBlock++;
                }

                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                // Runs on every exit from the try, including early returns after a failed read, so
                // the meter session is reset, the port is closed and Read is re-enabled.
                d.ResetMeter();
                d.CloseCom();
                this.btnRead.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Scales one raw value, then converts it to kilo units. For example, "12345" with scaler
        /// -2 becomes 123.45; if the unit is "kWh", that is divided by 1000 to give 0.12345. A
        /// scaler of 0 leaves the text unchanged for the unit step.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string profileData = data;
            if (scaler != 0)
            {
                profileData = (Convert.ToDouble(profileData) * Math.Pow(10, scaler)).ToString();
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
                        // The list matches the units that GetUnitAndScale prefixed with "k", so
                        // only those columns are divided.
                        profileData = (Convert.ToDecimal(profileData) / 1000.000M).ToString();
                        break;
                }
            }
            return profileData;
        }

        /// <summary>
        /// Adds one grid row per '&amp;'-separated record in a data block; each record's ';' fields
        /// are converted according to units and scales at the same channel position.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string str = "";
            if (index == 1)
            {
                // Only the first block starts with a header whose length byte is read as hex. A
                // value of 0 means no data. Above 128, the low bits count the extra length bytes
                // to skip: "82" gives 130, so 2 extra bytes are skipped, 4+4 hex characters in
                // all. Otherwise only the first 4 characters are dropped.
                int headlen = Convert.ToInt16(data.Substring(2, 2), 16);
                if (headlen == 0) return;
                if (headlen > 128)
                {
                    headlen = headlen - 128;
                    data = data.Substring(4 + headlen * 2);
                }
                else
                    data = data.Substring(4);
            }
            str = formatData.GetDetailData_DLMS(data);
            string text = str;
            string[] sArray = text.Split(new char[] { '&' });
            for (int j = 0; j < sArray.Length; j++)
            {
                // Taken before the row is added, so count+1 numbers the rows 1, 2, 3 across all
                // blocks, and Rows[count] is the new row.
                int count = this.gridLoadProfile.Rows.Count;
                string str2 = sArray[j];
                string[] DataArray = str2.Split(new char[] { ';' });
                string[] row = new string[DataArray.Length + 1];
                for (int k = 0; k < DataArray.Length + 1; k++)
                {
                    if (k == 0)
                        row[k] = (count + 1).ToString();
                    else
                    {
                        // Field k-1 belongs to column k, so units and scales are read at k-1.
                        if (units[k - 1] == "DateTime")
                        {
                           row[k] = formatData.FormatDateTime(DataArray[k - 1], true, false);
                        }
                        else if (units[k - 1].Contains("Status_3"))
                        {
                            row[k] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(DataArray[k - 1]));
                        }
                        else if (units[k - 1].Contains("Status_1"))
                        {
                            row[k] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(DataArray[k - 1]));
                        }
                        else
                        {
                            row[k] = GetProfileData(DataArray[k - 1], scales[k - 1], units[k - 1]);
                        }
                    }
                }
                this.gridLoadProfile.Rows.Add(row);
                // Moving the current cell to the new row keeps the latest record in view while
                // blocks arrive.
                this.gridLoadProfile.CurrentCell = this.gridLoadProfile.Rows[count].Cells[0];
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: buttons on top, the range and count panel below them, and the grid
        /// filling the rest. The Chinese and English texts set here are overwritten by
        /// GetLocalLanguage when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gridLoadProfile = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.txtCapturePeriod = new System.Windows.Forms.TextBox();
            this.lbCapturePeriod = new System.Windows.Forms.Label();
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
            this.btnRead = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(865, 565);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gridLoadProfile);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 46);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(865, 519);
            this.panel3.TabIndex = 1;
            // 
            // gridLoadProfile
            // 
            this.gridLoadProfile.AllowDrop = true;
            this.gridLoadProfile.AllowUserToAddRows = false;
            this.gridLoadProfile.AllowUserToOrderColumns = true;
            this.gridLoadProfile.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLoadProfile.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gridLoadProfile.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLoadProfile.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridLoadProfile.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridLoadProfile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLoadProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLoadProfile.Location = new System.Drawing.Point(0, 69);
            this.gridLoadProfile.MultiSelect = false;
            this.gridLoadProfile.Name = "gridLoadProfile";
            this.gridLoadProfile.ReadOnly = true;
            this.gridLoadProfile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridLoadProfile.RowHeadersVisible = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridLoadProfile.RowTemplate.Height = 23;
            this.gridLoadProfile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridLoadProfile.Size = new System.Drawing.Size(865, 450);
            this.gridLoadProfile.TabIndex = 107;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.txtCapturePeriod);
            this.panel5.Controls.Add(this.lbCapturePeriod);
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
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(865, 69);
            this.panel5.TabIndex = 106;
            // 
            // txtCapturePeriod
            // 
            this.txtCapturePeriod.Location = new System.Drawing.Point(112, 39);
            this.txtCapturePeriod.Name = "txtCapturePeriod";
            this.txtCapturePeriod.ReadOnly = true;
            this.txtCapturePeriod.Size = new System.Drawing.Size(71, 22);
            this.txtCapturePeriod.TabIndex = 155;
            // 
            // lbCapturePeriod
            // 
            this.lbCapturePeriod.AutoSize = true;
            this.lbCapturePeriod.Location = new System.Drawing.Point(15, 43);
            this.lbCapturePeriod.Name = "lbCapturePeriod";
            this.lbCapturePeriod.Size = new System.Drawing.Size(88, 14);
            this.lbCapturePeriod.TabIndex = 154;
            this.lbCapturePeriod.Text = "Capture period";
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(405, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new System.Drawing.Point(293, 39);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(226, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(196, 41);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(376, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new System.Drawing.Point(472, 38);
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
            this.rbAllData.Size = new System.Drawing.Size(96, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "read all data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new System.Drawing.Point(374, 42);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(128, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(81, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnRead);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(865, 46);
            this.panel2.TabIndex = 0;
            // 
            // btnRead
            // 
            this.btnRead.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnRead.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRead.Location = new System.Drawing.Point(9, 8);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(97, 30);
            this.btnRead.TabIndex = 25;
            this.btnRead.Text = "抄表";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(215, 8);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(112, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // ReadEnergyLoadProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ReadEnergyLoadProfile";
            this.Text = "Read Load Profile";
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}
