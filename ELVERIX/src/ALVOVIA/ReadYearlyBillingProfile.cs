/*
 * Shows a meter's profile buffer in a grid. The buffer is read over the DLMS serial protocol using
 * the settings in sys.cfg. A Read click opens the port and does a handshake. It then reads the
 * entry counts, the capture-object list and the scaler/unit list, and after that pulls data blocks
 * until the meter reports no more. Column headers come from CreatLoadCurveGrid and
 * GetUnitAndScale, and each data block is formatted row by row in DisplayLoadProfile. Those three
 * methods share the per-channel units and scales arrays, so they must run in that order. Stop sets
 * a flag that the block loop polls between blocks, and Export saves the grid to Excel.
 */
using System;
using System.Windows.Forms;
using Protocol;

namespace ELVERIX.ALVOVIA
{
    /// <summary>
    /// Window opened from the ALVOVIA main form; the grid it fills can be exported but not edited.
    /// </summary>
    public class ReadYearlyBillingProfile : Form
    {
        // Form designer variables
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
        /// Owning main form, cast to Main_ALVOVIA whenever progress text is written to its log.
        /// </summary>
        private Form main;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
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
            ((System.ComponentModel.ISupportInitialize)this.gridLoadProfile).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();

            // panel1
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(865, 565);
            this.panel1.TabIndex = 0;

            // panel3
            this.panel3.Controls.Add(this.gridLoadProfile);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 46);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(865, 519);
            this.panel3.TabIndex = 1;

            // gridLoadProfile
            this.gridLoadProfile.AllowDrop = true;
            this.gridLoadProfile.AllowUserToAddRows = false;
            this.gridLoadProfile.AllowUserToOrderColumns = true;
            this.gridLoadProfile.AllowUserToResizeRows = false;
            this.gridLoadProfile.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLoadProfile.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridLoadProfile.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridLoadProfile.BackgroundColor = System.Drawing.Color.White;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Calibri", 9F);
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.gridLoadProfile.ColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridLoadProfile.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLoadProfile.Dock = DockStyle.Fill;
            this.gridLoadProfile.Location = new System.Drawing.Point(0, 69);
            this.gridLoadProfile.MultiSelect = false;
            this.gridLoadProfile.Name = "gridLoadProfile";
            this.gridLoadProfile.ReadOnly = true;
            this.gridLoadProfile.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.gridLoadProfile.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.gridLoadProfile.RowHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            this.gridLoadProfile.RowHeadersDefaultCellStyle.Font = new System.Drawing.Font("Calibri", 9F);
            this.gridLoadProfile.RowHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridLoadProfile.RowHeadersDefaultCellStyle.NullValue = "1212";
            this.gridLoadProfile.RowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.gridLoadProfile.RowHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridLoadProfile.RowHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.gridLoadProfile.RowHeadersVisible = false;
            this.gridLoadProfile.RowsDefaultCellStyle.Font = new System.Drawing.Font("Calibri", 9F);
            this.gridLoadProfile.RowsDefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.gridLoadProfile.RowsDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.gridLoadProfile.RowsDefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.gridLoadProfile.RowTemplate.Height = 23;
            this.gridLoadProfile.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridLoadProfile.Size = new System.Drawing.Size(865, 450);
            this.gridLoadProfile.TabIndex = 107;

            // panel5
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
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(865, 69);
            this.panel5.TabIndex = 106;

