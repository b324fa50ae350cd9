/*
 * A Windows form that lists a meter type's commands in a grid, reads the ticked ones from the
 * meter over a serial link, and shows each value with its unit and capture time. On load it reads
 * the meter kind from sys.cfg, resolves that kind's protocol number, builds fixed grid columns and
 * fills rows from View_MeterCmdList for group "011". The read button opens a session through
 * Protocol.Protocol, sends one request per ticked row, splits each reply into value, scaler/unit
 * and capture time, and writes results back into that row. A shared stop flag lets the Stop button
 * end the loop between rows. The grid can also be exported to Excel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Database;
using Protocol;
using IniFiles;

namespace ELVERIX.ZenleTo
{
    /// <summary>
    /// Progress and failures are logged through the owning Main_ZenleTo form passed to the
    /// constructor; errors from the handshake also raise a dialog.
    /// </summary>
    public class ReadMaximumDemand_LastMonth : Form
    {
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Query helper built for the database kind in DatabaseFunc.Kind; LoadDataInGrid runs its
        /// command lookup through it.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();

        String MeterKind = "";  //表计型号
        /// <summary>
        /// Resolved from MeterKind at load; picks the protocol handed to the Protocol constructor
        /// and the command head name.
        /// </summary>
        int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and cleared at the start of each read; because the read loop
        /// calls Application.DoEvents, a Stop click can be handled while a read is running.
        /// </summary>
        Boolean stop = false;
        /// <summary>
        /// Scaler/unit slots indexed in step with scales; btnReadSingle_Click fills only index 0,
        /// while ShowData reads indexes 0 to 11.
        /// </summary>
        string[] units = new string[30];
        int[] scales = new int[30];
        // 构造函数
        public ReadMaximumDemand_LastMonth(Main_ZenleTo m, bool canread)
        {
            // Must run first, because it creates btnReadSingle and the other controls used on the
            // next lines.
            InitializeComponent();

            main = m;
            // When canread is false the read button starts disabled, so no meter session can be
            // opened from this form.
            btnReadSingle.Enabled = canread;
        }
        // 加载窗体
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // 加载局部语言
            GetLocalLanguage();

            // sys.cfg sits next to the executable; an absent MeterKind key gives "", so the
            // command query then matches MeterType=''.
            IniFiles.IniFiles m_IniFile = new IniFiles.IniFiles();
            m_IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = m_IniFile.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            // Columns must exist before LoadDataInGrid, which addresses cells by column name
            // ("Select", "CmdID", …).
            CreatGrid_DLMS();
            LoadDataInGrid("011");
        }
        // 加载局部语言
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadMaximumDemand_LastMonth");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadSingle.Text = lang.GetLanguage("Read");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }
        // 加载创建控件
        private void CreatGrid_DLMS()
        {
            // Unbinding and clearing first means a repeated call rebuilds the columns instead of
            // adding a second set.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            DataGridViewCheckBoxColumn columnCheck = new DataGridViewCheckBoxColumn();
            columnCheck.HeaderText = lang.GetLanguage("Select");
            columnCheck.Name = "Select";
            dataGridView1.Columns.Add(columnCheck);

            DataGridViewTextBoxColumn columnCmdID = new DataGridViewTextBoxColumn();
            columnCmdID.HeaderText = lang.GetLanguage("ID");
            columnCmdID.Name = "CmdID";
            columnCmdID.Visible = false;
            dataGridView1.Columns.Add(columnCmdID);

            DataGridViewTextBoxColumn columnClassID = new DataGridViewTextBoxColumn();
            columnClassID.HeaderText = "ClassID";
            columnClassID.Name = "ClassID";
            columnClassID.Visible = false;
            dataGridView1.Columns.Add(columnClassID);

            DataGridViewTextBoxColumn columnObis = new DataGridViewTextBoxColumn();
            columnObis.HeaderText = "Obis";
            columnObis.Name = "Obis";
            columnObis.Visible = true;
            dataGridView1.Columns.Add(columnObis);

            DataGridViewTextBoxColumn columnAttribute = new DataGridViewTextBoxColumn();
            columnAttribute.HeaderText = "Attribute";
            columnAttribute.Name = "Attribute";
            columnAttribute.Visible = false;
            dataGridView1.Columns.Add(columnAttribute);


            DataGridViewTextBoxColumn columnExplain = new DataGridViewTextBoxColumn();
            columnExplain.HeaderText = lang.GetLanguage("DataExplain");
            columnExplain.Name = "Explain";
            columnExplain.Width = 260;
            dataGridView1.Columns.Add(columnExplain);

            DataGridViewTextBoxColumn columnReturnData = new DataGridViewTextBoxColumn();
            columnReturnData.HeaderText = lang.GetLanguage("Data");
            columnReturnData.Name = "ReturnData";
            columnReturnData.Width = 150;
            dataGridView1.Columns.Add(columnReturnData);

            dataGridView1.AutoGenerateColumns = false;//禁止DataGridView生成自设置的列

            DataGridViewTextBoxColumn columnCaptureTime = new DataGridViewTextBoxColumn();
            columnCaptureTime.HeaderText = lang.GetLanguage("Capture Time");
            columnCaptureTime.Name = "capture_time";
            columnCaptureTime.Width = 200;
            dataGridView1.Columns.Add(columnCaptureTime);

            // Only column 0, the Select check box, stays editable; every data column is read-only.
            int i = 0;
            for (i = 0; i < dataGridView1.Columns.Count; i++)
            {
                if (i == 0)
                    dataGridView1.Columns[i].ReadOnly = false;
                else
                    dataGridView1.Columns[i].ReadOnly = true;
            }
            for (i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;//禁止对列头单击排序
            }
        }
        // 加载命令
        private void LoadDataInGrid(string groupCode)
        {
            // Single quotes in the values are doubled before being formatted into the SQL text, so
            // a quote in a name stays inside the string literal.
            string strSql = "Select * From {0} Where MeterType='{1}'";
            strSql = string.Format(strSql, "View_MeterCmdList", MeterKind.Replace("'", "''"));

            // An empty group code drops the group filter and lists every command for the meter
            // type.
            if (groupCode != "")
            {
                strSql += " And GroupCode='{0}' Order By Item";
                strSql = string.Format(strSql, groupCode.Replace("'", "''"));
            }
            else
                strSql += " Order By Item";

            DataTable tab = database.GetTable(strSql);

            int i = 0;
            string id = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow row in tab.Rows)//行数循环始
            {
                // i is the index of the row just added, which assumes the grid held no rows when
                // loading began.
                dataGridView1.Rows.Add();
                dataGridView1.Rows[i].Cells["Select"].Value = false;
                dataGridView1.Rows[i].Cells["CmdID"].Value = row["CmdID"].ToString();
                dataGridView1.Rows[i].Cells["ClassID"].Value = row["ClassID"].ToString();
                dataGridView1.Rows[i].Cells["Obis"].Value = row["Obis"].ToString();
                dataGridView1.Rows[i].Cells["Attribute"].Value = row["Attribute"].ToString();
                // The explanation is a language lookup keyed by "CmdUZ" plus the command ID, not a
                // database column.
                dataGridView1.Rows[i].Cells["Explain"].Value = lang.GetLanguage("CmdUZ" + row["CmdID"].ToString());
                i++;
            }//行数循环结束
        }

        // 菜单
        private void menuSelect_Click(object sender, EventArgs e)
        {
            // With FullRowSelect, SelectedRows holds every highlighted row, so ticking applies to
            // the whole highlighted block.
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
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            // Hidden rows keep their current tick state.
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

        // 显示数据
        private void ShowData(string data, int offset)
        {
            // Decodes "99" plus data, splits it on ';' and hands the parts in order to ticked
            // rows, skipping the first offset ticked rows and stopping after 12. For example, with
            // offset 2 and five ticked rows, the third, fourth and fifth get parts 0, 1 and 2,
            // using scales and units at the same index.
            string value = string.Empty;
            FormatData fd = new FormatData();
            value = fd.GetDetailData_DLMS("99" + data);
            string[] totalMsg = value.Split(';');
            int totalValue = 0;
            int index = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)//行数循环始
            {
                if (row.Cells["Select"].Value == null || (bool)row.Cells["Select"].Value == false)
                    continue;
                totalValue++;
                if (totalValue > offset)
                {
                    row.Cells["ReturnData"].Value = GetValue(totalMsg[index], scales[index], units[index]);
                    index++;
                    if (index == 12)
                        return;
                }
            }//行数循环结束
        }
        // 取数据
        private string GetValue(string str, int scaler, string unit)
        {
            // A non-zero scaler multiplies the integer by 10^scaler, so "15" with scaler 2 gives
            // 1500; a W case then divides by 1000 and renames the unit kW. Convert.ToInt64 throws
            // if str is not an integer while a scaler applies.
            string retValue = str;
            if (scaler != 0)
            {//数据缩放
                retValue = (Convert.ToInt64(str) * Math.Pow(10, scaler)).ToString();
            }
            //除以1000
            if (unit != "")
            {
                // Only the listed power and energy units are converted to kilo units; any other
                // non-empty unit is appended unchanged, and an empty unit leaves the bare number.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        retValue = (Convert.ToDecimal(retValue) / 1000.000M).ToString();//3字节小数点
                        unit = "k" + unit.Trim();
                        break;
                }
                retValue = retValue + " " + unit.Trim();
            }

            return retValue;
        }
        // 停止
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        // 导出数据到EXCEL
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the normal cursor even if the export throws.
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        // 单步抄表
        private void btnReadSingle_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles m_IniFile = new IniFiles.IniFiles();
            m_IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = m_IniFile.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a malformed value in sys.cfg throws
            // before the button is disabled or the port opened.
            int BaudRate = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(m_IniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(m_IniFile.ReadStrValue("Config", "LoopNums", "1"));
            
            // Cleared here so that a Stop pressed during an earlier read does not cancel this one.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(m_IniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = m_IniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = m_IniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = m_IniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = m_IniFile.ReadStrValue("Config", "Password", "");

            // Link settings, address and timing must be set on protocol before ShakingHand opens the
            // session.
            protocol.SetCom(COM, BaudRate);
            // Primary and meter addresses are left-padded with '0' to at least two characters.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string strError = "";
            FormatData fd = new FormatData();

            // On every exit, including the early returns after a failed handshake, failed read or
            // bad reply, the finally block resets the meter, closes the port and re-enables the
            // button.
            try
            {
                btnReadSingle.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                // 把信息打印到信息框中
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the protocol's error text, shows strError in a dialog
                // and ends the read without touching any row.
                if (!protocol.ShakingHand(ref strError))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, this.Text + "......");

                string Cmd = string.Empty;
                string tempData = string.Empty;
                int readLength = 0;
                //遍历表格
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // Stop is checked only between rows, so a row whose request is already sent
                    // finishes first.
                    if (stop)
                        return;
                    if (row.Cells["Select"].Value == null || (bool)row.Cells["Select"].Value == false)
                        continue;
                    // Moving the current cell scrolls the row into view, and DoEvents repaints the
                    // grid and processes pending clicks such as Stop.
                    dataGridView1.CurrentCell = row.Cells["Select"];
                    Application.DoEvents();

                    Cmd = string.Empty;
                    // The same class ID and converted OBIS code are repeated three times with the
                    // suffixes 0200, 0300 and 0500, giving one request that carries three
                    // descriptors.
                    Cmd = row.Cells["ClassID"].Value.ToString() 
                        + fd.OBISToString(row.Cells["Obis"].Value.ToString()) + "0200";
                        
                    Cmd =  Cmd + row.Cells["ClassID"].Value.ToString() 
                        + fd.OBISToString(row.Cells["Obis"].Value.ToString()) + "0300";
                        
                    Cmd = Cmd + row.Cells["ClassID"].Value.ToString()
                        + fd.OBISToString(row.Cells["Obis"].Value.ToString()) + "0500";

                    readLength = 3;
                    // The descriptor count, written as two hex digits ("03"), prefixes the command
                    // text.
                    protocol.MeterCmd = readLength.ToString("X2") + Cmd;

                    tempData = protocol.ReadWithList();
                    // A null or empty reply logs the failure and abandons every remaining row.
                    if (tempData == "" || tempData == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }

                    //返回数据的数据在前
                    tempData = fd.GetDetailData_DLMS_New("02"+tempData);
                    string[] returnMsg = tempData.Split(';');
                    for (int j = 0; j < returnMsg.Length;j++)
                    {
                        // The reply must split into exactly three parts; anything else is logged
                        // as an undefined object and ends the read.
                        if (returnMsg.Length != 3)
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage("Object undefined!") + ")\r");
                            return;
                        }

                        //按对象解析数据
                        string msg = fd.GetDetailData_DLMS(returnMsg[1]);
                        string[] metersParam = msg.Split(';');
                        units[0] = fd.GetDlmsUnit(Convert.ToByte(metersParam[1]));
                        scales[0] = Convert.ToInt16(metersParam[0]);
                        // Part 0 is the raw value, scaled and labelled by GetValue with the scaler
                        // and unit just stored in slot 0.
                        row.Cells["ReturnData"].Value = GetValue(fd.GetDetailData_DLMS(returnMsg[0]), scales[0], units[0]);
                        // Part 2 is decoded and formatted as the capture date-time.
                        row.Cells["capture_time"].Value = fd.FormatDateTime(fd.GetDetailData_DLMS(returnMsg[2]), true, false);
                        
                    }
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // The meter is reset before the port closes, so the session is ended on the
                // still-open link.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadSingle.Enabled = true;
            }
        }

        private Panel panel1;
        private Panel panel3;
        private DataGridView dataGridView1;
        private Panel panel2;
        private Button btnStop;
        private Button btnExport;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelect;
        private ToolStripMenuItem menuClear;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
        private Button btnReadSingle;
        private Form main;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container owns the context menu, so it is disposed along with the form.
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
        /// Lays out a top panel holding the Read, Export and Stop buttons above a panel filled by
        /// the grid, attaches the context menu to the grid and wires all handlers, including Load
        /// to ReadEnergy_Load. The Chinese captions set here are replaced by GetLocalLanguage when
        /// the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.dataGridView1 = new DataGridView();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.menuSelect = new ToolStripMenuItem();
            this.menuClear = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.menuSelectAll = new ToolStripMenuItem();
            this.menuClearAll = new ToolStripMenuItem();
            this.panel2 = new Panel();
            this.btnReadSingle = new Button();
            this.btnStop = new Button();
            this.btnExport = new Button();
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
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(609, 469);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 59);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(609, 410);
            this.panel3.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            alternatingStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = Color.White;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Calibri", 9F);
            headerStyle.ForeColor = Color.FromArgb(0, 0, 192);
            headerStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font("Calibri", 9F);
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = SystemColors.Highlight;
            defaultStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = defaultStyle;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Calibri", 9F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.NullValue = "1212";
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataGridView1.RowHeadersVisible = false;
            rowsStyle.Font = new Font("Calibri", 9F);
            rowsStyle.ForeColor = Color.Black;
            rowsStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.Resizable = DataGridViewTriState.True;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(609, 410);
            this.dataGridView1.TabIndex = 105;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.menuSelect,
            this.menuClear,
            this.toolStripMenuItem1,
            this.menuSelectAll,
            this.menuClearAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(125, 98);
            // 
            // menuSelect
            // 
            this.menuSelect.Name = "menuSelect";
            this.menuSelect.Size = new Size(124, 22);
            this.menuSelect.Text = "选择当前";
            this.menuSelect.Click += new EventHandler(this.menuSelect_Click);
            // 
            // menuClear
            // 
            this.menuClear.Name = "menuClear";
            this.menuClear.Size = new Size(124, 22);
            this.menuClear.Text = "清除当前";
            this.menuClear.Click += new EventHandler(this.menuClear_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(121, 6);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.Size = new Size(124, 22);
            this.menuSelectAll.Text = "选择所有";
            this.menuSelectAll.Click += new EventHandler(this.menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new Size(124, 22);
            this.menuClearAll.Text = "清除所有";
            this.menuClearAll.Click += new EventHandler(this.menuClearAll_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnReadSingle);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(609, 59);
            this.panel2.TabIndex = 0;
            // 
            // btnReadSingle
            // 
            this.btnReadSingle.Image = ELVERIX.Properties.Resources.reading1;
            this.btnReadSingle.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadSingle.Location = new Point(12, 14);
            this.btnReadSingle.Name = "btnReadSingle";
            this.btnReadSingle.Size = new Size(97, 30);
            this.btnReadSingle.TabIndex = 25;
            this.btnReadSingle.Text = "抄表";
            this.btnReadSingle.UseVisualStyleBackColor = true;
            this.btnReadSingle.Click += new EventHandler(this.btnReadSingle_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(218, 14);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 30);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(115, 14);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // ReadMaximumDemand_LastMonth
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(609, 469);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "ReadMaximumDemand_LastMonth";
            this.Text = "ReadMaximumDemand_LastMonth";
            this.Load += new EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
