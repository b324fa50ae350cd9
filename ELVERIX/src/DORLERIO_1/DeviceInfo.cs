/*
 * Reads, writes and exports a fixed set of meter parameters, each chosen with its own checkbox on
 * the form. Each handler walks a fixed list of items and skips any whose checkbox is unchecked.
 * For each checked item it looks up the command ID in the Command_UZ table and builds a COSEM
 * address from the row's ClassID, OBIS and Attribute columns. The read and write handlers then
 * open a serial session through Protocol, handshake, send one request per item and log each result
 * to the owning Main_DORLERIO_1 window. The export handler instead packs the same write data into
 * lines and hands them to CfgFile. The busy flag and the try/finally blocks keep only one serial
 * session open at a time, and always close the port and restore the cursor at the end.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using Database;

namespace ELVERIX.DORLERIO_1
{
    public partial class DeviceInfo : Form
    {
        /// <summary>
        /// Owner window that receives every progress and result line through WriteLogInRichedit.
        /// </summary>
        private Form main;

        /// <summary>
        /// 多语言类
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// 格式化类
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// 消息框类
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked before each item in all three loops, so a true value ends the loop early. Read
        /// and write reset it to false at their start. Export leaves it as it is.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Set while a read or write session is running. Application.DoEvents inside the loops can
        /// dispatch a second button click. This flag makes that nested click return at once, so it
        /// cannot open the COM port again.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// 数据库对象
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";

        /// <summary>
        /// 初始化对话框
        /// </summary>
        public DeviceInfo(Main_DORLERIO_1 m,  bool canread, bool canwrite)
        {
            // Must run first, because the Enabled assignments below use button fields that are
            // created inside InitializeComponent.
            InitializeComponent();

            // The owner is kept as a Form and cast to Main_DORLERIO_1 for each log call. Only a
            // Main_DORLERIO_1 is ever passed in through this constructor.
            main = m;
            // Only the enabled state of the buttons depends on these flags. The click handlers
            // themselves do not check canread or canwrite.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// 加载本地化语言
        /// </summary>
        private void GetLocalLanguage()
        {
            // Replaces the designer captions with localized text. The handlers reuse these
            // checkbox captions as log prefixes and as export names, so the log and the exported
            // file show whatever text is set here.
            this.Text = lang.GetLanguage("DeviceInfo");

            btnExportCfg.Text = lang.GetLanguage("Export");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckAll.Text = lang.GetLanguage("SelectAll");

            // Each checkbox is captioned from the language key "CmdUZ" plus the command ID that
            // its item uses in the loops. For example, ckDeviceName uses CmdUZ100001, and the read
            // loop sends command 100001 for it.
            ckDeviceName.Text = lang.GetLanguage("CmdUZ100001");
            ckSerialNumber.Text = lang.GetLanguage("CmdUZ100002");
            ckEquipmentIdentifier.Text = lang.GetLanguage("CmdUZ100003");
            ckSimCardNumber.Text = lang.GetLanguage("CmdUZ100004");
            ckComSerialNumber.Text = lang.GetLanguage("CmdUZ100006");
            ckComFactorySericalNumber.Text = lang.GetLanguage("CmdUZ100007");
            ckModuleVersion.Text = lang.GetLanguage("CmdUZ100008");
            ckGprsNumber.Text = lang.GetLanguage("CmdUZ100009");
            ckResetTime.Text = lang.GetLanguage("CmdUZ100011");
            ckMeterFirmware.Text = lang.GetLanguage("CmdUZ100014");
            ckManufacturerName.Text = lang.GetLanguage("CmdUZ100015");
            ckMeterYear.Text = lang.GetLanguage("CmdUZ100016");
            ckSPODESVersion.Text = lang.GetLanguage("CmdUZ100017");
            ckAccountingPointData.Text = lang.GetLanguage("CmdUZ100018");
            ckConstant_active.Text = lang.GetLanguage("CmdUZ100019");
            ckConstant_reactive.Text = lang.GetLanguage("CmdUZ100020");
            ckDeviceAddress.Text = lang.GetLanguage("CmdUZ100022");
            ckMeterFWInFactory.Text = lang.GetLanguage("CmdUZ100023");

            // The nominal-value items use the 300037–300040 range. The same IDs select their rows
            // in Command_UZ during a read.
            ckNominalVoltage.Text = lang.GetLanguage("CmdUZ300037");
            ckNominalCurrent.Text = lang.GetLanguage("CmdUZ300038");
            ckNominalFrequency.Text = lang.GetLanguage("CmdUZ300039");
            ckMaximumCurrent.Text = lang.GetLanguage("CmdUZ300040");

            ckConfirmedSupplyVoltage.Text = lang.GetLanguage("CmdUZ100024");

            ckReactive_pulse_output.Text = lang.GetLanguage("CmdUZ110021");
            ck_Enable_second_pulse.Text = lang.GetLanguage("CmdUZ110022");
            ck_Disable_second_pulse.Text = lang.GetLanguage("CmdUZ110023");

            // Only the V and Hz unit labels are localized. The "A" and "s" labels keep their
            // designer text.
            label2.Text = lang.GetLanguage("unit_V");
            label4.Text = lang.GetLanguage("unit_Hz");
        }

        /// <summary>
        /// 加载窗体
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            // Runs on the form's Load event, so captions are localized before the user can press
            // any button.
            GetLocalLanguage();

            // The order of these items is what the handlers depend on: index 0 is the "Enable"
            // entry and index 1 is the "Disnable" entry. The read handler selects by index, and
            // the write and export handlers branch on SelectedIndex == 0.
            cbReactive_pulse_output.Items.Add(lang.GetLanguage("Enable"));
            cbReactive_pulse_output.Items.Add(lang.GetLanguage("Disnable"));
            cbReactive_pulse_output.SelectedIndex = 0;
        }
        /// <summary>
        /// 抄表
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Ignores a click that arrives while a session is already running, including one
            // dispatched from Application.DoEvents inside the loop below.
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Connection settings come from sys.cfg in the application's startup folder. Each
            // ReadStrValue call supplies a default when a key is absent, for example COM1 at 1200
            // baud.
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            string port = ini.ReadStrValue("COM", "COM", "COM1");
            // The numeric settings are converted before the try block. A non-numeric value
            // therefore throws here, before busy is set or the cursor changes, and no port is
            // opened.
            int baut = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 looptime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Clears any earlier stop request so the loop below starts fresh.
            stop = false;

            Protocol.Protocol Protocol = new Protocol.Protocol(3);
            Protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string primaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            Protocol.SetCom(port, baut);
            // Both addresses are left-padded to two characters, so "1" becomes "01" and an empty
            // MeterAddr becomes "00".
            Protocol.SetPara(primaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            Protocol.Password = password;
            // The session uses only the password from sys.cfg, with HLSkey cleared. All settings
            // are applied before ShakingHand is called.
            Protocol.HLSkey = null;
            Protocol.SleeppingTime = sleeptime;
            Protocol.WaittingTime = waittime;

            string ErrInfo = "";
            FormatData Format = new FormatData();

            // Every exit from here runs the finally block: a failed handshake, a stop request, or
            // an exception. So the meter is reset, the port is closed and busy is cleared each
            // time.
            try
            {
                // Set inside the try so the finally block that clears it is guaranteed to run.
                busy = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure, a red log line and an error dialog are shown, and the
                // return still passes through the finally block.
                if (Protocol.ShakingHand(ref ErrInfo) == false)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrInfo));
                    return;
                }
                else ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");


                string Cmd = string.Empty;
                string MeterCmd = string.Empty;

                // The 24 read items, indices 0 to 23, are handled in a fixed order. Each index is
                // tied to one checkbox here and to one display control in the second switch below.
                // Adding an item means extending the loop bound and both switches together.
                for (int i = 0; i < 24; i++)
                {
                    // Lets the window repaint and process input between serial exchanges. That is
                    // also why the busy guard is needed.
                    Application.DoEvents();
                    if (stop == true) return;

                    // Stays 0 only when the switch falls through without matching, which cannot
                    // happen for i in 0..23.
                    int item_cmd = 0;
                    // Inside this switch, continue applies to the enclosing for loop. An unchecked
                    // item therefore skips the database lookup and the meter request entirely. A
                    // checked item only breaks out of the switch and goes on to the read.
                    switch (i)
                    {
                        case 0:
                            if (ckDeviceName.Checked)
                            {
                                item_cmd = 100001;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckDeviceName.Text + "......");
                            }
                            else continue;
                            break;
                        case 1:
                            if (ckSerialNumber.Checked)
                            {
                                item_cmd = 100002;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckSerialNumber.Text + "......");
                            }
                            else continue;
                            break;
                        case 2:
                            if (ckEquipmentIdentifier.Checked)
                            {
                                item_cmd = 100003;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckEquipmentIdentifier.Text + "......");
                            }
                            else continue;
                            break;
                        case 3:
                            if (ckSimCardNumber.Checked)
                            {
                                item_cmd = 100004;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckSimCardNumber.Text + "......");
                            }
                            else continue;
                            break;
                        case 4:
                            if (ckComSerialNumber.Checked)
                            {
                                item_cmd = 100006;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckComSerialNumber.Text + "......");
                            }
                            else continue;
                            break;
                        case 5:
                            if (ckComFactorySericalNumber.Checked)
                            {
                                item_cmd = 100007;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckComFactorySericalNumber.Text + "......");
                            }
                            else continue;
                            break;
                        case 6:
                            if (ckModuleVersion.Checked)
                            {
                                item_cmd = 100008;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckModuleVersion.Text + "......");
                            }
                            else continue;
                            break;
                        case 7:
                            if (ckGprsNumber.Checked)
                            {
                                item_cmd = 100009;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckGprsNumber.Text + "......");
                            }
                            else continue;
                            break;
                        case 8:
                            if (ckResetTime.Checked)
                            {
                                item_cmd = 100011;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckResetTime.Text + "......");
                            }
                            else continue;
                            break;
                        case 9:
                            if (ckMeterFirmware.Checked)
                            {
                                item_cmd = 100014;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMeterFirmware.Text + "......");
                            }
                            else continue;
                            break;
                        case 10:
                            if (ckManufacturerName.Checked)
                            {
                                item_cmd = 100015;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckManufacturerName.Text + "......");
                            }
                            else continue;
                            break;
                        case 11:
                            if (ckMeterYear.Checked)
                            {
                                item_cmd = 100016;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMeterYear.Text + "......");
                            }
                            else continue;
                            break;
                        case 12:
                            if (ckSPODESVersion.Checked)
                            {
                                item_cmd = 100017;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckSPODESVersion.Text + "......");
                            }
                            else continue;
                            break;
                        case 13:
                            if (ckAccountingPointData.Checked)
                            {
                                item_cmd = 100018;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckAccountingPointData.Text + "......");
                            }
                            else continue;
                            break;
                        case 14:
                            if (ckConstant_active.Checked)
                            {
                                item_cmd = 100019;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckConstant_active.Text + "......");
                            }
                            else continue;
                            break;
                        case 15:
                            if (ckConstant_reactive.Checked)
                            {
                                item_cmd = 100020;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckConstant_reactive.Text + "......");
                            }
                            else continue;
                            break;
                        case 16:
                            if (ckDeviceAddress.Checked)
                            {
                                item_cmd = 100022;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckDeviceAddress.Text + "......");
                            }
                            else continue;
                            break;
                        case 17:
                            if (ckMeterFWInFactory.Checked)
                            {
                                item_cmd = 100023;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMeterFWInFactory.Text + "......");
                            }
                            else continue;
                            break;
                        case 18:
                            if (ckNominalVoltage.Checked)
                            {
                                item_cmd = 300037;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckNominalVoltage.Text + "......");
                            }
                            else continue;
                            break;
                        case 19:
                            if (ckNominalCurrent.Checked)
                            {
                                item_cmd = 300038;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckNominalCurrent.Text + "......");
                            }
                            else continue;
                            break;
                        case 20:
                            if (ckNominalFrequency.Checked)
                            {
                                item_cmd = 300039;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckNominalFrequency.Text + "......");
                            }
                            else continue;
                            break;
                        case 21:
                            if (ckMaximumCurrent.Checked)
                            {
                                item_cmd = 300040;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMaximumCurrent.Text + "......");
                            }
                            else continue;
                            break;
                        case 22:
                            if (ckConfirmedSupplyVoltage.Checked)
                            {
                                item_cmd = 100024;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckConfirmedSupplyVoltage.Text + "......");
                            }
                            else continue;
                            break;
                        case 23:
                            if (ckReactive_pulse_output.Checked)
                            {
                                item_cmd = 110021;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckReactive_pulse_output.Text + "......");
                            }
                            else continue;
                            break;
                    }

                    // The command ID is an int, so the query text is fully fixed by item_cmd, for
                    // example "Select * From Command_UZ Where CmdID=100001".
                    Cmd = "Select * From Command_UZ Where CmdID={0}";
                    Cmd = string.Format(Cmd, item_cmd);
                    DataTable dt = database.GetTable(Cmd);
                    // An ID with no row in Command_UZ is skipped silently: nothing is logged after
                    // the caption that was already written.
                    if (dt.Rows.Count == 0) continue;

                    string rtn = "";
                    int data_type = 0;

                    Cmd = dt.Rows[0]["Obis"].ToString();       //OBIS描述
                    int cmd = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] s;
                    // The dotted OBIS text is turned into twelve hex digits, one byte per part.
                    // For example, "0.0.96.1.0.255" becomes "0000600100FF". A part above 255 or a
                    // non-number makes Convert.ToByte throw.
                    s = Cmd.Split('.');
                    Cmd = "";
                    for (int j = 0; j < s.Length; j++) Cmd += Convert.ToByte(s[j]).ToString("X2");

                    // The request address is ClassID, then the hex OBIS, then Attribute, each
                    // joined as plain text. For example, ClassID "0001" and Attribute "02" give
                    // "00010000600100FF02".
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + Cmd +
                        dt.Rows[0]["Attribute"].ToString();

                    Protocol.MeterCmd = MeterCmd;

                    // The address must be assigned to Protocol.MeterCmd before Read is called. The
                    // same Protocol object is reused for each item within one session.
                    Cmd = Protocol.Read();

                    // A null or empty reply counts as failure. It is logged in red with the
                    // protocol's error text, and the loop moves on to the next item without
                    // showing a dialog.
                    if (Cmd == "" || Cmd == null)
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black,
                            lang.GetLanguage("Success") + "\r");

                        // Chooses the display target by the same index i as the first switch. Most
                        // text items pass the reply through GetDetailData_DLMS and then
                        // StrHexToAsc.
                        switch (i)
                        {
                            case 0:
                                txtDeviceName.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 1:
                                txtSerialNumber.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 2:
                                txtEquipmentIdentifier.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 3:
                                txtSimCardNumber.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 4:
                                txtComSerialNumber.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 5:
                                txtComFactorySericalNumber.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 6:
                                txtModuleVersion.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 7:
                                txtGprsNumber.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 8:
                                // A numeric reply is converted with Convert.ToUInt32. A reply
                                // above the control's Maximum of 999999 makes the NumericUpDown
                                // Value setter throw, which ends the loop through the finally
                                // block.
                                numResetTime.Value = Convert.ToUInt32(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 9:
                                txtMeterFirmware.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 10:
                                txtManufacturerName.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 11:
                                txtMeterYear.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 12:
                                txtSPODESVersion.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 13:
                                txtAccountingPointData.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 14:
                                // The two meter constants are shown as GetDetailData_DLMS returns
                                // them, without StrHexToAsc or scaling.
                                txtConstant_active.Text = Format.GetDetailData_DLMS(Cmd);
                                break;
                            case 15:
                                txtConstant_reactive.Text = Format.GetDetailData_DLMS(Cmd);
                                break;
                            case 16:
                                // The control's range is 17 to 999999, so a meter address read
                                // outside that range throws when assigned to Value.
                                numDeviceAddress.Value = Convert.ToUInt32(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 17:
                                txtMeterFWInFactory.Text = Format.StrHexToAsc(Format.GetDetailData_DLMS(Cmd));
                                break;
                            case 18:
                                // The meter value is scaled by 0.01 (the decimal form of 10^-2).
                                // For example, a raw "23000" is shown as "230.00". The next three
                                // items use the same scaling.
                                txtNominalVoltage.Text = (Convert.ToDecimal(Format.GetDetailData_DLMS(Cmd)) * (decimal)Math.Pow(10.0, -2.0)).ToString();
                                break;
                            case 19:
                                txtNominalCurrent.Text = (Convert.ToDecimal(Format.GetDetailData_DLMS(Cmd)) * (decimal)Math.Pow(10.0, -2.0)).ToString();
                                break;
                            case 20:
                                txtNominalFrequency.Text = (Convert.ToDecimal(Format.GetDetailData_DLMS(Cmd)) * (decimal)Math.Pow(10.0, -2.0)).ToString();
                                break;
                            case 21:
                                txtMaximumCurrent.Text = (Convert.ToDecimal(Format.GetDetailData_DLMS(Cmd)) * (decimal)Math.Pow(10.0, -2.0)).ToString();
                                break;
                            case 22:
                                // Scaled by 0.01 like the nominal values, but stored in a
                                // NumericUpDown limited to 0–600. So a raw value above 60000 would
                                // throw.
                                numConfirmedSupplyVoltage.Value = Convert.ToDecimal(Format.GetDetailData_DLMS(Cmd)) * (decimal)Math.Pow(10.0, -2);
                                break;
                            case 23:
                                // A reply of "0" selects the second ("Disnable") entry. Any other
                                // reply selects the first ("Enable") entry.
                                if (Format.GetDetailData_DLMS(Cmd) == "0")
                                    cbReactive_pulse_output.SelectedIndex = 1;
                                else
                                    cbReactive_pulse_output.SelectedIndex = 0;
                                break;
                        }
                    }
                }
            }
            finally
            {
                // 断开通讯
                Protocol.ResetMeter();
                // Runs after ResetMeter, so the meter session is ended before the serial port is
                // released.
                Protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                // Cleared last, after the port is closed, so a new session cannot start while the
                // old port is still open.
                busy = false;
            }

        }

        /// <summary>
        /// 编程
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Same guard and session setup as the read handler. Only the item loop and the
            // per-item call differ.
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baut = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 looptime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared so that a stop request left over from an earlier run does not end this write
            // at once.
            stop = false;

            Protocol.Protocol Protocol = new Protocol.Protocol(3);
            Protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string primaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            Protocol.SetCom(port, baut);
            Protocol.SetPara(primaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            Protocol.Password = password;
            Protocol.HLSkey = null;
            Protocol.SleeppingTime = sleeptime;
            Protocol.WaittingTime = waittime;

            string ErrInfo = "";
            FormatData Format = new FormatData();

            try
            {
                busy = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (Protocol.ShakingHand(ref ErrInfo) == false)
                {
                    ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrInfo));
                    return;
                }
                else ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");


                string Cmd = string.Empty;
                string MeterCmd = string.Empty;

                string outData = string.Empty;
                // Only seven items are writable. Their order and the values sent must stay in step
                // with the export loop, which builds the same outData per item.
                for (int i = 0; i < 7; i++)
                {
                    Application.DoEvents();
                    if (stop == true) return;

                    int item_cmd = 0;
                    // As in the read loop, continue skips unchecked items, and break leads on to
                    // the table lookup and the write.
                    switch (i)
                    {
                        case 0:
                            if (ckResetTime.Checked)
                            {
                                item_cmd = 100011;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckResetTime.Text + "......");

                                // The NumericUpDown value is sent as decimal text. It is packed
                                // for the meter later by PackDlmsFormatData according to the row's
                                // DataType.
                                outData = numResetTime.Value.ToString();
                            }
                            else continue;
                            break;
                        case 1:
                            if (ckAccountingPointData.Checked)
                            {
                                item_cmd = 100018;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckAccountingPointData.Text + "......");

                                // The text box allows at most 30 characters. Its text is converted
                                // to a hex string with AscToStrHex before packing.
                                outData = Format.AscToStrHex(txtAccountingPointData.Text);
                            }
                            else continue;
                            break;
                        case 2:
                            if (ckDeviceAddress.Checked)
                            {
                                item_cmd = 100022;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckDeviceAddress.Text + "......");

                                // Always within 17 to 999999, because the NumericUpDown enforces
                                // that range.
                                outData = numDeviceAddress.Value.ToString();
                            }
                            else continue;
                            break;
                        case 3:
                            if (ckConfirmedSupplyVoltage.Checked)
                            {
                                item_cmd = 100024;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckConfirmedSupplyVoltage.Text + "......");

                                // The voltage is scaled by 100 and truncated to ushort. For
                                // example, 220.00 becomes 22000, and the 600 maximum becomes
                                // 60000, which still fits under 65535.
                                outData = ((ushort)(numConfirmedSupplyVoltage.Value * 100)).ToString();
                            }
                            else continue;
                            break;
                        case 4:
                            if (ckReactive_pulse_output.Checked)
                            {
                                item_cmd = 110021;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ckReactive_pulse_output.Text + "......");

                                // Index 0 sends the text form of 0x55, and index 1 sends "00".
                                // Both are then packed by DataType like every other item.
                                if (cbReactive_pulse_output.SelectedIndex == 0)
                                    outData = (0x55).ToString();
                                else
                                    outData = "00";
                            }
                            else continue;
                            break;
                        case 5:
                            if (ck_Enable_second_pulse.Checked)
                            {
                                item_cmd = 110022;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ck_Enable_second_pulse.Text + "......");

                                // The two second-pulse items always send "00". Only the command ID
                                // differs between them.
                                outData ="00";
                            }
                            else continue;
                            break;
                        case 6:
                            if (ck_Disable_second_pulse.Checked)
                            {
                                item_cmd = 110023;
                                ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, ck_Disable_second_pulse.Text + "......");

                                outData = "00";
                            }
                            else continue;
                            break;
                    }

                    Cmd = "Select * From Command_UZ Where CmdID={0}";
                    Cmd = string.Format(Cmd, item_cmd);
                    DataTable dt = database.GetTable(Cmd);
                    // A missing Command_UZ row skips the write for that item, after its caption
                    // has already been logged.
                    if (dt.Rows.Count == 0) continue;

                    int data_type = 0;

                    // DataType from the table decides how PackDlmsFormatData encodes outData, so
                    // the same text can be packed differently per item.
                    data_type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    Cmd = dt.Rows[0]["Obis"].ToString();       //OBIS描述
                    string[] s;
                    s = Cmd.Split('.');
                    Cmd = "";
                    for (int j = 0; j < s.Length; j++) Cmd += Convert.ToByte(s[j]).ToString("X2");

                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + Cmd +
                        dt.Rows[0]["Attribute"].ToString();

                    // Write_YN comes from the table row and is passed to Protocol as
                    // WriteOrAction. The database, not this code, decides how each item is sent.
                    int w_yn = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                    // outData is replaced by its packed form. For each checked item, the switch
                    // above assigns a new raw value before this line runs.
                    outData = Format.PackDlmsFormatData(outData, data_type);

                    // All three protocol fields must be set before Write is called, because the
                    // Protocol object is shared by every item in the session.
                    Protocol.WriteOrAction = w_yn;
                    Protocol.MeterCmd = MeterCmd;
                    Protocol.WriteData = outData;

                    // A failed write is logged in red, and the loop goes on with the next checked
                    // item.
                    bool isOk = Protocol.Write();
                    if (isOk == false)
                    {
                        ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Protocol.ReturnErrorInfo) + ")\r");
                    }
                    else ((Main_DORLERIO_1)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // 断开通讯
                Protocol.ResetMeter();
                // As in the read handler, the meter is reset and the port closed on every exit
                // path, including the handshake-failure return.
                Protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                busy = false;
            }
        }
        /// <summary>
        /// 导出配置文件
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Builds a configuration list from the same seven writable items without touching the
            // serial port. It does not check or set busy.
            FormatData Format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Collects the lines passed to CfgFile.Save: one header line followed by one line
                // per exported item.
                ArrayList cfgArray = new ArrayList();
                string Cmd = string.Empty;
                string COSEM = string.Empty;

                string outData = string.Empty;

                // The header line is "#" followed by the form's current, possibly localized,
                // title.
                cfgArray.Add("#" + this.Text);
                string name = "";

                // Mirrors the write loop item for item: same command IDs and same raw values,
                // packed the same way by DataType.
                for (int i = 0; i < 7; i++)
                {
                    Application.DoEvents();
                    // The stop flag is not reset here, so its current value decides whether the
                    // export runs. A return here still restores the cursor but saves nothing.
                    if (stop == true) return;

                    int item_cmd = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckResetTime.Checked)
                            {
                                item_cmd = 100011;
                                outData = numResetTime.Value.ToString();
                                name = ckResetTime.Text;
                            }
                            else continue;
                            break;
                        case 1:
                            if (ckAccountingPointData.Checked)
                            {
                                item_cmd = 100018;
                                outData = Format.AscToStrHex(txtAccountingPointData.Text);
                                name = ckAccountingPointData.Text;
                            }
                            else continue;
                            break;
                        case 2:
                            if (ckDeviceAddress.Checked)
                            {
                                item_cmd = 100022;
                                outData = numDeviceAddress.Value.ToString();
                                name = ckDeviceAddress.Text;
                            }
                            else continue;
                            break;
                        case 3:
                            if (ckConfirmedSupplyVoltage.Checked)
                            {
                                item_cmd = 100024;
                                outData = ((ushort)(numConfirmedSupplyVoltage.Value * 100)).ToString();
                                name = ckConfirmedSupplyVoltage.Text;
                            }
                            else continue;
                            break;
                        case 4:
                            if (ckReactive_pulse_output.Checked)
                            {
                                item_cmd = 110021;
                                if (cbReactive_pulse_output.SelectedIndex == 0)
                                    outData = (0x55).ToString();
                                else
                                    outData = "00";
                                name = ckReactive_pulse_output.Text;
                            }
                            else continue;
                            break;
                        case 5:
                            if (ck_Enable_second_pulse.Checked)
                            {
                                item_cmd = 110022;
                                outData = "00";
                                name = ck_Enable_second_pulse.Text;
                            }
                            else continue;
                            break;
                        case 6:
                            if (ck_Disable_second_pulse.Checked)
                            {
                                item_cmd = 110023;
                                outData = "00";
                                name = ck_Disable_second_pulse.Text;
                            }
                            else continue;
                            break;
                    }

                    Cmd = "Select * From Command_UZ Where CmdID={0}";
                    Cmd = string.Format(Cmd, item_cmd);
                    DataTable dt = database.GetTable(Cmd);
                    // Items with no Command_UZ row leave no line in the exported list.
                    if (dt.Rows.Count == 0) continue;

                    int data_type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    Cmd = dt.Rows[0]["Obis"].ToString();       //OBIS描述
                    string[] s;
                    s = Cmd.Split('.');
                    Cmd = "";
                    for (int j = 0; j < s.Length; j++) Cmd += Convert.ToByte(s[j]).ToString("X2");

                    COSEM = dt.Rows[0]["ClassID"].ToString() + Cmd +
                        dt.Rows[0]["Attribute"].ToString();

                    int w_yn = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                    outData = Format.PackDlmsFormatData(outData, data_type);

                    // Each line is "#*", then the COSEM address, the packed data, the checkbox
                    // caption and Write_YN, separated by "*". For example: "#*<ClassID><OBIS
                    // hex><Attribute>*<packed>*<caption>*<Write_YN>".
                    cfgArray.Add("#*" + COSEM + "*" + outData + "*" + name + "*" + w_yn);
                }

                // Only reached when the loop finishes. A stop request or an exception leaves the
                // collected lines unsaved.
                CfgFile cfg = new CfgFile();
                cfg.Save(cfgArray);
            }
            finally
            {
                // Restores the cursor even if a conversion or lookup above throws.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the "Select all" state to every checkbox in the group box that is currently
        /// visible.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox cb = c as CheckBox;
                // Hidden checkboxes are skipped, so "Select all" never selects items whose
                // controls are hidden. Non-checkbox controls in the group are ignored too.
                if (cb == null || cb.Visible == false) continue;
                // ckAll is itself in this collection, but assigning it its own value raises no new
                // CheckedChanged event, so this does not recurse.
                cb.Checked = ckAll.Checked;
            }
        }
    }
}
