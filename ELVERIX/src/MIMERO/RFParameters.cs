/*
 * Reads and writes RF-module parameters on a meter over a serial DLMS link, one checkbox and
 * textbox pair per parameter. Each parameter has a numeric command id from 500000 to 500032, which
 * names its fields (ck plus id, txt plus id) and selects a row of the Command_UZ table holding its
 * ClassID, OBIS code, attribute and data type. Both button handlers read port and address settings
 * from sys.cfg, configure a Protocol, handshake, then walk the ticked ids, logging every step to
 * the owning main form. Reading decodes each reply into its textbox, and writing packs each
 * textbox value and sends it. Both handlers reset and close the link in a finally block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ELVERIX.MIMERO
{
    public partial class RFParameters : Form
    {
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked between parameters in both loops, and reset to false at the start of each
        /// handler; returning on it still runs the finally block that closes the port.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Every parameter lookup goes through this instance, one SELECT per ticked command id.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// canread and canwrite only set the initial Enabled state of the two buttons, so a
        /// disabled button can never raise its click handler.
        /// </summary>
        public RFParameters(Main_MIMERO m,bool canread,bool canwrite)
        {
            InitializeComponent();
            // The designer declares main as a plain Form, so every log call casts it back to
            // Main_MIMERO; passing any other form type would make those casts throw.
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the fixed designer captions on the two buttons with text looked up by key in
        /// the current language.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");   
        }
        /// <summary>
        /// Set from the Config/MeterKind entry of sys.cfg when the form loads.
        /// </summary>
        string _metertype = "";
        /// <summary>
        /// Wired to the form's Load event in the designer, so translation and the config read
        /// happen once, before the user can click anything.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles inif = new IniFiles.IniFiles(); ;
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = inif.ReadStrValue("Config", "MeterKind", "");
            this.btnExportCfg.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Finds the checkbox field by building its name from the id, e.g. 500012 becomes
        /// "ck500012". GetField returns null for a name with no matching private instance field, so
        /// GetValue would then throw; every id from 500000 to 500032 has a declared field.
        /// </summary>
        private CheckBox GetCheckBox(int cmdid)
        {
            return this.GetType().GetField("ck" + cmdid, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this) as CheckBox;
        }

        /// <summary>
        /// Same name-based reflection lookup as GetCheckBox, but for the "txt" field holding the
        /// parameter's value.
        /// </summary>
        private TextBox GetTextBox(int cmdid)
        {
            return this.GetType().GetField("txt" + cmdid, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this) as TextBox;
        }

        /// <summary>
        /// Turns a dotted decimal OBIS string into concatenated two-digit uppercase hex, e.g.
        /// "1.0.96.1.0.255" becomes "01"+"00"+"60"+"01"+"00"+"FF" = "0100600100FF". A part that is
        /// not a number, or is above 255, makes Convert.ToByte throw.
        /// </summary>
        private string GetObisHex(string obis)
        {
            string[] obisarr = obis.Split('.');
            string result = "";
            for (int j = 0; j < obisarr.Length; j++)
                result += Convert.ToByte(obisarr[j]).ToString("X2");
            return result;
        }

        /// <summary>
        /// 抄表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Each click reads sys.cfg again, so edits to the file take effect on the next read
            // without reopening the form.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = inif.ReadStrValue("COM", "COM", "COM1");//获取串口号
            // Convert.ToInt32 throws if the stored value isn't numeric; the defaults only apply
            // when the key is absent.
            int baudrate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));//获取波特率
            int sleeptime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));//获取SleepingTime
            int waitattime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));//获取WaitttingTime
            uint loopnum = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));//获取执行循环次数
            stop = false;
            //发送操作命令          
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string password = inif.ReadStrValue("Config", "MeterNo", "");
            string SourceAddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string DesAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            p.SetCom(com, baudrate);
            // PadLeft makes both addresses at least two characters, e.g. "5" becomes "05" and a
            // missing MeterAddr becomes "00"; longer values are left unchanged.
            p.SetPara(SourceAddr.PadLeft(2, '0'), DesAddr.PadLeft(2, '0'), password);
            p.Password = inif.ReadStrValue("Config", "Password", "");
            p.HLSkey = null;
            p.SleeppingTime = sleeptime;
            p.WaittingTime = waitattime;
            string errinfo = "";

            // Everything after the port is configured sits inside try, so the finally block resets
            // the meter, closes the port and restores the cursor and button on every exit:
            // handshake failure, stop, exceptions, or normal completion.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Nothing is read unless the handshake succeeds; on failure the error goes both to
                // the log and to a dialog, then the return still passes through finally.
                if (!p.ShakingHand(ref errinfo))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                        lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string meterecode = string.Empty;

                // Covers all 33 ids from 500000 through 500032 in ascending order, so the readings
                // appear in the log in the same top-to-bottom order as on the form.
                for (int i = 500000; i < 500033; i++)
                {
                    // Pumps pending window messages between meter exchanges, keeping the form
                    // responsive during a long read and letting the stop flag be seen.
                    Application.DoEvents();
                    if (stop) return;

                    CheckBox c = GetCheckBox(i);
                    if (c.Checked == false) continue;//打钩
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, c.Text + "......");

                    #region 获取命令
                    meterecode = "Select * From Command_UZ Where CmdID={0}";
                    meterecode = string.Format(meterecode, i);
                    DataTable dt = database.GetTable(meterecode);
                    // A command id with no Command_UZ row is skipped without a log result, leaving
                    // its "......" line unfinished. Only the first row is used when there are
                    // several.
                    if (dt.Rows.Count <= 0) continue;
                    string strdata = "";

                    string obis = GetObisHex(dt.Rows[0]["Obis"].ToString());
                    // The request is the ClassID text, the OBIS hex and the Attribute text joined
                    // as one string, e.g. ClassID "1", OBIS "0100600100FF", attribute "2" give
                    // "10100600100FF2".
                    p.MeterCmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    strdata = p.Read();

                    // A null or empty reply counts as a failure for this parameter only; its
                    // textbox keeps its previous text and the loop moves on.
                    if (strdata == "" || strdata == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                           lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                        continue;
                    }

                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    #region 界面显示
                    // Each case writes the decoded reply to the textbox matching the id, the same
                    // box GetTextBox(i) would return.
                    switch (i)
                    {
                        case 500000:
                            txt500000.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500001:
                            txt500001.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500002:
                            txt500002.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500003:
                            txt500003.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500004:
                            txt500004.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500005:
                            txt500005.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500006:
                            txt500006.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500007:
                            txt500007.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500008:
                            txt500008.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500009:
                            txt500009.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500010:
                            txt500010.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500011:
                            txt500011.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500012:
                            txt500012.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500013:
                            txt500013.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500014:
                            txt500014.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500015:
                            txt500015.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500016:
                            txt500016.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500017:
                            txt500017.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500018:
                            txt500018.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500019:
                            txt500019.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500020:
                            txt500020.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500021:
                            txt500021.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500022:
                            txt500022.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500023:
                            txt500023.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500024:
                            txt500024.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500025:
                            txt500025.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500026:
                            txt500026.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500027:
                            txt500027.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500028:
                            txt500028.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500029:
                            txt500029.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500030:
                            txt500030.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500031:
                            txt500031.Text = format.GetDetailData_DLMS(strdata);
                            break;
                        case 500032:
                            txt500032.Text = format.GetDetailData_DLMS(strdata);
                            break;
                    }
                    #endregion
                    #endregion
                }
            }
            finally
            {
                // Runs even when the handshake failed, so ResetMeter and CloseCom are also called
                // on a link that never finished opening.
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 编程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {

            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = inif.ReadStrValue("COM", "COM", "COM1");//获取串口号
            int baudrate = Convert.ToInt32(inif.ReadStrValue("COM", "BaudRate", "1200"));//获取波特率
            int sleeptime = Convert.ToInt32(inif.ReadStrValue("COM", "SleeppingTime", "200"));//获取SleepingTime
            int waitattime = Convert.ToInt32(inif.ReadStrValue("COM", "WaittingTime", "1500"));//获取WaitttingTime
            uint loopnum = Convert.ToUInt32(inif.ReadStrValue("Config", "LoopNums", "1"));//获取执行循环次数
            stop = false;
            //发送操作命令          
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(inif.ReadStrValue("COM", "RS485", "False"));
            string password = inif.ReadStrValue("Config", "MeterNo", "");
            string SourceAddr = inif.ReadStrValue("Config", "PriAddr", "17");
            string DesAddr = inif.ReadStrValue("Config", "MeterAddr", "");
            p.SetCom(com, baudrate);
            p.SetPara(SourceAddr.PadLeft(2, '0'), DesAddr.PadLeft(2, '0'), password);
            p.Password = inif.ReadStrValue("Config", "Password", "");
            p.HLSkey = null;
            p.SleeppingTime = sleeptime;
            p.WaittingTime = waitattime;
            string errinfo = "";

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref errinfo))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                        lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string meterecode = string.Empty;
                // Only these ids can be written; they are exactly the parameters whose textboxes
                // the designer leaves editable. Ticked read-only parameters are passed over
                // without a log line.
                int[] writeids = { 500003, 500007, 500008, 500009, 500010, 500011, 500012, 500014,
                                   500016, 500017, 500018, 500029, 500030, 500031, 500032 };

                foreach (int i in writeids)
                {
                    Application.DoEvents();
                    if (stop) return;

                    CheckBox c = GetCheckBox(i);
                    if (c.Checked == false) continue;//打钩       
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, c.Text + "......");
                    // The value sent is whatever text the box holds now, whether typed by the user
                    // or left there by an earlier read.
                    TextBox t = GetTextBox(i);
                    string txtval = t.Text;

                    #region 获取命令
                    meterecode = "Select * From Command_UZ Where CmdID={0}";
                    meterecode = string.Format(meterecode, i);
                    DataTable dt = database.GetTable(meterecode);
                    if (dt.Rows.Count <= 0) continue;

                    // DataType tells PackDlmsFormatData how to encode the text; Convert.ToInt16
                    // throws on a non-numeric column value, which ends the whole run through
                    // finally.
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    string obis = GetObisHex(dt.Rows[0]["Obis"].ToString());
                    // Taken per row from Write_YN, so each parameter carries its own
                    // write-or-action setting into the Protocol before Write is called.
                    p.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = dt.Rows[0]["ClassID"].ToString() + obis + dt.Rows[0]["Attribute"].ToString();
                    p.WriteData = format.PackDlmsFormatData(txtval, datatype);
                    bool writedata = p.Write();
                    // A failed write is logged and the loop goes on to the next ticked parameter,
                    // so one rejected value does not block the others.
                    if (!writedata)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +
                           lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #endregion
                }
            }
            finally
            {
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Copies the "Select all" state to each visible checkbox directly inside panel1, including
        /// ckAll itself. That assignment changes nothing, so it does not raise the event again. The
        /// buttons sit inside panel2 and are not enumerated.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            //全选
            foreach (Control c in this.panel1.Controls)
            {
                CheckBox cb = c as CheckBox;
                if (cb != null && cb.Visible)
                    cb.Checked = this.ckAll.Checked;
            }
        }
    }
}
