/*
 * Reads, writes and exports upper and lower limits for three phase-current supervision items and
 * ambient temperature, talking DLMS to a meter over a port whose settings come from sys.cfg. Read,
 * write and export share one loop shape: count 0 to 3 picks an item, and unchecked items are
 * skipped. The item's row is fetched from Command_UZ by CmdID, and its dotted OBIS is turned into
 * hex to build the meter command. Read fills the up/down boxes from the reply, write packs the box
 * values and sends them, and export writes the same packed values to a configuration file. All
 * three share the stop flag, database, format and lang fields, and log progress through the owning
 * Main_ZenleTo window.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace ELVERIX.ZenleTo
{
    public partial class RegisterMonitor : Form
    {
        /// <summary>
        /// The owner is kept in main and later cast to Main_ZenleTo for every log line, so m must
        /// be that type. canread and canwrite set only the starting state of the two meter buttons.
        /// </summary>
        public RegisterMonitor(Main_ZenleTo m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        #region 方法

        /// <summary>
        /// Replaces the designer texts with localized ones. The four item labels are keyed by the
        /// same CmdUZ ids the loops query, and these labels are later written to the log and to
        /// exported lines.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("RegisterMonitor");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");
            ckAll.Text = lang.GetLanguage("SelectAll");
            ckPhaseL1Thresholds.Text = lang.GetLanguage("CmdUZ300052");
            ckPhaseL2Thresholds.Text = lang.GetLanguage("CmdUZ300053");
            ckPhaseL3Thresholds.Text = lang.GetLanguage("CmdUZ300054");
            ckAmbientTemperature.Text = lang.GetLanguage("CmdUZ300055");
            lbDown.Text = lang.GetLanguage("DownValue");
            lbUp.Text = lang.GetLanguage("UpValue");
        }
        #endregion

        #region 事件
        /// <summary>
        /// Runs localization when the form loads, so every label and log prefix is translated
        /// before the user can start an exchange.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            btnExportCfg.Text = lang.GetLanguage("Export");
        }
        /// <summary>
        /// Runs one handshake, then one DLMS read for each checked item in a fixed order, and puts
        /// the decoded upper and lower values into that item's boxes.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {

            //读取表计规约格式,通讯参数
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            // These settings are parsed before the try block, so a non-numeric value in sys.cfg
            // throws from Convert while the button is still enabled and before any port is opened.
            cfg.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string COM = cfg.ReadStrValue("COM", "COM", "COM1");
            Int32 BaudRate = Convert.ToInt32(cfg.ReadStrValue("COM", "BaudRate", "1200"));
            Int32 SleepingTime = Convert.ToInt32(cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            Int32 WaittingTime = Convert.ToInt32(cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(cfg.ReadStrValue("Config", "LoopNums", "1"));

            //停止标记
            stop = false;

            //声明通讯规约
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only "True" or "False", in any letter case; any other text
            // throws.
            p.RS485 = Convert.ToBoolean(cfg.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = cfg.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = cfg.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = cfg.ReadStrValue("Config", "MeterAddr", "");
            string Password = cfg.ReadStrValue("Config", "Password", "");
            //打开COM/USB端口
            p.SetCom(COM, BaudRate);
            // Addresses are padded to two characters: "5" becomes "05", "17" stays "17", and an
            // empty MeterAddr becomes "00".
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = Password;
            p.HLSkey = null;
            p.SleeppingTime = SleepingTime;
            p.WaittingTime = WaittingTime;

            // data is reused: the handshake fills it by ref, then each read overwrites it with
            // that item's reply.
            string data = "";
            FormatData fd = new FormatData();
            // The finally block resets the meter and closes the port even on the early returns and
            // on exceptions from decoding or from setting box values.
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //操作日志
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                //初始化
                if (!p.ShakingHand(ref data))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    // On handshake failure the handshake's output text is used as a language key
                    // for the error dialog.
                    dlg.ErrorDlg(lang.GetLanguage(data));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string obis = string.Empty;
                // Order is fixed: 0 is L1, 1 is L2, 2 is L3, 3 is ambient temperature. A continue
                // inside the switch skips straight to the next count.
                for (int count = 0; count < 4; count++)
                {
                    // Pumps pending window messages between meter exchanges so the form keeps
                    // repainting, then leaves if stop is set.
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (count)
                    {
                        case 0:
                            if (!ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            break;
                        case 1:
                            if (!ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            break;
                        case 2:
                            if (!ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            break;
                        case 3:
                            if (!ckAmbientTemperature.Checked) continue;
                            cmdid = 300055;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckAmbientTemperature.Text + "......");
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    // If no command row exists, the item is skipped with no Success or Failure
                    // after its "......" log text.
                    if (dt.Rows.Count == 0) continue;

                    obis = dt.Rows[0]["Obis"].ToString();
                    int CmdID = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());

                    // Turns dotted decimal OBIS into hex, one byte per part: "1.0.99.1.0.255"
                    // becomes "0100630100FF". A part above 255 makes Convert.ToByte throw.
                    string[] str = obis.Split('.');
                    obis = "";
                    for (int i = 0; i < str.Length; i++) obis += Convert.ToByte(str[i]).ToString("X2");
                    // The meter command is ClassID, then the hex OBIS, then Attribute, joined as
                    // the strings stored in the table.
                    string cmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    p.MeterCmd = cmd;
                    data = p.Read();
                    // An empty or null reply counts as a failed read; it is logged and the loop
                    // moves on to the next item.
                    if (data == "" || data == null)   //返回数据为空表示失败
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (count)
                    {
                        case 0:
                            // Overwrites the first two hex characters of the reply with 02, the
                            // DLMS structure tag, before decoding.
                            data = "02" + data.Substring(2);
                            string result = fd.GetDetailData_DLMS(data);
                            // The decoded text is split on ';', with element 0 taken as the upper
                            // limit and element 1 as the lower. A value outside the box range of 0
                            // to 9999 makes the Value setter throw, which ends the whole read.
                            string[] sr = result.Split(';');
                            numPhaseL1Thresholds_down.Value = Convert.ToUInt32(sr[1]);
                            numPhaseL1Thresholds_up.Value = Convert.ToUInt32(sr[0]);
                            break;
                        case 1:
                            data = "02" + data.Substring(2);
                            result = fd.GetDetailData_DLMS(data);
                            sr = result.Split(';');
                            numPhaseL2Thresholds_down.Value = Convert.ToUInt32(sr[1]);
                            numPhaseL2Thresholds_up.Value = Convert.ToUInt32(sr[0]);
                            break;
                        case 2:
                            data = "02" + data.Substring(2);
                            result = fd.GetDetailData_DLMS(data);
                            sr = result.Split(';');
                            numPhaseL3Thresholds_down.Value = Convert.ToUInt32(sr[1]);
                            numPhaseL3Thresholds_up.Value = Convert.ToUInt32(sr[0]);
                            break;
                        case 3:
                            data = "02" + data.Substring(2);
                            result = fd.GetDetailData_DLMS(data);
                            sr = result.Split(';');
                            numAmbientTemperature_down.Value = Convert.ToUInt32(sr[1]);
                            numAmbientTemperature_up.Value = Convert.ToUInt32(sr[0]);
                            break;
                    }
                }
            }
            finally
            {
                //复位等待
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the read handler: one handshake, then for each checked item a DLMS write of its
        /// upper and lower box values, with failures logged per item.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            //读取表计规约格式,通讯参数
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            cfg.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string COM = cfg.ReadStrValue("COM", "COM", "COM1");
            Int32 BaudRate = Convert.ToInt32(cfg.ReadStrValue("COM", "BaudRate", "1200"));
            Int32 SleepingTime = Convert.ToInt32(cfg.ReadStrValue("COM", "SleeppingTime", "200"));
            Int32 WaittingTime = Convert.ToInt32(cfg.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(cfg.ReadStrValue("Config", "LoopNums", "1"));

            //停止标记
            stop = false;

            //声明通讯规约
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(cfg.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = cfg.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = cfg.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = cfg.ReadStrValue("Config", "MeterAddr", "");
            string Password = cfg.ReadStrValue("Config", "Password", "");
            //打开COM/USB端口
            p.SetCom(COM, BaudRate);
            p.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            p.Password = Password;
            p.HLSkey = null;
            p.SleeppingTime = SleepingTime;
            p.WaittingTime = WaittingTime;

            string data = "";
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //操作日志
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                //初始化
                if (!p.ShakingHand(ref data))
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(data));
                    return;
                }
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string sql = string.Empty;
                string obis = string.Empty;
                string value = string.Empty;
                // Same fixed item order as the read loop, so the value built for each count
                // matches the CmdID queried for it.
                for (int count = 0; count < 4; count++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (count)
                    {
                        case 0:
                            if (!ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckPhaseL1Thresholds.Text + "......");
                            // Each limit is sent as tag 06, the DLMS double-long-unsigned type,
                            // plus eight hex digits, with upper first and '&' between them. For up
                            // = 50 and down = 0 this gives "0600000032&0600000000".
                            value = "06" + Convert.ToUInt32(numPhaseL1Thresholds_up.Value).ToString("X8") + "&06" + Convert.ToUInt32(numPhaseL1Thresholds_down.Value).ToString("X8");
                            break;
                        case 1:
                            if (!ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckPhaseL2Thresholds.Text + "......");
                            value = "06" + Convert.ToUInt32(numPhaseL2Thresholds_up.Value).ToString("X8") + "&06" + Convert.ToUInt32(numPhaseL2Thresholds_down.Value).ToString("X8");
                            break;
                        case 2:
                            if (!ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckPhaseL3Thresholds.Text + "......");
                            value = "06" + Convert.ToUInt32(numPhaseL3Thresholds_up.Value).ToString("X8") + "&06" + Convert.ToUInt32(numPhaseL3Thresholds_down.Value).ToString("X8");
                            break;
                        case 3:
                            if (!ckAmbientTemperature.Checked) continue;
                            cmdid = 300055;
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, ckAmbientTemperature.Text + "......");
                            value = "06" + Convert.ToUInt32(numAmbientTemperature_up.Value).ToString("X8") + "&06" + Convert.ToUInt32(numAmbientTemperature_down.Value).ToString("X8");
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;

                    // DataType from the command row tells PackDlmsFormatData how to wrap the
                    // joined value string.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    obis = dt.Rows[0]["Obis"].ToString();
                    string[] str = obis.Split('.');
                    obis = "";
                    for (int i = 0; i < str.Length; i++) obis += Convert.ToByte(str[i]).ToString("X2");
                    string cmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();

                    // Write_YN from the same row sets WriteOrAction before the command and data
                    // are assigned.
                    p.WriteOrAction = Convert.ToInt16((dt.Rows[0]["Write_YN"].ToString()));
                    p.MeterCmd = cmd;
                    p.WriteData = format.PackDlmsFormatData(value, dataType);

                    // A failed write is logged and the loop moves on to the next item with no
                    // retry; earlier successful writes stay on the meter.
                    bool isSuccess = p.Write();
                    if (!isSuccess)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                //复位等待
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Builds the same per-item commands and packed values as the write handler, but with no
        /// meter contact, and saves them as lines through CfgFile.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                System.Collections.ArrayList buff = new System.Collections.ArrayList();
                string sql = string.Empty;
                string cmd = string.Empty;
                string value = string.Empty;
                // The first line is "#" followed by the localized window title.
                buff.Add("#" + this.Text);
                string para = "";
                // The stop flag is read here as well, so an export can end early the same way a
                // meter exchange can.
                for (int count = 0; count < 4; count++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (count)
                    {
                        case 0:
                            if (!ckPhaseL1Thresholds.Checked) continue;
                            cmdid = 300052;
                            value = "06" + Convert.ToUInt32(numPhaseL1Thresholds_up.Value).ToString("X8") + "&06" + Convert.ToUInt32(numPhaseL1Thresholds_down.Value).ToString("X8");
                            para = ckPhaseL1Thresholds.Text;
                            break;
                        case 1:
                            if (!ckPhaseL2Thresholds.Checked) continue;
                            cmdid = 300053;
                            value = "06" + Convert.ToUInt32(numPhaseL2Thresholds_up.Value).ToString("X8") + "&06" + Convert.ToUInt32(numPhaseL2Thresholds_down.Value).ToString("X8");
                            para = ckPhaseL2Thresholds.Text;
                            break;
                        case 2:
                            if (!ckPhaseL3Thresholds.Checked) continue;
                            cmdid = 300054;
                            value = "06" + Convert.ToUInt32(numPhaseL3Thresholds_up.Value).ToString("X8") + "&06" + Convert.ToUInt32(numPhaseL3Thresholds_down.Value).ToString("X8");
                            para = ckPhaseL3Thresholds.Text;
                            break;
                        case 3:
                            if (!ckAmbientTemperature.Checked) continue;
                            cmdid = 300055;
                            value = "06" + Convert.ToUInt32(numAmbientTemperature_up.Value).ToString("X8") + "&06" + Convert.ToUInt32(numAmbientTemperature_down.Value).ToString("X8");
                            para = ckAmbientTemperature.Text;
                            break;
                    }
                    sql = "Select * From Command_UZ Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0) continue;
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string ob = dt.Rows[0]["Obis"].ToString();
                    string[] str = ob.Split('.');
                    ob = "";
                    for (int i = 0; i < str.Length; i++) ob += Convert.ToByte(str[i]).ToString("X2");
                    cmd = dt.Rows[0]["ClassID"].ToString() + ob + dt.Rows[0]["Attribute"].ToString();
                    int Wy = Convert.ToInt16((dt.Rows[0]["Write_YN"].ToString()));
                    // value is replaced by its packed DLMS form, so the exported text matches what
                    // the write handler would send.
                    value = format.PackDlmsFormatData(value, dataType);

                    // Each item becomes one line of the form "#*" + command + "*" + packed value +
                    // "*" + item label + "*" + Write_YN value, separated by '*'.
                    buff.Add("#*" + cmd + "*" + value + "*" + para + "*" + Wy);
                }

                // Only items that were checked and had a command row reach buff; the header line
                // is saved even when no item qualifies.
                CfgFile cf = new CfgFile();
                cf.Save(buff);

            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the state of ckAll to every visible check box in the group, so the hidden phase
        /// boxes keep their state. ckAll sits in the same group, but setting it to its current
        /// value raises no new CheckedChanged, so this does not loop.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox chkBox = c as CheckBox;
                if (chkBox != null && chkBox.Visible) chkBox.Checked = ckAll.Checked;
            }
        }
        #endregion
    }
}
