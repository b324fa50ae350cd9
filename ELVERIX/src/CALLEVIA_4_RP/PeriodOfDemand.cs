/*
 * Windows Forms dialog that reads, writes or exports four demand-period settings of a meter over a
 * DLMS link. The read and write buttons each build a fresh protocol object from the sys.cfg
 * settings, handshake once, then walk the four items in a fixed order, skipping unchecked ones.
 * Each item is looked up by its CmdID in the Command_UZ table, and a command string is built from
 * that row's ClassID, its dotted OBIS code in hex and its Attribute. Progress and failures are
 * written to the owning main form's log. Export runs the same lookup but saves packed values
 * through CfgFile instead of contacting the meter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.CALLEVIA_4_RP
{
    /// <summary>
    /// Dialog whose checkboxes choose which of the four settings a read, write or export touches,
    /// and whose combo boxes and numeric boxes hold the values.
    /// </summary>
    public class PeriodOfDemand : Form
    {
        /// <summary>
        /// InitializeComponent has to run first because it creates the buttons that the permission
        /// flags then enable or disable.
        /// </summary>
        public PeriodOfDemand(Main_CALLEVIA_4_RP m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;

            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Held as Form, but the constructor only accepts Main_CALLEVIA_4_RP, so the casts to that
        /// type below always succeed.
        /// </summary>
        private Form main;
        /// <summary>
        /// Looks up localized text by key, both for control captions and for the error keys the
        /// protocol reports.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Checked after each DoEvents in the three loops, where true ends the loop early; read and
        /// write reset it to false before they start, export does not.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Queried once per selected item to fetch that command's Command_UZ row.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        /// <summary>
        /// Container that Dispose releases when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Replaces the designer captions with localized ones. The checkbox captions matter beyond
        /// display, because the loops reuse them as log prefixes and export writes them out as
        /// parameter names.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("PeriodOfDemand");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");

            this.ckAll.Text = lang.GetLanguage("SelectAll");
            // The key suffix matches the CmdID that the loops give the same item, so caption and
            // command stay paired.
            this.ckPeriodOfDemand.Text = lang.GetLanguage("CmdUZ320035");
            this.ckPeriodNumbersOfEnergyDemand.Text = lang.GetLanguage("CmdUZ320036");
            this.ckPeriodOfFuseSupervisionCurrent.Text = lang.GetLanguage("CmdUZ320037");
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Text = lang.GetLanguage("CmdUZ320038");
            this.label1.Text = lang.GetLanguage("unit_s");
            this.label2.Text = lang.GetLanguage("unit_s");
        }

        /// <summary>
        /// Runs on the form's Load event, after construction.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            btnExportCfg.Text = lang.GetLanguage("Export");
            // Selecting the first entry, "60", means a combo's Text is never empty when write or
            // export reads it, unless a later read clears the selection.
            this.cbPeriodOfDemand.SelectedIndex = 0;
            this.cbPeriodOfFuseSupervisionCurrent.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads each checked setting from the meter and shows the decoded value in the matching
        /// control.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the application's start folder; the third argument is
            // the value used when a key is absent.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // This and the conversions below run before the try block, so a non-numeric entry
            // throws before the cursor or button state is touched.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));

            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // A new protocol object per click; the finally block closes its port, so nothing is
            // held between clicks.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            // Addresses are left-padded to two characters, so "5" becomes "05" and an empty
            // MeterAddr becomes "00"; the default "17" is unchanged.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string str_RV = "";
            FormatData format = new FormatData();
            // The finally block resets the meter, closes the port and restores the button and
            // cursor on every exit, including the early returns for handshake failure and stop.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;

                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake fills str_RV. On failure the red log line uses the protocol's
                // error info, the dialog shows the localized str_RV, and the read goes no further.
                if (!protocol.ShakingHand(ref str_RV))
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, (lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r"));
                    dlg.ErrorDlg(lang.GetLanguage(str_RV));
                    return;
                }
                else
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string para = string.Empty;
                // Index i ties together the checkbox, the CmdID, the log caption and, after the
                // read, the control that takes the value; both switches must keep the same order.
                for (int i = 0; i < 4; i++)
                {
                    // Pumps pending window messages so the log and form repaint between meter
                    // exchanges.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;

                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            // Inside a switch, continue moves on to the next item of the for loop,
                            // so an unchecked item writes no log line and sends no query.
                            if (!this.ckPeriodOfDemand.Checked) continue;
                            CmdID = 320035;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, this.ckPeriodOfDemand.Text + "......");
                            break;
                        case 1:
                            if (!this.ckPeriodNumbersOfEnergyDemand.Checked) continue;
                            CmdID = 320036;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, this.ckPeriodNumbersOfEnergyDemand.Text + "......");
                            break;
                        case 2:
                            if (!this.ckPeriodOfFuseSupervisionCurrent.Checked) continue;
                            CmdID = 320037;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, this.ckPeriodOfFuseSupervisionCurrent.Text + "......");
                            break;
                        case 3:
                            if (!this.ckPeriodNumbersOfFuseSupervisionCurrent.Checked) continue;
                            CmdID = 320038;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, this.ckPeriodNumbersOfFuseSupervisionCurrent.Text + "......");
                            break;

                    }


                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    System.Data.DataTable dt = database.GetTable(sql);
                    // A missing command row skips the item silently, after its "......" caption
                    // has already been logged.
                    if (dt.Rows.Count == 0) continue;

                    string DLMS_para = "";
                    int Access_YN = 0;

                    // The OBIS code is stored as dotted decimal; each part becomes two hex digits,
                    // so "1.0.0.8.0.255" gives "0100000800FF". A part above 255 makes
                    // Convert.ToByte throw.
                    para = dt.Rows[0]["Obis"].ToString();
                    int CommandNum = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] p = para.Split('.');
                    para = "";
                    for (int j = 0; j < p.Length; j++)
                        para += Convert.ToByte(p[j]).ToString("X2");

                    // ClassID and Attribute are joined exactly as stored, with no padding or
                    // conversion.
                    para = dt.Rows[0]["ClassID"].ToString() + para + dt.Rows[0]["Attribute"].ToString();

                    protocol.MeterCmd = para;


                    str_RV = protocol.Read();
                    // An empty or null reply counts as failure; the error is logged and the loop
                    // goes on to the next item.
                    if (str_RV == "" || str_RV == null)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, (lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r"));
                        continue;
                    }
                    else
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        switch (i)
                        {
                            case 0:
                                // The decoded text is matched against the combo's items, so "900"
                                // selects index 3. A value not in the list gives IndexOf -1, which
                                // clears the selection.
                                this.cbPeriodOfDemand.SelectedIndex = this.cbPeriodOfDemand.Items.IndexOf(format.GetDetailData_DLMS(str_RV));
                                break;
                            case 1:
                                // The decoded text must be an unsigned integer; a value above the
                                // control's maximum of 9999 makes the Value setter throw, and the
                                // finally block still runs.
                                this.numPeriodNumbersOfEnergyDemand.Value = Convert.ToUInt32(format.GetDetailData_DLMS(str_RV));
                                break;
                            case 2:
                                this.cbPeriodOfFuseSupervisionCurrent.SelectedIndex = this.cbPeriodOfFuseSupervisionCurrent.Items.IndexOf(format.GetDetailData_DLMS(str_RV));
                                break;
                            case 3:
                                this.numPeriodNumbersOfFuseSupervisionCurrent.Value = Convert.ToUInt32(format.GetDetailData_DLMS(str_RV));
                                break;

                        }



                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnReadMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes each checked setting to the meter, taking values from the controls. Connection
        /// setup and the handshake match the read handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));

            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string str_RV = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disables the write button for the whole exchange; the finally block turns it
                // back on.
                this.btnWriteMeter.Enabled = false;

                ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref str_RV))
                {
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, (lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r"));
                    dlg.ErrorDlg(lang.GetLanguage(str_RV));
                    return;
                }
                else
                    ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string para = string.Empty;
                string paraValue = string.Empty;
                for (int i = 0; i < 4; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;

                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckPeriodOfDemand.Checked) continue;
                            CmdID = 320035;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, this.ckPeriodOfDemand.Text + "......");
                            // For the drop-down list, Text is the selected entry, for example
                            // "900".
                            paraValue = cbPeriodOfDemand.Text;
                            break;
                        case 1:
                            if (!this.ckPeriodNumbersOfEnergyDemand.Checked) continue;
                            CmdID = 320036;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, this.ckPeriodNumbersOfEnergyDemand.Text + "......");
                            // Decimal text of the numeric box, for example "1", since the box
                            // allows no decimal places.
                            paraValue = numPeriodNumbersOfEnergyDemand.Value.ToString();
                            break;
                        case 2:
                            if (!this.ckPeriodOfFuseSupervisionCurrent.Checked) continue;
                            CmdID = 320037;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, this.ckPeriodOfFuseSupervisionCurrent.Text + "......");
                            paraValue = cbPeriodOfFuseSupervisionCurrent.Text;
                            break;
                        case 3:
                            if (!this.ckPeriodNumbersOfFuseSupervisionCurrent.Checked) continue;
                            CmdID = 320038;
                            ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, this.ckPeriodNumbersOfFuseSupervisionCurrent.Text + "......");
                            paraValue = numPeriodNumbersOfFuseSupervisionCurrent.Value.ToString();
                            break;

                    }


                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    System.Data.DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;

                    // The row's DataType tells PackDlmsFormatData how to encode the text value.
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    para = dt.Rows[0]["Obis"].ToString();
                    string[] p = para.Split('.');
                    para = "";
                    for (int j = 0; j < p.Length; j++)
                        para += Convert.ToByte(p[j]).ToString("X2");

                    para = dt.Rows[0]["ClassID"].ToString() + para + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN from the command row sets the protocol's WriteOrAction before the
                    // write is sent.
                    protocol.WriteOrAction = (int)Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = para;
                    // The value is packed from the control's text at the time of the write, so
                    // edits made during the DoEvents pauses are picked up.
                    protocol.WriteData = format.PackDlmsFormatData(paraValue, datatype);
                    // A failed write is logged in red and the loop goes on; no dialog is shown and
                    // earlier writes are not undone.
                    bool b = protocol.Write();
                    if (!b)
                    {
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Red, (lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r"));
                    }

                    else
                        ((Main_CALLEVIA_4_RP)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the same command strings and packed values as the write handler without opening a
        /// port, then hands the lines to CfgFile to save.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList oplist = new ArrayList();

                string sql = string.Empty;
                string para = string.Empty;
                string paraValue = string.Empty;

                // The first line is a header made of "#" and the form's localized title.
                oplist.Add("#" + this.Text);
                string ParaName = "";
                for (int i = 0; i < 4; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;

                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckPeriodOfDemand.Checked) continue;
                            CmdID = 320035;
                            paraValue = cbPeriodOfDemand.Text;
                            ParaName = ckPeriodOfDemand.Text;
                            break;
                        case 1:
                            if (!this.ckPeriodNumbersOfEnergyDemand.Checked) continue;
                            CmdID = 320036;
                            paraValue = numPeriodNumbersOfEnergyDemand.Value.ToString();
                            ParaName = ckPeriodNumbersOfEnergyDemand.Text;
                            break;
                        case 2:
                            if (!this.ckPeriodOfFuseSupervisionCurrent.Checked) continue;
                            CmdID = 320037;
                            paraValue = cbPeriodOfFuseSupervisionCurrent.Text;
                            ParaName = ckPeriodOfFuseSupervisionCurrent.Text;
                            break;
                        case 3:
                            if (!this.ckPeriodNumbersOfFuseSupervisionCurrent.Checked) continue;
                            CmdID = 320038;
                            paraValue = numPeriodNumbersOfFuseSupervisionCurrent.Value.ToString();
                            ParaName = ckPeriodNumbersOfFuseSupervisionCurrent.Text;
                            break;
                    }


                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    System.Data.DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;

                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    para = dt.Rows[0]["Obis"].ToString();
                    string[] p = para.Split('.');
                    para = "";
                    for (int j = 0; j < p.Length; j++)
                        para += Convert.ToByte(p[j]).ToString("X2");

                    para = dt.Rows[0]["ClassID"].ToString() + para + dt.Rows[0]["Attribute"].ToString();

                    int writeOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // paraValue is overwritten with the packed form, so the exported value is the
                    // encoded data, not the text shown in the control.
                    paraValue = format.PackDlmsFormatData(paraValue, datatype);

                    // Each item becomes one line "#*command*packedValue*caption*writeOrAction", in
                    // the same order as the loop.
                    oplist.Add("#" + "*" + para + "*" + paraValue + "*" + ParaName + "*" + writeOrAction.ToString());
                }

                CfgFile cfg = new CfgFile();
                // Reached even when no item is checked, in which case only the header line is
                // saved.
                cfg.Save(oplist);

            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets every visible checkbox in the group to the state of "select all". The hidden ones
        /// stay as they are, so hidden items never run. ckAll is in the same group, but assigning
        /// it its own state is no change, so the handler is not raised again.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.Control c in gbMeterPara.Controls)
            {
                System.Windows.Forms.CheckBox ch = c as System.Windows.Forms.CheckBox;
                if (ch != null && ch.Visible) ch.Checked = ckAll.Checked;
            }
        }

        /// <summary>
        /// Releases the designer component container, then the form's own resources.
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
        /// Designer layout. Both combo boxes are drop-down lists with the same seven second values,
        /// 60 to 3600. Both numeric boxes run 0 to 9999 with a default of 1. The two period-numbers
        /// checkboxes and their numeric boxes start hidden. The read and write button captions set
        /// here are replaced in GetLocalLanguage.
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
            this.cbPeriodOfFuseSupervisionCurrent.Location = new System.Drawing.Point(398, 62);
            this.cbPeriodOfFuseSupervisionCurrent.Name = "cbPeriodOfFuseSupervisionCurrent";
            this.cbPeriodOfFuseSupervisionCurrent.Size = new System.Drawing.Size(62, 22);
            this.cbPeriodOfFuseSupervisionCurrent.TabIndex = 118;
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
            this.cbPeriodOfDemand.Location = new System.Drawing.Point(398, 34);
            this.cbPeriodOfDemand.Name = "cbPeriodOfDemand";
            this.cbPeriodOfDemand.Size = new System.Drawing.Size(62, 22);
            this.cbPeriodOfDemand.TabIndex = 117;
            // 
            // numPeriodNumbersOfFuseSupervisionCurrent
            // 
            this.numPeriodNumbersOfFuseSupervisionCurrent.Location = new System.Drawing.Point(398, 123);
            this.numPeriodNumbersOfFuseSupervisionCurrent.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPeriodNumbersOfFuseSupervisionCurrent.Name = "numPeriodNumbersOfFuseSupervisionCurrent";
            this.numPeriodNumbersOfFuseSupervisionCurrent.Size = new System.Drawing.Size(62, 22);
            this.numPeriodNumbersOfFuseSupervisionCurrent.TabIndex = 116;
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
            this.label2.Location = new System.Drawing.Point(466, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 14);
            this.label2.TabIndex = 115;
            this.label2.Text = "s";
            // 
            // numPeriodNumbersOfEnergyDemand
            // 
            this.numPeriodNumbersOfEnergyDemand.Location = new System.Drawing.Point(379, 157);
            this.numPeriodNumbersOfEnergyDemand.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPeriodNumbersOfEnergyDemand.Name = "numPeriodNumbersOfEnergyDemand";
            this.numPeriodNumbersOfEnergyDemand.Size = new System.Drawing.Size(62, 22);
            this.numPeriodNumbersOfEnergyDemand.TabIndex = 114;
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
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Location = new System.Drawing.Point(31, 125);
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Name = "ckPeriodNumbersOfFuseSupervisionCurrent";
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Size = new System.Drawing.Size(264, 18);
            this.ckPeriodNumbersOfFuseSupervisionCurrent.TabIndex = 113;
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Text = "Period numbers of Fuse supervision Current";
            this.ckPeriodNumbersOfFuseSupervisionCurrent.UseVisualStyleBackColor = true;
            this.ckPeriodNumbersOfFuseSupervisionCurrent.Visible = false;
            // 
            // ckPeriodOfFuseSupervisionCurrent
            // 
            this.ckPeriodOfFuseSupervisionCurrent.AutoSize = true;
            this.ckPeriodOfFuseSupervisionCurrent.Location = new System.Drawing.Point(31, 64);
            this.ckPeriodOfFuseSupervisionCurrent.Name = "ckPeriodOfFuseSupervisionCurrent";
            this.ckPeriodOfFuseSupervisionCurrent.Size = new System.Drawing.Size(213, 18);
            this.ckPeriodOfFuseSupervisionCurrent.TabIndex = 112;
            this.ckPeriodOfFuseSupervisionCurrent.Text = "Period of Fuse supervision Current";
            this.ckPeriodOfFuseSupervisionCurrent.UseVisualStyleBackColor = true;
            // 
            // ckPeriodNumbersOfEnergyDemand
            // 
            this.ckPeriodNumbersOfEnergyDemand.AutoSize = true;
            this.ckPeriodNumbersOfEnergyDemand.Location = new System.Drawing.Point(12, 159);
            this.ckPeriodNumbersOfEnergyDemand.Name = "ckPeriodNumbersOfEnergyDemand";
            this.ckPeriodNumbersOfEnergyDemand.Size = new System.Drawing.Size(213, 18);
            this.ckPeriodNumbersOfEnergyDemand.TabIndex = 111;
            this.ckPeriodNumbersOfEnergyDemand.Text = "Period numbers of energy demand";
            this.ckPeriodNumbersOfEnergyDemand.UseVisualStyleBackColor = true;
            this.ckPeriodNumbersOfEnergyDemand.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(466, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 14);
            this.label1.TabIndex = 110;
            this.label1.Text = "s";
            // 
            // ckPeriodOfDemand
            // 
            this.ckPeriodOfDemand.AutoSize = true;
            this.ckPeriodOfDemand.Location = new System.Drawing.Point(31, 36);
            this.ckPeriodOfDemand.Name = "ckPeriodOfDemand";
            this.ckPeriodOfDemand.Size = new System.Drawing.Size(162, 18);
            this.ckPeriodOfDemand.TabIndex = 109;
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

        /// <summary>
        /// Controls created in InitializeComponent. The loops read them by position, so each
        /// checkbox must stay paired with the value control that its switch case uses.
        /// </summary>
        private CheckBox ckAll;
        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;

        private Button btnWriteMeter;
        private Button btnExportCfg;
        private ComboBox cbPeriodOfFuseSupervisionCurrent;
        private ComboBox cbPeriodOfDemand;
        private NumericUpDown numPeriodNumbersOfFuseSupervisionCurrent;
        private Label label2;
        private NumericUpDown numPeriodNumbersOfEnergyDemand;
        private CheckBox ckPeriodNumbersOfFuseSupervisionCurrent;
        private CheckBox ckPeriodOfFuseSupervisionCurrent;
        private CheckBox ckPeriodNumbersOfEnergyDemand;
        private Label label1;
        private CheckBox ckPeriodOfDemand;

    }
}
