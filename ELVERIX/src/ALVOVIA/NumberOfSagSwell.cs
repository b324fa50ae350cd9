/*
 * Shows the meter read commands of one command group in a grid, lets the user tick rows, reads the
 * ticked items from a meter over a serial port and writes the decoded values back into the grid.
 * On load the form reads the meter type from sys.cfg, turns it into a protocol number, builds the
 * columns and then fills rows from the database. Two read paths share the busy flag and the same
 * port setup: one sends ticked items in list requests of up to ten and spreads each reply over the
 * rows with ShowData, the other reads row by row, fetching scaler and unit first for some classes
 * and formatting through GetValue. Both paths reset the meter and close the port in a finally
 * block, and the grid can be exported to Excel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Database;
using IniFiles;
using ELVERIX;
using Excel = Microsoft.Office.Interop.Excel;

namespace ELVERIX.ALVOVIA
{
    // 暂降/暂升次数
    public class NumberOfSagSwell : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owning main window; used to append coloured progress and failure lines to its log.
        /// </summary>
        Main_ALVOVIA main;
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
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Meter type read from sys.cfg on load; it filters the command query and is turned into
        /// the protocol number.
        /// </summary>
        string MeterKind = "";
        /// <summary>
        /// Protocol number for MeterKind; passed to each Protocol instance and switched on in the
        /// single-row read.
        /// </summary>
        int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and checked before each row in the single-row read, which then
        /// returns and runs its finally block.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Guards both read handlers against re-entry, which matters because the single-row read
        /// pumps messages with Application.DoEvents, so another click can arrive mid-read.
        /// </summary>
        bool busy = false;

        string[] units = new string[30];
        int[] scales = new int[30];

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread enables or disables both read buttons; export and row ticking stay available
        /// either way.
        /// </summary>
        public NumberOfSagSwell(Main_ALVOVIA m, bool canread)
        {
            InitializeComponent();

            main = m;

            btnReadMeter.Enabled = canread;
            btnReadSingle.Enabled = canread;
        }

        // 加载界面        
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");

            // The protocol number is resolved once here and reused by both read handlers.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            // Columns must exist before LoadDataInGrid writes cells by column name.
            CreatGrid_DLMS();
            // Loads only the commands whose group code is "005"; an empty code would load every
            // group.
            LoadDataInGrid("005");              
        }

        // 设置界面多语言
        private void GetLocalLanguage()
        {
            // Replaces the designer's fixed button and menu captions with the current language's
            // texts.
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadSingle.Text = lang.GetLanguage("Read");
            btnReadMeter.Text = lang.GetLanguage("ReadWithList");

            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        // 创建DLMS抄表数据列名称 
        private void CreatGrid_DLMS()
        {
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            // Select is the only editable column; every read and selection handler tests it,
            // treating a null value as unticked.
            DataGridViewCheckBoxColumn chkCol = new DataGridViewCheckBoxColumn();
            chkCol.HeaderText = lang.GetLanguage("Select");
            chkCol.Name = "Select";
            dataGridView1.Columns.Add(chkCol);

            // CmdID, ClassID and Attribute are hidden but carry the values the read handlers build
            // meter commands from; Obis and Explain are shown.
            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            col1.HeaderText = lang.GetLanguage("ID");
            col1.Name = "CmdID";
            col1.Visible = false;
            dataGridView1.Columns.Add(col1);

            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = "ClassID";
            col2.Name = "ClassID";
            col2.Visible = false;
            dataGridView1.Columns.Add(col2);

            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "Obis";
            col3.Name = "Obis";
            col3.Visible = true;
            dataGridView1.Columns.Add(col3);

            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = "Attribute";
            col4.Name = "Attribute";
            col4.Visible = false;
            dataGridView1.Columns.Add(col4);

            DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
            col5.HeaderText = lang.GetLanguage("DataExplain");
            col5.Name = "Explain";
            col5.Width = 250;
            dataGridView1.Columns.Add(col5);

            DataGridViewTextBoxColumn col6 = new DataGridViewTextBoxColumn();
            col6.HeaderText = lang.GetLanguage("Data");
            col6.Name = "ReturnData";
            col6.Width = 200;
            dataGridView1.Columns.Add(col6);

            // 设置datagridview属性
            dataGridView1.AutoGenerateColumns = false;

            for (int h = 0; h < dataGridView1.Columns.Count; h++)
            {
                if (h == 0)
                    dataGridView1.Columns[h].ReadOnly = false;
                else
                    dataGridView1.Columns[h].ReadOnly = true;
            }

            // 禁止对Grid进行排序操作
            for (int h = 0; h < dataGridView1.Columns.Count; h++)
            {
                // Row order must stay as loaded, because ShowData matches reply items to ticked
                // rows by walking the grid in display order.
                dataGridView1.Columns[h].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        // 将指定大类的抄表命令表中的命令显示到dataGridView1中
        private void LoadDataInGrid(string groupCode)
        {
            // Quotes in MeterKind and groupCode are doubled before being placed in the SQL text.
            string sql = "Select * From {0} Where MeterType='{1}'";
            sql = string.Format(sql, "View_MeterCmdList", (MeterKind ?? "").Replace("'", "''"));

            // An empty groupCode skips the group filter; a null one still adds it, with an empty
            // code.
            if (groupCode != "")
            {
                sql += " And GroupCode='{0}' Order By Item";
                sql = string.Format(sql, (groupCode ?? "").Replace("'", "''"));
            }
            else
                sql += " Order By Item";

            DataTable tab = database.GetTable(sql);

            int i = 0;
            string headName = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            // Rows.Add appends, so the counter i matches the new row because loading starts on the
            // empty grid built by CreatGrid_DLMS.
            foreach (DataRow dr in tab.Rows)
            {
                dataGridView1.Rows.Add();
                dataGridView1.Rows[i].Cells["Select"].Value = false;
                dataGridView1.Rows[i].Cells["CmdID"].Value = dr["CmdID"].ToString();
                dataGridView1.Rows[i].Cells["ClassID"].Value = dr["ClassID"].ToString();
                dataGridView1.Rows[i].Cells["Obis"].Value = dr["Obis"].ToString();
                dataGridView1.Rows[i].Cells["Attribute"].Value = dr["Attribute"].ToString();
                dataGridView1.Rows[i].Cells["Explain"].Value = dr["Explain"].ToString();
                i++;
            }
        }

        // 选择当前行
        private void menuSelect_Click(object sender, EventArgs e)
        {
            // Acts on the highlighted rows; with FullRowSelect these are the whole rows the user
            // clicked.
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = true;
            }
        }

        // 清除当前行选择
        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = false;
            }
        }

        // 选择所有条目
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                // Hidden rows are left unchanged, here and in the clear-all handler.
                if (row.Visible)
                    row.Cells["Select"].Value = true;
            }
        }

        // 清除所有条目
        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = false;
            }
        }

        // 按列表批量抄读
        private void btnReadMeter_Click(object sender, EventArgs e)
        {           
            // Returns silently while any read is running.
            if (busy) return;
            // 检查有无选择条目
            int num = 0;
            // Counts ticked rows only to refuse an empty request with an error dialog.
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells["Select"].Value == null || (bool)row.Cells["Select"].Value == false)
                    continue;

                num++;
            }

            if (num == 0)
            {
                dlg.ErrorDlg("Please select energy item !");
                return;
            }
            // 检查结束

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // Port and timing settings come from sys.cfg with defaults 1200 baud, sleep 200 and
            // wait 1500; a non-numeric value makes Convert throw before the port is touched.
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baudRate);
            // Both addresses are left-padded to two characters, so the default PriAddr "17" is
            // kept and "5" becomes "05".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            // No high-level key is set; Password is the only credential passed.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;

            string returnMsg = "";

            FormatData formater = new FormatData();

            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                // 显示操作日志
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On a failed handshake the early return still runs the finally block, which
                // resets the meter and closes the port.
                if (protocol.ShakingHand(ref returnMsg) == false)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnMsg));
                    return;
                }

                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string returnData = string.Empty;

                string cmdList = string.Empty;
                int count = 0;
                int index = 0;

                main.WriteLogInRichedit(Color.Black, this.Text + "......");

                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (row.Cells["Select"].Value == null || (bool)row.Cells["Select"].Value == false)
                        continue;

                    // Each item is ClassID, the OBIS converted by OBISToString, and Attribute,
                    // concatenated; items are appended without separators.
                    cmdList += row.Cells["ClassID"].Value.ToString() + formater.OBISToString(row.Cells["Obis"].Value.ToString()) + row.Cells["Attribute"].Value.ToString();
                    // count is the number of items in the pending request; index counts every
                    // ticked row seen so far.
                    count++;
                    index++;

                    // 每10项读取一次
                    if (count == 10)
                    {
                        // The request is prefixed with the item count as two hex digits, so ten
                        // items give "0A".
                        protocol.MeterCmd = count.ToString("X2") + cmdList;
                        returnData = protocol.ReadWithList();

                        // A failed batch is logged and its rows are left unchanged; the loop goes
                        // on with the next batch.
                        if (returnData == "" || returnData == null)
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");

                        // index - count is the number of ticked rows before this batch: after the
                        // second full batch index is 20 and count 10, so ShowData skips 10 ticked
                        // rows.
                        if (returnData != "" && returnData != null)
                            ShowData(returnData, index - count);
                        count = 0;
                        cmdList = "";
                    }
                }

                // Sends the leftover items; with 23 ticked rows this is a request prefixed "03"
                // whose results go to ticked rows 21 to 23, offset 20.
                if (count != 0)
                {
                    protocol.MeterCmd = count.ToString("X2") + cmdList;
                    returnData = protocol.ReadWithList();

                    if (returnData == "" || returnData == null)
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");

                    if (returnData != "" && returnData != null)
                        ShowData(returnData, index - count);
                }

                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs however the try block ends, so the meter is reset, the port closed, the
                // cursor restored and busy cleared.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }


        // 显示数据,offset是偏移量，指开始选择的前面有多少未选择的项
        private void ShowData(string data, int offset)
        {
            // Prefixes "99" to the raw reply before decoding and expects GetDetailData_DLMS to
            // return one value per item separated by ';'.
            string returnData = string.Empty;
            string cmd = "99"+data;

            FormatData formater = new FormatData();
            returnData = formater.GetDetailData_DLMS(cmd);

            string[] temp = returnData.Split(';');
           
            int i = 0;
            int k = 0;
            // Walks ticked rows in grid order, skips the first offset of them and fills the next
            // ones in reply order; offset 10 fills ticked rows 11 to 20.
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells["Select"].Value == null || (bool)row.Cells["Select"].Value == false)
                    continue;

                k++;
                if (k > offset)
                {
                    row.Cells["ReturnData"].Value = temp[i];
                    i++;
                    // Stops at ten because a list request holds at most ten items.
                    if (i == 10)
                        return;
                }
            }
        }

        // 得到读上来的数值
        private string GetValue(string str, int scaler, string unit)
        {
            // Without a scaler the text is returned as read; with one it must parse as a whole
            // number.
            string needValue = str;

            if (scaler != 0)
            {
                // The raw integer is multiplied by ten to the power of the scaler: raw 12345 with
                // scaler -2 gives 123.45.
                needValue = (Convert.ToInt64(str) * Math.Pow(10, scaler)).ToString();
            }

            if (unit != "")
            {
                // Power and energy units are divided by 1000 and gain a k prefix, so 123.45 with
                // Wh becomes 0.12345 kWh; other units keep the value unchanged.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        needValue = (Convert.ToDecimal(needValue) / 1000.000m).ToString();
                        unit = "k" + unit.Trim();
                        break;
                }
                // An empty unit leaves the number without a suffix.
                needValue = needValue + " " + unit.Trim();
            }
            return needValue;
        }

        // 停止抄表
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only the single-row read checks this flag.
            stop = true;
        }

        // 导出文件为excel
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The cursor is restored in finally even if the export throws.
                Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads each ticked, visible row with its own request, repeats the whole pass LoopNums
        /// times from sys.cfg, and writes each result or failure into the row's ReturnData cell.
        /// </summary>
        private void btnReadSingle_Click(object sender, EventArgs e)
        {
            if (busy) return;
            // 读取配置文件信息
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;

            string returnMsg = "";
            FormatData formater = new FormatData();

            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                // 显示操作日志
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (protocol.ShakingHand(ref returnMsg) == false)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnMsg));
                    return;
                }

                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string returnData = string.Empty;
                string obis = string.Empty;

                for (int looper = 0; looper < looptime; looper++)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        // Pumps pending UI messages so a Stop click is seen before each row; busy
                        // keeps this from starting another read.
                        Application.DoEvents();
                        if (stop)
                            return;

                        if (!row.Visible)
                            continue;
                        if (row.Cells["Select"].Value == null || (bool)row.Cells["Select"].Value == false)
                            continue;

                        // Moves the current cell to the row being read and repaints so progress
                        // shows in the grid.
                        dataGridView1.CurrentCell = row.Cells[0];
                        dataGridView1.Refresh();

                        // Only the DLMS branch reads; rows under the other listed protocols are
                        // skipped, and an unlisted protocol number does nothing.
                        switch (MeterProtocol)
                        {
                            case (int)Protocol.Protocol.ProtocolList.DLMS:
                                main.WriteLogInRichedit(Color.Black, row.Cells["Explain"].Value.ToString() + "......");

                                // ***** 开始获取缩放系数和单位 Start***** //
                                string unit = "";
                                int scaler = 0;
                                obis = row.Cells["Obis"].Value.ToString();
                                int id = Convert.ToInt32(row.Cells["CmdID"].Value.ToString());

                                // Dotted decimal OBIS is turned into hex bytes, so "1.0.1.8.0.255"
                                // gives "0100010800FF"; a part above 255 makes Convert.ToByte
                                // throw.
                                string[] temp = obis.Split('.');
                                obis = "";

                                for (int w = 0; w < temp.Length; w++)
                                    obis += Convert.ToByte(temp[w]).ToString("X2");
                                string cmd = row.Cells["ClassID"].Value.ToString() + obis + row.Cells["Attribute"].Value.ToString();

                                string classID = row.Cells["ClassID"].Value.ToString();
                                // For class 0003 or 0004 with attribute 0200, attribute 0300 of
                                // the same object is read first; its decoded reply is split on ';'
                                // into scaler and unit code.
                                if ((classID == "0003" || classID == "0004") && row.Cells["Attribute"].Value.ToString() == "0200")
                                {
                                    string getCmd = row.Cells["ClassID"].Value.ToString() + obis + "0300";
                                    protocol.MeterCmd = getCmd;
                                    returnData = protocol.Read();

                                    if (returnData == "" || returnData == null)
                                    {
                                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                        row.Cells["ReturnData"].Value = lang.GetLanguage("Failure")  + "("  + protocol.ReturnErrorInfo + ")";
                                        row.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                        // break leaves the switch, so the value read is skipped
                                        // for this row and the loop moves to the next one.
                                        break;
                                    }

                                    returnData = formater.GetDetailData_DLMS(returnData);

                                    string[] temp1 = returnData.Split(';');
                                    scaler = Convert.ToInt16(temp1[0]);
                                    unit = formater.GetDlmsUnit(Convert.ToByte(temp1[1]));
                                }   // ***** 结束获取缩放系数和单位 End ***** //

                                // Other classes keep scaler 0 and an empty unit, so GetValue
                                // returns the decoded text as read.
                                protocol.MeterCmd = cmd;
                                returnData = protocol.Read();

                                if (returnData == "" || returnData == null)
                                {
                                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                    row.Cells["ReturnData"].Value = lang.GetLanguage("Failure")  + "("  + protocol.ReturnErrorInfo + ")";
                                    row.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                    break;
                                }

                                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                // White background clears the yellow that an earlier failure left
                                // on this row.
                                row.Cells["ReturnData"].Value = GetValue(formater.GetDetailData_DLMS(returnData), scaler, unit);
                                row.Cells["ReturnData"].Style.BackColor = Color.White;
                                break;
                            case (int)Define.PROTOCOL.DLT645_2007:
                                break;
                            case (int)Define.PROTOCOL.STS:
                                break;
                            case (int)Define.PROTOCOL.CJT188:
                                break;
                        }
                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Disposes designer-created components such as the context menu only when called from
        /// Dispose, then lets the base form release the rest.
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
        /// Builds the layout: a top panel holds the four buttons, a filling panel holds the grid
        /// with the context menu attached, and all event handlers including Load are wired here;
        /// captions set here are replaced on Load, and the Stop button starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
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
            alternatingStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            alternatingStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("Calibri", 9F);
            headerStyle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            headerStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            defaultStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultStyle.Font = new System.Drawing.Font("Calibri", 9F);
            defaultStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = defaultStyle;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Calibri", 9F);
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new System.Drawing.Font("Calibri", 9F);
            rowsStyle.ForeColor = System.Drawing.Color.Black;
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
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
