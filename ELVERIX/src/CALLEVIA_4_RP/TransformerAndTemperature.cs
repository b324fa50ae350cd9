/*
 * Reads, writes and exports a meter's current and voltage transformer ratios, each held as a
 * numerator and a denominator, plus a hidden temperature reading. Each button handler takes its
 * settings from sys.cfg in the startup folder; the read and write handlers open a DLMS session
 * through Protocol, handshake, then walk the checked items in a fixed order. For each item a CmdID
 * is looked up in the Command_UZ table, and its ClassID, dotted OBIS code and Attribute are joined
 * into one command string. The value then moves between the meter and a NumericUpDown, with
 * progress and results logged to the owning Main_CALLEVIA_4_RP window. Export builds the same
 * command strings from the form values without talking to the meter.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.CALLEVIA_4_RP
{
    /// <summary>
    /// 器表参数
    /// </summary>
    public class TransformerAndTemperature : Form
    {
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Owning main window; its WriteLogInRichedit receives every progress and result line, so
        /// it must be set before any read or write click.
        /// </summary>
        Main_CALLEVIA_4_RP main;
        /// <summary>
        /// Checked between items by all three transfer loops; the read and write handlers reset it
        /// to false at their start, while the export handler only checks it.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Shared by all handlers for the Command_UZ lookups, built with the database kind held in
        /// DatabaseFunc.Kind when the form is created.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Filled from the MeterKind key of sys.cfg on load; it stays empty when the key is
        /// missing.
        /// </summary>
        string _metertype = "";

        /// <summary>
        /// canread and canwrite only set the starting enabled state of the two buttons; each
        /// handler re-enables its own button in its finally block when it ends.
        /// </summary>
        public TransformerAndTemperature(Main_CALLEVIA_4_RP m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer captions with text from lang; ckTemperature is not set here, so it
        /// keeps its designer caption.
        /// </summary>
        private void GetLocalLanguage()
        {
            Text = lang.GetLanguage("Transformer"); //变比与温度
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");
            ckAll.Text = lang.GetLanguage("SelectAll");
            ckCurrent1.Text = lang.GetLanguage("CmdUZ220000"); //"[00 00] 电流变比（分子）"
            ckCurrent2.Text = lang.GetLanguage("CmdUZ220002"); //[00 02] 电流变比（分母）
            ckVoltage1.Text = lang.GetLanguage("CmdUZ220001"); //[00 01] 电压变比（分子）
            ckVoltage2.Text = lang.GetLanguage("CmdUZ220003"); //[00 03] 电压变比（分母）
            groupBox1.Text = lang.GetLanguage("TransformerRatio");
        }

        /// <summary>
        /// GetLocalLanguage runs first, so Text already holds the translated title by the time
        /// export writes it as its header line.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = ini.ReadStrValue("Config", "MeterKind", "");
            btnExportCfg.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Reads each checked item from the meter and shows it in its control, one DLMS read per
        /// item after a single handshake.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //获取系统配置
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comx = ini.ReadStrValue("COM", "COM", "COM1");
            // Text that is not a number makes these conversions throw before the try block is
            // entered, so the finally cleanup below does not run for them.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string mn = ini.ReadStrValue("Config", "MeterNo", "");
            string prn = ini.ReadStrValue("Config", "PriAddr", "17");
            string mpr = ini.ReadStrValue("Config", "MeterAddr", "");
            string meterpw = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comx, baud);
            // PadLeft turns a one-digit address into two characters, e.g. "5" becomes "05"; longer
            // values pass unchanged, and the primary address defaults to "17" when the key is
            // missing.
            protocol.SetPara(prn.PadLeft(2, '0'), mpr.PadLeft(2, '0'), mn);
            protocol.Password = meterpw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waitting;

            string Result = "";
            try
            {
                // Only the read button is disabled during the session; the cursor and button are
                // restored in the finally block.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the log shows ReturnErrorInfo while the dialog shows the
                // text ShakingHand left in Result; the return still runs the finally block.
                if (protocol.ShakingHand(ref Result) == false)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Result));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string MeterCmd = string.Empty;
                string obis = string.Empty;
                // Five passes cover the four ratios and temperature; iloop fixes the order, so the
                // CmdIDs go 220000, 220002, 220001, 220003, 220004 rather than in numeric order.
                for (int iloop = 0; iloop < 5; iloop++)
                {
                    Application.DoEvents();
                    // Returning here still runs the finally block, so the meter is reset and the
                    // port closed.
                    if (stop) return;
                    int cmdid = 0;
                    switch (iloop)
                    {
                        case 0:
                            // A continue inside the switch moves the for loop on to the next item,
                            // so unchecked items are neither logged nor looked up.
                            if (!ckCurrent1.Checked) continue;
                            cmdid = 220000;
                            main.WriteLogInRichedit(Color.Black, ckCurrent1.Text + "......");
                            break;
                        case 1:
                            if (!ckCurrent2.Checked) continue;
                            cmdid = 220002;
                            main.WriteLogInRichedit(Color.Black, ckCurrent2.Text + "......");
                            break;
                        case 2:
                            if (!ckVoltage1.Checked) continue;
                            cmdid = 220001;
                            main.WriteLogInRichedit(Color.Black, ckVoltage1.Text + "......");
                            break;
                        case 3:
                            if (!ckVoltage2.Checked) continue;
                            cmdid = 220003;
                            main.WriteLogInRichedit(Color.Black, ckVoltage2.Text + "......");
                            break;
                        case 4:
                            // ckTemperature and txtTemperature are created hidden, and nothing in
                            // this form checks ckTemperature, so this case runs only when the box
                            // is checked some other way.
                            if (!ckTemperature.Checked) continue;
                            cmdid = 220004;
                            main.WriteLogInRichedit(Color.Black, ckTemperature.Text + "......");
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    // Only the first row is used; with no row the item is skipped after its
                    // "......" text has been logged, with no Success or Failure after it.
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) { continue; }
                    string Data = "";
                    int Index = 0;
                    obis = dt.Rows[0]["Obis"].ToString();
                    int cmd_id = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] list = obis.Split(new char[] { '.' });
                    obis = "";
                    for (int i = 0; i < list.Length; i++) obis += Convert.ToByte(list[i]).ToString("X2");
                    // The three column values are joined with no separator or padding added here,
                    // so the column text reaches Protocol unchanged around the hex OBIS.
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    protocol.MeterCmd = MeterCmd;
                    //获取
                    Result = protocol.Read();
                    // Both an empty and a null result count as a failed read; the item is logged
                    // red with ReturnErrorInfo and the loop moves on.
                    if (Result == "" || Result == null)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                                                           lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    try
                    {
                    // This switch repeats the iloop cases of the first one, so each decoded value
                    // lands in the control of the item just read.
                    switch (iloop)
                    {
                        case 0:
                            // NumericUpDown throws if the value falls outside its 1..50000 range,
                            // so a meter value of 0 or above 50000 is logged as a failure and the
                            // loop goes on to the next item.
                            numCurrent1.Value = Convert.ToUInt32(format.GetDetailData_DLMS(Result));
                            break;
                        case 1:
                            numCurrent2.Value = Convert.ToUInt32(format.GetDetailData_DLMS(Result));
                            break;
                        case 2:
                            numVoltage1.Value = Convert.ToUInt32(format.GetDetailData_DLMS(Result));
                            break;
                        case 3:
                            numVoltage2.Value = Convert.ToUInt32(format.GetDetailData_DLMS(Result));
                            break;
                        case 4:
                            // The decoded value is taken as tenths of a degree: 235 is shown as
                            // "23.5 °C".
                            int value = Convert.ToInt32(format.GetDetailData_DLMS(Result));
                            txtTemperature.Text = (value / 10.0).ToString() + " °C";
                            break;
                    }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try block, including the stop return and a failed
                // handshake: the meter session is reset before the port is closed, then the button
                // and cursor are restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                btnReadMeter.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the checked ratio values from the NumericUpDowns to the meter, using the same
        /// settings, handshake and Command_UZ lookup as the read handler; temperature is not
        /// written.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //获取系统配置
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comx = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitting = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string mn = ini.ReadStrValue("Config", "MeterNo", "");
            string prn = ini.ReadStrValue("Config", "PriAddr", "17");
            string mpr = ini.ReadStrValue("Config", "MeterAddr", "");
            string meterpw = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comx, baud);
            protocol.SetPara(prn.PadLeft(2, '0'), mpr.PadLeft(2, '0'), mn);
            protocol.Password = meterpw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waitting;

            string Result = "";
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (protocol.ShakingHand(ref Result) == false)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(Result));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                string obis = string.Empty;
                // Four passes only, in the same order and with the same CmdIDs as the first four
                // read passes.
                for (int iloop = 0; iloop < 4; iloop++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (iloop)
                    {
                        case 0:
                            if (!ckCurrent1.Checked) continue;
                            cmdid = 220000;
                            main.WriteLogInRichedit(Color.Black, ckCurrent1.Text + "......");
                            // The control value is sent as its decimal text, e.g. 100 becomes
                            // "100", and is encoded below according to the row's DataType.
                            WriteData = numCurrent1.Value.ToString();
                            break;
                        case 1:
                            if (!ckCurrent2.Checked) continue;
                            cmdid = 220002;
                            main.WriteLogInRichedit(Color.Black, ckCurrent2.Text + "......");
                            WriteData = numCurrent2.Value.ToString();
                            break;
                        case 2:
                            if (!ckVoltage1.Checked) continue;
                            cmdid = 220001;
                            main.WriteLogInRichedit(Color.Black, ckVoltage1.Text + "......");
                            WriteData = numVoltage1.Value.ToString();
                            break;
                        case 3:
                            if (!ckVoltage2.Checked) continue;
                            cmdid = 220003;
                            main.WriteLogInRichedit(Color.Black, ckVoltage2.Text + "......");
                            WriteData = numVoltage2.Value.ToString();
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) { continue; }
                    // DataType from the same row tells PackDlmsFormatData how to encode the text
                    // value for the meter.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    obis = dt.Rows[0]["Obis"].ToString();
                    string[] list = obis.Split(new char[] { '.' });
                    obis = "";
                    for (int i = 0; i < list.Length; i++) obis += Convert.ToByte(list[i]).ToString("X2");
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row is passed as WriteOrAction; export puts the same
                    // number at the end of each line it builds.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = MeterCmd;
                    protocol.WriteData = format.PackDlmsFormatData(WriteData, dataType);
                    // A failed write is logged with ReturnErrorInfo and the loop goes on, so one
                    // rejected value does not stop the remaining items.
                    bool bq = protocol.Write();
                    if (!bq) {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                btnWriteMeter.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds one line per checked ratio from the form values without opening the port, then
        /// hands the list to CfgFile.Save; with no catch, an exception from the lookup or packing
        /// leaves after the cursor is reset, and nothing is saved.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList list = new ArrayList();
                string sql = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                string showName = string.Empty;
                // The header line is "#" followed by the form's current, translated caption.
                list.Add("#" + Text);

                string obis = string.Empty;
                // Covers the same four items, in the same order, as the write handler; temperature
                // is not exported.
                for (int iloop = 0; iloop < 4; iloop++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (iloop)
                    {
                        case 0:
                            if (!ckCurrent1.Checked) continue;
                            cmdid = 220000;
                            WriteData = numCurrent1.Value.ToString();
                            showName = ckCurrent1.Text;
                            break;
                        case 1:
                            if (!ckCurrent2.Checked) continue;
                            cmdid = 220002;
                            WriteData = numCurrent2.Value.ToString();
                            showName = ckCurrent2.Text;
                            break;
                        case 2:
                            if (!ckVoltage1.Checked) continue;
                            cmdid = 220001;
                            WriteData = numVoltage1.Value.ToString();
                            showName = ckVoltage1.Text;
                            break;
                        case 3:
                            if (!ckVoltage2.Checked) continue;
                            cmdid = 220003;
                            WriteData = numVoltage2.Value.ToString();
                            showName = ckVoltage2.Text;
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) { continue; }
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    obis = dt.Rows[0]["Obis"].ToString();
                    string[] thelist = obis.Split(new char[] { '.' });
                    obis = "";
                    for (int i = 0; i < thelist.Length; i++) obis += Convert.ToByte(thelist[i]).ToString("X2");
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    int iwriteYN = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    WriteData = format.PackDlmsFormatData(WriteData, dataType);
                    // Fields are joined by "*" after a leading "#", e.g. MeterCmd "X", packed data
                    // "Y", caption "Current (numerator) " and Write_YN 1 give "#*X*Y*Current
                    // (numerator) *1".
                    list.Add("#" + "*"+ MeterCmd + "*"+ WriteData + "*" + showName + "*" + iwriteYN.ToString());
                }
                CfgFile cfg = new CfgFile();
                cfg.Save(list);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets the four ratio boxes to match Select all; ckTemperature is left as it is.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckCurrent1.Checked = ckAll.Checked;
            ckCurrent2.Checked = ckAll.Checked;
            ckVoltage1.Checked = ckAll.Checked;
            ckVoltage2.Checked = ckAll.Checked;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container when disposing, then lets Form release the
        /// controls.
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
        /// Designer layout: the four NumericUpDowns take 1 to 50000 and start at 1; txtTemperature
        /// is read-only, and it, ckTemperature and btnExportCfg start hidden. Captions set here are
        /// replaced by GetLocalLanguage on load, except for ckTemperature.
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
            this.groupBox1.Size = new System.Drawing.Size(319, 153);
            this.groupBox1.TabIndex = 87;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Transformer ratio";
            // 
            // numVoltage2
            // 
            this.numVoltage2.Location = new System.Drawing.Point(199, 113);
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
            this.numCurrent2.Location = new System.Drawing.Point(199, 57);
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
            this.numVoltage1.Location = new System.Drawing.Point(199, 85);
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
            this.numCurrent1.Location = new System.Drawing.Point(199, 29);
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

        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// The four NumericUpDown fields hold the values that the write and export handlers send
        /// and that the read handler fills.
        /// </summary>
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
    }
}
