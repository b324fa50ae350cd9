/*
 * Clears selected logs and profiles in a meter. Each position in the checked list is tied by index
 * to an entry in clearObisList, because the Load handler builds exactly one list item per entry.
 * The Write handler reads connection and meter settings from sys.cfg, opens a DLMS session and
 * sends one command per checked item, logging each result to the owning Main_BELLAFEN window. The
 * Export handler builds the same command strings without touching the meter and hands them to
 * CfgFile.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX.BELLAFEN
{
    public partial class ClearData : Form
    {
        /// <summary>
        /// Held as Form but always cast to Main_BELLAFEN for logging, which works because the
        /// constructor only accepts that type.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked between items so the write loop can return early when it is true; the Write
        /// handler sets it back to false at the start of each run.
        /// </summary>
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private string _metertype = "";
        /// <summary>
        /// Index i here must match item i of listClearItems, so any reordering or insertion must be
        /// made in both places and in the ClearData1..N language keys. The entry 1.0.130.130.0.254
        /// gets a different command in both the Write and Export handlers.
        /// </summary>
        private string[] clearObisList = new string[]{"0.0.99.98.0.255",
                                                     "0.0.99.98.1.255",
                                                     "0.0.99.98.2.255",
                                                     "0.0.99.98.3.255",
                                                     "0.0.99.98.4.255",
                                                     "0.0.99.98.5.255",
                                                     "0.0.99.98.6.255",
                                                     "0.0.99.98.7.255",
                                                     "0.0.99.98.13.255",
                                                     "0.0.99.98.8.255",
                                                     "0.0.99.98.9.255",
                                                     "1.0.94.7.6.255",
                                                     "0.0.99.98.12.255",
                                                     "1.0.99.1.0.255",
                                                     "1.0.98.2.0.255",
                                                     "1.0.98.1.0.255",
                                                     "1.0.94.7.7.255",
                                                     "1.0.130.130.0.254",
                                                     "0.0.98.2.128.255",
                                                    };

        public ClearData(Main_BELLAFEN m, bool canwrite)
        {
            InitializeComponent();
            main = m;
            // canwrite only sets the Write button's starting state.
            btnWriteMeter.Enabled = canwrite;
        }

        private void GetLocalLanguage()
        {
            // Replaces the designer's fixed captions with text from the language table.
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnExportCfg.Text = lang.GetLanguage("Export");
            this.Text = lang.GetLanguage("ClearData");
            ckAll.Text = lang.GetLanguage("SelectAll");
        }

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            // Discards the designer's item list so the item count always equals
            // clearObisList.Length; for example, i = 0 loads the text for key "ClearData1".
            listClearItems.Items.Clear();
            for (int i = 0; i < clearObisList.Length; i++)
            {
                listClearItems.Items.Add(lang.GetLanguage("ClearData" + (i + 1).ToString()));
            }
        }

        /// <summary>
        /// Items are written one at a time after a single handshake.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)//写入数据
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Missing settings fall back to COM1, 1200 baud, 200 ms sleep and 1500 ms wait; a
            // non-numeric value makes Convert throw before the port is touched.
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int Baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));  //RS485 or RS232
            string MeterID = ini.ReadStrValue("Config", "MeterNo", "");
            string SetAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            p.SetCom(COM, Baudrate);
            // Both addresses are left-padded to two characters, so "17" stays "17", "5" becomes
            // "05" and an empty MeterAddr becomes "00".
            p.SetPara(SetAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterID);
            p.Password = password;
            p.HLSkey = null;
            p.SleeppingTime = SleepTime;
            p.WaittingTime = WaitTime;
            string retstring = "";
            FormatData format = new FormatData();
            try
            {
                // The wait cursor and the disabled button are both restored in the finally block,
                // whatever path the method takes out.
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error is logged and shown, and the method returns; the
                // finally block still resets the meter and closes the port.
                if (!p.ShakingHand(ref retstring))
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retstring));
                    return;
                }
                else
                {
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string GroupData = string.Empty;
                string Data = string.Empty;
                string commString = string.Empty;
                for (int i = 0; i < listClearItems.Items.Count; i++)
                {
                    // Lets the form repaint and process input between commands so the log updates
                    // while the loop runs.
                    Application.DoEvents();
                    if (stop) return;
                    if (!listClearItems.GetItemChecked(i)) continue;
                    ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, listClearItems.GetItemText(listClearItems.Items[i]) + "......");
                    // This entry is sent with WriteOrAction 1, the command string "0001" + OBIS
                    // hex + "0200" and the data "1100"; every other entry uses WriteOrAction 2,
                    // "0007" + OBIS hex + "0100" and the data "0F00".
                    if (clearObisList[i] == "1.0.130.130.0.254")//清能质量曲线
                    {
                        Data = "0001" + format.OBISToString(clearObisList[i]) + "0200";
                        p.WriteOrAction = 1;
                        p.MeterCmd = Data;
                        p.WriteData = "1100";
                    }
                    else
                    {
                        Data = "0007" + format.OBISToString(clearObisList[i]) + "0100";
                        p.WriteOrAction = 2;
                        p.MeterCmd = Data;
                        p.WriteData = "0F00";
                    }
                    // A failed item is only logged, and the loop goes on to the next checked item.
                    if (!p.Write())
                    {
                        ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    }
                    else ((Main_BELLAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
            }
            finally
            {                
                // Runs after success, a failed handshake, an early stop or an exception alike.
                p.ResetMeter();
                p.CloseCom();
                this.btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the same commands as the Write handler from the checked items and saves them as a
        /// configuration file without opening the port.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)//导出配置文件
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList lines = new ArrayList();

                string commName = string.Empty;
                string data = string.Empty;
                string commString = string.Empty;

                // The first line holds the current window title, which is the translated caption
                // after Load.
                lines.Add("#" + this.Text);

                for (int i = 0; i < listClearItems.Items.Count; i++)
                {
                    Application.DoEvents();
                    if (!listClearItems.GetItemChecked(i)) continue;
                    if (clearObisList[i] == "1.0.130.130.0.254")//清能质量曲线
                    {
                        data = "0001" + format.OBISToString(clearObisList[i]) + "0200";
                        commString = "1100";
                        commName = listClearItems.GetItemText(listClearItems.Items[i]);
                        // Each line has the form "#*command*data*name*mode", where mode is the
                        // WriteOrAction value the Write handler would use, 1 here and 2 below.
                        lines.Add("#*" + data + "*" + commString + "*" + commName + "*" + 1);
                    }
                    else
                    {
                        data = "0007" + format.OBISToString(clearObisList[i]) + "0100";
                        commString = "0F00";
                        commName = listClearItems.GetItemText(listClearItems.Items[i]);
                        lines.Add("#*" + data + "*" + commString + "*" + commName + "*" + 2);
                    }
                }

                CfgFile myCfg = new CfgFile();
                // Lines are written only after every checked item has been collected; with nothing
                // checked, the list holds only the title line.
                myCfg.Save(lines);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Sets every item to match the box, so unchecking it also clears items that were checked
        /// one by one.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            if (ckAll.Checked)
            {
                for (int i = 0; i < listClearItems.Items.Count; i++)
                {
                    listClearItems.SetItemCheckState(i, CheckState.Checked);
                }
            }
            else
            {
                for (int i = 0; i < listClearItems.Items.Count; i++)
                {
                    listClearItems.SetItemCheckState(i, CheckState.Unchecked);
                }
            }
        }
    }
}