            // dtTimeTo
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(405, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new System.Drawing.Size(138, 22);
            this.dtTimeTo.TabIndex = 153;

            // txtUsedRecord
            this.txtUsedRecord.Location = new System.Drawing.Point(112, 40);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new System.Drawing.Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;

            // dtTimeFrom
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(226, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new System.Drawing.Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;

            // lbUsedRecord
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new System.Drawing.Point(15, 42);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new System.Drawing.Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";

            // lbTo
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(376, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";

            // txtMaxRecord
            this.txtMaxRecord.Location = new System.Drawing.Point(291, 39);
            this.txtMaxRecord.Name = "txtMaxRecord";
            this.txtMaxRecord.ReadOnly = true;
            this.txtMaxRecord.Size = new System.Drawing.Size(71, 22);
            this.txtMaxRecord.TabIndex = 146;

            // rbAllData
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new System.Drawing.Point(15, 11);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new System.Drawing.Size(96, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "read all data";
            this.rbAllData.UseVisualStyleBackColor = true;

            // lbMaxRecord
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new System.Drawing.Point(193, 43);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new System.Drawing.Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";

            // rbSelectTime
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new System.Drawing.Point(128, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new System.Drawing.Size(81, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "Read from";
            this.rbSelectTime.UseVisualStyleBackColor = true;

            // panel2
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnRead);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(865, 46);
            this.panel2.TabIndex = 0;

            // btnRead
            this.btnRead.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnRead.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRead.Location = new System.Drawing.Point(9, 8);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(97, 30);
            this.btnRead.TabIndex = 25;
            this.btnRead.Text = "抄表";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new EventHandler(this.btnRead_Click);

            // btnStop
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(215, 8);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(97, 30);
            this.btnStop.TabIndex = 23;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);

            // btnExport
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(112, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(97, 30);
            this.btnExport.TabIndex = 22;
            this.btnExport.Text = "导 出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);

            // ReadYearlyBillingProfile
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 565);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "ReadYearlyBillingProfile";
            this.Text = "Read Yearly Billing Profile";
            this.Load += new EventHandler(this.ReadEnergy_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gridLoadProfile).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable();
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        string MeterKind = "";  //表型号选项
        int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button and polled once per data block, so a read in progress ends only
        /// between blocks.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Re-entry guard: true from just before the handshake until the finally block of
        /// btnRead_Click, so a second Read click while DoEvents is pumping does nothing.
        /// </summary>
        bool reading = false;
        /// <summary>
        /// Per-channel unit text, indexed like the capture-object list (grid column i+1). It also
        /// holds the markers DateTime, Status_3 and Status_1, which pick a special formatter for
        /// that column.
        /// </summary>
        string[] units = new string[60];
        /// <summary>
        /// Per-channel power-of-ten scaler, filled by GetUnitAndScale and applied in
        /// GetProfileData.
        /// </summary>
        int[] scales = new int[60];
        FormatData formatData = new FormatData();

        /// <summary>
        /// canread decides whether the Read button is usable; Export and Stop stay enabled either
        /// way.
        /// </summary>
        public ReadYearlyBillingProfile(Main_ALVOVIA m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnRead.Enabled = canread;
        }
        /// <summary>
        /// The localized texts are applied on Load, so they overwrite the designer captions set in
        /// InitializeComponent.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Each caption is looked up by key in the Language table; lbUsedRecord and lbMaxRecord
        /// texts are reused as log labels during a read.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadYearlyBillingProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
        }

        /// <summary>
        /// Only raises the flag; the read loop in btnRead_Click checks it after pumping events and
        /// breaks out.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel((DataGridView)gridLoadProfile);
            }
            finally
            {
                // Restored in finally so the wait cursor does not stick if the export throws.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds all grid columns from the capture-object list. Each element is
        /// "classID;obis;attribute", with the OBIS code as 12 hex characters. Column 0 is the row
        /// number and channel i goes to column i+1. The method also seeds units[i] with the
        /// special-format markers that GetUnitAndScale and DisplayLoadProfile rely on.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int totalCH = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // An empty list leaves only the NO. column, and no unit markers are set.
            if (arrary[0] == "") return;
            for (int i = 0; i < totalCH; i++)
            {
                string itemSName = "";
                string tmpStr = arrary[i];
                string[] dataArrary = tmpStr.Split(';');
                string cID = dataArrary[0];
                string obis = dataArrary[1];
                string obisTmp = "";

                int j = 0;
                for (; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            obisTmp = obisTmp + Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            obisTmp = obisTmp + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            obisTmp = obisTmp + Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }
                }
                obis = obisTmp.Substring(0, obisTmp.Length - 1);
                string att2 = dataArrary[2];

                // Looks up the channel in the ProfileItems table by class, OBIS and attribute.
                // Quotes in the class and attribute text are doubled before they are inserted; the
                // OBIS text contains only digits and separators.
                string strExec = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                strExec = string.Format(strExec, cID.Replace("'", "''"), obis, att2.Replace("'", "''"));
                System.Data.DataTable tmptab = database.GetTable(strExec);
                // Cleared first so a marker left from an earlier read cannot carry over to this
                // channel.
                units[i] = "";

                if (tmptab.Rows.Count != 0)
                {
                    string itemName = tmptab.Rows[0]["ItemName"].ToString();
                    itemSName = lang.GetLanguage("proFileItem" + tmptab.Rows[0]["Item"].ToString());

                    // The clock object or attribute 5 makes the column a date-time. The two status
                    // OBIS codes choose between the two status explainers used in
                    // DisplayLoadProfile.
                    if (obis == "0-0:1.0.0.255" || att2 == "5") units[i] = "DateTime";
                    if (obis == "0-0:96.10.3.255") units[i] = "Status_3";
                    if (obis == "0-0:96.10.2.255") units[i] = "Status_1";
                }
                else
                {
                    // With no table row, the header falls back to the OBIS text itself.
                    itemSName = obis;
                }
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), itemSName);
                // Status explanations can be long text, so those columns wrap.
                if (units[i].Contains("Status")) gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }

