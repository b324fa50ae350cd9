/*
 * Reads, writes and exports the settings of a meter's communication module over a serial port,
 * using the DLMS mode of the Protocol class. All three actions work the same way. A fixed index
 * loop runs a switch that turns each checked checkbox into a numeric command ID. That ID is looked
 * up in the Command_UZ table, whose ClassID, dotted OBIS code and Attribute are joined into the
 * hex MeterCmd string. Reading decodes each reply into its control. Writing and exporting pack
 * control values with PackDlmsFormatData; writing sends them after a handshake, while exporting
 * collects them as text lines for CfgFile. Port and address settings are reread from sys.cfg on
 * every click, and the grid, select-all and reboot-time handlers keep the inputs consistent
 * between those actions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Protocol;
using Database;
using System.Security.Cryptography;
using IniFiles;

namespace ELVERIX.CALLEVIA_4_RP
{
    /// <summary>
    /// Dialog holding the helpers shared by all handlers: one Language instance for captions and
    /// error texts, one FormatData converter, one dialog helper, one database tool and the stop
    /// flag checked by each loop.
    /// </summary>
    public class OtherCommParameters : Form
    {
        /// <summary>
        /// Stored as Form but cast to Main_CALLEVIA_4_RP for logging. The constructor only accepts
        /// that type, so the casts hold.
        /// </summary>
        Form main;
        /// <summary>
        /// Shared by every handler for captions, log texts and error messages; keys that it cannot
        /// resolve are passed through exactly as the calls give them.
        /// </summary>
        Language lang = new Language();

        /// <summary>
        /// Converter used to decode replies (GetDetailData_DLMS, StrHexToAsc) and to build payloads
        /// (AscToStrHex, PackDlmsFormatData); the read handler also creates a local FormatData for
        /// a few of the same calls.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows modal error boxes for a failed handshake and for a rejected IP address.
        /// </summary>
        MyDlg dlg = new MyDlg();

        /// <summary>
        /// Reset to false when a read or write starts; each loop iteration checks it right after
        /// Application.DoEvents and returns at once when it is true, and the finally blocks still
        /// close the port.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_UZ rows; each loop queries it once per checked item, keyed by the
        /// command ID that the switch chose.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// canread and canwrite only gate the Read and Write buttons; Export stays enabled whatever
        /// they are, because it never touches the meter.
        /// </summary>
        public OtherCommParameters(Main_CALLEVIA_4_RP m, bool canread, bool canwrite)
        {
            // Must run first, because it creates the buttons that the next lines enable or
            // disable.
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        //将界面转换成当地语言显示
        private void GetLocalLanguage()
        {
            // Runs once from the Load handler. It adds items to cbMode and cbHeartbeatFrame
            // without clearing them, so a second call would duplicate those entries; cbRebootTime
            // is cleared first, so it would not.
            this.Text = lang.GetLanguage("ModuleInformation");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            //gbMeterPara
            {
                // Item order matters: index 0 is written as "3" and index 1 as "2", and on read a
                // value of "3" selects index 0.
                cbMode.Items.Add(lang.GetLanguage("ServerMode"));
                cbMode.Items.Add(lang.GetLanguage("ClientMode"));
                cbMode.SelectedIndex = 0;
                // Each caption key carries the same number as the command ID the loops use for
                // that checkbox, for example CmdUZ500047 and command 500047 for ckMode.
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


                // Caption for the select-all box, whose handler copies its state to every visible
                // checkbox in the group.
                ckAll.Text = lang.GetLanguage("SelectAll");

                ckResetTime.Text = lang.GetLanguage("CmdUZ100011");

                lbSignalStrength.Text = lang.GetLanguage("SignalStrength");
                lbNetStatus.Text = lang.GetLanguage("NetStatus");
                lbType.Text = lang.GetLanguage("WAN_LAN_Type");

                ckModuleFirmware.Text = lang.GetLanguage("Module firmware");
                ckProtocol.Text = lang.GetLanguage("Module remote communication protocol");
                ckPDP_name.Text = lang.GetLanguage("PDP user name");
                ckPDP_password.Text = lang.GetLanguage("PDP password");
                ckHeartbeatFrame.Text = lang.GetLanguage("CmdUZ500057");
                // Enable is index 0 and Disable is index 1; write and export send SelectedIndex +
                // 1 (1 or 2), and read subtracts 1 again.
                cbHeartbeatFrame.Items.Add(lang.GetLanguage("Enable"));
                cbHeartbeatFrame.Items.Add(lang.GetLanguage("Disnable"));
                cbHeartbeatFrame.SelectedIndex = 0;
                ckSleepInterval.Text = lang.GetLanguage("CmdUZ500058");
                ckRewatchInterval.Text = lang.GetLanguage("CmdUZ500059");
                ckDestination_list.Text = lang.GetLanguage("CmdUZ500072");
                lbDestination.Text = lang.GetLanguage("Destination");
                btnAdd.Text = lang.GetLanguage("Add");
                btnDelete.Text = lang.GetLanguage("Delete");
                gridDestination.Columns[0].HeaderText = lang.GetLanguage("Index");
                gridDestination.Columns[1].HeaderText = lang.GetLanguage("Destination");
                ckSimSelection.Text = lang.GetLanguage("CmdUZ500082");
                // The four SIM items come from the designer; the selected index is sent as the
                // value itself and read back directly as the index, so a value outside 0 to 3
                // cannot be shown.
                cbSimSelection.SelectedIndex = 0;
                ckModuleRebootTime.Text = lang.GetLanguage("CmdUZ500084");
                ckCSQ_threshold.Text = lang.GetLanguage("CmdUZ500085");
                // Clearing drops the designer's two items so the translated ones take their
                // places: index 0 means disabled and index 1 means enabled, the mapping that the
                // write, export and SelectedIndexChanged code all assume.
                cbRebootTime.Items.Clear();
                cbRebootTime.Items.Add(lang.GetLanguage("Disnable"));
                cbRebootTime.Items.Add(lang.GetLanguage("Enable"));
                // Setting index 0 raises SelectedIndexChanged, which disables the time picker
                // until Enable is chosen.
                cbRebootTime.SelectedIndex = 0;

                // Unit labels: label3 sits by the heartbeat interval, label4 and label5 by the two
                // GPRS intervals (minutes), and label1 and label2 by the removal-detect and reset
                // times (seconds).
                label3.Text = lang.GetLanguage("unit_min.");
                label4.Text = lang.GetLanguage("unit_min.");
                label5.Text = lang.GetLanguage("unit_min.");
                label1.Text = lang.GetLanguage("unit_s");
                label2.Text = lang.GetLanguage("unit_s");
            }
        }

        //窗体加载执行
        private void MDPara_Load(object sender, EventArgs e)
        {
            //将界面转换成当地语言
            GetLocalLanguage();

            // The configuration file is always sys.cfg in the executable's folder, with the same
            // path in every handler.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";   

            // Stores the MeterKind entry, empty when the key is missing, in the field declared
            // further down.
            _metertype = ini.ReadStrValue("Config", "MeterKind", "");

            // Index 0 is HDLC, per the designer's item list; the combo and its checkbox are
            // hidden, so this is the value any write or export of the protocol item would use.
            cbProtocol.SelectedIndex = 0;
        }

        //获取电表参数
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings are reread on every click, so edits to sys.cfg apply without reopening the
            // dialog.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";

            //串口相关参数
            string CommPortName = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on non-numeric text; because this runs before the try block,
            // such an error leaves the cursor and button untouched and no port is opened.
            int BaudRate = System.Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = System.Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            //用户取消刷表标志初始化
            stop = false;

            //实例化修改协议实例  

            Protocol.Protocol Pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            // Convert.ToBoolean accepts "True" or "False" in any case; any other text throws here,
            // before the port is configured.
            Pro.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            // When the key is missing, the primary address falls back to "17".
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            Pro.SetCom(CommPortName, BaudRate);
            // PadLeft only lengthens short values: "5" becomes "05", an empty MeterAddr becomes
            // "00", and longer values pass unchanged.
            Pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            Pro.Password = Password;
            Pro.HLSkey = null;
            Pro.SleeppingTime = SleeppingTime;
            Pro.WaittingTime = WaittingTime;

            // Filled by ShakingHand through the ref argument; on failure it is the language key
            // for the error dialog.
            string RtnStr =   "";
            FormatData F = new FormatData();
            //给出握手包
            try
            {
                // The wait cursor and the disabled Read button are restored in the finally block
                // on every exit path.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing is read until the handshake succeeds. A failure returns from inside the
                // try, so the finally block still resets the meter, closes the port and re-enables
                // the button.
                if (Pro.ShakingHand(ref RtnStr) == false)
                {
                    //写状态日志 抄表状态栏 记录此次抄表
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(RtnStr));
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                // MeterCmd and cmd are reused in every iteration; cmd serves in turn as the SQL
                // text, the hex OBIS and a scratch decode buffer.
                string MeterCmd = string.Empty;
                string cmd = string.Empty;
                // Indices 0 to 21 pick the command in the first switch and the decoder in the
                // second, so both switches must keep the same numbering. This order differs from
                // the write and export loops; for example, the reset time is 10 here and 6 there.
                for (int i = 0; i < 22; i++)
                {
                    // Lets the form repaint and log lines appear between the slow serial
                    // exchanges; the Read button is already disabled, so it cannot start a second
                    // read.
                    Application.DoEvents();
                    if (stop == true)
                        return;

                    // Every index from 0 to 21 has a case that either continues or assigns an ID,
                    // so the query never runs with 0.
                    int cmdID =0;
                    switch (i)
                    {
                        /***********************************************************/
                        case 0:
                            // A continue inside a switch in C# goes on to the loop's next index,
                            // so unchecked items are skipped without a query or a log line.
                            if (ckMode.Checked == false)
                                continue;
                            cmdID = 500047;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMode.Text + "......");
                            break;
                        case 1:
                            if (ckIPAddress.Checked == false)
                                continue;
                            cmdID = 500048;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckIPAddress.Text + "......");
                            break;
                        case 2:
                            if (ckPort.Checked == false)
                                continue;
                            cmdID = 500049;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckPort.Text + "......");
                            break;
                        case 3:
                            if (ckAPN.Checked == false)
                                continue;
                            cmdID = 500050;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckAPN.Text + "......");
                            break;
                        case 4:
                            if (ckHeartInterval.Checked == false)
                                continue;
                            cmdID = 500051;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckHeartInterval.Text + "......");
                            break;
                        case 5:
                            if (ckDetectTimeOfModuleRemove.Checked == false)
                                continue;
                            cmdID = 500040;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckDetectTimeOfModuleRemove.Text + "......");
                            break;
                        case 6:
                            if (ckGPRS_IMEI.Checked == false)
                                continue;
                            cmdID = 500035;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckGPRS_IMEI.Text + "......");
                            break;
                        case 7:
                            if (ckModuleSimCardNumber.Checked == false)
                                continue;
                            cmdID = 500037;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckModuleSimCardNumber.Text + "......");
                            break;
                        case 8:
                            if (ckModuleStatus.Checked == false)
                                continue;
                            cmdID = 500038;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckModuleStatus.Text + "......");
                            break;
                        case 9:
                            // ckMeterModuleUnionInfo is hidden in the designer, and the select-all
                            // handler skips hidden boxes, so this case only runs if the box is
                            // checked some other way.
                            if (ckMeterModuleUnionInfo.Checked == false)
                                continue;
                            cmdID = 500039;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMeterModuleUnionInfo.Text + "......");
                            break;
                        case 10:
                            if (ckResetTime.Checked == false)
                                continue;
                            cmdID = 100011;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckResetTime.Text + "......");
                            break;
                        case 11:
                            if (ckModuleFirmware.Checked == false)
                                continue;
                            cmdID = 100037;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckModuleFirmware.Text + "......");
                            break;
                        case 12:
                            if (ckProtocol.Checked == false)
                                continue;
                            cmdID = 100038;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckProtocol.Text + "......");
                            break;
                        case 13:
                            if (ckPDP_name.Checked == false)
                                continue;
                            cmdID = 500055;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckPDP_name.Text + "......");
                            break;
                        case 14:
                            if (ckPDP_password.Checked == false)
                                continue;
                            cmdID = 500056;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckPDP_password.Text + "......");
                            break;
                        case 15:
                            if (ckHeartbeatFrame.Checked == false)
                                continue;
                            cmdID = 500057;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckHeartbeatFrame.Text + "......");
                            break;
                        case 16:
                            if (ckSleepInterval.Checked == false)
                                continue;
                            cmdID = 500058;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckSleepInterval.Text + "......");
                            break;
                        case 17:
                            if (ckRewatchInterval.Checked == false)
                                continue;
                            cmdID = 500059;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckRewatchInterval.Text + "......");
                            break;
                        case 18:
                            if (ckDestination_list.Checked == false)
                                continue;
                            cmdID = 500072;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckDestination_list.Text + "......");
                            break;
                        case 19:
                            if (ckSimSelection.Checked == false)
                                continue;
                            cmdID = 500082;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckSimSelection.Text + "......");
                            break;
                        case 20:
                            if (ckModuleRebootTime.Checked == false)
                                continue;
                            cmdID = 500084;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckModuleRebootTime.Text + "......");
                            break;
                        case 21:
                            if (ckCSQ_threshold.Checked == false)
                                continue;
                            cmdID = 500085;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckCSQ_threshold.Text + "......");
                            break;
                    }

                    // The ID is an int formatted into the query, so only digits reach the SQL
                    // text.
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdID);

                    DataTable dt = database.GetTable(cmd);
                    // If no row exists for the ID, the item is skipped silently, and the log line
                    // ending in "......" gets no result.
                    if (dt.Rows.Count == 0)
                        continue;

                    string ClassID = "";
                    int DataType = 0;

                    // The OBIS text is dotted decimal; each part becomes two hex digits, so
                    // "0.0.25.6.0.255" turns into "0000190600FF". A part above 255 makes
                    // Convert.ToByte throw.
                    cmd = dt.Rows[0]["Obis"].ToString();
                    int CmdID = System.Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] MeterAddress = cmd.Split('.');
                    cmd = "";
                    for (int k = 0; k < MeterAddress.Length; k++)
                        cmd += System.Convert.ToByte(MeterAddress[k]).ToString("X2");
                    // ClassID and Attribute are added as stored in the table, with no padding or
                    // conversion here.
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();

                    Pro.MeterCmd = MeterCmd;
                    // The reply is a hex string; the decoders below treat its first two characters
                    // as a header before the value, as the IP and destination cases show.
                    string DataLenAndText = Pro.Read();

                    // A null or empty reply counts as a failure: it is logged with the protocol's
                    // error text, and the loop goes on to the next item rather than aborting.
                    if (DataLenAndText == "" || DataLenAndText == null)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Pro.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                    switch (i)
                    {
                        case 0:
                            // Substring(3) keeps everything from the fourth character on; a reply
                            // such as "1603" gives "3" and selects index 0, and any other
                            // remainder selects index 1.
                            if (DataLenAndText.Substring(3) == "3")
                                cbMode.SelectedIndex = 0;
                            else
                                cbMode.SelectedIndex = 1;
                            break;
                        case 1:
                            txtIPAddress.Text = Convert.ToByte(DataLenAndText.Substring(2, 2), 16).ToString() + "." + Convert.ToByte(DataLenAndText.Substring(4, 2), 16).ToString() + "." + Convert.ToByte(DataLenAndText.Substring(6, 2), 16).ToString() + "." + Convert.ToByte(DataLenAndText.Substring(8, 2), 16).ToString();
                            break;
                        case 2:
                            // Setting NumericUpDown.Value outside the control's Minimum to Maximum
                            // range (0 to 99999 here) throws ArgumentOutOfRangeException, which
                            // leaves the handler after the finally block runs.
                            numPort.Value = Convert.ToUInt32(F.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 3:
                            // The decoded value is hex text; StrHexToAsc turns it back into
                            // readable characters for the APN box.
                            txtAPN.Text = F.StrHexToAsc(F.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 4:
                            // Convert.ToByte rejects values above 255, and the control's minimum
                            // of 1 rejects 0, so either reply ends the read with an exception.
                            numHeartInterval.Value = Convert.ToByte(F.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 5:
                            numDetectTimeOfModuleRemove.Value = Convert.ToUInt32(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 6:
                            txtGPRS_IMEI.Text = format.StrHexToAsc(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 7:
                            txtModuleSimCardNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 8:
                            // The status word packs three fields. Bits 2 to 4 hold the signal
                            // strength (0 to 7), bits 5 to 7 the net status, and bits 24 to 27 the
                            // link type. For 0x02000064, the signal is 1, the status is 3
                            // ("WLAN-Fault") and the type is 2 ("GPRS").
                            UInt32 result = Convert.ToUInt32(format.GetDetailData_DLMS(DataLenAndText));
                            byte bit_code = (byte)((result >> 2) & 0x07);
                            txtSignalStrength.Text = bit_code.ToString();

                            bit_code = (byte)((result >> 5) & 0x07);
                            switch (bit_code)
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
                                    txtNetStatus.Text = "unknow:" + bit_code.ToString();
                                    break;
                            }

                            // Only four link-type codes have names; any other code from 0 to 15 is
                            // shown as "unknow:" followed by the number.
                            bit_code = (byte)((result >> 24) & 0x0F);
                            switch (bit_code)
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
                                    txtType.Text = "unknow:" + bit_code.ToString();
                                    break;
                            }
                            break;
                        case 9:
                            txtMeterModuleUnionInfo.Text = format.GetDetailData_DLMS(DataLenAndText);
                            break;
                        case 10:
                            numResetTime.Value = Convert.ToUInt32(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 11:
                            txtModuleFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 12:
                            byte communicationProtocol = Convert.ToByte(format.GetDetailData_DLMS(DataLenAndText));
                            // The byte becomes eight binary characters, most significant first, so
                            // characters 4 and 5 are bits 3 and 2. The value 4 ("00000100") gives
                            // "01", which selects TCP, and 0 gives "00", which selects HDLC. Other
                            // patterns leave the combo unchanged.
                            cmd = Convert.ToString(communicationProtocol, 2).PadLeft(8, '0');
                            if (cmd.Substring(4, 2) == "00")
                                cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf("HDLC");
                            else if (cmd.Substring(4, 2) == "01")
                                cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf("TCP");
                            break;
                        case 13:
                            txtPDP_name.Text = format.StrHexToAsc(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 14:
                            txtPDP_password.Text = format.StrHexToAsc(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 15:
                            // Values 1 and 2 map to indices 0 and 1; anything else gives an index
                            // the combo rejects with an exception.
                            cbHeartbeatFrame.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(DataLenAndText)) - 1;
                            break;
                        case 16:
                            numSleepInterval.Value = Convert.ToByte(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 17:
                            numRewatchInterval.Value = Convert.ToByte(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 18:
                            // Rows are rebuilt from the reply; each Add raises RowsAdded, which
                            // renumbers the first column, so the 1 passed in is replaced.
                            gridDestination.Rows.Clear();
                            // The reply's first two characters are replaced with "02" before
                            // decoding, and the decoded text is split on ';', with each piece
                            // converted from hex to text as one grid row.
                            cmd = format.GetDetailData_DLMS("02" + DataLenAndText.Substring(2));

                            string[] Destinations = cmd.Split(';');
                            for (int j = 0; j < Destinations.Length; j++)
                            {
                                gridDestination.Rows.Add(1, format.StrHexToAsc(Destinations[j]));
                            }
                            break;
                        case 19:
                            // The value becomes the SIM combo's index directly; only 0 to 3 exist.
                            cbSimSelection.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                        case 20:
                            // This case bypasses GetDetailData_DLMS and reads six hex characters
                            // at offset 12. "FFFFFF" means no reboot time and selects Disable.
                            if (DataLenAndText.Substring(12, 6) == "FFFFFF")
                                cbRebootTime.SelectedIndex = 0;
                            else
                            {
                                // Each hex byte becomes a two-digit decimal, so "0C1E00" becomes
                                // "123000". ParseExact with "HHmmss" then gives 12:30:00, and an
                                // hour above 23 makes it throw FormatException.
                                cmd = Convert.ToByte(DataLenAndText.Substring(12, 2), 16).ToString().PadLeft(2, '0') + Convert.ToByte(DataLenAndText.Substring(14, 2), 16).ToString().PadLeft(2, '0') + Convert.ToByte(DataLenAndText.Substring(16, 2), 16).ToString().PadLeft(2, '0');

                                dtModuleRebootTime.Value = DateTime.ParseExact(cmd, "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                cbRebootTime.SelectedIndex = 1;
                            }
                            break;
                        case 21:
                            numCSQ_threshold.Value = Convert.ToByte(format.GetDetailData_DLMS(DataLenAndText));
                            break;
                    }
                }

            }
            finally
            {
                // Runs on every exit, including the handshake failure, a stop request and
                // exceptions from the decoders, so the session is reset and the port closed before
                // the button comes back.
                Pro.ResetMeter();
                Pro.CloseCom();

                this.btnReadMeter.Enabled = true;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// 检测IP地址合法性
        /// </summary>
        /// <param name="ipAddr"></param>
        /// <returns></returns>
        public bool checkIpAddress(string ipAddr)
        {
            Regex regex = new Regex(@"^((1??\d{1,2}|2[0-4]\d|25[0-5])\.){3}(1??\d{1,2}|2[0-4]\d|25[0-5])$");
            if (regex.Match(ipAddr).Success) return true;
            dlg.ErrorDlg(lang.GetLanguage("WrongIPAdress"));
            return false;
        }

        //设置电表参数
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //检测IP地址
            if (ckIPAddress.Checked)
                if (!checkIpAddress(txtIPAddress.Text))
                    return;

            // The IP check above runs before any setting is read or the port opened, so a rejected
            // address aborts without contacting the meter. From here on the setup mirrors the read
            // handler.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            //串口相关参数
            string CommPortName = ini.ReadStrValue("COM", "COM", "COM1");
            // Parsing errors throw here, before the try block, just as in the read handler.
            int BaudRate = System.Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = System.Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            //用户取消刷表标志初始化
            stop = false;

            //实例化修改协议实例  

            Protocol.Protocol Pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            Pro.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            Pro.SetCom(CommPortName, BaudRate);
            Pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            Pro.Password = Password;
            Pro.HLSkey = null;
            Pro.SleeppingTime = SleeppingTime;
            Pro.WaittingTime = WaittingTime;

            // Receives the handshake's error key, which is translated for the error dialog.
            string RtnStr = "";
            //给出握手包
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Only the Write button is disabled; the finally block re-enables it and resets
                // the cursor.
                this.btnWriteMeter.Enabled = false;
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing is written without a successful handshake; returning here still runs the
                // finally cleanup.
                if (Pro.ShakingHand(ref RtnStr) == false)
                {
                    //写状态日志 抄表状态栏 记录此次抄表
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(RtnStr));
                    return;
                }
                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                string MeterCmd = string.Empty;
                string cmd = string.Empty;
                // Each case sets usrdata to plain text (decimal digits or hex), which
                // PackDlmsFormatData later encodes according to the row's DataType.
                string usrdata = string.Empty;

                // Eighteen writable items; the read-only ones (IMEI, SIM number, module status,
                // firmware) have no case. Index 17, the activation item, exists only in writing
                // and exporting.
                for (int i = 0; i < 18; i++)
                {
                    Application.DoEvents();
                    if (stop == true)
                        return;

                    int cmdID = 0;
                    switch (i)
                    {
                        /***********************************************************/
                        case 0:
                            if (ckMode.Checked == false)
                                continue;
                            cmdID = 500047;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckMode.Text + "......");
                            // Mode is sent as "3" for index 0 and "2" otherwise, the values the
                            // read decoder maps back.
                            if (cbMode.SelectedIndex == 0)
                                usrdata = "3";
                            else
                                usrdata = "2";
                            break;
                        case 1:
                            if (ckIPAddress.Checked == false)
                                continue;
                            cmdID = 500048;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckIPAddress.Text + "......");

                            string[] dat = txtIPAddress.Text.Split('.');
                            usrdata = "";
                            for (int j = 0; j < 4; j++)
                                usrdata += System.Convert.ToByte(dat[j]).ToString("X2");
                            usrdata = Convert.ToUInt32(usrdata, 16).ToString();
                            break;
                        case 2:
                            if (ckPort.Checked == false)
                                continue;
                            cmdID = 500049;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckPort.Text + "......");
                            // NumericUpDown.Value is a decimal; with no decimal places it prints
                            // as plain digits, for example "1234".
                            usrdata = numPort.Value.ToString();
                            break;
                        case 3:
                            if (ckAPN.Checked == false)
                                continue;
                            cmdID = 500050;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckAPN.Text + "......");
                            // The text goes as hex so that PackDlmsFormatData receives a hex
                            // payload; the read path reverses this with StrHexToAsc.
                            usrdata = format.AscToStrHex(txtAPN.Text);
                            break;
                        case 4:
                            if (ckHeartInterval.Checked == false)
                                continue;
                            cmdID = 500051;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckHeartInterval.Text + "......");
                            usrdata = numHeartInterval.Value.ToString();
                            break;
                        case 5:
                            if (ckDetectTimeOfModuleRemove.Checked == false)
                                continue;
                            cmdID = 500040;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckDetectTimeOfModuleRemove.Text + "......");
                            usrdata = numDetectTimeOfModuleRemove.Value.ToString();
                            break;
                        case 6:
                            if (ckResetTime.Checked == false)
                                continue;
                            cmdID = 100011;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckResetTime.Text + "......");
                            usrdata = numResetTime.Value.ToString();
                            break;
                        case 7:
                            if (ckProtocol.Checked == false)
                                continue;
                            cmdID = 100038;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckProtocol.Text + "......");
                            // HDLC is sent as 0 and TCP as 4 (bit 2 set), which the read decoder
                            // tests.
                            if (cbProtocol.Text == "HDLC")
                                usrdata = "0";
                            else if (cbProtocol.Text == "TCP")
                                usrdata = "4";
                            break;
                        case 8:
                            if (ckPDP_name.Checked == false)
                                continue;
                            cmdID = 500055;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckPDP_name.Text + "......");
                            usrdata = format.AscToStrHex(txtPDP_name.Text);
                            break;
                        case 9:
                            if (ckPDP_password.Checked == false)
                                continue;
                            cmdID = 500056;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckPDP_password.Text + "......");
                            usrdata = format.AscToStrHex(txtPDP_password.Text);
                            break;
                        case 10:
                            if (ckHeartbeatFrame.Checked == false)
                                continue;
                            cmdID = 500057;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckHeartbeatFrame.Text + "......");
                            // Index 0 (Enable) is sent as 1 and index 1 (Disable) as 2.
                            usrdata = (cbHeartbeatFrame.SelectedIndex + 1).ToString();
                            break;
                        case 11:
                            if (ckSleepInterval.Checked == false)
                                continue;
                            cmdID = 500058;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckSleepInterval.Text + "......");
                            usrdata = numSleepInterval.Value.ToString();
                            break;
                        case 12:
                            if (ckRewatchInterval.Checked == false)
                                continue;
                            cmdID = 500059;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckRewatchInterval.Text + "......");
                            usrdata = numRewatchInterval.Value.ToString();
                            break;
                        case 13:
                            if (ckDestination_list.Checked == false)
                                continue;
                            cmdID = 500072;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckDestination_list.Text + "......");
                            // GetDesString returns "00" for an empty grid, otherwise one
                            // "09"-prefixed entry per row joined by '&'.
                            usrdata = GetDesString();
                            break;
                        case 14:
                            if (ckSimSelection.Checked == false)
                                continue;
                            cmdID = 500082;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckSimSelection.Text + "......");
                            // The SIM combo's index is sent as the value.
                            usrdata = cbSimSelection.SelectedIndex.ToString();
                            break;
                        case 15:
                            if (ckModuleRebootTime.Checked == false)
                                continue;
                            cmdID = 500084;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckModuleRebootTime.Text + "......");
                            // Both forms are 24 hex characters. Enabling puts the hour, minute and
                            // second in hex at characters 10 to 15; 12:30:00 gives
                            // "FFFFFFFFFF0C1E0000000000".
                            if (cbRebootTime.SelectedIndex == 0)
                                usrdata = "FFFFFFFFFFFFFFFF00000000";
                            else
                                usrdata = "FFFFFFFFFF" + dtModuleRebootTime.Value.Hour.ToString("X2") + dtModuleRebootTime.Value.Minute.ToString("X2") + dtModuleRebootTime.Value.Second.ToString("X2") + "00000000";
                            break;
                        case 16:
                            if (ckCSQ_threshold.Checked == false)
                                continue;
                            cmdID = 500085;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckCSQ_threshold.Text + "......");
                            usrdata = numCSQ_threshold.Value.ToString();
                            break;
                        case 17:
                            if (ckActive.Checked == false)
                                continue;
                            cmdID = 500052;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, ckActive.Text + "......");
                            // The activation item always sends "00"; the checkbox has no input
                            // control of its own.
                            usrdata = "00";
                            break;
                    }

                    // As in reading, a missing Command_UZ row skips the item without a result
                    // line.
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdID);

                    DataTable dt = database.GetTable(cmd);
                    if (dt.Rows.Count == 0)
                        continue;

                    // DataType selects how PackDlmsFormatData encodes usrdata, and Write_YN is
                    // passed to WriteOrAction exactly as stored; both come from the same row as
                    // the OBIS code.
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] MeterAddress = cmd.Split('.');
                    cmd = "";
                    for (int k = 0; k < MeterAddress.Length; k++)
                        cmd += System.Convert.ToByte(MeterAddress[k]).ToString("X2");
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    int Write_YN = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                    Pro.WriteOrAction = Write_YN;
                    Pro.MeterCmd = MeterCmd;
                    Pro.WriteData = format.PackDlmsFormatData(usrdata, DataType);
                    // Write reports success as a bool; a failure is logged with the protocol's
                    // error text, and the loop goes on with the next item.
                    bool b = Pro.Write();

                    if (b == false)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(Pro.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    else
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Cleanup always runs, whether the loop finished, the handshake failed, stop was
                // set or an exception occurred.
                Pro.ResetMeter();
                Pro.CloseCom();

                this.btnWriteMeter.Enabled = true;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Holds the MeterKind value read from sys.cfg in the Load handler; it stays empty until
        /// the form has loaded.
        /// </summary>
        private string _metertype = "";

        //Event
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children of gbMeterPara are visited. Hidden boxes such as the protocol
            // and union-info items are skipped, and ckDestination_list sits inside groupBox2, so
            // it is set separately afterwards.
            CheckBox cb;
            foreach (Control c in gbMeterPara.Controls)
            {
                cb = c as CheckBox;
                if (cb != null)
                    if (cb.Visible == true)
                        cb.Checked = ckAll.Checked;
            }

            ckDestination_list.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Builds the destination payload: an empty grid gives "00". Each row otherwise adds "09",
        /// its character count as two hex digits, its hex text and '&amp;', and the trailing
        /// '&amp;' is then cut off. Rows "ab" and "xyz" give "090261 62" without the space, then
        /// "&amp;090378797A".
        /// </summary>
        private string GetDesString()
        {
            if (gridDestination.Rows.Count == 0)
                return "00";

            string Destination = "";
            foreach (DataGridViewRow dr in gridDestination.Rows)
            {
                // Rows only come from Add (non-blank text) or from a read, so each Destination
                // cell holds a value; txtDestination's limit of 32 characters keeps the length
                // within two hex digits.
                string DesStr = dr.Cells["Destination"].Value.ToString();
                Destination = Destination + "09" + DesStr.Length.ToString("X2") + format.AscToStrHex(DesStr) + "&";
            }

            Destination = Destination.Substring(0, Destination.Length - 1);
            return Destination;
        }

        /// <summary>
        /// Builds the same payloads as the write handler but never opens the port; each checked
        /// item becomes one text line that CfgFile saves.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            //检测IP地址
            if (ckIPAddress.Checked)
                if (!checkIpAddress(txtIPAddress.Text))
                    return;


            // The try block only restores the cursor; no port or button state is involved here.
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // The first entry added is "#" followed by the form title, and one entry per
                // exported item follows it.
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string MeterCmd = string.Empty;
                string DataLenAndText = string.Empty;
                string UsrData = string.Empty;

                //增加名称信息
                list.Add("#" + this.Text);
                // Holds the checkbox caption of the current item, which goes into its exported
                // line.
                string desc = "";

                // Uses the same 18-index order and the same value encodings as the write loop, so
                // an exported line matches what Write would send.
                for (int i = 0; i < 18; i++)
                {
                    // Keeps the form responsive and checks the same stop flag as the meter loops.
                    Application.DoEvents();
                    if (stop == true)
                        return;

                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckMode.Checked == false)
                                continue;
                            cmdID = 500047;
                            if (cbMode.SelectedIndex == 0)
                                UsrData = "3";
                            else
                                UsrData = "2";

                            desc = ckMode.Text;
                            break;
                        case 1:
                            if (ckIPAddress.Checked == false)
                                continue;
                            cmdID = 500048;
                            // The IP check at the top guarantees four valid parts here; the
                            // conversion matches the write path and gives a decimal string.
                            string[] dat = txtIPAddress.Text.Split('.');
                            UsrData = "";
                            for (int j = 0; j < 4; j++)
                                UsrData += System.Convert.ToByte(dat[j]).ToString("X2");
                            UsrData = Convert.ToUInt32(UsrData, 16).ToString();
                            desc = ckIPAddress.Text;
                            break;
                        case 2:
                            if (ckPort.Checked == false)
                                continue;
                            cmdID = 500049;
                            UsrData = numPort.Value.ToString();
                            desc = ckPort.Text;
                            break;
                        case 3:
                            if (ckAPN.Checked == false)
                                continue;
                            cmdID = 500050;
                            UsrData = format.AscToStrHex(txtAPN.Text);
                            desc = ckAPN.Text;
                            break;
                        case 4:
                            if (ckHeartInterval.Checked == false)
                                continue;
                            cmdID = 500051;
                            UsrData = numHeartInterval.Value.ToString();
                            desc = ckHeartInterval.Text;
                            break;
                        case 5:
                            if (ckDetectTimeOfModuleRemove.Checked == false)
                                continue;
                            cmdID = 500040;
                            UsrData = numDetectTimeOfModuleRemove.Value.ToString();
                            desc = ckDetectTimeOfModuleRemove.Text;
                            break;
                        case 6:
                            if (ckResetTime.Checked == false)
                                continue;
                            cmdID = 100011;
                            UsrData = numResetTime.Value.ToString();
                            desc = ckResetTime.Text;
                            break;
                        case 7:
                            if (ckProtocol.Checked == false)
                                continue;
                            cmdID = 100038;
                            if (cbProtocol.Text == "HDLC")
                                UsrData = "0";
                            else if (cbProtocol.Text == "TCP")
                                UsrData = "4";
                            desc = ckProtocol.Text;
                            break;
                        case 8:
                            if (ckPDP_name.Checked == false)
                                continue;
                            cmdID = 500055;
                            UsrData = format.AscToStrHex(txtPDP_name.Text);
                            desc = ckPDP_name.Text;
                            break;
                        case 9:
                            if (ckPDP_password.Checked == false)
                                continue;
                            cmdID = 500056;
                            UsrData = format.AscToStrHex(txtPDP_password.Text);
                            desc = ckPDP_password.Text;
                            break;
                        case 10:
                            if (ckHeartbeatFrame.Checked == false)
                                continue;
                            cmdID = 500057;
                            UsrData = (cbHeartbeatFrame.SelectedIndex + 1).ToString();
                            desc = ckHeartbeatFrame.Text;
                            break;
                        case 11:
                            if (ckSleepInterval.Checked == false)
                                continue;
                            cmdID = 500058;
                            UsrData = numSleepInterval.Value.ToString();
                            desc = ckSleepInterval.Text;
                            break;
                        case 12:
                            if (ckRewatchInterval.Checked == false)
                                continue;
                            cmdID = 500059;
                            UsrData = numRewatchInterval.Value.ToString();
                            desc = ckRewatchInterval.Text;
                            break;
                        case 13:
                            if (ckDestination_list.Checked == false)
                                continue;
                            cmdID = 500072;
                            desc = ckDestination_list.Text;
                            // The destination list is packed exactly as for writing, through
                            // GetDesString.
                            UsrData = GetDesString();
                            break;
                        case 14:
                            if (ckSimSelection.Checked == false)
                                continue;
                            cmdID = 500082;
                            desc = ckSimSelection.Text;
                            UsrData = cbSimSelection.SelectedIndex.ToString();
                            break;
                        case 15:
                            if (ckModuleRebootTime.Checked == false)
                                continue;
                            cmdID = 500084;
                            desc = ckModuleRebootTime.Text;
                            if (cbRebootTime.SelectedIndex == 0)
                                UsrData = "FFFFFFFFFFFFFFFF00000000";
                            else
                                UsrData = "FFFFFFFFFF" + dtModuleRebootTime.Value.Hour.ToString("X2") + dtModuleRebootTime.Value.Minute.ToString("X2") + dtModuleRebootTime.Value.Second.ToString("X2") + "00000000";
                            break;
                        case 16:
                            if (ckCSQ_threshold.Checked == false)
                                continue;
                            cmdID = 500085;
                            desc = ckCSQ_threshold.Text;
                            UsrData = numCSQ_threshold.Value.ToString();
                            break;
                        case 17:
                            if (ckActive.Checked == false)
                                continue;
                            cmdID = 500052;
                            UsrData = "00";
                            desc = ckActive.Text;
                            break;
                    }

                    // A missing table row means the item is left out of the file.
                    string cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdID);

                    DataTable dt = database.GetTable(cmd);
                    if (dt.Rows.Count == 0)
                        continue;

                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] MeterAddress = cmd.Split('.');
                    cmd = "";
                    for (int k = 0; k < MeterAddress.Length; k++)
                        cmd += System.Convert.ToByte(MeterAddress[k]).ToString("X2");
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    int Write_YN = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // UsrData is replaced by its DLMS-packed form, so the file holds the exact
                    // bytes that would be written.
                    UsrData = format.PackDlmsFormatData(UsrData, DataType);

                    // Line format is "#*", MeterCmd, the packed data, the caption and Write_YN,
                    // separated by '*'.
                    list.Add("#*" + MeterCmd + "*" + UsrData + "*" + desc + "*" + Write_YN.ToString());
                }

                // Receives the whole list, with the title entry first, in loop order.
                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(list);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Blank or whitespace-only input is ignored; any other text is added untrimmed as entered.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (txtDestination.Text.Trim() == "")
                return;

            // The "1" is only a placeholder; RowsAdded renumbers every row straight away.
            gridDestination.Rows.Add("1", txtDestination.Text);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // With no current cell there is no selected row to remove; removal raises RowsRemoved,
            // which renumbers the rest.
            if (gridDestination.CurrentCell == null)
                return;
            gridDestination.Rows.Remove(gridDestination.CurrentRow);
        }

        /// <summary>
        /// Numbers all rows from 1 in display order; AllowUserToAddRows is false, so no placeholder
        /// row is counted.
        /// </summary>
        private void gridDestination_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (int i = 0; i < gridDestination.Rows.Count; i++)
                gridDestination.Rows[i].Cells[0].Value = i + 1;
        }

        /// <summary>
        /// Renumbers after a delete, so the numbers stay consecutive with no gaps.
        /// </summary>
        private void gridDestination_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            for (int i = 0; i < gridDestination.Rows.Count; i++)
                gridDestination.Rows[i].Cells[0].Value = i + 1;
        }

        /// <summary>
        /// Keeps the time picker disabled unless Enable (index 1) is chosen; the write and export
        /// code sends the picker's time only in that case.
        /// </summary>
        private void cbRebootTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards the moment when the list is empty, between Items.Clear and the Add calls in
            // GetLocalLanguage.
            if (cbRebootTime.Items.Count == 0)
                return;
            if (cbRebootTime.SelectedIndex == 0)
            {
                dtModuleRebootTime.Enabled = false;
                return;
            }
            dtModuleRebootTime.Enabled = true;
        }

        /// <summary>
        /// Container for designer components; the form's controls themselves are disposed through
        /// the Controls tree.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Standard form disposal: the component container is disposed only when called with
        /// disposing true, then the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and places all controls and wires the event handlers. It sets designer defaults
        /// such as port 1234, a reset time of 180, minimums of 1 on the three intervals, and a
        /// 32-character limit on the APN, PDP and destination fields. Many of these captions are
        /// replaced when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.numCSQ_threshold = new System.Windows.Forms.NumericUpDown();
            this.ckCSQ_threshold = new System.Windows.Forms.CheckBox();
            this.dtModuleRebootTime = new System.Windows.Forms.DateTimePicker();
            this.ckModuleRebootTime = new System.Windows.Forms.CheckBox();
            this.cbSimSelection = new System.Windows.Forms.ComboBox();
            this.ckSimSelection = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridDestination = new System.Windows.Forms.DataGridView();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Destination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ckDestination_list = new System.Windows.Forms.CheckBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lbDestination = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.txtDestination = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numRewatchInterval = new System.Windows.Forms.NumericUpDown();
            this.numSleepInterval = new System.Windows.Forms.NumericUpDown();
            this.ckRewatchInterval = new System.Windows.Forms.CheckBox();
            this.ckSleepInterval = new System.Windows.Forms.CheckBox();
            this.cbHeartbeatFrame = new System.Windows.Forms.ComboBox();
            this.ckHeartbeatFrame = new System.Windows.Forms.CheckBox();
            this.txtPDP_password = new System.Windows.Forms.TextBox();
            this.ckPDP_password = new System.Windows.Forms.CheckBox();
            this.txtPDP_name = new System.Windows.Forms.TextBox();
            this.ckPDP_name = new System.Windows.Forms.CheckBox();
            this.cbProtocol = new System.Windows.Forms.ComboBox();
            this.ckProtocol = new System.Windows.Forms.CheckBox();
            this.txtModuleFirmware = new System.Windows.Forms.TextBox();
            this.ckModuleFirmware = new System.Windows.Forms.CheckBox();
            this.ckModuleStatus = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtType = new System.Windows.Forms.TextBox();
            this.lbType = new System.Windows.Forms.Label();
            this.txtNetStatus = new System.Windows.Forms.TextBox();
            this.lbNetStatus = new System.Windows.Forms.Label();
            this.txtSignalStrength = new System.Windows.Forms.TextBox();
            this.lbSignalStrength = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numResetTime = new System.Windows.Forms.NumericUpDown();
            this.ckResetTime = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numHeartInterval = new System.Windows.Forms.NumericUpDown();
            this.ckActive = new System.Windows.Forms.CheckBox();
            this.ckHeartInterval = new System.Windows.Forms.CheckBox();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.txtAPN = new System.Windows.Forms.TextBox();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.ckMode = new System.Windows.Forms.CheckBox();
            this.ckAPN = new System.Windows.Forms.CheckBox();
            this.ckPort = new System.Windows.Forms.CheckBox();
            this.ckIPAddress = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numDetectTimeOfModuleRemove = new System.Windows.Forms.NumericUpDown();
            this.txtModuleSimCardNumber = new System.Windows.Forms.TextBox();
            this.ckDetectTimeOfModuleRemove = new System.Windows.Forms.CheckBox();
            this.txtMeterModuleUnionInfo = new System.Windows.Forms.TextBox();
            this.ckMeterModuleUnionInfo = new System.Windows.Forms.CheckBox();
            this.ckModuleSimCardNumber = new System.Windows.Forms.CheckBox();
            this.txtGPRS_IMEI = new System.Windows.Forms.TextBox();
            this.ckGPRS_IMEI = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.cbRebootTime = new System.Windows.Forms.ComboBox();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCSQ_threshold)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDestination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRewatchInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSleepInterval)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeartInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDetectTimeOfModuleRemove)).BeginInit();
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
            this.gbMeterPara.Controls.Add(this.cbRebootTime);
            this.gbMeterPara.Controls.Add(this.numCSQ_threshold);
            this.gbMeterPara.Controls.Add(this.ckCSQ_threshold);
            this.gbMeterPara.Controls.Add(this.dtModuleRebootTime);
            this.gbMeterPara.Controls.Add(this.ckModuleRebootTime);
            this.gbMeterPara.Controls.Add(this.cbSimSelection);
            this.gbMeterPara.Controls.Add(this.ckSimSelection);
            this.gbMeterPara.Controls.Add(this.groupBox2);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.numRewatchInterval);
            this.gbMeterPara.Controls.Add(this.numSleepInterval);
            this.gbMeterPara.Controls.Add(this.ckRewatchInterval);
            this.gbMeterPara.Controls.Add(this.ckSleepInterval);
            this.gbMeterPara.Controls.Add(this.cbHeartbeatFrame);
            this.gbMeterPara.Controls.Add(this.ckHeartbeatFrame);
            this.gbMeterPara.Controls.Add(this.txtPDP_password);
            this.gbMeterPara.Controls.Add(this.ckPDP_password);
            this.gbMeterPara.Controls.Add(this.txtPDP_name);
            this.gbMeterPara.Controls.Add(this.ckPDP_name);
            this.gbMeterPara.Controls.Add(this.cbProtocol);
            this.gbMeterPara.Controls.Add(this.ckProtocol);
            this.gbMeterPara.Controls.Add(this.txtModuleFirmware);
            this.gbMeterPara.Controls.Add(this.ckModuleFirmware);
            this.gbMeterPara.Controls.Add(this.ckModuleStatus);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numResetTime);
            this.gbMeterPara.Controls.Add(this.ckResetTime);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numHeartInterval);
            this.gbMeterPara.Controls.Add(this.ckActive);
            this.gbMeterPara.Controls.Add(this.ckHeartInterval);
            this.gbMeterPara.Controls.Add(this.cbMode);
            this.gbMeterPara.Controls.Add(this.txtAPN);
            this.gbMeterPara.Controls.Add(this.numPort);
            this.gbMeterPara.Controls.Add(this.txtIPAddress);
            this.gbMeterPara.Controls.Add(this.ckMode);
            this.gbMeterPara.Controls.Add(this.ckAPN);
            this.gbMeterPara.Controls.Add(this.ckPort);
            this.gbMeterPara.Controls.Add(this.ckIPAddress);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numDetectTimeOfModuleRemove);
            this.gbMeterPara.Controls.Add(this.txtModuleSimCardNumber);
            this.gbMeterPara.Controls.Add(this.ckDetectTimeOfModuleRemove);
            this.gbMeterPara.Controls.Add(this.txtMeterModuleUnionInfo);
            this.gbMeterPara.Controls.Add(this.ckMeterModuleUnionInfo);
            this.gbMeterPara.Controls.Add(this.ckModuleSimCardNumber);
            this.gbMeterPara.Controls.Add(this.txtGPRS_IMEI);
            this.gbMeterPara.Controls.Add(this.ckGPRS_IMEI);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(900, 543);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // numCSQ_threshold
            // 
            this.numCSQ_threshold.Location = new System.Drawing.Point(644, 413);
            this.numCSQ_threshold.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numCSQ_threshold.Name = "numCSQ_threshold";
            this.numCSQ_threshold.Size = new System.Drawing.Size(143, 22);
            this.numCSQ_threshold.TabIndex = 168;
            // 
            // ckCSQ_threshold
            // 
            this.ckCSQ_threshold.AutoSize = true;
            this.ckCSQ_threshold.Location = new System.Drawing.Point(459, 414);
            this.ckCSQ_threshold.Name = "ckCSQ_threshold";
            this.ckCSQ_threshold.Size = new System.Drawing.Size(102, 18);
            this.ckCSQ_threshold.TabIndex = 167;
            this.ckCSQ_threshold.Text = "CSQ threshold";
            this.ckCSQ_threshold.UseVisualStyleBackColor = true;
            // 
            // dtModuleRebootTime
            // 
            this.dtModuleRebootTime.CustomFormat = "HH:mm:ss";
            this.dtModuleRebootTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtModuleRebootTime.Location = new System.Drawing.Point(718, 385);
            this.dtModuleRebootTime.Name = "dtModuleRebootTime";
            this.dtModuleRebootTime.ShowUpDown = true;
            this.dtModuleRebootTime.Size = new System.Drawing.Size(69, 22);
            this.dtModuleRebootTime.TabIndex = 166;
            // 
            // ckModuleRebootTime
            // 
            this.ckModuleRebootTime.AutoSize = true;
            this.ckModuleRebootTime.Location = new System.Drawing.Point(459, 387);
            this.ckModuleRebootTime.Name = "ckModuleRebootTime";
            this.ckModuleRebootTime.Size = new System.Drawing.Size(134, 18);
            this.ckModuleRebootTime.TabIndex = 165;
            this.ckModuleRebootTime.Text = "Module reboot time";
            this.ckModuleRebootTime.UseVisualStyleBackColor = true;
            // 
            // cbSimSelection
            // 
            this.cbSimSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSimSelection.FormattingEnabled = true;
            this.cbSimSelection.Items.AddRange(new object[] {
            "SIM1",
            "SIM2",
            "Auto check",
            "Invalid value"});
            this.cbSimSelection.Location = new System.Drawing.Point(644, 357);
            this.cbSimSelection.Name = "cbSimSelection";
            this.cbSimSelection.Size = new System.Drawing.Size(143, 22);
            this.cbSimSelection.TabIndex = 164;
            // 
            // ckSimSelection
            // 
            this.ckSimSelection.AutoSize = true;
            this.ckSimSelection.Location = new System.Drawing.Point(459, 359);
            this.ckSimSelection.Name = "ckSimSelection";
            this.ckSimSelection.Size = new System.Drawing.Size(125, 18);
            this.ckSimSelection.TabIndex = 163;
            this.ckSimSelection.Text = "SIM card selection";
            this.ckSimSelection.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridDestination);
            this.groupBox2.Controls.Add(this.ckDestination_list);
            this.groupBox2.Controls.Add(this.btnDelete);
            this.groupBox2.Controls.Add(this.lbDestination);
            this.groupBox2.Controls.Add(this.btnAdd);
            this.groupBox2.Controls.Add(this.txtDestination);
            this.groupBox2.Location = new System.Drawing.Point(453, 165);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(334, 186);
            this.groupBox2.TabIndex = 162;
            this.groupBox2.TabStop = false;
            // 
            // gridDestination
            // 
            this.gridDestination.AllowDrop = true;
            this.gridDestination.AllowUserToAddRows = false;
            this.gridDestination.AllowUserToDeleteRows = false;
            this.gridDestination.AllowUserToOrderColumns = true;
            this.gridDestination.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridDestination.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridDestination.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridDestination.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridDestination.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridDestination.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDestination.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.Destination});
            this.gridDestination.Location = new System.Drawing.Point(137, 9);
            this.gridDestination.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gridDestination.MultiSelect = false;
            this.gridDestination.Name = "gridDestination";
            this.gridDestination.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridDestination.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridDestination.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridDestination.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridDestination.RowTemplate.Height = 23;
            this.gridDestination.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridDestination.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridDestination.Size = new System.Drawing.Size(190, 165);
            this.gridDestination.TabIndex = 161;
            this.gridDestination.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridDestination_RowsAdded);
            this.gridDestination.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gridDestination_RowsRemoved);
            // 
            // Index
            // 
            this.Index.HeaderText = "NO.";
            this.Index.Name = "Index";
            this.Index.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Index.Width = 32;
            // 
            // Destination
            // 
            this.Destination.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Destination.DefaultCellStyle = dataGridViewCellStyle5;
            this.Destination.HeaderText = "Destination";
            this.Destination.Name = "Destination";
            this.Destination.ReadOnly = true;
            this.Destination.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Destination.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Destination.Width = 150;
            // 
            // ckDestination_list
            // 
            this.ckDestination_list.AutoSize = true;
            this.ckDestination_list.Location = new System.Drawing.Point(6, 0);
            this.ckDestination_list.Name = "ckDestination_list";
            this.ckDestination_list.Size = new System.Drawing.Size(110, 18);
            this.ckDestination_list.TabIndex = 160;
            this.ckDestination_list.Text = "Destination list";
            this.ckDestination_list.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(71, 88);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(60, 25);
            this.btnDelete.TabIndex = 159;
            this.btnDelete.Text = "delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lbDestination
            // 
            this.lbDestination.AutoSize = true;
            this.lbDestination.Location = new System.Drawing.Point(8, 40);
            this.lbDestination.Name = "lbDestination";
            this.lbDestination.Size = new System.Drawing.Size(70, 14);
            this.lbDestination.TabIndex = 156;
            this.lbDestination.Text = "Destination";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(11, 88);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(60, 25);
            this.btnAdd.TabIndex = 157;
            this.btnAdd.Text = "add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // txtDestination
            // 
            this.txtDestination.Location = new System.Drawing.Point(11, 60);
            this.txtDestination.MaxLength = 32;
            this.txtDestination.Name = "txtDestination";
            this.txtDestination.Size = new System.Drawing.Size(120, 22);
            this.txtDestination.TabIndex = 158;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(786, 141);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 14);
            this.label4.TabIndex = 161;
            this.label4.Text = "min.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(786, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 14);
            this.label5.TabIndex = 160;
            this.label5.Text = "min.";
            // 
            // numRewatchInterval
            // 
            this.numRewatchInterval.Location = new System.Drawing.Point(644, 137);
            this.numRewatchInterval.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numRewatchInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numRewatchInterval.Name = "numRewatchInterval";
            this.numRewatchInterval.Size = new System.Drawing.Size(136, 22);
            this.numRewatchInterval.TabIndex = 159;
            this.numRewatchInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numSleepInterval
            // 
            this.numSleepInterval.Location = new System.Drawing.Point(644, 109);
            this.numSleepInterval.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numSleepInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSleepInterval.Name = "numSleepInterval";
            this.numSleepInterval.Size = new System.Drawing.Size(136, 22);
            this.numSleepInterval.TabIndex = 158;
            this.numSleepInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckRewatchInterval
            // 
            this.ckRewatchInterval.AutoSize = true;
            this.ckRewatchInterval.Location = new System.Drawing.Point(459, 139);
            this.ckRewatchInterval.Name = "ckRewatchInterval";
            this.ckRewatchInterval.Size = new System.Drawing.Size(172, 18);
            this.ckRewatchInterval.TabIndex = 157;
            this.ckRewatchInterval.Text = "Remonitor Interval of GPRS";
            this.ckRewatchInterval.UseVisualStyleBackColor = true;
            // 
            // ckSleepInterval
            // 
            this.ckSleepInterval.AutoSize = true;
            this.ckSleepInterval.Location = new System.Drawing.Point(459, 111);
            this.ckSleepInterval.Name = "ckSleepInterval";
            this.ckSleepInterval.Size = new System.Drawing.Size(137, 18);
            this.ckSleepInterval.TabIndex = 156;
            this.ckSleepInterval.Text = "Idle Interval of GPRS";
            this.ckSleepInterval.UseVisualStyleBackColor = true;
            // 
            // cbHeartbeatFrame
            // 
            this.cbHeartbeatFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHeartbeatFrame.FormattingEnabled = true;
            this.cbHeartbeatFrame.Location = new System.Drawing.Point(644, 81);
            this.cbHeartbeatFrame.Name = "cbHeartbeatFrame";
            this.cbHeartbeatFrame.Size = new System.Drawing.Size(136, 22);
            this.cbHeartbeatFrame.TabIndex = 143;
            // 
            // ckHeartbeatFrame
            // 
            this.ckHeartbeatFrame.AutoSize = true;
            this.ckHeartbeatFrame.Location = new System.Drawing.Point(459, 83);
            this.ckHeartbeatFrame.Name = "ckHeartbeatFrame";
            this.ckHeartbeatFrame.Size = new System.Drawing.Size(116, 18);
            this.ckHeartbeatFrame.TabIndex = 142;
            this.ckHeartbeatFrame.Text = "Heartbeat frame";
            this.ckHeartbeatFrame.UseVisualStyleBackColor = true;
            // 
            // txtPDP_password
            // 
            this.txtPDP_password.Location = new System.Drawing.Point(644, 53);
            this.txtPDP_password.MaxLength = 32;
            this.txtPDP_password.Name = "txtPDP_password";
            this.txtPDP_password.Size = new System.Drawing.Size(136, 22);
            this.txtPDP_password.TabIndex = 131;
            // 
            // ckPDP_password
            // 
            this.ckPDP_password.AutoSize = true;
            this.ckPDP_password.Location = new System.Drawing.Point(459, 55);
            this.ckPDP_password.Name = "ckPDP_password";
            this.ckPDP_password.Size = new System.Drawing.Size(102, 18);
            this.ckPDP_password.TabIndex = 130;
            this.ckPDP_password.Text = "PDP password";
            this.ckPDP_password.UseVisualStyleBackColor = true;
            // 
            // txtPDP_name
            // 
            this.txtPDP_name.Location = new System.Drawing.Point(644, 25);
            this.txtPDP_name.MaxLength = 32;
            this.txtPDP_name.Name = "txtPDP_name";
            this.txtPDP_name.Size = new System.Drawing.Size(136, 22);
            this.txtPDP_name.TabIndex = 129;
            // 
            // ckPDP_name
            // 
            this.ckPDP_name.AutoSize = true;
            this.ckPDP_name.Location = new System.Drawing.Point(459, 27);
            this.ckPDP_name.Name = "ckPDP_name";
            this.ckPDP_name.Size = new System.Drawing.Size(107, 18);
            this.ckPDP_name.TabIndex = 128;
            this.ckPDP_name.Text = "PDP user name";
            this.ckPDP_name.UseVisualStyleBackColor = true;
            // 
            // cbProtocol
            // 
            this.cbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProtocol.FormattingEnabled = true;
            this.cbProtocol.Items.AddRange(new object[] {
            "HDLC",
            "TCP"});
            this.cbProtocol.Location = new System.Drawing.Point(599, 480);
            this.cbProtocol.Name = "cbProtocol";
            this.cbProtocol.Size = new System.Drawing.Size(136, 22);
            this.cbProtocol.TabIndex = 127;
            this.cbProtocol.Visible = false;
            // 
            // ckProtocol
            // 
            this.ckProtocol.AutoSize = true;
            this.ckProtocol.Location = new System.Drawing.Point(352, 482);
            this.ckProtocol.Name = "ckProtocol";
            this.ckProtocol.Size = new System.Drawing.Size(244, 18);
            this.ckProtocol.TabIndex = 126;
            this.ckProtocol.Text = "Module remote communication protocol";
            this.ckProtocol.UseVisualStyleBackColor = true;
            this.ckProtocol.Visible = false;
            // 
            // txtModuleFirmware
            // 
            this.txtModuleFirmware.Location = new System.Drawing.Point(280, 399);
            this.txtModuleFirmware.Name = "txtModuleFirmware";
            this.txtModuleFirmware.ReadOnly = true;
            this.txtModuleFirmware.Size = new System.Drawing.Size(136, 22);
            this.txtModuleFirmware.TabIndex = 125;
            // 
            // ckModuleFirmware
            // 
            this.ckModuleFirmware.AutoSize = true;
            this.ckModuleFirmware.Location = new System.Drawing.Point(33, 401);
            this.ckModuleFirmware.Name = "ckModuleFirmware";
            this.ckModuleFirmware.Size = new System.Drawing.Size(118, 18);
            this.ckModuleFirmware.TabIndex = 124;
            this.ckModuleFirmware.Text = "Module firmware";
            this.ckModuleFirmware.UseVisualStyleBackColor = true;
            // 
            // ckModuleStatus
            // 
            this.ckModuleStatus.AutoSize = true;
            this.ckModuleStatus.Location = new System.Drawing.Point(33, 243);
            this.ckModuleStatus.Name = "ckModuleStatus";
            this.ckModuleStatus.Size = new System.Drawing.Size(105, 18);
            this.ckModuleStatus.TabIndex = 96;
            this.ckModuleStatus.Text = "Module status";
            this.ckModuleStatus.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtType);
            this.groupBox1.Controls.Add(this.lbType);
            this.groupBox1.Controls.Add(this.txtNetStatus);
            this.groupBox1.Controls.Add(this.lbNetStatus);
            this.groupBox1.Controls.Add(this.txtSignalStrength);
            this.groupBox1.Controls.Add(this.lbSignalStrength);
            this.groupBox1.Location = new System.Drawing.Point(42, 259);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(393, 103);
            this.groupBox1.TabIndex = 121;
            this.groupBox1.TabStop = false;
            // 
            // txtType
            // 
            this.txtType.Location = new System.Drawing.Point(142, 70);
            this.txtType.Name = "txtType";
            this.txtType.ReadOnly = true;
            this.txtType.Size = new System.Drawing.Size(232, 22);
            this.txtType.TabIndex = 108;
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.Location = new System.Drawing.Point(17, 73);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(83, 14);
            this.lbType.TabIndex = 107;
            this.lbType.Text = "WAN/LAN type";
            // 
            // txtNetStatus
            // 
            this.txtNetStatus.Location = new System.Drawing.Point(142, 43);
            this.txtNetStatus.Name = "txtNetStatus";
            this.txtNetStatus.ReadOnly = true;
            this.txtNetStatus.Size = new System.Drawing.Size(232, 22);
            this.txtNetStatus.TabIndex = 106;
            // 
            // lbNetStatus
            // 
            this.lbNetStatus.AutoSize = true;
            this.lbNetStatus.Location = new System.Drawing.Point(18, 46);
            this.lbNetStatus.Name = "lbNetStatus";
            this.lbNetStatus.Size = new System.Drawing.Size(63, 14);
            this.lbNetStatus.TabIndex = 105;
            this.lbNetStatus.Text = "Net status";
            // 
            // txtSignalStrength
            // 
            this.txtSignalStrength.Location = new System.Drawing.Point(142, 15);
            this.txtSignalStrength.Name = "txtSignalStrength";
            this.txtSignalStrength.ReadOnly = true;
            this.txtSignalStrength.Size = new System.Drawing.Size(232, 22);
            this.txtSignalStrength.TabIndex = 104;
            // 
            // lbSignalStrength
            // 
            this.lbSignalStrength.AutoSize = true;
            this.lbSignalStrength.Location = new System.Drawing.Point(17, 18);
            this.lbSignalStrength.Name = "lbSignalStrength";
            this.lbSignalStrength.Size = new System.Drawing.Size(89, 14);
            this.lbSignalStrength.TabIndex = 0;
            this.lbSignalStrength.Text = "Signal strength";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(422, 374);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 14);
            this.label2.TabIndex = 120;
            this.label2.Text = "s";
            // 
            // numResetTime
            // 
            this.numResetTime.Location = new System.Drawing.Point(280, 371);
            this.numResetTime.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numResetTime.Name = "numResetTime";
            this.numResetTime.Size = new System.Drawing.Size(136, 22);
            this.numResetTime.TabIndex = 119;
            this.numResetTime.Value = new decimal(new int[] { 180, 0, 0, 0 });
            // 
            // ckResetTime
            // 
            this.ckResetTime.AutoSize = true;
            this.ckResetTime.Location = new System.Drawing.Point(33, 373);
            this.ckResetTime.Name = "ckResetTime";
            this.ckResetTime.Size = new System.Drawing.Size(249, 18);
            this.ckResetTime.TabIndex = 118;
            this.ckResetTime.Text = "Reset time of PLC without communication";
            this.ckResetTime.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(422, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 14);
            this.label3.TabIndex = 117;
            this.label3.Text = "min.";
            // 
            // numHeartInterval
            // 
            this.numHeartInterval.Location = new System.Drawing.Point(280, 133);
            this.numHeartInterval.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numHeartInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numHeartInterval.Name = "numHeartInterval";
            this.numHeartInterval.Size = new System.Drawing.Size(136, 22);
            this.numHeartInterval.TabIndex = 116;
            this.numHeartInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckActive
            // 
            this.ckActive.AutoSize = true;
            this.ckActive.Location = new System.Drawing.Point(33, 429);
            this.ckActive.Name = "ckActive";
            this.ckActive.Size = new System.Drawing.Size(101, 18);
            this.ckActive.TabIndex = 115;
            this.ckActive.Text = "激活GPRS参数";
            this.ckActive.UseVisualStyleBackColor = true;
            // 
            // ckHeartInterval
            // 
            this.ckHeartInterval.AutoSize = true;
            this.ckHeartInterval.Location = new System.Drawing.Point(33, 135);
            this.ckHeartInterval.Name = "ckHeartInterval";
            this.ckHeartInterval.Size = new System.Drawing.Size(74, 18);
            this.ckHeartInterval.TabIndex = 114;
            this.ckHeartInterval.Text = "心跳周期";
            this.ckHeartInterval.UseVisualStyleBackColor = true;
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(280, 25);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(136, 22);
            this.cbMode.TabIndex = 113;
            // 
            // txtAPN
            // 
            this.txtAPN.Location = new System.Drawing.Point(280, 105);
            this.txtAPN.MaxLength = 32;
            this.txtAPN.Name = "txtAPN";
            this.txtAPN.Size = new System.Drawing.Size(136, 22);
            this.txtAPN.TabIndex = 112;
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(280, 78);
            this.numPort.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(136, 22);
            this.numPort.TabIndex = 111;
            this.numPort.Value = new decimal(new int[] { 1234, 0, 0, 0 });
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(280, 51);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(136, 22);
            this.txtIPAddress.TabIndex = 110;
            // 
            // ckMode
            // 
            this.ckMode.AutoSize = true;
            this.ckMode.Location = new System.Drawing.Point(33, 27);
            this.ckMode.Name = "ckMode";
            this.ckMode.Size = new System.Drawing.Size(50, 18);
            this.ckMode.TabIndex = 109;
            this.ckMode.Text = "模式";
            this.ckMode.UseVisualStyleBackColor = true;
            // 
            // ckAPN
            // 
            this.ckAPN.AutoSize = true;
            this.ckAPN.Location = new System.Drawing.Point(33, 107);
            this.ckAPN.Name = "ckAPN";
            this.ckAPN.Size = new System.Drawing.Size(47, 18);
            this.ckAPN.TabIndex = 108;
            this.ckAPN.Text = "APN";
            this.ckAPN.UseVisualStyleBackColor = true;
            // 
            // ckPort
            // 
            this.ckPort.AutoSize = true;
            this.ckPort.Location = new System.Drawing.Point(33, 79);
            this.ckPort.Name = "ckPort";
            this.ckPort.Size = new System.Drawing.Size(50, 18);
            this.ckPort.TabIndex = 107;
            this.ckPort.Text = "端口";
            this.ckPort.UseVisualStyleBackColor = true;
            // 
            // ckIPAddress
            // 
            this.ckIPAddress.AutoSize = true;
            this.ckIPAddress.Location = new System.Drawing.Point(33, 53);
            this.ckIPAddress.Name = "ckIPAddress";
            this.ckIPAddress.Size = new System.Drawing.Size(90, 18);
            this.ckIPAddress.TabIndex = 106;
            this.ckIPAddress.Text = "GPRS IP地址";
            this.ckIPAddress.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(422, 163);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 105;
            this.label1.Text = "s";
            // 
            // numDetectTimeOfModuleRemove
            // 
            this.numDetectTimeOfModuleRemove.Location = new System.Drawing.Point(280, 161);
            this.numDetectTimeOfModuleRemove.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numDetectTimeOfModuleRemove.Name = "numDetectTimeOfModuleRemove";
            this.numDetectTimeOfModuleRemove.Size = new System.Drawing.Size(136, 22);
            this.numDetectTimeOfModuleRemove.TabIndex = 104;
            // 
            // txtModuleSimCardNumber
            // 
            this.txtModuleSimCardNumber.Location = new System.Drawing.Point(280, 217);
            this.txtModuleSimCardNumber.Name = "txtModuleSimCardNumber";
            this.txtModuleSimCardNumber.ReadOnly = true;
            this.txtModuleSimCardNumber.Size = new System.Drawing.Size(136, 22);
            this.txtModuleSimCardNumber.TabIndex = 103;
            // 
            // ckDetectTimeOfModuleRemove
            // 
            this.ckDetectTimeOfModuleRemove.AutoSize = true;
            this.ckDetectTimeOfModuleRemove.Location = new System.Drawing.Point(33, 163);
            this.ckDetectTimeOfModuleRemove.Name = "ckDetectTimeOfModuleRemove";
            this.ckDetectTimeOfModuleRemove.Size = new System.Drawing.Size(190, 18);
            this.ckDetectTimeOfModuleRemove.TabIndex = 100;
            this.ckDetectTimeOfModuleRemove.Text = "Detect time of module remove";
            this.ckDetectTimeOfModuleRemove.UseVisualStyleBackColor = true;
            // 
            // txtMeterModuleUnionInfo
            // 
            this.txtMeterModuleUnionInfo.Location = new System.Drawing.Point(377, 510);
            this.txtMeterModuleUnionInfo.Name = "txtMeterModuleUnionInfo";
            this.txtMeterModuleUnionInfo.ReadOnly = true;
            this.txtMeterModuleUnionInfo.Size = new System.Drawing.Size(136, 22);
            this.txtMeterModuleUnionInfo.TabIndex = 99;
            this.txtMeterModuleUnionInfo.Visible = false;
            // 
            // ckMeterModuleUnionInfo
            // 
            this.ckMeterModuleUnionInfo.AutoSize = true;
            this.ckMeterModuleUnionInfo.Location = new System.Drawing.Point(181, 512);
            this.ckMeterModuleUnionInfo.Name = "ckMeterModuleUnionInfo";
            this.ckMeterModuleUnionInfo.Size = new System.Drawing.Size(163, 18);
            this.ckMeterModuleUnionInfo.TabIndex = 98;
            this.ckMeterModuleUnionInfo.Text = "Meter-Module-UnionInfo";
            this.ckMeterModuleUnionInfo.UseVisualStyleBackColor = true;
            this.ckMeterModuleUnionInfo.Visible = false;
            // 
            // ckModuleSimCardNumber
            // 
            this.ckModuleSimCardNumber.AutoSize = true;
            this.ckModuleSimCardNumber.Location = new System.Drawing.Point(33, 219);
            this.ckModuleSimCardNumber.Name = "ckModuleSimCardNumber";
            this.ckModuleSimCardNumber.Size = new System.Drawing.Size(164, 18);
            this.ckModuleSimCardNumber.TabIndex = 94;
            this.ckModuleSimCardNumber.Text = "Module Sim-Card number";
            this.ckModuleSimCardNumber.UseVisualStyleBackColor = true;
            // 
            // txtGPRS_IMEI
            // 
            this.txtGPRS_IMEI.Location = new System.Drawing.Point(280, 189);
            this.txtGPRS_IMEI.Name = "txtGPRS_IMEI";
            this.txtGPRS_IMEI.ReadOnly = true;
            this.txtGPRS_IMEI.Size = new System.Drawing.Size(136, 22);
            this.txtGPRS_IMEI.TabIndex = 91;
            // 
            // ckGPRS_IMEI
            // 
            this.ckGPRS_IMEI.AutoSize = true;
            this.ckGPRS_IMEI.Location = new System.Drawing.Point(33, 191);
            this.ckGPRS_IMEI.Name = "ckGPRS_IMEI";
            this.ckGPRS_IMEI.Size = new System.Drawing.Size(80, 18);
            this.ckGPRS_IMEI.TabIndex = 90;
            this.ckGPRS_IMEI.Text = "GPRS IMEI";
            this.ckGPRS_IMEI.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(900, 586);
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
            this.panel2.Size = new System.Drawing.Size(900, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(217, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 84;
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
            // cbRebootTime
            // 
            this.cbRebootTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRebootTime.FormattingEnabled = true;
            this.cbRebootTime.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.cbRebootTime.Location = new System.Drawing.Point(644, 385);
            this.cbRebootTime.Name = "cbRebootTime";
            this.cbRebootTime.Size = new System.Drawing.Size(72, 22);
            this.cbRebootTime.TabIndex = 169;
            this.cbRebootTime.SelectedIndexChanged += new System.EventHandler(this.cbRebootTime_SelectedIndexChanged);
            // 
            // OtherCommParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 586);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "OtherCommParameters";
            this.Text = "Module information";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCSQ_threshold)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDestination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRewatchInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSleepInterval)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numResetTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeartInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDetectTimeOfModuleRemove)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Designer-created controls; the read, write and export loops reach each of them by field
        /// name, with no lookup table.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.CheckBox ckModuleStatus;
        private System.Windows.Forms.CheckBox ckModuleSimCardNumber;
        private System.Windows.Forms.TextBox txtGPRS_IMEI;
        private System.Windows.Forms.CheckBox ckGPRS_IMEI;
        private System.Windows.Forms.CheckBox ckDetectTimeOfModuleRemove;
        private System.Windows.Forms.TextBox txtMeterModuleUnionInfo;
        private System.Windows.Forms.CheckBox ckMeterModuleUnionInfo;
        private System.Windows.Forms.TextBox txtModuleSimCardNumber;
        private System.Windows.Forms.NumericUpDown numDetectTimeOfModuleRemove;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numHeartInterval;
        private System.Windows.Forms.CheckBox ckActive;
        private System.Windows.Forms.CheckBox ckHeartInterval;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.TextBox txtAPN;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.CheckBox ckMode;
        private System.Windows.Forms.CheckBox ckAPN;
        private System.Windows.Forms.CheckBox ckPort;
        private System.Windows.Forms.CheckBox ckIPAddress;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numResetTime;
        private System.Windows.Forms.CheckBox ckResetTime;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtType;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.TextBox txtNetStatus;
        private System.Windows.Forms.Label lbNetStatus;
        private System.Windows.Forms.TextBox txtSignalStrength;
        private System.Windows.Forms.Label lbSignalStrength;
        private System.Windows.Forms.TextBox txtModuleFirmware;
        private System.Windows.Forms.CheckBox ckModuleFirmware;
        private System.Windows.Forms.ComboBox cbProtocol;
        private System.Windows.Forms.CheckBox ckProtocol;
        private System.Windows.Forms.TextBox txtPDP_password;
        private System.Windows.Forms.CheckBox ckPDP_password;
        private System.Windows.Forms.TextBox txtPDP_name;
        private System.Windows.Forms.CheckBox ckPDP_name;
        private System.Windows.Forms.ComboBox cbHeartbeatFrame;
        private System.Windows.Forms.CheckBox ckHeartbeatFrame;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numRewatchInterval;
        private System.Windows.Forms.NumericUpDown numSleepInterval;
        private System.Windows.Forms.CheckBox ckRewatchInterval;
        private System.Windows.Forms.CheckBox ckSleepInterval;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DataGridView gridDestination;
        /// <summary>
        /// First grid column, holding the 1-based row number kept by the RowsAdded and RowsRemoved
        /// handlers.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        /// <summary>
        /// Second grid column; GetDesString reads its cells by the name "Destination", so renaming
        /// the column breaks export and write.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Destination;
        private System.Windows.Forms.CheckBox ckDestination_list;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lbDestination;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TextBox txtDestination;
        private System.Windows.Forms.ComboBox cbSimSelection;
        private System.Windows.Forms.CheckBox ckSimSelection;
        private System.Windows.Forms.NumericUpDown numCSQ_threshold;
        private System.Windows.Forms.CheckBox ckCSQ_threshold;
        private System.Windows.Forms.DateTimePicker dtModuleRebootTime;
        private System.Windows.Forms.CheckBox ckModuleRebootTime;
        /// <summary>
        /// Reboot-time combo; its index gates the time picker and chooses between the two reboot
        /// payload forms.
        /// </summary>
        private System.Windows.Forms.ComboBox cbRebootTime;
    }
}
