/*
 * Reads an event-log profile from a meter over a serial DLMS session and shows it in a grid. The
 * form can also send one write command to the same object, export the grid to Excel, or save that
 * write command to a config file. Both meter handlers take port, timing, address and password
 * settings from sys.cfg in the startup folder, shake hands, and in a finally block reset the meter
 * and close the port. A read runs in a fixed order: two counter reads fill the read-only text
 * boxes, a column-description read builds the grid columns and fills the units and scales arrays,
 * and then a paged data read appends rows that DisplayLoadProfile formats using those arrays.
 * Progress and failures go to the owner form's log, and the Stop button sets a flag that is
 * checked between steps.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using ELVERIX.Properties;
using IniFiles;
using Database;
using Protocol;

namespace ELVERIX.SYVIZA
{
	/// <summary>
	/// Controls are created in InitializeComponent and relabelled from Language when the form
	/// loads; every progress line goes to the owner's rich-text log.
	/// </summary>
	public class TangentExcessEvent : Form
	{   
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
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each meter operation and set only by btnStop_Click. The loops
        /// see it only after Application.DoEvents has let the click run, so a stop takes effect
        /// between requests, not during one.
        /// </summary>
        private bool stop = false;
		/// <summary>
		/// Used to look up ProfileItems rows when grid columns are built, and the Event table in
		/// GetEventDescription.
		/// </summary>
		private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// m must be a Main_SYVIZA, because every log call casts main back to that type.
		/// </summary>
		public TangentExcessEvent(Main_SYVIZA m,bool canread,bool canwrite)
		{
			InitializeComponent();

			main = m;
            // btnWriteMeter also starts hidden (Visible = false in InitializeComponent), so
            // canwrite only matters once that button is shown.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
		}

        /// <summary>
        /// The texts given to lbUsedRecord and lbMaxRecord here are reused as progress labels in
        /// btnReadMeter_Click, so this must run before any read.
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
            lbUsedRecord.Text =lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }

		/// <summary>
		/// Wired to the form's Load event in InitializeComponent.
		/// </summary>
		private void MDPara_Load(object sender, EventArgs e)
		{
            GetLocalLanguage();
		}

		private void btnReadMeter_Click(object sender, System.EventArgs e)
		{
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            // Convert.ToInt32 throws FormatException on non-numeric text; this happens before the
            // try below, so the cursor and button are not touched and the port is not closed by
            // finally.
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopColumn = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string PW = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            // PadLeft makes one-digit addresses two characters, e.g. "5" becomes "05"; longer
            // values pass through unchanged.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = PW;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;

            string ErrorInfo = "";
            FormatData fd = new FormatData();
            // Every return inside this block still passes through finally, which resets the meter,
            // closes the port and re-enables the button.
            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the reason is both logged and shown in a dialog, and
                // nothing else is sent.
                if (!protocol.ShakingHand(ref ErrorInfo))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrorInfo));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = String.Empty;
                string cmd1 = String.Empty;
                string class_id = String.Empty;
                string attribute_id = String.Empty;

                class_id = "0007";
                attribute_id = fd.OBISToString("0.0.99.98.8.255");
                
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Each request is class_id, the converted OBIS text, then a four-character suffix;
                // only the suffix changes between the four reads in this method.
                cmd1 = class_id + attribute_id + "0700";
                protocol.MeterCmd = cmd1;
                Application.DoEvents();
                cmd = protocol.Read();
                // An empty or null reply means the read failed: the error is logged and the
                // sequence stops without touching the grid.
                if ((cmd == "") || (cmd == null))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                txtUsedRecord.Text = fd.GetDetailData_DLMS(cmd);

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmd1 = class_id + attribute_id + "0800";
                protocol.MeterCmd = cmd1;
                Application.DoEvents();
                cmd = protocol.Read();
                if ((cmd == "") || (cmd == null))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                txtMaxRecord.Text =fd.GetDetailData_DLMS(cmd);

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmd1 = class_id + attribute_id + "0300";
                protocol.MeterCmd = cmd1;
                Application.DoEvents();
                cmd = protocol.Read();
                if ((cmd == "") || (cmd == null))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }

                // The decoded reply is a '&'-separated list of column descriptors, each
                // "classID;OBIS;attribute". CreatLoadCurveGrid must run before any
                // DisplayLoadProfile call because it fills units and scales.
                cmd = fd.GetDetailData_DLMS(cmd);
                string dData = cmd;
                string[] dataArray = dData.Split(new Char[] { '&' });
                CreatLoadCurveGrid(dataArray);
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int dataLength = dataArray.Length;
                // With "All data" checked the request carries no selector; otherwise a range built
                // from the two pickers is appended.
                if (rbAllData.Checked)
                    cmd1 = class_id + attribute_id + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek runs from 0 for Sunday to 6, so Sunday gives "0", is padded to
                    // "00" and becomes "07", while Monday gives "01". Decimal and hex agree for
                    // 1–7.
                    string day_of_week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00","07");
                    // Hour and minute are sent as two hex digits, e.g. 14:30 becomes "0E" and
                    // "1E".
                    string hour = dtTimeFrom.Value.Hour.ToString("X2");
                    string min = dtTimeFrom.Value.Minute.ToString("X2");
                    // The year uses four hex digits (2030 becomes "07EE") and the month two (12
                    // becomes "0C"). The picker's seconds are not used; the ten fixed zeros
                    // complete a 24-character (12-byte) string.
                    string scan_from = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + day_of_week + hour + min + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    day_of_week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    hour = dtTimeTo.Value.Hour.ToString("X2");
                    min = dtTimeTo.Value.Minute.ToString("X2");
                    string scan_to = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + day_of_week + hour + min + "0000000000";

                    string range = "010204020412000809060000010000FF0F02120000090C" + scan_from + "090C" + scan_to + "0100";
                    // Differs from the all-data request only in its suffix and the appended range.
                    cmd1 = class_id + attribute_id + "0201" + range;
                }
                protocol.MeterCmd = cmd1;
                Application.DoEvents();
                // ReadLoadProfile updates NextFlag through ref, and the loop ends when it turns
                // false. NextFlag2 is false only for the first page.
                bool NextFlag = true;
                bool NextFlag2 = false;
                // Starts at 1 so DisplayLoadProfile strips the reply header from the first page
                // only.
                int readCount = 1;
                stop = false;
                while (NextFlag)
                {
                    Application.DoEvents();
                    // Breaking here falls through to the success line below, so a stopped read
                    // keeps the rows already shown.
                    if(stop) break;
                    if (readCount == 1)
                        NextFlag2 = false;
                    else
                        NextFlag2 = true;
                    cmd = protocol.ReadLoadProfile(ref NextFlag, NextFlag2);
                    if ((cmd == "") || (cmd == null))
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A "0100" reply is treated as an empty result: success is logged and no rows
                    // are added.
                    if (cmd == "0100")
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    else
                    {
                        DisplayLoadProfile(cmd,readCount);
                        readCount++;
                    }
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
		}

        /// <summary>
        /// One entry per profile column, written by CreatLoadCurveGrid and read by
        /// DisplayLoadProfile at the same position. They keep their values until the next column
        /// build overwrites them.
        /// </summary>
        string[] units = new string[30];
        int[] scales = new int[30];
        private FormatData formatData = new FormatData();
        /// <summary>
        /// Page 1 carries a leading header. The byte at characters 2–3 is read as hex: 0 means no
        /// rows; above 128, the low part gives extra bytes to skip, e.g. 0x82 (130) gives n = 2 and
        /// drops 4 + 4 = 8 characters. Otherwise, including exactly 128, only the first four
        /// characters are dropped.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string tempdata = "";
            if (index == 1)
            {
                int num = Convert.ToInt16(data.Substring(2, 2), 16);
                if (num == 0) return;
                if (num > 128)
                {
                    int n = (int)(num - 128);
                    data = data.Substring(4 + n * 2);
                }
                else
                    data = data.Substring(4);
            }

            tempdata = formatData.GetDetailData_DLMS(data);

            // Records are separated by '&' and fields within a record by ';'.
            string[] dataArray = tempdata.Split(new Char[] { '&' });
            int rowIndex = 0;

            for (rowIndex = 0; rowIndex < dataArray.Length; rowIndex++)
            {
                // The row count before adding gives a 1-based running number that continues across
                // pages.
                int num = gridEventLog.Rows.Count;
                string br = dataArray[rowIndex];
                string[] bitArray = br.Split(new Char[] { ';' });
                string[] datalist = new string[bitArray.Length + 1];
                for (int i = 0; i < bitArray.Length + 1; i++)
                {
                    if (i == 0)
                    {
                        datalist[i] = (num + 1).ToString();
                        continue;
                    }
                    // Field i-1 is formatted by the unit of the same position, because grid column
                    // 0 holds the running number.
                    if (units[i - 1] == "DateTime")
                    {
                        datalist[i] = formatData.FormatDateTime(bitArray[i - 1], true, false);
                    }
                    else if (units[i - 1].Contains("Status") || units[i - 1] == "version")
                    {
                        datalist[i] = bitArray[i - 1];
                    }
                    else if (units[i - 1] == "Event")
                    {
                        // The field is looked up as "TangentExcessEvent" plus the raw value, e.g.
                        // "5" becomes the key "TangentExcessEvent5"; an empty translation falls
                        // back to the raw value.
                        datalist[i] = lang.GetLanguage("TangentExcessEvent" + bitArray[i - 1]);
                        if (datalist[i] == "")
                            datalist[i] = bitArray[i - 1];
                    }
                    else
                    {
                        // Columns with no known unit have scale 0 and pass through unchanged.
                        datalist[i] = GetProfileData(bitArray[i - 1],scales[i - 1],units[i - 1]);
                    }
                }
                gridEventLog.Rows.Add(datalist);

                // Moving the current cell to the new row keeps the latest record in view while
                // pages arrive.
                gridEventLog.CurrentCell = gridEventLog.Rows[num].Cells[0];
            }
        }

        /// <summary>
        /// With scaler 0 the text is returned as is. Otherwise it is parsed as Int64 and multiplied
        /// by 10^scaler, e.g. "1234" with -2 gives "12.34". Non-integer text throws
        /// FormatException.
        /// </summary>
        private string GetProfileData(string data,int scaler,string unit)
        {
            string scaledata = data;
            if (scaler != 0)
            {
                scaledata = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }
            return scaledata;
        }
        /// <summary>
        /// The decimal code becomes "0x" plus four hex digits, e.g. "26" gives "0x001A". With no
        /// matching Event row, that formatted code is returned instead of a description.
        /// </summary>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable dt = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (dt.Rows.Count == 0) return code;
            else return dt.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// Rebuilds the grid columns: an index column first, then one column per descriptor in the
        /// same order as the fields in each data record.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int arroyLength = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            // Splitting an empty reply yields a single empty element, so the grid keeps only the
            // index column.
            if (arrary[0] == "") return;
            for (int i = 0; i < arroyLength; i++)
            {
                string headerText = "";
                string attr = arrary[i];
                string[] items = attr.Split(new Char[] { ';' });
                string classID = items[0];
                string Obis = items[1];
                string tempObis = "";

                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            tempObis = tempObis + Convert.ToByte(Obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            tempObis = tempObis + Convert.ToByte(Obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            tempObis = tempObis + Convert.ToByte(Obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                Obis = tempObis.Substring(0, tempObis.Length - 1);
                string attribute = items[2];

                string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes in classID and attribute are doubled before they go into the query
                // text.
                sql = string.Format(sql, classID.Replace("'", "''"), Obis, attribute.Replace("'", "''"));
                DataTable dt = database.GetTable(sql);
                if (dt.Rows.Count != 0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string item = lang.GetLanguage("proFileItem" + dt.Rows[0]["Item"].ToString());
                    // Units that are empty, "null", or mark non-numeric fields (DateTime, Status,
                    // Event, version) give a bare header; others give "item(unit)".
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") ||unit == "Event" || unit == "version")
                        headerText = item;
                    else
                        headerText = item + "(" + unit + ")";
                    units[i] = dt.Rows[0]["Unit"].ToString(); ;
                    // The Scaler column must hold an integer text, or Convert.ToInt16 throws and
                    // the read stops with the exception.
                    scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // Unknown columns are headed by their OBIS text, and an empty unit with scale
                    // 0 makes DisplayLoadProfile show their values raw.
                    headerText = Obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), headerText);
            }
        }
        /// <summary>
        /// Uses the same sys.cfg setup and handshake as btnReadMeter_Click, then sends one write
        /// built in the switch below.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
		{
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopColumn = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string PW = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = PW;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;

            string ErrorInfo = "";
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref ErrorInfo))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrorInfo));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string cmd1 = string.Empty;
                string writeData = string.Empty;
                // Each loop pass selects one command through the switch; there is a single case,
                // so exactly one write is sent.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    // Returning here still runs finally, so the port is closed and the button
                    // re-enabled.
                    if (stop) return;
                    switch (i)
                    {
                        case 0:
                            {
                                cmd1 = "0007" + format.OBISToString("0.0.99.98.8.255") + "0100";
                                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, "Event reset......");
                                writeData = "0F00";
                                // Set before Write so the protocol sends this as mode 2;
                                // btnExportCfg_Click saves the same value as readwrite.
                                protocol.WriteOrAction = 2;
                            }
                            break;

                     }
                    protocol.MeterCmd = cmd1;
                    protocol.WriteData = writeData;
                    bool sucess = protocol.Write();
                    // A failed write is only logged; no exception or dialog follows.
                    if (!sucess)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");                   
                
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
		}

        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnExport_Click(object sender, EventArgs e)
		{
            try
            {
                Cursor = Cursors.WaitCursor;
                // The grid, including its localized headers, is passed to
                // ExportFileTool.SaveToExcel.
                ExportFileTool.SaveToExcel(gridEventLog);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
		}

        /// <summary>
        /// 导出配置文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                ArrayList arraylist = new ArrayList();
                string cmd=string.Empty;
                string writeData=string.Empty;
                string classID = String.Empty;
                // The first line is "#" plus the form title. Each command then follows as
                // "#*cmd*writeData*showinfo*readwrite", matching the command built in
                // btnWriteMeter_Click.
                arraylist.Add("#" + this.Text);
                string showinfo = "";
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    // Defaults to 1, and the case below overrides it to 2 for the write command.
                    int readwrite = 1;
                    switch (i)
                    {
                        case 0:
                            {
                                cmd = "0007" + format.OBISToString("0.0.99.98.8.255") + "0100";
                                writeData = "0F00";
                                readwrite = 2;
                                showinfo = this.Text;
                            }
                            break;

                    }
                    arraylist.Add("#*" + cmd + "*" + writeData + "*" + showinfo+"*"+readwrite.ToString());
                }
                CfgFile c = new CfgFile();
                // The collected lines are handed to CfgFile.Save.
                c.Save(arraylist);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the running loop checks it on its next pass.
            stop = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnWriteMeter and btnExportCfg start hidden, and rbAllData starts checked, so a read
        /// fetches everything unless "from" is chosen. The pickers show only minutes, matching the
        /// zero seconds sent in a range.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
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
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridEventLog.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridEventLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEventLog.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.Location = new System.Drawing.Point(3, 46);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridEventLog.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = dataGridViewCellStyle4;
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
            this.dtTimeTo.Location = new System.Drawing.Point(332, 9);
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
            this.dtTimeFrom.Location = new System.Drawing.Point(163, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(476, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(307, 13);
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
            this.rbSelectTime.Location = new System.Drawing.Point(110, 11);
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
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(217, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 95;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(629, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 94;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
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
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(526, 6);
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
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // TangentExcessEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "TangentExcessEvent";
            this.Text = "Tangent Excess Event";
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
