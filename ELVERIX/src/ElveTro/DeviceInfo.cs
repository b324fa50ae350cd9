/*
 * Reads identification and rating values from a meter over a serial DLMS link, writes a small set
 * of settings back, and can export those settings as configuration lines. The read and write
 * handlers each load port settings and addresses from sys.cfg, set up a Protocol object and
 * perform a handshake. They then walk a fixed index k through a switch that maps each checked box
 * to a CmdID. Each CmdID is looked up in the Command_UZ table, whose ClassID, Obis and Attribute
 * columns are joined into the meter command string. Reads decode the reply into the matching
 * control, while writes and exports encode control values using the row's DataType. The busy and
 * stop flags are shared by the handlers, and log lines go to the owning Main_ElveTro window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using IniFiles;

namespace ELVERIX.ElveTro
{
    public class DeviceInfo : Form
    {
        private IContainer components = null;

        /// <summary>
        /// Master checkbox. Changing it copies its state to every visible checkbox in gbMeterPara,
        /// including itself.
        /// </summary>
        private CheckBox ckAll;

        /// <summary>
        /// Container whose Controls collection ckAll_CheckedChanged scans. A checkbox placed
        /// outside it is not affected by Select all.
        /// </summary>
        private GroupBox gbMeterPara;

        private Button btnReadMeter;

        private Panel panel1;

        private Panel panel2;

        private Button btnWriteMeter;

        private Button btnExportCfg;

        private CheckBox ckDeviceName;

        private TextBox txtDeviceName;

        private TextBox txtComSerialNumber;

        private CheckBox ckComSerialNumber;

        private TextBox txtSimCardNumber;

        private CheckBox ckSimCardNumber;

        private TextBox txtEquipmentIdentifier;

        private CheckBox ckEquipmentIdentifier;

        private TextBox txtSerialNumber;

        private CheckBox ckSerialNumber;

        private Label label1;

        /// <summary>
        /// Value for CmdID 100011. A read sets it from the reply, and a write sends its value as a
        /// decimal string, such as "180" for the designer default.
        /// </summary>
        private NumericUpDown numResetTime;

        private CheckBox ckResetTime;

        private TextBox txtGprsNumber;

        private CheckBox ckGprsNumber;

        private TextBox txtModuleVersion;

        private CheckBox ckModuleVersion;

        private TextBox txtComFactorySericalNumber;

        private CheckBox ckComFactorySericalNumber;

        private TextBox txtMeterFirmware;

        private CheckBox ckMeterFirmware;

        private TextBox txtMeterYear;

        private CheckBox ckMeterYear;

        private TextBox txtManufacturerName;

        private CheckBox ckManufacturerName;

        private TextBox txtConstant_reactive;

        private CheckBox ckConstant_reactive;

        private TextBox txtConstant_active;

        private CheckBox ckConstant_active;

        private TextBox txtAccountingPointData;

        private CheckBox ckAccountingPointData;

        private TextBox txtSPODESVersion;

        private CheckBox ckSPODESVersion;

        /// <summary>
        /// Value for CmdID 100022. The designer range is 17 to 999999, and any value a read assigns
        /// must fall in that range or the NumericUpDown setter throws.
        /// </summary>
        private NumericUpDown numDeviceAddress;

        private CheckBox ckDeviceAddress;

        private TextBox txtMeterFWInFactory;

        private CheckBox ckMeterFWInFactory;

        private Label label5;

        private Label label4;

        private Label label3;

        private Label label2;

        private TextBox txtMaximumCurrent;

        private CheckBox ckMaximumCurrent;

        private TextBox txtNominalFrequency;

        private CheckBox ckNominalFrequency;

        private TextBox txtNominalCurrent;

        private CheckBox ckNominalCurrent;

        private TextBox txtNominalVoltage;

        private CheckBox ckNominalVoltage;

        private Label label6;

        private CheckBox ckConfirmedSupplyVoltage;

        /// <summary>
        /// Has two decimal places and a maximum of 600. It is sent to the meter as an integer in
        /// hundredths, so 220.00 goes out as 22000, which fits the ushort cast used by write and
        /// export.
        /// </summary>
        private NumericUpDown numConfirmedSupplyVoltage;

        /// <summary>
        /// Translation source for captions, log text and error messages. GetLanguage is called with
        /// both fixed keys and error codes returned by the protocol.
        /// </summary>
        private Language lang = new Language();

        private FormatData format = new FormatData();

        /// <summary>
        /// Shows the modal error box when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Held as a plain Form, but every log call casts it to Main_ElveTro, so the constructor
        /// only accepts that type.
        /// </summary>
        private Form main = null;

        /// <summary>
        /// Checked once per loop iteration after DoEvents. When it is true, the current read, write
        /// or export returns early. Read and write reset it to false before starting.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Re-entry guard. DoEvents inside the loops lets further clicks run, so a second Read or
        /// Write click while one is active returns at once instead of opening the port again.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// Created with DatabaseFunc.Kind. It is queried once for each checked item to fetch that
        /// item's Command_UZ row.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        private string _metertype = "";

        /// <summary>
        /// Holds two items added in Load. Index 0 is the enable text and index 1 the disable text,
        /// and read, write and export all rely on that order.
        /// </summary>
        private ComboBox cbReactive_pulse_output;

        private CheckBox ck_Disable_second_pulse;

        private CheckBox ck_Enable_second_pulse;

        private CheckBox ckReactive_pulse_output;
        
        /// <summary>
        /// The owner must be a Main_ElveTro, because every log line is written by casting main to
        /// that type. canread and canwrite only set whether the two buttons start enabled.
        /// </summary>
        public DeviceInfo(Main_ElveTro m,bool canread,bool canwrite)
        {
            // Must run first, because the buttons enabled on the next lines are created inside
            // InitializeComponent.
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the designer added components that need disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the designer captions with translated text. Most checkbox keys are "CmdUZ"
        /// followed by the CmdID that the loops use for the same box, for example CmdUZ100001 for
        /// CmdID 100001. The translated caption is what appears in the log and in exported names.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnExportCfg.Text = lang.GetLanguage("Export");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("SelectAll");
            // Device name uses the same key pattern, so the key matches the CmdID 100001 used in
            // the read loop.
            this.ckDeviceName.Text = lang.GetLanguage("CmdUZ100001");           
            this.ckSerialNumber.Text = lang.GetLanguage("CmdUZ100002");
            this.ckEquipmentIdentifier.Text = lang.GetLanguage("CmdUZ100003");
            this.ckSimCardNumber.Text = lang.GetLanguage("CmdUZ100004");
            this.ckComSerialNumber.Text = lang.GetLanguage("CmdUZ100006");
            this.ckComFactorySericalNumber.Text = lang.GetLanguage("CmdUZ100007");
            this.ckModuleVersion.Text = lang.GetLanguage("CmdUZ100008");
            this.ckGprsNumber.Text = lang.GetLanguage("CmdUZ100009");
            this.ckResetTime.Text = lang.GetLanguage("CmdUZ100011");
            this.ckMeterFirmware.Text = lang.GetLanguage("CmdUZ100014");
            this.ckManufacturerName.Text = lang.GetLanguage("CmdUZ100015");
            this.ckMeterYear.Text = lang.GetLanguage("CmdUZ100016");
            this.ckSPODESVersion.Text = lang.GetLanguage("CmdUZ100017");
            this.ckAccountingPointData.Text = lang.GetLanguage("CmdUZ100018");
            this.ckConstant_active.Text = lang.GetLanguage("CmdUZ100019");
            this.ckConstant_reactive.Text = lang.GetLanguage("CmdUZ100020");
            this.ckDeviceAddress.Text = lang.GetLanguage("CmdUZ100022");
            this.ckMeterFWInFactory.Text = lang.GetLanguage("CmdUZ100023");
            this.ckNominalVoltage.Text = lang.GetLanguage("CmdUZ300037");
            this.ckNominalCurrent.Text = lang.GetLanguage("CmdUZ300038");
            this.ckNominalFrequency.Text = lang.GetLanguage("CmdUZ300039");
            this.ckMaximumCurrent.Text = lang.GetLanguage("CmdUZ300040");
            // Confirmed supply voltage is translated under key CmdUZ100024, the same CmdID used
            // for it in read, write and export.
            this.ckConfirmedSupplyVoltage.Text = lang.GetLanguage("CmdUZ100024");
            this.ckReactive_pulse_output.Text = lang.GetLanguage("CmdUZ110021");
            this.ck_Enable_second_pulse.Text = lang.GetLanguage("CmdUZ110022");
            this.ck_Disable_second_pulse.Text = lang.GetLanguage("CmdUZ110023");
        }
        /// <summary>
        /// Runs on the form's Load event, which is wired in InitializeComponent. Captions are
        /// translated before the combo box is filled.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            this.GetLocalLanguage();
           
            // Item order is significant. Index 0 (Enable) is written as "85", and index 1 is
            // chosen when the meter reports "0".
            this.cbReactive_pulse_output.Items.Add(lang.GetLanguage("Enable"));
            this.cbReactive_pulse_output.Items.Add(lang.GetLanguage("Disnable"));
            // Starts on Enable, so a write or export without a prior read sends the enable value.
            this.cbReactive_pulse_output.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads every checked item in the fixed order of k. Each item is logged, queried and
        /// decoded on its own, so one failed item only logs a failure and the loop moves on. The
        /// port is closed in the finally block on every exit path, including a failed handshake, a
        /// stop request or an exception.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Returns silently while another read or write holds the port.
            if (busy) return;
            //sysini
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the application folder, and each missing key falls
            // back to the default shown. A non-numeric BaudRate or timing value throws here,
            // before busy is set or the port is touched.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint times = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            //read
            this.stop = false;
            // A new DLMS protocol object is built on every click, so no session state carries over
            // between reads.
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(com, baudRate);
            // Both addresses are left-padded to at least two digits, so a PriAddr of "5" becomes
            // "05" while "17" stays unchanged. Longer values are not trimmed.
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            pro.Password = password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;
            string errorInfo = "";

            FormatData format = new FormatData();

            try
            {
                // Set inside the try so that the finally block always clears it again.
                busy = true;
                Cursor = Cursors.WaitCursor;
                ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the failure is both logged and shown in a dialog, and
                // the return still runs the finally block, which resets the meter and closes the
                // port.
                if (!pro.ShakingHand(ref errorInfo))
                {
                    ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorInfo));
                    return;
                }
                ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmdInfo = string.Empty;
                string cmdPostion = string.Empty;
                // The 24 indexes drive two switches: the first maps k to a checkbox and CmdID, and
                // the second, after the reply, maps the same k to the control to fill. Adding an
                // item means adding matching cases to both.
                for (int k = 0; k < 24; k++)
                {
                    // Pumps messages so the log and cursor refresh during slow serial exchanges.
                    // This is also why the busy guard is needed.
                    Application.DoEvents();
                    if (stop)
                        return;

                    int CmdID = 0;
                    switch (k)
                    {
                        case 0:
                            // A continue inside the switch advances the for loop, so unchecked
                            // items send nothing and produce no log line.
                            if (!this.ckDeviceName.Checked) continue;
                            CmdID = 100001;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckDeviceName.Text + "......");
                            break;
                        case 1:
                            if (!this.ckSerialNumber.Checked) continue;
                            CmdID = 100002;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckSerialNumber.Text + "......");
                            break;
                        case 2:
                            if (!this.ckEquipmentIdentifier.Checked) continue;
                            CmdID = 100003;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckEquipmentIdentifier.Text + "......");
                            break;
                        case 3:
                            if (!this.ckSimCardNumber.Checked) continue;
                            CmdID = 100004;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckSimCardNumber.Text + "......");
                            break;
                        case 4:
                            if (!this.ckComSerialNumber.Checked) continue;
                            CmdID = 100006;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckComSerialNumber.Text + "......");
                            break;
                        case 5:
                            if (!this.ckComFactorySericalNumber.Checked) continue;
                            CmdID = 100007;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckComFactorySericalNumber.Text + "......");
                            break;
                        case 6:
                            if (!this.ckModuleVersion.Checked) continue;
                            CmdID = 100008;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckModuleVersion.Text + "......");
                            break;
                        case 7:
                            if (!this.ckGprsNumber.Checked) continue;
                            CmdID = 100009;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckGprsNumber.Text + "......");
                            break;
                        case 8:
                            if (!this.ckResetTime.Checked) continue;
                            CmdID = 100011;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckResetTime.Text + "......");
                            break;
                        case 9:
                            if (!this.ckMeterFirmware.Checked) continue;
                            CmdID = 100014;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckMeterFirmware.Text + "......");
                            break;
                        case 10:
                            if (!this.ckManufacturerName.Checked) continue;
                            CmdID = 100015;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckManufacturerName.Text + "......");
                            break;
                        case 11:
                            if (!this.ckMeterYear.Checked) continue;
                            CmdID = 100016;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckMeterYear.Text + "......");
                            break;
                        case 12:
                            if (!this.ckSPODESVersion.Checked) continue;
                            CmdID = 100017;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckSPODESVersion.Text + "......");
                            break;
                        case 13:
                            if (!this.ckAccountingPointData.Checked) continue;
                            CmdID = 100018;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckAccountingPointData.Text + "......");
                            break;
                        case 14:
                            if (!this.ckConstant_active.Checked) continue;
                            CmdID = 100019;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckConstant_active.Text + "......");
                            break;
                        case 15:
                            if (!this.ckConstant_reactive.Checked) continue;
                            CmdID = 100020;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckConstant_reactive.Text + "......");
                            break;
                        case 16:
                            if (!this.ckDeviceAddress.Checked) continue;
                            CmdID = 100022;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckDeviceAddress.Text + "......");
                            break;
                        case 17:
                            if (!this.ckMeterFWInFactory.Checked) continue;
                            CmdID = 100023;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckMeterFWInFactory.Text + "......");
                            break;
                        case 18:
                            if (!this.ckNominalVoltage.Checked) continue;
                            CmdID = 300037;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckNominalVoltage.Text + "......");
                            break;
                        case 19:
                            if (!this.ckNominalCurrent.Checked) continue;
                            CmdID = 300038;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckNominalCurrent.Text + "......");
                            break;
                        case 20:
                            if (!this.ckNominalFrequency.Checked) continue;
                            CmdID = 300039;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckNominalFrequency.Text + "......");
                            break;
                        case 21:
                            if (!this.ckMaximumCurrent.Checked) continue;
                            CmdID = 300040;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckMaximumCurrent.Text + "......");
                            break;
                        case 22:
                            if (!this.ckConfirmedSupplyVoltage.Checked) continue;
                            CmdID = 100024;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckConfirmedSupplyVoltage.Text + "......");
                            break;
                        case 23:
                            if (!this.ckReactive_pulse_output.Checked) continue;
                            CmdID = 110021;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckReactive_pulse_output.Text + "......");
                            break;
                    }
                    // CmdID is an int, so the query is built from digits only. If an ID has no
                    // row, the item is skipped without a log entry and its "......" line stays
                    // open.
                    cmdInfo = @"Select * From Command_UZ Where CmdID={0}";
                    cmdInfo = string.Format(cmdInfo, CmdID);
                    DataTable dtTot = this.database.GetTable(cmdInfo);
                    if (dtTot.Rows.Count == 0)
                    {
                        continue;
                    }


                    string obj = "";
                    int dataType = 0;

                    // Obis is stored as dot-separated decimal values.
                    cmdInfo = dtTot.Rows[0]["Obis"].ToString();
                    int readdefault = Convert.ToInt32(dtTot.Rows[0]["CmdID"].ToString());

                    // Each part becomes two hex digits: "1.0.0.2.0.255" turns into "0100000200FF".
                    // A part above 255 or a non-numeric part throws out of Convert.ToByte, ends
                    // the whole read, and leaves the rest unread.
                    string[] ss = cmdInfo.Split('.');
                    cmdInfo = "";
                    for (int x = 0; x < ss.Length; x++)
                        cmdInfo += Convert.ToByte(ss[x]).ToString("X2");



                    // The command is ClassID, then the OBIS hex, then Attribute. The ClassID and
                    // Attribute columns are used exactly as stored, so their stored width and
                    // format reach the protocol unchanged.
                    cmdPostion = dtTot.Rows[0]["ClassID"].ToString() +
                                 cmdInfo +
                                 dtTot.Rows[0]["Attribute"].ToString();

                    // MeterCmd must be set before Read, which returns the raw reply text or an
                    // empty string or null on failure.
                    pro.MeterCmd = cmdPostion;
                    cmdInfo = pro.Read();
                    // Both empty and null are treated as failure, and the protocol's
                    // ReturnErrorInfo code is translated for the log.
                    if (cmdInfo == "" || cmdInfo == null)
                    {
                        ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")" + "\r");
                        continue;
                    }

                  
                    ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Text items pass the extracted value through StrHexToAsc. The two meter
                    // constants show GetDetailData_DLMS output as is, and numeric items are parsed
                    // and scaled.
                    switch (k)
                    {
                        case 0:
                            txtDeviceName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 1:
                            txtSerialNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 2:
                            txtEquipmentIdentifier.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 3:
                            txtSimCardNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 4:
                            txtComSerialNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 5:
                            txtComFactorySericalNumber.Text = format.StrHexToAsc((format.GetDetailData_DLMS(cmdInfo)));
                            break;
                        case 6:
                            txtModuleVersion.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 7:
                            txtGprsNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 8:
                            // Parsed as an unsigned integer, so a negative or non-numeric reply
                            // throws here.
                            numResetTime.Value = Convert.ToUInt32(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 9:
                            txtMeterFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 10:
                            txtManufacturerName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 11:
                            txtMeterYear.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 12:
                            txtSPODESVersion.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 13:
                            txtAccountingPointData.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 14:
                            // The active and reactive constants are shown exactly as
                            // GetDetailData_DLMS returns them, with no scaling.
                            txtConstant_active.Text = format.GetDetailData_DLMS(cmdInfo);
                            break;
                        case 15:
                            txtConstant_reactive.Text = format.GetDetailData_DLMS(cmdInfo);
                            break;
                        case 16:
                            // The parsed value must lie between 17 and 999999, or assigning it to
                            // the NumericUpDown throws.
                            numDeviceAddress.Value = Convert.ToUInt32(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 17:
                            txtMeterFWInFactory.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmdInfo));
                            break;
                        case 18:
                            // The meter value is in hundredths: a reply of "22000" becomes 22000 ×
                            // 0.01, which displays as "220.00". The same scaling applies to
                            // current, frequency and maximum current.
                            txtNominalVoltage.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)Math.Pow(10, -2)).ToString();
                            break;
                        case 19:
                            txtNominalCurrent.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)Math.Pow(10, -2)).ToString();
                            break;
                        case 20:
                            txtNominalFrequency.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)Math.Pow(10, -2)).ToString();
                            break;
                        case 21:
                            txtMaximumCurrent.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)Math.Pow(10, -2)).ToString();
                            break;
                        case 22:
                            // Uses the same hundredths scaling, but the result must not exceed the
                            // control's maximum of 600.
                            numConfirmedSupplyVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(cmdInfo)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 23:
                            // Only the exact text "0" selects the disable item. Any other value
                            // selects enable.
                            if (format.GetDetailData_DLMS(cmdInfo) == "0") this.cbReactive_pulse_output.SelectedIndex = 1; else this.cbReactive_pulse_output.SelectedIndex = 0;
                            break;
                    }
                }
            }
            finally
            {
                // Runs after success, after an early return, or after an exception, so the meter
                // is reset and the port released before busy is cleared.
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Writes the checked writable items in k order, using the same connection setup as the
        /// read. Each control value is turned into a text value, encoded with the row's DataType,
        /// and sent. A failure is logged for that item only, and the loop continues.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            //sysini
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint times = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            //read
            this.stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(com, baudRate);
            pro.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            pro.Password = password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;
            string errorInfo = "";
            FormatData format = new FormatData();

            try
            {
                busy = true;
                Cursor = Cursors.WaitCursor;
                ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref errorInfo))
                {
                    ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorInfo));
                    return;
                }
                ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmdInfo = string.Empty;
                string cmdPostion = string.Empty;
                string pData = string.Empty;
                // Only seven items are writable. Their indexes differ from those of the read loop,
                // but the CmdIDs are the same.
                for (int k = 0; k < 7; k++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int CmdID = 0;
                    switch (k)
                    {
                        case 0:
                            if (!this.ckResetTime.Checked) continue;
                            CmdID = 100011;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckResetTime.Text + "......");
                            // The NumericUpDown has no decimal places, so the decimal Value prints
                            // as a plain integer such as "180".
                            pData = this.numResetTime.Value.ToString();
                            break;
                        case 1:
                            if (!this.ckAccountingPointData.Checked) continue;
                            CmdID = 100018;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckAccountingPointData.Text + "......");
                            // The text box allows up to 30 characters, which AscToStrHex turns
                            // into a hex string before DLMS packing.
                            pData = format.AscToStrHex(this.txtAccountingPointData.Text);
                            break;
                        case 2:
                            if (!this.ckDeviceAddress.Checked) continue;
                            CmdID = 100022;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckDeviceAddress.Text + "......");
                            pData = this.numDeviceAddress.Value.ToString();
                            break;
                        case 3:
                            if (!this.ckConfirmedSupplyVoltage.Checked) continue;
                            CmdID = 100024;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckConfirmedSupplyVoltage.Text + "......");
                            // Scaled to hundredths and cast to ushort. For example, 230.50 is sent
                            // as "23050". The control maximum of 600 keeps the cast in range at
                            // 60000.
                            pData = ((ushort)(numConfirmedSupplyVoltage.Value*(decimal)100)).ToString();
                            break;
                        case 4:
                            if (!this.ckReactive_pulse_output.Checked) continue;
                            CmdID = 110021;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ckReactive_pulse_output.Text + "......");
                            // The enable item sends the decimal text "85" and the disable item
                            // sends "00". Both strings are encoded with the row's DataType
                            // afterwards.
                            if (this.cbReactive_pulse_output.SelectedIndex == 0) pData = 85.ToString();
                            else pData = "00";
                            break;
                        case 5:
                            // Enable and disable second pulse are separate commands with fixed
                            // data "00". If both boxes are checked, for example through Select
                            // all, enable is sent first at k=5 and disable afterwards at k=6.
                            if (!this.ck_Enable_second_pulse.Checked) continue;
                            CmdID = 110022;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ck_Enable_second_pulse.Text + "......");                          
                            pData = "00";
                            break;
                        case 6:
                            if (!this.ck_Disable_second_pulse.Checked) continue;
                            CmdID = 110023;
                            ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, this.ck_Disable_second_pulse.Text + "......");                           
                            pData = "00";
                            break;
                    }
                    cmdInfo = @"Select * From Command_UZ Where CmdID={0}";
                    cmdInfo = string.Format(cmdInfo, CmdID);
                    DataTable dtTot = this.database.GetTable(cmdInfo);
                    if (dtTot.Rows.Count == 0)
                    {
                        continue;
                    }

                    // DataType comes from the row, so how a value is encoded depends on the table
                    // and not on this form.
                    Int16 dataType = Convert.ToInt16(dtTot.Rows[0]["DataType"].ToString());

                    cmdInfo = dtTot.Rows[0]["Obis"].ToString();
                    string[] ss = cmdInfo.Split('.');
                    cmdInfo = "";
                    for (int x = 0; x < ss.Length; x++)
                        cmdInfo += Convert.ToByte(ss[x]).ToString("X2");

                    cmdPostion = dtTot.Rows[0]["ClassID"].ToString() +
                                 cmdInfo +
                                 dtTot.Rows[0]["Attribute"].ToString();

                    // pData holds plain text up to this point. PackDlmsFormatData turns it into
                    // the DLMS-formatted payload that is assigned to WriteData.
                    pData = format.PackDlmsFormatData(pData, dataType);

                    // WriteOrAction is set per item from the row's Write_YN column, so items in
                    // one run can differ in this setting.
                    pro.WriteOrAction = Convert.ToInt16(dtTot.Rows[0]["Write_YN"].ToString());
                    pro.MeterCmd = cmdPostion;
                    pro.WriteData = pData;
                   
                    // A failed write is only logged. No dialog is shown and the remaining items
                    // are still attempted.
                    if (!pro.Write())
                    {
                        ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")" + "\r");
                    }
                    else
                        ((Main_ElveTro)this.main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Cleanup matches the read handler and runs on every exit path.
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Builds the same encoded commands as the write handler, but collects them as text lines
        /// instead of opening a port. Only the database is used, and busy is neither checked nor
        /// set.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            
            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList array = new ArrayList();
                string cmdInfo = string.Empty;
                string cmdPostion = string.Empty;
                string pData = string.Empty;
                string namestr = string.Empty;

                // The first entry is "#" followed by the form title. Each following entry
                // describes one checked item.
                array.Add("#" + this.Text);

                // The indexes, CmdIDs and values match the write loop, so an exported line carries
                // the same payload that a write would send.
                for (int k = 0; k < 7; k++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int CmdID = 0;
                    switch (k)
                    {
                        case 0:
                            if (!this.ckResetTime.Checked) continue;
                            CmdID = 100011;
                            pData = this.numResetTime.Value.ToString();
                            // The caption (translated in Load) is stored as the human-readable
                            // name for the exported entry.
                            namestr = this.ckResetTime.Text;
                            break;
                        case 1:
                            if (!this.ckAccountingPointData.Checked) continue;
                            CmdID = 100018;
                            pData = format.AscToStrHex(this.txtAccountingPointData.Text);
                            namestr = this.ckAccountingPointData.Text;
                            break;
                        case 2:
                            if (!this.ckDeviceAddress.Checked) continue;
                            CmdID = 100022;
                            pData = this.numDeviceAddress.Value.ToString();
                            namestr = this.ckDeviceAddress.Text;
                            break;
                        case 3:
                            if (!this.ckConfirmedSupplyVoltage.Checked) continue;
                            CmdID = 100024;
                            // Uses the same hundredths conversion as the write path, so 220.00 is
                            // exported as 22000 before packing.
                            pData = ((ushort)(numConfirmedSupplyVoltage.Value * 100)).ToString();
                            namestr = this.ckConfirmedSupplyVoltage.Text;
                            break;
                        case 4:
                            if (!this.ckReactive_pulse_output.Checked) continue;                         
                            CmdID = 110021;
                            if (this.cbReactive_pulse_output.SelectedIndex == 0) pData = 85.ToString();
                            else pData = "00";
                            namestr = this.ckReactive_pulse_output.Text;
                            break;
                        case 5:
                            if (!this.ck_Enable_second_pulse.Checked) continue;
                            CmdID = 110022;                          
                            pData = "00";
                            namestr = this.ck_Enable_second_pulse.Text;
                            break;
                        case 6:
                            if (!this.ck_Disable_second_pulse.Checked) continue;
                            CmdID = 110023;                      
                            pData = "00";
                            namestr = this.ck_Disable_second_pulse.Text;
                            break;
                    }
                    cmdInfo = @"Select * From Command_UZ Where CmdID={0}";
                    cmdInfo = string.Format(cmdInfo, CmdID);
                    DataTable dtTot = this.database.GetTable(cmdInfo);
                    if (dtTot.Rows.Count == 0)
                    {
                        continue;
                    }

                    Int16 dataType = Convert.ToInt16(dtTot.Rows[0]["DataType"].ToString());

                    cmdInfo = dtTot.Rows[0]["Obis"].ToString();
                    string[] ss = cmdInfo.Split('.');
                    cmdInfo = "";
                    for (int x = 0; x < ss.Length; x++)
                        cmdInfo += Convert.ToByte(ss[x]).ToString("X2");

                    cmdPostion = dtTot.Rows[0]["ClassID"].ToString() +
                                 cmdInfo +
                                 dtTot.Rows[0]["Attribute"].ToString();

                    // Write_YN is kept as an integer in the last field of the line.
                    int type = Convert.ToInt16(dtTot.Rows[0]["Write_YN"].ToString());

                    pData = format.PackDlmsFormatData(pData, dataType);

                    // The format is "#*" then command, data, name and Write_YN joined by "*". For
                    // example, a device address entry reads "#*<command>*<packed
                    // data>*<caption>*<Write_YN>". A caption containing "*" would add an extra
                    // separator to the line.
                    array.Add("#*" + cmdPostion + "*" + pData + "*" + namestr + "*" + type.ToString());
                }
                CfgFile cfg = new CfgFile();
                // The whole list goes to CfgFile.Save in one call, after the loop. Nothing is
                // saved if the loop stops early or throws.
                cfg.Save(array);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the master state to every visible checkbox in the group. Hidden items such as
        /// reset time, accounting point data and confirmed supply voltage keep their own state, so
        /// they are never read, written or exported through Select all. ckAll is itself in the
        /// group, but setting it to its current value does not raise the event again.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in this.gbMeterPara.Controls)
            {
                CheckBox ckb = c as CheckBox;
                // Visible is read at run time, so a checkbox shown later is included in Select
                // all.
                if (ckb != null && ckb.Visible)
                    ckb.Checked = this.ckAll.Checked;
                else
                    continue;
            }
        }
        /// <summary>
        /// Designer layout. Several checkbox and field pairs are created with Visible set to false,
        /// which removes them from Select all. The method also wires the Load event and the three
        /// button handlers, and sets the ranges and defaults of the three NumericUpDown controls.
        /// The button captions set here are replaced in Load by the translated text.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cbReactive_pulse_output = new System.Windows.Forms.ComboBox();
            this.ck_Disable_second_pulse = new System.Windows.Forms.CheckBox();
            this.ck_Enable_second_pulse = new System.Windows.Forms.CheckBox();
            this.ckReactive_pulse_output = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ckConfirmedSupplyVoltage = new System.Windows.Forms.CheckBox();
            this.numConfirmedSupplyVoltage = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMaximumCurrent = new System.Windows.Forms.TextBox();
            this.ckMaximumCurrent = new System.Windows.Forms.CheckBox();
            this.txtNominalFrequency = new System.Windows.Forms.TextBox();
            this.ckNominalFrequency = new System.Windows.Forms.CheckBox();
            this.txtNominalCurrent = new System.Windows.Forms.TextBox();
            this.ckNominalCurrent = new System.Windows.Forms.CheckBox();
            this.txtNominalVoltage = new System.Windows.Forms.TextBox();
            this.ckNominalVoltage = new System.Windows.Forms.CheckBox();
            this.txtMeterFWInFactory = new System.Windows.Forms.TextBox();
            this.ckMeterFWInFactory = new System.Windows.Forms.CheckBox();
            this.ckDeviceAddress = new System.Windows.Forms.CheckBox();
            this.numDeviceAddress = new System.Windows.Forms.NumericUpDown();
            this.txtConstant_reactive = new System.Windows.Forms.TextBox();
            this.ckConstant_reactive = new System.Windows.Forms.CheckBox();
            this.txtConstant_active = new System.Windows.Forms.TextBox();
            this.ckConstant_active = new System.Windows.Forms.CheckBox();
            this.txtAccountingPointData = new System.Windows.Forms.TextBox();
            this.ckAccountingPointData = new System.Windows.Forms.CheckBox();
            this.txtSPODESVersion = new System.Windows.Forms.TextBox();
            this.ckSPODESVersion = new System.Windows.Forms.CheckBox();
            this.txtMeterYear = new System.Windows.Forms.TextBox();
            this.ckMeterYear = new System.Windows.Forms.CheckBox();
            this.txtManufacturerName = new System.Windows.Forms.TextBox();
            this.ckManufacturerName = new System.Windows.Forms.CheckBox();
            this.txtMeterFirmware = new System.Windows.Forms.TextBox();
            this.ckMeterFirmware = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numResetTime = new System.Windows.Forms.NumericUpDown();
            this.ckResetTime = new System.Windows.Forms.CheckBox();
            this.txtGprsNumber = new System.Windows.Forms.TextBox();
            this.ckGprsNumber = new System.Windows.Forms.CheckBox();
            this.txtModuleVersion = new System.Windows.Forms.TextBox();
            this.ckModuleVersion = new System.Windows.Forms.CheckBox();
            this.txtComFactorySericalNumber = new System.Windows.Forms.TextBox();
            this.ckComFactorySericalNumber = new System.Windows.Forms.CheckBox();
            this.txtComSerialNumber = new System.Windows.Forms.TextBox();
            this.ckComSerialNumber = new System.Windows.Forms.CheckBox();
            this.txtSimCardNumber = new System.Windows.Forms.TextBox();
            this.ckSimCardNumber = new System.Windows.Forms.CheckBox();
            this.txtEquipmentIdentifier = new System.Windows.Forms.TextBox();
            this.ckEquipmentIdentifier = new System.Windows.Forms.CheckBox();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.ckSerialNumber = new System.Windows.Forms.CheckBox();
            this.txtDeviceName = new System.Windows.Forms.TextBox();
            this.ckDeviceName = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmedSupplyVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviceAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).BeginInit();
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
            this.gbMeterPara.Controls.Add(this.cbReactive_pulse_output);
            this.gbMeterPara.Controls.Add(this.ck_Disable_second_pulse);
            this.gbMeterPara.Controls.Add(this.ck_Enable_second_pulse);
            this.gbMeterPara.Controls.Add(this.ckReactive_pulse_output);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.ckConfirmedSupplyVoltage);
            this.gbMeterPara.Controls.Add(this.numConfirmedSupplyVoltage);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.txtMaximumCurrent);
            this.gbMeterPara.Controls.Add(this.ckMaximumCurrent);
            this.gbMeterPara.Controls.Add(this.txtNominalFrequency);
            this.gbMeterPara.Controls.Add(this.ckNominalFrequency);
            this.gbMeterPara.Controls.Add(this.txtNominalCurrent);
            this.gbMeterPara.Controls.Add(this.ckNominalCurrent);
            this.gbMeterPara.Controls.Add(this.txtNominalVoltage);
            this.gbMeterPara.Controls.Add(this.ckNominalVoltage);
            this.gbMeterPara.Controls.Add(this.txtMeterFWInFactory);
            this.gbMeterPara.Controls.Add(this.ckMeterFWInFactory);
            this.gbMeterPara.Controls.Add(this.ckDeviceAddress);
            this.gbMeterPara.Controls.Add(this.numDeviceAddress);
            this.gbMeterPara.Controls.Add(this.txtConstant_reactive);
            this.gbMeterPara.Controls.Add(this.ckConstant_reactive);
            this.gbMeterPara.Controls.Add(this.txtConstant_active);
            this.gbMeterPara.Controls.Add(this.ckConstant_active);
            this.gbMeterPara.Controls.Add(this.txtAccountingPointData);
            this.gbMeterPara.Controls.Add(this.ckAccountingPointData);
            this.gbMeterPara.Controls.Add(this.txtSPODESVersion);
            this.gbMeterPara.Controls.Add(this.ckSPODESVersion);
            this.gbMeterPara.Controls.Add(this.txtMeterYear);
            this.gbMeterPara.Controls.Add(this.ckMeterYear);
            this.gbMeterPara.Controls.Add(this.txtManufacturerName);
            this.gbMeterPara.Controls.Add(this.ckManufacturerName);
            this.gbMeterPara.Controls.Add(this.txtMeterFirmware);
            this.gbMeterPara.Controls.Add(this.ckMeterFirmware);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numResetTime);
            this.gbMeterPara.Controls.Add(this.ckResetTime);
            this.gbMeterPara.Controls.Add(this.txtGprsNumber);
            this.gbMeterPara.Controls.Add(this.ckGprsNumber);
            this.gbMeterPara.Controls.Add(this.txtModuleVersion);
            this.gbMeterPara.Controls.Add(this.ckModuleVersion);
            this.gbMeterPara.Controls.Add(this.txtComFactorySericalNumber);
            this.gbMeterPara.Controls.Add(this.ckComFactorySericalNumber);
            this.gbMeterPara.Controls.Add(this.txtComSerialNumber);
            this.gbMeterPara.Controls.Add(this.ckComSerialNumber);
            this.gbMeterPara.Controls.Add(this.txtSimCardNumber);
            this.gbMeterPara.Controls.Add(this.ckSimCardNumber);
            this.gbMeterPara.Controls.Add(this.txtEquipmentIdentifier);
            this.gbMeterPara.Controls.Add(this.ckEquipmentIdentifier);
            this.gbMeterPara.Controls.Add(this.txtSerialNumber);
            this.gbMeterPara.Controls.Add(this.ckSerialNumber);
            this.gbMeterPara.Controls.Add(this.txtDeviceName);
            this.gbMeterPara.Controls.Add(this.ckDeviceName);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(929, 537);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cbReactive_pulse_output
            // 
            this.cbReactive_pulse_output.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReactive_pulse_output.FormattingEnabled = true;
            this.cbReactive_pulse_output.Location = new System.Drawing.Point(269, 306);
            this.cbReactive_pulse_output.Name = "cbReactive_pulse_output";
            this.cbReactive_pulse_output.Size = new System.Drawing.Size(122, 22);
            this.cbReactive_pulse_output.TabIndex = 160;
            // 
            // ck_Disable_second_pulse
            // 
            this.ck_Disable_second_pulse.AutoSize = true;
            this.ck_Disable_second_pulse.Location = new System.Drawing.Point(22, 362);
            this.ck_Disable_second_pulse.Name = "ck_Disable_second_pulse";
            this.ck_Disable_second_pulse.Size = new System.Drawing.Size(145, 18);
            this.ck_Disable_second_pulse.TabIndex = 159;
            this.ck_Disable_second_pulse.Text = "Disable second pulse";
            this.ck_Disable_second_pulse.UseVisualStyleBackColor = true;
            // 
            // ck_Enable_second_pulse
            // 
            this.ck_Enable_second_pulse.AutoSize = true;
            this.ck_Enable_second_pulse.Location = new System.Drawing.Point(22, 334);
            this.ck_Enable_second_pulse.Name = "ck_Enable_second_pulse";
            this.ck_Enable_second_pulse.Size = new System.Drawing.Size(140, 18);
            this.ck_Enable_second_pulse.TabIndex = 158;
            this.ck_Enable_second_pulse.Text = "Enable second pulse";
            this.ck_Enable_second_pulse.UseVisualStyleBackColor = true;
            // 
            // ckReactive_pulse_output
            // 
            this.ckReactive_pulse_output.AutoSize = true;
            this.ckReactive_pulse_output.Location = new System.Drawing.Point(22, 308);
            this.ckReactive_pulse_output.Name = "ckReactive_pulse_output";
            this.ckReactive_pulse_output.Size = new System.Drawing.Size(144, 18);
            this.ckReactive_pulse_output.TabIndex = 157;
            this.ckReactive_pulse_output.Text = "Reactive pulse output";
            this.ckReactive_pulse_output.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(848, 493);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 14);
            this.label6.TabIndex = 156;
            this.label6.Text = "V";
            this.label6.Visible = false;
            // 
            // ckConfirmedSupplyVoltage
            // 
            this.ckConfirmedSupplyVoltage.AutoSize = true;
            this.ckConfirmedSupplyVoltage.Location = new System.Drawing.Point(495, 491);
            this.ckConfirmedSupplyVoltage.Name = "ckConfirmedSupplyVoltage";
            this.ckConfirmedSupplyVoltage.Size = new System.Drawing.Size(163, 18);
            this.ckConfirmedSupplyVoltage.TabIndex = 155;
            this.ckConfirmedSupplyVoltage.Text = "Confirmed Supply Voltage";
            this.ckConfirmedSupplyVoltage.UseVisualStyleBackColor = true;
            this.ckConfirmedSupplyVoltage.Visible = false;
            // 
            // numConfirmedSupplyVoltage
            // 
            this.numConfirmedSupplyVoltage.DecimalPlaces = 2;
            this.numConfirmedSupplyVoltage.Location = new System.Drawing.Point(723, 489);
            this.numConfirmedSupplyVoltage.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numConfirmedSupplyVoltage.Name = "numConfirmedSupplyVoltage";
            this.numConfirmedSupplyVoltage.Size = new System.Drawing.Size(122, 22);
            this.numConfirmedSupplyVoltage.TabIndex = 154;
            this.numConfirmedSupplyVoltage.Value = new decimal(new int[] {
            220,
            0,
            0,
            0});
            this.numConfirmedSupplyVoltage.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(394, 280);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 14);
            this.label5.TabIndex = 153;
            this.label5.Text = "A";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(394, 253);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 14);
            this.label4.TabIndex = 152;
            this.label4.Text = "Hz";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(394, 225);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 14);
            this.label3.TabIndex = 151;
            this.label3.Text = "A";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(394, 197);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 14);
            this.label2.TabIndex = 150;
            this.label2.Text = "V";
            // 
            // txtMaximumCurrent
            // 
            this.txtMaximumCurrent.Location = new System.Drawing.Point(269, 278);
            this.txtMaximumCurrent.Name = "txtMaximumCurrent";
            this.txtMaximumCurrent.ReadOnly = true;
            this.txtMaximumCurrent.Size = new System.Drawing.Size(122, 22);
            this.txtMaximumCurrent.TabIndex = 149;
            // 
            // ckMaximumCurrent
            // 
            this.ckMaximumCurrent.AutoSize = true;
            this.ckMaximumCurrent.Location = new System.Drawing.Point(22, 280);
            this.ckMaximumCurrent.Name = "ckMaximumCurrent";
            this.ckMaximumCurrent.Size = new System.Drawing.Size(121, 18);
            this.ckMaximumCurrent.TabIndex = 148;
            this.ckMaximumCurrent.Text = "Maximum Current";
            this.ckMaximumCurrent.UseVisualStyleBackColor = true;
            // 
            // txtNominalFrequency
            // 
            this.txtNominalFrequency.Location = new System.Drawing.Point(269, 250);
            this.txtNominalFrequency.Name = "txtNominalFrequency";
            this.txtNominalFrequency.ReadOnly = true;
            this.txtNominalFrequency.Size = new System.Drawing.Size(122, 22);
            this.txtNominalFrequency.TabIndex = 147;
            // 
            // ckNominalFrequency
            // 
            this.ckNominalFrequency.AutoSize = true;
            this.ckNominalFrequency.Location = new System.Drawing.Point(22, 252);
            this.ckNominalFrequency.Name = "ckNominalFrequency";
            this.ckNominalFrequency.Size = new System.Drawing.Size(131, 18);
            this.ckNominalFrequency.TabIndex = 146;
            this.ckNominalFrequency.Text = "Nominal Frequency";
            this.ckNominalFrequency.UseVisualStyleBackColor = true;
            // 
            // txtNominalCurrent
            // 
            this.txtNominalCurrent.Location = new System.Drawing.Point(269, 222);
            this.txtNominalCurrent.Name = "txtNominalCurrent";
            this.txtNominalCurrent.ReadOnly = true;
            this.txtNominalCurrent.Size = new System.Drawing.Size(122, 22);
            this.txtNominalCurrent.TabIndex = 145;
            // 
            // ckNominalCurrent
            // 
            this.ckNominalCurrent.AutoSize = true;
            this.ckNominalCurrent.Location = new System.Drawing.Point(22, 224);
            this.ckNominalCurrent.Name = "ckNominalCurrent";
            this.ckNominalCurrent.Size = new System.Drawing.Size(115, 18);
            this.ckNominalCurrent.TabIndex = 144;
            this.ckNominalCurrent.Text = "Nominal Current";
            this.ckNominalCurrent.UseVisualStyleBackColor = true;
            // 
            // txtNominalVoltage
            // 
            this.txtNominalVoltage.Location = new System.Drawing.Point(269, 194);
            this.txtNominalVoltage.Name = "txtNominalVoltage";
            this.txtNominalVoltage.ReadOnly = true;
            this.txtNominalVoltage.Size = new System.Drawing.Size(122, 22);
            this.txtNominalVoltage.TabIndex = 143;
            // 
            // ckNominalVoltage
            // 
            this.ckNominalVoltage.AutoSize = true;
            this.ckNominalVoltage.Location = new System.Drawing.Point(22, 196);
            this.ckNominalVoltage.Name = "ckNominalVoltage";
            this.ckNominalVoltage.Size = new System.Drawing.Size(117, 18);
            this.ckNominalVoltage.TabIndex = 142;
            this.ckNominalVoltage.Text = "Nominal Voltage";
            this.ckNominalVoltage.UseVisualStyleBackColor = true;
            // 
            // txtMeterFWInFactory
            // 
            this.txtMeterFWInFactory.Location = new System.Drawing.Point(269, 165);
            this.txtMeterFWInFactory.Name = "txtMeterFWInFactory";
            this.txtMeterFWInFactory.ReadOnly = true;
            this.txtMeterFWInFactory.Size = new System.Drawing.Size(122, 22);
            this.txtMeterFWInFactory.TabIndex = 129;
            // 
            // ckMeterFWInFactory
            // 
            this.ckMeterFWInFactory.AutoSize = true;
            this.ckMeterFWInFactory.Location = new System.Drawing.Point(22, 167);
            this.ckMeterFWInFactory.Name = "ckMeterFWInFactory";
            this.ckMeterFWInFactory.Size = new System.Drawing.Size(161, 18);
            this.ckMeterFWInFactory.TabIndex = 128;
            this.ckMeterFWInFactory.Text = "Meter firmware in factory";
            this.ckMeterFWInFactory.UseVisualStyleBackColor = true;
            // 
            // ckDeviceAddress
            // 
            this.ckDeviceAddress.AutoSize = true;
            this.ckDeviceAddress.Location = new System.Drawing.Point(22, 138);
            this.ckDeviceAddress.Name = "ckDeviceAddress";
            this.ckDeviceAddress.Size = new System.Drawing.Size(109, 18);
            this.ckDeviceAddress.TabIndex = 127;
            this.ckDeviceAddress.Text = "Device address";
            this.ckDeviceAddress.UseVisualStyleBackColor = true;
            // 
            // numDeviceAddress
            // 
            this.numDeviceAddress.Location = new System.Drawing.Point(269, 137);
            this.numDeviceAddress.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numDeviceAddress.Minimum = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.numDeviceAddress.Name = "numDeviceAddress";
            this.numDeviceAddress.Size = new System.Drawing.Size(122, 22);
            this.numDeviceAddress.TabIndex = 126;
            this.numDeviceAddress.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // txtConstant_reactive
            // 
            this.txtConstant_reactive.Location = new System.Drawing.Point(269, 109);
            this.txtConstant_reactive.Name = "txtConstant_reactive";
            this.txtConstant_reactive.ReadOnly = true;
            this.txtConstant_reactive.Size = new System.Drawing.Size(122, 22);
            this.txtConstant_reactive.TabIndex = 124;
            // 
            // ckConstant_reactive
            // 
            this.ckConstant_reactive.AutoSize = true;
            this.ckConstant_reactive.Location = new System.Drawing.Point(22, 111);
            this.ckConstant_reactive.Name = "ckConstant_reactive";
            this.ckConstant_reactive.Size = new System.Drawing.Size(210, 18);
            this.ckConstant_reactive.TabIndex = 123;
            this.ckConstant_reactive.Text = "Meter constant for reactive energy";
            this.ckConstant_reactive.UseVisualStyleBackColor = true;
            // 
            // txtConstant_active
            // 
            this.txtConstant_active.Location = new System.Drawing.Point(269, 81);
            this.txtConstant_active.Name = "txtConstant_active";
            this.txtConstant_active.ReadOnly = true;
            this.txtConstant_active.Size = new System.Drawing.Size(122, 22);
            this.txtConstant_active.TabIndex = 122;
            // 
            // ckConstant_active
            // 
            this.ckConstant_active.AutoSize = true;
            this.ckConstant_active.Location = new System.Drawing.Point(22, 83);
            this.ckConstant_active.Name = "ckConstant_active";
            this.ckConstant_active.Size = new System.Drawing.Size(199, 18);
            this.ckConstant_active.TabIndex = 121;
            this.ckConstant_active.Text = "Meter constant for active energy";
            this.ckConstant_active.UseVisualStyleBackColor = true;
            // 
            // txtAccountingPointData
            // 
            this.txtAccountingPointData.Location = new System.Drawing.Point(740, 181);
            this.txtAccountingPointData.MaxLength = 30;
            this.txtAccountingPointData.Name = "txtAccountingPointData";
            this.txtAccountingPointData.Size = new System.Drawing.Size(122, 22);
            this.txtAccountingPointData.TabIndex = 120;
            this.txtAccountingPointData.Visible = false;
            // 
            // ckAccountingPointData
            // 
            this.ckAccountingPointData.AutoSize = true;
            this.ckAccountingPointData.Location = new System.Drawing.Point(493, 183);
            this.ckAccountingPointData.Name = "ckAccountingPointData";
            this.ckAccountingPointData.Size = new System.Drawing.Size(144, 18);
            this.ckAccountingPointData.TabIndex = 119;
            this.ckAccountingPointData.Text = "Accounting Point Data";
            this.ckAccountingPointData.UseVisualStyleBackColor = true;
            this.ckAccountingPointData.Visible = false;
            // 
            // txtSPODESVersion
            // 
            this.txtSPODESVersion.Location = new System.Drawing.Point(740, 153);
            this.txtSPODESVersion.Name = "txtSPODESVersion";
            this.txtSPODESVersion.ReadOnly = true;
            this.txtSPODESVersion.Size = new System.Drawing.Size(122, 22);
            this.txtSPODESVersion.TabIndex = 118;
            this.txtSPODESVersion.Visible = false;
            // 
            // ckSPODESVersion
            // 
            this.ckSPODESVersion.AutoSize = true;
            this.ckSPODESVersion.Location = new System.Drawing.Point(493, 155);
            this.ckSPODESVersion.Name = "ckSPODESVersion";
            this.ckSPODESVersion.Size = new System.Drawing.Size(180, 18);
            this.ckSPODESVersion.TabIndex = 117;
            this.ckSPODESVersion.Text = "SPODES specification version";
            this.ckSPODESVersion.UseVisualStyleBackColor = true;
            this.ckSPODESVersion.Visible = false;
            // 
            // txtMeterYear
            // 
            this.txtMeterYear.Location = new System.Drawing.Point(740, 125);
            this.txtMeterYear.Name = "txtMeterYear";
            this.txtMeterYear.ReadOnly = true;
            this.txtMeterYear.Size = new System.Drawing.Size(122, 22);
            this.txtMeterYear.TabIndex = 116;
            this.txtMeterYear.Visible = false;
            // 
            // ckMeterYear
            // 
            this.ckMeterYear.AutoSize = true;
            this.ckMeterYear.Location = new System.Drawing.Point(493, 127);
            this.ckMeterYear.Name = "ckMeterYear";
            this.ckMeterYear.Size = new System.Drawing.Size(170, 18);
            this.ckMeterYear.TabIndex = 115;
            this.ckMeterYear.Text = "Meter year of manufacture";
            this.ckMeterYear.UseVisualStyleBackColor = true;
            this.ckMeterYear.Visible = false;
            // 
            // txtManufacturerName
            // 
            this.txtManufacturerName.Location = new System.Drawing.Point(740, 97);
            this.txtManufacturerName.Name = "txtManufacturerName";
            this.txtManufacturerName.ReadOnly = true;
            this.txtManufacturerName.Size = new System.Drawing.Size(122, 22);
            this.txtManufacturerName.TabIndex = 114;
            this.txtManufacturerName.Visible = false;
            // 
            // ckManufacturerName
            // 
            this.ckManufacturerName.AutoSize = true;
            this.ckManufacturerName.Location = new System.Drawing.Point(493, 99);
            this.ckManufacturerName.Name = "ckManufacturerName";
            this.ckManufacturerName.Size = new System.Drawing.Size(133, 18);
            this.ckManufacturerName.TabIndex = 113;
            this.ckManufacturerName.Text = "Manufacturer name";
            this.ckManufacturerName.UseVisualStyleBackColor = true;
            this.ckManufacturerName.Visible = false;
            // 
            // txtMeterFirmware
            // 
            this.txtMeterFirmware.Location = new System.Drawing.Point(740, 69);
            this.txtMeterFirmware.Name = "txtMeterFirmware";
            this.txtMeterFirmware.ReadOnly = true;
            this.txtMeterFirmware.Size = new System.Drawing.Size(122, 22);
            this.txtMeterFirmware.TabIndex = 112;
            this.txtMeterFirmware.Visible = false;
            // 
            // ckMeterFirmware
            // 
            this.ckMeterFirmware.AutoSize = true;
            this.ckMeterFirmware.Location = new System.Drawing.Point(493, 71);
            this.ckMeterFirmware.Name = "ckMeterFirmware";
            this.ckMeterFirmware.Size = new System.Drawing.Size(174, 18);
            this.ckMeterFirmware.TabIndex = 111;
            this.ckMeterFirmware.Text = "Firmware Version for meter";
            this.ckMeterFirmware.UseVisualStyleBackColor = true;
            this.ckMeterFirmware.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(822, 129);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 108;
            this.label1.Text = "s";
            this.label1.Visible = false;
            // 
            // numResetTime
            // 
            this.numResetTime.Location = new System.Drawing.Point(694, 123);
            this.numResetTime.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numResetTime.Name = "numResetTime";
            this.numResetTime.Size = new System.Drawing.Size(122, 22);
            this.numResetTime.TabIndex = 107;
            this.numResetTime.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numResetTime.Visible = false;
            // 
            // ckResetTime
            // 
            this.ckResetTime.AutoSize = true;
            this.ckResetTime.Location = new System.Drawing.Point(447, 125);
            this.ckResetTime.Name = "ckResetTime";
            this.ckResetTime.Size = new System.Drawing.Size(249, 18);
            this.ckResetTime.TabIndex = 106;
            this.ckResetTime.Text = "Reset time of PLC without communication";
            this.ckResetTime.UseVisualStyleBackColor = true;
            this.ckResetTime.Visible = false;
            // 
            // txtGprsNumber
            // 
            this.txtGprsNumber.Location = new System.Drawing.Point(751, 443);
            this.txtGprsNumber.Name = "txtGprsNumber";
            this.txtGprsNumber.ReadOnly = true;
            this.txtGprsNumber.Size = new System.Drawing.Size(122, 22);
            this.txtGprsNumber.TabIndex = 103;
            this.txtGprsNumber.Visible = false;
            // 
            // ckGprsNumber
            // 
            this.ckGprsNumber.AutoSize = true;
            this.ckGprsNumber.Location = new System.Drawing.Point(483, 447);
            this.ckGprsNumber.Name = "ckGprsNumber";
            this.ckGprsNumber.Size = new System.Drawing.Size(149, 18);
            this.ckGprsNumber.TabIndex = 102;
            this.ckGprsNumber.Text = "GPRS Sim-Card number";
            this.ckGprsNumber.UseVisualStyleBackColor = true;
            this.ckGprsNumber.Visible = false;
            // 
            // txtModuleVersion
            // 
            this.txtModuleVersion.Location = new System.Drawing.Point(751, 415);
            this.txtModuleVersion.Name = "txtModuleVersion";
            this.txtModuleVersion.ReadOnly = true;
            this.txtModuleVersion.Size = new System.Drawing.Size(122, 22);
            this.txtModuleVersion.TabIndex = 101;
            this.txtModuleVersion.Visible = false;
            // 
            // ckModuleVersion
            // 
            this.ckModuleVersion.AutoSize = true;
            this.ckModuleVersion.Location = new System.Drawing.Point(483, 419);
            this.ckModuleVersion.Name = "ckModuleVersion";
            this.ckModuleVersion.Size = new System.Drawing.Size(253, 18);
            this.ckModuleVersion.TabIndex = 100;
            this.ckModuleVersion.Text = "Communication module hardware version";
            this.ckModuleVersion.UseVisualStyleBackColor = true;
            this.ckModuleVersion.Visible = false;
            // 
            // txtComFactorySericalNumber
            // 
            this.txtComFactorySericalNumber.Location = new System.Drawing.Point(751, 387);
            this.txtComFactorySericalNumber.Name = "txtComFactorySericalNumber";
            this.txtComFactorySericalNumber.ReadOnly = true;
            this.txtComFactorySericalNumber.Size = new System.Drawing.Size(122, 22);
            this.txtComFactorySericalNumber.TabIndex = 99;
            this.txtComFactorySericalNumber.Visible = false;
            // 
            // ckComFactorySericalNumber
            // 
            this.ckComFactorySericalNumber.AutoSize = true;
            this.ckComFactorySericalNumber.Location = new System.Drawing.Point(483, 391);
            this.ckComFactorySericalNumber.Name = "ckComFactorySericalNumber";
            this.ckComFactorySericalNumber.Size = new System.Drawing.Size(262, 18);
            this.ckComFactorySericalNumber.TabIndex = 98;
            this.ckComFactorySericalNumber.Text = "Communication manufacture serial number";
            this.ckComFactorySericalNumber.UseVisualStyleBackColor = true;
            this.ckComFactorySericalNumber.Visible = false;
            // 
            // txtComSerialNumber
            // 
            this.txtComSerialNumber.Location = new System.Drawing.Point(751, 359);
            this.txtComSerialNumber.Name = "txtComSerialNumber";
            this.txtComSerialNumber.ReadOnly = true;
            this.txtComSerialNumber.Size = new System.Drawing.Size(122, 22);
            this.txtComSerialNumber.TabIndex = 97;
            this.txtComSerialNumber.Visible = false;
            // 
            // ckComSerialNumber
            // 
            this.ckComSerialNumber.AutoSize = true;
            this.ckComSerialNumber.Location = new System.Drawing.Point(483, 361);
            this.ckComSerialNumber.Name = "ckComSerialNumber";
            this.ckComSerialNumber.Size = new System.Drawing.Size(190, 18);
            this.ckComSerialNumber.TabIndex = 96;
            this.ckComSerialNumber.Text = "Communication serial number";
            this.ckComSerialNumber.UseVisualStyleBackColor = true;
            this.ckComSerialNumber.Visible = false;
            // 
            // txtSimCardNumber
            // 
            this.txtSimCardNumber.Location = new System.Drawing.Point(751, 331);
            this.txtSimCardNumber.Name = "txtSimCardNumber";
            this.txtSimCardNumber.ReadOnly = true;
            this.txtSimCardNumber.Size = new System.Drawing.Size(122, 22);
            this.txtSimCardNumber.TabIndex = 93;
            this.txtSimCardNumber.Visible = false;
            // 
            // ckSimCardNumber
            // 
            this.ckSimCardNumber.AutoSize = true;
            this.ckSimCardNumber.Location = new System.Drawing.Point(483, 333);
            this.ckSimCardNumber.Name = "ckSimCardNumber";
            this.ckSimCardNumber.Size = new System.Drawing.Size(165, 18);
            this.ckSimCardNumber.TabIndex = 92;
            this.ckSimCardNumber.Text = "Module Sim-Card Number";
            this.ckSimCardNumber.UseVisualStyleBackColor = true;
            this.ckSimCardNumber.Visible = false;
            // 
            // txtEquipmentIdentifier
            // 
            this.txtEquipmentIdentifier.Location = new System.Drawing.Point(740, 41);
            this.txtEquipmentIdentifier.Name = "txtEquipmentIdentifier";
            this.txtEquipmentIdentifier.ReadOnly = true;
            this.txtEquipmentIdentifier.Size = new System.Drawing.Size(122, 22);
            this.txtEquipmentIdentifier.TabIndex = 91;
            this.txtEquipmentIdentifier.Visible = false;
            // 
            // ckEquipmentIdentifier
            // 
            this.ckEquipmentIdentifier.AutoSize = true;
            this.ckEquipmentIdentifier.Location = new System.Drawing.Point(493, 43);
            this.ckEquipmentIdentifier.Name = "ckEquipmentIdentifier";
            this.ckEquipmentIdentifier.Size = new System.Drawing.Size(203, 18);
            this.ckEquipmentIdentifier.TabIndex = 90;
            this.ckEquipmentIdentifier.Text = "Device ID 2: Equipment identifier";
            this.ckEquipmentIdentifier.UseVisualStyleBackColor = true;
            this.ckEquipmentIdentifier.Visible = false;
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Location = new System.Drawing.Point(269, 53);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.ReadOnly = true;
            this.txtSerialNumber.Size = new System.Drawing.Size(122, 22);
            this.txtSerialNumber.TabIndex = 89;
            // 
            // ckSerialNumber
            // 
            this.ckSerialNumber.AutoSize = true;
            this.ckSerialNumber.Location = new System.Drawing.Point(22, 55);
            this.ckSerialNumber.Name = "ckSerialNumber";
            this.ckSerialNumber.Size = new System.Drawing.Size(169, 18);
            this.ckSerialNumber.TabIndex = 88;
            this.ckSerialNumber.Text = "Device ID 1: Serial number";
            this.ckSerialNumber.UseVisualStyleBackColor = true;
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Location = new System.Drawing.Point(269, 25);
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.ReadOnly = true;
            this.txtDeviceName.Size = new System.Drawing.Size(122, 22);
            this.txtDeviceName.TabIndex = 87;
            // 
            // ckDeviceName
            // 
            this.ckDeviceName.AutoSize = true;
            this.ckDeviceName.Location = new System.Drawing.Point(22, 27);
            this.ckDeviceName.Name = "ckDeviceName";
            this.ckDeviceName.Size = new System.Drawing.Size(174, 18);
            this.ckDeviceName.TabIndex = 86;
            this.ckDeviceName.Text = "COSEM logical device name";
            this.ckDeviceName.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(929, 580);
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
            this.panel2.Size = new System.Drawing.Size(929, 43);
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
            // DeviceInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(929, 580);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "DeviceInfo";
            this.Text = "Device Information";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmedSupplyVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviceAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

       
    }
}
