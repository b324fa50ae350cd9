/*
 * Shows a form that lists a meter's read commands, taken from View_MeterCmdList for the meter type
 * named in sys.cfg, and reads their values from the meter over a serial port. On load the grid
 * columns are created first and then filled with the rows of group "010", so later code can
 * address cells by column name. The list read sends checked rows in batches of up to ten. For each
 * batch it first reads scaler and unit into the shared units and scales arrays, then lets ShowData
 * format that batch's values. The single read asks the meter for each checked row in turn. Both
 * reads share the stop flag, log through the owning main form, and reset the meter and close the
 * port in a finally block.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Protocol;
using IniFiles;


namespace ELVERIX.ZenleTo
{
    public class ReadMeasurementEnergy_LastMonth : Form
    {
        #region 声明变量
        /// <summary>
        /// Container for components that need disposing, such as the context menu; released in
        /// Dispose.
        /// </summary>
        private IContainer components = null;
        private DataTable tabMeterCmdGroup = new DataTable();//对应规约的命令齐总表
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);//数据库
        private MyDlg dlg = new MyDlg();//消息框
        private Language lang = new Language();//语言类
        /// <summary>
        /// Meter type read from sys.cfg on load; it filters the command rows and selects the
        /// protocol number.
        /// </summary>
        private string MeterKind = "";//表计类型
        /// <summary>
        /// Protocol number derived from MeterKind; it builds the Protocol object and picks the
        /// branch in the single read.
        /// </summary>
        private int MeterProtocol = 0;//规约类型
        /// <summary>
        /// Cancel flag, cleared at the start of each read and set by the Stop button; the read
        /// loops test it before each row and return, so the finally blocks still close the port.
        /// </summary>
        private bool stop = false;
        private Panel panel1;
        private Panel panel3;
        private DataGridView dataGridView1;
        private Panel panel2;
        private Button btnStop;
        private Button btnExport;
        private Button btnReadMeter;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelect;
        private ToolStripMenuItem menuClear;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
        /// <summary>
        /// Unit text for each position in the current batch of up to ten rows, filled by the list
        /// read before each ShowData call; only indexes 0 to 9 are used per batch.
        /// </summary>
        private string[] units = new string[30];
        /// <summary>
        /// Power-of-ten exponent for each position in the current batch, parallel to units and read
        /// by ShowData at the same index.
        /// </summary>
        private int[] scales = new int[30];
        private Button btnReadSingle;
        #endregion

        /// <summary>
        /// Kept as Form but always cast to Main_ZenleTo for logging; the constructor only accepts a
        /// Main_ZenleTo, so those casts succeed.
        /// </summary>
        private Form main;
        #region 构造
        /// <summary>
        /// canread sets whether both read buttons start enabled; export, stop and the selection
        /// menu stay usable either way.
        /// </summary>
        public ReadMeasurementEnergy_LastMonth(Main_ZenleTo m,bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnReadSingle.Enabled = canread;
        }
        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit dispose; base.Dispose
            // then releases the form's own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 窗体设计
        /// <summary>
        /// Lays out a top panel with four buttons over a grid that fills the rest and carries the
        /// selection context menu. Grid columns are not defined here; CreatGrid_DLMS adds them on
        /// load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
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
            this.btnReadMeter = new Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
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
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("Calibri", 9F);
            columnHeaderStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeaderStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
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
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(609, 59);
            this.panel2.TabIndex = 0;
            // 
            // btnReadSingle
            // 
            this.btnReadSingle.Image = global::ELVERIX.Properties.Resources.reading1;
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
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(361, 14);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 30);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(258, 14);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.Download;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(115, 14);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(137, 30);
            this.btnReadMeter.TabIndex = 21;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // ReadMeasurementEnergy_LastMonth
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(609, 469);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "ReadMeasurementEnergy_LastMonth";
            this.Text = "ReadMeasurementEnergy_LastMonth";
            this.Load += new EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region 窗体加载
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            //获取语言
            this.GetLocalLanguage();
            //读取配置文件
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            // Reads sys.cfg from the program folder; a missing MeterKind key gives an empty
            // string, which then matches only rows whose MeterType is empty.
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = inifile.ReadStrValue("Config", "MeterKind", "");
            // Must be set before LoadDataInGrid, which uses MeterProtocol to look up a command
            // head name.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            //创建GRIDVIEW
            this.CreatGrid_DLMS();
            //加载数据
            this.LoadDataInGrid("010");
        }
        /// <summary>
        /// 获取语言
        /// </summary>
        private void GetLocalLanguage()
        {
            //窗体
            this.Text = lang.GetLanguage("ReadMeasurementEnergy_LastMonth");
            //按钮
            btnExport.Text = lang.GetLanguage("Export");
            // Button and menu captions set here replace the Chinese designer texts with entries
            // from the Language class.
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadSingle.Text = lang.GetLanguage("Read");
            btnReadMeter.Text = lang.GetLanguage("ReadWithList");
            //菜单
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }
        #endregion

        #region 子函数
        /// <summary>
        /// 创建GRIDVIEW
        /// </summary>
        private void CreatGrid_DLMS()
        {
            // Unbinds any data source and clears the columns, which also removes existing rows.
            // LoadDataInGrid depends on this, because its row index counter starts at 0.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            // The unnamed-header check box column "Select" is the only editable column and marks
            // which rows the reads process.
            DataGridViewCheckBoxColumn checkcol = new DataGridViewCheckBoxColumn();
            checkcol.HeaderText = lang.GetLanguage("Select");
            checkcol.Name = "Select";
            dataGridView1.Columns.Add(checkcol);
            // CmdID, ClassID and Attribute are hidden but hold the values the reads use to build
            // meter commands. Obis stays visible as the dotted code.
            DataGridViewTextBoxColumn cmdid = new DataGridViewTextBoxColumn();
            cmdid.HeaderText = lang.GetLanguage("ID");
            cmdid.Name = "CmdID";
            cmdid.Visible = false;
            dataGridView1.Columns.Add(cmdid);
            DataGridViewTextBoxColumn obis = new DataGridViewTextBoxColumn();
            obis.HeaderText = "ClassID";
            obis.Name = "ClassID";
            obis.Visible = false;
            dataGridView1.Columns.Add(obis);
            DataGridViewTextBoxColumn explain = new DataGridViewTextBoxColumn();
            explain.HeaderText = "Obis";
            explain.Name = "Obis";
            explain.Visible = true;
            dataGridView1.Columns.Add(explain);
            DataGridViewTextBoxColumn attribute = new DataGridViewTextBoxColumn();
            attribute.HeaderText = "Attribute";
            attribute.Name = "Attribute";
            attribute.Visible = false;
            dataGridView1.Columns.Add(attribute);
            DataGridViewTextBoxColumn obis1 = new DataGridViewTextBoxColumn();
            obis1.HeaderText = lang.GetLanguage("DataExplain");
            obis1.Name = "Explain";
            obis1.Width = 250;
            dataGridView1.Columns.Add(obis1);
            DataGridViewTextBoxColumn value = new DataGridViewTextBoxColumn();
            value.HeaderText = lang.GetLanguage("Data");
            value.Name = "ReturnData";
            value.Width = 200;
            dataGridView1.Columns.Add(value);
            dataGridView1.AutoGenerateColumns = false;
            // Only column 0, the check box, can be edited, so users can tick rows but not change
            // command data or results.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                if (i == 0)
                    dataGridView1.Columns[i].ReadOnly = false;
                else
                    dataGridView1.Columns[i].ReadOnly = true;
            }
            // Sorting is turned off so rows keep the Item order from the query.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadDataInGrid(string groupCode)
        {
            // MeterKind and groupCode have single quotes doubled before they go into the SQL text.
            // A null groupCode fails the empty check and becomes an empty group filter.
            string strSql = "Select * From {0} Where MeterType='{1}'";
            strSql = string.Format(strSql, "View_MeterCmdList", (MeterKind ?? "").Replace("'", "''"));
            // An empty groupCode loads every command for the meter type; otherwise only that group
            // is loaded, in both cases ordered by Item.
            if (groupCode != "")
            {
                strSql += " And GroupCode='{0}' Order By Item";
                strSql = string.Format(strSql, (groupCode ?? "").Replace("'", "''"));
            }
            else
                strSql += " Order By Item";
            DataTable tabMeterCmdList = database.GetTable(strSql);
            // i follows the row Rows.Add just appended, which holds only because CreatGrid_DLMS
            // emptied the grid first.
            int i = 0;
            // The value returned here is not used by the rest of this method.
            string cmdheadname = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow dr in tabMeterCmdList.Rows)
            {
                dataGridView1.Rows.Add();
                // Each row starts unchecked. The description comes from the language table under
                // the key "CmdUZ" plus the command id.
                dataGridView1.Rows[i].Cells["Select"].Value = false;
                dataGridView1.Rows[i].Cells["CmdID"].Value = dr["CmdID"].ToString();
                dataGridView1.Rows[i].Cells["ClassID"].Value = dr["ClassID"].ToString();
                dataGridView1.Rows[i].Cells["Obis"].Value = dr["Obis"].ToString();
                dataGridView1.Rows[i].Cells["Attribute"].Value = dr["Attribute"].ToString();
                dataGridView1.Rows[i].Cells["Explain"].Value = lang.GetLanguage("CmdUZ" + dr["CmdID"].ToString());
                i++;
            }
        }
        #endregion

        #region 菜单函数
        /// <summary>
        /// SelectedRows holds whole rows because the grid uses full-row selection, so this ticks
        /// every highlighted row.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgr in dataGridView1.SelectedRows)
            {
                dgr.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgr in dataGridView1.SelectedRows)
            {
                dgr.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Rows that are not visible are skipped, so select all and clear all touch only rows the
        /// user can see.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgr in dataGridView1.Rows)
            {
                if (!dgr.Visible) continue;
                dgr.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgr in dataGridView1.Rows)
            {
                if (!dgr.Visible) continue;
                dgr.Cells["Select"].Value = false;
            }
        }
        #endregion

        /// <summary>
        /// A null check box value counts as unchecked, as it does in every later loop over the
        /// Select column.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            int count = 0;
            foreach (DataGridViewRow dw in dataGridView1.Rows)
            {
                if (dw.Cells["Select"].Value == null ||!((bool)dw.Cells["Select"].Value)) continue;
                count++;
            }
            // Without any checked row, nothing is opened and only an error dialog appears.
            if (count == 0)
            {
                dlg.ErrorDlg("Please select energy item !");
                return;
            }
            //获取配置
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Missing keys fall back to COM1, 1200 baud, 200 and 1500 ms timing and primary
            // address "17". Non-numeric values make Convert throw before the port is touched.
            string COMName = inifile.ReadStrValue("COM", "COM", "COM1");
            int COMBaudRate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopcount = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            //开始处理
            Protocol.Protocol p = new Protocol.Protocol(MeterProtocol);
            p.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string meterno = inifile.ReadStrValue("Config", "MeterNo", "");
            string txtPriID = inifile.ReadStrValue("Config", "PriAddr", "17");
            string txtMeterID = inifile.ReadStrValue("Config", "MeterAddr", "");
            string txtPassword = inifile.ReadStrValue("Config", "Password", "");
            p.SetCom(COMName, COMBaudRate);
            // Addresses are left-padded to two characters, so "5" becomes "05" and an empty meter
            // address becomes "00".
            p.SetPara(txtPriID.PadLeft(2, '0'), txtMeterID.PadLeft(2, '0'), meterno);
            p.Password = txtPassword;
            p.HLSkey = null;

            //毫秒
            p.SleeppingTime = SleepingTime;
            //等待
            p.WaittingTime = WaittingTime;
            string result = "";
            try
            {

                this.Cursor = Cursors.WaitCursor;
                //握手  
                FormatData f = new FormatData();
                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the error, shows the translated result and returns; the
                // finally block still resets and closes.
                if (!p.ShakingHand(ref result))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                //读电能数据
                string strReturn = string.Empty;
                string strObjCmd = string.Empty;
                string strDataCmd = string.Empty;
                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("EnergyData")+ "......");

                // index counts rows in the current batch and resets after each batch; count_select
                // counts all checked rows seen so far and never resets.
                int index = 0;
                int count_select = 0;
                foreach (DataGridViewRow dgr in dataGridView1.Rows)
                {
                    if (stop) return;
                    if (dgr.Cells["Select"].Value == null || !((bool)dgr.Cells["Select"].Value)) continue;
                    // Each checked row adds its class id and converted OBIS to two command
                    // strings. One always asks for attribute "0300", the scaler and unit. The
                    // other asks for the row's own attribute.
                    strObjCmd += dgr.Cells["ClassID"].Value.ToString() + f.OBISToString(dgr.Cells["Obis"].Value.ToString()) + "0300";
                    strDataCmd += dgr.Cells["ClassID"].Value.ToString() + f.OBISToString(dgr.Cells["Obis"].Value.ToString()) + dgr.Cells["Attribute"].Value.ToString();
                    index++;
                    count_select++;
                    // A full batch of ten is sent as soon as it forms, so at most ten objects go
                    // into one list request.
                    if (index == 10)
                    {
                        //读取单位与倍率
                        p.MeterCmd = index.ToString("X2") + strObjCmd;
                        strReturn = p.ReadWithList();
                        if (strReturn == "" || strReturn == null)
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        // A fixed prefix is added before decoding. The result is split on '&' into
                        // one "scaler;unit" entry per object, in batch order.
                        strReturn = f.GetDetailData_DLMS("98" + strReturn);
                        string[] strReturns = strReturn.Split('&');
                        for (int i = 0; i < strReturns.Length; i++)
                        {
                            string[] strs = strReturns[i].Split(';');
                            // An entry without exactly one ';' stops the whole read, and rows
                            // already shown keep their values.
                            if (strs.Length != 2)
                            {
                                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage("Object undefined!") + ")\r");
                                return;
                            }
                            // An entry "-2;30" would set scales[i] to -2 and units[i] to
                            // GetDlmsUnit(30). The arrays must be filled before the values are
                            // read, since ShowData reads them.
                            units[i] = f.GetDlmsUnit(Convert.ToByte(strs[1]));
                            scales[i] = Convert.ToInt16(strs[0]);
                        }
                        p.MeterCmd = index.ToString("X2") + strDataCmd;
                        strReturn = p.ReadWithList();
                        if (strReturn == "" || strReturn == null)
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        // This runs only when the value read returned data, so ShowData never
                        // receives empty data.
                        ShowData(strReturn, count_select - index);
                        // Resetting both command strings and the counter starts the next batch
                        // empty.
                        index = 0;
                        strObjCmd = "";
                        strDataCmd = "";
                    }
                }
                // Sends the last partial batch. With 23 checked rows it holds 3 objects, the
                // prefix "03", and an offset of 23 - 3 = 20.
                if (index != 0)
                {
                    //读取单位与倍率
                    p.MeterCmd = index.ToString("X2") + strObjCmd;
                    strReturn = p.ReadWithList();
                    if (strReturn == "" || strReturn == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    strReturn = f.GetDetailData_DLMS("98" + strReturn);
                    string[] strReturns = strReturn.Split('&');
                    for (int i = 0; i < strReturns.Length; i++)
                    {
                        string[] strs = strReturns[i].Split(';');
                        if (strs.Length != 2)
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        units[i] = f.GetDlmsUnit(Convert.ToByte(strs[1]));
                        scales[i] = Convert.ToInt16(strs[0]);
                    }
                    p.MeterCmd = index.ToString("X2") + strDataCmd;
                    strReturn = p.ReadWithList();
                    if (strReturn == "" || strReturn == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ShowData(strReturn, count_select - index);
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on success, failure, stop or exception, so the meter is reset, the port is
                // closed and the cursor restored after every read that got past setup.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// 显示抄读数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        private void ShowData(string data, int offset)
        {
            // data is the raw reply to one list request of up to ten objects. Its decoded values
            // are split on ';' and matched to checked rows by position.
            string strReturn = string.Empty;
            FormatData f = new FormatData();
            strReturn = f.GetDetailData_DLMS("99" + data);
            string[] strReturns = strReturn.Split(';');
            int index = 0;
            int j = 0;
            foreach (DataGridViewRow dgr in dataGridView1.Rows)
            {
                // Unchecked rows are skipped without counting, so positions refer only to checked
                // rows, in the same order the batch was built.
                if (dgr.Cells["Select"].Value == null || !((bool)dgr.Cells["Select"].Value)) continue;
                index++;
                // The first offset checked rows belong to earlier batches and keep their values.
                if (index <= offset) continue;
                // Position j in the reply uses scales[j] and units[j] from the same batch. The
                // loop stops after ten rows, the largest batch size.
                dgr.Cells["ReturnData"].Value = GetValue(strReturns[j], scales[j], units[j]);
                j++;
                if (j == 10) return;
            }
        }
        /// <summary>
        /// Turns a raw integer string into display text. With scaler -2 and unit "Wh", "12345"
        /// becomes 123.45, then about 0.12345, and ends with " kWh".
        /// </summary>
        private string GetValue(string str, int scaler,string unit)
        {
            string value = str;
            // A zero scaler leaves the text as it came. Any other scaler needs str to parse as a
            // whole number, or Convert.ToInt64 throws.
            if (scaler != 0)
            {
                double a = Convert.ToInt64(str) * Math.Pow(10, scaler);
                value = a.ToString();
            }
            if (unit != "")
            {
                // Power and energy units are divided by 1000 and get a "k" prefix. "W" with value
                // 2500 gives 2.5 followed by " kW", and lowercase "w" becomes "kw". Other units
                // are kept as they are.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        value = (Convert.ToDecimal(value) / 1000.000m).ToString();//Wh-->kWh
                        unit = "k" + unit.Trim();
                        break;
                }
                // An empty unit adds no suffix, so the number stands alone.
                value += " " + unit.Trim();
            }
            return value;
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the running read sees it at its next row check.
            stop = true;
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is restored in finally even if the export throws.
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads each checked, visible row with its own requests, repeated LoopNums times. Unlike
        /// the list read it marks failures in the row and moves on.
        /// </summary>
        private void btnReadSingle_Click(object sender, EventArgs e)
        {
            //获取配置
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COMName = inifile.ReadStrValue("COM", "COM", "COM1");
            int COMBaudRate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopcount = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            //开始处理
            Protocol.Protocol p = new Protocol.Protocol(MeterProtocol);
            p.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string meterno = inifile.ReadStrValue("Config", "MeterNo", "");
            string txtPriID = inifile.ReadStrValue("Config", "PriAddr", "17");
            string txtMeterID = inifile.ReadStrValue("Config", "MeterAddr", "");
            string txtPassword = inifile.ReadStrValue("Config", "Password", "");
            p.SetCom(COMName, COMBaudRate);
            p.SetPara(txtPriID.PadLeft(2, '0'), txtMeterID.PadLeft(2, '0'), meterno);
             p.Password = txtPassword;
             p.HLSkey = null;
           //毫秒
            p.SleeppingTime = SleepingTime;
            //等待
            p.WaittingTime = WaittingTime;
            string result = "";
            try
            {
                // The button stays disabled until finally, because DoEvents below could otherwise
                // let a second click start a nested read on the same port.
                btnReadSingle.Enabled = false;

                this.Cursor = Cursors.WaitCursor;
                //握手  
                FormatData f = new FormatData();
                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref result))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                //读电能数据
                string strReturn = string.Empty;
                string obis = string.Empty;
                // A LoopNums of 0 skips all reads, but the handshake still runs and the port is
                // still closed.
                for (int i = 0; i < loopcount; i++)
                {
                    foreach (DataGridViewRow dgr in dataGridView1.Rows)
                    {
                        // DoEvents processes pending clicks so Stop can set the flag between rows,
                        // and moving CurrentCell plus Refresh shows which row is being read.
                        Application.DoEvents();
                        if (stop) return;
                        if (!dgr.Visible) continue;
                        if (dgr.Cells["Select"].Value == null || !((bool)dgr.Cells["Select"].Value)) continue;
                        dataGridView1.CurrentCell = dgr.Cells["Select"];
                        dataGridView1.Refresh();
                        //energy
                        string unit = "";
                        int scaler = 0;
                        // Only protocol number 3 sends any request; rows under the other listed
                        // numbers or any other value are left unchanged.
                        switch (MeterProtocol)
                        {
                            case 3://三相三线
                                //判断是否读倍率单位
                                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Black, dgr.Cells["Explain"].Value.ToString() + "......");
                                string strCmd = "";
                                scaler = 0;
                                obis = dgr.Cells["Obis"].Value.ToString();
                                int cmdLen = Convert.ToInt32(dgr.Cells["CmdID"].Value.ToString());
                                // Converts a dotted OBIS to hex one byte per part, so
                                // "1.0.1.8.0.255" becomes "0100010800FF". A part above 255 or one
                                // that is not a number throws.
                                string[] obis_t = obis.Split('.');
                                obis = "";
                                for (int j = 0; j < obis_t.Length; j++)
                                    obis += Convert.ToByte(obis_t[j]).ToString("X2");
                                strCmd = dgr.Cells["ClassID"].Value.ToString() + obis + dgr.Cells["Attribute"].Value.ToString();
                                string cid = dgr.Cells["ClassID"].Value.ToString();
                                // Only class ids "0003" and "0004" read with attribute "0200"
                                // first ask for attribute "0300" to get a scaler and unit. Other
                                // rows are shown with scaler 0 and no unit.
                                if ((cid == "0003" || cid == "0004") && dgr.Cells["Attribute"].Value.ToString() == "0200")
                                {
                                    string cmd = dgr.Cells["ClassID"].Value.ToString() + obis + "0300";
                                    p.MeterCmd = cmd;
                                    strReturn = p.Read();
                                    if (strReturn == "" || strReturn == null)
                                    {
                                        ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                                        dgr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")";
                                        dgr.Cells["ReturnData"].Style.BackColor = System.Drawing.Color.Yellow;
                                        // This break leaves the switch, not the row loop, so the
                                        // failed row is marked yellow and the next row is read.
                                        break;
                                    }
                                    strReturn = f.GetDetailData_DLMS(strReturn);
                                    string[] strReturns = strReturn.Split(';');
                                    // The reply is expected as "scaler;unit", with the unit code
                                    // turned into text by GetDlmsUnit.
                                    scaler = Convert.ToInt16(strReturns[0]);
                                    unit = f.GetDlmsUnit(Convert.ToByte(strReturns[1]));
                                }
                                p.MeterCmd = strCmd;
                                strReturn = p.Read();
                                if (strReturn == "" || strReturn == null)
                                {
                                    ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                                    dgr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")";
                                    dgr.Cells["ReturnData"].Style.BackColor = System.Drawing.Color.Yellow;
                                    break;
                                }
                                ((Main_ZenleTo)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                                // A successful row also has its earlier yellow failure shading
                                // reset to white.
                                dgr.Cells["ReturnData"].Value = f.GetDetailDataWithScalerAndUnit(0, strReturn, scaler, unit);
                                dgr.Cells["ReturnData"].Style.BackColor = Color.White;
                                break;
                            case 1://单相NEW
                                break;
                            case 2://单相OLD
                                break;
                            case 4://多功能
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try, including stop and handshake failure, so the
                // port is closed and the button enabled again.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadSingle.Enabled = true;
            }
        }
    }
}
