/*
 * A Windows Forms dialog that reads, writes and exports the communication-module parameters of a
 * meter over a DLMS serial link, one checkbox per parameter. The read, write and export handlers
 * each walk a fixed list of steps and skip the unchecked ones. For each remaining step they look
 * up its command id in the Command_UZ table and build an address string from the ClassID, dotted
 * Obis and Attribute columns. They then read from the meter, write to it, or add a line to a
 * configuration list. Read and write take the port and meter address from sys.cfg, handshake
 * first, and reset and close the port in a finally block. The busy flag stops a second click while
 * Application.DoEvents keeps the UI running. Captions and the combo lists whose indexes the
 * handlers rely on are filled at load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;
using System.Drawing;
using Protocol;
using IniFiles;
using Database;
using System.Globalization;

namespace ELVERIX.GALLELIX
{
    /// <summary>
    /// Parameter dialog opened with a Main_GALLELIX whose rich-edit log receives every progress
    /// line; the caller's two permission flags decide whether Read and Write can be clicked.
    /// </summary>
    public class OtherCommParameters : Form
    {
        /// <summary>
        /// Held as Form; every log call casts it to Main_GALLELIX, the type the constructor takes.
        /// </summary>
        private Form main;
        /// <summary>
        /// Looks up every caption, combo item and log word by key through GetLanguage.
        /// </summary>
        private Language lang=new Language();
        /// <summary>
        /// Shared FormatData used by GetDesString; the read, write and export handlers each declare
        /// a local format that hides this field inside them.
        /// </summary>
        FormatData format=new FormatData();
        /// <summary>
        /// Shows the error dialogs for a failed handshake and for a rejected IP address.
        /// </summary>
        MyDlg dlg=new MyDlg();
        /// <summary>
        /// Checked before each loop step of read, write and export; read and write clear it on
        /// entry, and when it is true read and write break out of the loop while export returns.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Set for the length of a read or write so that a second click, which Application.DoEvents
        /// inside the loops can deliver, returns at once; the finally blocks clear it.
        /// </summary>
        bool busy = false;
        /// <summary>
        /// Source of the Command_UZ rows that map each command id to its ClassID, Obis, Attribute,
        /// DataType and Write_YN columns.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled at load from the MeterKind key of the Config section in sys.cfg; empty when the
        /// key is absent.
        /// </summary>
        private String _metertype = "";

        /// <summary>
        /// Builds the controls, keeps the main form for logging and enables Read and Write from the
        /// two flags; captions and combo lists are filled later by the Load handler.
        /// </summary>
        public OtherCommParameters(Main_GALLELIX m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite; 
        }
        /// <summary>
        /// Replaces the layout's captions with translated ones and fills the combo lists whose
        /// index order the handlers depend on: cbMode index 0 is server mode, cbHeartbeatFrame
        /// index 0 is Enable and cbRebootTime index 0 is the disable entry.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ModuleInformation");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text= lang.GetLanguage("Export");
            // Appended rather than replaced; the read handler selects index 0 for a "3" reply, and
            // the write handler sends "3" for index 0 and "2" for index 1.
            cbMode.Items.Add(lang.GetLanguage("ServerMode"));
            cbMode.Items.Add(lang.GetLanguage("ClientMode"));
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
            ckModuleFirmware.Text = lang.GetLanguage("Module firmware");
            ckProtocol.Text = lang.GetLanguage("Module remote communication protocol");
            ckPDP_name.Text = lang.GetLanguage("PDP user name");
            ckPDP_password.Text = lang.GetLanguage("PDP password");
            ckHeartbeatFrame.Text = lang.GetLanguage("CmdUZ500057");
            // Index 0 is Enable and index 1 the disable entry; read and write turn these into
            // device values by adding or subtracting one, so Enable travels as 1 and disable as 2.
            cbHeartbeatFrame.Items.Add(lang.GetLanguage("Enable"));
            cbHeartbeatFrame.Items.Add(lang.GetLanguage("Disnable"));
            cbHeartbeatFrame.SelectedIndex = 0;
            ckSleepInterval.Text = lang.GetLanguage("CmdUZ500058");
            ckRewatchInterval.Text = lang.GetLanguage("CmdUZ500059");
            ckDestination_list.Text = lang.GetLanguage("CmdUZ500072");
            lbDestination.Text = lang.GetLanguage("Destination");
            btnAdd.Text =lang.GetLanguage("Add");
            btnDelete.Text = lang.GetLanguage("Delete");
            // Column 0 is the row number kept by the RowsAdded and RowsRemoved handlers; column 1
            // is the destination text.
            gridDestination.Columns[0].HeaderText = lang.GetLanguage("Index");
            gridDestination.Columns[1].HeaderText = lang.GetLanguage("Destination");
            ckSimSelection.Text = lang.GetLanguage("CmdUZ500082");
            // cbSimSelection keeps the four items set in the layout; its index is sent to and read
            // from the device as the raw value, 0 to 3.
            cbSimSelection.SelectedIndex = 0;
            ckModuleRebootTime.Text = lang.GetLanguage("CmdUZ500084");
            ckCSQ_threshold.Text = lang.GetLanguage("CmdUZ500085");
            // Cleared first because the layout already holds two items; the rebuilt list keeps the
            // disable entry at index 0, which both handlers and cbRebootTime_SelectedIndexChanged
            // treat as the disabled state.
            cbRebootTime.Items.Clear();
            cbRebootTime.Items.Add(lang.GetLanguage("Disnable"));
            cbRebootTime.Items.Add(lang.GetLanguage("Enable"));
            cbRebootTime.SelectedIndex=0;
            // label3, label5 and label4 stand beside the heartbeat, idle and remonitor intervals;
            // label1 and label2 stand beside the module-remove detect time and the reset time.
            label3.Text = lang.GetLanguage("unit_min.");
            label4.Text = lang.GetLanguage("unit_min.");
            label5.Text = lang.GetLanguage("unit_min.");
            label1.Text = lang.GetLanguage("unit_s");
            label2.Text = lang.GetLanguage("unit_s");
        }

        /// <summary>
        /// Load handler: translates the form, reads the meter kind from sys.cfg and selects HDLC,
        /// the first protocol item.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {  
            GetLocalLanguage();
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            // sys.cfg is read from the application's startup folder, the same file the read and
            // write handlers open.
            inifile.IniFileName=inifile.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";
            _metertype = inifile.ReadStrValue("Config", "MeterKind", "");
            cbProtocol.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads every checked parameter from the meter. It sets up the port from sys.cfg,
        /// handshakes, then runs 22 steps that each send one DLMS read and decode the reply into
        /// that step's control. A failed read is logged and the loop moves on to the next step; a
        /// failed handshake shows a dialog and ends the call.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";
            // Missing keys fall back to COM1, 1200 baud, and 200 and 1500 for the sleep and wait
            // times. A non-numeric value makes Convert throw here, before busy is set or the port
            // is opened.
            string COM = inifile.ReadStrValue("COM", "COM", "COM1");
            int nBaud = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // A new DLMS protocol object is created on each click, so nothing from an earlier read
            // is reused.
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string meterID = inifile.ReadStrValue("Config", "MeterNo", "");
            string primaryaddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string deviceaddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inifile.ReadStrValue("Config", "Password", "");
            meter.SetCom(COM, nBaud);
            
            // Both addresses are padded to at least two digits, so a MeterAddr of "5" is passed as
            // "05"; PriAddr defaults to "17".
            meter.SetPara(primaryaddr.PadLeft(2,'0'), deviceaddr.PadLeft(2,'0'), meterID);
            meter.Password = pwd;
            meter.HLSkey = null;
            meter.SleeppingTime = sleepTime;
            meter.WaittingTime = waitTime;
            String Info = "";
            FormatData format = new FormatData();
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                    "\r"+lang.GetLanguage("ShakeHand") + "......");
                // Info receives the handshake text, which is translated for the dialog; the log
                // line uses ReturnErrorInfo instead.
                if (!meter.ShakingHand(ref Info))
                {
                    (main as Main_GALLELIX).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    // After the dialog the method returns through the finally block, which closes
                    // the port.
                    dlg.ErrorDlg(lang.GetLanguage(Info));
                    return;
                }
                (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                    lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string obis = string.Empty;
                int cmdid = 0;
                // Step j picks one parameter, and the second switch below decodes replies by the
                // same j, so a step added or moved here must move there too. IMEI, SIM number,
                // status, union info and firmware (steps 6 to 9 and 11) have no matching write
                // step.
                for (int j = 0; j < 22; j++)
                {
                    // Lets the form repaint and handle clicks between meter round trips; busy
                    // keeps such a click from starting another read.
                    Application.DoEvents();
                    if (stop)
                        break;
                    // Reset on each pass; each of the 22 cases either sets it or skips the step
                    // with continue.
                    cmdid = 0;
                    switch (j)
                    {
                        // An unchecked box skips the step with continue, before anything is logged
                        // or sent.
                        case 0:
                            if (ckMode.Checked == false) continue;
                            cmdid = 500047;//mode
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckMode.Text + "......");
                            break;
                        case 1: //IP address
                            if (ckIPAddress.Checked == false) continue;
                            cmdid = 500048;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckIPAddress.Text + "......");
                            break;
                        case 2:
                            if (ckPort.Checked == false) continue;
                            cmdid = 500049;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckPort.Text + "......");
                            break;
                        case 3:
                            if (ckAPN.Checked == false) continue;
                            cmdid = 500050;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckAPN.Text + "......");
                            break;
                        case 4:
                            if (ckHeartInterval.Checked == false) continue;
                            cmdid = 500051;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckHeartInterval.Text + "......");
                            break;
                        case 5:
                            if (ckDetectTimeOfModuleRemove.Checked == false) continue;
                            cmdid = 500040;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckDetectTimeOfModuleRemove.Text + "......");
                            break;
                        case 6:
                            if (ckGPRS_IMEI.Checked == false) continue;
                            cmdid = 500035;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckGPRS_IMEI.Text + "......");
                            break;
                        case 7:
                            if (ckModuleSimCardNumber.Checked == false) continue;
                            cmdid = 500037;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckModuleSimCardNumber.Text + "......");
                            break;
                        case 8:
                            if (ckModuleStatus.Checked == false) continue;
                            cmdid = 500038;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckModuleStatus.Text + "......");
                            break;
                        case 9:
                            // The checkbox is hidden in the layout, and Select all only ticks
                            // visible boxes, so Select all leaves this step off.
                            if (ckMeterModuleUnionInfo.Checked == false) continue;
                            cmdid = 500039;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckMeterModuleUnionInfo.Text + "......");
                            break;
                        case 10:
                            if (ckResetTime.Checked == false) continue;
                            cmdid = 100011;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckResetTime.Text + "......");
                            break;
                        case 11:
                            if (ckModuleFirmware.Checked == false) continue;
                            cmdid = 100037;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckModuleFirmware.Text + "......");
                            break;
                        case 12:
                            // ckProtocol is hidden as well, so Select all leaves this step off
                            // too.
                            if (ckProtocol.Checked == false) continue;
                            cmdid = 100038;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckProtocol.Text + "......");
                            break;
                        case 13:
                            if (ckPDP_name.Checked == false) continue;
                            cmdid = 500055;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckPDP_name.Text + "......");
                            break;
                        case 14:
                            if (ckPDP_password.Checked == false) continue;
                            cmdid = 500056;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckPDP_password.Text + "......");
                            break;
                        case 15:
                            if (ckHeartbeatFrame.Checked == false) continue;
                            cmdid = 500057;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckHeartbeatFrame.Text + "......");
                            break;
                        case 16:
                            if (ckSleepInterval.Checked == false) continue;
                            cmdid = 500058;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckSleepInterval.Text + "......");
                            break;
                        case 17:
                            if (ckRewatchInterval.Checked == false) continue;
                            cmdid = 500059;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckRewatchInterval.Text + "......");
                            break;
                        case 18:
                            if (ckDestination_list.Checked == false) continue;
                            cmdid = 500072;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckDestination_list.Text + "......");
                            break;
                        case 19:
                            if (ckSimSelection.Checked == false) continue;
                            cmdid = 500082;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckSimSelection.Text + "......");
                            break;
                        case 20:
                            if (ckModuleRebootTime.Checked == false) continue;
                            cmdid = 500084;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckModuleRebootTime.Text + "......");
                            break;
                        case 21:
                            if (ckCSQ_threshold.Checked == false) continue;
                            cmdid = 500085;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckCSQ_threshold.Text + "......");
                            break;


                    }
                    // The integer id is formatted into the SQL text; the query returns the step's
                    // Command_UZ row.
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt = database.GetTable(cmd);
                    // A step whose id has no row is skipped after its caption was logged, with no
                    // Success or Failure line.
                    if (dt.Rows.Count == 0)
                        continue;
                    string returnstr = "";
                    int len = 0;
                    // Obis is stored as dotted decimal, and each part becomes two hex digits, so
                    // "1.0.0.2.0.255" turns into "0100000200FF"; a part outside 0 to 255 makes
                    // Convert.ToByte throw.
                    cmd = dt.Rows[0]["Obis"].ToString();
                    int cmdidd = System.Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    var arrays = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < arrays.Length; i++)
                        cmd += System.Convert.ToByte(arrays[i]).ToString("X2");
                    // The address is ClassID, the hex code and Attribute joined as stored, with no
                    // padding added to the two outer columns.
                    obis = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    meter.MeterCmd = obis;
                    // Read returns the reply as hex text; an empty or null reply means failure,
                    // whose reason is in ReturnErrorInfo.
                    cmd = meter.Read();
                    if ((cmd == "") || (cmd == null))
                    {
                        (main as Main_GALLELIX).WriteLogInRichedit(Color.Red,
                            lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    }
                    else
                    {
                        (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                            lang.GetLanguage("Success") + "\r");
                        // Decodes by the same step number as above. Most cases pass the reply
                        // through GetDetailData_DLMS and convert the result, while the IP and
                        // reboot-time cases slice the raw hex.
                        switch (j)
                        {
                            case 0:
                                // Everything after the first three characters must equal "3" for
                                // index 0; any other reply selects index 1, the mirror of write
                                // sending "3" or "2".
                                if (cmd.Substring(3) == "3")
                                    cbMode.SelectedIndex = 0;
                                else
                                    cbMode.SelectedIndex = 1;
                                break;
                            case 1:
                                // The first two hex characters are skipped and the next eight are
                                // four address bytes, so a reply "06C0A8010A" shows 192.168.1.10.
                                txtIPAddress.Text = Convert.ToByte(cmd.Substring(2, 2), 16).ToString()
                                    + "." + Convert.ToByte(cmd.Substring(4, 2), 16).ToString()
                                    + "." + Convert.ToByte(cmd.Substring(6, 2), 16).ToString()
                                    + "." + Convert.ToByte(cmd.Substring(8, 2), 16).ToString();
                                break;
                            case 2:
                                // A port outside numPort's 0 to 99999 range makes the assignment
                                // throw, which ends the read through the finally block.
                                numPort.Value = System.Convert.ToUInt32(format.GetDetailData_DLMS(cmd));
                                break;
                            case 3:
                                // APN, IMEI, SIM number, firmware and the PDP fields arrive as hex
                                // and are turned back into characters by StrHexToAsc.
                                txtAPN.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmd));
                                break;
                            case 4:
                                // numHeartInterval accepts 1 to 255, so a 0 throws on assignment
                                // and a value above 255 throws in Convert.ToByte.
                                numHeartInterval.Value = System.Convert.ToByte(format.GetDetailData_DLMS(cmd));
                                break;
                            case 5:
                                // numDetectTimeOfModuleRemove accepts 0 to 10000 seconds; a larger
                                // reply throws on assignment.
                                numDetectTimeOfModuleRemove.Value = System.Convert.ToUInt32(format.GetDetailData_DLMS(cmd));
                                break;
                            case 6:
                                txtGPRS_IMEI.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmd));
                                break;
                            case 7:
                                txtModuleSimCardNumber.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmd));
                                break;
                            case 8:
                                // Status bits: bits 2-4 hold the signal strength, 5-7 the net
                                // status code and 24-27 the module type. For 0x0200002C that gives
                                // strength 3, net status 1 and type 2, which is shown as GPRS.
                                UInt32 temp = System.Convert.ToUInt32(format.GetDetailData_DLMS(cmd));
                                Byte a;
                                a = Convert.ToByte((temp >> 2) & 7);
                                txtSignalStrength.Text = a.ToString();
                                a = Convert.ToByte((temp >> 5) & 7);
                                switch (a)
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
                                    // Codes 6 and 7, the only other values three bits allow, show
                                    // "unknow:" and their number.
                                    default:
                                        txtNetStatus.Text = "unknow:" + a.ToString();
                                        break;
                                }
                                a = Convert.ToByte((temp >> 24) & 0xF);
                                switch (a)
                                {
                                    case 0x2:
                                        txtType.Text = "GPRS";
                                        break;
                                    case 0xc:
                                        txtType.Text = "G3";
                                        break;
                                    case 0xd:
                                        txtType.Text = "RF";
                                        break;
                                    case 0xf:
                                        txtType.Text = "NB";
                                        break;
                                    // Type codes other than 2, 12, 13 and 15 are shown as unknown
                                    // with their decimal value.
                                    default:
                                        txtType.Text = "unknow:" + a.ToString();
                                        break;
                                }
                                break;
                            case 9:
                                // Union info is shown as GetDetailData_DLMS returns it, without
                                // hex-to-text conversion.
                                txtMeterModuleUnionInfo.Text = format.GetDetailData_DLMS(cmd);
                                break;
                            case 10:
                                // numResetTime accepts 0 to 999999 seconds.
                                numResetTime.Value = System.Convert.ToUInt32(format.GetDetailData_DLMS(cmd));
                                break;
                            case 11:
                                txtModuleFirmware.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmd));
                                break;
                            case 12:
                                // The byte is written as eight binary digits, and characters 4-5,
                                // which are bits 3 and 2, choose the protocol. A value of 4 gives
                                // "00000100", so "01" and TCP, while 0 gives HDLC; other patterns
                                // leave the selection unchanged.
                                a = Convert.ToByte(format.GetDetailData_DLMS(cmd));
                                cmd = Convert.ToString(a, 2).PadLeft(8, '0');
                                if (cmd.Substring(4, 2) == "00")
                                    cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf("HDLC");
                                else if (cmd.Substring(4, 2) == "01")
                                    cbProtocol.SelectedIndex = cbProtocol.Items.IndexOf("TCP");
                                break;
                            case 13:
                                txtPDP_name.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmd));
                                break;
                            case 14:
                                txtPDP_password.Text = format.StrHexToAsc(format.GetDetailData_DLMS(cmd));
                                break;
                            case 15:
                                // Device value 1 selects index 0 (Enable) and 2 selects index 1; a
                                // 0 gives -1, which clears the selection, and 3 or more throws.
                                cbHeartbeatFrame.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(cmd)) - 1;
                                break;
                            case 16:
                                numSleepInterval.Value = Convert.ToByte(format.GetDetailData_DLMS(cmd));
                                break;
                            case 17:
                                numRewatchInterval.Value = Convert.ToByte(format.GetDetailData_DLMS(cmd));
                                break;
                            case 18:
                                // Existing rows are removed first, so the grid shows only what
                                // this reply holds.
                                gridDestination.Rows.Clear();
                                // The first two reply characters are replaced by "02" before
                                // decoding, and the decoded text is split at ';'; each piece is
                                // hex text turned back into characters.
                                cmd = format.GetDetailData_DLMS("02" + cmd.Substring(2));
                                var strArr = cmd.Split(';');
                                for (int i = 0; i < strArr.Length; i++)
                                {
                                    // The 1 passed for the number column is overwritten by
                                    // gridDestination_RowsAdded, which renumbers every row.
                                    gridDestination.Rows.Add(1, format.StrHexToAsc(strArr[i]));
                                }
                                break;
                            case 19:                               
                                // The device value is used directly as the index, so 0 to 3 map to
                                // SIM1, SIM2, Auto check and Invalid value; a larger value throws.
                                cbSimSelection.SelectedIndex = Convert.ToInt16(format.GetDetailData_DLMS(cmd));
                                break;
                            case 20:
                                // Characters 12 to 17 of the raw reply hold hour, minute and
                                // second as hex bytes; all FF means disabled, mirroring the FF
                                // bytes that write sends for disable.
                                if (cmd.Substring(12, 6) == "FFFFFF")  //无效值
                                    cbRebootTime.SelectedIndex = 0;
                                else
                                {
                                    // Each byte becomes two decimal digits, so "021E00" gives
                                    // "023000", which HHmmss parses as 02:30:00; an hour above 23
                                    // or a minute above 59 makes ParseExact throw.
                                    returnstr = Convert.ToByte(cmd.Substring(12, 2), 16).ToString().PadLeft(2, '0')
                                        + Convert.ToByte(cmd.Substring(14, 2), 16).ToString().PadLeft(2, '0')
                                        + Convert.ToByte(cmd.Substring(16, 2), 16).ToString().PadLeft(2, '0');
                                    dtModuleRebootTime.Value = DateTime.ParseExact(returnstr, "HHmmss", DateTimeFormatInfo.InvariantInfo);
                                    // When this changes the index, the combo's change handler
                                    // enables the time picker.
                                    cbRebootTime.SelectedIndex = 1;
                                }
                                break;
                            case 21:
                                // numCSQ_threshold accepts 0 to 255.
                                numCSQ_threshold.Value = Convert.ToByte(format.GetDetailData_DLMS(cmd));
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs after a handshake failure, after the loop and after any exception, so in
                // each case the meter is reset, the port closed, the cursor restored and busy
                // cleared.
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        public bool checkIpAddress(String ipAddr)
        {
            Regex regex = new Regex("^((1??\\d{1,2}|2[0-4]\\d|25[0-5])\\.){3}(1??\\d{1,2}|2[0-4]\\d|25[0-5])$");
            if (regex.Match(ipAddr).Success) { return true; } else
            {
                dlg.ErrorDlg(lang.GetLanguage("WrongIPAdress"));
                return false;
            }
        }

        /// <summary>
        /// Writes every checked parameter. It uses the same setup and handshake as the read
        /// handler, then runs 18 steps that each turn a control into a value string, pack it by the
        /// DataType of its Command_UZ row and send it. A failed write is logged, and the next step
        /// still runs.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            // Checked before the port is set up, so a bad address stops the write without touching
            // the meter; it also guarantees the four numeric parts that Convert.ToByte parses in
            // step 1.
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = System.Windows.Forms.Application.StartupPath + @"\sys.cfg";
            string COM = inifile.ReadStrValue("COM", "COM", "COM1");
            int nBaud = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nums = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol meter = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            meter.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string meterID = inifile.ReadStrValue("Config", "MeterNo", "");
            string primaryaddr = inifile.ReadStrValue("Config", "PriAddr", "17");
            string deviceaddr = inifile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inifile.ReadStrValue("Config", "Password", "");
            meter.SetCom(COM, nBaud);
            meter.SetPara(primaryaddr.PadLeft(2, '0'), deviceaddr.PadLeft(2, '0'), meterID);
            meter.Password = pwd;
            meter.HLSkey = null;
            meter.SleeppingTime = sleepTime;
            meter.WaittingTime = waitTime;
            String info = "";
            FormatData format = new FormatData();
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                    "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Same handshake path as the read handler: on failure it logs, shows the dialog
                // and returns through finally.
                if (!meter.ShakingHand(ref info))
                {
                    (main as Main_GALLELIX).WriteLogInRichedit(Color.Red,
                        lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                    lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string obis = string.Empty;
                string value = string.Empty;
                int cmdid = 0;
                // The step order differs from the read handler's: IMEI, SIM number, status, union
                // info and firmware have no step here, and step 17 sends the activate command tied
                // to ckActive.
                for (int j = 0; j < 18; j++)
                {
                    Application.DoEvents();
 
                    if (stop)
                        break;
                    cmdid = 0;
                    switch (j)
                    {
                        case 0:
                            if (ckMode.Checked == false) continue;
                            cmdid = 500047;//mode
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckMode.Text + "......");
                            // Server mode, index 0, is sent as "3" and client mode as "2".
                            if (cbMode.SelectedIndex == 0)
                                value = "3";
                            else
                                value = "2";
                            break;
                        case 1: //IP address
                            if (ckIPAddress.Checked == false) continue;
                            cmdid = 500048;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckIPAddress.Text + "......");
                            var arr = txtIPAddress.Text.Split('.');
                            value = "";
                            for (int i = 0; i < 4; i++)
                                value += Convert.ToByte(arr[i]).ToString("X2");
                            value = Convert.ToUInt32(value, 16).ToString();
                            break;
                        case 2:
                            if (ckPort.Checked == false) continue;
                            cmdid = 500049;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckPort.Text + "......");
                            value = numPort.Value.ToString();
                            break;
                        case 3:
                            if (ckAPN.Checked == false) continue;
                            cmdid = 500050;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckAPN.Text + "......");
                            // The text is sent as the hex form that AscToStrHex returns; the PDP
                            // name and password below go out the same way.
                            value = format.AscToStrHex(txtAPN.Text);
                            break;
                        case 4:
                            if (ckHeartInterval.Checked == false) continue;
                            cmdid = 500051;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckHeartInterval.Text + "......");
                            value = numHeartInterval.Value.ToString();
                            break;
                        case 5:
                            if (ckDetectTimeOfModuleRemove.Checked == false) continue;
                            cmdid = 500040;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckDetectTimeOfModuleRemove.Text + "......");
                            value = numDetectTimeOfModuleRemove.Value.ToString();
                            break;
                        case 6:
                            if (ckResetTime.Checked == false) continue;
                            cmdid = 100011;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckResetTime.Text + "......");
                            value = numResetTime.Value.ToString();
                            break;
                        case 7:
                            if (ckProtocol.Checked == false) continue;
                            cmdid = 100038;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckProtocol.Text + "......");
                            // cbProtocol holds only HDLC and TCP; TCP is sent as "4", which the
                            // read side sees as bits 3-2 equal to "01".
                            if (cbProtocol.Text == "HDLC")
                                value = "0";
                            else if (cbProtocol.Text == "TCP")
                                value = "4";
                            break;
                        case 8:
                            if (ckPDP_name.Checked == false) continue;
                            cmdid = 500055;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckPDP_name.Text + "......");
                            value = format.AscToStrHex(txtPDP_name.Text);
                            break;
                        case 9:
                            if (ckPDP_password.Checked == false) continue;
                            cmdid = 500056;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckPDP_password.Text + "......");
                            value = format.AscToStrHex(txtPDP_password.Text);
                            break;
                        case 10:
                            if (ckHeartbeatFrame.Checked == false) continue;
                            cmdid = 500057;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckHeartbeatFrame.Text + "......");
                            // Inverse of the read mapping: Enable, index 0, goes out as "1" and
                            // the disable entry as "2".
                            value = (cbHeartbeatFrame.SelectedIndex + 1).ToString();
                            break;
                        case 11:
                            if (ckSleepInterval.Checked == false) continue;
                            cmdid = 500058;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckSleepInterval.Text + "......");
                            value = numSleepInterval.Value.ToString();
                            break;
                        case 12:
                            if (ckRewatchInterval.Checked == false) continue;
                            cmdid = 500059;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckRewatchInterval.Text + "......");
                            value = numRewatchInterval.Value.ToString();
                            break;
                        case 13:
                            if (ckDestination_list.Checked == false) continue;
                            cmdid = 500072;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckDestination_list.Text + "......");
                            // The packed destination list, or "00" when the grid is empty.
                            value = GetDesString();
                            break;
                        case 14:
                            if (ckSimSelection.Checked == false) continue;
                            cmdid = 500082;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckSimSelection.Text + "......");
                            // The index is sent unchanged, 0 for SIM1 up to 3 for Invalid value.
                            value = cbSimSelection.SelectedIndex.ToString(); 
                            break;
                        case 15:
                            if (ckModuleRebootTime.Checked == false) continue;
                            cmdid = 500084;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckModuleRebootTime.Text + "......");
                            // Both strings are 24 hex characters. Disabled sends FF for the time
                            // bytes; enabled puts hour, minute and second as hex after five FF
                            // bytes, so 02:30:00 gives "FFFFFFFFFF021E0000000000".
                            if (cbRebootTime.SelectedIndex==0)
                                value = "FFFFFFFFFFFFFFFF00000000";
                            else
                                value = "FFFFFFFFFF" + dtModuleRebootTime.Value.Hour.ToString("X2")
                                    + dtModuleRebootTime.Value.Minute.ToString("X2")
                                    + dtModuleRebootTime.Value.Second.ToString("X2") + "00000000";
                            break;
                        case 16:
                            if (ckCSQ_threshold.Checked == false) continue;
                            cmdid = 500085;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckCSQ_threshold.Text + "......");
                            value = numCSQ_threshold.Value.ToString();
                            break;
                        case 17:
                            if (ckActive.Checked == false) continue;
                            cmdid = 500052;
                            (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                                ckActive.Text + "......");
                            // The activate step carries a fixed "00"; ckActive is unchecked by
                            // default and has no read step.
                            value = "00";
                            break;
                    }
                    cmd = "Select * From Command_UZ Where CmdID={0}";
                    cmd = string.Format(cmd, cmdid);
                    DataTable dt = database.GetTable(cmd);
                    // A command id with no Command_UZ row is skipped after its caption was logged,
                    // with no Success or Failure line.
                    if (dt.Rows.Count == 0)
                        continue;
                    // DataType tells PackDlmsFormatData how to encode the value, and Write_YN is
                    // passed on as WriteOrAction; both columns must hold integers or Convert
                    // throws.
                    int dataType = System.Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    var arrays = cmd.Split('.');
                    cmd = "";
                    for (int i = 0; i < arrays.Length; i++)
                        cmd += System.Convert.ToByte(arrays[i]).ToString("X2");
                    obis = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    int isWrite = System.Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    meter.WriteOrAction = isWrite;
                    meter.MeterCmd = obis;
                    meter.WriteData = format.PackDlmsFormatData(value, dataType);
                    // Write returns false on failure, with the reason in ReturnErrorInfo; either
                    // way the loop continues.
                    bool result = meter.Write();
                    if (!result)
                    {
                        (main as Main_GALLELIX).WriteLogInRichedit(Color.Red,
                            lang.GetLanguage("Failure") + "(" + lang.GetLanguage(meter.ReturnErrorInfo) + ")\r");
                    }
                    else
                        (main as Main_GALLELIX).WriteLogInRichedit(Color.Black,
                            lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                meter.ResetMeter();
                meter.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }
        /// <summary>
        /// Packs the grid for write and export: each row becomes "09", its character count as two
        /// hex digits and its hex text, and the rows are joined with "&amp;". A row "ab" becomes
        /// "0902" followed by its hex text; an empty grid gives "00".
        /// </summary>
        private string GetDesString()
        {
            if (gridDestination.Rows.Count == 0)
                return "00";
            string strdes = "";
            string des;
            foreach (DataGridViewRow drv in gridDestination.Rows)
            {
                // Read from the column named Destination; typed entries are limited to 32
                // characters, a count of at most 0x20, which fits two hex digits.
                des = drv.Cells["Destination"].Value.ToString();
                strdes = strdes + "09" + des.Length.ToString("X2") + format.AscToStrHex(des) + "&";
            }
            // Drops the trailing "&"; the grid is not empty at this point, so there is always one
            // to drop.
            strdes = strdes.Substring(0, strdes.Length - 1);
            return strdes;
        }

        /// <summary>
        /// Sets every visible checkbox placed directly in gbMeterPara, ckAll included, to ckAll's
        /// state; the hidden boxes, ckProtocol and ckMeterModuleUnionInfo, are left as they are.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {

            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox ck = c as CheckBox;
                if (ck != null && ck.Visible)
                    ck.Checked = ckAll.Checked;
            }
            // ckDestination_list sits inside groupBox2 rather than directly in gbMeterPara, so the
            // loop above does not reach it.
            ckDestination_list.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Builds a list of configuration lines from the checked parameters without contacting the
        /// meter, using the same 18 steps and value encoding as the write handler, and hands the
        /// list to CfgFile.Save.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // The same IP check as write, so a bad address exports nothing.
            if (ckIPAddress.Checked)
            {
                if (!checkIpAddress(txtIPAddress.Text))
                    return;
            }

            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList getInfo = new System.Collections.ArrayList();
                String cmdSql = string.Empty;
                String obis = string.Empty;
                String cmdValue = string.Empty;
                // The first line is "#" plus the form caption; each parameter then adds
                // "#*address*packed value*caption*Write_YN".
                getInfo.Add("#" + this.Text);
                string disp = "";
                // The steps match the write handler's case for case; in place of the log calls,
                // each case records disp, the caption saved with its line.
                for (int j = 0; j < 18; j++)
                {
                    Application.DoEvents();
                    // Returns rather than breaks, so a set stop flag ends the export without
                    // saving; the finally block still restores the cursor.
                    if (stop)
                        return;
                    int cmdid = 0;
                    switch (j)
                    {
                        case 0:
                            if (ckMode.Checked == false) continue;
                            cmdid = 500047;//mode
                            if (cbMode.SelectedIndex == 0)
                                cmdValue = "3";
                            else
                                cmdValue = "2";
                            disp = ckMode.Text;
                            break;
                        case 1: //IP address
                            if (ckIPAddress.Checked == false) continue;
                            cmdid = 500048;
                            var arr = txtIPAddress.Text.Split('.');
                            cmdValue = "";
                            for (int i = 0; i < 4; i++)
                                cmdValue += Convert.ToByte(arr[i]).ToString("X2");
                            cmdValue = Convert.ToUInt32(cmdValue, 16).ToString();
                            disp = ckIPAddress.Text;
                            break;
                        case 2:
                            if (ckPort.Checked == false) continue;
                            cmdid = 500049;
                            cmdValue = numPort.Value.ToString();
                            disp = ckPort.Text;
                            break;
                        case 3:
                            if (ckAPN.Checked == false) continue;
                            cmdid = 500050;
                            cmdValue = format.AscToStrHex(txtAPN.Text);
                            disp = ckAPN.Text;
                            break;
                        case 4:
                            if (ckHeartInterval.Checked == false) continue;
                            cmdid = 500051;
                            cmdValue = numHeartInterval.Value.ToString();
                            disp = ckHeartInterval.Text;
                            break;
                        case 5:
                            if (ckDetectTimeOfModuleRemove.Checked == false) continue;
                            cmdid = 500040;
                            cmdValue = numDetectTimeOfModuleRemove.Value.ToString();
                            disp = ckDetectTimeOfModuleRemove.Text;
                            break;
                        case 6:
                            if (ckResetTime.Checked == false) continue;
                            cmdid = 100011;
                            cmdValue = numResetTime.Value.ToString();
                            disp = ckResetTime.Text;
                            break;
                        case 7:
                            if (ckProtocol.Checked == false) continue;
                            cmdid = 100038;
                            if (cbProtocol.Text == "HDLC")
                                cmdValue = "0";
                            else if (cbProtocol.Text == "TCP")
                                cmdValue = "4";
                            disp = ckProtocol.Text;
                            break;
                        case 8:
                            if (ckPDP_name.Checked == false) continue;
                            cmdid = 500055;
                            cmdValue = format.AscToStrHex(txtPDP_name.Text);
                            disp = ckPDP_name.Text;
                            break;
                        case 9:
                            if (ckPDP_password.Checked == false) continue;
                            cmdid = 500056;
                            cmdValue = format.AscToStrHex(txtPDP_password.Text);
                            disp = ckPDP_password.Text;
                            break;
                        case 10:
                            if (ckHeartbeatFrame.Checked == false) continue;
                            cmdid = 500057;
                            cmdValue = (cbHeartbeatFrame.SelectedIndex + 1).ToString();
                            disp = ckHeartbeatFrame.Text;
                            break;
                        case 11:
                            if (ckSleepInterval.Checked == false) continue;
                            cmdid = 500058;
                            cmdValue = numSleepInterval.Value.ToString();
                            disp = ckSleepInterval.Text;
                            break;
                        case 12:
                            if (ckRewatchInterval.Checked == false) continue;
                            cmdid = 500059;
                            cmdValue = numRewatchInterval.Value.ToString();
                            disp = ckRewatchInterval.Text;
                            break;
                        case 13:
                            if (ckDestination_list.Checked == false) continue;
                            cmdid = 500072;
                            disp = ckDestination_list.Text;
                            cmdValue = GetDesString();
                            break;
                        case 14:
                            if (ckSimSelection.Checked == false) continue;
                            cmdid = 500082;
                            disp = ckSimSelection.Text;
                            cmdValue = cbSimSelection.SelectedIndex.ToString();
                            break;
                        case 15:
                            if (ckModuleRebootTime.Checked == false) continue;
                            cmdid = 500084;
                            disp = ckModuleRebootTime.Text;
                            if (cbRebootTime.SelectedIndex == 0)
                                cmdValue = "FFFFFFFFFFFFFFFF00000000";
                            else
                                cmdValue = "FFFFFFFFFF" + dtModuleRebootTime.Value.Hour.ToString("X2")
                                    + dtModuleRebootTime.Value.Minute.ToString("X2")
                                    + dtModuleRebootTime.Value.Second.ToString("X2") + "00000000";
                            break;
                        case 16:
                            if (ckCSQ_threshold.Checked == false) continue;
                            cmdid = 500085;
                            disp = ckCSQ_threshold.Text;
                            cmdValue = numCSQ_threshold.Value.ToString();
                            break;
                        case 17:
                            if (ckActive.Checked == false) continue;
                            cmdid = 500052;
                            cmdValue = "00";
                            disp = ckActive.Text;
                            break;
                    }
                    cmdSql = "Select * From Command_UZ Where CmdID={0}";
                    cmdSql = string.Format(cmdSql, cmdid);
                    DataTable dt = database.GetTable(cmdSql);
                    // A missing row leaves the parameter out of the list.
                    if (dt.Rows.Count == 0)
                        continue;
                    int dataType = System.Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmdSql = dt.Rows[0]["Obis"].ToString();
                    var arrays = cmdSql.Split('.');
                    cmdSql = "";
                    for (int i = 0; i < arrays.Length; i++)
                        cmdSql += System.Convert.ToByte(arrays[i]).ToString("X2");
                    obis = dt.Rows[0]["ClassID"].ToString() + cmdSql + dt.Rows[0]["Attribute"].ToString();
                    int isWrite = System.Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // Packed exactly as write would send it, so the exported value matches a write
                    // of the same settings.
                    cmdValue = format.PackDlmsFormatData(cmdValue, dataType);
                    // The caption is taken as shown on screen, so it is in the current language.
                    getInfo.Add("#*" + obis + "*" + cmdValue + "*" + disp + "*" + isWrite.ToString());                    
                }
                CfgFile file = new CfgFile();
                file.Save(getInfo);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds the typed destination unless it is blank or whitespace; the "1" is replaced by the
        /// renumbering handler.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (txtDestination.Text.Trim() == "")
                return;
            gridDestination.Rows.Add("1", txtDestination.Text);
        }

        /// <summary>
        /// Removes the row holding the current cell; with no current cell, as in an empty grid,
        /// nothing happens.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (gridDestination.CurrentCell == null)
                return;
            gridDestination.Rows.Remove(gridDestination.CurrentRow);
        }

        /// <summary>
        /// Renumbers column 0 as 1..n after any add, whether from btnAdd or the read handler, so
        /// the numbers stay consecutive.
        /// </summary>
        private void gridDestination_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (int i = 0; i < gridDestination.Rows.Count; i++)
                gridDestination.Rows[i].Cells[0].Value = i + 1;
        }

        /// <summary>
        /// Same renumbering after a removal, so deleting row 2 of 3 turns the last row's 3 into 2.
        /// </summary>
        private void gridDestination_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            for (int i = 0; i < gridDestination.Rows.Count; i++)
                gridDestination.Rows[i].Cells[0].Value = i + 1;
        }

        /// <summary>
        /// Enables the time picker only when index 1, Enable, is chosen.
        /// </summary>
        private void cbRebootTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Does nothing while the list is empty.
            if (cbRebootTime.Items.Count == 0) return;
            if (cbRebootTime.SelectedIndex == 0)
            {               
                dtModuleRebootTime.Enabled = false;
            }
            else
                dtModuleRebootTime.Enabled= true;
        }

        /// <summary>
        /// Component container released by Dispose; it stays null unless components are added to
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the component container when disposing is true, then lets the base form dispose
        /// itself.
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
        /// Creates and places the controls and wires the click, change, grid and Load handlers.
        /// Most checkboxes and inputs are direct children of gbMeterPara, the destination controls
        /// sit in groupBox2 and the status text boxes in groupBox1. The protocol and union-info
        /// controls are hidden, and most captions set here are replaced at load by
        /// GetLocalLanguage.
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
            this.dtModuleRebootTime = new System.Windows.Forms.DateTimePicker();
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
            this.gbMeterPara.Controls.Add(this.dtModuleRebootTime);
            this.gbMeterPara.Controls.Add(this.numCSQ_threshold);
            this.gbMeterPara.Controls.Add(this.ckCSQ_threshold);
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
            this.gbMeterPara.Size = new System.Drawing.Size(918, 543);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // numCSQ_threshold
            // 
            this.numCSQ_threshold.Location = new System.Drawing.Point(650, 409);
            this.numCSQ_threshold.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numCSQ_threshold.Name = "numCSQ_threshold";
            this.numCSQ_threshold.Size = new System.Drawing.Size(142, 22);
            this.numCSQ_threshold.TabIndex = 172;
            // 
            // ckCSQ_threshold
            // 
            this.ckCSQ_threshold.AutoSize = true;
            this.ckCSQ_threshold.Location = new System.Drawing.Point(465, 410);
            this.ckCSQ_threshold.Name = "ckCSQ_threshold";
            this.ckCSQ_threshold.Size = new System.Drawing.Size(102, 18);
            this.ckCSQ_threshold.TabIndex = 171;
            this.ckCSQ_threshold.Text = "CSQ threshold";
            this.ckCSQ_threshold.UseVisualStyleBackColor = true;
            // 
            // ckModuleRebootTime
            // 
            this.ckModuleRebootTime.AutoSize = true;
            this.ckModuleRebootTime.Location = new System.Drawing.Point(465, 383);
            this.ckModuleRebootTime.Name = "ckModuleRebootTime";
            this.ckModuleRebootTime.Size = new System.Drawing.Size(134, 18);
            this.ckModuleRebootTime.TabIndex = 169;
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
            this.cbSimSelection.Location = new System.Drawing.Point(650, 353);
            this.cbSimSelection.Name = "cbSimSelection";
            this.cbSimSelection.Size = new System.Drawing.Size(142, 22);
            this.cbSimSelection.TabIndex = 166;
            // 
            // ckSimSelection
            // 
            this.ckSimSelection.AutoSize = true;
            this.ckSimSelection.Location = new System.Drawing.Point(465, 355);
            this.ckSimSelection.Name = "ckSimSelection";
            this.ckSimSelection.Size = new System.Drawing.Size(125, 18);
            this.ckSimSelection.TabIndex = 165;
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
            this.groupBox2.Location = new System.Drawing.Point(459, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(327, 183);
            this.groupBox2.TabIndex = 161;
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
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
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
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridDestination.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridDestination.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gridDestination.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridDestination.RowTemplate.Height = 23;
            this.gridDestination.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridDestination.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridDestination.Size = new System.Drawing.Size(184, 169);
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
            this.label4.Location = new System.Drawing.Point(792, 141);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 14);
            this.label4.TabIndex = 155;
            this.label4.Text = "min.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(792, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 14);
            this.label5.TabIndex = 154;
            this.label5.Text = "min.";
            // 
            // numRewatchInterval
            // 
            this.numRewatchInterval.Location = new System.Drawing.Point(650, 137);
            this.numRewatchInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numRewatchInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRewatchInterval.Name = "numRewatchInterval";
            this.numRewatchInterval.Size = new System.Drawing.Size(136, 22);
            this.numRewatchInterval.TabIndex = 153;
            this.numRewatchInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numSleepInterval
            // 
            this.numSleepInterval.Location = new System.Drawing.Point(650, 109);
            this.numSleepInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numSleepInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSleepInterval.Name = "numSleepInterval";
            this.numSleepInterval.Size = new System.Drawing.Size(136, 22);
            this.numSleepInterval.TabIndex = 152;
            this.numSleepInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ckRewatchInterval
            // 
            this.ckRewatchInterval.AutoSize = true;
            this.ckRewatchInterval.Location = new System.Drawing.Point(465, 139);
            this.ckRewatchInterval.Name = "ckRewatchInterval";
            this.ckRewatchInterval.Size = new System.Drawing.Size(172, 18);
            this.ckRewatchInterval.TabIndex = 151;
            this.ckRewatchInterval.Text = "Remonitor Interval of GPRS";
            this.ckRewatchInterval.UseVisualStyleBackColor = true;
            // 
            // ckSleepInterval
            // 
            this.ckSleepInterval.AutoSize = true;
            this.ckSleepInterval.Location = new System.Drawing.Point(465, 111);
            this.ckSleepInterval.Name = "ckSleepInterval";
            this.ckSleepInterval.Size = new System.Drawing.Size(137, 18);
            this.ckSleepInterval.TabIndex = 150;
            this.ckSleepInterval.Text = "Idle Interval of GPRS";
            this.ckSleepInterval.UseVisualStyleBackColor = true;
            // 
            // cbHeartbeatFrame
            // 
            this.cbHeartbeatFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHeartbeatFrame.FormattingEnabled = true;
            this.cbHeartbeatFrame.Location = new System.Drawing.Point(650, 81);
            this.cbHeartbeatFrame.Name = "cbHeartbeatFrame";
            this.cbHeartbeatFrame.Size = new System.Drawing.Size(136, 22);
            this.cbHeartbeatFrame.TabIndex = 141;
            // 
            // ckHeartbeatFrame
            // 
            this.ckHeartbeatFrame.AutoSize = true;
            this.ckHeartbeatFrame.Location = new System.Drawing.Point(465, 83);
            this.ckHeartbeatFrame.Name = "ckHeartbeatFrame";
            this.ckHeartbeatFrame.Size = new System.Drawing.Size(116, 18);
            this.ckHeartbeatFrame.TabIndex = 140;
            this.ckHeartbeatFrame.Text = "Heartbeat frame";
            this.ckHeartbeatFrame.UseVisualStyleBackColor = true;
            // 
            // txtPDP_password
            // 
            this.txtPDP_password.Location = new System.Drawing.Point(650, 53);
            this.txtPDP_password.MaxLength = 32;
            this.txtPDP_password.Name = "txtPDP_password";
            this.txtPDP_password.Size = new System.Drawing.Size(136, 22);
            this.txtPDP_password.TabIndex = 135;
            // 
            // ckPDP_password
            // 
            this.ckPDP_password.AutoSize = true;
            this.ckPDP_password.Location = new System.Drawing.Point(465, 55);
            this.ckPDP_password.Name = "ckPDP_password";
            this.ckPDP_password.Size = new System.Drawing.Size(102, 18);
            this.ckPDP_password.TabIndex = 134;
            this.ckPDP_password.Text = "PDP password";
            this.ckPDP_password.UseVisualStyleBackColor = true;
            // 
            // txtPDP_name
            // 
            this.txtPDP_name.Location = new System.Drawing.Point(650, 25);
            this.txtPDP_name.MaxLength = 32;
            this.txtPDP_name.Name = "txtPDP_name";
            this.txtPDP_name.Size = new System.Drawing.Size(136, 22);
            this.txtPDP_name.TabIndex = 133;
            // 
            // ckPDP_name
            // 
            this.ckPDP_name.AutoSize = true;
            this.ckPDP_name.Location = new System.Drawing.Point(465, 27);
            this.ckPDP_name.Name = "ckPDP_name";
            this.ckPDP_name.Size = new System.Drawing.Size(107, 18);
            this.ckPDP_name.TabIndex = 132;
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
            this.cbProtocol.Location = new System.Drawing.Point(543, 449);
            this.cbProtocol.Name = "cbProtocol";
            this.cbProtocol.Size = new System.Drawing.Size(136, 22);
            this.cbProtocol.TabIndex = 125;
            this.cbProtocol.Visible = false;
            // 
            // ckProtocol
            // 
            this.ckProtocol.AutoSize = true;
            this.ckProtocol.Location = new System.Drawing.Point(296, 451);
            this.ckProtocol.Name = "ckProtocol";
            this.ckProtocol.Size = new System.Drawing.Size(244, 18);
            this.ckProtocol.TabIndex = 124;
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
            this.txtModuleFirmware.TabIndex = 123;
            // 
            // ckModuleFirmware
            // 
            this.ckModuleFirmware.AutoSize = true;
            this.ckModuleFirmware.Location = new System.Drawing.Point(33, 401);
            this.ckModuleFirmware.Name = "ckModuleFirmware";
            this.ckModuleFirmware.Size = new System.Drawing.Size(118, 18);
            this.ckModuleFirmware.TabIndex = 122;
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
            this.numResetTime.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numResetTime.Name = "numResetTime";
            this.numResetTime.Size = new System.Drawing.Size(136, 22);
            this.numResetTime.TabIndex = 119;
            this.numResetTime.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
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
            this.numHeartInterval.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numHeartInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHeartInterval.Name = "numHeartInterval";
            this.numHeartInterval.Size = new System.Drawing.Size(136, 22);
            this.numHeartInterval.TabIndex = 116;
            this.numHeartInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ckActive
            // 
            this.ckActive.AutoSize = true;
            this.ckActive.Location = new System.Drawing.Point(33, 426);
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
            this.numPort.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(136, 22);
            this.numPort.TabIndex = 111;
            this.numPort.Value = new decimal(new int[] {
            1234,
            0,
            0,
            0});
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
            this.numDetectTimeOfModuleRemove.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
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
            this.txtMeterModuleUnionInfo.Location = new System.Drawing.Point(415, 481);
            this.txtMeterModuleUnionInfo.Name = "txtMeterModuleUnionInfo";
            this.txtMeterModuleUnionInfo.ReadOnly = true;
            this.txtMeterModuleUnionInfo.Size = new System.Drawing.Size(136, 22);
            this.txtMeterModuleUnionInfo.TabIndex = 99;
            this.txtMeterModuleUnionInfo.Visible = false;
            // 
            // ckMeterModuleUnionInfo
            // 
            this.ckMeterModuleUnionInfo.AutoSize = true;
            this.ckMeterModuleUnionInfo.Location = new System.Drawing.Point(219, 483);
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
            this.panel1.Size = new System.Drawing.Size(918, 586);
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
            this.panel2.Size = new System.Drawing.Size(918, 43);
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
            this.cbRebootTime.Location = new System.Drawing.Point(650, 381);
            this.cbRebootTime.Name = "cbRebootTime";
            this.cbRebootTime.Size = new System.Drawing.Size(72, 22);
            this.cbRebootTime.TabIndex = 174;
            this.cbRebootTime.SelectedIndexChanged += new System.EventHandler(this.cbRebootTime_SelectedIndexChanged);
            // 
            // dtModuleRebootTime
            // 
            this.dtModuleRebootTime.CustomFormat = "HH:mm:ss";
            this.dtModuleRebootTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtModuleRebootTime.Location = new System.Drawing.Point(724, 381);
            this.dtModuleRebootTime.Name = "dtModuleRebootTime";
            this.dtModuleRebootTime.ShowUpDown = true;
            this.dtModuleRebootTime.Size = new System.Drawing.Size(68, 22);
            this.dtModuleRebootTime.TabIndex = 173;
            // 
            // OtherCommParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(918, 586);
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

        /// <summary>
        /// Select all; its change handler copies its state to the other boxes.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        /// <summary>
        /// Parent whose direct children ckAll_CheckedChanged walks.
        /// </summary>
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.CheckBox ckModuleStatus;
        private System.Windows.Forms.CheckBox ckModuleSimCardNumber;
        /// <summary>
        /// Read-only; filled only by the read handler.
        /// </summary>
        private System.Windows.Forms.TextBox txtGPRS_IMEI;
        private System.Windows.Forms.CheckBox ckGPRS_IMEI;
        private System.Windows.Forms.CheckBox ckDetectTimeOfModuleRemove;
        private System.Windows.Forms.TextBox txtMeterModuleUnionInfo;
        /// <summary>
        /// Hidden in the layout; read step 9 runs only when it is checked.
        /// </summary>
        private System.Windows.Forms.CheckBox ckMeterModuleUnionInfo;
        private System.Windows.Forms.TextBox txtModuleSimCardNumber;
        private System.Windows.Forms.NumericUpDown numDetectTimeOfModuleRemove;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numHeartInterval;
        /// <summary>
        /// Used only by the write and export steps, which send a fixed "00".
        /// </summary>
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
        /// <summary>
        /// Hidden; it holds HDLC and TCP, and Load selects HDLC.
        /// </summary>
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
        private System.Windows.Forms.CheckBox ckDestination_list;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lbDestination;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TextBox txtDestination;
        /// <summary>
        /// Destination list; users cannot add or delete rows directly, only through btnAdd and
        /// btnDelete.
        /// </summary>
        private System.Windows.Forms.DataGridView gridDestination;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        /// <summary>
        /// Its name, Destination, is the key GetDesString uses to read the cells.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Destination;
        private System.Windows.Forms.ComboBox cbSimSelection;
        private System.Windows.Forms.CheckBox ckSimSelection;
        private System.Windows.Forms.NumericUpDown numCSQ_threshold;
        private System.Windows.Forms.CheckBox ckCSQ_threshold;
        private System.Windows.Forms.CheckBox ckModuleRebootTime;
        private System.Windows.Forms.ComboBox cbRebootTime;
        /// <summary>
        /// Custom HH:mm:ss up-down picker, enabled only while cbRebootTime shows Enable.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtModuleRebootTime;
    }
}
