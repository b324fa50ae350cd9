/*
 * Reads, programs and exports a meter's current and voltage transformer ratios over DLMS, and can
 * also read a temperature value. Each action walks the checked items in a fixed order and looks up
 * each item's CmdID in the Command_UZ table. It turns the row's ClassID, dotted OBIS and Attribute
 * columns into one command string, then reads through Protocol, writes a packed value, or adds a
 * line for CfgFile. Read and write take port and meter address settings from sys.cfg, open the
 * session with a handshake, and reset the meter and close the port in a finally block. The shared
 * busy flag makes a second read or write click return while one session runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace ELVERIX.FENBERIA
{
    public class TransformerAndTemperature : Form
    {
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numCurrent1;
        private System.Windows.Forms.CheckBox ckCurrent1;
        private System.Windows.Forms.CheckBox ckTemperature;
        private System.Windows.Forms.TextBox txtTemperature;
        private System.Windows.Forms.NumericUpDown numVoltage2;
        private System.Windows.Forms.CheckBox ckVoltage2;
        private System.Windows.Forms.NumericUpDown numCurrent2;
        private System.Windows.Forms.CheckBox ckCurrent2;
        private System.Windows.Forms.NumericUpDown numVoltage1;
        private System.Windows.Forms.CheckBox ckVoltage1;
        /// <summary>
        /// Owner passed to the constructor, kept as a Form and cast back to Main_FENBERIA each time
        /// a progress or result line is written to its log.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.ComponentModel.IContainer components = null;

        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Read and write set this to false when they start. Each loop checks it before every item,
        /// and a true value ends the loop at that point.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Set while a read or write session runs. The loops call Application.DoEvents, so clicks
        /// are handled in the middle of a session; this flag makes a second read or write return at
        /// once instead of starting another session.
        /// </summary>
        private bool busy = false;
        /// <summary>
        /// Source of the Command_UZ rows that give each item's ClassID, Obis, Attribute, DataType
        /// and Write_YN columns, looked up by CmdID.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from the MeterKind key of sys.cfg when the form loads; it stays empty when the
        /// key is missing.
        /// </summary>
        private string _metertype = "";

        /// <summary>
        /// canread and canwrite only set whether the read and write buttons are enabled; the export
        /// button is not affected by them.
        /// </summary>
        public TransformerAndTemperature(Main_FENBERIA m,bool canread,bool canwrite)
        {
            this.InitializeComponent();
            main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled=canwrite;            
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
        /// Builds the layout: a bordered button strip docked at the top and the parameter group
        /// filling the rest of the form. The four ratio boxes accept whole values from 1 to 50000
        /// and start at 1, so 0 can never be entered or shown. The temperature check box, its text
        /// box and the export button all start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.txtTemperature = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numVoltage2 = new System.Windows.Forms.NumericUpDown();
            this.ckVoltage2 = new System.Windows.Forms.CheckBox();
            this.numCurrent2 = new System.Windows.Forms.NumericUpDown();
            this.ckCurrent2 = new System.Windows.Forms.CheckBox();
            this.numVoltage1 = new System.Windows.Forms.NumericUpDown();
            this.ckVoltage1 = new System.Windows.Forms.CheckBox();
            this.numCurrent1 = new System.Windows.Forms.NumericUpDown();
            this.ckCurrent1 = new System.Windows.Forms.CheckBox();
            this.ckTemperature = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVoltage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVoltage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrent1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(71, 18);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.txtTemperature);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckTemperature);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(619, 402);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // txtTemperature
            // 
            this.txtTemperature.Location = new System.Drawing.Point(214, 208);
            this.txtTemperature.Name = "txtTemperature";
            this.txtTemperature.ReadOnly = true;
            this.txtTemperature.Size = new System.Drawing.Size(88, 22);
            this.txtTemperature.TabIndex = 88;
            this.txtTemperature.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numVoltage2);
            this.groupBox1.Controls.Add(this.ckVoltage2);
            this.groupBox1.Controls.Add(this.numCurrent2);
            this.groupBox1.Controls.Add(this.ckCurrent2);
            this.groupBox1.Controls.Add(this.numVoltage1);
            this.groupBox1.Controls.Add(this.ckVoltage1);
            this.groupBox1.Controls.Add(this.numCurrent1);
            this.groupBox1.Controls.Add(this.ckCurrent1);
            this.groupBox1.Location = new System.Drawing.Point(35, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(290, 153);
            this.groupBox1.TabIndex = 87;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Transformer ratio";
            // 
            // numVoltage2
            // 
            this.numVoltage2.Location = new System.Drawing.Point(182, 113);
            this.numVoltage2.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
            this.numVoltage2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltage2.Name = "numVoltage2";
            this.numVoltage2.Size = new System.Drawing.Size(85, 22);
            this.numVoltage2.TabIndex = 7;
            this.numVoltage2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckVoltage2
            // 
            this.ckVoltage2.AutoSize = true;
            this.ckVoltage2.Location = new System.Drawing.Point(16, 115);
            this.ckVoltage2.Name = "ckVoltage2";
            this.ckVoltage2.Size = new System.Drawing.Size(149, 18);
            this.ckVoltage2.TabIndex = 6;
            this.ckVoltage2.Text = "Voltage (denominator)";
            this.ckVoltage2.UseVisualStyleBackColor = true;
            // 
            // numCurrent2
            // 
            this.numCurrent2.Location = new System.Drawing.Point(182, 57);
            this.numCurrent2.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
            this.numCurrent2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrent2.Name = "numCurrent2";
            this.numCurrent2.Size = new System.Drawing.Size(85, 22);
            this.numCurrent2.TabIndex = 5;
            this.numCurrent2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckCurrent2
            // 
            this.ckCurrent2.AutoSize = true;
            this.ckCurrent2.Location = new System.Drawing.Point(16, 59);
            this.ckCurrent2.Name = "ckCurrent2";
            this.ckCurrent2.Size = new System.Drawing.Size(150, 18);
            this.ckCurrent2.TabIndex = 4;
            this.ckCurrent2.Text = "Current (denominator) ";
            this.ckCurrent2.UseVisualStyleBackColor = true;
            // 
            // numVoltage1
            // 
            this.numVoltage1.Location = new System.Drawing.Point(182, 85);
            this.numVoltage1.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
            this.numVoltage1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltage1.Name = "numVoltage1";
            this.numVoltage1.Size = new System.Drawing.Size(85, 22);
            this.numVoltage1.TabIndex = 3;
            this.numVoltage1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckVoltage1
            // 
            this.ckVoltage1.AutoSize = true;
            this.ckVoltage1.Location = new System.Drawing.Point(16, 87);
            this.ckVoltage1.Name = "ckVoltage1";
            this.ckVoltage1.Size = new System.Drawing.Size(135, 18);
            this.ckVoltage1.TabIndex = 2;
            this.ckVoltage1.Text = "Voltage (numerator)";
            this.ckVoltage1.UseVisualStyleBackColor = true;
            // 
            // numCurrent1
            // 
            this.numCurrent1.Location = new System.Drawing.Point(182, 29);
            this.numCurrent1.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
            this.numCurrent1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrent1.Name = "numCurrent1";
            this.numCurrent1.Size = new System.Drawing.Size(85, 22);
            this.numCurrent1.TabIndex = 1;
            this.numCurrent1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckCurrent1
            // 
            this.ckCurrent1.AutoSize = true;
            this.ckCurrent1.Location = new System.Drawing.Point(16, 31);
            this.ckCurrent1.Name = "ckCurrent1";
            this.ckCurrent1.Size = new System.Drawing.Size(136, 18);
            this.ckCurrent1.TabIndex = 0;
            this.ckCurrent1.Text = "Current (numerator) ";
            this.ckCurrent1.UseVisualStyleBackColor = true;
            // 
            // ckTemperature
            // 
            this.ckTemperature.AutoSize = true;
            this.ckTemperature.Location = new System.Drawing.Point(51, 210);
            this.ckTemperature.Name = "ckTemperature";
            this.ckTemperature.Size = new System.Drawing.Size(95, 18);
            this.ckTemperature.TabIndex = 86;
            this.ckTemperature.Text = "Temperature";
            this.ckTemperature.UseVisualStyleBackColor = true;
            this.ckTemperature.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(619, 445);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(619, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(217, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 83;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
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
            // TransformerAndTemperature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(619, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "TransformerAndTemperature";
            this.Text = "Transformer Ratio and Temperature";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVoltage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVoltage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCurrent1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the designer captions with text from lang. The four ratio check boxes use keys
        /// built from their CmdIDs, so each label matches the command the loops send for it. The
        /// temperature check box keeps its designer caption.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("Transformer");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.btnExportCfg.Text = lang.GetLanguage("Export");
            this.ckAll.Text = lang.GetLanguage("SelectAll");
            this.ckCurrent1.Text = lang.GetLanguage("CmdUZ220000");
            this.ckCurrent2.Text = lang.GetLanguage("CmdUZ220002");
            this.ckVoltage1.Text = lang.GetLanguage("CmdUZ220001");
            this.ckVoltage2.Text = lang.GetLanguage("CmdUZ220003");
            this.groupBox1.Text = lang.GetLanguage("TransformerRatio");
        }

        /// <summary>
        /// Runs when the form loads, so captions are localized before the user can click any
        /// button.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The file is read from the application's startup folder, the same sys.cfg the read
            // and write handlers use.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            this._metertype = ini.ReadStrValue("Config", "MeterKind", "");         
            this.btnExportCfg.Text = lang.GetLanguage("Export");
        }    

        /// <summary>
        /// Opens a DLMS session, then reads each checked item from the meter and puts the value in
        /// the matching control. An item whose CmdID has no row in Command_UZ is skipped after its
        /// label has been logged, so no Success or Failure line follows that label.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric setting throws before
            // busy is set.
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string pno = ini.ReadStrValue("Config", "PriAddr", "17");
            string macno = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, baudrate);
            // Addresses are left-padded to two characters: a PriAddr of 5 becomes 05, the default
            // 17 stays 17, and an empty MeterAddr becomes 00.
            pro.SetPara(pno.PadLeft(2, '0'), macno.PadLeft(2, '0'), sMeterNo);
            pro.Password = Password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepingtime;
            pro.WaittingTime = waittingtime;
            string err = "";
            try
            {
                // busy is set inside the try so that the finally block clears it on every exit,
                // including the early return after a failed handshake.
                busy = true;
                Cursor = Cursors.WaitCursor;
                (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake, the reason from pro.ReturnErrorInfo goes to the log and
                // err is shown in a dialog. The finally block still resets the meter and closes
                // the port.
                if (!pro.ShakingHand(ref err))
                {
                    (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string mtcmd = string.Empty;
                string data_value = string.Empty;

                // kk fixes the order: current numerator (220000), current denominator (220002),
                // voltage numerator (220001), voltage denominator (220003), then temperature
                // (220004). The CmdIDs are therefore not sent in ascending order. An unchecked
                // item is skipped by continue before anything is logged for it.
                for (int kk = 0; kk < 5; kk++)
                {
                    // Lets the log repaint and pending clicks run between items; busy keeps those
                    // clicks from starting another session.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                   
                    switch (kk)
                    {
                        case 0:
                            if (!this.ckCurrent1.Checked) continue;
                            cmdid = 220000;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckCurrent1.Text + "......");
                            break;
                        case 1:
                            if (!this.ckCurrent2.Checked) continue;
                            cmdid = 220002;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckCurrent2.Text + "......");
                            break;
                        case 2:
                            if (!this.ckVoltage1.Checked) continue;
                            cmdid = 220001;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckVoltage1.Text + "......");
                            break;
                        case 3:
                            if (!this.ckVoltage2.Checked) continue;
                            cmdid = 220003;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckVoltage2.Text + "......");
                            break;
                        case 4:
                            // This item runs only when ckTemperature is checked. That box is
                            // hidden by the designer, and ckAll does not set it.
                            if (!this.ckTemperature.Checked) continue;
                            cmdid = 220004;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckTemperature.Text + "......");
                            break;
                    }
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt = this.database.GetTable(cmd);
                    if (dt.Rows.Count == 0) continue;
                    string strPack = "";
                    int data_type = 0;
                    cmd = dt.Rows[0]["Obis"].ToString();
                    int writeyn = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] arr_value = cmd.Split('.');
                    cmd = "";
                    // Each dot-separated OBIS part becomes one two-digit hex byte, so 1.2.3.4.5.6
                    // becomes 010203040506. A part above 255 or not numeric makes Convert.ToByte
                    // throw, and that exception leaves the method through the finally block.
                    for (int i = 0; i < arr_value.Length; i++) cmd += Convert.ToByte(arr_value[i]).ToString("X2");
                    // ClassID and Attribute are joined exactly as stored in the table, with no
                    // padding, on either side of the hex OBIS text.
                    mtcmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    pro.MeterCmd = mtcmd;
                    data_value = pro.Read();
                    // A null or empty reply counts as a failed read; the item is logged as failed
                    // and the loop moves on to the next one.
                    if (data_value == "" || data_value == null)
                    {
                        (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                    // The ratio boxes only accept 1 to 50000, so a decoded 0 or a value above
                    // 50000 makes the Value setter throw ArgumentOutOfRangeException. That is
                    // logged as a failure for this item only. A negative reply fails
                    // Convert.ToUInt32 with an OverflowException, which is not caught here.
                    try
                    {
                    switch (kk)
                    {
                        case 0:
                            this.numCurrent1.Value = (decimal)(Convert.ToUInt32(format.GetDetailData_DLMS(data_value)));
                            break;
                        case 1:
                            this.numCurrent2.Value = (decimal)(Convert.ToUInt32(format.GetDetailData_DLMS(data_value)));
                            break;
                        case 2:
                            this.numVoltage1.Value = (decimal)(Convert.ToUInt32(format.GetDetailData_DLMS(data_value)));
                            break;
                        case 3:
                            this.numVoltage2.Value = ( decimal)(Convert.ToUInt32(format.GetDetailData_DLMS(data_value)));
                            break;
                        case 4:
                            int tmpValue = Convert.ToInt32(format.GetDetailData_DLMS(data_value));
                            // Shows the decoded integer divided by ten with one place kept by the
                            // division, so 253 gives "25.3 °C".
                            this.txtTemperature.Text=(tmpValue/10.0).ToString()+" °C";
                            break;
                    }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "\r");
                        continue;
                    }
                }
            }            
            finally
            {
                // Runs on every exit from the try, including returns and exceptions, so the meter
                // is reset and the port closed even after a failed handshake or a stopped loop.
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Uses the same connection setup and handshake as the read handler, then writes each
        /// checked ratio box's value to the meter. kk stops at 3, so the temperature item is never
        /// written.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string pno = ini.ReadStrValue("Config", "PriAddr", "17");
            string macno = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, baudrate);
            pro.SetPara(pno.PadLeft(2, '0'), macno.PadLeft(2, '0'), sMeterNo);
            pro.Password = Password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepingtime;
            pro.WaittingTime = waittingtime;
            string err = "";
            try
            {
                busy = true;
                Cursor = Cursors.WaitCursor;
                (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref err))
                {
                    (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string mtcmd = string.Empty;
                string data_value = string.Empty;
                // Same item order and CmdIDs as the read loop, without the temperature step.
                for (int kk = 0; kk < 4; kk++)
                {                    
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    string wValue = "";
                    switch (kk)
                    {
                        case 0:
                            if (!this.ckCurrent1.Checked) continue;
                            cmdid = 220000;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckCurrent1.Text + "......");
                            // The box holds whole numbers, so the text is plain digits such as
                            // 100.
                            wValue = this.numCurrent1.Value.ToString();
                            break;
                        case 1:
                            if (!this.ckCurrent2.Checked) continue;
                            cmdid = 220002;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckCurrent2.Text + "......");
                            wValue = this.numCurrent2.Value.ToString();
                            break;
                        case 2:
                            if (!this.ckVoltage1.Checked) continue;
                            cmdid = 220001;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckVoltage1.Text + "......");
                            wValue = this.numVoltage1.Value.ToString();
                            break;
                        case 3:
                            if (!this.ckVoltage2.Checked) continue;
                            cmdid = 220003;
                            (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, this.ckVoltage2.Text + "......");
                            wValue = this.numVoltage2.Value.ToString();
                            break;
                    }
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt = this.database.GetTable(cmd);
                    if (dt.Rows.Count == 0) continue;
                    // The row's DataType is passed with the text value to PackDlmsFormatData,
                    // which builds the encoded WriteData for this item.
                    int data_type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] arr_value = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < arr_value.Length; i++) cmd += Convert.ToByte(arr_value[i]).ToString("X2");
                    mtcmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the table, not this form, sets the WriteOrAction mode Protocol
                    // uses for this command.
                    pro.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    pro.MeterCmd = mtcmd;
                    pro.WriteData = format.PackDlmsFormatData(wValue, data_type);
                    bool ret = pro.Write();
                    // A failed write is logged with the protocol's error text, and the remaining
                    // checked items are still tried.
                    if (!ret)
                    {
                        (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    (main as Main_FENBERIA).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Builds a configuration list from the current form values without opening a session. The
        /// list starts with a title line beginning with #, then holds one line per checked ratio
        /// item, and is passed to CfgFile.Save. It neither checks nor sets busy.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {             
            try
            {
                Cursor = Cursors.WaitCursor;
                
                ArrayList dataList = new ArrayList();                
                string cmd = string.Empty;
                string mtcmd = string.Empty;
                string data_value = string.Empty;
                string paraname = string.Empty;

                dataList.Add("#" + this.Text);
                for (int kk = 0; kk < 4; kk++)
                {                    
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;

                    switch (kk)
                    {
                        case 0:
                            if (!this.ckCurrent1.Checked) continue;
                            cmdid = 220000;
                            data_value = this.numCurrent1.Value.ToString();
                            paraname = this.ckCurrent1.Text;
                            break;
                        case 1:
                            if (!this.ckCurrent2.Checked) continue;
                            cmdid = 220002;
                            data_value = this.numCurrent2.Value.ToString();
                            paraname = this.ckCurrent2.Text;
                            break;
                        case 2:
                            if (!this.ckVoltage1.Checked) continue;
                            cmdid = 220001;
                            data_value = this.numVoltage1.Value.ToString();
                            paraname = this.ckVoltage1.Text;
                            break;
                        case 3:
                            if (!this.ckVoltage2.Checked) continue;
                            cmdid = 220003;
                            data_value = this.numVoltage2.Value.ToString();
                            paraname = this.ckVoltage2.Text;
                            break;
                    }
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt = this.database.GetTable(cmd);
                    if (dt.Rows.Count == 0) continue;
                    int data_type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] arr_value = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < arr_value.Length; i++) cmd += Convert.ToByte(arr_value[i]).ToString("X2");
                    mtcmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString(); 
                    int write_yn= Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());    
                    // Replaces the plain number with its packed form using the row's DataType, the
                    // same encoding the write handler sends.
                    data_value= format.PackDlmsFormatData(data_value, data_type);
                    // Fields are separated by asterisks: command, packed value, label, then
                    // Write_YN. For ClassID 3, OBIS 1.2.3.4.5.6 and Attribute 2, the command field
                    // is 30102030405062.
                    dataList.Add("#*" + mtcmd+ "*" + data_value+"*"+paraname+"*"+write_yn.ToString());                    
                }
                
                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(dataList);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the select-all state to the four ratio boxes only; the temperature box is left
        /// unchanged.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckCurrent1.Checked = ckAll.Checked;
            ckCurrent2.Checked = ckAll.Checked;
            ckVoltage1.Checked = ckAll.Checked;
            ckVoltage2.Checked = ckAll.Checked;
        }
    }
}
