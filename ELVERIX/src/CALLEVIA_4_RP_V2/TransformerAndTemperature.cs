/*
 * A WinForms dialog that reads and writes a meter's current and voltage transformer ratios (each
 * as a numerator and a denominator) over DLMS, can read a temperature value, and can export the
 * selected ratio settings to a configuration file. The read and write handlers follow the same
 * path. They load serial and addressing settings from sys.cfg and open a handshake. Then they walk
 * a fixed index sequence, skipping unchecked boxes, and look up each command ID in the Command_UZ
 * table. From that row they build the command from ClassID, the OBIS code in hex and Attribute,
 * then read or write it. Progress is logged through the owning main form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Protocol;
using IniFiles;
using Database;

namespace ELVERIX.CALLEVIA_4_RP_V2
{
    public class TransformerAndTemperature : Form
    {

        /// <summary>
        /// Stored as Form but cast to Main_CALLEVIA_4_RP_V2 for every log call; the constructor
        /// only accepts that type, so the casts hold.
        /// </summary>
        Form main;
        private CheckBox ckAll;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        private GroupBox groupBox1;
        private NumericUpDown numCurrent1;
        private CheckBox ckCurrent1;
        private CheckBox ckTemperature;
        private TextBox txtTemperature;
        private NumericUpDown numVoltage2;
        private CheckBox ckVoltage2;
        private NumericUpDown numCurrent2;
        private CheckBox ckCurrent2;
        private NumericUpDown numVoltage1;
        private CheckBox ckVoltage1;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of read and write and tested before each item; when true the
        /// handler returns early, and the finally block still resets the meter and closes the port.
        /// Export only tests it, so it keeps whatever value the last read or write left.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Used by read, write and export to fetch the Command_UZ row that defines each command.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled on load from Config/MeterKind in sys.cfg, empty when the key is absent.
        /// </summary>
        string _metertype = "";
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// canread and canwrite set whether the Read and Write buttons start enabled. Each handler
        /// disables its own button while it runs and re-enables it in its finally block.
        /// </summary>
        public TransformerAndTemperature(Main_CALLEVIA_4_RP_V2 m,bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces designer captions with translated text. ckTemperature is not translated and
        /// keeps its designer caption, which also becomes its log label.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("Transformer");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");
            ckAll.Text = lang.GetLanguage("SelectAll");
            ckCurrent1.Text = lang.GetLanguage("CmdUZ220000");
            ckCurrent2.Text = lang.GetLanguage("CmdUZ220002");
            ckVoltage1.Text = lang.GetLanguage("CmdUZ220001");
            ckVoltage2.Text = lang.GetLanguage("CmdUZ220003");
            groupBox1.Text = lang.GetLanguage("TransformerRatio");
        }


        /// <summary>
        /// Runs on the Load event, so captions are translated before the user can act. It also
        /// caches the meter kind from sys.cfg.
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
        /// Reads each checked item from the meter and shows the results in the matching controls.
        /// Items are handled one at a time, and a failure on one item is logged without stopping
        /// the rest.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            // Numeric settings go through Convert, so a non-numeric value in sys.cfg throws a
            // FormatException here, before the try block is entered.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32( ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string mno = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(COM, baud);
            // Addresses are left-padded to two characters, so "5" becomes "05" and the default
            // "17" is unchanged.
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), mno);
            pro.Password = password;
            pro.HLSkey =null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;

            string rstr = "";

            // The finally block runs on every exit from here: a handshake failure, a stop, an
            // exception or normal completion.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage(@"ShakeHand") + "......");
                //handshake
                if (pro.ShakingHand(ref rstr) == false)
                {
                    ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    // Shows the translated handshake reply text, while the log line above shows
                    // the protocol's own error info.
                    dlg.ErrorDlg(lang.GetLanguage(rstr));
                    return;
                }
                else
                {
                    ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(@"Success") + "\r");
                }

                string sql = string.Empty;
                string cmd = string.Empty;
                int iReadCount = 0;
                // Index to command map: 0 current numerator 220000, 1 current denominator 220002,
                // 2 voltage numerator 220001, 3 voltage denominator 220003, 4 temperature 220004.
                // The IDs are not in index order, so keep the read, write and export switches in
                // step.
                while (iReadCount < 5)
                {
                    // Lets pending UI messages run between items, because this whole sequence runs
                    // on the UI thread.
                    Application.DoEvents();
                    if (stop == true) return;
                    int cmdid = 0;
                    switch (iReadCount)
                    {
                        case 0:
                            // A skipped item must advance the index itself, because continue jumps
                            // past the increment at the bottom of the loop.
                            if (ckCurrent1.Checked == false) { iReadCount++; continue; }
                            cmdid = 220000;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckCurrent1.Text + "......");
                            break;
                        case 1:
                            if (ckCurrent2.Checked == false) { iReadCount++; continue; }
                            cmdid = 220002;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckCurrent2.Text + "......");
                            break;
                        case 2:
                            if (ckVoltage1.Checked == false) { iReadCount++; continue; }
                            cmdid = 220001;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckVoltage1.Text + "......");
                            break;
                        case 3:
                            if (ckVoltage2.Checked == false) { iReadCount++; continue; }
                            cmdid = 220003;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckVoltage2.Text + "......");
                            break;
                        case 4:
                            if (ckTemperature.Checked == false) { iReadCount++; continue; }
                            cmdid = 220004;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckTemperature.Text + "......");
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable table = database.GetTable(sql);
                    // With no matching row the item is passed over silently, and its log line is
                    // left ending in "......" with no result.
                    if (table.Rows.Count == 0)
                    {
                    }
                    else
                    {
                        string obis = "";
                        int iread = 0;

                        // The OBIS code is stored as dotted decimal and becomes two hex digits per
                        // part. For example, "1.0.0.4.2.255" gives "0100000402FF". A part above
                        // 255 or a non-numeric part makes Convert.ToByte throw.
                        sql = table.Rows[0]["Obis"].ToString();
                        int dataid = Convert.ToInt32(table.Rows[0]["CmdID"].ToString());
                        string[] obises = sql.Split('.');
                        sql = "";
                        for (int i = 0; i < obises.Length; i++)
                            sql += Convert.ToByte(obises[i]).ToString("X2");
                        // ClassID, the hex OBIS and Attribute are joined as stored text with no
                        // separator to form the command string.
                        cmd = table.Rows[0]["ClassID"].ToString() + sql + table.Rows[0]["Attribute"].ToString();

                        pro.MeterCmd = cmd;
                        sql = pro.Read();
                        // An empty or null reply counts as a failed read.
                        if (sql == ""|| sql == null)
                        {
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        }
                        else
                        { 
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            // The NumericUpDown controls accept only 1 to 50000, so a decoded
                            // reply of 0 or 60000 makes the Value setter throw
                            // ArgumentOutOfRangeException. That is logged as a failure and the
                            // loop goes on.
                            try
                            {
                            switch(iReadCount)
                            {
                                case 0:
                                    numCurrent1.Value = Convert.ToUInt32(format.GetDetailData_DLMS(sql));
                                    break;
                                case 1:
                                    numCurrent2.Value = Convert.ToUInt32(format.GetDetailData_DLMS(sql));
                                    break;
                                case 2:
                                    numVoltage1.Value = Convert.ToUInt32(format.GetDetailData_DLMS(sql));
                                    break;
                                case 3:
                                    numVoltage2.Value = Convert.ToUInt32(format.GetDetailData_DLMS(sql));
                                    break;
                                case 4:
                                    // The raw temperature is in tenths of a degree. For example,
                                    // 253 is shown as "25.3 °C". The temperature box and its
                                    // checkbox are hidden in the designer, and ckAll does not set
                                    // them.
                                    iread = Convert.ToInt32(format.GetDetailData_DLMS(sql));
                                    txtTemperature.Text =( iread / 10.0).ToString() +" °C";
                                    break;
                            }
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            }
                        }
                    }
                    iReadCount++;
                }
            }
            finally
            {
                // Resets the meter session and closes the port, whether the loop finished or left
                // early.
                pro.ResetMeter();
                pro.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes each checked ratio to the meter, using the same connection setup and handshake as
        /// the read handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string mno = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(COM, baud);
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), mno);
            pro.Password = password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;

            string rstr = "";

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage(@"ShakeHand") + "......");
                //handshake
                if (pro.ShakingHand(ref rstr) == false)
                {
                    ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(rstr));
                    return;
                }
                else
                {
                    ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, lang.GetLanguage(@"Success") + "\r");
                }

                string sql = string.Empty;
                string cmd = string.Empty;
                string cmdValue = string.Empty;
                int iReadCount = 0;
                // Only indexes 0 to 3 are written; temperature is read-only here.
                while (iReadCount < 4)
                {
                    Application.DoEvents();
                    if (stop == true) return;
                    int cmdid = 0;
                    switch (iReadCount)
                    {
                        case 0:
                            if (ckCurrent1.Checked == false) { iReadCount++; continue; }
                            cmdid = 220000;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckCurrent1.Text + "......");
                            // The decimal value becomes plain text, for example 100 becomes "100".
                            // It is encoded for DLMS later, once the row's DataType is known.
                            cmdValue = numCurrent1.Value.ToString();
                            break;
                        case 1:
                            if (ckCurrent2.Checked == false) { iReadCount++; continue; }
                            cmdid = 220002;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckCurrent2.Text + "......");
                            cmdValue = numCurrent2.Value.ToString();
                            break;
                        case 2:
                            if (ckVoltage1.Checked == false) { iReadCount++; continue; }
                            cmdid = 220001;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckVoltage1.Text + "......");
                            cmdValue = numVoltage1.Value.ToString();
                            break;
                        case 3:
                            if (ckVoltage2.Checked == false) { iReadCount++; continue; }
                            cmdid = 220003;
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, ckVoltage2.Text + "......");
                            cmdValue = numVoltage2.Value.ToString();
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable table = database.GetTable(sql);
                    if (table.Rows.Count == 0)
                    {
                    }
                    else
                    {
                        // DataType from the command row tells PackDlmsFormatData how to encode the
                        // text value.
                        short datatype = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                        sql = table.Rows[0]["Obis"].ToString();
                        string[] obises = sql.Split('.');
                        sql = "";
                        for (int i = 0; i < obises.Length; i++)
                            sql += Convert.ToByte(obises[i]).ToString("X2");
                        cmd = table.Rows[0]["ClassID"].ToString() + sql + table.Rows[0]["Attribute"].ToString();
                        // The Write_YN column is passed to the protocol as the write-or-action
                        // selector for this command.
                        pro.WriteOrAction =(int) Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                        pro.MeterCmd = cmd;
                        pro.WriteData = format.PackDlmsFormatData(cmdValue, datatype);
                        // A failed write is logged and the loop moves on to the next checked item.
                        bool res = pro.Write();
                        if (res == false)
                        {
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        }
                        else
                            ((Main_CALLEVIA_4_RP_V2)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    iReadCount++;
                }
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds a configuration list of the checked ratios without contacting the meter. It uses
        /// the same index map and table lookup as write. The button that triggers it is hidden in
        /// the designer.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList cfg = new ArrayList();
                string sql = string.Empty;
                string cmd = string.Empty;
                string cmdValue = string.Empty;
                // The first entry is "#" followed by the form's current, possibly translated,
                // title.
                cfg.Add("#" + this.Text);
                string str = "";
                int iReadCount = 0;
                while (iReadCount < 4)
                {
                    Application.DoEvents();
                    // Returning here skips file.Save, so nothing is saved.
                    if (stop == true) return;
                    int cmdid = 0;
                    switch (iReadCount)
                    {
                        case 0:
                            if (ckCurrent1.Checked == false) { iReadCount++; continue; }
                            cmdid = 220000;
                            cmdValue = numCurrent1.Value.ToString();
                            str = ckCurrent1.Text;
                            break;
                        case 1:
                            if (ckCurrent2.Checked == false) { iReadCount++; continue; }
                            cmdid = 220002;
                            cmdValue = numCurrent2.Value.ToString();
                            str = ckCurrent2.Text;
                            break;
                        case 2:
                            if (ckVoltage1.Checked == false) { iReadCount++; continue; }
                            cmdid = 220001;
                            cmdValue = numVoltage1.Value.ToString();
                            str = ckVoltage1.Text;
                            break;
                        case 3:
                            if (ckVoltage2.Checked == false) { iReadCount++; continue; }
                            cmdid = 220003;
                            cmdValue = numVoltage2.Value.ToString();
                            str = ckVoltage2.Text;
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable table = database.GetTable(sql);
                    if (table.Rows.Count == 0)
                    {
                    }
                    else
                    {
                        short datatype = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                        sql = table.Rows[0]["Obis"].ToString();
                        string[] obises = sql.Split('.');
                        sql = "";
                        for (int i = 0; i < obises.Length; i++)
                            sql += Convert.ToByte(obises[i]).ToString("X2");
                        cmd = table.Rows[0]["ClassID"].ToString() + sql + table.Rows[0]["Attribute"].ToString();
                        int write = (int)Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                        // The value is encoded the same way write would send it, so the exported
                        // entry holds the encoded bytes rather than the number typed in.
                        cmdValue = format.PackDlmsFormatData(cmdValue, datatype);
                        // Each entry has the form "#*" command "*" encoded value "*" label "*"
                        // Write_YN, with the fields separated by asterisks.
                        cfg.Add("#*" + cmd + "*" + cmdValue + "*" + str + "*" + write.ToString());
                    }
                    iReadCount++;
                }
                // The whole list is handed to CfgFile.Save in one call after the loop.
                CfgFile file = new CfgFile();
                file.Save(cfg);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the Select all state to the four ratio boxes only; ckTemperature is not changed.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckCurrent1.Checked = ckAll.Checked;
            ckCurrent2.Checked = ckAll.Checked;
            ckVoltage1.Checked = ckAll.Checked;
            ckVoltage2.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Disposes the designer component container when disposing is true, then lets the base
        /// Form release its controls.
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
        /// Designer layout. The four ratio boxes have a range of 1 to 50000 and start at 1. The
        /// temperature checkbox, the temperature text box and the Export button are created hidden.
        /// The Read and Write captions set here are replaced by translated text on load.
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
    }
}
