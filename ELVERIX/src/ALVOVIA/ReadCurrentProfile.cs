/*
 * Reads a meter's load profile over a serial link and shows it in a grid, with export to Excel and
 * a Stop button. btnRead_Click loads link and address settings from sys.cfg, shakes hands, then
 * sends a series of class-7 reads: entries in use, profile entries, capture objects, the
 * scaler/unit profile, and finally the buffer pages. CreatLoadCurveGrid turns the capture objects
 * into columns and marks special columns in units. GetUnitAndScale then fills units and scales by
 * column position. DisplayLoadProfile and GetProfileData use those two arrays to format each page
 * of rows. The stop flag is shared between the Stop button and the paging loop.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using IniFiles;
using Database;
using Protocol;

namespace ELVERIX.ALVOVIA
{
    /// <summary>
    /// A read starts only from btnRead_Click, which opens the port itself and closes it in its
    /// finally block, so no connection stays open between reads.
    /// </summary>
    public class ReadCurrentProfile : Form
    {
        private Panel panel1;
        private Panel panel3;
        private Panel panel2;
        private Button btnStop;
        private Button btnExport;
        private Button btnRead;
        private DataGridView gridLoadProfile;
        private Panel panel5;
        private DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        /// <summary>
        /// Receives every progress and failure line through WriteLogInRichedit.
        /// </summary>
        private Main_ALVOVIA main;

        private System.ComponentModel.IContainer components = null;
        private DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// Used only by CreatLoadCurveGrid to look up captions in the ProfileItems table.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();
        private String MeterKind = "";             //表计类型
        private int MeterProtocol = 0;             //表计通讯协议

        /// <summary>
        /// Set by the Stop button and checked at the top of each page in btnRead_Click. The click
        /// can only run mid-read because that loop calls Application.DoEvents on the UI thread.
        /// </summary>
        private bool stop = false;
        
        /// <summary>
        /// Indexed by capture-object position, which is grid column index minus one. Besides real
        /// unit text it holds the markers "DateTime", "Status_3" and "Status_1" that
        /// DisplayLoadProfile switches on.
        /// </summary>
        private String[] units = new String[60];     //单位
        /// <summary>
        /// Power-of-ten exponents per capture column, filled by GetUnitAndScale and applied in
        /// GetProfileData.
        /// </summary>
        private int[] scales = new int[60];          //标度
        /// <summary>
        /// Shared by GetUnitAndScale and DisplayLoadProfile; btnRead_Click decodes with its own
        /// local instance instead.
        /// </summary>
        private FormatData formatData = new FormatData();
        /// <summary>
        /// canread sets the initial state of the Read button. btnRead_Click re-enables the button
        /// in its finally block once a read has run.
        /// </summary>
        public ReadCurrentProfile(Main_ALVOVIA m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnRead.Enabled = canread;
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
        /// Builds the layout: a button bar, a range panel and a read-only, full-row-select grid. It
        /// also hooks the button clicks and the Load event; the button texts set here are replaced
        /// by GetLocalLanguage on load.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.gridLoadProfile = new DataGridView();
            this.panel5 = new Panel();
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
            this.btnRead = new Button();
            this.btnStop = new Button();
            this.btnExport = new Button();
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
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(865, 565);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gridLoadProfile);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 46);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(865, 519);
            this.panel3.TabIndex = 1;
            // 
            // gridLoadProfile
            // 
            this.gridLoadProfile.AllowDrop = true;
            this.gridLoadProfile.AllowUserToAddRows = false;
            this.gridLoadProfile.AllowUserToOrderColumns = true;
            this.gridLoadProfile.AllowUserToResizeRows = false;
            alternatingRowsCellStyle.BackColor = Color.WhiteSmoke;
            this.gridLoadProfile.AlternatingRowsDefaultCellStyle = alternatingRowsCellStyle;
            this.gridLoadProfile.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLoadProfile.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridLoadProfile.BackgroundColor = Color.White;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersCellStyle.BackColor = SystemColors.Control;
            columnHeadersCellStyle.Font = new Font("Calibri", 9F);
            columnHeadersCellStyle.ForeColor = Color.FromArgb(0, 0, 192);
            columnHeadersCellStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.gridLoadProfile.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLoadProfile.Dock = DockStyle.Fill;
            this.gridLoadProfile.Location = new Point(0, 69);
            this.gridLoadProfile.MultiSelect = false;
            this.gridLoadProfile.Name = "gridLoadProfile";
            this.gridLoadProfile.ReadOnly = true;
            this.gridLoadProfile.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeadersCellStyle.BackColor = SystemColors.Control;
            rowHeadersCellStyle.Font = new Font("Calibri", 9F);
            rowHeadersCellStyle.ForeColor = SystemColors.WindowText;
            rowHeadersCellStyle.NullValue = "1212";
            rowHeadersCellStyle.SelectionBackColor = Color.FromArgb(192, 192, 255);
            rowHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.gridLoadProfile.RowHeadersVisible = false;
            rowsCellStyle.Font = new Font("Calibri", 9F);
            rowsCellStyle.ForeColor = Color.Black;
            rowsCellStyle.SelectionBackColor = Color.FromArgb(192, 255, 255);
            rowsCellStyle.SelectionForeColor = Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle = rowsCellStyle;
            this.gridLoadProfile.RowTemplate.Height = 23;
            this.gridLoadProfile.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridLoadProfile.Size = new Size(865, 450);
            this.gridLoadProfile.TabIndex = 107;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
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
            this.panel5.Location = new Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(865, 69);
            this.panel5.TabIndex = 106;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(405, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new Point(112, 40);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(226, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new Point(15, 42);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(376, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new Point(291, 39);
            this.txtMaxRecord.Name = "txtMaxRecord";
            this.txtMaxRecord.ReadOnly = true;
            this.txtMaxRecord.Size = new Size(71, 22);
            this.txtMaxRecord.TabIndex = 146;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(15, 11);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(96, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "read all data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new Point(193, 43);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(128, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(81, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnRead);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(865, 46);
            this.panel2.TabIndex = 0;
            // 
            // btnRead
            // 
            this.btnRead.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnRead.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRead.Location = new Point(9, 8);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(97, 30);
            this.btnRead.TabIndex = 25;
            this.btnRead.Text = "抄表";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(215, 8);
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
            this.btnExport.Location = new Point(112, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // ReadCurrentProfile
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "ReadCurrentProfile";
            this.Text = "Read Current Profile";
            this.Load += new EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLoadProfile)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        //加载
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            // Localised texts are applied at load so they override the designer captions.
            GetLocalLanguage();
        }


         //获取本地化字符
        private void GetLocalLanguage()
        {
            // Each caption comes from a lookup key; lbUsedRecord and lbMaxRecord texts are reused
            // later as log prefixes in btnRead_Click.
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text=lang.GetLanguage("Stop");
            btnRead.Text=lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadCurrentProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");

        }
   

        //停止
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the read loop notices it before requesting the next page.
            stop = true;
        }

        //导出Excel
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The cursor is restored in finally even if the export throws.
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

        //创建负荷曲线表
        private void CreatLoadCurveGrid(String[] arrary)
        {
            // Each array element is "classid;obis-hex;attribute". Column 0 is the running row
            // number and element j becomes column j+1, which is why units[j] pairs with
            // Columns[j+1]. An empty first element leaves only the number column.
            gridLoadProfile.Columns.Clear();
            int i = arrary.Length;

            gridLoadProfile.Columns.Add("Index", "NO.");
            if (arrary[0] == "") return;
            for (int j = 0; j < i; j++)
            {
                String strCaption = "";
                String[] data = arrary[j].Split(new Char[] { ';' });
                String obj = data[0];
                String obis = data[1];
                String it = "";
                // Turns 12 hex digits into A-B:C.D.E.F form. For example, "0000010000FF" gives
                // bytes 0,0,1,0,0,255 and builds "0-0:1.0.0.255.". The trailing dot is cut off on
                // the next step.
                for (int index = 0; index < 6; index++)
                {
                    switch(index)
                    {
                        case 0:
                            it += Convert.ToByte(obis.Substring(2 * index, 2), 16) + "-";
                            break;
                        case 1:
                            it += Convert.ToByte(obis.Substring(2 * index, 2), 16) + ":";
                            break;
                        default:
                            it += Convert.ToByte(obis.Substring(2 * index, 2), 16) + ".";
                            break;                     
                    }                                       
                }
                obis = it.Substring(0, it.Length - 1);
                String attribute = data[2];

                //读列属性
                String sql1 = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // Single quotes are doubled in the class id and attribute. The OBIS text is built
                // only from numbers, dashes, colons and dots.
                sql1 = String.Format(sql1, obj.Replace("'", "''"), obis, attribute.Replace("'", "''"));
                DataTable tab1 = database.GetTable(sql1);

                // Reset before the lookup, so a column with no table row or no special OBIS keeps
                // an empty unit until GetUnitAndScale runs.
                units[j] = "";
                if (tab1.Rows.Count != 0)
                {
                    String description = tab1.Rows[0]["ItemName"].ToString();
                    strCaption = lang.GetLanguage("proFileItem" + tab1.Rows[0]["Item"].ToString());
                    // Clock OBIS or attribute 5 columns are marked DateTime, so DisplayLoadProfile
                    // formats them as dates instead of scaling them.
                    if (obis=="0-0:1.0.0.255" || attribute=="5")  units[j] = "DateTime";                    
                    if (obis=="0-0:96.10.3.255") units[j] = "Status_3";
                    if (obis=="0-0:96.10.2.255") units[j] = "Status_1";
                }
                else strCaption = obis;

                // When ProfileItems has no match, the header shows the dotted OBIS text itself.
                gridLoadProfile.Columns.Add("Columns" + (j + 1).ToString(), strCaption);
                // Status columns get wrapping because their decoded explanations can be long text.
                if (units[j].Contains("Status"))  gridLoadProfile.Columns[j+1].DefaultCellStyle.WrapMode=DataGridViewTriState.True           ;
            }
        }

        //获取列的单位和标度
        private void GetUnitAndScale(String data)
        {

            //读列属性
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));

            // After the first four hex characters are dropped, the remaining list is split by ';'
            // and position i is taken to be capture column i. The scaler/unit profile must
            // therefore list items in the same order as the capture objects.
            String[] str = data.Split(new Char[] { ';' });
            for (int i = 0; i < str.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(str[i]);
                String[] it = data.Split(new Char[] { ';' });
                // Each element decodes to "scaler;unitcode"; it[1] is the unit code and it[0] is
                // the signed scaler.
                data = formatData.GetDlmsUnit(Convert.ToByte(it[1]));
                // An empty unit leaves the earlier value in place, so DateTime and Status markers
                // survive for columns with no unit.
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
                        // Power and energy units get a "k" prefix, and GetProfileData divides
                        // those values by 1000 to match. For example, "Wh" becomes "kWh".
                        units[i] = "k" + units[i];
                        break;
                    default:
                        break;

                }
                // Stored as an exponent; for example, -2 means the raw value is multiplied by
                // 0.01.
                scales[i] = Convert.ToInt16(it[0]);

                // Real units are appended to the header, as in "Caption[kWh]". Marker names are
                // never shown.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1"  )  gridLoadProfile.Columns[i + 1].HeaderText += "[" + units[i] + "]";
                
            }

        }
        //读取负荷曲线数据
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            // Every setting has a default, such as COM1, 1200 baud, 200 ms sleep, 1500 ms wait and
            // primary address 17.
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            String ComPort = inif.ReadStrValue("COM", "COM", "COM1");
            int Baud = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));

            UInt32 loopnum = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            //声明主动读类

            Protocol.Protocol prot = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            prot.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            String MeterNo = inif.ReadStrValue("Config", "MeterNo", "");
            String PriAddr = inif.ReadStrValue("Config", "PriAddr", "17"); //默认为17
            String MeterAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            String password = inif.ReadStrValue("Config", "Password", "");
            prot.SetCom(ComPort, Baud);
            // Addresses are left-padded to two characters, so "5" becomes "05".
            prot.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            prot.Password = password;
            prot.HLSkey = null;
            prot.SleeppingTime = SleepTime;
            prot.WaittingTime = WaitTime;

            String str = "";
            FormatData formatData = new FormatData();
            // Cleared before any meter traffic, so a read that fails early leaves no columns from
            // the previous read.
            gridLoadProfile.Columns.Clear();


            // Every return below still runs the finally block, which resets the meter, closes the
            // port and restores the cursor and Read button.
            try
            {
                btnRead.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");                

                // On handshake failure the error is logged and also shown in a dialog, and nothing
                // else is read.
                if (prot.ShakingHand(ref str) == false)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +lang.GetLanguage(prot.ReturnErrorInfo)+ ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(str));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                String strValue = String.Empty;
                String Cmd = String.Empty;
                String attr = String.Empty;
                String obis = String.Empty;

                attr = "0007";
                obis = formatData.OBISToString("1.0.94.7.0.255");
                main.WriteLogInRichedit(Color.Black,lbUsedRecord.Text + "......");
                // Each command is class id "0007" + OBIS hex + attribute byte + "00". Attribute 07
                // is entries in use, 08 is profile entries, 03 is capture objects and 02 is the
                // buffer.
                Cmd = attr + obis + "0700";
                prot.MeterCmd = Cmd;
                // Lets the log text and cursor repaint before the blocking read.
                Application.DoEvents();
                strValue = prot.Read();
                // A null or empty reply counts as failure; ReturnErrorInfo supplies the reason and
                // the read ends.
                if (strValue == "" || strValue == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(prot.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatData.GetDetailData_DLMS(strValue);

                main.WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                Cmd = attr + obis + "0800";
                prot.MeterCmd = Cmd;
                Application.DoEvents();
                strValue = prot.Read();
                if (strValue == "" || strValue == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(prot.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatData.GetDetailData_DLMS(strValue);

                
                //主动读表计类--
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                Cmd = attr + obis + "0300";
                prot.MeterCmd = Cmd;
                Application.DoEvents();
                strValue = prot.Read();
                if (strValue == "" || strValue == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(prot.ReturnErrorInfo) + ")" + "\r");
                    return;
                }

                //创建并获取列
                strValue = formatData.GetDetailData_DLMS(strValue);
                // Capture objects come back '&'-separated, one "class;obis;attribute" entry per
                // column.
                String[] strs = strValue.Split(new Char[] { '&' });
                CreatLoadCurveGrid(strs);
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                int i = strs.Length;       //遍历列数

                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");             
                // The scaler/unit list is read from a second profile, 1.0.94.7.3.255, rather than
                // from the data profile.
                Cmd = "0007" + formatData.OBISToString("1.0.94.7.3.255") + "0200";
                prot.MeterCmd = Cmd;
                Application.DoEvents();
                strValue = prot.Read();
                if (strValue == "" || strValue == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(prot.ReturnErrorInfo) + ")" + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(strValue);

                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                if (rbAllData.Checked)
                {
                    // Plain attribute-2 get, with no range selection.
                    Cmd = attr + obis + "0200";
                }
                else //选择时间
                {
                    int year = Convert.ToInt16(dtTimeFrom.Value.Year);
                    int month = Convert.ToInt16(dtTimeFrom.Value.Month);
                    int day = Convert.ToInt16(dtTimeFrom.Value.Day);

                    // DayOfWeek gives Sunday as 0. The padded "00" becomes "07" so days run from 1
                    // (Monday) to 7.
                    String weekDay = dtTimeFrom.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");

                    // Year, month, day, weekday, hour and minute as hex bytes, for example 14:30
                    // gives "0E1E". The remaining seconds and trailing fields are sent as zeros.
                    string time1 = (year).ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekDay
                             + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = Convert.ToInt16(dtTimeTo.Value.Year);
                    month = Convert.ToInt16(dtTimeTo.Value.Month);
                    day = Convert.ToInt16(dtTimeTo.Value.Day);
                    weekDay = dtTimeTo.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");

                    string time2 = (year).ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekDay
                             + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";

                    String CmdData = "010204020412000809060000010000FF0F02120000090C" + time1 + "090C" + time2 + "0100";
                    // time1 and time2 are spliced into a fixed selector string, and "0201"
                    // replaces the "0200" used for a full read.
                    Cmd = attr + obis + "0201" + CmdData;
                }
                prot.MeterCmd = Cmd;
                Application.DoEvents();

                // ReadLoadProfile clears end through its ref argument when no more pages remain.
                // Page 1 is requested with bSelective false and every later page with true.
                Boolean end = true;
                Boolean bSelective = false;
                int pagenum = 1;
                stop = false;
                while (end)
                {
                    Application.DoEvents();
                    // A stop between pages leaves the rows already shown and still logs Success.
                    if (stop)
                    {
                        break;
                    }
                   if (pagenum == 1) bSelective = false;
                    else bSelective = true;
                    strValue = prot.ReadLoadProfile(ref end, bSelective);

                    if (strValue == "" || strValue == null)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(prot.ReturnErrorInfo) + ")" + "\r");
                        return;
                    }
                    // A bare "0100" reply is treated as an empty buffer and reported as success.
                    if (strValue == "0100")//无数据
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }

                    // pagenum tells DisplayLoadProfile whether to strip the reply header, which is
                    // done only on page 1.
                    DisplayLoadProfile(strValue,pagenum);
                    pagenum++;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                
            }
            finally
            {
                // Runs after every outcome, including early returns and exceptions.
                prot.ResetMeter();
                prot.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        //获取负荷数据   
        private String GetProfileData(String data, int scaler, String unit)
        {
            String strData = data;

            // Scaling turns the text into a double. For example, "1234" with scaler -1 becomes
            // "123.4", and scaler 0 leaves the text untouched.
            if (scaler != 0)
            {
                strData = (Convert.ToDouble(strData) * Math.Pow(10, scaler)).ToString();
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
                        // Matches the "k" prefix added in GetUnitAndScale. For example, "1500"
                        // with scaler 0 and unit "kWh" becomes "1.5".
                        strData = (Convert.ToDecimal(strData) / 1000.000m).ToString();
                        break;
                    default:
                        break;
                }
            }
            return strData;
        }


        //显示负荷曲线
        private void DisplayLoadProfile(String data, int index)
        {
            String strValue = "";
            // Only the first page carries the header: a type byte, then a length byte. A value
            // above 128 means the low bits count extra length bytes to skip; for example, 0x82
            // skips two more bytes, or 8 hex characters in total. A length of 0 means no rows.
            if (index == 1)
            {
                int len=Convert.ToInt16(data.Substring(2, 2), 16);
                if (len == 0) return; //无数据返回

                //去头
                if (len> 128)
                {
                    int llen = len - 128;
                    data = data.Substring(4 + llen * 2);
                }
                else data = data.Substring(4);
             
            }
     
            // Decoded rows are '&'-separated and columns ';'-separated, in capture-object order.
            strValue = formatData.GetDetailData_DLMS(data);
            // 拆分，将数据填入表格中
            string[] rowArray = strValue.Split(new Char[] { '&' });
            int k = 0;
            for (k=0; k < rowArray.Length; k++)
            {
                // Row numbers continue from the rows already in the grid. If page 1 added 10 rows,
                // the first row of page 2 is numbered 11.
                int i = gridLoadProfile.Rows.Count; //当前行
                string row = rowArray[k];
                string[] colArray = row.Split(new Char[] { ';' });
                String[] Cols = new string[colArray.Length + 1];
                for (int j = 0; j < colArray.Length + 1; j++)
                {
                    if (j == 0)
                        Cols[j] = (i + 1).ToString();
                    else
                    {
                        // Each cell is formatted by its column's entry in units: a date, one of
                        // two status explanations, or a scaled number.
                        if (units[j - 1] == "DateTime")
                        {
                            Cols[j] = formatData.FormatDateTime(colArray[j - 1],true,false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            Cols[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(colArray[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            Cols[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(colArray[j - 1]));
                        }
                        else
                        {
                            Cols[j] = GetProfileData(colArray[j - 1],scales[j - 1],units[j - 1]);
                        }


                    }

                }
                gridLoadProfile.Rows.Add(Cols);
                // Moving the current cell to the new row scrolls the grid as rows arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[i].Cells[0];
            }
        }
    }
}
