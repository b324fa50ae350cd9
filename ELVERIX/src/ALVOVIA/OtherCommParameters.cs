/*
 * Reads, writes and exports a meter's communication-module parameters over DLMS, with one checkbox
 * per parameter choosing what takes part. The read and write handlers each build a new Protocol
 * from the serial and address settings in sys.cfg and handshake first. They then walk a fixed loop
 * of slots, where each checked slot picks a CmdID that is looked up in the Command_UZ table to
 * build the meter command from its Obis, ClassID and Attribute columns. Read decodes each reply
 * into its control, write encodes each control's value and packs it by the row's DataType, and
 * export packs the same values into lines for CfgFile instead of sending them. Both read and write
 * check and set busy, so neither starts while the other runs, and GetLocalLanguage must fill the
 * combo lists before Load selects their first items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using System.Text.RegularExpressions;
using System.Reflection;
using Protocol;

namespace ELVERIX.ALVOVIA
{
    public partial class OtherCommParameters : Form
    {
        /// <summary>
        /// main is held as a Form and cast to Main_ALVOVIA at each log call, so the
        /// constructor's argument type is what makes those casts hold.
        /// </summary>
        Form main;
        /// <summary>
        /// canread and canwrite only set the Enabled state of the read and write buttons; the
        /// export button is enabled either way.
        /// </summary>
        public OtherCommParameters(Main_ALVOVIA m, bool canread, bool canwrite)
        {
            // InitializeComponent has to run first, because the buttons whose Enabled state is set
            // below are created there.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Every visible text goes through this lookup, including the failure reasons that the log
        /// lines take from protocol.ReturnErrorInfo.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Converts meter replies to display values (GetDetailData_DLMS, StrHexToAsc) and turns
        /// control values into outgoing data (AscToStrHex, PackDlmsFormatData).
        /// </summary>
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Filled from the MeterKind key of sys.cfg when the form loads.
        /// </summary>
        string _metertype = "";

        #region 本地语言翻译定义 //---------------  获取所有界面文本  -----------------------

        /// <summary>
        /// Replaces the designer texts with translated ones and fills the combo lists. Read, write
        /// and export map the items of these lists to meter values by index, so the item order set
        /// here is part of the protocol mapping, and this method must run before any SelectedIndex
        /// assignment on those lists.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ModuleInformation");

            //-----  btn button
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            // cbMode has no designer items, so these four Adds give indices 0..3. Read, write and
            // export translate index 0, 1, 2, 3 to meter values 3, 2, 6, 5, so the order of these
            // lines must not change.
            cbMode.Items.Add(lang.GetLanguage("ServerMode"));
            cbMode.Items.Add(lang.GetLanguage("ClientMode"));
            cbMode.Items.Add(lang.GetLanguage("ServerMode") + "(UDP)");
            cbMode.Items.Add(lang.GetLanguage("ClientMode") + "(UDP)");
            cbMode.SelectedIndex = 0;
            // Caption keys reuse the CmdID number that the loops send for the same checkbox, for
            // example CmdUZ500047 for ckMode and CmdUZ100011 for ckResetTime.
            ckMode.Text = lang.GetLanguage("CmdUZ500047");
            ckIPAddress.Text = lang.GetLanguage("CmdUZ500048");
            ckPort.Text = lang.GetLanguage("CmdUZ500049");
            ckAPN.Text = lang.GetLanguage("CmdUZ500050");
            ckHeartInterval.Text = lang.GetLanguage("CmdUZ500051");
            ckDetectTimeOfModuleRemove.Text = lang.GetLanguage("CmdUZ500040");
            ckGPRS_IMEI.Text = lang.GetLanguage("CmdUZ500035");
            ckModuleSimCardNumber.Text = lang.GetLanguage("CmdUZ500037");
            ckModuleStatus.Text = lang.GetLanguage("CmdUZ500038");
            // ckActive takes part only in write and export, where its slot sends a fixed "00" as
            // the last command of the run.
            ckActive.Text = lang.GetLanguage("CmdUZ500052");

            ckAll.Text = lang.GetLanguage("SelectAll");
            ckResetTime.Text = lang.GetLanguage("CmdUZ100011");

            lbSignalStrength.Text = lang.GetLanguage("SignalStrength");
            lbNetStatus.Text = lang.GetLanguage("NetStatus");
            lbType.Text = lang.GetLanguage("WAN_LAN_Type");
            ckModuleFirmware.Text = lang.GetLanguage("Module firmware");
            ckProtocol.Text = lang.GetLanguage("Module remote communication protocol");
            ckPDP_name.Text = lang.GetLanguage("PDP user name"); ;
            ckPDP_password.Text = lang.GetLanguage("PDP password");
            ckHeartbeatFrame.Text = lang.GetLanguage("CmdUZ500057");
            // Appended without Clear. Index 0 (Enable) is sent as 1 and index 1 as 2, because
            // write and export send SelectedIndex + 1 and read subtracts 1.
            cbHeartbeatFrame.Items.Add(lang.GetLanguage("Enable"));
            cbHeartbeatFrame.Items.Add(lang.GetLanguage("Disnable"));
            cbHeartbeatFrame.SelectedIndex = 0;
            ckSleepInterval.Text = lang.GetLanguage("CmdUZ500058");
            ckRewatchInterval.Text = lang.GetLanguage("CmdUZ500059");

            ckDestination_list.Text = lang.GetLanguage("CmdUZ500072");
            lbDestination.Text = lang.GetLanguage("Destination");
            btnAdd.Text = lang.GetLanguage("Add");
            btnDelete.Text = lang.GetLanguage("Delete");
            // Columns are addressed by position here but by the name "Destination" in
            // GetDesString, so renaming or reordering the columns has to keep both in step.
            gridDestination.Columns[0].HeaderText = lang.GetLanguage("Index");
            gridDestination.Columns[1].HeaderText = lang.GetLanguage("Destination");

            ckSimSelection.Text = lang.GetLanguage("CmdUZ500082");
            // cbSimSelection keeps its four designer items, and its SelectedIndex 0..3 is sent and
            // read back unchanged.
            cbSimSelection.SelectedIndex = 0;

            ckModuleRebootTime.Text = lang.GetLanguage("CmdUZ500084");
            ckCSQ_threshold.Text = lang.GetLanguage("CmdUZ500085");

            // The Items.Count guard in cbRebootTime_SelectedIndexChanged covers any change event
            // raised while the list is empty. Selecting index 0 afterwards runs that handler and
            // disables the time picker.
            cbRebootTime.Items.Clear();
            cbRebootTime.Items.Add(lang.GetLanguage("Disnable"));
            cbRebootTime.Items.Add(lang.GetLanguage("Enable"));
            cbRebootTime.SelectedIndex = 0;
            // Unit labels next to the interval fields: minutes for the heartbeat, idle and
            // remonitor intervals, and seconds for the module-remove detect time and the PLC reset
            // time.
            label3.Text = lang.GetLanguage("unit_min.");
            label4.Text = lang.GetLanguage("unit_min.");
            label5.Text = lang.GetLanguage("unit_min.");
            label1.Text = lang.GetLanguage("unit_s");
            label2.Text = lang.GetLanguage("unit_s");

            ckNetworkMode.Text = lang.GetLanguage("NetworkMode");
            // Index 0, 1, 2 of this list is sent as 0, 3, 5. A read of 0, 3 or 5 maps back to
            // these indices, and any other reply clears the selection.
            cbNetworkMode.Items.Clear();
            cbNetworkMode.Items.Add(lang.GetLanguage("SetNetworkMode0"));
            cbNetworkMode.Items.Add(lang.GetLanguage("SetNetworkMode3"));
            cbNetworkMode.Items.Add(lang.GetLanguage("SetNetworkMode5"));
            //AUto GSM900 DCS1800 GSM850 PCS1900
            cbFrequencyBand.Items.Clear();
            // The designer's five bands were cleared just above and are added again here in the
            // same order. Read and write therefore carry index 0..4.
            cbFrequencyBand.Items.Add(lang.GetLanguage("SetNetworkMode0"));
            cbFrequencyBand.Items.Add("GSM 900");
            cbFrequencyBand.Items.Add("DCS 1800");
            cbFrequencyBand.Items.Add("GSM 850");
            cbFrequencyBand.Items.Add("PCS 1900");
            ckFrequencyBand.Text = lang.GetLanguage("GPRS module frequency band");
        }

        /// <summary>
        /// Wired to Load in the designer. GetLocalLanguage runs first because the SelectedIndex = 0
        /// assignments below need the lists it fills. cbProtocol keeps its designer items HDLC and
        /// TCP, so index 0 is HDLC.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // sys.cfg is read from the application's startup folder. The third argument of
            // ReadStrValue is the value used when the key is absent.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = ini.ReadStrValue("Config", "MeterKind", "");
            cbProtocol.SelectedIndex = 0;
            cbNetworkMode.SelectedIndex = 0;
            cbFrequencyBand.SelectedIndex = 0;
        }
        #endregion

        /// <summary>
        /// Cleared at the start of read and write and tested on every loop pass. When it is set,
        /// the loop returns and the finally block still resets the meter and closes the port.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Blocks a second read or write while one is running. This matters because
        /// Application.DoEvents inside the loops lets button clicks be handled mid-run. It is set
        /// inside try and cleared in finally.
        /// </summary>
        bool busy = false;
        /// <summary>
        /// Supplies the Command_UZ rows that turn a CmdID into Obis, ClassID, Attribute, DataType
        /// and Write_YN.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Reads each checked parameter from the meter in one session and shows it in its control.
        /// The slot number k (0..23) selects both the CmdID in the first switch and the decoder in
        /// the second, so a new readable parameter needs the same k in both switches. This
        /// numbering is separate from the 0..19 used by write and export.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Returns without any message if a read or write is already running.
            if (busy) return;
            #region 读取系统参数

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Defaults are COM1, 1200 baud, 200 for sleep and 1500 for wait. A non-numeric value
            // in sys.cfg makes Convert throw here, before try is entered and before the port is
            // touched.
            string PortName = ini.ReadStrValue("COM", "COM", "COM1");
            int Baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            #endregion 读取系统参数完毕

            stop = false;
            // A new DLMS protocol object is created for every click, so no connection state
            // carries over from an earlier read or write.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");//默认客户机地址17(98协议为1)
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(PortName, Baud);

            // Both addresses are left-padded to two characters, so "1" becomes "01" and the
            // default "17" stays as it is.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleepTime;
            protocol.WaittingTime = WaitTime;

            string info = "";
            FormatData fmd = new FormatData();
            // Everything from the handshake on is inside try, so the finally block resets the
            // meter, closes the port and clears busy on every exit. This includes the early
            // returns and any exception thrown by the value conversions below, which then leaves
            // the handler.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // After a failed handshake no parameter is read. The reason goes to the log, and
                // info, filled by ShakingHand, is shown translated in a dialog.
                if (!protocol.ShakingHand(ref info))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string CmdDesc = string.Empty;
                string MeterCmd = string.Empty;

                #region 逐次读取参数

                // 24 slots. A slot whose checkbox is clear is skipped by continue before any
                // database or meter work.
                for (int k = 0; k < 24; k++)
                {
                    // Lets the window repaint and handle input between commands. busy keeps those
                    // inputs from starting another session.
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (k)
                    {
                        case 0:
                            // Each case sets the CmdID and logs the caption followed by dots. The
                            // Success or Failure text is appended to that log line once the reply
                            // arrives.
                            if (!ckMode.Checked) continue;
                            CmdID = 500047;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                            break;
                        case 1:
                            if (!ckIPAddress.Checked) continue;
                            CmdID = 500048;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                            break;
                        case 2:
                            if (!ckPort.Checked) continue;
                            CmdID = 500049;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                            break;
                        case 3:
                            if (!ckAPN.Checked) continue;
                            CmdID = 500050;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                            break;
                        case 4:
                            if (!ckHeartInterval.Checked) continue;
                            CmdID = 500051;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                            break;
                        case 5:
                            if (!ckDetectTimeOfModuleRemove.Checked) continue;
                            CmdID = 500040;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDetectTimeOfModuleRemove.Text + "......");
                            break;
                        case 6:
                            if (!ckGPRS_IMEI.Checked) continue;
                            CmdID = 500035;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckGPRS_IMEI.Text + "......");
                            break;
                        case 7:
                            if (!ckModuleSimCardNumber.Checked) continue;
                            CmdID = 500037;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckModuleSimCardNumber.Text + "......");
                            break;
                        case 8:
                            if (!ckModuleStatus.Checked) continue;
                            CmdID = 500038;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckModuleStatus.Text + "......");
                            break;
                        case 9:
                            // ckMeterModuleUnionInfo is hidden in the designer, and ckAll skips
                            // hidden boxes, so Select all does not turn this slot on.
                            if (!ckMeterModuleUnionInfo.Checked) continue;
                            CmdID = 500039;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckMeterModuleUnionInfo.Text + "......");
                            break;
                        case 10:
                            if (!ckResetTime.Checked) continue;
                            CmdID = 100011;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            break;
                        case 11:
                            if (!ckModuleFirmware.Checked) continue;
                            CmdID = 100037;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckModuleFirmware.Text + "......");
                            break;
                        case 12:
                            if (!ckProtocol.Checked) continue;
                            CmdID = 100038;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckProtocol.Text + "......");
                            break;
                        case 13:
                            if (!ckPDP_name.Checked) continue;
                            CmdID = 500055;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPDP_name.Text + "......");
                            break;
                        case 14:
                            if (!ckPDP_password.Checked) continue;
                            CmdID = 500056;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPDP_password.Text + "......");
                            break;
                        case 15:
                            if (!ckHeartbeatFrame.Checked) continue;
                            CmdID = 500057;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckHeartbeatFrame.Text + "......");
                            break;
                        case 16:
                            if (!ckSleepInterval.Checked) continue;
                            CmdID = 500058;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                            break;
                        case 17:
                            if (!ckRewatchInterval.Checked) continue;
                            CmdID = 500059;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                            break;
                        case 18:
                            if (!ckDestination_list.Checked) continue;
                            CmdID = 500072;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDestination_list.Text + "......");
                            break;
                        case 19:
                            if (!ckSimSelection.Checked) continue;
                            CmdID = 500082;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckSimSelection.Text + "......");
                            break;
                        case 20:
                            if (!ckModuleRebootTime.Checked) continue;
                            CmdID = 500084;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckModuleRebootTime.Text + "......");
                            break;
                        case 21:
                            if (!ckCSQ_threshold.Checked) continue;
                            CmdID = 500085;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckCSQ_threshold.Text + "......");
                            break;
                        case 22:
                            if (!ckNetworkMode.Checked) continue;
                            CmdID = 500060;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckNetworkMode.Text + "......");
                            break;
                        case 23:
                            if (!ckFrequencyBand.Checked) continue;
                            CmdID = 500088;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckFrequencyBand.Text + "......");
                            break;
                        default:
                            break;
                    }
                    // The CmdID is formatted into the query as a number. If Command_UZ has no row
                    // for it, the slot is skipped and its log line keeps only the caption.
                    CmdDesc = "Select * From Command_UZ Where CmdID={0}";
                    CmdDesc = string.Format(CmdDesc, CmdID);
                    DataTable dt = database.GetTable(CmdDesc);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    string Obis = "", PackCommand = "";
                    Int32 CmdNum;

                    // Obis is stored as dotted decimals, and each part becomes two hex digits, so
                    // "0.1.96.1.0.255" turns into "0001600100FF". A part above 255 makes ToByte
                    // throw.
                    CmdDesc = dt.Rows[0]["Obis"].ToString();
                    string[] obisData = CmdDesc.Split(new char[] { '.' });
                    CmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    CmdDesc = "";
                    for (int i = 0; i < obisData.Length; i++) CmdDesc += Convert.ToByte(obisData[i]).ToString("X2");
                    // The meter command is ClassID, the hex Obis and Attribute joined as text,
                    // exactly as they are stored in the table.
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + CmdDesc + dt.Rows[0]["Attribute"].ToString();
                    protocol.MeterCmd = MeterCmd;
                    info = protocol.Read();

                    // An empty or null reply is logged as a failure, and the control keeps
                    // whatever value it had before.
                    if (info == "" || info == null)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        //----------------------------------------------------------------------------
                        switch (k)
                        {
                            case 0:
                                // A reply of 3, 2, 6 or 5 selects index 0, 1, 2 or 3. Any other
                                // value leaves the current selection unchanged.
                                string modeType = format.GetDetailData_DLMS(info);
                                switch (modeType)
                                {
                                    case "3":
                                        cbMode.SelectedIndex = 0;
                                        break;
                                    case "2":
                                        cbMode.SelectedIndex = 1;
                                        break;
                                    case "6":
                                        cbMode.SelectedIndex = 2;
                                        break;
                                    case "5":
                                        cbMode.SelectedIndex = 3;
                                        break;
                                }
                                break;
                            case 1:
                                // Skips the first two characters and reads four hex byte pairs as
                                // dotted decimal, so "C0A80001" after the prefix shows as
                                // 192.168.0.1. A reply shorter than ten characters makes Substring
                                // throw.
                                txtIPAddress.Text = Convert.ToByte(info.Substring(2, 2), 16).ToString() + "." + Convert.ToByte(info.Substring(4, 2), 16).ToString() + "." + Convert.ToByte(info.Substring(6, 2), 16).ToString() + "." + Convert.ToByte(info.Substring(8, 2), 16).ToString();
                                break;
                            case 2:
                                // numPort accepts 0..99999, so a larger reply throws when it is
                                // assigned.
                                numPort.Value = Convert.ToUInt32(fmd.GetDetailData_DLMS(info));
                                break;
                            case 3:
                                txtAPN.Text = fmd.StrHexToAsc(fmd.GetDetailData_DLMS(info));
                                break;
                            case 4:
                                // ToByte limits the reply to 0..255, and the control's designer
                                // range is 1..255, so a reply of 0 also throws on assignment.
                                numHeartInterval.Value = Convert.ToByte(fmd.GetDetailData_DLMS(info));
                                break;
                            case 5:
                                // numDetectTimeOfModuleRemove accepts 0..10000.
                                numDetectTimeOfModuleRemove.Value = Convert.ToUInt32(format.GetDetailData_DLMS(info));
                                break;
                            case 6:
                                txtGPRS_IMEI.Text = format.StrHexToAsc(format.GetDetailData_DLMS(info));
                                break;
                            case 7:
                                txtModuleSimCardNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(info));
                                break;
                            case 8:
                                // The status word is parsed as a decimal number and split into bit
                                // fields: bits 2–4 are the signal strength, bits 5–7 the net
                                // status and bits 24–27 the link type. For 0x0C000054, bits 2–4
                                // give 5, bits 5–7 give 2 (the connect-to-HES text) and bits 24–27
                                // give 0x0C, shown as G3.
                                UInt32 temp = Convert.ToUInt32(format.GetDetailData_DLMS(info));
                                Byte temp1;
                                temp1 = (Byte)(temp >> 2 & 0x07);
                                txtSignalStrength.Text = temp1.ToString();
                                temp1 = (Byte)((temp >> 5) & 0x07);
                                switch(temp1)
                                {
                                    case 0x00:
                                        txtNetStatus.Text = "WLAN-INIT";
                                        break;
                                    case 0x01:
                                        txtNetStatus.Text = "LAN-register,WAN-get IP";
                                        break;
                                    case 0x02:
                                        txtNetStatus.Text = "LAN-registered,WAN-connect to HES";
                                        break;
                                    case 0x03:
                                        txtNetStatus.Text = "WLAN-Fault";
                                        break;
                                    case 0x04:
                                        txtNetStatus.Text = "WLAN-TXRX,data transfer status";
                                        break;
                                    case 0x05:
                                        txtNetStatus.Text = "WAN-idel,not get IP";
                                        break;
                                    default:
                                        txtNetStatus.Text ="unknow:" + temp1.ToString();
                                        break;
                                }
                                // Only the type codes 0x02, 0x0C, 0x0D and 0x0F have names. Any
                                // other code is shown as "unknow:" followed by the number.
                                temp1 = (Byte)((temp >> 24) & 0x0F);
                                switch(temp1)
                                {
                                    case 0x02:
                                        txtType.Text = "GPRS";
                                        break;
                                    case 0x0C:
                                        txtType.Text = "G3";
                                        break;
                                    case 0x0D:
                                        txtType.Text = "RF";
                                        break;
                                    case 0x0F:
                                        txtType.Text = "NB";
                                        break;
                                    default:
                                        txtType.Text = "unknow:" + temp1.ToString();
                                        break;
                                }
                                break;
                            case 9:
                                txtMeterModuleUnionInfo.Text = format.GetDetailData_DLMS(info);
                                break;
                            #region 扩充协议

                            case 10:
                                // numResetTime accepts 0..999999.
                                numResetTime.Value = Convert.ToUInt32(format.GetDetailData_DLMS(info));
                                break;
                            case 11:
                                txtModuleFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(info));
                                break;
                            case 12:
                                // The byte is written as 8 binary digits, and characters 4–5 (bits
                                // 3 and 2) choose the protocol. A value of 4 is 00000100, which
                                // gives "01" and so TCP, while "00" gives HDLC. Other patterns
                                // leave the selection unchanged.
                                Byte byTemp = Convert.ToByte(format.GetDetailData_DLMS(info));
                                info = Convert.ToString(byTemp, 2).PadLeft(8, '0');
                                if (info.Substring(4, 2) == "00") cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf("HDLC");
                                else if (info.Substring(4, 2) == "01") cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf("TCP");
                                break;
                            case 13:
                                txtPDP_name.Text = format.StrHexToAsc(format.GetDetailData_DLMS(info));
                                break;
                            case 14:
                                txtPDP_password.Text = format.StrHexToAsc(format.GetDetailData_DLMS(info));
                                break;
                            case 15:
                                // A reply of 1 selects Enable and 2 selects Disnable. A reply of 0
                                // gives index -1 and clears the selection, and 3 or more is
                                // outside the two items and throws.
                                cbHeartbeatFrame.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(info)) - 1;
                                break;
                            case 16:
                                // The control accepts 1..255, so a reply of 0 throws on
                                // assignment, as it does for the remonitor interval below.
                                numSleepInterval.Value =  Convert.ToByte(format.GetDetailData_DLMS(info));
                                break;
                            case 17:
                                numRewatchInterval.Value = Convert.ToByte(format.GetDetailData_DLMS(info));
                                break;
                            case 18:
                                // The grid is cleared first, so a read replaces the list instead
                                // of adding to it. The first two characters of the reply are
                                // replaced by "02" before decoding. The decoded text is split on
                                // ';', and each part is converted from hex to text and added with
                                // a placeholder index that gridDestination_RowsAdded renumbers.
                                gridDestination.Rows.Clear();
                                info = format.GetDetailData_DLMS("02"+info.Substring(2));
                                string[] list = info.Split(new char[] { ';' });
                                for (int i = 0; i < list.Length; i++)
                                {
                                    gridDestination.Rows.Add(1, format.StrHexToAsc(list[i]));
                                }
                                break;
                            case 19:
                                // The reply is taken directly as the index, so values 0..3 select
                                // an item and 4 or more throws.
                                cbSimSelection.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(info));
                                break;
                            case 20:
                                // Characters 12–17 hold hour, minute and second as hex pairs.
                                // "FFFFFF" means the reboot time is disabled. Otherwise "0D051E"
                                // becomes "130530", which sets the picker to 13:05:30 and the
                                // combo to Enable.
                                if (info.Substring(12, 6) == "FFFFFF")
                                    cbRebootTime.SelectedIndex = 0;
                                else
                                {
                                    string str = Convert.ToByte(info.Substring(12, 2), 16).ToString().PadLeft(2, '0') +
                                        Convert.ToByte(info.Substring(14, 2), 16).ToString().PadLeft(2, '0') +
                                        Convert.ToByte(info.Substring(16, 2), 16).ToString().PadLeft(2, '0');
                                    dtModuleRebootTime.Value = DateTime.ParseExact(str, "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                    cbRebootTime.SelectedIndex = 1;
                                }
                                break;
                            case 21:
                                numCSQ_threshold.Value = Convert.ToByte(format.GetDetailData_DLMS(info));
                                break;
                            case 22:
                                // Reuses temp from the status case. A reply of 0, 3 or 5 maps to
                                // index 0, 1 or 2, and any other value clears the selection.
                                temp = Convert.ToUInt32(format.GetDetailData_DLMS(info));
                                if (temp == 0)
                                    cbNetworkMode.SelectedIndex = 0;
                                else if (temp == 3)
                                    cbNetworkMode.SelectedIndex = 1;
                                else if (temp == 5)
                                    cbNetworkMode.SelectedIndex = 2;
                                else 
                                    cbNetworkMode.SelectedIndex = -1;
                                break;
                            case 23:
                                // GetLocalLanguage leaves five items in this list, so the
                                // reply must be 0..4 or the assignment throws.
                                cbFrequencyBand.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(info));
                                break;
                            #endregion 扩充协议
                        }
                    }
                }

                #endregion 逐次读取参数完毕
            }
            finally
            {
                // Runs after every exit from the try, including the handshake failure, a stop
                // return and an exception from a conversion.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        public bool checkIpAddress(string ipAddr)
        {
            // ip地址的正则表达式如下
            Regex re = new Regex(@"^((1??\d{1,2}|2[0-4]\d|25[0-5])\.){3}(1??\d{1,2}|2[0-4]\d|25[0-5])$");
            Match match = re.Match(ipAddr);
            if (match.Success)
            {
                return true;
            }
            else
            {
                dlg.ErrorDlg(lang.GetLanguage("WrongIPAdress"));
                return false;
            }
        }

        /// <summary>
        /// Writes each checked parameter to the meter in one session. Slots 0..19 here match
        /// btnExportCfg_Click slot for slot but not the read loop. Read-only values such as the
        /// IMEI, SIM number, status and firmware have no slot, and ckActive is last, so its command
        /// follows all other writes.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            #region 读取系统参数
            // The IP text is checked before anything opens, because slot 1 below splits it into
            // exactly four numbers. When the box is clear, neither the check nor the slot runs.
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text)) return;
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string PortName = ini.ReadStrValue("COM", "COM", "COM1");
            int Baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            #endregion 读取系统参数完毕

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");//默认客户机地址17(98协议为1)
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(PortName, Baud);

            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleepTime;
            protocol.WaittingTime = WaitTime;

            string info = "";
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Uses the same handshake gate as read, so after a failure nothing is written.
                if (!protocol.ShakingHand(ref info))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string CmdDesc = string.Empty;
                string MeterCmd = string.Empty;
                // Holds the unpacked value text of the current slot, which is packed by the row's
                // DataType after the switch.
                string savePara = string.Empty;
                #region 逐次设置参数

                // 20 slots. A cleared checkbox skips its slot before any database or meter work.
                for (int k = 0; k < 20; k++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (k)
                    {
                        case 0:
                            if (!ckMode.Checked) continue;
                            CmdID = 500047;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckMode.Text + "......");
                            // Index 0, 1, 2, 3 is sent as 3, 2, 6, 5, the inverse of the read
                            // mapping.
                            switch (cbMode.SelectedIndex)
                            {
                                case 0:
                                    savePara = "3";
                                    break;
                                case 1:
                                    savePara = "2";
                                    break;
                                case 2:
                                    savePara = "6";
                                    break;
                                case 3:
                                    savePara = "5";
                                    break;
                            }
                            break;
                        case 1:
                            if (!ckIPAddress.Checked) continue;
                            CmdID = 500048;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                            string[] fields = txtIPAddress.Text.Split(new char[] { '.' });
                            savePara = "";
                            for (int i = 0; i < 4; i++) savePara += Convert.ToByte(fields[i]).ToString("X2");
                            savePara = Convert.ToUInt32(savePara, 16).ToString();
                            break;
                        case 2:
                            if (!ckPort.Checked) continue;
                            CmdID = 500049;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPort.Text + "......");
                            savePara = numPort.Value.ToString();
                            break;
                        case 3:
                            if (!ckAPN.Checked) continue;
                            CmdID = 500050;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckAPN.Text + "......");
                            // Text fields go out as the hex string from AscToStrHex, which
                            // PackDlmsFormatData then packs by the row's DataType.
                            savePara = format.AscToStrHex(txtAPN.Text);
                            break;
                        case 4:
                            if (!ckHeartInterval.Checked) continue;
                            CmdID = 500051;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckHeartInterval.Text + "......");
                            savePara = numHeartInterval.Value.ToString();
                            break;
                        case 5:
                            if (!ckDetectTimeOfModuleRemove.Checked) continue;
                            CmdID = 500040;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDetectTimeOfModuleRemove.Text + "......");
                            savePara = numDetectTimeOfModuleRemove.Value.ToString();
                            break;
                        case 6:
                            if (!ckResetTime.Checked) continue;
                            CmdID = 100011;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckResetTime.Text + "......");
                            savePara = numResetTime.Value.ToString();
                            break;
                        case 7:
                            if (!ckProtocol.Checked) continue;
                            CmdID = 100038;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckProtocol.Text + "......");
                            // HDLC is sent as 0 and TCP as 4 (binary 00000100). The read side
                            // decodes these back through characters 4–5 of the bit string.
                            if (cbProtocol.Text == "HDLC") savePara = "0";
                            else if (cbProtocol.Text == "TCP") savePara = "4";
                            break;
                        case 8:
                            if (!ckPDP_name.Checked) continue;
                            CmdID = 500055;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPDP_name.Text + "......");
                            savePara = format.AscToStrHex(txtPDP_name.Text);
                            break;
                        case 9:
                            if (!ckPDP_password.Checked) continue;
                            CmdID = 500056;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckPDP_password.Text + "......");
                            savePara = format.AscToStrHex(txtPDP_password.Text);
                            break;
                        case 10:
                            if (!ckHeartbeatFrame.Checked) continue;
                            CmdID = 500057;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckHeartbeatFrame.Text + "......");
                            // Index plus one, so Enable is sent as 1 and Disnable as 2.
                            savePara = (cbHeartbeatFrame.SelectedIndex + 1).ToString();
                            break;
                        case 11:
                            if (!ckSleepInterval.Checked) continue;
                            CmdID = 500058;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckSleepInterval.Text + "......");
                            savePara = numSleepInterval.Value.ToString();
                            break;
                        case 12:
                            if (!ckRewatchInterval.Checked) continue;
                            CmdID = 500059;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckRewatchInterval.Text + "......");
                            savePara = numRewatchInterval.Value.ToString();
                            break;
                        case 13:
                            if (!ckDestination_list.Checked) continue;
                            CmdID = 500072;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDestination_list.Text + "......");
                            savePara = GetDesString();
                            break;
                        case 14:
                            if (!ckSimSelection.Checked) continue;
                            CmdID = 500082;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckSimSelection.Text + "......");
                            savePara = cbSimSelection.SelectedIndex.ToString();
                            break;
                        case 15:
                            if (!ckModuleRebootTime.Checked) continue;
                            CmdID = 500084;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckModuleRebootTime.Text + "......");
                            // Disable sends eight FF bytes followed by four zero bytes. Enable
                            // puts hour, minute and second as hex pairs after five FF bytes, so
                            // 13:05:30 gives FFFFFFFFFF0D051E00000000.
                            if (cbRebootTime.SelectedIndex == 0)
                                savePara = "FFFFFFFFFFFFFFFF00000000";
                            else
                                savePara = "FFFFFFFFFF" + dtModuleRebootTime.Value.Hour.ToString("X2") + dtModuleRebootTime.Value.Minute.ToString("X2") + dtModuleRebootTime.Value.Second.ToString("X2") + "00000000";
                            break;
                        case 16:
                            if (!ckCSQ_threshold.Checked) continue;
                            CmdID = 500085;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckCSQ_threshold.Text + "......");
                            savePara = numCSQ_threshold.Value.ToString();
                            break;
                        case 17:
                            if (!ckNetworkMode.Checked) continue;
                            CmdID = 500060;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckNetworkMode.Text + "......");
                            // Index 0, 1, 2 sends 0, 3, 5. With no selection the slot is skipped
                            // by continue, before the database lookup.
                            if (cbNetworkMode.SelectedIndex == 0)
                                savePara = "0";
                            else if (cbNetworkMode.SelectedIndex == 1)
                                savePara = "3";
                            else if (cbNetworkMode.SelectedIndex == 2)
                                savePara = "5";
                            else
                                continue;
                            break;
                        case 18:
                            if (!ckFrequencyBand.Checked) continue;
                            CmdID = 500088;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckFrequencyBand.Text + "......");
                            // The band index 0..4 is sent unchanged, in the item order
                            // GetLocalLanguage sets.
                            savePara = cbFrequencyBand.SelectedIndex.ToString();
                            break;
                        case 19:
                            if (!ckActive.Checked) continue;
                            CmdID = 500052;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckActive.Text + "......");
                            // A fixed "00" goes to CmdID 500052. As for every slot, the row's
                            // Write_YN is passed on as WriteOrAction.
                            savePara = "00";
                            break;
                    }
                    // Uses the same lookup as the read loop: a CmdID missing from Command_UZ skips
                    // the slot after its caption has been logged.
                    CmdDesc = "Select * From Command_UZ Where CmdID={0}";
                    CmdDesc = string.Format(CmdDesc, CmdID);
                    DataTable dt = database.GetTable(CmdDesc);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    // DataType selects how PackDlmsFormatData encodes savePara. A non-numeric
                    // value in the column throws.
                    Int16 DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    CmdDesc = dt.Rows[0]["Obis"].ToString();
                    string[] obisData = CmdDesc.Split(new char[] {'.'});
                    CmdDesc = "";
                    for (int i = 0; i < obisData.Length; i++) CmdDesc += Convert.ToByte(obisData[i]).ToString("X2");
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + CmdDesc + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN from the command's row is passed through unchanged, so the table,
                    // not this code, sets WriteOrAction for each command.
                    protocol.WriteOrAction = (int) Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = MeterCmd;
                    protocol.WriteData = format.PackDlmsFormatData(savePara, DataType);
                    // A failed write is logged in red, and the loop goes on with the next slot.
                    bool flag = protocol.Write();
                    if (!flag)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    }
                    else ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");  //--写入成功
                }

                #endregion 逐次设置参数完毕
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }
        #region
        /// <summary>
        /// Copies ckAll's state to every visible checkbox placed directly in gbMeterPara, including
        /// ckAll itself, which already has that state and so raises no further event.
        /// ckDestination_list and ckModuleStatus sit inside groupBox2 and groupBox1 rather than
        /// directly in gbMeterPara, so they are set after the loop. Boxes hidden in the designer
        /// keep their state.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control d in gbMeterPara.Controls)
            {
                CheckBox c = d as CheckBox;
                if (c == null) continue;
                if (c.Visible == false) continue;
                c.Checked = ckAll.Checked;
            }
            ckDestination_list.Checked = ckAll.Checked;
            ckModuleStatus.Checked = ckAll.Checked;
        }
        /// <summary>
        /// Builds the destination list value for write and export. Each row becomes "09", its
        /// length as two hex digits and its text through AscToStrHex, and the rows are joined by
        /// '&amp;'. Rows "ab" and "c" give "0902", hex of "ab", "&amp;0901" and hex of "c". An
        /// empty grid sends "00".
        /// </summary>
        private string GetDesString()
        {
         if(gridDestination.Rows.Count == 0)
                return "00";
            string str = "";
            string temp;
            foreach(DataGridViewRow row in gridDestination.Rows)
            {
                temp = row.Cells["Destination"].Value.ToString();
                // The length is counted in characters, and txtDestination allows at most 32, so it
                // fits in two hex digits ("20").
                str = str + "09" + temp.Length.ToString("X2") + format.AscToStrHex(temp) + "&";
            }
            // Drops the final '&'. The grid has at least one row here, so str is never empty.
            str = str.Substring(0, str.Length - 1);
            return str;
        }
        /// <summary>
        /// Produces the same packed values as btnWriteMeter_Click without opening the port, one
        /// line per checked slot after a "#" title line, and passes the list to CfgFile.Save. It
        /// neither checks nor sets busy. The slot switch must stay in step with the write
        /// handler's. Captions come from the translated checkbox texts, so the description field of
        /// each line depends on the current language.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text)) return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Each entry is one line of the exported configuration, in the order the slots
                // run.
                ArrayList arrContent = new ArrayList();
                string CmdDesc = string.Empty;
                string MeterCmd = string.Empty;
                string savePara = string.Empty;
                arrContent.Add("#" + this.Text);
                string description = "";
                #region 逐次设置参数

                // Uses the same 20 slots and the same value encoding as write, but writes no log
                // lines.
                for (int k = 0; k < 20; k++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    
                    switch (k)
                    {
                        case 0:
                            if (!ckMode.Checked) continue;
                            CmdID = 500047;
                            switch (cbMode.SelectedIndex)
                            {
                                case 0:
                                    savePara = "3";
                                    break;
                                case 1:
                                    savePara = "2";
                                    break;
                                case 2:
                                    savePara = "6";
                                    break;
                                case 3:
                                    savePara = "5";
                                    break;
                            }
                            // The checkbox caption becomes the description field of this slot's
                            // line.
                            description = ckMode.Text;
                            break;
                        case 1:
                            if (!ckIPAddress.Checked) continue;
                            CmdID = 500048;
                            // Relies on the checkIpAddress call at the top, which ensures four
                            // numeric parts whenever this box is checked.
                            string[] fields = txtIPAddress.Text.Split(new char[] { '.' });
                            savePara = "";
                            for (int i = 0; i < 4; i++) savePara += Convert.ToByte(fields[i]).ToString("X2");
                            savePara = Convert.ToUInt32(savePara, 16).ToString();
                            description = ckIPAddress.Text;
                            break;
                        case 2:
                            if (!ckPort.Checked) continue;
                            CmdID = 500049;
                            savePara = numPort.Value.ToString();
                            description = ckPort.Text;
                            break;
                        case 3:
                            if (!ckAPN.Checked) continue;
                            CmdID = 500050;
                            savePara = format.AscToStrHex(txtAPN.Text);
                            description = ckAPN.Text;
                            break;
                        case 4:
                            if (!ckHeartInterval.Checked) continue;
                            CmdID = 500051;
                            savePara = numHeartInterval.Value.ToString();
                            description = ckHeartInterval.Text;
                            break;
                        case 5:
                            if (!ckDetectTimeOfModuleRemove.Checked) continue;
                            CmdID = 500040;
                            savePara = numDetectTimeOfModuleRemove.Value.ToString();
                            description = ckDetectTimeOfModuleRemove.Text;
                            break;
                        case 6:
                            if (!ckResetTime.Checked) continue;
                            CmdID = 100011;
                            savePara = numResetTime.Value.ToString();
                            description = ckResetTime.Text;
                            break;
                        case 7:
                            if (!ckProtocol.Checked) continue;
                            CmdID = 100038;
                            if (cbProtocol.Text == "HDLC") savePara = "0";
                            else if (cbProtocol.Text == "TCP") savePara = "4";
                            description = ckProtocol.Text;
                            break;
                        case 8:
                            if (!ckPDP_name.Checked) continue;
                            CmdID = 500055;
                            savePara = format.AscToStrHex(txtPDP_name.Text);
                            description = ckPDP_name.Text;
                            break;
                        case 9:
                            if (!ckPDP_password.Checked) continue;
                            CmdID = 500056;
                            savePara = format.AscToStrHex(txtPDP_password.Text);
                            description = ckPDP_password.Text;
                            break;
                        case 10:
                            if (!ckHeartbeatFrame.Checked) continue;
                            CmdID = 500057;
                            savePara = (cbHeartbeatFrame.SelectedIndex + 1).ToString();
                            description = ckHeartbeatFrame.Text;
                            break;
                        case 11:
                            if (!ckSleepInterval.Checked) continue;
                            CmdID = 500058;
                            savePara = numSleepInterval.Value.ToString();
                            description = ckSleepInterval.Text;
                            break;
                        case 12:
                            if (!ckRewatchInterval.Checked) continue;
                            CmdID = 500059;
                            savePara = numRewatchInterval.Value.ToString();
                            description = ckRewatchInterval.Text;
                            break;
                        case 13:
                            if (!ckDestination_list.Checked) continue;
                            CmdID = 500072;
                            description = ckDestination_list.Text;
                            savePara = GetDesString();
                            break;
                        case 14:
                            if (!ckSimSelection.Checked) continue;
                            CmdID = 500082;
                            description = ckSimSelection.Text;
                            savePara = cbSimSelection.SelectedIndex.ToString();
                            break;
                        case 15:
                            if (!ckModuleRebootTime.Checked) continue;
                            CmdID = 500084;
                            description = ckModuleRebootTime.Text;
                            if (cbRebootTime.SelectedIndex == 0)
                                savePara = "FFFFFFFFFFFFFFFF00000000";
                            else
                                savePara = "FFFFFFFFFF" + dtModuleRebootTime.Value.Hour.ToString("X2") + dtModuleRebootTime.Value.Minute.ToString("X2") + dtModuleRebootTime.Value.Second.ToString("X2") + "00000000";
                            break;
                        case 16:
                            if (!ckCSQ_threshold.Checked) continue;
                            CmdID = 500085;
                            description = ckCSQ_threshold.Text;
                            savePara = numCSQ_threshold.Value.ToString();
                            break;
                        case 17:
                            if (!ckNetworkMode.Checked) continue;
                            CmdID = 500060;
                            description = ckNetworkMode.Text;
                            if (cbNetworkMode.SelectedIndex == 0)
                                savePara = "0";
                            else if (cbNetworkMode.SelectedIndex == 1)
                                savePara = "3";
                            else if (cbNetworkMode.SelectedIndex == 2)
                                savePara = "5";
                            else
                                continue;
                            break;
                        case 18:
                            if (!ckFrequencyBand.Checked) continue;
                            CmdID = 500088;
                            description = ckFrequencyBand.Text;
                            savePara =cbFrequencyBand.SelectedIndex.ToString();
                            break;
                        case 19:
                            if (!ckActive.Checked) continue;
                            CmdID = 500052;
                            savePara = "00";
                            description = ckActive.Text;
                            break;
                    }
                    CmdDesc = "Select * From Command_UZ Where CmdID={0}";
                    CmdDesc = string.Format(CmdDesc, CmdID);
                    // A CmdID missing from Command_UZ skips the slot, so the export has no line
                    // for it.
                    DataTable dt = database.GetTable(CmdDesc);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    Int16 DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    CmdDesc = dt.Rows[0]["Obis"].ToString();
                    string[] obisData = CmdDesc.Split(new char[] {'.'});
                    CmdDesc = "";
                    for (int i = 0; i < obisData.Length; i++) CmdDesc += Convert.ToByte(obisData[i]).ToString("X2");
                    MeterCmd = dt.Rows[0]["ClassID"].ToString() + CmdDesc + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN is written as the last field, so the file keeps the table's
                    // per-command value that write passes to WriteOrAction.
                    Int16 iWrite = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // savePara is overwritten with its packed form, which is the value the line
                    // stores.
                    savePara = format.PackDlmsFormatData(savePara, DataType);

                    // Produces lines like "#*<ClassID><hex Obis><Attribute>*<packed
                    // value>*<caption>*<Write_YN>".
                    arrContent.Add("#*" + MeterCmd+ "*" +savePara + "*" + description + "*" + iWrite);
                }

                // Called once after the loop with the whole list, including the title line.
                CfgFile cfg = new CfgFile();
                cfg.Save(arrContent);

                #endregion 逐次设置参数完毕
            }
            finally
            {
                // Only the cursor needs restoring, because export opens no port.
                this.Cursor = Cursors.Default;
            }
        }



         #endregion

        /// <summary>
        /// Adds the typed destination with placeholder index "1", which gridDestination_RowsAdded
        /// replaces with the row's position. Blank or whitespace-only text is ignored, but text
        /// with spaces around it is added untrimmed.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (txtDestination.Text.Trim() == "")
                return;
            gridDestination.Rows.Add("1", txtDestination.Text);
        }

        /// <summary>
        /// Removes the row that holds the current cell, and does nothing when there is no current
        /// cell. Remove raises gridDestination_RowsRemoved, which renumbers the remaining rows.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (gridDestination.CurrentCell == null)
                return;
            gridDestination.Rows.Remove(gridDestination.CurrentRow);            
        }

        /// <summary>
        /// Renumbers every row 1..n after any add, including the rows added by a read, so the first
        /// column always shows positions. Rows A, B, C show 1, 2, 3 whatever index they were added
        /// with.
        /// </summary>
        private void gridDestination_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (int i = 0; i < gridDestination.Rows.Count; i++)
                gridDestination.Rows[i].Cells[0].Value = i+1;
        }

        /// <summary>
        /// After the middle one of three rows is removed, the remaining two are renumbered 1 and 2.
        /// </summary>
        private void gridDestination_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            for (int i = 0; i < gridDestination.Rows.Count; i++)
                gridDestination.Rows[i].Cells[0].Value = i+1;        
        }

        /// <summary>
        /// Enables the time picker for any selection other than index 0 (Disnable), including -1.
        /// The empty-list guard covers change events raised while GetLocalLanguage rebuilds the
        /// list.
        /// </summary>
        private void cbRebootTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(cbRebootTime.Items.Count == 0)
                return;
            if (cbRebootTime.SelectedIndex == 0)
            {
                dtModuleRebootTime.Enabled = false;
            }
            else 
                dtModuleRebootTime.Enabled = true;
        }
    }
}