        /// <summary>
        /// Parses the scaler/unit reply and appends "[unit]" to each channel header. The i-th entry
        /// must match grid column i+1, so CreatLoadCurveGrid has to run first.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            // The first 4 hex characters are skipped before the list is decoded into ';'-separated
            // entries, each of which is again "scaler;unitCode".
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string[] dataLine = data.Split(';');
            for (int i = 0; i < dataLine.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(dataLine[i]);
                string[] dataLine1 = data.Split(';');
                data = formatData.GetDlmsUnit(Convert.ToByte(dataLine1[1]));
                // An empty unit leaves units[i] unchanged, which keeps any DateTime/Status marker
                // set from the capture-object list.
                if (data != "") units[i] = data;
                // Power and energy units get a "k" prefix. GetProfileData then divides those
                // values by 1000. For example, Wh becomes kWh, and a raw 12345 with scaler 0 is
                // shown as 12.345.
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        units[i] = "k" + units[i];
                        break;
                }
                scales[i] = Convert.ToInt16(dataLine1[0]);
                // Marker columns and columns with no unit keep their plain header.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    var tmp = gridLoadProfile.Columns[i + 1];
                    tmp.HeaderText = tmp.HeaderText + "[" + units[i] + "]";
                }
            }
        }

        /// <summary>
        /// Runs the full read sequence with one connection. Each step must return a non-empty reply
        /// or the method returns early after logging the failure. Every return still passes through
        /// finally, which resets the meter, closes the port and clears the reading flag.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            if (reading) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string p_COM = ini.ReadStrValue("COM", "COM", "COM1");
            int p_Baud = System.Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int p_SleeppingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int p_WaittingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before the read so a Stop press from an earlier run does not cancel this
            // one.
            stop = false;
            Protocol.Protocol p_Protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p_Protocol.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string p_MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string p_PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string p_MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string p_Password = ini.ReadStrValue("Config", "Password", "");

            p_Protocol.SetCom(p_COM, p_Baud);
            // Addresses are left-padded to at least two characters, so "5" becomes "05".
            p_Protocol.SetPara(p_PriAddr.PadLeft(2, '0'), p_MeterAddr.PadLeft(2, '0'), p_MeterNo);
            p_Protocol.Password = p_Password;
            p_Protocol.HLSkey = null;
            p_Protocol.SleeppingTime = p_SleeppingTime;
            p_Protocol.WaittingTime = p_WaittingTime;
            string Err = "";
            FormatData f_FormatData = new FormatData();
            gridLoadProfile.Columns.Clear();
            // The grid is emptied before any reply arrives, so a failed read leaves it blank
            // rather than showing the previous data.
            reading = true;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the error is both logged and shown in a dialog; later
                // failures are only logged.
                if (!p_Protocol.ShakingHand(ref Err))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Red,  lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p_Protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Err));
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("Success") + "\r");

                string retStr = string.Empty;
                string cmd = string.Empty;
                string cLen = string.Empty;
                string oAd = string.Empty;

                cLen = "0007";
                oAd = f_FormatData.OBISToString("0.0.99.98.14.255");
                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, lbUsedRecord.Text + "......");
                // The same object is requested each time; the suffix selects the attribute: 07 for
                // entries in use, 08 for profile entries, 03 for the capture-object list, 02 for
                // the buffer.
                cmd = cLen + oAd + "0700";
                p_Protocol.MeterCmd = cmd;
                // DoEvents before each blocking Read lets the log and cursor repaint and lets Stop
                // be clicked.
                Application.DoEvents();
                retStr = p_Protocol.Read();
                if (retStr == "" || retStr == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Red,  lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p_Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("Success") + "\r");
                    txtUsedRecord.Text = f_FormatData.GetDetailData_DLMS(retStr);
                }

                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lbMaxRecord.Text + "......");
                cmd = cLen + oAd + "0800";
                p_Protocol.MeterCmd = cmd;
                Application.DoEvents();
                retStr = p_Protocol.Read();
                if (retStr == "" || retStr == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Red,  lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p_Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("Success") + "\r");
                    txtMaxRecord.Text = f_FormatData.GetDetailData_DLMS(retStr);
                }

                //Read Object List
                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("Channel") + "......");
                cmd = cLen + oAd + "0300";
                p_Protocol.MeterCmd = cmd;
                Application.DoEvents();
                retStr = p_Protocol.Read();
                if (retStr == "" || retStr == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Red,  lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p_Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                // The decoded object list has one '&'-separated entry per channel, and these
                // entries define the grid columns.
                retStr = f_FormatData.GetDetailData_DLMS(retStr);
                string[] dataLine = retStr.Split('&');
                CreatLoadCurveGrid(dataLine);
                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("Success") + "\r");
                int chNum = dataLine.Length;

                //Read Scale and Unit
                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("UnitAndScale") + "......");
                // Scalers and units come from a different object than the buffer. The method
                // assumes its list is in the same channel order as the capture objects.
                cmd = "0007" + f_FormatData.OBISToString("1.0.94.7.8.255") + "0200";
                p_Protocol.MeterCmd = cmd;
                Application.DoEvents();
                retStr = p_Protocol.Read();
                if (retStr == "" || retStr == null)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Red,  lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p_Protocol.ReturnErrorInfo) + ")\r");
                    return;
                }

                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("Success") + "\r");
                GetUnitAndScale(retStr);

                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("Data") + "......");
                // "All data" asks for the whole buffer. Otherwise a range selection is sent that
                // is built from the two date pickers.
                if (rbAllData.Checked) cmd = cLen + oAd + "0200";
                else
                {
                    int year, month, day;
                    string week;
                    string s1, s2, cmd1;
                    year = dtTimeFrom.Value.Year;
                    month = dtTimeFrom.Value.Month;
                    day = dtTimeFrom.Value.Day;
                    // DayOfWeek numbers Sunday as 0; after padding to "00" it is mapped to "07",
                    // so Monday to Sunday become 01 to 07.
                    week = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    // Builds a 12-byte DLMS date-time: 2-byte year, then month, day, weekday, hour
                    // and minute, then 5 zero bytes. For example, 2024-03-05 14:30 on a Tuesday
                    // gives "07E8" "03" "05" "02" "0E" "1E" "0000000000".
                    s1 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week +
                         dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    week = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                    s2 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + week +
                         dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The two date-times are spliced into a fixed selector byte string, with the
                    // start time first and the end time second.
                    cmd1 = "010204020412000809060000010000FF0F02120000" + "090C" + s1 + "090C" + s2 + "0100";
                    cmd = cLen + oAd + "0201" + cmd1;
                }
                p_Protocol.MeterCmd = cmd;
                Application.DoEvents();

                bool haveOtherRecord = true;
                bool continueReadFlag = false;
                int index = 1;
                stop = false;
                while (haveOtherRecord)
                {
                    Application.DoEvents();
                    if (stop) { break; }
                    // The first call starts the transfer; later calls ask for the next block of
                    // the same transfer.
                    if (index == 1) continueReadFlag = false;
                    else continueReadFlag = true;
                    // haveOtherRecord is updated by the protocol and ends the loop once the last
                    // block has arrived.
                    retStr = p_Protocol.ReadLoadProfile(ref haveOtherRecord, continueReadFlag);
                    if (retStr == "" || retStr == null)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Red,  lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p_Protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    else if (retStr == "0100")
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    else DisplayLoadProfile(retStr, index);
                    // index is used by DisplayLoadProfile, which strips the leading header only
                    // from block 1.
                    index++;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black,  lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, so the port is
                // never left open.
                p_Protocol.ResetMeter();
                p_Protocol.CloseCom();
                reading = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies the scaler as value times ten to the power of scaler, then converts k-prefixed
        /// units from base units. For example, "12345" with scaler -1 and unit kWh gives 1234.5,
        /// then 1.2345. A scaler of 0 leaves the text as it was read.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;
            if (scaler != 0)
            {
                result = (Convert.ToDouble(result) * Math.Pow(10, scaler)).ToString();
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
                        // Decimal division keeps the /1000 step free of binary rounding noise once
                        // the value is scaled.
                        result = (Convert.ToDecimal(result) / 1000.000m).ToString();
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Appends one grid row per '&amp;'-separated record in a data block, formatting each
        /// ';'-separated field by the unit or marker of its channel.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)
        {
            string rdata = "";
            // Only the first block starts with a length header. Its second byte is the length;
            // above 0x80 its low part counts the extra length bytes to skip. For example, 0x82
            // skips 4 + 2*2 = 8 characters, and 0x81 skips 6.
            if (index == 1)
            {
                int tmpLen = Convert.ToInt16(data.Substring(2, 2), 16);
                // A zero length means an empty buffer, so no rows are added.
                if (tmpLen == 0) return;
                if (tmpLen > 0x80)
                {
                    int tmpLen1 = tmpLen - 0x80;
                    data = data.Substring(4 + tmpLen1 * 2);
                }
                else data = data.Substring(4);
            }
            rdata = formatData.GetDetailData_DLMS(data);
            string[] dataLine = rdata.Split('&');
            for (int i = 0; i < dataLine.Length; i++)
            {
                // Numbering from the current row count makes NO. continue across blocks instead of
                // restarting at 1.
                int rowCursor = gridLoadProfile.Rows.Count;
                string tmpStr = dataLine[i];
                string[] aDataItem = tmpStr.Split(';');
                string[] aRow = new string[aDataItem.Length + 1];
                for (int j = 0; j < aDataItem.Length + 1; j++)
                {
                    if (j == 0) aRow[j] = (rowCursor + 1).ToString();
                    else
                    {
                        // units is indexed j-1 because column 0 holds the row number.
                        if (units[j - 1] == "DateTime")
                        {
                            aRow[j] = formatData.FormatDateTime(aDataItem[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            aRow[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(aDataItem[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            aRow[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(aDataItem[j - 1]));
                        }
                        else
                        {
                            aRow[j] = GetProfileData(aDataItem[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }
                }
                gridLoadProfile.Rows.Add(aRow);
                // Moving the current cell to the new row keeps the latest record in view while
                // blocks arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[rowCursor].Cells[0];
            }
        }
    }
}
