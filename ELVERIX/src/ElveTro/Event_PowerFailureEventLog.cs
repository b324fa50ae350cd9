/*
 * Reads a meter's power-failure event log over the DLMS protocol, shows it in a grid, and can
 * clear the log on the meter. The read handler takes serial and meter settings from sys.cfg,
 * performs a handshake, and reads three attributes of the profile object. These are entries in
 * use, profile entries and the capture-object list. CreatLoadCurveGrid turns the capture-object
 * list into grid columns and fills the shared units and scales arrays. The buffer is then read
 * block by block, and DisplayLoadProfile formats each cell using those arrays, so the columns must
 * be built before any rows arrive. Every meter session ends in a finally block that resets the
 * meter and closes the port.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data;
using Database;
using Protocol;

namespace ELVERIX.ElveTro
{
    public class Event_PowerFailureEventLog : Form
    {
        /// <summary>
        /// Kept as a plain Form and cast back to Main_ElveTro whenever a log line is written to the
        /// main window's rich edit box.
        /// </summary>
        private System.Windows.Forms.Form main;
        /// <summary>
        /// Checked at the start of each pass of the buffer-read loop; once it is true, the loop
        /// stops before requesting the next block. Both handlers set it to false before they start.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Application.DoEvents runs during a read, so clicks can still arrive; this flag makes a
        /// second read or clear return at once while a read is in progress.
        /// </summary>
        private bool busy = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        
        /// <summary>
        /// Logical name of the profile object; every command turns it into hex with
        /// FormatData.OBISToString.
        /// </summary>
        string EventObis = "1.0.99.97.0.255";
        /// <summary>
        /// Indexed by capture column, so entry i describes grid column i+1. CreatLoadCurveGrid
        /// writes one entry per capture object, which means the capture list must fit in these ten
        /// slots.
        /// </summary>
        string[] units = new string[10];
        /// <summary>
        /// Power-of-ten exponent for each capture column, taken from the ProfileItems table; 0
        /// means the raw value is shown unchanged.
        /// </summary>
        int[] scales = new int[10];

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread and canwrite only enable or disable the two meter buttons; the form is built the
        /// same way either way.
        /// </summary>
        public Event_PowerFailureEventLog(Main_ElveTro m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
        }

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Each element of arrary has the form "class;obisHex;attribute", one element per capture
        /// object. The grid is rebuilt from scratch, with an index column first and then one column
        /// per element, each headed by the name from ProfileItems or by the dotted OBIS string.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEvent.Columns.Clear();
            int length = arrary.Length;
            gridEvent.Columns.Add("Index", "NO.");

            // An empty first element means the meter listed no capture objects, so only the index
            // column remains and units and scales keep their old values.
            if (arrary[0] == "")
                return;

            for (int i = 0; i < length; i++)
            {
                string name = "";
                string rel = arrary[i];
                string[] item = rel.Split(';');
                string cla = item[0];
                string obis = item[1];
                string rel_new = "";

                // Turns the 12 hex digits into decimal groups joined by "-", ":" and ".". For
                // example "0100010800FF" becomes "1-0:1.8.0.255." before the trailing dot is cut
                // off.
                for (int m = 0; m < 6; m++)
                {
                    if (m == 0)
                        rel_new += Convert.ToByte(obis.Substring(m * 2, 2), 16) + "-";
                    else if (m == 1)
                        rel_new += Convert.ToByte(obis.Substring(m * 2, 2), 16) + ":";
                    else
                        rel_new += Convert.ToByte(obis.Substring(m * 2, 2), 16) + ".";

                }
                obis = rel_new.Substring(0, rel_new.Length - 1);
                string para = item[2];

                string commandstring = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled so that the values stay inside the SQL string
                // literals.
                commandstring = string.Format(commandstring, cla.Replace("'", "''"), obis.Replace("'", "''"), para.Replace("'", "''"));
                DataTable table = database.GetTable(commandstring);

                if (table.Rows.Count != 0)
                {
                    string unit = table.Rows[0]["Unit"].ToString();
                    string itemname = table.Rows[0]["ItemName"].ToString();
                    // Units that are empty, "null", "DateTime" or contain "Event" give no "(unit)"
                    // suffix in the header, though the raw unit is still stored for cell
                    // formatting.
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Event"))
                        name = itemname;
                    else
                        name = itemname + "(" + unit + ")";

                    units[i] = table.Rows[0]["Unit"].ToString();
                    // Convert.ToInt16 throws if the Scaler field is not a whole number.
                    scales[i] = Convert.ToInt16(table.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    // With no matching ProfileItems row, the column is headed by its OBIS string
                    // and its values are shown raw.
                    name = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEvent.Columns.Add("Columns" + (i + 1).ToString(), name);
            }
        }

        /// <summary>
        /// Order of reads: handshake, attribute 7 (entries in use), attribute 8 (profile entries),
        /// attribute 3 (capture objects, which build the columns), and then the buffer. Any empty
        /// reply logs a failure and returns early, and the finally block still closes the session.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint MaxErrNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string Meter = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterKey = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baud);
            // Addresses are padded to two characters, so "7" becomes "07".
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterKey.PadLeft(2, '0'), Meter);
            p.Password = Password;
            p.HLSkey = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waitTime;

            string info = "";
            // This local instance shadows the form's format field within this handler.
            FormatData format = new FormatData();
            try
            {
                busy = true;
                Cursor = Cursors.WaitCursor;
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (p.ShakingHand(ref info) == false)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string data = string.Empty;
                string CommandStr = string.Empty;

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // Command layout: class "0007", the OBIS in hex, then the attribute byte and a
                // trailing "00".
                CommandStr = "0007" + format.OBISToString(EventObis) + "0700";
                p.MeterCmd = CommandStr;
                Application.DoEvents();
                data = p.Read();
                if (data == "" || data == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = format.GetDetailData_DLMS(data);


                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                CommandStr = "0007" + format.OBISToString(EventObis) + "0800";
                p.MeterCmd = CommandStr;
                Application.DoEvents();
                data = p.Read();
                if (data == "" || data == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = format.GetDetailData_DLMS(data);


                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                CommandStr = "0007" + format.OBISToString(EventObis) + "0300";
                p.MeterCmd = CommandStr;
                Application.DoEvents();
                data = p.Read();
                if (data == "" || data == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }

                data = format.GetDetailData_DLMS(data);
                // Capture objects come back joined by '&', one element per grid column after the
                // index.
                string[] channel = data.Split('&');
                CreatLoadCurveGrid(channel);
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                // The count is computed here but not used in the rest of the handler.
                int nchannels = channel.Length;

                // rbAllData reads the whole buffer. rbSelectEntry sends an entry-range selector,
                // and the remaining choice sends a time-range selector.
                if (rbAllData.Checked)
                    CommandStr = "0007" + format.OBISToString(EventObis) + "0200";
                else
                {
                    if (rbSelectEntry.Checked)
                        CommandStr = "0007" + format.OBISToString(EventObis) + "020102020406" + ((uint)numEntryFrom.Value).ToString("X8") + "06" + ((uint)numEntryTo.Value).ToString("X8") + "120001120000";
                    else
                    {

                        int tYear = dtTimeFrom.Value.Year;
                        int tMonth = dtTimeFrom.Value.Month;
                        int tDay = dtTimeFrom.Value.Day;
                        // DayOfWeek gives Sunday as 0; after padding, "00" becomes "07", so Sunday
                        // is sent as 7 and Monday as "01".
                        string tWeekday = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // Year as four hex digits, then month, day, weekday, hour and minute as
                        // two each. The ten zeros fill the rest of the 12-byte date-time, so
                        // seconds are always sent as zero.
                        string tStartTime = tYear.ToString("X4") + tMonth.ToString("X2") + tDay.ToString("X2") + tWeekday + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                        tYear = dtTimeTo.Value.Year;
                        tMonth = dtTimeTo.Value.Month;
                        tDay = dtTimeTo.Value.Day;
                        tWeekday = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        string tEndTime = tYear.ToString("X4") + tMonth.ToString("X2") + tDay.ToString("X2") + tWeekday + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                        // Only the two timestamps vary; the rest of this selector is a fixed hex
                        // string placed around them.
                        string str = "010204020412000809060000010000FF0F02120000090C" + tStartTime + "090C" + tEndTime + "0100";

                        CommandStr = "0007" + format.OBISToString(EventObis) + "0201" + str;
                    }
                }

                p.MeterCmd = CommandStr;
                Application.DoEvents();
                bool bflag = true;
                bool LastEntry = false;
                int num = 1;
                stop = false;

                while (bflag)
                {
                    Application.DoEvents();
                    if (stop)
                        break;

                    // The first request is sent with LastEntry false and every later one with
                    // LastEntry true. ReadLoadProfile clears bflag through ref once no further
                    // block follows.
                    if (num == 1)
                        LastEntry = false;
                    else
                        LastEntry = true;
                    data = p.ReadLoadProfile(ref bflag, LastEntry);
                    if (data == "" || data == null)
                    {
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A reply of "0100" is treated as an empty buffer: the read is logged as a
                    // success and the handler returns with no rows added.
                    if (data == "0100")
                    {
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // num tells DisplayLoadProfile which block this is, so that only the first
                    // block has its header stripped.
                    DisplayLoadProfile(data, num);
                    num = num + 1;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                // This runs on every exit path, including early returns, so the port is always
                // released and busy is cleared for the next click.
                p.ResetMeter();
                p.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Rows are appended, never replaced, and the row number continues from the current row
        /// count. Columns and the units and scales arrays must already match this buffer's capture
        /// objects.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string temp = "";
            if (index == 1)
            {
                // In the first block, the second byte is a length. If it is above 128, its low
                // bits give how many further length bytes follow. For example "82" (130) gives x =
                // 2, so decoding starts at character 8, while "05" starts at character 4.
                int length = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero length means the buffer holds no entries, so nothing is added.
                if (length == 0)
                    return;
                else if (length > 128)
                {
                    int x = length - 128;
                    data = data.Substring(4 + x * 2);
                }
                else
                    data = data.Substring(4);
            }

            temp = format.GetDetailData_DLMS(data);

            // Entries are separated by '&' and the cells of an entry by ';'. A cell's position
            // selects its unit and scale.
            string[] rec = temp.Split('&');
            int i = 0;

            for (i = 0; i < rec.Length; i++)
            {
                // The row count is taken before the add, so it serves both as the next row number
                // minus one and as the index of the new row.
                int profileCount = gridEvent.Rows.Count;
                string record = rec[i];
                string[] cell = record.Split(';');
                string[] values = new string[cell.Length + 1];

                for (int j = 0; j < cell.Length + 1; j++)
                {
                    if (j == 0)
                        values[j] = (profileCount + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            values[j] = format.FormatDateTime(cell[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Event"))
                        {
                            // An event code is looked up as "EventList" plus its code. If no
                            // translation exists, the raw code is shown instead.
                            values[j] = lang.GetLanguage("EventList" + cell[j - 1]);
                            if (values[j] == "")
                                values[j] = cell[j - 1];
                        }
                        else
                        {
                            values[j] = GetProfileData(cell[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridEvent.Rows.Add((object[])values);
                // Moves the current cell to the row just added, so the grid follows the incoming
                // data.
                gridEvent.CurrentCell = gridEvent.Rows[profileCount].Cells[0];
            }
        }

        /// <summary>
        /// Scales an integer reading by a power of ten. For example "1234" with scaler -2 gives
        /// 12.34, and with scaler 3 gives 1234000. If the scaler is 0, the text is returned without
        /// being parsed. Otherwise Convert.ToInt64 throws on text that is not a whole number.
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

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            // The default button is No, so pressing Enter on the prompt leaves the log untouched.
            if (MessageBox.Show("Do you want to clear all event ?", "Warning",
                             MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint MaxErrNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string Meter = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterKey = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baud);
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterKey.PadLeft(2, '0'), Meter);
            p.Password = Password;
            p.HLSkey = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waitTime;

            string info = "";
            try
            {
                Cursor = Cursors.WaitCursor;
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (p.ShakingHand(ref info) == false)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string data = string.Empty;
                string commData = string.Empty;
                string CommandStr = string.Empty;

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "Clear event......");
                // The request goes out through p.Write, using the MeterCmd and WriteData set
                // below, with WriteOrAction set to 2.
                p.WriteOrAction = 2;
                // Uses the same class and OBIS layout as the reads, with "01" in the attribute
                // position, and sends "0F00" as the data.
                p.MeterCmd = "0007" + format.OBISToString(EventObis) + "0100";
                p.WriteData = "0F00";
                bool IsSuccess = p.Write();
                if (!IsSuccess)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


            }
            finally
            {
                // As in the read handler, the session is always reset and the port closed. The
                // grid is not cleared after a successful clear.
                p.ResetMeter();
                p.CloseCom();
                Cursor = Cursors.Default;
            }

        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Exports the grid as currently shown, so the translated event names and scaled
                // values are what gets saved.
                ExportFileTool.SaveToExcel(gridEvent);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        #region Windows 窗体设计器生成的代码


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// rbAllData starts checked, so unless the user changes the choice, a read fetches the
        /// whole buffer. Both entry pickers start at 1 and allow up to 999999.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridEvent = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.numEntryTo = new System.Windows.Forms.NumericUpDown();
            this.numEntryFrom = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.rbSelectEntry = new System.Windows.Forms.RadioButton();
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
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEvent)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEntryTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEntryFrom)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridEvent);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(805, 562);
            this.panel1.TabIndex = 3;
            // 
            // gridEvent
            // 
            this.gridEvent.AllowDrop = true;
            this.gridEvent.AllowUserToAddRows = false;
            this.gridEvent.AllowUserToOrderColumns = true;
            this.gridEvent.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridEvent.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridEvent.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEvent.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridEvent.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridEvent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEvent.Location = new System.Drawing.Point(0, 133);
            this.gridEvent.MultiSelect = false;
            this.gridEvent.Name = "gridEvent";
            this.gridEvent.ReadOnly = true;
            this.gridEvent.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEvent.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridEvent.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridEvent.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridEvent.RowTemplate.Height = 23;
            this.gridEvent.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridEvent.Size = new System.Drawing.Size(805, 429);
            this.gridEvent.TabIndex = 111;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.numEntryTo);
            this.panel5.Controls.Add(this.numEntryFrom);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Controls.Add(this.rbSelectEntry);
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
            this.panel5.Location = new System.Drawing.Point(0, 43);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(805, 90);
            this.panel5.TabIndex = 110;
            // 
            // numEntryTo
            // 
            this.numEntryTo.Location = new System.Drawing.Point(279, 59);
            this.numEntryTo.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numEntryTo.Name = "numEntryTo";
            this.numEntryTo.Size = new System.Drawing.Size(124, 22);
            this.numEntryTo.TabIndex = 208;
            this.numEntryTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numEntryFrom
            // 
            this.numEntryFrom.Location = new System.Drawing.Point(127, 59);
            this.numEntryFrom.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numEntryFrom.Name = "numEntryFrom";
            this.numEntryFrom.Size = new System.Drawing.Size(124, 22);
            this.numEntryFrom.TabIndex = 207;
            this.numEntryFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(258, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 14);
            this.label1.TabIndex = 206;
            this.label1.Text = "to";
            // 
            // rbSelectEntry
            // 
            this.rbSelectEntry.AutoSize = true;
            this.rbSelectEntry.Location = new System.Drawing.Point(15, 61);
            this.rbSelectEntry.Name = "rbSelectEntry";
            this.rbSelectEntry.Size = new System.Drawing.Size(111, 18);
            this.rbSelectEntry.TabIndex = 205;
            this.rbSelectEntry.Text = "Read entry from";
            this.rbSelectEntry.UseVisualStyleBackColor = true;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(279, 33);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(124, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new System.Drawing.Point(516, 33);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(127, 33);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(124, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(419, 37);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(258, 37);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new System.Drawing.Point(516, 59);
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
            this.lbMaxRecord.Location = new System.Drawing.Point(418, 63);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(15, 35);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(108, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read time from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(805, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(114, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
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
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(217, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 33;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // Event_PowerFailureEventLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(805, 562);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "Event_PowerFailureEventLog";
            this.Text = "Power Failure Event Log";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEvent)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEntryTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEntryFrom)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The lang, format and dlg helpers are created with the form. DisplayLoadProfile and the
        /// clear handler use this format field.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private DataGridView gridEvent;
        private Panel panel5;
        private NumericUpDown numEntryTo;
        private NumericUpDown numEntryFrom;
        private Label label1;
        private RadioButton rbSelectEntry;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        private Button btnExport;
    }
}
