/*
 * Reads and writes a meter's identification and settings over a DLMS serial link, and exports
 * chosen settings as a list. Each read or write click loads port and address settings from
 * sys.cfg, builds a new Protocol object and handshakes. It then walks a fixed index loop in which
 * each index ties one checkbox to a command id. For each checked id, the Command_UZ row supplies
 * ClassID, OBIS and Attribute for the request. The busy and stop fields are shared across the
 * handlers, and each session ends with ResetMeter and CloseCom in a finally block.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using Protocol;


namespace ELVERIX.PRISAFEN
{
    public partial class DeviceInfo : Form
    {
        /// <summary>
        /// Host form. It is stored as Form and cast to Main_PRISAFEN at every log call, so those
        /// casts hold because the constructor only accepts a Main_PRISAFEN.
        /// </summary>
        Form main;
        /// <summary>
        /// Looks up display text by key, both for labels and for turning the protocol's error codes
        /// into readable messages.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Converts between hex strings, character text and DLMS-encoded values, both when decoding
        /// replies and when packing values to write.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when a handshake fails.
        /// </summary>
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Checked at the top of every loop iteration in read, write and export. Read and write
        /// reset it to false before they open a session.
        /// </summary>
        bool stop = false;          //停止
        /// <summary>
        /// Set inside the try block and cleared in finally. Read and write return at once while it
        /// is set. This matters because Application.DoEvents inside the loops lets the buttons be
        /// clicked again in the middle of a session.
        /// </summary>
        bool busy = false;

        /// <summary>
        /// Source of the Command_UZ rows. Each selected item costs one query, keyed by its CmdID.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        string _metertype = "";

        /// <summary>
        /// m is kept as a Form and cast back to Main_PRISAFEN for every log call. canread and
        /// canwrite only enable the read and write buttons; export is not gated by them.
        /// </summary>
        public DeviceInfo(Main_PRISAFEN m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons it creates are dereferenced on the next lines.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region ---语言切换---
        /// <summary>
        /// Replaces the texts set in the designer, including the button captions, with the current
        /// language. Each CmdUZ key ends in the same number as the CmdId the loops send for that
        /// checkbox. For example, ckDeviceName uses key CmdUZ100001 and command 100001, so
        /// renumbering a command means updating both places.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnExportCfg.Text = lang.GetLanguage("Export");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckAll.Text = lang.GetLanguage("SelectAll");
            this.Text = lang.GetLanguage("DeviceInfo");

            {  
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
                this.ckConfirmedSupplyVoltage.Text = lang.GetLanguage("CmdUZ100024");
                this.ckReactive_pulse_output.Text = lang.GetLanguage("CmdUZ110021");
                this.ck_Enable_second_pulse.Text = lang.GetLanguage("CmdUZ110022");
                this.ck_Disable_second_pulse.Text = lang.GetLanguage("CmdUZ110023");
                this.ckDeviceID.Text = lang.GetLanguage("CmdUZ100040");
                this.ckIHDFirmware.Text = lang.GetLanguage("CmdUZ110024");
            }
        }
        #endregion 

        #region ---MDPara_Load---
        /// <summary>
        /// Language is applied before the combo items are added, since those item texts also come
        /// through lang.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // Item order matters: index 0 is the enable entry and index 1 the other entry. Read
            // sets and write tests these indexes directly.
            cbReactive_pulse_output.Items.Add(lang.GetLanguage("Enable"));
            cbReactive_pulse_output.Items.Add(lang.GetLanguage("Disnable"));
            // Selecting index 0 up front gives write and export a defined value even if no read
            // has happened yet.
            cbReactive_pulse_output.SelectedIndex = 0;
        }
        #endregion

        #region ---KeyWord---
        //抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Guard against re-entry while a previous session is still running its DoEvents loop.
            if (busy) return;
            // Settings are read from sys.cfg beside the executable on every click, so edits to
            // that file apply to the next read. Defaults are COM1, 1200 baud, and 200 and 1500 for
            // the sleep and wait timings. A non-numeric entry makes Convert.ToInt32 throw before
            // any port is touched.
            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string oSerial = myIni.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(myIni.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(myIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(myIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(myIni.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            // A new Protocol instance per click means no connection state carries over from one
            // session to the next.
            Protocol.Protocol oMD_Protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            oMD_Protocol.RS485 = Convert.ToBoolean(myIni.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = myIni.ReadStrValue("Config", "MeterNo", "");
            string sPrimaryAddress = myIni.ReadStrValue("Config", "PriAddr", "17");
            string sAddress = myIni.ReadStrValue("Config", "MeterAddr", "");
            string sPassword = myIni.ReadStrValue("Config", "Password", "");
            oMD_Protocol.SetCom(oSerial, baudRate);
            // PadLeft only pads to two characters. For example, "17" stays "17", "5" becomes "05",
            // an empty MeterAddr becomes "00", and longer values pass through unchanged.
            oMD_Protocol.SetPara(sPrimaryAddress.PadLeft(2, '0'), sAddress.PadLeft(2, '0'), sMeterNo);
            oMD_Protocol.Password = sPassword;
            // No HLS key is supplied; the only credential given to the protocol is the Password
            // value from sys.cfg.
            oMD_Protocol.HLSkey = null;
            oMD_Protocol.SleeppingTime = sleepTime;
            oMD_Protocol.WaittingTime = waitTime;
            string rtnStr = "";

            // Everything after this point sits inside the try, so the finally block resets and
            // closes the port on every exit. That includes a failed handshake, a stop, or an
            // exception thrown while decoding a reply.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");  //界面显示正在握手
                // On failure, the log gets the translated ReturnErrorInfo and the dialog shows the
                // translated rtnStr. The return still passes through finally.
                if (!oMD_Protocol.ShakingHand(ref rtnStr))    //握手
                {
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(oMD_Protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(rtnStr));
                    return;
                }
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string sSendData = string.Empty;

                // There are 26 indexes, one per readable item, and their order is the order of
                // requests on the wire and of lines in the log. The index d is matched twice, once
                // to choose CmdId and once to place the reply. Both switches must keep the same
                // index-to-control mapping.
                for (int d = 0; d < 26; d++)
                {
                    // Lets the log and cursor repaint between meter round trips. It is also the
                    // only point where the stop flag could change during the loop.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int CmdId = 0;
                    switch (d)
                    {
                        // In C#, continue inside a switch applies to the enclosing for loop. An
                        // unchecked box therefore skips straight to the next index, without a
                        // database query or a meter request.
                        case 0: if (!this.ckDeviceName.Checked)
                                continue;
                            CmdId = 100001;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckDeviceName.Text + "......");
                            break;
                        case 1: if (!this.ckSerialNumber.Checked)
                                continue;
                            CmdId = 100002;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckSerialNumber.Text + "......");
                            break;
                        case 2: if (!this.ckEquipmentIdentifier.Checked)
                                continue;
                            CmdId = 100003;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckEquipmentIdentifier.Text + "......");
                            break;
                        case 3: if (!this.ckSimCardNumber.Checked)
                                continue;
                            CmdId = 100004;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckSimCardNumber.Text + "......");
                            break;
                        case 4: if (!this.ckComSerialNumber.Checked)
                                continue;
                            CmdId = 100006;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckComSerialNumber.Text + "......");
                            break;
                        case 5: if (!this.ckComFactorySericalNumber.Checked)
                                continue;
                            CmdId = 100007;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckComFactorySericalNumber.Text + "......");
                            break;
                        case 6: if (!this.ckModuleVersion.Checked)
                                continue;
                            CmdId = 100008;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckModuleVersion.Text + "......");
                            break;
                        case 7: if (!this.ckGprsNumber.Checked)
                                continue;
                            CmdId = 100009;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckGprsNumber.Text + "......");
                            break;
                        case 8: if (!this.ckResetTime.Checked)
                                continue;
                            CmdId = 100011;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            break;
                        case 9: if (!this.ckMeterFirmware.Checked)
                                continue;
                            CmdId = 100014;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckMeterFirmware.Text + "......");
                            break;
                        case 10: if (!this.ckManufacturerName.Checked)
                                continue;
                            CmdId = 100015;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckManufacturerName.Text + "......");
                            break;
                        case 11: if (!this.ckMeterYear.Checked)
                                continue;
                            CmdId = 100016;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckMeterYear.Text + "......");
                            break;
                        case 12: if (!this.ckSPODESVersion.Checked)
                                continue;
                            CmdId = 100017;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckSPODESVersion.Text + "......");
                            break;
                        case 13: if (!this.ckAccountingPointData.Checked)
                                continue;
                            CmdId = 100018;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckAccountingPointData.Text + "......");
                            break;
                        case 14: if (!ckConstant_active.Checked)
                                 continue;
                             CmdId = 100019;
                             ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckConstant_active.Text + "......");
                             break;
                        case 15: if (!ckConstant_reactive.Checked)
                                 continue;
                             CmdId = 100020;
                             ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckConstant_reactive.Text + "......");
                            break;
                        case 16: if (!this.ckDeviceAddress.Checked)
                                continue;
                            CmdId = 100022;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckDeviceAddress.Text + "......");
                            break;
                        case 17: if (!this.ckMeterFWInFactory.Checked)
                                continue;
                            CmdId = 100023;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckMeterFWInFactory.Text + "......");
                            break;
                        // Indexes 18 to 21 use the 300xxx command ids; their replies are scaled by
                        // 10^-2 in the second switch.
                        case 18:
                            if (!this.ckNominalVoltage.Checked)
                                continue;
                            CmdId = 300037;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckNominalVoltage.Text + "......");
                            break;
                        case 19:
                            if (!this.ckNominalCurrent.Checked)
                                continue;
                            CmdId = 300038;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckNominalCurrent.Text + "......");
                            break;
                        case 20:
                            if (!this.ckNominalFrequency.Checked)
                                continue;
                            CmdId = 300039;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckNominalFrequency.Text + "......");
                            break;
                        case 21:
                            if (!this.ckMaximumCurrent.Checked)
                                continue;
                            CmdId = 300040;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckMaximumCurrent.Text + "......");
                            break;
                        case 22:
                            if (!this.ckConfirmedSupplyVoltage.Checked)
                                continue;
                            CmdId = 100024;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckConfirmedSupplyVoltage.Text + "......");
                            break;
                        // Index 23 belongs to a control that is hidden in the designer. ckAll
                        // skips hidden checkboxes, so this item is only read if something else
                        // checks it.
                        case 23: if (!this.ckReactive_pulse_output.Checked)
                                continue;
                            CmdId = 110021;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckReactive_pulse_output.Text + "......");
                            break;
                        case 24:
                            if (!this.ckDeviceID.Checked)
                                continue;
                            CmdId = 100040;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckDeviceID.Text + "......");
                            break;
                        case 25:
                            if (!this.ckIHDFirmware.Checked)
                                continue;
                            CmdId = 110024;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckIHDFirmware.Text + "......");
                            break;
                    }


                    // CmdId is an int from the switch, so the formatted query contains only
                    // digits.
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CmdId);
                    DataTable dtGY = database.GetTable(sql);
                    // With no matching row the item is skipped. Its "......" progress text stays
                    // in the log with no Success or Failure after it.
                    if (dtGY.Rows.Count == 0)
                    {
                        continue;
                    }

                    string objScript_Calc = "";
                    int objDataType = 0;

                    // The Obis column holds dotted decimal parts, and each part becomes two
                    // uppercase hex digits. For example, "1.0.0.2.0.255" becomes "0100000200FF". A
                    // part that is not a number from 0 to 255 makes Convert.ToByte throw.
                    sql = dtGY.Rows[0]["Obis"].ToString();
                    int wOrA = Convert.ToInt32(dtGY.Rows[0]["CmdID"].ToString());
                    string[] obis = sql.Split('.');
                    sql = "";
                    for (int i1 = 0; i1 < obis.Length; i1++)
                        sql += Convert.ToByte(obis[i1]).ToString("X2");
                    
                    // The request string is the ClassID text, then the OBIS hex, then the
                    // Attribute text, joined with no separators exactly as the row stores them.
                    sSendData = dtGY.Rows[0]["ClassID"].ToString() + sql + dtGY.Rows[0]["Attribute"].ToString();
                    oMD_Protocol.MeterCmd = sSendData;

                    //以上是读出时候的组包
                    sql = oMD_Protocol.Read();

                    // An empty or null reply logs a failure and moves on. The paired control keeps
                    // whatever it showed before.
                    if (sql == "" || sql == null)
                    {
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(oMD_Protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Same index as the first switch, so each reply lands in the control whose
                    // checkbox chose the command.
                    switch (d)
                    {
                        case 0:
                            // Text items are passed through StrHexToAsc after the DLMS value is
                            // extracted, so the box shows characters rather than hex.
                            txtDeviceName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 1:
                            txtSerialNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 2:
                            txtEquipmentIdentifier.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 3:
                            txtSimCardNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 4:
                            txtComSerialNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 5:
                            txtComFactorySericalNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 6:
                            txtModuleVersion.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 7:
                            txtGprsNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 8:
                            // The extracted value is parsed as an unsigned integer.
                            // NumericUpDown.Value throws ArgumentOutOfRangeException outside 0 to
                            // 999999, and the finally block then ends the session.
                            numResetTime.Value = Convert.ToUInt32(format.GetDetailData_DLMS(sql));
                            break;
                        case 9: txtMeterFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 10:
                            txtManufacturerName.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 11:
                            txtMeterYear.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 12:
                            txtSPODESVersion.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 13:
                            txtAccountingPointData.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 14:
                             // The two meter constants and the device ID (index 24) are shown
                             // exactly as GetDetailData_DLMS returns them, without hex-to-text
                             // conversion.
                             txtConstant_active.Text = format.GetDetailData_DLMS(sql);
                            break;
                        case 15:
                            txtConstant_reactive.Text = format.GetDetailData_DLMS(sql);
                            break;
                        case 16:
                            // The control's range here is 17 to 999999. A reply outside that range
                            // throws from the Value setter.
                            numDeviceAddress.Value = Convert.ToUInt32(format.GetDetailData_DLMS(sql));
                            break;
                        case 17:
                            txtMeterFWInFactory.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                        case 18:
                             // Raw integers are scaled by one hundredth. For example, a reply of
                             // "22000" gives 22000 × 0.01 = 220.00 and displays "220.00". Indexes
                             // 19 to 21 apply the same rule.
                             txtNominalVoltage.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(sql)) * (decimal)Math.Pow(10, -2)).ToString();
                            break;
                        case 19:
                            txtNominalCurrent.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(sql)) * (decimal)Math.Pow(10, -2)).ToString();
                            break;
                        case 20:
                            txtNominalFrequency.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(sql)) * (decimal)Math.Pow(10, -2)).ToString();
                            break;
                        case 21:
                             txtMaximumCurrent.Text = (Convert.ToDecimal(format.GetDetailData_DLMS(sql)) * (decimal)Math.Pow(10, -2)).ToString();
                            break;
                        case 22:
                             // A reply of 23050 becomes 230.50. The control allows 0 to 600 with
                             // two decimals, so a larger scaled value throws from the Value
                             // setter.
                             numConfirmedSupplyVoltage.Value = Convert.ToDecimal(format.GetDetailData_DLMS(sql)) * (decimal)Math.Pow(10, -2);
                            break;
                        case 23:
                             // Only an exact "0" selects index 1; any other value, including "00",
                             // selects index 0.
                             if (format.GetDetailData_DLMS(sql) == "0")
                                 cbReactive_pulse_output.SelectedIndex = 1;
                             else
                                 cbReactive_pulse_output.SelectedIndex = 0;
                            break;
                        case 24:
                             txtDeviceID.Text = format.GetDetailData_DLMS(sql);
                            break;
                        case 25:
                             txtHDFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(sql));
                            break;
                    }
                }//End for
            }
            finally
            {
                // ResetMeter runs before CloseCom, and both run on every exit from the try,
                // including the handshake-failure return.
                oMD_Protocol.ResetMeter();    //复位
                oMD_Protocol.CloseCom();
                this.Cursor = Cursors.Default;
                // Cleared last, so a new session cannot start until the port has been released.
                busy = false;
            }
        }
        #endregion

        /// <summary>
        /// Session setup, sys.cfg keys and the handshake match the read handler. Only seven items
        /// can be written.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string oSerial = myIni.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(myIni.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(myIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(myIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(myIni.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol oMD_Protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            oMD_Protocol.RS485 = Convert.ToBoolean(myIni.ReadStrValue("COM", "RS485", "False"));
            string sMeterNo = myIni.ReadStrValue("Config", "MeterNo", "");
            string sPrimaryAddress = myIni.ReadStrValue("Config", "PriAddr", "17");
            string sAddress = myIni.ReadStrValue("Config", "MeterAddr", "");
            string sPassword = myIni.ReadStrValue("Config", "Password", "");
            oMD_Protocol.SetCom(oSerial, baudRate);
            oMD_Protocol.SetPara(sPrimaryAddress.PadLeft(2, '0'), sAddress.PadLeft(2, '0'), sMeterNo);
            oMD_Protocol.Password = sPassword;
            oMD_Protocol.HLSkey = null;
            oMD_Protocol.SleeppingTime = sleepTime;
            oMD_Protocol.WaittingTime = waitTime;
            string rtnStr = "";

            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");  //界面显示正在握手
                if (!oMD_Protocol.ShakingHand(ref rtnStr))    //握手
                {
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(oMD_Protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(rtnStr));
                    return;
                }
                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string sSendData = string.Empty;
                string sWriteData = string.Empty;

                // Each of the seven cases also fills sWriteData as plain text. PackDlmsFormatData
                // later encodes that text using the row's DataType.
                for (int d = 0; d < 7; d++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int CmdId = 0;
                    switch (d)
                    {
                        case 0: if (!this.ckResetTime.Checked)
                                continue;
                            CmdId = 100011;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            // DecimalPlaces is left at its default of 0, so the value prints as a
                            // whole number, for example "180".
                            sWriteData = numResetTime.Value.ToString();
                            break;
                        case 1: if (!this.ckAccountingPointData.Checked)
                                continue;
                            CmdId = 100018;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckAccountingPointData.Text + "......");
                            // The accounting point text is converted to hex before packing. The
                            // designer caps the box at 30 characters.
                            sWriteData = format.AscToStrHex(txtAccountingPointData.Text);
                            break;
                        case 2: if (!this.ckDeviceAddress.Checked)
                                continue;
                            CmdId = 100022;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckDeviceAddress.Text + "......");
                            sWriteData = numDeviceAddress.Value.ToString();
                            break;
                        case 3:
                            if (!this.ckConfirmedSupplyVoltage.Checked)
                                continue;
                            CmdId = 100024;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckConfirmedSupplyVoltage.Text + "......");
                            // Volts are sent in hundredths. For example, 220.5 becomes 22050. The
                            // control's maximum of 600 gives 60000, which fits a UInt16 (at most
                            // 65535), and the cast drops any fraction left after multiplying by
                            // 100.
                            sWriteData = ((UInt16)(numConfirmedSupplyVoltage.Value * 100)).ToString();
                            break;
                        case 4:
                            if (!this.ckReactive_pulse_output.Checked)
                                continue;
                            CmdId = 110021;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ckReactive_pulse_output.Text + "......");
                            // Index 0 sends the text "85" and any other selection sends "00". Both
                            // go through the same DataType packing as every other item.
                            if (cbReactive_pulse_output.SelectedIndex == 0)
                                sWriteData = 85.ToString();
                            else
                                sWriteData = "00";
                            break;
                        case 5:
                            if (!this.ck_Enable_second_pulse.Checked)
                                continue; 
                            CmdId = 110022;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ck_Enable_second_pulse.Text + "......");
                            // The enable and disable second-pulse items both send "00". The
                            // difference comes only from the command id, 110022 or 110023, chosen
                            // above.
                            sWriteData = "00";
                            break;
                        case 6:
                            if (!this.ck_Disable_second_pulse.Checked)
                                continue; 
                            CmdId = 110023;
                            ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, ck_Disable_second_pulse.Text + "......");
                            sWriteData = "00";
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CmdId);
                    DataTable dtGY = database.GetTable(sql);
                    if (dtGY.Rows.Count == 0)
                    {
                        continue;
                    }

                    // The row's DataType tells PackDlmsFormatData how to encode sWriteData for
                    // this command.
                    int objDataType = Convert.ToInt16(dtGY.Rows[0]["DataType"].ToString());

                    sql = dtGY.Rows[0]["Obis"].ToString();
                    string[] obis = sql.Split('.');
                    sql = "";
                    for (int i1 = 0; i1 < obis.Length; i1++)
                        sql += Convert.ToByte(obis[i1]).ToString("X2");

                    sSendData = dtGY.Rows[0]["ClassID"].ToString() + sql + dtGY.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN value is handed to the protocol as WriteOrAction before
                    // Write is called.
                    oMD_Protocol.WriteOrAction = Convert.ToInt16(dtGY.Rows[0]["Write_YN"].ToString());
                    oMD_Protocol.MeterCmd = sSendData;
                    oMD_Protocol.WriteData = format.PackDlmsFormatData(sWriteData, objDataType); 
                    // A failed item logs the error and the loop continues. Items already written
                    // in this session are not undone.
                    bool returnValue = oMD_Protocol.Write();
                    if (!returnValue)
                    {
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(oMD_Protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                   
                }//End for
            }
            finally
            {
                oMD_Protocol.ResetMeter();    //复位
                oMD_Protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Builds a settings list from the same seven items that write supports. It never opens a
        /// port, reads no sys.cfg settings, and does not check busy. The first line is "#" followed
        /// by the form caption, which GetLocalLanguage has already translated.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {

            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList cfglist = new ArrayList();
                string sql = string.Empty;
                string sSendData = string.Empty;
                string sWriteData = string.Empty;
                cfglist.Add("#" + this.Text);

                string itemStr = "";
                // Same index-to-command mapping as the write loop; the two must be changed
                // together to keep exported lines matching what write sends.
                for (int d = 0; d < 7; d++)
                {
                    Application.DoEvents();
                    // The stop flag is honoured here as well, but export does not reset it first.
                    if (stop)
                        return;
                    int CmdId = 0;
                    switch (d)
                    {
                        case 0:
                            if (!this.ckResetTime.Checked)
                                continue;
                            CmdId = 100011;
                            sWriteData = numResetTime.Value.ToString();
                            // The checkbox caption goes into the line, so exported labels follow
                            // the language active at export time.
                            itemStr = ckResetTime.Text;
                            break;
                        case 1:
                            if (!this.ckAccountingPointData.Checked)
                                continue;
                            CmdId = 100018;
                            sWriteData = format.AscToStrHex(txtAccountingPointData.Text);
                            itemStr = ckAccountingPointData.Text;
                            break;
                        case 2:
                            if (!this.ckDeviceAddress.Checked)
                                continue;
                            CmdId = 100022;
                            sWriteData = numDeviceAddress.Value.ToString();
                            itemStr = ckDeviceAddress.Text;
                            break;
                        case 3:
                            if (!this.ckConfirmedSupplyVoltage.Checked)
                                continue;
                            CmdId = 100024;
                            sWriteData = ((UInt16)(numConfirmedSupplyVoltage.Value * 100)).ToString();
                            itemStr = ckConfirmedSupplyVoltage.Text;
                            break;
                        case 4:
                            if (!this.ckReactive_pulse_output.Checked)
                                continue;
                            CmdId = 110021;
                            if (cbReactive_pulse_output.SelectedIndex == 0)
                                sWriteData = 85.ToString();
                            else
                                sWriteData = "00";
                            itemStr = ckReactive_pulse_output.Text;
                            break;
                        case 5:
                            if (!this.ck_Enable_second_pulse.Checked)
                                continue;
                            CmdId = 110022;
                            sWriteData = "00";
                            itemStr = ck_Enable_second_pulse.Text;
                            break;
                        case 6:
                            if (!this.ck_Disable_second_pulse.Checked)
                                continue;
                            CmdId = 110023;
                            sWriteData = "00";
                            itemStr = ck_Disable_second_pulse.Text;
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CmdId);
                    DataTable dtGY = database.GetTable(sql);
                    if (dtGY.Rows.Count == 0)
                    {
                        continue;
                    }

                    int objDataType = Convert.ToInt16(dtGY.Rows[0]["DataType"].ToString());

                    sql = dtGY.Rows[0]["Obis"].ToString();
                    string[] obis = sql.Split('.');
                    sql = "";
                    for (int i1 = 0; i1 < obis.Length; i1++)
                        sql += Convert.ToByte(obis[i1]).ToString("X2");

                    sSendData = dtGY.Rows[0]["ClassID"].ToString() + sql + dtGY.Rows[0]["Attribute"].ToString();
                    int wOrA = Convert.ToInt16(dtGY.Rows[0]["Write_YN"].ToString());
                    // Each case assigns sWriteData before this line, so no value carries over from
                    // one item to the next. This line then replaces the plain text with its packed
                    // form.
                    sWriteData = format.PackDlmsFormatData(sWriteData, objDataType);
                    // Each line has the form "#*" + request + "*" + packed value + "*" + label +
                    // "*" + Write_YN. The request part is the same string write would send.
                    cfglist.Add("#*" + sSendData + "*" + sWriteData + "*" + itemStr + "*" + wOrA);

                }//End for

                // CfgFile receives the list even when no box is checked; in that case it holds
                // only the header line.
                CfgFile cfg = new CfgFile();
                cfg.Save(cfglist);

            }
            finally
            {         
                // Only the cursor needs restoring here, since export opens no port.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Every visible CheckBox inside gbMeterPara is set to match ckAll. ckAll is in that
        /// collection too, but assigning it its current value raises no CheckedChanged, so there is
        /// no recursion.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control item in this.gbMeterPara.Controls)
            {
                CheckBox ck = item as CheckBox;
                // Non-CheckBox controls and hidden checkboxes are skipped. The reset time,
                // communication module, supply voltage and pulse items therefore keep their
                // current state.
                if (ck == null || ck.Visible == false)
                    continue;
                ck.Checked = this.ckAll.Checked;
            }
        }

        /// <summary>
        /// Empty handler subscribed in InitializeComponent. Deleting it also requires removing that
        /// subscription from the designer file.
        /// </summary>
        private void gbMeterPara_Enter(object sender, EventArgs e)
        {

        }
    }
}
