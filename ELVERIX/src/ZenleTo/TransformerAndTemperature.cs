/*
 * Builds a Windows Forms panel that reads, writes and exports four transformer ratio values
 * (current and voltage, numerator and denominator) and reads an optional temperature value from a
 * meter over the DLMS protocol. Each action walks the ticked checkboxes in a fixed order and maps
 * each one to a command ID. It looks that ID up in the Command_UZ table to build the meter address
 * from the class ID, the OBIS code turned into hex, and the attribute. Serial and meter settings
 * come from sys.cfg beside the executable. Progress goes to the owning Main_ZenleTo log. The
 * shared stop flag is checked between steps.
 */
namespace ELVERIX.ZenleTo
{
    using Database;
    using IniFiles;
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Child form hosted by Main_ZenleTo. The constructor's flags decide whether the read and write
    /// buttons start enabled.
    /// </summary>
    public class TransformerAndTemperature : Form
    {
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private IContainer components = null;
        /// <summary>
        /// Resolves the resource keys used for captions and for the log text written by the read
        /// and write handlers.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Converts between form values and DLMS-encoded data, in both directions.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read or write. Every loop checks it after
        /// Application.DoEvents, so setting it while a loop runs makes the loop return at its next
        /// step.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_UZ rows that turn a command ID into a DataType, an OBIS code, a
        /// ClassID, an Attribute and a Write_YN flag.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled from the MeterKind entry of sys.cfg when the form loads; empty if the entry is
        /// missing.
        /// </summary>
        private string _metertype = "";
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
        /// <summary>
        /// Owning window, used here only as the log sink through WriteLogInRichedit.
        /// </summary>
        private Main_ZenleTo main;

