/*
 * A Windows Forms dialog that reads, writes and exports four transformer-ratio values (current and
 * voltage, numerator and denominator) and reads a temperature from a meter over a serial link,
 * using the Protocol library in DLMS mode. Read and write load port, address and password settings
 * from sys.cfg beside the executable and handshake with the meter. They then walk the ticked items
 * in a fixed order, looking each one up by command id in the Command_UZ table and building the
 * meter command from its ClassID, OBIS and Attribute columns. Progress and results go to the
 * owning Main_GALLELIX window's log. The busy flag keeps one read or write running at a time while
 * Application.DoEvents keeps the UI responsive. Export builds the same commands without touching
 * the meter and hands the lines to CfgFile.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Protocol;
using Dial;
using Database;
using ELVERIX.Properties;

namespace ELVERIX.GALLELIX
{
    /// <summary>
    /// 变比和温度
    /// </summary>
    public class TransformerAndTemperature : System.Windows.Forms.Form
    {
        /// <summary>
        /// Kept as Form but always cast back to Main_GALLELIX for logging, so the constructor only
        /// accepts that type.
        /// </summary>
        Form main;

        // 多语言
        Language lang = new Language();
        /// <summary>
        /// Form-level formatter; each button handler declares its own local FormatData, which hides
        /// this field inside that handler.
        /// </summary>
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Checked at the top of every loop pass in read, write and export, and a true value ends
        /// the loop early. Read and write reset it to false before they start.
        /// </summary>
        bool stop = false;      // 终止开表
        /// <summary>
        /// Guards read and write against re-entry. Application.DoEvents in their loops lets a
        /// second button click be handled while a run is in progress, and each handler returns at
        /// once if this is set.
        /// </summary>
        bool busy = false;

        // 数据库
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Each ratio value has a tick box and a NumericUpDown limited to 1..50000 in the designer.
        /// Only ticked items are read, written or exported.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCurrent1;
        private System.Windows.Forms.CheckBox ckCurrent1;
        private System.Windows.Forms.CheckBox ckTemperature;
        /// <summary>
        /// Shows the temperature after a read. It and ckTemperature are hidden in the designer, and
        /// the temperature is only read when ckTemperature is ticked.
        /// </summary>
        private System.Windows.Forms.TextBox txtTemperature;
        private System.Windows.Forms.NumericUpDown numVoltage2;
        private System.Windows.Forms.CheckBox ckVoltage2;
        private System.Windows.Forms.NumericUpDown numCurrent2;
        private System.Windows.Forms.CheckBox ckCurrent2;
        private System.Windows.Forms.NumericUpDown numVoltage1;
        private System.Windows.Forms.CheckBox ckVoltage1;

        /// <summary>
        /// Holds the MeterKind setting loaded in MDPara_Load, or an empty string when sys.cfg has
        /// none.
        /// </summary>
        string _metertype = "";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Takes the main window so the handlers can log to it. canread and canwrite only set the
        /// Enabled state of the read and write buttons; export is gated by neither.
        /// </summary>
        public TransformerAndTemperature(Main_GALLELIX m, bool canread, bool canwrite)
        {
            // Must run first so that the buttons exist before their Enabled state is set below.
            InitializeComponent();

            main = m;

            // 权限
            btnReadMeter.Enabled = canread;

            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 给窗体中相关控件赋于当地语言
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("Transformer");

            // 主界面的行按钮
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            // 公共
            ckAll.Text = lang.GetLanguage("SelectAll");


            // 命令名
            ckCurrent1.Text = lang.GetLanguage("CmdUZ220000");
            // The CmdUZ language keys carry the same numbers as the CmdID values the handlers
            // query, so each label matches its database command.
            ckCurrent2.Text = lang.GetLanguage("CmdUZ220002");

            ckVoltage1.Text = lang.GetLanguage("CmdUZ220001");
            ckVoltage2.Text = lang.GetLanguage("CmdUZ220003");
            groupBox1.Text = lang.GetLanguage("TransformerRatio");
        }

        /// <summary>
        /// Runs once when the form loads: it applies the localized text and caches the MeterKind
        /// setting.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            // 多语言
            this.GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = ini.ReadStrValue("Config", "MeterKind", "");
            this.btnExportCfg.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// 抄表
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // A click while a read or write is running is ignored; see busy.
            if (busy) return;
            // 从sys.cfg中读取公共串口参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings are read again on every click rather than kept from load, so edits to
            // sys.cfg apply to the next run.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string commNo = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric BaudRate, SleeppingTime or
            // WaittingTime throws here, before any port is touched or busy is set.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint opsnum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));


            // Clears any earlier stop request so this run's loop can proceed.
            stop = false;

            // 生成协议类
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            // 电表地址
            string no = ini.ReadStrValue("Config", "MeterNo", "");

            // 主站地址
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");

            // 从站地址
            string meteradd = ini.ReadStrValue("Config", "MeterAddr", "");
            string psw = ini.ReadStrValue("Config", "Password", "");

            meter.SetCom(commNo, baud);
            // Addresses are left-padded to two characters, so PriAddr "1" becomes "01" and the
            // default "17" stays as it is; longer values pass unchanged.
            meter.SetPara(priaddr.PadLeft(2, '0'), meteradd.PadLeft(2, '0'), no);

            // 建立通道
            meter.Password = psw;
            meter.HLSkey = null;

            // 设置串口延时参数
            meter.SleeppingTime = sleeppingTime;
            meter.WaittingTime = waittingTime;


            string err = "";

            // 格式化类
            FormatData format = new FormatData();

            // Everything from here on sits inside try/finally. The meter is reset, the port closed
            // and busy cleared on every exit, including the early returns for a failed handshake
            // or a stop request.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // 带安全认证握手
                if (!meter.ShakingHand(ref err))
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    // A failed handshake is both logged and shown in a dialog, and the whole read
                    // is abandoned.
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                else
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string cmd = string.Empty;

                // 定义发送的数据命令
                for (int i = 0; i < 5; i++)
                {
                    // Lets pending UI messages run between items so the form repaints and stop can
                    // change. This is why busy is needed.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;

                    // Items are handled in the fixed order current numerator, current denominator,
                    // voltage numerator, voltage denominator, temperature. Unticked items skip to
                    // the next pass without touching the database or meter. CmdIDs are not in loop
                    // order: the voltage numerator is 220001 and the current denominator is
                    // 220002.
                    switch (i)
                    {
                        case 0:
                            if (!ckCurrent1.Checked)
                                continue;

                            cmdid = 220000;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckCurrent1.Text + "......");
                            break;
                        case 1:
                            if (!ckCurrent2.Checked)
                                continue;

                            cmdid = 220002;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckCurrent2.Text + "......");
                            break;
                        case 2:
                            if (!ckVoltage1.Checked)
                                continue;

                            cmdid = 220001;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckVoltage1.Text + "......");
                            break;
                        case 3:
                            if (!ckVoltage2.Checked)
                                continue;

                            cmdid = 220003;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckVoltage2.Text + "......");
                            break;
                        case 4:
                            if (!ckTemperature.Checked)
                                continue;

                            cmdid = 220004;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckTemperature.Text + "......");
                            break;
                        default:
                            break;
                    }


                    // cmdid is formatted as an integer, so the query text holds only digits after
                    // the equals sign.
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);


                    DataTable dt = database.GetTable(sql);



                    // 如果数据库中没有查到相关信息
                    if (dt.Rows.Count == 0)
                    {
                        // A CmdID with no row skips the item with neither Success nor Failure
                        // appended, leaving that item's "......" log line without a result.
                        continue;
                    }

                    // 初始化命令
                    string cmdhead = "";
                    int id = 0;
                    // sql is reused as a scratch string: it holds the OBIS text, then its hex
                    // form, then the meter's reply.
                    sql = dt.Rows[0]["Obis"].ToString();

                    id = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());


                    // 对OBIS进行操作，得到标识符
                    string[] s = sql.Split('.');
                    // Each dot-separated OBIS part becomes two upper-case hex digits, so
                    // "1.0.0.4.2.255" turns into "0100000402FF". A part above 255 or not a number
                    // makes Convert.ToByte throw, which leaves the handler after the finally block
                    // runs.
                    sql = "";
                    for (int j = 0; j < s.Length; j++)
                        sql += Convert.ToByte(s[j]).ToString("X2");

                    // 电表命令
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // The command is ClassID, hex OBIS and Attribute joined as text with no
                    // separators. For example, ClassID "0003", OBIS "0100000402FF" and Attribute
                    // "02" give "00030100000402FF02".
                    meter.MeterCmd = cmd;

                    // ---------- 发送命令 ----------
                    sql = meter.Read();


                    // An empty or null reply counts as a failure. The error is logged and the loop
                    // moves on to the next ticked item instead of stopping.
                    if (sql == "" || sql == null)
                    {
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // Only decoding and display are guarded here. A bad value shows a message box,
                    // and the loop continues with the next item.
                    try
                    {
                        switch (i)
                        {
                            case 0:
                                // Assigning NumericUpDown.Value throws when the number is outside
                                // the control's 1..50000 range, and Convert.ToUInt32 throws on
                                // negative or non-integer text. Both cases land in the catch below
                                // and leave the old value on screen.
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
                                // The raw integer is divided by ten for display, so 253 is shown
                                // as "25.3 °C". The decimal separator follows the current culture.
                                int temp = Convert.ToInt32(format.GetDetailData_DLMS(sql));
                                this.txtTemperature.Text = (temp / 10.0).ToString() + " " + "°C";
                                break;
                        }
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show(exp.Message);
                    }
                }
            }
            finally
            {
                //	复位电表
                meter.ResetMeter();

                // 关串口
                meter.CloseCom();

                // The cursor and busy are restored last, after the meter has been reset and the
                // port closed.
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Mirrors the read handler's setup, handshake and cleanup, but sends the values in the
        /// numeric boxes instead of reading into them.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            if (busy) return;
            // 从sys.cfg中读取公共串口参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string commNo = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint opsnum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));


            stop = false;

            // 生成协议类
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            // 电表地址
            string no = ini.ReadStrValue("Config", "MeterNo", "");

            // 主站地址
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");

            // 从站地址
            string meteradd = ini.ReadStrValue("Config", "MeterAddr", "");
            string psw = ini.ReadStrValue("Config", "Password", "");

            meter.SetCom(commNo, baud);
            meter.SetPara(priaddr.PadLeft(2, '0'), meteradd.PadLeft(2, '0'), no);

            // 建立通道
            meter.Password = psw;
            meter.HLSkey = null;

            // 设置串口延时参数
            meter.SleeppingTime = sleeppingTime;
            meter.WaittingTime = waittingTime;

            string err = "";

            // 格式化类
            FormatData format = new FormatData();

            // Same try/finally cleanup as the read handler, so every return below still resets the
            // meter and closes the port.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // 带安全认证握手
                if (!meter.ShakingHand(ref err))
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                else
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string cmd = string.Empty;
                string value = string.Empty;

                // 定义发送的数据命令
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;

                    // Only the four ratio items are written, in the same order as reading.
                    // Temperature has no write case, so it is read-only on this form. value holds
                    // the chosen box's decimal as text, such as "100".
                    switch (i)
                    {
                        case 0:
                            if (!ckCurrent1.Checked)
                                continue;

                            cmdid = 220000;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckCurrent1.Text + "......");
                            value = this.numCurrent1.Value.ToString();
                            break;
                        case 1:
                            if (!ckCurrent2.Checked)
                                continue;

                            cmdid = 220002;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckCurrent2.Text + "......");
                            value = this.numCurrent2.Value.ToString();
                            break;
                        case 2:
                            if (!ckVoltage1.Checked)
                                continue;

                            cmdid = 220001;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckVoltage1.Text + "......");
                            value = this.numVoltage1.Value.ToString();
                            break;
                        case 3:
                            if (!ckVoltage2.Checked)
                                continue;

                            cmdid = 220003;
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.ckVoltage2.Text + "......");
                            value = this.numVoltage2.Value.ToString();
                            break;
                        default:
                            break;
                    }

                    sql = string.Format("Select * From Command_UZ Where CmdID={0}", cmdid);


                    DataTable dt = database.GetTable(sql);



                    // 如果数据库中没有查到相关信息
                    if (dt.Rows.Count == 0)
                    {
                        // Same silent skip as in reading when the CmdID has no row.
                        continue;
                    }

                    // 初始化命令
                    int dtype;

                        // DataType decides how PackDlmsFormatData encodes value. A non-numeric
                        // DataType makes Convert.ToInt16 throw and ends the write after cleanup.
                        dtype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                        sql = dt.Rows[0]["Obis"].ToString();



                    // 对OBIS进行操作，得到标识符
                    string[] s = sql.Split('.');
                    sql = "";
                    for (int j = 0; j < s.Length; j++)
                        sql += Convert.ToByte(s[j]).ToString("X2");

                    // 电表命令
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN from the same row goes to WriteOrAction as a number. It, MeterCmd
                    // and WriteData are all set from this row before Write is called.
                    meter.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    meter.MeterCmd = cmd;
                    meter.WriteData = format.PackDlmsFormatData(value, dtype);

                    // ---------- 发送命令 ----------
                    bool ok = meter.Write();

                    // A failed write is logged and the loop continues with the next item, without
                    // retrying.
                    if (!ok)
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    else
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                //	复位电表
                meter.ResetMeter();

                // 关串口
                meter.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Builds configuration lines from the ticked ratio items without opening a port or
        /// handshaking, and it does not check busy. The button is hidden in the designer.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList data = new System.Collections.ArrayList();

                string sql = string.Empty;
                string cmd = string.Empty;
                string value = string.Empty;

                // The first line is "#" followed by the form's localized title.
                data.Add("#" + this.Text);
                string remark = "";

                // 定义发送的数据命令
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    // A set stop flag returns before CfgFile.Save, so nothing is saved.
                    if (stop)
                        return;
                    int cmdid = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckCurrent1.Checked)
                                continue;

                            cmdid = 220000;
                            value = this.numCurrent1.Value.ToString();
                            remark = ckCurrent1.Text;
                            break;
                        case 1:
                            if (!ckCurrent2.Checked)
                                continue;

                            cmdid = 220002;
                            value = this.numCurrent2.Value.ToString();
                            remark = ckCurrent2.Text;
                            break;
                        case 2:
                            if (!ckVoltage1.Checked)
                                continue;

                            cmdid = 220001;
                            value = this.numVoltage1.Value.ToString();
                            remark = ckVoltage1.Text;
                            break;
                        case 3:
                            if (!ckVoltage2.Checked)
                                continue;

                            cmdid = 220003;
                            value = this.numVoltage2.Value.ToString();
                            remark = ckVoltage2.Text;
                            break;
                        default:
                            break;
                    }

                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);

                    DataTable dt = database.GetTable(sql);



                    // 如果数据库中没有查到相关信息
                    if (dt.Rows.Count != 0)
                    {

                        // Same row lookup and command building as the write handler. Items without
                        // a Command_UZ row are left out of the export.
                        int dtype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString()); ;
                        sql = dt.Rows[0]["Obis"].ToString();

                        // 对OBIS进行操作，得到标识符
                        string[] s = sql.Split('.');
                        sql = "";
                        for (int j = 0; j < s.Length; j++)
                            sql += Convert.ToByte(s[j]).ToString("X2");

                        // 电表命令
                        cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                        int yn = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                        // Each exported line has the form "#*cmd*data*remark*yn". It carries the
                        // packed data a write would send, the item's localized label and the
                        // Write_YN value.
                        data.Add("#*" + cmd + "*" + format.PackDlmsFormatData(value, dtype) + "*" + remark + "*" + yn);
                    }

                }

                CfgFile cfgFile = new CfgFile();
                // Save receives the header plus one line per ticked item that has a Command_UZ
                // row, in loop order.
                cfgFile.Save(data);
            }
            finally
            {
                // No port is opened here, so restoring the cursor is the only cleanup.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Ticks or unticks the four ratio items together. The temperature box is left as it is, so
        /// Select all never includes the temperature read.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            this.ckCurrent1.Checked = ckAll.Checked;
            this.ckCurrent2.Checked = ckAll.Checked;            
            this.ckVoltage1.Checked = ckAll.Checked;
            this.ckVoltage2.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container when disposing; base.Dispose then releases the
            // form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.numVoltage2.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.numVoltage2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numVoltage2.Name = "numVoltage2";
            this.numVoltage2.Size = new System.Drawing.Size(85, 22);
            this.numVoltage2.TabIndex = 7;
            this.numVoltage2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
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
            this.numCurrent2.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.numCurrent2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCurrent2.Name = "numCurrent2";
            this.numCurrent2.Size = new System.Drawing.Size(85, 22);
            this.numCurrent2.TabIndex = 5;
            this.numCurrent2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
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
            this.numVoltage1.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.numVoltage1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numVoltage1.Name = "numVoltage1";
            this.numVoltage1.Size = new System.Drawing.Size(85, 22);
            this.numVoltage1.TabIndex = 3;
            this.numVoltage1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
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
            this.numCurrent1.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.numCurrent1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCurrent1.Name = "numCurrent1";
            this.numCurrent1.Size = new System.Drawing.Size(85, 22);
            this.numCurrent1.TabIndex = 1;
            this.numCurrent1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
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
        #endregion
    }
}
