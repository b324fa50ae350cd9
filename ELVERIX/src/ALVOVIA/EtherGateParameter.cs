/*
 * Reads and writes a device's Ethernet settings (IP address, subnet mask, gateway, MAC address and
 * DHCP flag) over a DLMS serial link, and exports them to a configuration file. Read, Write and
 * Export each walk the same five items in a fixed order, skipping unchecked ones. For each item
 * they look up a command row by CmdID and build the request from its ClassID, OBIS and Attribute
 * columns. Read and Write open the port, handshake first, and always reset and close the link in a
 * finally block. The shared busy flag stops a second Read or Write from starting while one is
 * running.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.ALVOVIA
{
    public partial class EtherGateParameter : Form
    {
        /// <summary>
        /// Supplies every user-visible caption and message through GetLanguage keys.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Shared by Write and Export to pack text values into the encoded form the protocol
        /// expects, using the row's DataType.
        /// </summary>
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked once per item in every loop, so setting it ends a running Read, Write or Export
        /// between items. The handlers themselves only clear it when they start.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Reentry guard for Read and Write. Application.DoEvents inside their loops lets a second
        /// click be handled mid-run, and this flag makes that click return at once.
        /// </summary>
        bool busy = false;
        /// <summary>
        /// Source of the Command_DLMS and Command_UZ rows that map a CmdID to ClassID, OBIS,
        /// Attribute, scaler, units, DataType and Write_YN.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Set from sys.cfg on Load; btnImport_Click compares an imported file's MeterKind against
        /// it.
        /// </summary>
        string MeterKind = "";

        /// <summary>
        /// The main form is kept as a plain Form and cast to Main_ALVOVIA wherever log lines are
        /// written. The two flags only enable or disable the Read and Write buttons; Export stays
        /// available either way.
        /// </summary>
        public EtherGateParameter(Main_ALVOVIA m,bool canread,bool canwrite)
        {
            InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        public bool checkIpAddress(string ipAddr)
        {
            System.Text.RegularExpressions.Regex regex =
                new System.Text.RegularExpressions.Regex(
                @"^((1??\d{1,2}|2[0-4]\d|25[0-5])\.){3}(1??\d{1,2}|2[0-4]\d|25[0-5])$");
            System.Text.RegularExpressions.Match match = regex.Match(ipAddr);
            if (match.Success)
            {
                return true;
            }
            else
            {
                this.dlg.ErrorDlg(this.lang.GetLanguage("WrongIPAdress"));
                return false;
            }
        }

        /// <summary>
        /// Inline options (?in) make the match case-insensitive and capture only named groups. Each
        /// of the six pairs is two hex digits followed by '-' or the end of the string, so
        /// "00-1a-2B-3C-4D-5E" passes and "001A2B3C4D5E" fails. Shows an error dialog on failure.
        /// </summary>
        public bool CheckMacAddress(string mac)
        {
            System.Text.RegularExpressions.Regex regex =
                new System.Text.RegularExpressions.Regex(@"^(?in)([\da-f]{2}(-|$)){6}$");
            System.Text.RegularExpressions.Match match = regex.Match(mac);
            if (match.Success)
            {
                return true;
            }
            else
            {
                this.dlg.ErrorDlg(this.lang.GetLanguage("WrongMacAdress"));
                return false;
            }
        }

        /// <summary>
        /// Sets the captions from the language table. The DHCP labels reuse the same numeric ids as
        /// the CmdIDs in the loops below.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("EtherGateParameter");
            this.ckAll.Text = lang.GetLanguage("EtherGateParameter");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.ckIPAddress.Text = lang.GetLanguage("DlmsCmd510013");
            this.ckMask.Text = lang.GetLanguage("DlmsCmd510014");
            this.ckGateway.Text = lang.GetLanguage("DlmsCmd510015");
            this.ckMacAddress.Text = lang.GetLanguage("DlmsCmd510016");
            this.btnExportCfg.Text = lang.GetLanguage("Export");
            this.ckDHCP.Text = lang.GetLanguage("DlmsCmd510017");
            // Item order matters: index 0 is the first entry and index 1 the second. Write and
            // Export send SelectedIndex as the value, and Read sets SelectedIndex from the meter
            // reply. Each call appends two more items, so this relies on running once per Load.
            this.cbDHCP.Items.Add(lang.GetLanguage("Disnable"));
            this.cbDHCP.Items.Add(lang.GetLanguage("Enable"));
            this.cbDHCP.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads each checked item from the meter and fills its box. Connection settings come from
        /// sys.cfg in the startup folder, with defaults when a key is absent, such as COM1 at 1200
        /// baud. A failure on one item is logged and the loop moves on to the next. Only a failed
        /// handshake ends the run early.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = ini.ReadStrValue("COM", "COM", "COM1");
            int intBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int intSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int intWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, intBaudRate);
            // Both addresses are left-padded to two characters, so "5" becomes "05" and "17" stays
            // "17".
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime = intSleeppingTime;
            protocol.WaittingTime = intWaittingTime;

            string outInfo = "";
            FormatData fm = new FormatData();
            try
            {
                // Set inside the try so that the finally block clears it on every path, including
                // a failed handshake and an exception.
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // No item is attempted unless the handshake succeeds. On failure, outInfo is
                // itself used as a language key for the dialog text.
                if (!protocol.ShakingHand(ref outInfo))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(outInfo));
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string strSql = "";
                string strReturnData = "";
                string cmd = "";

                // i selects the item: 0 IP, 1 mask, 2 gateway, 3 MAC, 4 DHCP. The same mapping is
                // used again in the result switch below.
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    if (this.stop) return;

                    int id = 0;
                    switch (i)
                    {
                        case 0:
                            // continue skips both the lookup and the log line, so unchecked items
                            // leave their boxes unchanged.
                            if (!ckIPAddress.Checked) continue;
                            id = 510013;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");
                            break;
                        case 1:
                            if (!ckMask.Checked) continue;
                            id = 510014;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckMask.Text + "......");
                            break;
                        case 2:
                            if (!ckGateway.Checked) continue;
                            id = 510015;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckGateway.Text + "......");
                            break;
                        case 3:
                            if (!ckMacAddress.Checked) continue;
                            id = 510016;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckMacAddress.Text + "......");
                            break;
                        case 4:
                            if (!ckDHCP.Checked) continue;
                            id = 510017;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDHCP.Text + "......");
                            break;
                    }

                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = String.Format(strSql, id);

                    // If no row exists for the id, the item is skipped with no result logged after
                    // its "......" line.
                    DataTable tbl = this.database.GetTable(strSql);
                    if (tbl.Rows.Count == 0)
                    {
                        continue;
                    }

                    int Scaler = 0;
                    string Units = "";
                    strSql = tbl.Rows[0]["Obis"].ToString();
                    int iCmdID = Convert.ToInt32(tbl.Rows[0]["CmdID"].ToString());
                    string[] tmp = strSql.Split('.');
                    strSql = "";
                    // The OBIS column holds dot-separated decimals, and each part becomes two hex
                    // digits. For example, "0.0.25.1.0.255" becomes "0000190100FF". The command is
                    // then ClassID + that hex + Attribute.
                    for (int x = 0; x < tmp.Length; x++) strSql += Convert.ToByte(tmp[x]).ToString("X2");
                    cmd = tbl.Rows[0]["ClassID"].ToString() + strSql + tbl.Rows[0]["Attribute"].ToString();
                    Scaler = Convert.ToInt16(tbl.Rows[0]["scaler"].ToString());
                    Units = tbl.Rows[0]["DataUnits"].ToString();
                    string ClassID = tbl.Rows[0]["ClassID"].ToString();
                    // For classes 0003 and 0004 reading attribute 0200, the scaler and unit come
                    // from the meter's attribute 0300 instead of the table columns. If that extra
                    // read fails, the whole item is skipped before the value itself is read.
                    if ((ClassID == "0003" || ClassID == "0004") && tbl.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string cmd1;
                        cmd1 = tbl.Rows[0]["ClassID"].ToString() + strSql + "0300";
                        protocol.MeterCmd = cmd1;
                        string strR;
                        strR = protocol.Read();
                        if (strR == "" || strR == null)
                        {
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        strR = fm.GetDetailData_DLMS(strR);
                        string[] s2 = strR.Split(';');
                        // The detail text is "scaler;unitcode". The first field must fit Int16 and
                        // the second must fit a byte, or Convert throws.
                        Scaler = Convert.ToInt16(s2[0]);
                        Units = fm.GetDlmsUnit(Convert.ToByte(s2[1]));
                    }


                    // Set after the optional scaler read, because that read overwrote MeterCmd
                    // with the 0300 command.
                    protocol.MeterCmd = cmd;
                    strReturnData = protocol.Read();

                    if (strReturnData == "" || strReturnData == null)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            case 0:
                                txtIPAddress.Text = fm.GetDetailDataWithScalerAndUnit(iCmdID, strReturnData, Scaler, Units);
                                break;
                            case 1:
                                txtMask.Text = fm.GetDetailDataWithScalerAndUnit(iCmdID, strReturnData, Scaler, Units);
                                break;
                            case 2:
                                txtGateway.Text = fm.GetDetailDataWithScalerAndUnit(iCmdID, strReturnData, Scaler, Units);
                                break;
                            case 3:
                                strReturnData = fm.GetDetailDataWithScalerAndUnit(iCmdID, strReturnData, Scaler, Units);
                                // The formatted value is cut into six two-character pairs joined
                                // with '-', for example "001A2B3C4D5E" becomes
                                // "00-1A-2B-3C-4D-5E". A result shorter than 12 characters makes
                                // Substring throw.
                                txtMacAddress.Text = strReturnData.Substring(0, 2) + "-" + strReturnData.Substring(2, 2) + "-" + strReturnData.Substring(4, 2) + "-" + strReturnData.Substring(6, 2) + "-" + strReturnData.Substring(8, 2) + "-" + strReturnData.Substring(10, 2);
                                break;
                            case 4:
                                // The decoded value is used directly as the combo index, so it
                                // must be 0 or 1, the only two items added by GetLocalLanguage.
                                cbDHCP.SelectedIndex = Convert.ToInt16(fm.GetDetailDataWithScalerAndUnit(iCmdID, strReturnData, Scaler, Units));
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try, including the early returns on stop or a failed
                // handshake, so the port is always closed and busy is cleared.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        private void GprsParameter_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Read each time the form loads. Import compares against this value rather than
            // re-reading sys.cfg.
            this.MeterKind = ini.ReadStrValue("Config", "MeterKind", "");

            btnExportCfg.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Copies ckAll's state to every visible checkbox in the group box. ckAll is in that
        /// collection too, but assigning its own value raises no further CheckedChanged, so there
        /// is no recursion. Hidden checkboxes keep their state.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control ctl in this.gbMeterPara.Controls)
            {
                CheckBox ck = ctl as CheckBox;
                if (ck != null && ck.Visible) ck.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Validates every checked text field before any port is opened. The first invalid field is
        /// selected and focused, and nothing is sent. DHCP needs no check because its combo is a
        /// drop-down list. Each item is then written in turn, and a failed write is logged without
        /// stopping the remaining items.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            // The validation order (IP, mask, gateway, MAC) decides which box gets focus when
            // several are invalid.
            if (ckIPAddress.Checked)
            {
                if (!this.checkIpAddress(this.txtIPAddress.Text))
                {
                    txtIPAddress.SelectAll();
                    txtIPAddress.Focus();
                    return;
                }
            }
            if (ckMask.Checked)
            {
                if (!this.checkIpAddress(this.txtMask.Text))
                {
                    txtMask.SelectAll();
                    txtMask.Focus();
                    return;
                }
            }
            if (ckGateway.Checked)
            {
                if (!this.checkIpAddress(this.txtGateway.Text))
                {
                    txtGateway.SelectAll();
                    txtGateway.Focus();
                    return;
                }
            }
            if (ckMacAddress.Checked)
            {
                if (!this.CheckMacAddress(this.txtMacAddress.Text))
                {
                    txtMacAddress.SelectAll();
                    txtMacAddress.Focus();
                    return;
                }
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strCom = ini.ReadStrValue("COM", "COM", "COM1");
            int intBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int intSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int intWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            this.stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, intBaudRate);
            protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            protocol.Password = strPassword;
            protocol.HLSkey = null;
            protocol.SleeppingTime = intSleeppingTime;
            protocol.WaittingTime = intWaittingTime;
            string outInfo = "";

            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref outInfo))
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(outInfo));
                    return;
                }
                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string strSql = "";
                string strWriteCmd = "";
                string strWriteData = "";
                int id = 0;

                // Same item order as Read. Each case turns the box text into the plain value later
                // packed by PackDlmsFormatData.
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    if (this.stop) return;
                    switch (i)
                    {
                        case 0:
                            if (!ckIPAddress.Checked) continue;
                            id = 510013;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckIPAddress.Text + "......");

                            string[] t0 = this.txtIPAddress.Text.Split('.');
                            string ip0 = "";
                            for (int x = 0; x < 4; x++) ip0 += Convert.ToByte(t0[x]).ToString("X2");
                            strWriteData = Convert.ToUInt32(ip0, 16).ToString();

                            break;
                        case 1:
                            if (!ckMask.Checked) continue;
                            id = 510014;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckMask.Text + "......");

                            string[] t1 = this.txtMask.Text.Split('.');
                            string ip1 = "";
                            for (int x = 0; x < 4; x++) ip1 += Convert.ToByte(t1[x]).ToString("X2");
                            strWriteData = Convert.ToUInt32(ip1, 16).ToString();
                            break;
                        case 2:
                            if (!ckGateway.Checked) continue;
                            id = 510015;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckGateway.Text + "......");
                            string[] t2 = this.txtGateway.Text.Split('.');
                            string ip2 = "";
                            for (int x = 0; x < 4; x++) ip2 += Convert.ToByte(t2[x]).ToString("X2");
                            strWriteData = Convert.ToUInt32(ip2, 16).ToString();
                            break;
                        case 3:
                            if (!ckMacAddress.Checked) continue;
                            id = 510016;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckMacAddress.Text + "......");
                            // Dashes are stripped, so "00-1A-2B-3C-4D-5E" is sent as
                            // "001A2B3C4D5E".
                            strWriteData = this.txtMacAddress.Text.Replace("-", "");
                            break;
                        case 4:
                            if (!ckDHCP.Checked) continue;
                            id = 510017;
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, ckDHCP.Text + "......");
                            // Sends the combo index as text, "0" or "1".
                            strWriteData = this.cbDHCP.SelectedIndex.ToString();
                            break;
                    }
                    // Writes take their command rows from Command_UZ, while Read uses
                    // Command_DLMS. The CmdIDs are the same.
                    strSql = "Select * From Command_UZ Where CmdID={0}";
                    strSql = String.Format(strSql, id);

                    DataTable tbl = this.database.GetTable(strSql);
                    if (tbl.Rows.Count == 0)
                    {
                        continue;
                    }

                    // DataType decides how PackDlmsFormatData encodes the value, so an IP goes out
                    // as the decimal number built above, not as dotted text.
                    int iType = Convert.ToInt16(tbl.Rows[0]["DataType"].ToString());

                    strSql = tbl.Rows[0]["Obis"].ToString();
                    string[] tmp = strSql.Split('.');
                    strSql = "";
                    for (int x = 0; x < tmp.Length; x++) strSql += Convert.ToByte(tmp[x]).ToString("X2");
                    strWriteCmd = tbl.Rows[0]["ClassID"].ToString() + strSql + tbl.Rows[0]["Attribute"].ToString();
                    // Write_YN is passed as WriteOrAction and selects how protocol.Write sends the
                    // command.
                    int OnOff = Convert.ToInt16(tbl.Rows[0]["Write_YN"].ToString());
                    protocol.WriteOrAction = OnOff;
                    protocol.MeterCmd = strWriteCmd;
                    protocol.WriteData = format.PackDlmsFormatData(strWriteData, iType);

                    bool bReturn = protocol.Write();
                    if (!bReturn)
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Uppercases the typed key, then allows only 0-9, A-F and backspace (code 8). Any other
        /// key stays handled and is dropped.
        /// </summary>
        private void txtDesKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'F') || e.KeyChar == 8)
                e.Handled = false;
        }

        private void txtDesKey_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens a *.gprs file as an INI file and rejects it with an error when its
        /// CONFIG/MeterKind differs from the one loaded from sys.cfg. An empty key on both sides
        /// counts as a match.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "GPRS configuration file(*.gprs)|*.gprs";
            if (openFileDialog.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = openFileDialog.FileName;

            string strMeterKind = ini.ReadStrValue("CONFIG", "MeterKind", "");
            if (strMeterKind != this.MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the same per-item values as Write, but saves them to a file instead of sending
        /// them. No port is opened and busy is neither checked nor set. It uses the same validation
        /// as Write, so an invalid checked field stops the export before anything is built.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            if (ckIPAddress.Checked)
            {
                if (!this.checkIpAddress(this.txtIPAddress.Text))
                {
                    txtIPAddress.SelectAll();
                    txtIPAddress.Focus();
                    return;
                }
            }
            if (ckMask.Checked)
            {
                if (!this.checkIpAddress(this.txtMask.Text))
                {
                    txtMask.SelectAll();
                    txtMask.Focus();
                    return;
                }
            }
            if (ckGateway.Checked)
            {
                if (!this.checkIpAddress(this.txtGateway.Text))
                {
                    txtGateway.SelectAll();
                    txtGateway.Focus();
                    return;
                }
            }
            if (ckMacAddress.Checked)
            {
                if (!this.CheckMacAddress(this.txtMacAddress.Text))
                {
                    txtMacAddress.SelectAll();
                    txtMacAddress.Focus();
                    return;
                }
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;

                System.Collections.ArrayList alCfg = new System.Collections.ArrayList();
                string strSql = "";
                string cmd = "";
                string strWriteData = "";
                string strItemName = "";

                // The first line is '#' plus the form's current title.
                alCfg.Add("#" + this.Text);
                int id = 0;

                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    if (this.stop) return;
                    // Reset each pass. The stop check and the switch both run before the table
                    // lookup, so an unchecked item never reaches it.
                    id = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckIPAddress.Checked) continue;
                            id = 510013;
                            strItemName = ckIPAddress.Text;
                            string[] t0 = this.txtIPAddress.Text.Split('.');
                            strWriteData = "";
                            for (int x = 0; x < 4; x++) strWriteData += Convert.ToByte(t0[x]).ToString("X2");
                            strWriteData = Convert.ToUInt32(strWriteData, 16).ToString();
                            break;
                        case 1:
                            if (!ckMask.Checked) continue;
                            id = 510014;
                            strItemName = ckMask.Text;
                            string[] t1 = this.txtMask.Text.Split('.');
                            strWriteData = "";
                            for (int x = 0; x < 4; x++) strWriteData += Convert.ToByte(t1[x]).ToString("X2");
                            strWriteData = Convert.ToUInt32(strWriteData, 16).ToString();
                            break;
                        case 2:
                            if (!ckGateway.Checked) continue;
                            id = 510015;
                            strItemName = ckGateway.Text;
                            string[] t2 = this.txtGateway.Text.Split('.');
                            strWriteData = "";
                            for (int x = 0; x < 4; x++) strWriteData += Convert.ToByte(t2[x]).ToString("X2");
                            strWriteData = Convert.ToUInt32(strWriteData, 16).ToString();
                            break;
                        case 3:
                            if (!ckMacAddress.Checked) continue;
                            id = 510016;
                            strItemName = ckMacAddress.Text;
                            strWriteData = this.txtMacAddress.Text.Replace("-", "");
                            break;
                        case 4:
                            if (!ckDHCP.Checked) continue;
                            id = 510017;
                            strItemName = ckDHCP.Text;
                            strWriteData = this.cbDHCP.SelectedIndex.ToString();
                            break;
                    }
                    strSql = "Select * From Command_UZ Where CmdID={0}";
                    strSql = String.Format(strSql, id);

                    DataTable tbl = this.database.GetTable(strSql);
                    if (tbl.Rows.Count == 0)
                    {
                        continue;
                    }

                    int iType = Convert.ToInt16(tbl.Rows[0]["DataType"].ToString());

                    strSql = tbl.Rows[0]["Obis"].ToString();
                    string[] tmp = strSql.Split('.');
                    strSql = "";
                    for (int x = 0; x < tmp.Length; x++) strSql += Convert.ToByte(tmp[x]).ToString("X2");
                    cmd = tbl.Rows[0]["ClassID"].ToString() + strSql + tbl.Rows[0]["Attribute"].ToString();

                    int OnOff = Convert.ToInt16(tbl.Rows[0]["Write_YN"].ToString());

                    // The value is stored already packed, in the same form Write hands to
                    // protocol.WriteData.
                    strWriteData = format.PackDlmsFormatData(strWriteData, iType);

                    // Each record has the form "#*command*packedData*caption*Write_YN", for
                    // example "#*" + ClassID + OBIS hex + Attribute + "*" + data + "*" + the
                    // checkbox text + "*" + the flag.
                    alCfg.Add("#*" + cmd + "*" + strWriteData + "*" + strItemName + "*" + OnOff.ToString());
                }
                CfgFile cfg = new CfgFile();
                // The collected lines, header first and then one per exported item in loop order,
                // are handed to CfgFile.Save.
                cfg.Save(alCfg);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only uppercases typed characters and accepts every key. Format is checked later by
        /// CheckMacAddress, and pasted text is not changed here.
        /// </summary>
        private void txtMacAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
        }
    }
}
