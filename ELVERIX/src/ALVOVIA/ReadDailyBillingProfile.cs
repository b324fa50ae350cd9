/*
 * Reads a daily billing profile from an electricity meter over a serial DLMS link and shows it in
 * a grid that can be exported to Excel. A Read click first reads the profile's capture period,
 * entries in use, maximum entries and capture-object list, and builds one grid column per capture
 * object. It then reads units and scalers from a second object and fills the grid block by block,
 * either the whole buffer or a date range. The shared units and scales arrays tie these steps
 * together: column building and unit reading fill them by capture-object position, and row display
 * uses them to format each field. The Stop button sets a flag that the block loop checks between
 * blocks.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Database;
using System.Text.RegularExpressions;

namespace ELVERIX.ALVOVIA
{
    /// <summary>
    /// The form must be built with a Main_ALVOVIA owner, whose log box receives a progress line for
    /// each read step.
    /// </summary>
    public class ReadDailyBillingProfile : Form
    {
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used only to look up column captions in the ProfileItems table by class id, OBIS code
        /// and attribute.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private String MeterKind = "";
        private int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and checked before each block request; btnRead_Click clears it at
        /// its start and again just before the block loop.
        /// </summary>
        private Boolean stop = false;
        /// <summary>
        /// Per capture object (column index minus one): a unit string, or one of the markers
        /// "DateTime", "Status_3" and "Status_1" that choose how DisplayLoadProfile formats the
        /// field; values persist from one read to the next.
        /// </summary>
        String[] units = new String[60];
        /// <summary>
        /// Per capture object, the power-of-ten scaler from GetUnitAndScale that GetProfileData
        /// applies to each raw value.
        /// </summary>
        int[] scales = new int[60];
        /// <summary>
        /// Shared by GetUnitAndScale and DisplayLoadProfile; btnRead_Click declares its own local
        /// FormatData instance.
        /// </summary>
        FormatData formatData = new FormatData();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.DataGridView gridLoadProfile;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox txtCapturePeriod;
        private System.Windows.Forms.Label lbCapturePeriod;
        private System.Windows.Forms.DateTimePicker dtTimeTo;
        private System.Windows.Forms.TextBox txtUsedRecord;
        private System.Windows.Forms.DateTimePicker dtTimeFrom;
        private System.Windows.Forms.Label lbUsedRecord;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.TextBox txtMaxRecord;
        private System.Windows.Forms.RadioButton rbAllData;
        private System.Windows.Forms.Label lbMaxRecord;
        private System.Windows.Forms.RadioButton rbSelectTime;

        public ReadDailyBillingProfile(Main_ALVOVIA m, bool canread)
        {
            InitializeComponent();
            // The constructor takes Main_ALVOVIA, so the casts of main in btnRead_Click
            // always succeed.
            main = m;
            // canread sets whether Read starts enabled.
            btnRead.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Replaces the designer captions with texts from Language, so every visible label
            // follows the current language.
            GetLocalLanguage();
        }

        private void GetLocalLanguage()
        {
            this.btnExport.Text = lang.GetLanguage("Export");
            this.btnStop.Text = lang.GetLanguage("Stop");
            this.btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadDailyBillingProfile");
            this.rbAllData.Text = lang.GetLanguage("AllData");
            this.rbSelectTime.Text = lang.GetLanguage("From");
            this.lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the running read sees it on its next pass through the block
            // loop, after Application.DoEvents has let this click run.
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.gridLoadProfile);
            }
            finally
            {
                // Runs even if SaveToExcel throws, so the cursor never stays busy.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears the grid, then builds column 0 ("NO.") and one column per capture-object string,
        /// each of the form "classID;OBIS-hex;attribute". It also fills units[i] with a marker for
        /// date-time and status columns, so it must run before GetUnitAndScale, which appends units
        /// to these headers.
        /// </summary>
        private void CreatLoadCurveGrid(String[] arrary)
        {
            gridLoadProfile.Columns.Clear();

            int count = arrary.Length;
            String itemName;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty first entry (what splitting an empty reply gives) leaves the grid with only
            // the number column.
            if (arrary[0] == "") return;
            //根据读出来的通道数，组建显示栏值信息
            for (int i = 0; i < count; i++)
            {
                itemName = "";
                String item = arrary[i];
                String[] capture_object = item.Split(';');
                String classID = capture_object[0];
                String obiostring = capture_object[1];


                String obios = "";
                for (int n = 0; n < 6; n++)
                {
                    if (n == 0) obios += Convert.ToByte(obiostring.Substring(n * 2, 2), 16) + "-";
                    else if (n == 1) obios += Convert.ToByte(obiostring.Substring(n * 2, 2), 16) + ":";
                    else obios += Convert.ToByte(obiostring.Substring(n * 2, 2), 16) + ".";
                }
                obiostring = obios.Substring(0, obios.Length - 1);

                String attribute = capture_object[2];           
                String strCmd = @"Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes in ClassID and Attribute are doubled so the SQL literal stays
                // intact; the OBIS text holds only digits and separators built above.
                strCmd = String.Format(strCmd, classID.Replace("'", "''"), obiostring, attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(strCmd);
                if (dt.Rows.Count != 0)
                {
                    String meteritemName = dt.Rows[0]["ItemName"].ToString();
                    itemName = lang.GetLanguage("proFileItem" + (dt.Rows[0]["Item"].ToString()));
                    units[i] ="";
                    // The clock object, or any attribute 5, is shown as a date-time; the three
                    // status OBIS codes get status markers read by DisplayLoadProfile.
                    if(obiostring=="0-0:1.0.0.255"||attribute=="5") units[i] = "DateTime";
                    if (obiostring == "0-0:96.10.3.255") units[i] = "Status_3";
                    if(obiostring == "0-0:96.10.2.255"||obiostring =="0-0:96.5.1.255") units[i] = "Status_1";
                }
                else
                {
                    // With no ProfileItems row, the header is the OBIS text itself, and an
                    // existing units[i] from a previous read is kept.
                    itemName = obiostring;
                    if (units[i] == null) units[i] = "";
                }

                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), itemName);
                // Status columns wrap, and the grid's AllCellsExceptHeaders row autosizing then
                // grows the row to fit the text.
                if (units[i].Contains("Status")) gridLoadProfile.Columns[i+1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Takes the raw reply, drops its first four hex digits, and splits the decoded result into
        /// one entry per capture object. Each entry gives "scaler;unit-code", which fills scales[i]
        /// and units[i] and adds "[unit]" to header i+1. Entries are matched to columns by position
        /// only.
        /// </summary>
        private void GetUnitAndScale(String data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            String f = data;
            String[] f1 = f.Split(';');
            for (int i = 0; i < f1.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(f1[i]);
                String S = data;
                string[] f2 = S.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(f2[1]));
                // An empty unit name leaves units[i] unchanged, so the DateTime and Status markers
                // set by CreatLoadCurveGrid survive.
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
                        // Power and energy units gain a "k" prefix, and GetProfileData divides
                        // their values by 1000 to match, e.g. "Wh" becomes "kWh".
                        units[i] = "k" + units[i];
                        break;
                    

                }
                // The scaler is signed, e.g. "-1" gives a factor of 0.1 in GetProfileData.
                scales[i] = Convert.ToInt16(f2[0]);
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn column = gridLoadProfile.Columns[i + 1];
                    column.HeaderText = column.HeaderText + "[" + units[i] + "]";
                }
            }
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            // Port, timing and meter addressing all come from sys.cfg beside the executable, with
            // the defaults shown used for missing keys.
            IniFiles.IniFiles Ini = new IniFiles.IniFiles();
            Ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            String comNo = Ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(Ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(Ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(Ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 retry = Convert.ToUInt32(Ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(Ini.ReadStrValue("COM", "RS485", "False"));
            String MeterNo = Ini.ReadStrValue("Config", "MeterNo", "");
            String PriAddr = Ini.ReadStrValue("Config", "PriAddr", "17");
            String MeterAddr = Ini.ReadStrValue("Config", "MeterAddr", "");
            String passWord = Ini.ReadStrValue("Config", "Password", "");
            p.SetCom(comNo, BaudRate);
            // PadLeft only adds zeros to short values: "1" becomes "01", and "17" stays as is.
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = passWord;
            p.HLSkey = null;
            p.SleeppingTime = SleepTime;
            p.WaittingTime = WaitTime;
            String back = "";
            FormatData formatData = new FormatData();
            // Clears the columns before any meter traffic, so a failed read leaves no stale
            // columns.
            this.gridLoadProfile.Columns.Clear();

            try
            {
                btnRead.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Every early return below still runs the finally block, which resets the meter,
                // closes the port and re-enables Read.
                if (!p.ShakingHand(ref back))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + 
                        lang.GetLanguage(p.ReturnErrorInfo )+ ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(back));
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                String backString = string.Empty;
                String cmd = string.Empty;
                String Class_id = string.Empty;
                String Obis = string.Empty;
                Class_id = "0007";
                // Class 7 is the DLMS profile-generic class; the requests below append a one-byte
                // attribute number and "00" to the class and OBIS hex.
                Obis = formatData.OBISToString("1.0.98.2.0.255");

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black,lbCapturePeriod.Text + "......");
                cmd = Class_id + Obis + "0400";//Capture period
                p.MeterCmd = cmd;
                // Lets the log line paint and pending clicks run before the blocking read.
                Application.DoEvents();
                backString = p.Read();
                if (backString == "" || backString == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The period arrives in seconds and is shown in whole minutes by integer division:
                // 86400 becomes "1440 min", 90 becomes "1 min".
                txtCapturePeriod.Text = (Convert.ToUInt32(formatData.GetDetailData_DLMS(backString))/60).ToString() + " min";

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmd = Class_id + Obis + "0700";//Used entries
                p.MeterCmd = cmd;
                Application.DoEvents();
                backString = p.Read();
                if (backString == "" || backString == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(backString);

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd = Class_id + Obis + "0800";
                p.MeterCmd = cmd;
                Application.DoEvents();
                backString = p.Read();
                if (backString == "" || backString == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(backString);


                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // Attribute 3 lists the capture objects; the decoded reply separates objects with
                // '&' and their fields with ';'.
                cmd = Class_id + Obis + "0300";
                p.MeterCmd = cmd;
                Application.DoEvents();
                backString = p.Read();
                if (backString == "" || backString == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                backString = formatData.GetDetailData_DLMS(backString);
                String[] backrRecord = backString.Split('&');
                this.CreatLoadCurveGrid(backrRecord);
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                int channel_number = backrRecord.Length;

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
                // Units and scalers come from a separate object, and its entries must line up one
                // to one with the capture objects read above.
                cmd = "0007" + formatData.OBISToString("1.0.94.7.2.255") + "0200";
                p.MeterCmd = cmd;
                Application.DoEvents();
                backString = p.Read();
                if (backString == "" || backString == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(backString);
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // Plain attribute 2 asks for the whole buffer; the else branch asks for attribute
                // 2 with selective access and a from/to range.
                if (rbAllData.Checked)
                    cmd = Class_id + Obis + "0200";
                else
                {
                    int year_from = dtTimeFrom.Value.Year;
                    int month_from = dtTimeFrom.Value.Month;
                    int day_from = dtTimeFrom.Value.Day;
                    // DayOfWeek numbers Sunday 0, so "00" becomes "07" while Monday to Saturday
                    // stay "01" to "06".
                    string strdotw_from = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Each time is 24 hex digits: four for the year (2000 gives "07D0"), two each
                    // for month, day, weekday, hour and minute, then ten zeros.
                    String timeFrom = year_from.ToString("X4") + month_from.ToString("X2") + day_from.ToString("X2") + strdotw_from
                        + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    int year_to = dtTimeTo.Value.Year;
                    int month_to = dtTimeTo.Value.Month;
                    int day_to = dtTimeTo.Value.Day;
                    string strdotw_to = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    String timeTo = year_to.ToString("X4") + month_to.ToString("X2") + day_to.ToString("X2") + strdotw_to
                        + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The range request is a fixed prefix, "090C" plus the from time, "090C" plus
                    // the to time, and a fixed suffix.
                    String cmd2 = "010204020412000809060000010000FF0F02120000090C" + timeFrom + "090C" + timeTo + "0100";

                    cmd = Class_id + Obis + "0201" + cmd2;
                }

                p.MeterCmd = cmd;
                Application.DoEvents();
                Boolean next = true;
                Boolean timerOn = false;
                int index = 1;
                stop = false;
                // ReadLoadProfile clears next once the meter reports the last block; the loop also
                // ends on Stop, an empty reply or a "0100" reply.
                while (next)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    // The first request is sent with timerOn false and every later block request
                    // with timerOn true.
                    if (index == 1) timerOn = false;
                    else timerOn = true;
                    backString = p.ReadLoadProfile(ref next, timerOn);
                    if (backString == "" || backString == null)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of exactly "0100" ends the read as a success with no rows added.
                    if (backString == "0100")
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black,  lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // index tells DisplayLoadProfile whether this block carries the leading array
                    // header.
                    DisplayLoadProfile(backString, index);
                    index++;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on success, early return and exception alike, so the port is always
                // released and Read re-enabled.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        /// <summary>
        /// Applies the scaler, then divides by 1000 for "k" units. Example: raw "12345", scaler -1,
        /// unit "kWh" gives 1234.5, then 12.345. A scaler of 0 returns the text untouched, so
        /// non-numeric fields pass through.
        /// </summary>
        private String GetProfileData(String data, int scaler, String unit)
        {
            String output = data;
            if (scaler != 0)
            {
                output = (Convert.ToDouble(output) * Math.Pow(10, scaler)).ToString();
                
            }
            if (unit != "")
            {
                switch(unit.Trim())
                {
                    case "kw":
                    case "kVA":
                    case "kvar":
                    case "kWh":
                    case "kVAh":
                    case "kvarh":
                    case "kW":
                        // Decimal division avoids binary rounding noise in the displayed text,
                        // e.g. 1234.5 / 1000 gives exactly 12.345.
                        output = (Convert.ToDecimal(output) / 1000.000m).ToString();
                        break;
                }
            }
            
            return output;
        }

        /// <summary>
        /// Decodes one reply block into grid rows, where '&amp;' separates records and ';'
        /// separates fields. Field k is formatted by units[k] and scales[k], so it relies on
        /// CreatLoadCurveGrid and GetUnitAndScale having run for the same capture objects.
        /// </summary>
        private void DisplayLoadProfile(String data, int index)
        {
            String backString = "";
            if (index == 1)
            {
                int length = 0;
                // Only the first block starts with a tag and element count: a count of 0 means no
                // records; above 128 the low bits give how many length bytes follow, e.g.
                // "0182..." gives 130, so 2 length bytes and 8 hex digits skipped.
                int sk = Convert.ToInt16(data.Substring(2, 2), 16);
                if (sk == 0) return;
                if (sk > 128)
                {
                    length = sk - 128;
                    data = data.Substring((4 + length * 2));
                }
                else data = data.Substring(4);
            }
            backString = formatData.GetDetailData_DLMS(data);
            String ss = backString;
            String[] strRecords = ss.Split('&');
            
            for (int i = 0; i < strRecords.Length; i++)
            {
                // Row numbers continue across blocks because they count rows already in the grid,
                // which holds only data rows since AllowUserToAddRows is false.
                int num = this.gridLoadProfile.Rows.Count;
                String strRecord = strRecords[i];
                String[] strRecord1 =strRecord.Split(';');
                String[] row = new String[strRecord1.Length + 1];
                for (int j = 0; j < strRecord1.Length + 1; j++)
                {
                    if (j == 0) row[j] = (num + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime") //时间
                        {
                            row[j] = formatData.FormatDateTime(strRecord1[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            row[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(strRecord1[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            row[j] = formatData.GetLoadProfileStatusExplain_Billing(Convert.ToByte(strRecord1[j - 1]));
                        }
                        else
                        {
                            row[j] = GetProfileData(strRecord1[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                this.gridLoadProfile.Rows.Add(row);
                // Moving the current cell to the new row scrolls the grid to the latest record
                // while reading.
                this.gridLoadProfile.CurrentCell = gridLoadProfile.Rows[num].Cells[0];
            }
        }

        /// <summary>
        /// Disposes the designer component container along with the form.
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
        /// Builds the control tree: a button bar and a settings strip docked at the top above the
        /// read-only, full-row-select grid, with Read, Stop, Export and Load wired to their
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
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
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLoadProfile.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridLoadProfile.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLoadProfile.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridLoadProfile.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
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
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridLoadProfile.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle = dataGridViewCellStyle4;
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
            this.btnRead.Image = ELVERIX.Properties.Resources.reading1;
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
            this.btnStop.Image = ELVERIX.Properties.Resources.stop2;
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
            this.btnExport.Image = ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(112, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // ReadDailyBillingProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ReadDailyBillingProfile";
            this.Text = "Read Daily Billing Profile";
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
