/*
 * Lets the user read, write and export a set of communication-module parameters of a meter over a
 * DLMS link, each parameter picked by its own checkbox. Read and write both load serial settings
 * and meter addressing from sys.cfg, build a Protocol object, shake hands, then walk a fixed list
 * of steps. For each checked step, the command ID is looked up in the Command_UZ table, whose
 * Obis, ClassID and Attribute columns form the meter command. Read decodes each response into its
 * control, while write and export encode control values with PackDlmsFormatData. Export sends
 * nothing to the meter; it collects one text line per checked item and hands the list to CfgFile.
 * The busy flag and the finally blocks keep one meter session at a time and close the port on
 * every exit.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections;

namespace ELVERIX.ElveTro
{
    public partial class OtherCommParameters : Form
    {
        /// <summary>
        /// Translates captions by key, both in GetLocalLanguage and for log and error texts,
        /// including the error text returned in ReturnErrorInfo.
        /// </summary>
        private Language lang = new Language();

        /// <summary>
        /// Form-level formatter; the read, write and export handlers each declare their own local
        /// FormatData, which hides this field inside those methods.
        /// </summary>
        private FormatData format = new FormatData();

        /// <summary>
        /// Shows modal error messages, such as a failed handshake or a rejected IP address.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Checked at the top of every loop pass in read, write and export; when true the handler
        /// returns at once, and in read and write the finally block still closes the port. Read and
        /// write reset it to false before starting, while export only reads it.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Set while a read or write session runs. Both loops call Application.DoEvents, so a
        /// second button click can be dispatched mid-session; the early return on busy keeps two
        /// sessions from opening the same serial port.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// Source of the Command_UZ rows that map each command ID to its OBIS code, class,
        /// attribute, data type and write flag.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Holds the Main_ElveTro passed to the constructor, so the casts back to Main_ElveTro in
        /// every log call succeed.
        /// </summary>
        private Form main = null;

        /// <summary>
        /// Meter kind read from sys.cfg in MDPara_Load; empty when the MeterKind key is missing.
        /// </summary>
        private string _metertype = "";

        /// <summary>
        /// canread and canwrite gate only the read and write buttons. Export never opens the meter
        /// link, so it stays enabled. m is kept as a Form and cast back to Main_ElveTro for
        /// logging.
        /// </summary>
        public OtherCommParameters(Main_ElveTro m, bool canread, bool canwrite)
        {
            // Must run before the Enabled assignments below, because it is what creates the
            // buttons.
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

 
        /// <summary>
        /// Loads translated captions by key and fills the two combo boxes that the designer leaves
        /// empty. cbMode gets ServerMode at index 0 and ClientMode at index 1, cbHeartbeatFrame
        /// gets Enable at 0 and Disnable at 1. Read, write and export map meter values to and from
        /// these indexes, so the Add order must not change.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ModuleInformation");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            cbMode.Items.Add(lang.GetLanguage("ServerMode"));
            cbMode.Items.Add(lang.GetLanguage("ClientMode"));
            // Gives cbMode a selection, so write and export always find index 0 or 1 when they
            // encode the mode.
            cbMode.SelectedIndex = 0;

            ckMode.Text = lang.GetLanguage("CmdUZ500047");
            ckIPAddress.Text = lang.GetLanguage("CmdUZ500048");
            ckPort.Text = lang.GetLanguage("CmdUZ500049");
            ckAPN.Text = lang.GetLanguage("CmdUZ500050");
            ckHeartInterval.Text = lang.GetLanguage("CmdUZ500051");
            ckDetectTimeOfModuleRemove.Text = lang.GetLanguage("CmdUZ500040");
            ckGPRS_IMEI.Text = lang.GetLanguage("CmdUZ500035");
            ckModuleSimCardNumber.Text = lang.GetLanguage("CmdUZ500037");
            ckModuleStatus.Text = lang.GetLanguage("CmdUZ500038");
            ckActive.Text = lang.GetLanguage("CmdUZ500052");
            ckAll.Text = lang.GetLanguage("SelectAll");
            ckResetTime.Text = lang.GetLanguage("CmdUZ100011");
            lbSignalStrength.Text = lang.GetLanguage("SignalStrength");
            lbNetStatus.Text = lang.GetLanguage("NetStatus");
            lbType.Text = lang.GetLanguage("WAN_LAN_Type");
            // These captions use the plain English text as the lookup key, unlike the CmdUZ keys
            // above.
            ckModuleFirmware.Text = lang.GetLanguage("Module firmware");
            ckProtocol.Text = lang.GetLanguage("Module remote communication protocol");
            ckPDP_name.Text = lang.GetLanguage("PDP user name");
            ckPDP_password.Text = lang.GetLanguage("PDP password");
            ckHeartbeatFrame.Text = lang.GetLanguage("CmdUZ500057");
            cbHeartbeatFrame.Items.Add(lang.GetLanguage("Enable"));
            cbHeartbeatFrame.Items.Add(lang.GetLanguage("Disnable"));
            cbHeartbeatFrame.SelectedIndex = 0;
            ckSleepInterval.Text = lang.GetLanguage("CmdUZ500058");
            ckRewatchInterval.Text = lang.GetLanguage("CmdUZ500059");
        }

        /// <summary>
        /// Form Load handler; translation must come first because it creates the combo box items
        /// that are selected later.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Falls back to an empty string when sys.cfg has no MeterKind entry.
            _metertype = ini.ReadStrValue("Config", "MeterKind", "");

            // Gives cbProtocol a selection. Its DropDownList style and its two items (HDLC, TCP)
            // mean write and export always see one of the two texts they compare against.
            cbProtocol.SelectedIndex = 0;
        }

        #region 抄表

        /// <summary>
        /// Reads each checked item from the meter in a fixed order of 18 steps and shows the
        /// decoded values. The loop index chooses the command ID in the first switch and the
        /// decoder in the second, so both switches must keep the same case numbers for each item.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            // Connection settings come from sys.cfg beside the executable, and a missing key falls
            // back to the default shown, for example COM1 at 1200 baud. A non-numeric entry makes
            // Convert throw here, before the try, so no port has been opened yet.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string icCOM = ini.ReadStrValue("COM", "COM", "COM1");
            int icBaudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int icRespondTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int icWaitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Clears any earlier stop request so the new session is not ended at its first step.
            stop = false;

            // The link is always DLMS. RS485 must read as True or False text, because
            // Convert.ToBoolean throws on anything else.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterID = ini.ReadStrValue("Config", "MeterNo", "");

            // Defaults to 17 when PriAddr is missing.
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");

            string passwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(icCOM, icBaudrate);
            // Both addresses are left-padded to two characters, so 5 becomes 05; values already
            // two or more characters long pass unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterID);
            protocol.Password = passwd;
            // Clears HLSkey, so only the Password from sys.cfg is given to the protocol.
            protocol.HLSkey = null;
            protocol.SleeppingTime = icRespondTime;
            protocol.WaittingTime = icWaitTime;

            string mes = "";
            FormatData format = new FormatData();

            try
            {
                // Set inside the try so that the finally block is the one place that clears it.
                busy = true;
                // Cursor
                this.Cursor = Cursors.WaitCursor;
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // ShakingHand fills mes with a message key that is shown translated. Returning
                // here still runs finally, which resets the meter, closes the port and restores
                // the cursor.
                if (!protocol.ShakingHand(ref mes))
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(mes));

                    return;
                }

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string metercmd = string.Empty;

                // Steps 0..17 each belong to one checkbox; an unchecked step continues before any
                // log line or meter traffic.
                for (int i = 0; i < 18; i++)
                {
                    // Lets the window repaint and handle clicks between items, which is why busy
                    // guards against re-entry.
                    Application.DoEvents();
                    if (stop)
                        return;

                    int id = 0;

                    // Picks the command ID for this step. These IDs are only keys into Command_UZ;
                    // the meter command itself comes from the table row.
                    switch (i)
                    {
                        case 0:
                            if (!ckMode.Checked)
                                continue;
                            id = 500047;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                            break;
                        case 1:
                            if (!ckIPAddress.Checked)
                                continue;
                            id = 500048;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                            break;
                        case 2:
                            if (!ckPort.Checked)
                                continue;
                            id = 500049;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");

                            break;
                        case 3:
                            if (!ckAPN.Checked)
                                continue;
                            id = 500050;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                            break;
                        case 4:
                            if (!ckHeartInterval.Checked)
                                continue;
                            id = 500051;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                            break;
                        case 5:
                            if (!ckDetectTimeOfModuleRemove.Checked)
                                continue;
                            id = 500040;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckDetectTimeOfModuleRemove.Text + "......");
                            break;
                        case 6:
                            if (!ckGPRS_IMEI.Checked)
                                continue;
                            id = 500035;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckGPRS_IMEI.Text + "......");
                            break;
                        case 7:
                            if (!ckModuleSimCardNumber.Checked)
                                continue;
                            id = 500037;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckModuleSimCardNumber.Text + "......");
                            break;
                        case 8:
                            if (!ckModuleStatus.Checked)
                                continue;
                            id = 500038;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckModuleStatus.Text + "......");
                            break;
                        case 9:
                            // This checkbox, like ckProtocol and ckHeartbeatFrame, is hidden by
                            // the designer and skipped by ckAll, so the step runs only when the
                            // box is checked programmatically.
                            if (!ckMeterModuleUnionInfo.Checked)
                                continue;
                            id = 500039;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckMeterModuleUnionInfo.Text + "......");
                            break;
                        case 10:
                            if (!ckResetTime.Checked)
                                continue;
                            id = 100011;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            break;
                        case 11:
                            if (!ckModuleFirmware.Checked)
                                continue;
                            id = 100037;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckModuleFirmware.Text + "......");
                            break;
                        case 12:
                            if (!ckProtocol.Checked)
                                continue;
                            id = 100038;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckProtocol.Text + "......");
                            break;
                        case 13:
                            if (!ckPDP_name.Checked)
                                continue;
                            id = 500055;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckPDP_name.Text + "......");
                            break;
                        case 14:
                            if (!ckPDP_password.Checked)
                                continue;
                            id = 500056;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckPDP_password.Text + "......");
                            break;
                        case 15:
                            if (!ckHeartbeatFrame.Checked)
                                continue;
                            id = 500057;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckHeartbeatFrame.Text + "......");
                            break;
                        case 16:
                            if (!ckSleepInterval.Checked)
                                continue;
                            id = 500058;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                            break;
                        case 17:
                            if (!ckRewatchInterval.Checked)
                                continue;
                            id = 500059;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                            break;
                    }
                    

                    // Looks up the row for this ID. When no row exists the step is skipped, after
                    // its caption was logged but without a Success or Failure line.
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, id);
                    DataTable dt = database.GetTable(sql);

                    if (dt.Rows.Count == 0)
                        continue;

                    // Holds the raw response for this step; case 12 below reuses it for the binary
                    // string.
                    string paraValue = "";
                    int index = 0;

                    // Obis is stored as dotted decimal, and each part becomes two hex digits, so
                    // 1.0.1.8.0.255 turns into 0100010800FF. A part outside 0..255 makes
                    // Convert.ToByte throw, which ends the session through finally.
                    sql = dt.Rows[0]["Obis"].ToString();
                    int cmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString()); 

                    string[] cmd = sql.Split('.');
                    sql = "";
                    for (int c = 0; c < cmd.Length; c++)
                        sql += Convert.ToByte(cmd[c]).ToString("X2");

                    // The meter command is ClassID, then the hex OBIS, then Attribute, joined as
                    // text exactly as they are stored in the table.
                    metercmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    protocol.MeterCmd = metercmd;

                    // Read returns the response as text; an empty or null result means failure,
                    // and the cause is in ReturnErrorInfo.
                    paraValue = protocol.Read();
                    if ((paraValue == "") || (paraValue == null))
                    {
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                        // A failed item does not stop the loop, so later checked items are still
                        // read.
                        continue;

                    }

                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Decodes by step number. Most cases pass the response through
                    // GetDetailData_DLMS and, for text fields, through StrHexToAsc to turn hex
                    // pairs back into characters.
                    switch (i)
                    {
                        case 0://Mode
                            // Compares everything from the fourth character on with 3. A match
                            // selects index 0 (ServerMode) and any other value selects index 1,
                            // the inverse of the 3 or 2 chosen in write.
                            if (paraValue.Substring(3) == "3")
                                cbMode.SelectedIndex = 0;
                            else
                                cbMode.SelectedIndex = 1;

                            break;
                        case 1://IP地址
                            // Skips the first two characters and reads the next four hex pairs as
                            // decimal octets; when characters 2..9 are C0A8010A, the box shows
                            // 192.168.1.10.
                            txtIPAddress.Text = Convert.ToByte(paraValue.Substring(2, 2), 16).ToString() + "." +
                                                Convert.ToByte(paraValue.Substring(4, 2), 16).ToString() + "." +
                                                Convert.ToByte(paraValue.Substring(6, 2), 16).ToString() + "." +
                                                Convert.ToByte(paraValue.Substring(8, 2), 16).ToString();
                            break;
                        case 2://Port
                            // The NumericUpDown setter throws ArgumentOutOfRangeException for a
                            // value outside Minimum..Maximum (0..99999 for the port), which leaves
                            // the loop through finally.
                            numPort.Value = Convert.ToUInt32(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 3://APN
                            txtAPN.Text = format.StrHexToAsc(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 4://Heart Interval
                            // Convert.ToByte limits the value to 0..255, and the control itself
                            // accepts only 1..255.
                            numHeartInterval.Value = Convert.ToByte(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 5://Detect time of module remove
                            numDetectTimeOfModuleRemove.Value = Convert.ToUInt32(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 6://GPRS IMEI
                            txtGPRS_IMEI.Text = format.StrHexToAsc(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 7://moudle Sim-Card number
                            txtModuleSimCardNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 8://Module status
                            // n is a bit field: bits 2-4 give the signal strength 0..7, bits 5-7
                            // the network state, and bits 24-27 the WAN/LAN type. For n =
                            // 0x020000A4 this shows signal 1, net state 5 and type GPRS.
                            UInt32 n = Convert.ToUInt32(format.GetDetailData_DLMS(paraValue));
                            Byte m = (byte)((n >> 2) & 0x07);
                            txtSignalStrength.Text = m.ToString();

                            m = (byte)((n >> 5) & 0x07);
                            // Codes 6 and 7 fall to default and are shown as unknow followed by
                            // the number.
                            switch (m)
                            {
                                case 0:
                                    txtNetStatus.Text = "WLAN-INIT";
                                    break;
                                case 1:
                                    txtNetStatus.Text = "LAN-register,WAN-get IP";                                    
                                    break;
                                case 2:
                                    txtNetStatus.Text = "LAN-registered,WAN-connect to HES";
                                    break;
                                case 3:
                                    txtNetStatus.Text = "WLAN-Fault";
                                    break;
                                case 4:
                                    txtNetStatus.Text = "WLAN-TXRX,data transfer status";
                                    break;
                                case 5:
                                    txtNetStatus.Text = "WAN-idel,not get IP";
                                    break;
                                default:
                                    txtNetStatus.Text = "unknow:" + m.ToString();
                                    break;
                            }
                            

                            // Only codes 2, 12, 13 and 15 have names; any other 4-bit code shows
                            // as unknow:n.
                            m = (byte)((n >> 24) & 0x0F);
                            switch (m)
                            {
                                case 2:
                                    txtType.Text = "GPRS";
                                    break;
                                case 12:
                                    txtType.Text = "G3";
                                    break;
                                case 13:
                                    txtType.Text = "RF";
                                    break;
                                case 15:
                                    txtType.Text = "NB";
                                    break;
                                default:
                                    txtType.Text = "unknow:" + m.ToString();
                                    break;
                            }
                            break;
                        case 9://Meter-Module-UnionInfo
                            // Shown as GetDetailData_DLMS returns it, with no further decoding.
                            txtMeterModuleUnionInfo.Text = format.GetDetailData_DLMS(paraValue);
                            break;
                        case 10:
                            // The control accepts 0..999999.
                            numResetTime.Value = Convert.ToUInt32(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 11:
                            txtModuleFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 12:
                            // The byte is written as 8 binary digits, most significant first, so
                            // Substring(4, 2) holds bits 3 and 2. A value of 4 gives 00000100, so
                            // the bits are 01 and TCP is selected; bits 10 or 11 leave the current
                            // selection unchanged.
                            m = Convert.ToByte(format.GetDetailData_DLMS(paraValue));
                            paraValue = Convert.ToString(m, 2).PadLeft(8, '0');
                            if (paraValue.Substring(4, 2) == "00")
                                cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf("HDLC");
                            else if (paraValue.Substring(4, 2) == "01")
                                cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf("TCP");

                            break;
                        case 13:
                            txtPDP_name.Text = format.StrHexToAsc(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 14:
                            txtPDP_password.Text = format.StrHexToAsc(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 15:
                            // Meter value 1 selects index 0 (Enable) and 2 selects index 1; write
                            // adds the 1 back. Any other value gives an index outside the list,
                            // and the ComboBox setter rejects it with an exception.
                            cbHeartbeatFrame.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(paraValue)) - 1;
                            break;
                        case 16:
                            // The idle and remonitor values both have to fit 1..255 in their
                            // controls.
                            numSleepInterval.Value = Convert.ToByte(format.GetDetailData_DLMS(paraValue));
                            break;
                        case 17:
                            numRewatchInterval.Value = Convert.ToByte(format.GetDetailData_DLMS(paraValue));
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including a failed handshake, a stop request or an
                // exception while decoding, so the meter is reset, the port closed and busy
                // cleared.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }            
            
        }
        #endregion

        /// <summary>
        /// Accepts four dot-separated numbers from 0 to 255. Each octet matches 0-199 through an
        /// optional 1 and one or two digits, 200-249, or 250-255, so a two-digit form such as 05
        /// also matches. On a mismatch it shows the WrongIPAdress message itself, so callers only
        /// need to return false.
        /// </summary>
        public bool checkIpAddress(string ipAddr)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^((1??\d{1,2}|2[0-4]\d|25[0-5])\.){3}(1??\d{1,2}|2[0-4]\d|25[0-5])$");
            if (regex.Match(ipAddr).Success)
            {
                return true;
            }
            else
            {
                dlg.ErrorDlg(lang.GetLanguage("WrongIPAdress"));
                return false;
            }
        }

        #region 编程
        /// <summary>
        /// Writes each checked item to the meter in a fixed order of 14 steps. Unlike read, the
        /// first switch also encodes the control value into paraValue, and the read-only fields
        /// (IMEI, SIM number, module status, firmware, union info) have no step here. The IP
        /// address is validated before any port is opened.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }

            // Same sys.cfg keys and defaults as in read.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string icCOM = ini.ReadStrValue("COM", "COM", "COM1");
            int icBaudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int icRespondTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int icWaitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterID = ini.ReadStrValue("Config", "MeterNo", "");

            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");

            string passwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(icCOM, icBaudrate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterID);
            protocol.Password = passwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = icRespondTime;
            protocol.WaittingTime = icWaitTime;

            string mes = "";
            FormatData format = new FormatData();

            try
            {
                busy = true;
                // Cursor
                this.Cursor = Cursors.WaitCursor;
                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns through finally, so the meter is reset and the port
                // closed.
                if (!protocol.ShakingHand(ref mes))
                {
                    ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(mes));

                    return;
                }

                ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string metercmd = string.Empty;
                // Declared outside the loop, so it keeps the previous step's value until the
                // current case overwrites it; every case that goes on to the write sets it.
                string paraValue = string.Empty;

                // Steps 0..13. The numbering differs from read, so the same item can have
                // different case numbers in the two methods; reset time, for example, is step 10
                // in read and step 6 here.
                for (int i = 0; i < 14; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int id = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckMode.Checked)
                                continue;
                            id = 500047;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");

                            // Index 0 (ServerMode) is sent as 3 and index 1 as 2.
                            if (cbMode.SelectedIndex == 0)
                                paraValue = ("3");
                            else
                                paraValue = ("2");

                            break;
                        case 1:
                            if (!ckIPAddress.Checked)
                                continue;
                            id = 500048;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");                            

                            string[] ipaddr = txtIPAddress.Text.Split('.');
                            paraValue = "";
                            for (int c = 0; c < 4; c++)
                                paraValue += Convert.ToByte(ipaddr[c]).ToString("X2");

                            paraValue = Convert.ToUInt32(paraValue, 16).ToString();

                            break;
                        case 2:
                            if (!ckPort.Checked)
                                continue;
                            id = 500049;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");

                            // Decimal text of the control value; PackDlmsFormatData below converts
                            // it to the table's data type.
                            paraValue = numPort.Value.ToString();

                            break;
                        case 3:
                            if (!ckAPN.Checked)
                                continue;
                            id = 500050;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");

                            // Text fields are sent as the hex of their characters, the inverse of
                            // the StrHexToAsc call used when reading.
                            paraValue = format.AscToStrHex(txtAPN.Text);

                            break;
                        case 4:
                            if (!ckHeartInterval.Checked)
                                continue;
                            id = 500051;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");

                            paraValue = numHeartInterval.Value.ToString();

                            break;
                        case 5:
                            if (!ckDetectTimeOfModuleRemove.Checked)
                                continue;
                            id = 500040;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckDetectTimeOfModuleRemove.Text + "......");

                            paraValue = numDetectTimeOfModuleRemove.Value.ToString();

                            break;                        
                        case 6:
                            if (!ckResetTime.Checked)
                                continue;
                            id = 100011;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");

                            paraValue = numResetTime.Value.ToString();
                            
                            break;
                        case 7:
                            if (!ckProtocol.Checked)
                                continue;
                            id = 100038;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckProtocol.Text + "......");

                            // HDLC is sent as 0 and TCP as 4, which read decodes back through bits
                            // 3 and 2.
                            if (cbProtocol.Text == "HDLC")
                                paraValue = "0";
                            else if (cbProtocol.Text == "TCP")
                                paraValue = "4";
                            break;
                        case 8:
                            if (!ckPDP_name.Checked)
                                continue;
                            id = 500055;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckPDP_name.Text + "......");

                            paraValue = format.AscToStrHex(txtPDP_name.Text);

                            break;
                        case 9:
                            if (!ckPDP_password.Checked)
                                continue;
                            id = 500056;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckPDP_password.Text + "......");

                            paraValue = format.AscToStrHex(txtPDP_password.Text);

                            break;
                        case 10:
                            if (!ckHeartbeatFrame.Checked)
                                continue;
                            id = 500057;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckHeartbeatFrame.Text + "......");

                            // Index 0 goes out as 1 and index 1 as 2, matching the minus one in
                            // read.
                            paraValue = (cbHeartbeatFrame.SelectedIndex + 1).ToString();

                            break;
                        case 11:
                            if (!ckSleepInterval.Checked)
                                continue;
                            id = 500058;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");

                            paraValue = numSleepInterval.Value.ToString();

                            break;
                        case 12:
                            if (!ckRewatchInterval.Checked)
                                continue;
                            id = 500059;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");

                            paraValue = numRewatchInterval.Value.ToString();

                            break;
                        case 13:
                            if (!ckActive.Checked)
                                continue;
                            id = 500052;
                            ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, ckActive.Text + "......");

                            // Fixed value 00; only the ckActive box decides whether this step
                            // runs, and the step has no counterpart in read.
                            paraValue = "00";

                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, id);
                    DataTable dt = database.GetTable(sql);

                    if (dt.Rows.Count == 0)
                        continue;

                    // DataType tells PackDlmsFormatData how to encode paraValue. A non-numeric
                    // cell makes Convert.ToInt16 throw and ends the session through finally.
                    int dateType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString()); 

                    sql = dt.Rows[0]["Obis"].ToString();

                    string[] cmd = sql.Split('.');
                    sql = "";
                    for (int c = 0; c < cmd.Length; c++)
                        sql += Convert.ToByte(cmd[c]).ToString("X2");

                    metercmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // The table's Write_YN value sets the protocol's WriteOrAction for this
                    // command.
                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = metercmd;

                    // Packs the decimal or hex text into the DLMS form given by dateType. Export
                    // makes the same call, so exported values match what would be written.
                    protocol.WriteData = format.PackDlmsFormatData(paraValue, dateType);

                    // A failed write is logged, and the loop moves on to the next checked item.
                    bool b = protocol.Write();
                    if (!b)
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    else
                        ((Main_ElveTro)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Resets the meter and closes the port even after an early return or an exception.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }
        #endregion


        /// <summary>
        /// Copies ckAll's state to every visible checkbox placed directly in gbMeterPara, ckAll
        /// included; setting ckAll to its own value raises no second CheckedChanged. Hidden boxes
        /// such as ckProtocol, ckHeartbeatFrame and ckMeterModuleUnionInfo keep their state, and
        /// controls nested inside groupBox1 are not visited.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox cb = c as CheckBox;
                if (cb != null)
                    if (cb.Visible)
                        cb.Checked = ckAll.Checked;
            }
        }     

        /// <summary>
        /// Builds a configuration list from the checked writable items without touching the meter.
        /// It uses the same 14 steps and encodings as write, but keeps each result as a text line
        /// instead of sending it. It opens no port, does not set busy, and reads stop without
        /// resetting it.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            if (ckIPAddress.Checked)
            {
                // checkIpAddress shows its own error dialog, so an invalid address ends the export
                // before the cursor changes.
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }

            FormatData format = new FormatData();

            try
            {
                // Cursor
                this.Cursor = Cursors.WaitCursor;

                ArrayList list = new ArrayList();
                string sqlExport = string.Empty;

                string obis = string.Empty;
                string paraValue = string.Empty;

                // The first line is # followed by the window title, which GetLocalLanguage has
                // already translated.
                list.Add("#" + this.Text);

                // Caption of the current item, written into its line so the file names each
                // parameter in the user's language.
                string stcCaption = "";

                for (int i = 0; i < 14; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    int id = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckMode.Checked)
                                continue;
                            id = 500047;
                            if (cbMode.SelectedIndex == 0)
                                paraValue = ("3");
                            else
                                paraValue = ("2");

                            stcCaption = ckMode.Text;

                            break;
                        case 1:
                            if (!ckIPAddress.Checked)
                                continue;
                            id = 500048;

                            string[] ipaddr = txtIPAddress.Text.Split('.');
                            paraValue = "";
                            for (int c2 = 0; c2 < 4; c2++)
                                paraValue += Convert.ToByte(ipaddr[c2]).ToString("X2");

                            paraValue = Convert.ToUInt32(paraValue, 16).ToString();

                            stcCaption = ckIPAddress.Text;

                            break;
                        case 2:
                            if (!ckPort.Checked)
                                continue;
                            id = 500049;

                            paraValue = numPort.Value.ToString();

                            stcCaption = ckPort.Text;

                            break;
                        case 3:
                            if (!ckAPN.Checked)
                                continue;
                            id = 500050;

                            paraValue = format.AscToStrHex(txtAPN.Text);

                            stcCaption = ckAPN.Text;

                            break;
                        case 4:
                            if (!ckHeartInterval.Checked)
                                continue;
                            id = 500051;

                            paraValue = numHeartInterval.Value.ToString();

                            stcCaption = ckHeartInterval.Text;

                            break;
                        case 5:
                            if (!ckDetectTimeOfModuleRemove.Checked)
                                continue;
                            id = 500040;

                            paraValue = numDetectTimeOfModuleRemove.Value.ToString();

                            stcCaption = ckDetectTimeOfModuleRemove.Text;

                            break;
                        case 6:
                            if (!ckResetTime.Checked)
                                continue;
                            id = 100011;

                            paraValue = numResetTime.Value.ToString();

                            stcCaption = ckResetTime.Text;
                            
                            break;
                        case 7:
                            if (!ckProtocol.Checked)
                                continue;
                            id = 100038;

                            if (cbProtocol.Text == "HDLC")
                            {
                                paraValue = "0";
                            }
                            else if (cbProtocol.Text == "TCP")
                            {
                                paraValue = "4";
                            }

                            stcCaption = ckProtocol.Text;
                            break;
                        case 8:
                            if (!ckPDP_name.Checked)
                                continue;
                            id = 500055;

                            paraValue = format.AscToStrHex(txtPDP_name.Text);

                            stcCaption = ckPDP_name.Text;

                            break;
                        case 9:
                            if (!ckPDP_password.Checked)
                                continue;
                            id = 500056;

                            paraValue = format.AscToStrHex(txtPDP_password.Text);

                            stcCaption = ckPDP_password.Text;

                            break;
                        case 10:
                            if (!ckHeartbeatFrame.Checked)
                                continue;
                            id = 500057;

                            paraValue = (cbHeartbeatFrame.SelectedIndex + 1).ToString();

                            stcCaption = ckHeartbeatFrame.Text;

                            break;
                        case 11:
                            if (!ckSleepInterval.Checked)
                                continue;
                            id = 500058;

                            paraValue = numSleepInterval.Value.ToString();

                            stcCaption = ckSleepInterval.Text;

                            break;
                        case 12:
                            if (!ckRewatchInterval.Checked)
                                continue;
                            id = 500059;

                            paraValue = numRewatchInterval.Value.ToString();

                            stcCaption = ckRewatchInterval.Text;

                            break;
                        case 13:
                            if (!ckActive.Checked)
                                continue;
                            id = 500052;

                            paraValue = "00";

                            stcCaption = ckActive.Text;

                            break;
                    }
                    sqlExport = "Select * From Command_UZ Where CmdID={0}";
                    sqlExport = string.Format(sqlExport, id);
                    DataTable dt = database.GetTable(sqlExport);

                    // A step without a Command_UZ row adds no line.
                    if (dt.Rows.Count == 0)
                        continue;

                    int dateType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    sqlExport = dt.Rows[0]["Obis"].ToString();

                    // Same dotted-decimal to hex conversion of the OBIS code as in read and write.
                    string[] cmd = sqlExport.Split('.');
                    sqlExport = "";
                    for (int c = 0; c < cmd.Length; c++)
                        sqlExport += Convert.ToByte(cmd[c]).ToString("X2");

                    obis = dt.Rows[0]["ClassID"].ToString() + sqlExport + dt.Rows[0]["Attribute"].ToString();
                    // The write flag goes into the last field of the line as a number.
                    int write = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());                    

                    // paraValue is replaced by its packed form, the same data write would send.
                    paraValue = format.PackDlmsFormatData(paraValue, dateType);

                    // Line layout: #*, then class, hex OBIS and attribute joined together, then
                    // packed value, caption and write flag, with the fields separated by *.
                    list.Add("#*" + obis + "*" + paraValue + "*" + stcCaption + "*" + write.ToString());
                }

                // Hands the lines to CfgFile.Save; when no item is checked, the list holds only
                // the title line.
                CfgFile cfg = new CfgFile();
                cfg.Save(list);
            }
            finally
            {
                // Restores the cursor even when a conversion throws or stop ends the loop early.
                this.Cursor = Cursors.Default;
            }
        }

        
    }
}
