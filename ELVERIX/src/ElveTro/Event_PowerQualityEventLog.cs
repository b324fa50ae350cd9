/*
 * Shows a meter's power quality event log in a grid, can clear that log on the meter, and can
 * export the grid to Excel. The Read button loads serial settings from sys.cfg and performs a
 * handshake. It then reads the record counts and the column list, builds the grid columns from
 * that list, and reads the records block by block into rows. Column setup fills the per-column
 * units and scalers, and row display reads them back, so the columns must be built before any rows
 * are shown. Progress and failures are written to the main window's log.
 */
namespace ELVERIX.ElveTro
{
    using ELVERIX;
    using ELVERIX.Properties;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class Event_PowerQualityEventLog : Form
    {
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
        /// <summary>
        /// Designer container, released in Dispose; stays null unless the designer adds components
        /// to it.
        /// </summary>
        private IContainer components = null;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked between blocks of the read loop; a true value ends the loop after the current
        /// block.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Set while a read is running. Application.DoEvents lets clicks through during a read, so
        /// both meter buttons test this flag to avoid a second session.
        /// </summary>
        private bool busy = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private Form main;

        /// <summary>
        /// Logical name used in every command this form sends; OBISToString converts it to the
        /// string that follows the "0007" prefix.
        /// </summary>
        private string EventObis = "0.0.99.98.4.255";//Power Quality LP

        /// <summary>
        /// Read and clear buttons follow the caller's permissions. The log methods cast main to
        /// Main_ElveTro.
        /// </summary>
        public Event_PowerQualityEventLog(Main_ElveTro m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons assigned below are only created inside
            // InitializeComponent.
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Runs on Load and replaces the designer's button captions with translated text.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The entry pickers have a maximum of 999999 (0xf423f in the low word of
        /// the decimal bits) and start at 1. "All data" is the default read mode, and Load is wired
        /// to MDPara_Load.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.gridEvent = new DataGridView();
            this.panel5 = new Panel();
            this.numEntryTo = new NumericUpDown();
            this.numEntryFrom = new NumericUpDown();
            this.label1 = new Label();
            this.rbSelectEntry = new RadioButton();
            this.dtTimeTo = new DateTimePicker();
            this.txtUsedRecord = new TextBox();
            this.dtTimeFrom = new DateTimePicker();
            this.lbUsedRecord = new Label();
            this.lbTo = new Label();
            this.txtMaxRecord = new TextBox();
            this.rbAllData = new RadioButton();
            this.lbMaxRecord = new Label();
            this.rbSelectTime = new RadioButton();
            this.panel2 = new Panel();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.btnExport = new Button();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.gridEvent).BeginInit();
            this.panel5.SuspendLayout();
            ((ISupportInitialize)this.numEntryTo).BeginInit();
            ((ISupportInitialize)this.numEntryFrom).BeginInit();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.panel1.Controls.Add(this.gridEvent);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x325, 0x232);
            this.panel1.TabIndex = 3;
            this.gridEvent.AllowDrop = true;
            this.gridEvent.AllowUserToAddRows = false;
            this.gridEvent.AllowUserToOrderColumns = true;
            this.gridEvent.AllowUserToResizeRows = false;
            style.BackColor = Color.WhiteSmoke;
            this.gridEvent.AlternatingRowsDefaultCellStyle = style;
            this.gridEvent.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEvent.BackgroundColor = Color.White;
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style2.BackColor = SystemColors.Control;
            style2.Font = new Font("Calibri", 9f);
            style2.ForeColor = Color.FromArgb(0, 0, 0xc0);
            style2.SelectionBackColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            style2.SelectionForeColor = SystemColors.HighlightText;
            this.gridEvent.ColumnHeadersDefaultCellStyle = style2;
            this.gridEvent.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEvent.Dock = DockStyle.Fill;
            this.gridEvent.Location = new Point(0, 133);
            this.gridEvent.MultiSelect = false;
            this.gridEvent.Name = "gridEvent";
            this.gridEvent.ReadOnly = true;
            this.gridEvent.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            style3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style3.BackColor = SystemColors.Control;
            style3.Font = new Font("Calibri", 9f);
            style3.ForeColor = SystemColors.WindowText;
            style3.NullValue = "1212";
            style3.SelectionBackColor = Color.FromArgb(0xc0, 0xc0, 0xff);
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.gridEvent.RowHeadersDefaultCellStyle = style3;
            this.gridEvent.RowHeadersVisible = false;
            style4.Font = new Font("Calibri", 9f);
            style4.ForeColor = Color.Black;
            style4.SelectionBackColor = Color.FromArgb(0xc0, 0xff, 0xff);
            style4.SelectionForeColor = Color.Black;
            this.gridEvent.RowsDefaultCellStyle = style4;
            this.gridEvent.RowTemplate.Height = 0x17;
            this.gridEvent.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridEvent.Size = new Size(0x325, 0x1ad);
            this.gridEvent.TabIndex = 0x6f;
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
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
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Location = new Point(0, 0x2b);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(0x325, 0x5a);
            this.panel5.TabIndex = 110;
            this.numEntryTo.Location = new Point(0x117, 0x3b);
            NumericUpDown down1 = this.numEntryTo;
            int[] bits1 = new int[4];
            bits1[0] = 0xf423f;
            down1.Maximum = new decimal(bits1);
            this.numEntryTo.Name = "numEntryTo";
            this.numEntryTo.Size = new Size(0x7c, 0x16);
            this.numEntryTo.TabIndex = 0xd0;
            NumericUpDown down2 = this.numEntryTo;
            bits1 = new int[4];
            bits1[0] = 1;
            down2.Value = new decimal(bits1);
            this.numEntryFrom.Location = new Point(0x7f, 0x3b);
            NumericUpDown down3 = this.numEntryFrom;
            bits1 = new int[4];
            bits1[0] = 0xf423f;
            down3.Maximum = new decimal(bits1);
            this.numEntryFrom.Name = "numEntryFrom";
            this.numEntryFrom.Size = new Size(0x7c, 0x16);
            this.numEntryFrom.TabIndex = 0xcf;
            NumericUpDown down4 = this.numEntryFrom;
            bits1 = new int[4];
            bits1[0] = 1;
            down4.Value = new decimal(bits1);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x102, 0x3f);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x12, 14);
            this.label1.TabIndex = 0xce;
            this.label1.Text = "to";
            this.rbSelectEntry.AutoSize = true;
            this.rbSelectEntry.Location = new Point(15, 0x3d);
            this.rbSelectEntry.Name = "rbSelectEntry";
            this.rbSelectEntry.Size = new Size(0x6f, 0x12);
            this.rbSelectEntry.TabIndex = 0xcd;
            this.rbSelectEntry.Text = "Read entry from";
            this.rbSelectEntry.UseVisualStyleBackColor = true;
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(0x117, 0x21);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(0x7c, 0x16);
            this.dtTimeTo.TabIndex = 0x99;
            this.txtUsedRecord.Location = new Point(0x204, 0x21);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new Size(0x47, 0x16);
            this.txtUsedRecord.TabIndex = 148;
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(0x7f, 0x21);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(0x7c, 0x16);
            this.dtTimeFrom.TabIndex = 0x98;
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new Point(0x1a3, 0x25);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new Size(0x52, 14);
            this.lbUsedRecord.TabIndex = 0x93;
            this.lbUsedRecord.Text = "Entries in use";
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(0x102, 0x25);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(0x12, 14);
            this.lbTo.TabIndex = 0x97;
            this.lbTo.Text = "to";
            this.txtMaxRecord.Location = new Point(0x204, 0x3b);
            this.txtMaxRecord.Name = "txtMaxRecord";
            this.txtMaxRecord.ReadOnly = true;
            this.txtMaxRecord.Size = new Size(0x47, 0x16);
            this.txtMaxRecord.TabIndex = 0x92;
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(15, 11);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(0x44, 0x12);
            this.rbAllData.TabIndex = 0x95;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "All data";
            this.rbAllData.UseVisualStyleBackColor = true;
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new Point(0x1a2, 0x3f);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new Size(0x53, 14);
            this.lbMaxRecord.TabIndex = 0x91;
            this.lbMaxRecord.Text = "Profile entries";
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(15, 0x23);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(0x6c, 0x12);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read time from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x325, 0x2b);
            this.panel2.TabIndex = 0;
            this.btnWriteMeter.Image = Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(0x72, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(0x61, 30);
            this.btnWriteMeter.TabIndex = 0x1f;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            this.btnReadMeter.Image = Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(0x61, 30);
            this.btnReadMeter.TabIndex = 0x18;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            this.btnExport.Image = Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(0xd9, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(0x61, 30);
            this.btnExport.TabIndex = 0x21;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            base.AutoScaleDimensions = new SizeF(6f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x325, 0x232);
            base.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9f);
            base.Name = "Event_PowerQualityEventLog";
            this.Text = "Power Quality Event Log";
            base.Load += new EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.gridEvent).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((ISupportInitialize)this.numEntryTo).EndInit();
            ((ISupportInitialize)this.numEntryFrom).EndInit();
            this.panel2.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Indexed by capture column, with one slot per data column in grid order.
        /// CreatLoadCurveGrid fills them and DisplayLoadProfile reads them to format each cell.
        /// </summary>
        private string[] units = new string[10];
        private int[] scales = new int[10];

        private void MDPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
        }

        /// <summary>
        /// Rebuilds the grid columns from the decoded column list. Each entry holds class id, hex
        /// logical name and attribute separated by ';'. The header and scaling come from the
        /// ProfileItems table when a matching row exists; otherwise the dotted logical name is used
        /// as the header.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            // Old columns are cleared, so each read starts from a fresh layout; rows from an
            // earlier read go with them.
            this.gridEvent.Columns.Clear();
            int length = arrary.Length;
            this.gridEvent.Columns.Add("Index", "NO.");
            // An empty first entry means the meter reported no columns, so only the NO. column is
            // kept.
            if (arrary[0] == "") return;
            for (int i = 0; i < length; i++)
            {
                string strHeadText = "";
                string[] strArry = arrary[i].Split(';');
                string classid = strArry[0];
                string obis = strArry[1];
                string strText = "";
                // The 12 hex digits are turned into six decimal bytes, joined as "a-b:c.d.e.f".
                // For example, "0A0B0C0D0E0F" builds "10-11:12.13.14.15.", and the trailing dot is
                // cut off below.
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            strText += Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            strText += Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            strText += Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                obis = strText.Substring(0, strText.Length - 1);
                string attribute = strArry[2];
                string qrystr = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Quotes in the class id and attribute are doubled so they cannot end the SQL
                // literal; the rebuilt name contains only digits and separators.
                qrystr = string.Format(qrystr, classid.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable dt = this.database.GetTable(qrystr);
                if(dt.Rows.Count !=0)
                {
                    string unit = dt.Rows[0]["Unit"].ToString();
                    string objName = dt.Rows[0]["ItemName"].ToString();
                    // Date, event and empty units get no "(unit)" suffix on the header, because
                    // their cells are not plain measurements.
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Event"))
                        strHeadText = objName ;
                    else
                        strHeadText = objName + "(" + unit + ")";
                    this.units[i] = dt.Rows[0]["Unit"].ToString();
                    // A nonzero scaler later multiplies each numeric cell by 10^scaler in
                    // GetProfileData.
                    this.scales[i] = Convert.ToInt16(dt.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    strHeadText = obis;
                    this.units[i] = "";
                    // With no table row, the column shows raw values: a scaler of 0 leaves them
                    // unchanged.
                    this.scales[i] = 0;
                }
                this.gridEvent.Columns.Add("Columns" + (i + 1).ToString(), strHeadText);
            }
        }

        /// <summary>
        /// Runs the complete read. The steps are handshake, entries in use, profile entries, column
        /// list, then records. Each step logs its label, and any empty reply stops the whole read.
        /// Whatever happens, the finally block resets the meter link, closes the port and clears
        /// busy.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
            // Serial and meter settings come from sys.cfg beside the executable. The third
            // argument of each read is the default used when the key is missing.
            iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";

            string strComPort = iniFiles.ReadStrValue("COM", "COM", "COM1");               //获得COM口
            int baudRate = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));        //获得通讯速率
            int sleepTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));   //获得休眠时间
            int waitTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));  //获得超时时间
            uint loopNums = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));       //获得重复次数
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert. ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));

            string strMeterId = iniFiles.ReadStrValue("Config", "MeterNo", "");            //获得电表表号
            string strPriAddr = iniFiles.ReadStrValue("Config", "PriAddr", "17");          //获得上位机地址
            string strMeterAddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");        //获得表地址
            string strPassword = iniFiles.ReadStrValue("Config", "Password", ""); //获得密码
            pro.SetCom(strComPort, baudRate); //设置通讯参数
            // Both addresses are left-padded to two characters, so "5" becomes "05".
            pro.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterId);
            pro.Password = strPassword;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;

            string strErrCode = "";
            FormatData fmTmp = new FormatData();
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing else can be read without a successful handshake. The error code it
                // returns is translated and shown in a dialog as well as in the log.
                if (!pro.ShakingHand(ref strErrCode))
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strErrCode));
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strReturnMeter = string.Empty;
                string strReturnData = string.Empty;
                ///读取已存在的记录数
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                // The final bytes pick which attribute of the event object is read; the step's log
                // label names it. The reply is decoded to text for the read-only box.
                strReturnData = "0007" + format.OBISToString(EventObis) + "0700";
                pro.MeterCmd = strReturnData;
                Application.DoEvents();
                strReturnMeter = pro.Read();
                if (strReturnMeter == "" || strReturnMeter == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = fmTmp.GetDetailData_DLMS(strReturnMeter);

                ///读取profile条目数
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                strReturnData = "0007" + format.OBISToString(EventObis) + "0800";
                pro.MeterCmd = strReturnData;
                Application.DoEvents();
                strReturnMeter = pro.Read();
                if (strReturnMeter == "" || strReturnMeter == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = fmTmp.GetDetailData_DLMS(strReturnMeter);

                ///读取属性
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                // The column list read here must decide the grid layout, and the units and
                // scalers, before any record is shown.
                strReturnData = "0007" + format.OBISToString(EventObis) + "0300";
                pro.MeterCmd = strReturnData;
                Application.DoEvents();
                strReturnMeter = pro.Read();
                if (strReturnMeter == "" || strReturnMeter == null)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                strReturnMeter = fmTmp.GetDetailData_DLMS(strReturnMeter);
                string strReturnAttribute = strReturnMeter;
                // Column entries arrive joined by '&'. The same array's length later matches the
                // number of values in each record.
                string[] strOneEntry = strReturnAttribute.Split('&');
                CreatLoadCurveGrid(strOneEntry);
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                ///读取记录
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                int AttributeCount = strOneEntry.Length;

                // The request depends on the chosen radio button: the whole buffer, a range of
                // entry numbers, or a time range.
                if (rbAllData.Checked)
                    strReturnData = "0007" + format.OBISToString(EventObis) + "0200";
                else if (rbSelectEntry.Checked)
                    strReturnData = "0007" + format.OBISToString(EventObis) + "020102020406" + ((uint)this.numEntryFrom.Value).ToString("X8") + "06" + ((uint)this.numEntryTo.Value).ToString("X8") + "120001120000";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    // DayOfWeek counts Sunday as 0. Padding gives "00", which is replaced with
                    // "07", while Monday stays "01".
                    string weekday = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Year is four hex digits; month, day, weekday, hour and minute are two each.
                    // For example, hour 13 gives "0D" and minute 5 gives "05". Fixed zero bytes
                    // follow; seconds from the picker are not sent.
                    string startT = year.ToString("X4")
                                            + month.ToString("X2")
                                            + day.ToString("X2")
                                            + weekday
                                            + dtTimeFrom.Value.Hour.ToString("X2")
                                            + dtTimeFrom.Value.Minute.ToString("X2")
                                            + "0000000000";


                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    weekday = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    string endT = year.ToString("X4")
                                            + month.ToString("X2")
                                            + day.ToString("X2")
                                            + weekday
                                            + dtTimeTo.Value.Hour.ToString("X2")
                                            + dtTimeTo.Value.Minute.ToString("X2")
                                            + "0000000000";

                    // Fixed request bytes, with the start and end timestamps spliced in after each
                    // "090C".
                    string strParam = "010204020412000809060000010000FF0F02120000090C"
                                        + startT + "090C" + endT + "0100";

                    strReturnData = "0007" + format.OBISToString(EventObis) + "0201" + strParam;
                }

                pro.MeterCmd = strReturnData;
                Application.DoEvents();

                // The protocol sets hasMoreBlocks through the ref argument and clears it after the
                // last block.
                bool hasMoreBlocks = true;
                // entryIndex counts reply blocks, not records. The first call sends the prepared
                // request; later calls ask for the next block.
                bool hasRequest = false;
                int entryIndex = 1;
                stop = false;
                while (hasMoreBlocks)
                {
                    Application.DoEvents();
                    if (stop)
                    {
                        break;
                    }
                    if (entryIndex == 1) hasRequest = false;
                    else hasRequest = true;

                    strReturnMeter = pro.ReadLoadProfile(ref hasMoreBlocks, hasRequest);
                    if (strReturnMeter == "" || strReturnMeter == null)
                    {
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    // A "0100" reply means the selection holds no records; this counts as success,
                    // with the columns already built.
                    if (strReturnMeter == "0100")//没有数据
                    {
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    // Only block 1 starts with the length header that DisplayLoadProfile strips.
                    DisplayLoadProfile(strReturnMeter,entryIndex);
                    entryIndex++;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                // Also runs on every early return inside the try, so the port is closed and busy
                // is cleared on failure too.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Adds the records from one reply block to the grid. For the first block, the leading
        /// length bytes are skipped. A block-length byte above 128 counts the extra length bytes
        /// that follow it; for "..82" that is 130 − 128 = 2 extra bytes, so 4 + 4 characters are
        /// removed. A zero length adds nothing.
        /// </summary>
        private void DisplayLoadProfile(string data,int index)
        {
            string strReturnMeter = "";

            if (index == 1)//第一次截取
            {
                int blockLength = Convert.ToInt16(data.Substring(2, 2), 16);
                if (blockLength == 0) return;
                if (blockLength > 128)
                {
                    int width = blockLength - 128;
                    data = data.Substring(4 + width * 2);
                }
                else
                    data = data.Substring(4);
            }

            strReturnMeter = format.GetDetailData_DLMS(data);

            // Records are joined by '&' and their values by ';'. Each value j goes into column
            // j+1, formatted with units[j] and scales[j] from CreatLoadCurveGrid.
            string[] strOneEntry = strReturnMeter.Split('&');
            int intRow = 0;
            for (intRow = 0; intRow < strOneEntry.Length; intRow++)
            {
                int intCurrentRow = this.gridEvent.Rows.Count;
                string strValue = strOneEntry[intRow];
                string[] strOneValue = strValue.Split(';');
                string[] strGrid = new string[strOneValue.Length + 1];
                for (int j = 0; j < strOneValue.Length + 1; j++)
                {
                    if (j == 0) //序号
                        strGrid[j] = (intCurrentRow + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            strGrid[j] = format.FormatDateTime(strOneValue[j - 1], true, false);
                        }
                        else if (units[j - 1] != null && units[j - 1].Contains("Event"))
                        {
                            // Event codes are shown through the "EventList"+code translation. If
                            // that translation is empty, the raw code is shown instead.
                            strGrid[j] = lang.GetLanguage("EventList" + strOneValue[j - 1]);
                            if (strGrid[j] == "") strGrid[j] = strOneValue[j - 1];
                        }
                        else
                        {
                            strGrid[j] = GetProfileData(strOneValue[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                this.gridEvent.Rows.Add(strGrid);
                // Moving the current cell to the new row keeps the latest record scrolled into
                // view.
                this.gridEvent.CurrentCell = this.gridEvent.Rows[intCurrentRow].Cells[0];
            }
        }

        /// <summary>
        /// Returns the value unchanged when the scaler is 0, so text values pass through. Otherwise
        /// it parses a whole number and multiplies it by 10^scaler; for example, "12345" with
        /// scaler -2 gives 123.45.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string outStr = data;
            if (scaler != 0)
            { 
                outStr = (Convert.ToInt64(data)*Math.Pow(10, scaler)).ToString();              
            }
            return outStr;
        }

        /// <summary>
        /// Clears the event log on the meter after a confirmation. The dialog's default button is
        /// No. Setup and handshake mirror the read, and the finally block closes the port on every
        /// path.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            if (MessageBox.Show("Do you want to clear all event ?", "Warning", MessageBoxButtons.YesNo,
                      MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;
            IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
            iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";

            string strComPort = iniFiles.ReadStrValue("COM", "COM", "COM1");               //获得COM口
            int baudRate = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));        //获得通讯速率
            int sleepTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));   //获得休眠时间
            int waitTime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));  //获得超时时间
            uint loopNums = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));       //获得重复次数
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert. ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));

            string strMeterId = iniFiles.ReadStrValue("Config", "MeterNo", "");            //获得电表表号
            string strPriAddr = iniFiles.ReadStrValue("Config", "PriAddr", "17");          //获得上位机地址
            string strMeterAddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");        //获得表地址
            string strPassword = iniFiles.ReadStrValue("Config", "Password", ""); //获得密码
            pro.SetCom(strComPort, baudRate); //设置通讯参数
            pro.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterId);
            pro.Password = strPassword;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;

            string strErrCode = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref strErrCode))
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strErrCode));
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string strReturnMeter = string.Empty;
                string strReturnData = string.Empty;

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "Clear event......");
                // Switches the protocol from reading to sending an operation on the same event
                // object; the log labels it "Clear event".
                pro.WriteOrAction = 2;
                pro.MeterCmd = "0007" + format.OBISToString(EventObis) + "0100";
                pro.WriteData = "0F00";
                // A false result logs the protocol's error text; the grid is not changed either
                // way.
                bool rv = pro.Write();
                if (!rv)
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Saves whatever the grid currently shows, including translated and scaled cells; the
        /// cursor is restored even if saving throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(this.gridEvent);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