        /// <summary>
        /// InitializeComponent must run first, because the button fields are only created there.
        /// The button enable states set here are the starting states for the read and write
        /// buttons.
        /// </summary>
        public TransformerAndTemperature(Main_ZenleTo m, bool canread, bool canwrite)
        {
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Builds a list of text lines from the ticked ratio boxes, without talking to the meter,
        /// and hands it to CfgFile.Save. The first line is "#" followed by the form caption.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList contents = new ArrayList();
                string str = string.Empty;
                string str2 = string.Empty;
                string str3 = string.Empty;
                contents.Add("#" + this.Text);
                string name = "";
                // Covers only the four ratio values; the temperature entry has no case here. An
                // unticked box skips to the next kind through continue, so no database query is
                // made for it.
                for (int kind = 0; kind < 4; kind++)
                {
                    // Pumps the message queue so the UI stays responsive. If stop is set, the
                    // method returns and the finally block still restores the cursor.
                    Application.DoEvents();
                    if (this.stop)
                    {
                        return;
                    }
                    uint num3 = 0;
                    switch (kind)
                    {
                        case 0:
                            if (!this.ckCurrent1.Checked)
                            {
                                continue;
                            }
                            num3 = 220000;
                            str3 = this.numCurrent1.Value.ToString();
                            name = this.ckCurrent1.Text;
                            break;

                        case 1:
                            if (!this.ckCurrent2.Checked)
                            {
                                continue;
                            }
                            num3 = 220002;
                            str3 = this.numCurrent2.Value.ToString();
                            name = this.ckCurrent2.Text;
                            break;

                        case 2:
                            if (!this.ckVoltage1.Checked)
                            {
                                continue;
                            }
                            num3 = 220001;
                            str3 = this.numVoltage1.Value.ToString();
                            name = this.ckVoltage1.Text;
                            break;

                        case 3:
                            if (!this.ckVoltage2.Checked)
                            {
                                continue;
                            }
                            num3 = 220003;
                            str3 = this.numVoltage2.Value.ToString();
                            name = this.ckVoltage2.Text;
                            break;
                    }
                    // Fetches the definition row for this value's command ID. If nothing matches,
                    // no line is written for it.
                    str = "Select * From Command_UZ Where CmdID={0}";
                    str = string.Format(str, num3);
                    DataTable table = this.database.GetTable(str);
                    if (table.Rows.Count != 0)
                    {
                        // DataType tells PackDlmsFormatData how to encode the spinner's decimal
                        // text.
                        short num6 = Convert.ToInt16(table.Rows[0]["DataType"].ToString());
                        str = table.Rows[0]["Obis"].ToString();
                        char[] separator = new char[] { '.' };
                        string[] strArray = str.Split(separator);
                        str = "";
                        // Each dot-separated OBIS part must parse as a byte (0..255) and is
                        // written as two hex digits. For example, "1.0.96.1.0.255" becomes
                        // "0100600100FF". A part outside that range makes Convert.ToByte throw,
                        // which ends the export without saving anything.
                        for (int i = 0; i < strArray.Length; i++)
                        {
                            str = str + Convert.ToByte(strArray[i]).ToString("X2");
                        }
                        // The address is the plain concatenation ClassID + hex OBIS + Attribute.
                        // For example, "1", "0100600100FF" and "2" give "10100600100FF2". The read
                        // and write handlers build the same string.
                        str2 = table.Rows[0]["ClassID"].ToString() + str + table.Rows[0]["Attribute"].ToString();
                        short num8 = Convert.ToInt16(table.Rows[0]["Write_YN"].ToString());
                        str3 = this.format.PackDlmsFormatData(str3, num6);
                        ArrayList list2 = contents;
                        // Line layout is "#*address*packedValue*label*Write_YN". The label is the
                        // checkbox caption, so it follows the current UI language.
                        string[] textArray2 = new string[] { "#*", str2, "*", str3, "*", name, "*", num8.ToString() };
                        list2.Add(string.Concat(textArray2));
                    }
                }
                CfgFile file = new CfgFile();
                file.Save(contents);
            }
            finally
            {
                // Restores the cursor on every exit path, including an early return on stop and an
                // exception.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens a DLMS session, reads each ticked value in turn and puts it into its control. The
        /// serial port and the meter session are always released in the finally block.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles file = new IniFiles();
            // Missing keys fall back to the defaults given: COM1, 1200 baud, a 200 sleep time, a
            // 1500 wait time and primary address 17.
            file.IniFileName = Application.StartupPath + @"\sys.cfg";
            string strCom = file.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int timeOut = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            uint num5 = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));
            string meterNo = file.ReadStrValue("Config", "MeterNo", "");
            string priAddr = file.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = file.ReadStrValue("Config", "MeterAddr", "");
            string password = file.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, baudrate);
            // Both addresses are left-padded to two characters. For example, "7" becomes "07" and
            // an empty MeterAddr becomes "00".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = timeOut;
            string msg = "";
            try
            {
                this.btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                this.main.WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                // When the handshake fails, no value is read. The error is logged, a dialog is
                // shown, and the finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref msg))
                {
                    this.main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(msg));
                }
                else
                {
                    this.main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string str6 = string.Empty;
                    string str7 = string.Empty;
                    // Five steps: the four ratios in the order current 1, current 2, voltage 1,
                    // voltage 2, then temperature. Case i here must match case i in the value
                    // switch below.
                    for (int i = 0; i < 5; i++)
                    {
                        Application.DoEvents();
                        if (this.stop)
                        {
                            // Returning inside try still runs the finally block, so the session is
                            // closed and the button re-enabled.
                            return;
                        }
                        uint num8 = 0;
                        switch (i)
                        {
                            case 0:
                                if (!this.ckCurrent1.Checked)
                                {
                                    continue;
                                }
                                num8 = 220000;
                                this.main.WriteLogInRichedit(Color.Black, this.ckCurrent1.Text + "......");
                                break;

                            case 1:
                                if (!this.ckCurrent2.Checked)
                                {
                                    continue;
                                }
                                num8 = 220002;
                                this.main.WriteLogInRichedit(Color.Black, this.ckCurrent2.Text + "......");
                                break;

                            case 2:
                                if (!this.ckVoltage1.Checked)
                                {
                                    continue;
                                }
                                num8 = 220001;
                                this.main.WriteLogInRichedit(Color.Black, this.ckVoltage1.Text + "......");
                                break;

                            case 3:
                                if (!this.ckVoltage2.Checked)
                                {
                                    continue;
                                }
                                num8 = 220003;
                                this.main.WriteLogInRichedit(Color.Black, this.ckVoltage2.Text + "......");
                                break;

                            case 4:
                                if (!this.ckTemperature.Checked)
                                {
                                    continue;
                                }
                                num8 = 220004;
                                this.main.WriteLogInRichedit(Color.Black, this.ckTemperature.Text + "......");
                                break;
                        }
                        int num2;
                        str6 = "Select * From Command_UZ Where CmdID={0}";
                        str6 = string.Format(str6, num8);
                        DataTable table2 = this.database.GetTable(str6);
                        // If the command ID has no Command_UZ row, the step is skipped silently,
                        // after its label has already been logged.
                        if (table2.Rows.Count == 0)
                        {
                            continue;
                        }
                        str6 = table2.Rows[0]["Obis"].ToString();
                        char[] chArray2 = new char[] { '.' };
                        string[] strArray2 = str6.Split(chArray2);
                        str6 = "";
                        for (num2 = 0; num2 < strArray2.Length; num2++)
                        {
                            str6 = str6 + Convert.ToByte(strArray2[num2]).ToString("X2");
                        }
                        str7 = table2.Rows[0]["ClassID"].ToString() + str6 + table2.Rows[0]["Attribute"].ToString();
                        // MeterCmd must be set before Read, because Read uses the address set
                        // here.
                        protocol.MeterCmd = str7;
                        str6 = protocol.Read();
                        // An empty or null reply counts as a failed read. The control keeps its
                        // old value and ReturnErrorInfo is logged.
                        if ((str6 == "") || (str6 == null))
                        {
                            this.main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        }
                        else
                        {
                            this.main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                            // The decoded reply goes into the matching control. Spinner values
                            // must stay within Minimum..Maximum (1..50000).
                            try
                            {
                            switch (i)
                            {
                                case 0:
                                    this.numCurrent1.Value = Convert.ToUInt32(this.format.GetDetailData_DLMS(str6));
                                    break;

                                case 1:
                                    this.numCurrent2.Value = Convert.ToUInt32(this.format.GetDetailData_DLMS(str6));
                                    break;

                                case 2:
                                    this.numVoltage1.Value = Convert.ToUInt32(this.format.GetDetailData_DLMS(str6));
                                    break;

                                case 3:
                                    this.numVoltage2.Value = Convert.ToUInt32(this.format.GetDetailData_DLMS(str6));
                                    break;

                                case 4:
                                    // The raw value is in tenths of a degree. For example, 235 is
                                    // shown as "23.5 °C".
                                    num2 = Convert.ToInt32(this.format.GetDetailData_DLMS(str6));
                                    this.txtTemperature.Text = ((((double)num2) / 10.0)).ToString() + " °C";
                                    break;
                            }
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                this.main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "\r");
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs after a success, a failed handshake or an early return. The meter is reset
                // before the port is closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the read handler, but sends each ticked ratio spinner's value to the meter. The
        /// session setup from sys.cfg and the cleanup in finally are the same.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            string str6;
            IniFiles file = new IniFiles();
            file.IniFileName = Application.StartupPath + @"\sys.cfg";
            string strCom = file.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(file.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(file.ReadStrValue("COM", "SleeppingTime", "200"));
            int timeOut = Convert.ToInt32(file.ReadStrValue("COM", "WaittingTime", "1500"));
            uint num4 = Convert.ToUInt32(file.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(file.ReadStrValue("COM", "RS485", "False"));
            string meterNo = file.ReadStrValue("Config", "MeterNo", "");
            string priAddr = file.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = file.ReadStrValue("Config", "MeterAddr", "");
            string password = file.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, baudrate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = timeOut;
            string msg = "";
            try
            {
                this.btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                this.main.WriteLogInRichedit(Color.Black, "\r" + this.lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref msg))
                {
                    this.main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    this.dlg.ErrorDlg(this.lang.GetLanguage(msg));
                }
                else
                {
                    this.main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                    string str5 = string.Empty;
                    string str7 = string.Empty;
                    string str8 = string.Empty;
                    // Four steps only; the temperature value is never written.
                    for (int i = 0; i < 4; i++)
                    {
                        Application.DoEvents();
                        if (this.stop)
                        {
                            return;
                        }
                        uint num7 = 0;
                        switch (i)
                        {
                            case 0:
                                if (!this.ckCurrent1.Checked)
                                {
                                    continue;
                                }
                                num7 = 220000;
                                this.main.WriteLogInRichedit(Color.Black, this.ckCurrent1.Text + "......");
                                // The value is taken as text before the table lookup, then encoded
                                // further down according to that row's DataType.
                                str8 = this.numCurrent1.Value.ToString();
                                break;

                            case 1:
                                if (!this.ckCurrent2.Checked)
                                {
                                    continue;
                                }
                                num7 = 220002;
                                this.main.WriteLogInRichedit(Color.Black, this.ckCurrent2.Text + "......");
                                str8 = this.numCurrent2.Value.ToString();
                                break;

                            case 2:
                                if (!this.ckVoltage1.Checked)
                                {
                                    continue;
                                }
                                num7 = 220001;
                                this.main.WriteLogInRichedit(Color.Black, this.ckVoltage1.Text + "......");
                                str8 = this.numVoltage1.Value.ToString();
                                break;

                            case 3:
                                if (!this.ckVoltage2.Checked)
                                {
                                    continue;
                                }
                                num7 = 220003;
                                this.main.WriteLogInRichedit(Color.Black, this.ckVoltage2.Text + "......");
                                str8 = this.numVoltage2.Value.ToString();
                                break;
                        }
                        str5 = "Select * From Command_UZ Where CmdID={0}";
                        str5 = string.Format(str5, num7);
                        DataTable table2 = this.database.GetTable(str5);
                        if (table2.Rows.Count == 0)
                        {
                            continue;
                        }
                        short dataType = Convert.ToInt16(table2.Rows[0]["DataType"].ToString());
                        str5 = table2.Rows[0]["Obis"].ToString();
                        char[] chArray2 = new char[] { '.' };
                        string[] strArray2 = str5.Split(chArray2);
                        str5 = "";
                        for (int j = 0; j < strArray2.Length; j++)
                        {
                            str5 = str5 + Convert.ToByte(strArray2[j]).ToString("X2");
                        }
                        str6 = table2.Rows[0]["ClassID"].ToString() + str5 + table2.Rows[0]["Attribute"].ToString();
                        // Write_YN from the table row is passed as WriteOrAction, so the table
                        // decides how the request is sent for each value.
                        protocol.WriteOrAction = Convert.ToInt16(table2.Rows[0]["Write_YN"].ToString());
                        protocol.MeterCmd = str6;
                        // Encoded the same way as in the export, so an exported line and a write
                        // request carry the same value bytes.
                        protocol.WriteData = this.format.PackDlmsFormatData(str8, dataType);
                        // A failed write is logged and the loop continues, so the other values are
                        // still attempted.
                        if (!protocol.Write())
                        {
                            this.main.WriteLogInRichedit(Color.Red, this.lang.GetLanguage("Failure") + "(" + this.lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        }
                        else
                        {
                            this.main.WriteLogInRichedit(Color.Black, this.lang.GetLanguage("Success") + "\r");
                        }
                    }
                }
            }
            finally
            {
                // Always resets the meter, closes the port and re-enables the write button,
                // whatever the outcome of the loop.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Copies the select-all state to the four ratio boxes only. Ticking a single box
        /// afterwards does not change ckAll.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            this.ckCurrent1.Checked = this.ckAll.Checked;
            this.ckCurrent2.Checked = this.ckAll.Checked;
            this.ckVoltage1.Checked = this.ckAll.Checked;
            this.ckVoltage2.Checked = this.ckAll.Checked;
        }

        /// <summary>
        /// Standard form disposal; components holds any designer-created container items.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the designer captions with localised text. It runs on Load, so export lines and
        /// log entries use these translated captions.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("Transformer");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
            this.ckAll.Text = this.lang.GetLanguage("SelectAll");
            this.ckCurrent1.Text = this.lang.GetLanguage("CmdUZ220000");
            this.ckCurrent2.Text = this.lang.GetLanguage("CmdUZ220002");
            this.ckVoltage1.Text = this.lang.GetLanguage("CmdUZ220001");
            this.ckVoltage2.Text = this.lang.GetLanguage("CmdUZ220003");
            this.groupBox1.Text = this.lang.GetLanguage("TransformerRatio");
        }

        /// <summary>
        /// Designer layout. The three temperature and export controls start hidden. All four
        /// spinners allow 1..50000 and start at 1. Buttons and ckAll are wired to their handlers
        /// here, and Load is wired to MDPara_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new CheckBox();
            this.gbMeterPara = new GroupBox();
            this.txtTemperature = new TextBox();
            this.groupBox1 = new GroupBox();
            this.numVoltage2 = new NumericUpDown();
            this.ckVoltage2 = new CheckBox();
            this.numCurrent2 = new NumericUpDown();
            this.ckCurrent2 = new CheckBox();
            this.numVoltage1 = new NumericUpDown();
            this.ckVoltage1 = new CheckBox();
            this.numCurrent1 = new NumericUpDown();
            this.ckCurrent1 = new CheckBox();
            this.ckTemperature = new CheckBox();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.btnExportCfg = new Button();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.gbMeterPara.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.numVoltage2.BeginInit();
            this.numCurrent2.BeginInit();
            this.numVoltage1.BeginInit();
            this.numCurrent1.BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new Font("Calibri", 9f, FontStyle.Bold);
            this.ckAll.ForeColor = Color.Black;
            this.ckAll.Location = new Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new Size(71, 18);
            this.ckAll.TabIndex = 0x55;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
            this.gbMeterPara.Controls.Add(this.txtTemperature);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckTemperature);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = DockStyle.Fill;
            this.gbMeterPara.Location = new Point(0, 0x2b);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new Size(0x26b, 0x192);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.txtTemperature.Location = new Point(0xd6, 0xd0);
            this.txtTemperature.Name = "txtTemperature";
            this.txtTemperature.ReadOnly = true;
            this.txtTemperature.Size = new Size(0x58, 0x16);
            this.txtTemperature.TabIndex = 0x58;
            this.txtTemperature.Visible = false;
            this.groupBox1.Controls.Add(this.numVoltage2);
            this.groupBox1.Controls.Add(this.ckVoltage2);
            this.groupBox1.Controls.Add(this.numCurrent2);
            this.groupBox1.Controls.Add(this.ckCurrent2);
            this.groupBox1.Controls.Add(this.numVoltage1);
            this.groupBox1.Controls.Add(this.ckVoltage1);
            this.groupBox1.Controls.Add(this.numCurrent1);
            this.groupBox1.Controls.Add(this.ckCurrent1);
            this.groupBox1.Location = new Point(0x23, 0x25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x13f, 0x99);
            this.groupBox1.TabIndex = 0x57;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Transformer ratio";
            this.numVoltage2.Location = new Point(0xc7, 0x71);
            this.numVoltage2.Maximum = new decimal(new int[] { 0xc350, 0, 0, 0 });
            this.numVoltage2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltage2.Name = "numVoltage2";
            this.numVoltage2.Size = new Size(0x55, 0x16);
            this.numVoltage2.TabIndex = 7;
            this.numVoltage2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.ckVoltage2.AutoSize = true;
            this.ckVoltage2.Location = new Point(0x10, 0x73);
            this.ckVoltage2.Name = "ckVoltage2";
            this.ckVoltage2.Size = new Size(0x95, 0x12);
            this.ckVoltage2.TabIndex = 6;
            this.ckVoltage2.Text = "Voltage (denominator)";
            this.ckVoltage2.UseVisualStyleBackColor = true;
            this.numCurrent2.Location = new Point(0xc7, 0x39);
            this.numCurrent2.Maximum = new decimal(new int[] { 0xc350, 0, 0, 0 });
            this.numCurrent2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrent2.Name = "numCurrent2";
            this.numCurrent2.Size = new Size(0x55, 0x16);
            this.numCurrent2.TabIndex = 5;
            this.numCurrent2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.ckCurrent2.AutoSize = true;
            this.ckCurrent2.Location = new Point(0x10, 0x3b);
            this.ckCurrent2.Name = "ckCurrent2";
            this.ckCurrent2.Size = new Size(0x96, 0x12);
            this.ckCurrent2.TabIndex = 4;
            this.ckCurrent2.Text = "Current (denominator) ";
            this.ckCurrent2.UseVisualStyleBackColor = true;
            this.numVoltage1.Location = new Point(0xc7, 0x55);
            this.numVoltage1.Maximum = new decimal(new int[] { 0xc350, 0, 0, 0 });
            this.numVoltage1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numVoltage1.Name = "numVoltage1";
            this.numVoltage1.Size = new Size(0x55, 0x16);
            this.numVoltage1.TabIndex = 3;
            this.numVoltage1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.ckVoltage1.AutoSize = true;
            this.ckVoltage1.Location = new Point(0x10, 0x57);
            this.ckVoltage1.Name = "ckVoltage1";
            this.ckVoltage1.Size = new Size(0x87, 0x12);
            this.ckVoltage1.TabIndex = 2;
            this.ckVoltage1.Text = "Voltage (numerator)";
            this.ckVoltage1.UseVisualStyleBackColor = true;
            this.numCurrent1.Location = new Point(0xc7, 0x1d);
            this.numCurrent1.Maximum = new decimal(new int[] { 0xc350, 0, 0, 0 });
            this.numCurrent1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCurrent1.Name = "numCurrent1";
            this.numCurrent1.Size = new Size(0x55, 0x16);
            this.numCurrent1.TabIndex = 1;
            this.numCurrent1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.ckCurrent1.AutoSize = true;
            this.ckCurrent1.Location = new Point(0x10, 0x1f);
            this.ckCurrent1.Name = "ckCurrent1";
            this.ckCurrent1.Size = new Size(0x88, 0x12);
            this.ckCurrent1.TabIndex = 0;
            this.ckCurrent1.Text = "Current (numerator) ";
            this.ckCurrent1.UseVisualStyleBackColor = true;
            this.ckTemperature.AutoSize = true;
            this.ckTemperature.Location = new Point(0x33, 210);
            this.ckTemperature.Name = "ckTemperature";
            this.ckTemperature.Size = new Size(0x5f, 0x12);
            this.ckTemperature.TabIndex = 0x56;
            this.ckTemperature.Text = "Temperature";
            this.ckTemperature.UseVisualStyleBackColor = true;
            this.ckTemperature.Visible = false;
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x26b, 0x1bd);
            this.panel1.TabIndex = 3;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x26b, 0x2b);
            this.panel2.TabIndex = 0;
            this.btnExportCfg.Image = ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(0xd9, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(0x61, 30);
            this.btnExportCfg.TabIndex = 0x53;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            this.btnWriteMeter.Image = ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(0x72, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(0x61, 30);
            this.btnWriteMeter.TabIndex = 0x1f;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            this.btnReadMeter.Image = ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(0x61, 30);
            this.btnReadMeter.TabIndex = 0x18;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            base.AutoScaleDimensions = new SizeF(6f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x26b, 0x1bd);
            base.Controls.Add(this.panel1);
            base.Font = new Font("Calibri", 9f);
            base.Name = "TransformerAndTemperature";
            this.Text = "Transformer Ratio and Temperature";
            base.Load += new EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.numVoltage2.EndInit();
            this.numCurrent2.EndInit();
            this.numVoltage1.EndInit();
            this.numCurrent1.EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Runs once when the form is shown: localises the captions, then reads the meter kind from
        /// sys.cfg.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
            IniFiles file = new IniFiles();
            file.IniFileName = Application.StartupPath + @"\sys.cfg";
            // Falls back to an empty string when MeterKind is not present in the Config section.
            this._metertype = file.ReadStrValue("Config", "MeterKind", "");
            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
        }
    }
}
