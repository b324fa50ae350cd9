/*
 * Shows a grid of meter commands for the configured meter type, loaded from View_MeterCmdList for
 * group 005, and lets the user tick rows. It reads the ticked items from the meter over the serial
 * port and writes each result into that row's ReturnData cell. Both read buttons take port, timing
 * and address settings from sys.cfg, build a Protocol object, shake hands, and reset the meter and
 * close the port in a finally block once reading has begun. The list read sends ticked rows in
 * batches of up to ten, and ShowData maps each batch reply back onto rows by counting ticked rows.
 * The single read queries each row on its own and scales register values through GetValue, and
 * both reads log their progress to the owning Main_BELLAFEN.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Database;

namespace ELVERIX.BELLAFEN
{
    public class NumberOfSagSwell : Form
    {
        private Form main = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuSelect;
        private System.Windows.Forms.ToolStripMenuItem menuClear;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem menuClearAll;
        private System.Windows.Forms.Button btnReadSingle;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Query helper used by LoadDataInGrid to fetch the command rows for the meter type.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();

        /// <summary>
        /// Meter type name read from sys.cfg on Load; it filters the command list and selects the
        /// protocol number.
        /// </summary>
        private string MeterKind = "";
        //规约类型
        private int MeterProtocol = 0;
        /// <summary>
        /// Cleared at the start of each read and set by btnStop_Click; only the single-row read
        /// loop checks it.
        /// </summary>
        bool stop = false;
        private string[] units = new string[30];
        private int[] scales = new int[30];
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// main must be a Main_BELLAFEN, because the read handlers cast it to write log lines.
        /// </summary>
        public NumberOfSagSwell(Main_BELLAFEN m, bool canread)
        {
            // canread gates both read buttons, so a form opened without read rights can still show
            // the list and export it.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnReadSingle.Enabled = canread;
        }

        /// <summary>
        /// Runs on Load: it localises captions, reads the meter type, then builds the columns
        /// before filling rows, because LoadDataInGrid addresses cells by column name and would
        /// fail on an empty column set.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";

            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            // MeterProtocol picks the branch in btnReadSingle_Click and configures each Protocol
            // instance; only the DLMS case actually reads.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
          
            CreatGrid_DLMS();
            LoadDataInGrid("005");
        }

        private void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadSingle.Text = lang.GetLanguage("Read");
            btnReadMeter.Text = lang.GetLanguage("ReadWithList");

            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");

        }

        /// <summary>
        /// Rebuilds the grid columns from scratch; clearing the columns also drops any existing
        /// rows, which leaves the grid empty for LoadDataInGrid.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            // The DataSource is detached first, because a bound grid does not allow its columns to
            // be cleared by hand.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
            check.HeaderText = lang.GetLanguage("Select");
            check.Name = "Select";
            dataGridView1.Columns.Add(check);

            // CmdID, ClassID and Attribute are hidden, but both read handlers still take their
            // values to build meter commands, so they must stay in the grid.
            DataGridViewTextBoxColumn CmdID = new DataGridViewTextBoxColumn();
            CmdID.HeaderText = lang.GetLanguage("ID");
            CmdID.Name = "CmdID";
            CmdID.Visible = false;
            dataGridView1.Columns.Add(CmdID);

            DataGridViewTextBoxColumn ClassID = new DataGridViewTextBoxColumn();
            ClassID.HeaderText = "ClassID";
            ClassID.Name = "ClassID";
            ClassID.Visible = false;
            dataGridView1.Columns.Add(ClassID);

            DataGridViewTextBoxColumn Obis = new DataGridViewTextBoxColumn();
            Obis.HeaderText = "Obis";
            Obis.Name = "Obis";
            Obis.Visible = true;
            dataGridView1.Columns.Add(Obis);

            DataGridViewTextBoxColumn Attribute = new DataGridViewTextBoxColumn();
            Attribute.HeaderText = "Attribute";
            Attribute.Name = "Attribute";
            Attribute.Visible = false;
            dataGridView1.Columns.Add(Attribute);

            DataGridViewTextBoxColumn Explain = new DataGridViewTextBoxColumn();
            Explain.HeaderText = lang.GetLanguage("DataExplain");
            Explain.Name = "Explain";
            Explain.Width = 250;
            dataGridView1.Columns.Add(Explain);

            DataGridViewTextBoxColumn ReturnData = new DataGridViewTextBoxColumn();
            ReturnData.HeaderText = lang.GetLanguage("Data");
            ReturnData.Name = "ReturnData";
            ReturnData.Width = 200;
            dataGridView1.Columns.Add(ReturnData);

            dataGridView1.AutoGenerateColumns = false;

            // Only column 0, the Select checkbox, is editable; every other cell is filled by code.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                if (i == 0)
                    dataGridView1.Columns[i].ReadOnly = false;
                else
                    dataGridView1.Columns[i].ReadOnly = true;
            }

            // Header-click sorting is turned off, so rows stay in the Item order they were loaded
            // in.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Appends one row per command of the current meter type, ordered by Item; an empty
        /// groupCode lists every group. The row counter starts at 0, so the grid must be empty when
        /// this is called.
        /// </summary>
        private void LoadDataInGrid(string groupCode)
        {
            string sqlCmd = "Select * From {0} Where MeterType='{1}'";
            // Single quotes in the meter type are doubled so the value stays inside its SQL string
            // literal.
            sqlCmd = string.Format(sqlCmd, "View_MeterCmdList", (this.MeterKind ?? "").Replace("'", "''"));
            if (groupCode != "")
            {
                sqlCmd += " And GroupCode='{0}' Order By Item";
                sqlCmd = string.Format(sqlCmd, groupCode);
            }
            else
                sqlCmd += " Order By Item";

            DataTable tab = database.GetTable(sqlCmd);

            int rows = 0;

            string str = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);

            foreach (DataRow r in tab.Rows)
            {
                dataGridView1.Rows.Add();
                // Every row starts unticked; the read handlers treat both false and null as not
                // selected.
                dataGridView1.Rows[rows].Cells["Select"].Value = false;
                dataGridView1.Rows[rows].Cells["CmdID"].Value = r["CmdID"].ToString();
                dataGridView1.Rows[rows].Cells["ClassID"].Value = r["ClassID"].ToString();
                dataGridView1.Rows[rows].Cells["Obis"].Value = r["Obis"].ToString();
                dataGridView1.Rows[rows].Cells["Attribute"].Value = r["Attribute"].ToString();

                dataGridView1.Rows[rows].Cells["Explain"].Value = r["Explain"].ToString();

                rows++;
            }
        }

        /// <summary>
        /// With FullRowSelect, SelectedRows holds the highlighted rows, and this ticks only those.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Only visible rows are ticked, matching btnReadSingle_Click, which also skips hidden
        /// rows.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Reads all ticked rows with list requests of at most ten items each, then hands every
        /// reply to ShowData so the values land on the rows they were asked for.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            int flag = 0;
            // Counts the ticked rows first, so an empty selection stops with a message before the
            // port is opened.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1.Rows[i].Cells["Select"].Value == null || Convert.ToBoolean(dataGridView1.Rows[i].Cells["Select"].Value) == false)
                {
                    continue;
                }
                flag++;
            }
            if (flag == 0)
            {
                dlg.ErrorDlg(@"Please select energy item !");
                return;
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";

            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // These Convert calls throw if a sys.cfg entry is present but not numeric; the
            // defaults apply only when the key is missing.
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p = new Protocol.Protocol(MeterProtocol);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudRate);
            // Addresses shorter than two characters are zero-padded, for example "5" becomes "05";
            // longer values pass through unchanged.
            p.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            p.Password = password;

            p.HLSkey = null;

            p.SleeppingTime = sleeptime;
            p.WaittingTime = waittime;

            string resString = "";

            FormatData fm = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                //握手验证
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the method returns here, and the finally block still
                // resets the meter and closes the port.
                if (p.ShakingHand(ref resString) == false)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(resString));
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmds = string.Empty;
                string tmp = string.Empty;

                #region
                //开始抄表              
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, this.Text + "......");

                // flag1 counts all ticked rows seen so far, and flag2 counts those in the batch
                // being built; their difference is how many ticked rows came before this batch.
                int flag1 = 0;
                int flag2 = 0;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    #region
                    if (row.Cells["Select"].Value == null || Convert.ToBoolean(row.Cells["Select"].Value) == false)
                    {
                        continue;
                    }
                    cmds += row.Cells["ClassID"].Value.ToString() + fm.OBISToString(row.Cells["Obis"].Value.ToString()) + "0300";
                    // Each item is the class ID, the OBIS code converted by OBISToString and the
                    // attribute, concatenated. Items are appended in row order, which is the order
                    // ShowData later assigns values in.
                    tmp += row.Cells["ClassID"].Value.ToString() + fm.OBISToString(row.Cells["Obis"].Value.ToString()) + row.Cells["Attribute"].Value.ToString();
                    flag2++;
                    flag1++;
                    // When a batch reaches ten items it is sent at once. For example, with 23
                    // ticked rows, batches go out at flag1 10 and 20 with offsets 0 and 10, and
                    // the final 3 are sent after the loop with offset 20.
                    if (flag2 == 10)
                    {
                        // The item count is prefixed as two hex digits, so 10 becomes "0A" and 3
                        // becomes "03".
                        p.MeterCmd = flag2.ToString("X2") + tmp;

                        resString = p.ReadWithList();
                        if (resString == "" || resString == null)
                        {
                            ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        }
                        // ShowData runs only when the read returned data; after a failure these
                        // rows keep their previous values.
                        if (resString != "" && resString != null)
                            ShowData(resString, flag1 - flag2);
                        // The batch buffers are reset, but flag1 keeps counting, so the next
                        // batch's offset moves past the rows already sent.
                        flag2 = 0;
                        cmds = "";
                        tmp = "";
                    }
                    #endregion
                }

                // Sends the remaining partial batch of fewer than ten items; when the ticked count
                // is a multiple of ten, nothing is left and this is skipped.
                if (flag2 != 0)
                {
                    p.MeterCmd = flag2.ToString("X2") + tmp;

                    resString = p.ReadWithList();
                    if (resString == "" || resString == null)
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    }
                    if (resString != "" && resString != null)
                        ShowData(resString, flag1 - flag2);
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

            }
            finally
            {
                // Runs on every exit from the try block, including the handshake return and
                // exceptions, so the port is not left open.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 将获取的数据显示在表格中
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset">新添加行的偏移量</param>
        private void ShowData(string data, int offset)
        {
            // Assigns one reply entry per ticked row. It skips the first offset ticked rows,
            // writes entries in order and stops after ten, one full batch. It uses the same ticked
            // test as btnReadMeter_Click, so both loops count the same rows.
            string redata = string.Empty;
            FormatData fm = new FormatData();
            // The reply is prefixed with "99" before it goes to GetDetailData_DLMS, and the parsed
            // text is split on ';' into the entries that are assigned to rows in order.
            redata = fm.GetDetailData_DLMS("99" + data);
            string[] redatas = redata.Split(';');
            int idx = 0;
            int idx1 = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells["Select"].Value == null || Convert.ToBoolean(row.Cells["Select"].Value) == false)
                {
                    continue;
                }
                idx++;
                // For example, with offset 10, the 11th ticked row gets redatas[0], the 12th gets
                // redatas[1], and so on.
                if (idx > offset)
                {
                    row.Cells["ReturnData"].Value = redatas[idx1];
                    idx1++;
                    if (idx1 == 10)//最大连读数位10
                        return;
                }
            }
        }

        /// <summary>
        /// Applies a power-of-ten scaler and a unit to a raw reading. For example, "12345" with
        /// scaler 1 gives 123450, and with unit "Wh" this is divided by 1000 to give 123.45 with
        /// unit "kWh".
        /// </summary>
        private string GetValue(string str, int scaler, string unit)
        {
            string result = str;
            // A zero scaler leaves the string untouched; otherwise it must parse as Int64 or
            // Convert throws, and a negative scaler yields a fraction such as 12345 with -2 giving
            // 123.45.
            if (scaler != 0)
            {
                result = (Convert.ToInt64(str) * Math.Pow(10, scaler)).ToString();               
            }
            if (unit != "")
            {
                // Only the listed power and energy units are converted to kilo units; any other
                // unit, such as "V", is appended unchanged after a space, and an empty unit adds
                // nothing.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        result = (Convert.ToDecimal(result) / 1000.000M).ToString();
                        // The k is prefixed to the unit as written, so a lowercase "w" becomes
                        // "kw".
                        unit = "k" + unit.Trim();
                        break;
                }
                result = result + " " + unit.Trim();
            }
            return result;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The cursor is restored in finally, even if SaveToExcel throws.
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
        /// Reads each ticked, visible row with its own request, repeating the pass LoopNums times.
        /// Each row shows the value and turns white, or shows the failure and turns yellow.
        /// </summary>
        private void btnReadSingle_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";

            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol p = new Protocol.Protocol(MeterProtocol);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudRate);
            p.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            p.Password = password;

            p.HLSkey = null;

            p.SleeppingTime = sleeptime;
            p.WaittingTime = waittime;

            string resString = "";
            FormatData fm = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The button stays disabled while reading, so a second click cannot start another
                // read on the same port; finally re-enables it.
                this.btnReadSingle.Enabled = false;
                //握手验证
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (p.ShakingHand(ref resString) == false)
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(resString));
                    return;
                }
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                
                string tmpstr = string.Empty;
                string sendCmd = string.Empty;

                //开始抄表
                for (int i = 0; i < loopnums; i++)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        // DoEvents lets pending UI messages run between rows, so the grid
                        // repaints, and once stop has been set, the return leaves the loop;
                        // finally still closes the port.
                        System.Windows.Forms.Application.DoEvents();
                        if (stop) return;

                        if (!row.Visible)
                            continue;

                        if (row.Cells["Select"].Value == null || Convert.ToBoolean(row.Cells["Select"].Value) == false)
                        {
                            continue;
                        }
                        // Moving the current cell to the row being read, then refreshing, keeps
                        // that row visible and highlighted during the read.
                        dataGridView1.CurrentCell = row.Cells[0];
                        dataGridView1.Refresh();

                        switch (MeterProtocol)
                        {
                            case (int)Protocol.Protocol.ProtocolList.DLMS:
                                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, row.Cells["Explain"].Value.ToString() + "......");

                                int iScaler = 0;
                                string Unit = "";

                                string strOBIS = row.Cells["Obis"].Value.ToString();

                                // This conversion throws if the CmdID cell does not hold an
                                // integer, which aborts the whole read.
                                int _CmdID = System.Convert.ToInt32(row.Cells["CmdID"].Value.ToString());
                                // A dotted OBIS code becomes twelve hex digits, for example
                                // "1.0.32.7.0.255" becomes "0100200700FF"; a part above 255 or a
                                // non-number makes Convert.ToByte throw.
                                string[] ids = strOBIS.Split('.');
                                strOBIS = "";
                                for (int j = 0; j < ids.Length; j++)
                                    strOBIS += Convert.ToByte(ids[j]).ToString("X2");

                                sendCmd = row.Cells["ClassID"].Value.ToString() + strOBIS + row.Cells["Attribute"].Value.ToString();

                                // For classes 0003 and 0004 read at attribute 0200, attribute 0300
                                // is fetched first. Its parsed text is split into a scaler and a
                                // unit code that GetValue later applies; for other rows the scaler
                                // stays 0 and the unit stays empty.
                                if ((row.Cells["ClassID"].Value.ToString() == "0003" || row.Cells["ClassID"].Value.ToString() == "0004") &&
                                    row.Cells["Attribute"].Value.ToString() == "0200")
                                {
                                    string sendCmd_Attr3 = row.Cells["ClassID"].Value.ToString() + strOBIS + "0300";
                                    p.MeterCmd = sendCmd_Attr3;
                                    resString = p.Read();

                                    if (resString == "" || resString == null)
                                    {
                                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red,
                                            lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");

                                        row.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")";
                                        row.Cells["ReturnData"].Style.BackColor = System.Drawing.Color.Yellow;

                                        // This break leaves the switch, not the loop, so the value
                                        // read for this row is skipped and the next ticked row is
                                        // still read.
                                        break;
                                    }

                                    resString = fm.GetDetailData_DLMS(resString);

                                    string[] scalerunit = resString.Split(';');
                                    iScaler = Convert.ToInt16(scalerunit[0]);
                                    Unit = fm.GetDlmsUnit(Convert.ToByte(scalerunit[1]));
                                }

                                //根据   string sendCmd  读取实际的属性里的数据
                                p.MeterCmd = sendCmd;
                                resString = p.Read();

                                if (resString == "" || resString == null)
                                {
                                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red,
                                        lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");

                                    row.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")";
                                    row.Cells["ReturnData"].Style.BackColor = System.Drawing.Color.Yellow;

                                    // As above, a failed read marks only this row, and the loop
                                    // moves on to the next row.
                                    break;
                                }
                                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                                //这样赋值的目的是为了强制刷新单元格
                                row.Cells["ReturnData"].Value = GetValue(fm.GetDetailData_DLMS(resString), iScaler, Unit);
                                // The background is reset to white, so a row that failed on an
                                // earlier pass no longer shows yellow after a success.
                                row.Cells["ReturnData"].Style.BackColor = System.Drawing.Color.White;

                                break;

                            // For protocol numbers 1, 2 and 4, nothing is read, and the row keeps
                            // its current content.
                            case 1:
                                break;
                            case 2:
                            case 4:
                                break;
                        }
                    }
                }
            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                this.btnReadSingle.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the context menu, and then the form itself.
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
        /// Builds the layout: a top panel holds the four buttons, and the grid fills the rest with
        /// the context menu attached. It wires each button and menu click, and Load runs
        /// ReadEnergy_Load; btnStop starts hidden, and all captions are replaced on Load from the
        /// language table.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnReadSingle = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(609, 469);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 59);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(609, 410);
            this.panel3.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.NullValue = "1212";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(609, 410);
            this.dataGridView1.TabIndex = 105;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSelect,
            this.menuClear,
            this.toolStripMenuItem1,
            this.menuSelectAll,
            this.menuClearAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 98);
            // 
            // menuSelect
            // 
            this.menuSelect.Name = "menuSelect";
            this.menuSelect.Size = new System.Drawing.Size(124, 22);
            this.menuSelect.Text = "选择当前";
            this.menuSelect.Click += new System.EventHandler(this.menuSelect_Click);
            // 
            // menuClear
            // 
            this.menuClear.Name = "menuClear";
            this.menuClear.Size = new System.Drawing.Size(124, 22);
            this.menuClear.Text = "清除当前";
            this.menuClear.Click += new System.EventHandler(this.menuClear_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(121, 6);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.Size = new System.Drawing.Size(124, 22);
            this.menuSelectAll.Text = "选择所有";
            this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new System.Drawing.Size(124, 22);
            this.menuClearAll.Text = "清除所有";
            this.menuClearAll.Click += new System.EventHandler(this.menuClearAll_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnReadSingle);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(609, 59);
            this.panel2.TabIndex = 0;
            // 
            // btnReadSingle
            // 
            this.btnReadSingle.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnReadSingle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadSingle.Location = new System.Drawing.Point(12, 14);
            this.btnReadSingle.Name = "btnReadSingle";
            this.btnReadSingle.Size = new System.Drawing.Size(97, 30);
            this.btnReadSingle.TabIndex = 25;
            this.btnReadSingle.Text = "抄表";
            this.btnReadSingle.UseVisualStyleBackColor = true;
            this.btnReadSingle.Click += new System.EventHandler(this.btnReadSingle_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(348, 14);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(245, 14);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.Download;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(115, 14);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(124, 30);
            this.btnReadMeter.TabIndex = 21;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // NumberOfSagSwell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 469);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "NumberOfSagSwell";
            this.Text = "Number of Sag / Swell";
            this.Load += new System.EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
