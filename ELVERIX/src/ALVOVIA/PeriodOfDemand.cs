/*
 * Lets the user read, write or export four meter settings over DLMS: period of energy demand,
 * period numbers of energy demand, period of fuse supervision current and period numbers of fuse
 * supervision current. Each setting has a checkbox and an input control. Read and write take
 * serial and meter settings from sys.cfg, open a Protocol session, shake hands, then walk the four
 * items in a fixed order and skip unchecked ones. For each item a Command_UZ row is found by a
 * fixed CmdID, its dotted OBIS is turned into hex and framed by class ID and attribute to form the
 * meter command. Export builds the same commands offline and hands the lines to CfgFile, while the
 * busy and stop flags are shared by the handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Database;
using IniFiles;


namespace ELVERIX.ALVOVIA
{
    public class PeriodOfDemand : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds designer components; Dispose frees it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Resolves text keys to the current language for captions, log lines and the error dialog.
        /// </summary>
        private Language lang = new Language();

        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the translated error when the handshake fails in read or write.
        /// </summary>
        private MyDlg dlg = new MyDlg();

        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;

        /// <summary>
        /// Checked before each item in the read, write and export loops; when true the loop returns
        /// at once. Read and write set it to false before starting.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Set while a read or write session runs, so a second click that Application.DoEvents lets
        /// through returns at once instead of opening another session; the finally blocks clear it.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// Database access used for every Command_UZ lookup; its kind is taken from
        /// DatabaseFunc.Kind when the form is created.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        string _metertype = "";

        /// <summary>
        /// InitializeComponent must run first because it creates the buttons enabled here from the
        /// caller's rights; export stays enabled either way.
        /// </summary>
        public PeriodOfDemand(Main_ALVOVIA m, bool canread, bool canwrite)
        {
            InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces designer captions with translated text. The four checkbox keys reuse the
        /// command IDs 320035 to 320038 that the loops look up in Command_UZ, and both unit labels
        /// use the seconds key.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("PeriodOfDemand");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            this.ckAll.Text = lang.GetLanguage("SelectAll");
            this.ckPeriodOfDemand.Text = lang.GetLanguage("CmdUZ320035");
            this.ckPeriodNumbersOfEnergyDemand.Text = lang.GetLanguage("CmdUZ320036");
            this.ckPeriodOfFuseSupervisionCurrent.Text = lang.GetLanguage("CmdUZ320037");
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Text = lang.GetLanguage("CmdUZ320038");
            label1.Text = lang.GetLanguage("unit_s");
            label2.Text = lang.GetLanguage("unit_s");
        }

        /// <summary>
        /// Translates captions and selects the first entry, 60, in both period lists, so write and
        /// export have a value even before any read.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            btnExportCfg.Text = lang.GetLanguage("Export");

            cbPeriodOfDemand.SelectedIndex = 0;
            cbPeriodOfFuseSupervisionCurrent.SelectedIndex = 0; 
        }

        /// <summary>
        /// Reads the checked items from the meter and shows them in the form. Port, timing and
        /// meter settings come from sys.cfg in the startup folder, with defaults such as COM1, 1200
        /// baud, 200 and 1500; a value that is not a number makes Convert throw before any session
        /// starts.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comname = ifile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepping_time = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait_time = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loopnum = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));

            string meterno = ifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ifile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ifile.ReadStrValue("Config", "MeterAddr", "");
            string password = ifile.ReadStrValue("Config", "Password", "");

            // When address changes are not allowed, PriAddrFixed replaces PriAddr; the meter
            // number follows the same rule with MeterNoFixed.
            if (!Convert.ToBoolean(ifile.ReadStrValue("Config", "CanModifyAddr", "False")))
                priaddr = ifile.ReadStrValue("Config", "PriAddrFixed", "17");
            if (!Convert.ToBoolean(ifile.ReadStrValue("Config", "CanModifyMeterNo", "False")))
                meterno = ifile.ReadStrValue("Config", "MeterNoFixed", "");

            protocol.SetCom(comname, baudrate);
            // Both addresses are left-padded with zeros to at least two characters, so 7 becomes
            // 07; longer values pass unchanged.
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            // No high-level security key is given; only the password from sys.cfg is set.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepping_time;
            protocol.WaittingTime = wait_time;

            string ret = "";
            FormatData format = new FormatData();

            // Everything from here runs under try, so the finally block resets the meter, closes
            // the port, restores the cursor and clears busy on an early return or an exception
            // too.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                main.WriteLogInRichedit(Color.Black, "\r"+ lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the protocol error, shows ret translated in a dialog and
                // ends the read before any item is sent.
                if (!protocol.ShakingHand(ref ret))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");

                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string obis = string.Empty;
                // The index fixes the order: 0 period of demand, 1 period numbers of energy
                // demand, 2 period of fuse supervision current, 3 period numbers of fuse
                // supervision current. The same index later picks the control filled from the
                // reply.
                for (int i = 0; i < 4; i++)
                {
                    // Lets the window repaint and handle input between items, which is why busy
                    // guards against re-entry.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckPeriodOfDemand.Checked)
                                continue;
                            cmdid = 320035;
                            main.WriteLogInRichedit(Color.Black, ckPeriodOfDemand.Text + "......");
                            break;
                        case 1:
                            if (!ckPeriodNumbersOfEnergyDemand.Checked)
                                continue;
                            cmdid = 320036;
                            main.WriteLogInRichedit(Color.Black, ckPeriodNumbersOfEnergyDemand.Text + "......");
                            break;
                        case 2:
                            if (!ckPeriodOfFuseSupervisionCurrent.Checked)
                                continue;
                            cmdid = 320037;
                            main.WriteLogInRichedit(Color.Black, ckPeriodOfFuseSupervisionCurrent.Text + "......");
                            break;
                        case 3:
                            if (!ckPeriodNumbersOfFuseSupervisionCurrent.Checked)
                                continue;
                            cmdid = 320038;
                            main.WriteLogInRichedit(Color.Black, ckPeriodNumbersOfFuseSupervisionCurrent.Text + "......");
                            break;
                    }


                    // The integer CmdID is formatted into the query; an item with no row is
                    // skipped, so its name is already logged but no success or failure line
                    // follows it.
                    sql = @"Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                        continue;
                    string cmd_temp = "";
                    int dataType = 0;                    

                    obis = dt.Rows[0]["Obis"].ToString();
                    int CMDid = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string str = obis;
                    // Turns the dotted decimal OBIS into hex, two digits per part, so 1.2.255
                    // becomes 0102FF; a part that is not a number from 0 to 255 makes
                    // Convert.ToByte throw.
                    string[] arrobis = str.Split(new char[] { '.' });
                    obis = "";
                    for (int j = 0; j < arrobis.Length; j++)
                        obis += Convert.ToByte(arrobis[j]).ToString("X2");

                    // Finds ClassID and Attribute among CmdType 3 rows with the same hex OBIS and
                    // CmdID. With no match the whole read returns, so any later items are skipped.
                    sql = "Select ClassID,Attribute From Command_UZ Where CmdType=3 And Obis='" + obis + "' And CmdID=" + CMDid;
                    DataTable classidtable = database.GetTable(sql);
                    if (classidtable.Rows.Count <= 0)
                    {
                        return;
                    }
                    // The command is the ClassID text, the hex OBIS and the Attribute text joined
                    // in that order, exactly as the columns store them.
                    obis = classidtable.Rows[0]["ClassID"].ToString() + obis + classidtable.Rows[0]["Attribute"].ToString();

                    //命令
                    cmd_temp = obis;
                    protocol.MeterCmd = cmd_temp;
                    // Read returns the reply text; an empty or null reply counts as failure, is
                    // logged with the protocol error and the loop goes on to the next item.
                    ret = protocol.Read();
                    if (ret == "" || ret == null)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    switch (i)
                    {
                        case 0:
                            // The decoded text must equal a list entry; IndexOf gives -1 for any
                            // other text, which clears the selection.
                            cbPeriodOfDemand.SelectedIndex = cbPeriodOfDemand.Items.IndexOf(format.GetDetailData_DLMS(ret));
                            break;
                        case 1:
                            // The decoded text is parsed as an unsigned number; non-numeric text
                            // throws, and a value above the control's Maximum of 9999 makes the
                            // Value setter throw ArgumentOutOfRangeException.
                            numPeriodNumbersOfEnergyDemand.Value = Convert.ToUInt32(format.GetDetailData_DLMS(ret));
                            break;
                        case 2:
                            cbPeriodOfFuseSupervisionCurrent.SelectedIndex = cbPeriodOfFuseSupervisionCurrent.Items.IndexOf(format.GetDetailData_DLMS(ret));
                            break;
                        case 3:
                            numPeriodNumbersOfFuseSupervisionCurrent.Value = Convert.ToUInt32(format.GetDetailData_DLMS(ret));
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the handshake failure, the stop return and a
                // missing class row.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Writes each checked item's current control value to the meter, with the same sys.cfg
        /// settings, session set-up and item order as the read.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comname = ifile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepping_time = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait_time = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loopnum = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));

            string meterno = ifile.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ifile.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ifile.ReadStrValue("Config", "MeterAddr", "");
            string password = ifile.ReadStrValue("Config", "Password", "");

            if (!Convert.ToBoolean(ifile.ReadStrValue("Config", "CanModifyAddr", "False")))
                priaddr = ifile.ReadStrValue("Config", "PriAddrFixed", "17");
            if (!Convert.ToBoolean(ifile.ReadStrValue("Config", "CanModifyMeterNo", "False")))
                meterno = ifile.ReadStrValue("Config", "MeterNoFixed", "");

            protocol.SetCom(comname, baudrate);
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepping_time;
            protocol.WaittingTime = wait_time;

            string ret = "";
            FormatData format = new FormatData();

            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                main.WriteLogInRichedit(Color.Black, "\r"+ lang.GetLanguage("ShakeHand") + "......");

                // Writing reads the FastMode setting; Protocol has no fast handshake, so both
                // branches, like reading, use the normal handshake.
                if (Convert.ToBoolean(ifile.ReadStrValue("Config", "FastMode", "False")))
                {
                    if (!protocol.ShakingHand(ref ret))
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");

                        dlg.ErrorDlg(lang.GetLanguage(ret));
                        return;
                    }
                }
                else
                {
                    if (!protocol.ShakingHand(ref ret))
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");

                        dlg.ErrorDlg(lang.GetLanguage(ret));
                        return;
                    }
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string obis = string.Empty;
                string value = string.Empty;
                // value takes the combo text or the numeric value as text, so a NumericUpDown
                // holding 15 gives 15.
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckPeriodOfDemand.Checked)
                                continue;
                            cmdid = 320035;
                            main.WriteLogInRichedit(Color.Black, ckPeriodOfDemand.Text + "......");
                            value = cbPeriodOfDemand.Text;
                            break;
                        case 1:
                            if (!ckPeriodNumbersOfEnergyDemand.Checked)
                                continue;
                            cmdid = 320036;
                            main.WriteLogInRichedit(Color.Black, ckPeriodNumbersOfEnergyDemand.Text + "......");
                            value = numPeriodNumbersOfEnergyDemand.Value.ToString();
                            break;
                        case 2:
                            if (!ckPeriodOfFuseSupervisionCurrent.Checked)
                                continue;
                            cmdid = 320037;
                            main.WriteLogInRichedit(Color.Black, ckPeriodOfFuseSupervisionCurrent.Text + "......");
                            value = cbPeriodOfFuseSupervisionCurrent.Text;
                            break;
                        case 3:
                            if (!ckPeriodNumbersOfFuseSupervisionCurrent.Checked)
                                continue;
                            cmdid = 320038;
                            main.WriteLogInRichedit(Color.Black, ckPeriodNumbersOfFuseSupervisionCurrent.Text + "......");
                            value = numPeriodNumbersOfFuseSupervisionCurrent.Value.ToString();
                            break;
                    }

                    sql = @"Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                        continue;
                    // DataType from the command row tells PackDlmsFormatData how to encode the
                    // value; it must parse as a 16-bit integer.
                    Int16 datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    obis = dt.Rows[0]["Obis"].ToString();
                    string str = obis;
                    string[] arrobis = str.Split(new char[] { '.' });
                    obis = "";
                    for (int j = 0; j < arrobis.Length; j++)
                        obis += Convert.ToByte(arrobis[j]).ToString("X2");

                    // Unlike the read, this query matches the OBIS only, so the first CmdType 3
                    // row with that OBIS supplies ClassID and Attribute. No match ends the whole
                    // write.
                    sql = "Select ClassID,Attribute From Command_UZ Where CmdType=3 And Obis='" + obis + "'";
                    DataTable classidtable = database.GetTable(sql);
                    if (classidtable.Rows.Count <= 0)
                    {
                        return;
                    }
                    obis = classidtable.Rows[0]["ClassID"].ToString() + obis + classidtable.Rows[0]["Attribute"].ToString();

                    //命令
                    string cmd_temp = obis;
                    // Write_YN must parse as a 16-bit integer and is handed to the protocol before
                    // the command and data are set.
                    Int16 wy = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.WriteOrAction = wy;
                    protocol.MeterCmd = cmd_temp;
                    // The control text is packed into DLMS form according to the row's DataType
                    // before Write sends it.
                    protocol.WriteData = format.PackDlmsFormatData(value, datatype);
                    object writeobj = protocol.Write();

                    // Write returns an object that must hold a bool, or the cast throws. A false
                    // result is logged with the protocol error and the next item is tried.
                    bool isSuccess = (bool)writeobj;
                    if (!isSuccess)
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
            }
            finally
            {
                // As in the read, the session is reset and closed, the cursor restored and busy
                // cleared on every exit.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Builds a configuration listing of the checked items without opening a meter session. The
        /// first line is # and the form title; each item adds #*command*packed value*checkbox
        /// text*Write_YN, and CfgFile.Save receives the whole list.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList arr = new ArrayList();
                string strcmd = string.Empty;
                string obis = string.Empty;
                string value = string.Empty;

                arr.Add("#" + this.Text);
                string dispnone = "";
                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckPeriodOfDemand.Checked)
                                continue;
                            cmdid = 320035;
                            value = cbPeriodOfDemand.Text;
                            dispnone = ckPeriodOfDemand.Text;
                            break;
                        case 1:
                            if (!ckPeriodNumbersOfEnergyDemand.Checked)
                                continue;
                            cmdid = 320036;
                            value = numPeriodNumbersOfEnergyDemand.Value.ToString();
                            dispnone = ckPeriodNumbersOfEnergyDemand.Text;
                            break;
                        case 2:
                            if (!ckPeriodOfFuseSupervisionCurrent.Checked)
                                continue;
                            cmdid = 320037;
                            value = cbPeriodOfFuseSupervisionCurrent.Text;
                            dispnone = ckPeriodOfFuseSupervisionCurrent.Text;
                            break;
                        case 3:
                            if (!ckPeriodNumbersOfFuseSupervisionCurrent.Checked)
                                continue;
                            cmdid = 320038;
                            value = numPeriodNumbersOfFuseSupervisionCurrent.Value.ToString();
                            dispnone = ckPeriodNumbersOfFuseSupervisionCurrent.Text;
                            break;
                    }

                    strcmd = @"Select * From Command_UZ Where CmdID={0}";
                    strcmd = string.Format(strcmd, cmdid);
                    DataTable dt = database.GetTable(strcmd);
                    if (dt.Rows.Count == 0)
                        continue;

                    Int16 datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    obis = dt.Rows[0]["Obis"].ToString();
                    string str = obis;
                    string[] arrobis = str.Split(new char[] { '.' });
                    obis = "";
                    for (int j = 0; j < arrobis.Length; j++)
                        obis += Convert.ToByte(arrobis[j]).ToString("X2");

                    // Unlike read and write, ClassID and Attribute come straight from the CmdID
                    // row, with no second CmdType 3 lookup.
                    obis = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    //命令
                    strcmd = obis;

                    Int16 wy = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());

                    // value is replaced by its packed DLMS form, and that form, not the text in
                    // the control, goes into the export line.
                    value = format.PackDlmsFormatData(value, datatype);

                    // With command C, packed value P, label L and Write_YN 1 the line reads
                    // #*C*P*L*1.
                    arr.Add("#*" + strcmd + "*" + value + "*" + dispnone + "*" + wy);
                }

                // Save receives the header line even when no item is checked.
                CfgFile cfg = new CfgFile();
                cfg.Save(arr);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets every visible checkbox in the group box to the Select all state. The two
        /// period-number checkboxes are hidden by the designer, so only the two period items follow
        /// it; ckAll is in the same group and gets its own value, which raises no further event.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control ctr in gbMeterPara.Controls)
            {
                CheckBox ck = ctr as CheckBox;
                if (ck != null)
                    if (ck.Visible)
                        ck.Checked = this.ckAll.Checked;
            }
        }

        /// <summary>
        /// Attached to the group box Enter event and does nothing.
        /// </summary>
        private void gbMeterPara_Enter(object sender, EventArgs e)
        {
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is freed only on explicit disposal; base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cbPeriodOfFuseSupervisionCurrent = new System.Windows.Forms.ComboBox();
            this.cbPeriodOfDemand = new System.Windows.Forms.ComboBox();
            this.numPeriodNumbersOfFuseSupervisionCurrent = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numPeriodNumbersOfEnergyDemand = new System.Windows.Forms.NumericUpDown();
            this.ckPeriodNumbersOfFuseSupervisionCurrent = new System.Windows.Forms.CheckBox();
            this.ckPeriodOfFuseSupervisionCurrent = new System.Windows.Forms.CheckBox();
            this.ckPeriodNumbersOfEnergyDemand = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckPeriodOfDemand = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriodNumbersOfFuseSupervisionCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriodNumbersOfEnergyDemand)).BeginInit();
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
            this.gbMeterPara.Controls.Add(this.cbPeriodOfFuseSupervisionCurrent);
            this.gbMeterPara.Controls.Add(this.cbPeriodOfDemand);
            this.gbMeterPara.Controls.Add(this.numPeriodNumbersOfFuseSupervisionCurrent);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numPeriodNumbersOfEnergyDemand);
            this.gbMeterPara.Controls.Add(this.ckPeriodNumbersOfFuseSupervisionCurrent);
            this.gbMeterPara.Controls.Add(this.ckPeriodOfFuseSupervisionCurrent);
            this.gbMeterPara.Controls.Add(this.ckPeriodNumbersOfEnergyDemand);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.ckPeriodOfDemand);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(619, 402);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
            // 
            // cbPeriodOfFuseSupervisionCurrent
            // 
            this.cbPeriodOfFuseSupervisionCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPeriodOfFuseSupervisionCurrent.FormattingEnabled = true;
            this.cbPeriodOfFuseSupervisionCurrent.Items.AddRange(new object[] {
            "60",
            "300",
            "600",
            "900",
            "1200",
            "1800",
            "3600"});
            this.cbPeriodOfFuseSupervisionCurrent.Location = new System.Drawing.Point(400, 63);
            this.cbPeriodOfFuseSupervisionCurrent.Name = "cbPeriodOfFuseSupervisionCurrent";
            this.cbPeriodOfFuseSupervisionCurrent.Size = new System.Drawing.Size(62, 22);
            this.cbPeriodOfFuseSupervisionCurrent.TabIndex = 108;
            // 
            // cbPeriodOfDemand
            // 
            this.cbPeriodOfDemand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPeriodOfDemand.FormattingEnabled = true;
            this.cbPeriodOfDemand.Items.AddRange(new object[] {
            "60",
            "300",
            "600",
            "900",
            "1200",
            "1800",
            "3600"});
            this.cbPeriodOfDemand.Location = new System.Drawing.Point(400, 35);
            this.cbPeriodOfDemand.Name = "cbPeriodOfDemand";
            this.cbPeriodOfDemand.Size = new System.Drawing.Size(62, 22);
            this.cbPeriodOfDemand.TabIndex = 107;
            // 
            // numPeriodNumbersOfFuseSupervisionCurrent
            // 
            this.numPeriodNumbersOfFuseSupervisionCurrent.Location = new System.Drawing.Point(400, 218);
            this.numPeriodNumbersOfFuseSupervisionCurrent.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPeriodNumbersOfFuseSupervisionCurrent.Name = "numPeriodNumbersOfFuseSupervisionCurrent";
            this.numPeriodNumbersOfFuseSupervisionCurrent.Size = new System.Drawing.Size(62, 22);
            this.numPeriodNumbersOfFuseSupervisionCurrent.TabIndex = 106;
            this.numPeriodNumbersOfFuseSupervisionCurrent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPeriodNumbersOfFuseSupervisionCurrent.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(468, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 14);
            this.label2.TabIndex = 105;
            this.label2.Text = "s";
            // 
            // numPeriodNumbersOfEnergyDemand
            // 
            this.numPeriodNumbersOfEnergyDemand.Location = new System.Drawing.Point(400, 190);
            this.numPeriodNumbersOfEnergyDemand.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPeriodNumbersOfEnergyDemand.Name = "numPeriodNumbersOfEnergyDemand";
            this.numPeriodNumbersOfEnergyDemand.Size = new System.Drawing.Size(62, 22);
            this.numPeriodNumbersOfEnergyDemand.TabIndex = 104;
            this.numPeriodNumbersOfEnergyDemand.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPeriodNumbersOfEnergyDemand.Visible = false;
            // 
            // ckPeriodNumbersOfFuseSupervisionCurrent
            // 
            this.ckPeriodNumbersOfFuseSupervisionCurrent.AutoSize = true;
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Location = new System.Drawing.Point(33, 220);
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Name = "ckPeriodNumbersOfFuseSupervisionCurrent";
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Size = new System.Drawing.Size(264, 18);
            this.ckPeriodNumbersOfFuseSupervisionCurrent.TabIndex = 103;
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Text = "Period numbers of Fuse supervision Current";
            this.ckPeriodNumbersOfFuseSupervisionCurrent.UseVisualStyleBackColor = true;
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Visible = false;
            // 
            // ckPeriodOfFuseSupervisionCurrent
            // 
            this.ckPeriodOfFuseSupervisionCurrent.AutoSize = true;
            this.ckPeriodOfFuseSupervisionCurrent.Location = new System.Drawing.Point(33, 65);
            this.ckPeriodOfFuseSupervisionCurrent.Name = "ckPeriodOfFuseSupervisionCurrent";
            this.ckPeriodOfFuseSupervisionCurrent.Size = new System.Drawing.Size(213, 18);
            this.ckPeriodOfFuseSupervisionCurrent.TabIndex = 102;
            this.ckPeriodOfFuseSupervisionCurrent.Text = "Period of Fuse supervision Current";
            this.ckPeriodOfFuseSupervisionCurrent.UseVisualStyleBackColor = true;
            // 
            // ckPeriodNumbersOfEnergyDemand
            // 
            this.ckPeriodNumbersOfEnergyDemand.AutoSize = true;
            this.ckPeriodNumbersOfEnergyDemand.Location = new System.Drawing.Point(33, 192);
            this.ckPeriodNumbersOfEnergyDemand.Name = "ckPeriodNumbersOfEnergyDemand";
            this.ckPeriodNumbersOfEnergyDemand.Size = new System.Drawing.Size(213, 18);
            this.ckPeriodNumbersOfEnergyDemand.TabIndex = 101;
            this.ckPeriodNumbersOfEnergyDemand.Text = "Period numbers of energy demand";
            this.ckPeriodNumbersOfEnergyDemand.UseVisualStyleBackColor = true;
            this.ckPeriodNumbersOfEnergyDemand.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(468, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 100;
            this.label1.Text = "s";
            // 
            // ckPeriodOfDemand
            // 
            this.ckPeriodOfDemand.AutoSize = true;
            this.ckPeriodOfDemand.Location = new System.Drawing.Point(33, 37);
            this.ckPeriodOfDemand.Name = "ckPeriodOfDemand";
            this.ckPeriodOfDemand.Size = new System.Drawing.Size(162, 18);
            this.ckPeriodOfDemand.TabIndex = 99;
            this.ckPeriodOfDemand.Text = "Period of energy demand";
            this.ckPeriodOfDemand.UseVisualStyleBackColor = true;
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
            // PeriodOfDemand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(619, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "PeriodOfDemand";
            this.Text = "Period of Demand";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriodNumbersOfFuseSupervisionCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriodNumbersOfEnergyDemand)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Main window set by the constructor; WriteLogInRichedit on it receives every progress and
        /// result line of read and write.
        /// </summary>
        private Main_ALVOVIA main;
        private CheckBox ckPeriodOfDemand;
        private Label label1;
        private CheckBox ckPeriodNumbersOfFuseSupervisionCurrent;
        private CheckBox ckPeriodOfFuseSupervisionCurrent;
        private CheckBox ckPeriodNumbersOfEnergyDemand;
        /// <summary>
        /// Hidden by the designer along with its checkbox; it allows up to 9999 and starts at 1.
        /// </summary>
        private NumericUpDown numPeriodNumbersOfFuseSupervisionCurrent;
        private Label label2;
        private NumericUpDown numPeriodNumbersOfEnergyDemand;
        /// <summary>
        /// A drop-down list, so only the seven entries from 60 to 3600 seconds can be chosen; Load
        /// selects 60.
        /// </summary>
        private ComboBox cbPeriodOfFuseSupervisionCurrent;
        private ComboBox cbPeriodOfDemand;
    }
}
