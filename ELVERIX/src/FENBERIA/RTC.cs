/*
 * Runs a meter clock settings form: it shows the PC clock, reads clock, time zone, local date and
 * time, clock base, clock status and daylight-saving values from a meter over a serial DLMS
 * connection, writes chosen values back, and exports chosen values to a configuration file. Read,
 * write and export each walk a fixed sequence of steps gated by check boxes; each step picks a
 * command ID, looks up its Obis, ClassID and Attribute in the Command_UZ table and joins them into
 * a meter command string. Read and write share the busy and stop flags, and each resets the meter
 * and closes the port in a finally block. GetLocalLanguage rebuilds several combo boxes so that
 * their 'not specified' and last-day items sit at fixed indices, which the encoding and decoding
 * code relies on, so RTC_Load must run before any read, write or export.
 */
using System;
using IniFiles;
using Database;
using Protocol;

using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace ELVERIX.FENBERIA
{
    public partial class RTC : Form
    {
        /// <summary>
        /// Read and write log their progress here: each step logs its name followed by '......',
        /// then 'Success' in black or 'Failure' with the protocol's error text in red.
        /// </summary>
        private Form main;//主窗体
        /// <summary>
        /// Checked by the read, write and export loops right after Application.DoEvents; when true
        /// the loop returns early, and read and write still run their finally cleanup. Read and
        /// write reset it to false before they start.
        /// </summary>
        private Boolean stop = false;   //stop the progress
        /// <summary>
        /// Re-entry guard for read and write. Their loops call Application.DoEvents, which can
        /// dispatch another button click while a transfer is still running; with this flag set,
        /// that second click returns at once. It is cleared in the finally block.
        /// </summary>
        private Boolean busy = false;
        /// <summary>
        /// Translation lookup for every caption, log message, combo item and weekday name; keys
        /// such as Week1 to Week7 and ClockBase0 to ClockBase5 must match the ones used when
        /// decoding meter replies.
        /// </summary>
        private Language lang = new Language();    //language instance
        private FormatData format = new FormatData();   //formatdata instance
        /// <summary>
        /// Source of the Command_UZ rows that map each command ID to its Obis, ClassID, Attribute,
        /// DataType and Write_YN columns.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);    //database instance
        /// <summary>
        /// Filled from the Config section of sys.cfg when the form loads.
        /// </summary>
        private String MeterKind = "";        //meter type
        /// <summary>
        /// Shows the error dialog when the handshake with the meter fails.
        /// </summary>
        MyDlg dlg = new MyDlg();
      
        /// <summary>
        /// canread and canwrite only set the buttons' Enabled state. m is kept as main and cast
        /// back to Main_FENBERIA to write the log.
        /// </summary>
        public RTC(Main_FENBERIA m,Boolean canread,Boolean canwrite)
        {
            // The designer controls must exist before the button states below are set.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// initialize timer
        /// </summary>
        private void InitTimer()
        {
            // Fills the box at once, so it is not blank until the first tick. The
            // backslash-escaped slashes are literal, so the separator stays '/' whatever the
            // culture's date separator is.
            txtSystem.Text = System.DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");   
            // A Windows Forms timer raises Tick on the UI thread every 1000 ms, so the handler can
            // update the text boxes directly.
            Timer timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(TimerDateTimeTick);
            timer.Start();     
        }
        /// <summary>
        /// datetime timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimerDateTimeTick(object sender, EventArgs e)
        {
            txtSystem.Text = System.DateTime.Now.ToString("dd\\/MM\\/yyyy HH:mm:ss");
            // DayOfWeek counts Sunday as 0 and Monday as 1. Replacing '0' with '7' yields keys
            // Week1 (Monday) to Week7 (Sunday), the numbering the week lists and the encoded meter
            // date use. Example: Sunday gives '0', which becomes '7' and looks up Week7; Wednesday
            // gives '3'.
            string wk = ((int)System.DateTime.Now.DayOfWeek).ToString("D").Replace('0','7');
            txtPCWeek.Text = lang.GetLanguage("Week"+wk);
        }
        /// <summary>
        /// Runs once when the form is shown, and the order matters. The language pass rebuilds the
        /// combo lists and selects their defaults before anything reads their indices. The clock
        /// base list is filled here with translated names, which are the same strings GetClockBase
        /// returns.
        /// </summary>
        private void RTC_Load(object sender, EventArgs e)
        {
            //datetime timer
            InitTimer();     
            //language translator
            GetLocalLanguage();
            // sys.cfg beside the executable also holds the connection and meter settings that read
            // and write load.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            btnExportCfg.Text = lang.GetLanguage("Export");
            //init the custom datetimepicker
            dtCustClock_Leave(sender, e);
            // Six translated names, ClockBase0 to ClockBase5, so that each item's index equals its
            // clock base code: write sends SelectedIndex as the value, and read finds the item by
            // the name GetClockBase returns for the code.
            for (int i = 0; i < 6; i++)
                cbClockBase.Items.Add(lang.GetLanguage("ClockBase" + i.ToString()));
            // Code 1 is selected until a meter value is read.
            cbClockBase.SelectedIndex = 1;
        }
        /// <summary>
        /// changes the language
        /// </summary>
        private void GetLocalLanguage()
        {
            // Replaces the designer captions with translated ones. The combo rebuilds below keep a
            // layout that read, write and export depend on: year has 2 items with 'not specified'
            // at index 1, month has 13 with it at 12, day has 31 with second-last day at 28, last
            // day at 29 and 'not specified' at 30, and week has 8 with 'not specified' at 7.
            this.Text = lang.GetLanguage("RTC");                //日期时钟
            btnReadMeter.Text = lang.GetLanguage("Read");         //抄表
            btnWriteMeter.Text = lang.GetLanguage("Write");        //编程
            btnExportCfg.Text = lang.GetLanguage("Export");        //导出配置     
            ckAll.Text = lang.GetLanguage("SelectAll");        //全选
            rbSystem.Text = lang.GetLanguage("SystemClock");    //计算机时钟
            rbCustom.Text = lang.GetLanguage("CustomClock");    //自定义时钟
            lbYear.Text = lang.GetLanguage("Year");            //年
            lbMonth.Text = lang.GetLanguage("Month");          //月
            lbDay.Text = lang.GetLanguage("Day");           //日
            lbWeek.Text = lang.GetLanguage("Week");            //周
            lbTime.Text = lang.GetLanguage("Time");            //时
            //cbBeginYear
            cbBeginYear.Items.Remove(cbBeginYear.Items[cbBeginYear.Items.Count - 1]);
            // Removing and re-adding the last item swaps the designer's English 'not specified'
            // for the translated text while keeping its index, so the year list stays '2012' at 0
            // and 'not specified' at 1.
            cbBeginYear.Items.Insert(cbBeginYear.Items.Count, lang.GetLanguage("NotSpecified"));
            //cbBeginMonth
            cbBeginMonth.Items.Remove(cbBeginMonth.Items[cbBeginMonth.Items.Count - 1]);
            cbBeginMonth.Items.Insert(cbBeginMonth.Items.Count, lang.GetLanguage("NotSpecified"));
            //cbBeginDay
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count-1]);
            // Three removals from the end strip the two last-day entries and 'not specified',
            // leaving days 1 to 28 at indices 0 to 27; the three inserts put the translated
            // entries back in the same order.
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count-1]);
            cbBeginDay.Items.Remove(cbBeginDay.Items[cbBeginDay.Items.Count - 1]);
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("Last2Day"));
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("LastDay"));
            cbBeginDay.Items.Insert(cbBeginDay.Items.Count, lang.GetLanguage("NotSpecified"));
            //cbBeginWeek
            cbBeginWeek.Items.Clear();
            // Cleared and rebuilt so that index 0 is Week1 (Monday) through index 6 Week7
            // (Sunday); write sends index + 1, and read selects weekday - 1.
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week1"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week2"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week3"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week4"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week5"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week6"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("Week7"));
            cbBeginWeek.Items.Insert(cbBeginWeek.Items.Count, lang.GetLanguage("NotSpecified"));

            //cbEndYear
            cbEndYear.Items.Remove(cbEndYear.Items[cbEndYear.Items.Count - 1]);
            // The end lists get the same layout as the begin lists, since read, write and export
            // index both sets the same way.
            cbEndYear.Items.Insert(cbEndYear.Items.Count, lang.GetLanguage("NotSpecified"));
            //cbEndMonth
            cbEndMonth.Items.Remove(cbEndMonth.Items[cbEndMonth.Items.Count - 1]);
            cbEndMonth.Items.Insert(cbEndMonth.Items.Count, lang.GetLanguage("NotSpecified"));
            //cbEndDay
            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count-1]);
            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count-1]);
            cbEndDay.Items.Remove(cbEndDay.Items[cbEndDay.Items.Count-1]);
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("Last2Day"));
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("LastDay"));
            cbEndDay.Items.Insert(cbEndDay.Items.Count, lang.GetLanguage("NotSpecified"));
            //cbEndWeek
            cbEndWeek.Items.Clear();
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week1"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week2"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week3"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week4"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week5"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week6"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("Week7"));
            cbEndWeek.Items.Insert(cbEndWeek.Items.Count, lang.GetLanguage("NotSpecified"));

            lbBegin.Text = lang.GetLanguage("BeginTime");      //开始时间
            lbEnd.Text = lang.GetLanguage("EndTime");          //结束时间

            btnImport.Text = lang.GetLanguage("Import");       //导入
            btnSave.Text = lang.GetLanguage("Save");           //保存

            // These check boxes take CmdUZ caption keys whose numbers match the command IDs they
            // gate in read and write, such as 110001 for the time zone and 110020 for the clock
            // adjustment.
            ckTimeZone.Text = lang.GetLanguage("CmdUZ110001");
            ckLocalDate.Text = lang.GetLanguage("CmdUZ110008");
            ckLocalTime.Text = lang.GetLanguage("CmdUZ110009");
            ckClockBase.Text = lang.GetLanguage("CmdUZ110007");
            ckClockStatus.Text = lang.GetLanguage("CmdUZ110002");
            // Eight items in bit order: item i shows bit i of the clock status byte, least
            // significant first, as the read handler decodes it.
            listClockStatus.Items.Clear();
            for (int i = 0; i < 8; i++)
            {
                listClockStatus.Items.Add(lang.GetLanguage("ClockStatus" + (i + 1).ToString()));
            }
            ckClockAdjustment.Text = lang.GetLanguage("CmdUZ110020");
            ckClock.Text = lang.GetLanguage("Clock");              //时钟
            ckDaylightSaving.Text = lang.GetLanguage("DaylightSaving");//夏令时
            label2.Text = lang.GetLanguage("Deviation");
            label3.Text = lang.GetLanguage("Enable");
            // Index 0 is the disable entry and index 1 the enable entry; write sends the index and
            // read selects the value received, so this order must stay.
            cbEnable.Items.Clear();
            cbEnable.Items.Add(lang.GetLanguage("Disnable"));
            cbEnable.Items.Add(lang.GetLanguage("Enable"));
            // Both year boxes start on 'not specified' at index 1, which write and export encode
            // as FFFF.
            cbBeginYear.SelectedIndex = 1;
            cbEndYear.SelectedIndex = 1;
            label4.Text = lang.GetLanguage("unit_s");//秒
            label5.Text = lang.GetLanguage("unit_min.");
            label1.Text = lang.GetLanguage("unit_min.");
        }

        /// <summary>
        /// day change
        /// </summary>
        private void cbDay_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// week change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// check all items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the master box to every item box, on both checking and unchecking. The
            // daylight-saving box alone gates all four daylight-saving steps in read, write and
            // export. Ticking an item box by hand does not change the master box.
            ckClock.Checked = ckAll.Checked;
            ckDaylightSaving.Checked = ckAll.Checked;
            ckTimeZone.Checked = ckAll.Checked;
            ckClockStatus.Checked = ckAll.Checked;
            ckLocalDate.Checked = ckAll.Checked;
            ckLocalTime.Checked = ckAll.Checked;
            ckClockBase.Checked = ckAll.Checked;
            ckClockAdjustment.Checked = ckAll.Checked;
        }
        /// <summary>
        /// Turns a decoded clock base code into the item text used in cbClockBase, so that read can
        /// select by IndexOf. Codes 0 to 5 give the translated names RTC_Load added; any other byte
        /// gives 'Unknow' and ':' plus the code, which matches no item, so IndexOf returns -1 and
        /// the selection is cleared. Convert.ToByte throws on text that is not a number from 0 to
        /// 255.
        /// </summary>
        private string GetClockBase(string v)
        {
            string retStr="";
            switch (Convert.ToByte(v))
            {
                case 0: retStr = lang.GetLanguage("ClockBase0"); break;
                case 1: retStr = lang.GetLanguage("ClockBase1"); break;
                case 2: retStr = lang.GetLanguage("ClockBase2"); break;
                case 3: retStr = lang.GetLanguage("ClockBase3"); break;
                case 4: retStr = lang.GetLanguage("ClockBase4"); break;
                case 5: retStr = lang.GetLanguage("ClockBase5"); break;
                default: retStr = lang.GetLanguage("Unknow")+":"+v.ToString(); break;
            }
            return retStr;
        }
        /// <summary>
        /// read meter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Returns at once while a read or write is still running; see busy.
            if (busy) return;
            //读取参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Connection settings are read from the COM section of sys.cfg on each click, with
            // defaults of COM1, 1200 baud, 200 ms sleep and 1500 ms wait when a key is absent. A
            // value that is not numeric throws here, before busy is set.
            String strCom = ini.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared so that a stop request left from an earlier run does not end this one.
            stop = false;
            //连接测试
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            String meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            String priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            String meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            String password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, iBaudRate);
            // Addresses are left-padded to two characters, so '5' becomes '05'; the default
            // primary address '17' passes unchanged.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;

            String retData = "", value;
            String meterCmd, diCmd;

            FormatData fd = new FormatData();
            try
            {
                // busy is set inside the try, so the finally block clears it on every path out of
                // the loop.
                busy = true;
                Cursor = Cursors.WaitCursor;
                (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error is logged in red, retData is translated for the
                // dialog, and the return still runs the finally block.
                if (!protocol.ShakingHand(ref retData))
                {
                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retData));
                    return;
                }
                (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                DataTable dt;
                int DI = 0;
                string sqlCmd = String.Empty;
                meterCmd = string.Empty;
                diCmd = string.Empty;
                String[] strs;
                // Ten steps in a fixed order. A step maps to a command ID only when its check box
                // is ticked; otherwise continue moves to the next step before any database or
                // meter access. Steps 6 to 9 all hang on the single daylight-saving box.
                for(int seq=0;seq<10;seq++)
                {
                    // Lets the window repaint and handle input between meter exchanges, which is
                    // also why busy is needed.
                    Application.DoEvents();//获取windows消息
                    if (stop) return;
  
                        // Every case either sets DI, logs the step name and breaks out to the
                        // shared lookup below, or continues the for loop.
                        switch (seq)
                        {
                            //选择的时钟
                            case 0:
                                if (ckClock.Checked)
                                {
                                    DI = 110000;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckClock.Text + "......");
                                    break;
                                }
                                else continue;
                            //时区
                            case 1:
                                if (ckTimeZone.Checked)
                                {
                                    DI = 110001;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckTimeZone.Text + "......");
                                    break;
                                }
                                else continue;
                            //本地日期
                            case 2:
                                if (ckLocalDate.Checked)
                                {
                                    DI = 110008;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckLocalDate.Text + "......");
                                    break;
                                }
                                else continue;
                            //本地时间
                            case 3:
                                if (ckLocalTime.Checked)
                                {
                                    DI = 110009;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckLocalTime.Text + "......");
                                    break;
                                }
                                else continue;
                            //时钟基准频率
                            case 4:
                                if (ckClockBase.Checked)
                                {
                                    DI = 110007;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckClockBase.Text + "......");
                                    break;
                                }
                                else continue;
                            //时钟状态                               
                            case 5:
                                if (ckClockStatus.Checked)
                                {
                                    DI = 110002;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckClockStatus.Text + "......");
                                    break;
                                }
                                else continue;
                            //夏令时启动时间
                            case 6:
                                if (ckDaylightSaving.Checked)
                                {
                                    DI = 110003;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500035") + "......");
                                    break; }
                                else continue;
                            //夏令时结束时间
                            case 7:
                               if (ckDaylightSaving.Checked)
                                {
                                    DI = 110004;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500036") + "......");
                                    break;
                                }
                                else continue;
                            //夏令时偏移量
                            case 8:
                                if (ckDaylightSaving.Checked)
                                {
                                    DI = 110005;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500037") + "......");
                                    break; 
                                }
                                else continue;
                            //夏令时启用位
                            case 9:
                                if(ckDaylightSaving.Checked)
                                {
                                    DI = 110006;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500038") + "......");
                                    break; 
                                }
                                else continue;
                        }
                 
                    // Looks the command ID up in Command_UZ; a missing row means the command is
                    // not available, and the step is skipped without reading the meter or logging
                    // a result.
                    sqlCmd = "Select * From Command_UZ Where CmdID={0}";
                    sqlCmd = string.Format(sqlCmd, DI);
                    dt = database.GetTable(sqlCmd);
                    //如果未命中数据库,则说明该命令不可用
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    // DI is re-read from the row's CmdID, which equals the ID the row was looked
                    // up by.
                    retData = "";
                    DI = 0;
                    // sqlCmd is reused to hold the row's dotted Obis text and then its hex form.
                    sqlCmd = dt.Rows[0]["Obis"].ToString();
                    DI = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());

                    //调用读命令
                    strs = sqlCmd.Split('.');
                    sqlCmd = "";
                    // Each dotted Obis field is parsed as a decimal byte and written as two hex
                    // digits, so '1.2.3.4.5.255' becomes '0102030405FF'; a field over 255 or one
                    // that is not numeric throws.
                    for (int i = 0; i < strs.Length; i++)
                        sqlCmd += Convert.ToByte(strs[i]).ToString("X2");
                    // The meter command is the ClassID text, the hex Obis and the Attribute text
                    // joined without separators, exactly as they are stored in the row.
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + sqlCmd + dt.Rows[0]["Attribute"].ToString();
                    diCmd = dt.Rows[0]["ClassID"].ToString();

                    protocol.MeterCmd = meterCmd;
                    // Read returns the raw reply; an empty or null reply counts as failure, is
                    // logged with the protocol's error text, and the step is skipped, so later
                    // steps still run.
                    retData = protocol.Read();
                    if (retData == "" || retData == null)
                    {
                        (main as Main_FENBERIA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    #region    

                    // A second switch on the same step number decodes the reply and fills the
                    // matching controls; it is reached only for steps whose command was sent and
                    // answered.
                    switch (seq)
                    {
                        //选择的时钟
                        case 0:
                            // For the clock the decoded value is formatted as 'dd/MM/yyyy
                            // HH:mm:ss' and parsed with the invariant culture, so the picker takes
                            // it whatever the regional settings are.
                            value = fd.GetDetailData_DLMS(retData);
 
                            //显示在UI上
                            retData = format.FormatDateTime(value, true, false);
                            dtCustClock.Value = System.DateTime.ParseExact(retData, "dd/MM/yyyy HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                            // The weekday key comes from the single character at position 9 of the
                            // decoded value, with '0' turned into '7' as for the PC clock.
                            txtCustWeek.Text = lang.GetLanguage("Week" + value.Substring(9, 1).Replace('0', '7')); 
                            break;
                        //时区
                        case 1:
                            // The decoded text is converted to a 16-bit integer and shown in
                            // minutes; the box accepts -900 to 900.
                            value = fd.GetDetailData_DLMS(retData);
                                  
                            //显示在UI上
                            numTimeZone.Value = Convert.ToInt16(value); 
                            break;
                        //本地日期 8 
                        case 2:
                            // Local date and time are shown as the decoded text unchanged, in
                            // read-only boxes; write has no step for them.
                            value = fd.GetDetailData_DLMS(retData);
                                
                            //显示在UI上
                            txtLocalDate.Text = value; 
                            break;
                        //本地时间 9
                        case 3:
                            value = fd.GetDetailData_DLMS(retData);
                                
                            //显示在UI上
                            txtLocalTime.Text = value; 
                            break;
                        //时钟基准频率 7
                        case 4:
                            // Selects the clock base item by its name; see GetClockBase for codes
                            // outside 0 to 5.
                            value = fd.GetDetailData_DLMS(retData);
                                  
                            //显示在UI上
                            cbClockBase.SelectedIndex = cbClockBase.Items.IndexOf(GetClockBase(value)); 
                            break;
                        //时钟状态  2
                        case 5:
                            // The status is reduced to a byte and written as 8 binary digits.
                            // Example: 129 gives '10000001'; for i = 0 the character at 7 - 0 is
                            // '1', so item 0 is ticked, for i = 7 the character at 0 is '1', so
                            // item 7 is ticked, and items 1 to 6 are cleared.
                            value = Convert.ToByte(fd.GetDetailData_DLMS(retData)).ToString();
                                
                            //显示在UI上
                            value = Convert.ToString(Convert.ToByte(value), 2).PadLeft(8, '0');
                            for (int i = 0; i < 8; i++)
                            {
                                if (value.Substring(7 - i, 1) == "1")
                                    listClockStatus.SetItemChecked(i, true);
                                else
                                    listClockStatus.SetItemChecked(i, false);
                            }
                            break;
                        //夏令时启动时间  3
                        case 6:
                            // The decoded text is read as hex fields: four digits of year, then
                            // two each of month, day, weekday and hour. Example: 'FFFF03FE0702'
                            // gives year 0xFFFF, month 3, day 0xFE, weekday 7 and hour 2, the same
                            // value write builds from those selections.
                            value = format.GetDetailData_DLMS(retData);
                                //显示在UI上

                            int year, month, day, week, hour;

                            year = Convert.ToUInt16(value.Substring(0, 4), 16);
                            month = Convert.ToInt16(value.Substring(4, 2), 16);
                            day = Convert.ToInt16(value.Substring(6, 2), 16);
                            week = Convert.ToInt16(value.Substring(8, 2), 16);
                            hour = Convert.ToInt16(value.Substring(10, 2), 16);

                            // Year 0xFFFF shows the translated 'not specified'; any other year is
                            // written as text into the editable year box.
                            if (year == 0xffff)
                                cbBeginYear.Text = lang.GetLanguage("NotSpecified");
                            else
                                this.cbBeginYear.Text = year.ToString();
                            try
                            {
                                // Month 0xFF selects 'not specified' at index 12 and month m
                                // selects index m - 1. A month the list cannot hold, such as 14,
                                // makes SelectedIndex throw; the catch clears the selection
                                // instead.
                                if (month == 0xff)
                                    cbBeginMonth.SelectedIndex = 12;
                                else
                                    cbBeginMonth.SelectedIndex = month - 1;
                            }
                            catch
                            {
                                cbBeginMonth.SelectedIndex = -1;
                            }
                            // Day codes 0xFD and 0xFE select the second-last-day and last-day
                            // entries at 28 and 29, 0xFF selects 'not specified' at 30, and day d
                            // selects index d - 1, so day 20 selects index 19.
                            switch (day)
                            {
                                case 0xff: cbBeginDay.SelectedIndex = 30; break;
                                case 0xfd: cbBeginDay.SelectedIndex = 28; break;
                                case 0xfe: cbBeginDay.SelectedIndex = 29; break;
                                default: cbBeginDay.SelectedIndex = day - 1; break;                                
                            }
                            try
                            {
                                // Weekday 0xFF selects 'not specified' at index 7 and weekday w
                                // selects w - 1, so 7 selects Week7; out-of-range values clear the
                                // selection.
                                if (week == 0xff)
                                    cbBeginWeek.SelectedIndex = 7;
                                else
                                    cbBeginWeek.SelectedIndex = week - 1;
                            }
                            catch
                            {
                                cbBeginWeek.SelectedIndex = -1;
                            }
                            try
                            {
                                // The hour is the item index itself, 0 to 23; any other value,
                                // 0xFF included, throws and the catch clears the selection.
                                cbBeginTime.SelectedIndex = hour;
                            }
                            catch
                            {
                                cbBeginTime.SelectedIndex = -1;
                            }
                            break;
                        //夏令时结束时间  4
                        case 7:
                            // Same field layout and mapping as the begin time, applied to the end
                            // controls.
                            value = format.GetDetailData_DLMS(retData);
                                //显示在UI上

                            year = Convert.ToUInt16(value.Substring(0, 4), 16);
                            month = Convert.ToInt16(value.Substring(4, 2), 16);
                            day = Convert.ToInt16(value.Substring(6, 2), 16);
                            week = Convert.ToInt16(value.Substring(8, 2), 16);
                            hour = Convert.ToInt16(value.Substring(10, 2), 16);

                            if (year == 0xffff)
                                cbEndYear.Text = lang.GetLanguage("NotSpecified");
                            else
                                this.cbEndYear.Text = year.ToString();
                            try
                            {
                                if (month == 0xff)
                                    cbEndMonth.SelectedIndex = 12;
                                else
                                    cbEndMonth.SelectedIndex = month - 1;
                            }
                            catch
                            {
                                cbEndMonth.SelectedIndex = -1;
                            }
                            switch (day)
                            {
                                case 0xff: cbEndDay.SelectedIndex = 30; break;
                                case 0xfd: cbEndDay.SelectedIndex = 28; break;
                                case 0xfe: cbEndDay.SelectedIndex = 29; break;
                                default: cbEndDay.SelectedIndex = day - 1; break;
                            }
                            try
                            {
                                if (week == 0xff)
                                    cbEndWeek.SelectedIndex = 7;
                                else
                                    cbEndWeek.SelectedIndex = week - 1;
                            }
                            catch
                            {
                                cbEndWeek.SelectedIndex = -1;
                            }
                            try
                            {
                                cbEndTime.SelectedIndex = hour;
                            }
                            catch
                            {
                                cbEndTime.SelectedIndex = -1;
                            }
                            break;
                        //夏令时偏移量 5
                        case 8:
                            // The deviation is shown in minutes; the box allows -120 to 120.
                            value = format.GetDetailData_DLMS(retData);
                                //显示在UI上
                            numDeviation.Value = Convert.ToInt16(value); 
                            break;
                        //夏令时状态位 6
                        case 9:
                            // The decoded flag is used directly as the item index: 0 selects the
                            // disable entry and 1 the enable entry.
                            value = format.GetDetailData_DLMS(retData);
                                
                            //显示在UI上
                            cbEnable.SelectedIndex = Convert.ToInt16(value);
                            
                            break;
                    }
                    #endregion 
                    
                }           
            }
            finally
            {
                // Runs on every exit from the try, including handshake failure, a stop request and
                // exceptions, so the port is released, the cursor restored and busy cleared.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// write meter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Same guard, settings and protocol setup as reading; see btnReadMeter_Click.
            if (busy) return;
            //读取参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            String strCom = ini.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            //连接测试
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            String meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            String priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            String meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            String password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(strCom, iBaudRate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waittingTime;

            // sendData carries each step's encoded value from the switch into the shared packing
            // code after it.
            String retData = "", sendData, value;
            String meterCmd, dataType;

            try
            {
                busy = true;
                Cursor = Cursors.WaitCursor;
                (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, "\r"+lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref retData))
                {
                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retData));
                    return;
                }
                (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                DataTable dt;
                int DI = 0;
                string sqlCmd = String.Empty;
                meterCmd = string.Empty;
                dataType = string.Empty;
                sendData = string.Empty;
                String[] strs;
                // Eight steps in the order clock, time zone, clock base, daylight-saving begin,
                // end, enable flag, deviation and clock adjustment; export walks the same order.
                // Local date, local time and clock status have no write step.
                for (int seq = 0; seq < 8; seq++)
                {
                    Application.DoEvents();//获取windows消息
                    if (stop) return;
                        // As in read, each case sets DI and sendData and breaks, or continues to
                        // the next step when its box is not ticked.
                        switch (seq)
                        {
                            //选择的时钟
                            case 0:
                                if (ckClock.Checked)
                                {
                                    DI = 110000;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckClock.Text + "......");
                                    //根据所选类型，得到需要下载的数据报文
                                    if (rbSystem.Checked)
                                    {
                                        // 使用计算机当前日期和时间
                                        value=System.DateTime.Now.ToString("ddMMyyyy");
                                        // The ddMMyyyy text is rearranged so the year digits come
                                        // first, then month, then day.
                                        retData = value.Substring(4, 4) + value.Substring(2, 2) + value.Substring(0, 2);
                                        // The year is written as four hex digits and month and day
                                        // as two each, so a year of 2024 gives '07E8' and month 11
                                        // gives '0B'. The weekday is two decimal digits with
                                        // Sunday's '00' replaced by '07'; for 1 to 7 these equal
                                        // their hex form. Hour, minute and second follow as two
                                        // hex digits each, 13 giving '0D', and a fixed suffix is
                                        // appended.
                                        sendData = Convert.ToUInt32(retData.Substring(0, 4)).ToString("X4") +
                                            Convert.ToByte(retData.Substring(4, 2)).ToString("X2") +                                  
                                            Convert.ToByte(retData.Substring(6, 2)).ToString("X2") +
                                            ((int)DateTime.Now.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                            DateTime.Now.Hour.ToString("X2") +
                                            DateTime.Now.Minute.ToString("X2") +
                                            DateTime.Now.Second.ToString("X2");
                                        //偏离值格式为“dev" 比如 "00" or "80"，用2个字符表示；
                                        sendData = sendData + "FF8000" + "00";
                                    }
                                    else
                                    {
                                        // Same encoding as above but taken from the picker's
                                        // value, so the weekday follows the chosen date rather
                                        // than today.
                                        value = dtCustClock.Value.ToString("ddMMyyyy");
                                        retData = value.Substring(4, 4) + value.Substring(2, 2) + value.Substring(0, 2);
                                        // 使用用户自定义日期和时间
                                        sendData = Convert.ToUInt32(retData.Substring(0, 4)).ToString("X4") +
                                            Convert.ToByte(retData.Substring(4, 2)).ToString("X2") + 
                                            Convert.ToByte(retData.Substring(6, 2)).ToString("X2") +
                                            ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                            this.dtCustClock.Value.Hour.ToString("X2") +
                                            this.dtCustClock.Value.Minute.ToString("X2") +
                                            this.dtCustClock.Value.Second.ToString("X2");

                                        //偏离值格式为“dev" 比如 "00" or "80"，用2个字符表示；
                                        sendData = sendData + "FF8000" + "00";
                                    }
                                    break;
                                }
                                else continue;
                            //时区
                            case 1:
                                if (ckTimeZone.Checked)
                                {
                                    // The time zone is sent as the decimal text of the box value,
                                    // such as '-60', and PackDlmsFormatData converts it to the
                                    // row's data type.
                                    DI = 110001;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckTimeZone.Text + "......");
                                    //根据所选类型，得到需要下载的数据报文
                                    sendData = numTimeZone.Value.ToString();
                                    break;
                                }
                                else continue;
                            //时钟基准频率
                            case 2:
                                if (ckClockBase.Checked)
                                {
                                    DI = 110007;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckClockBase.Text + "......");
                                    // The selected index is the clock base code, matching the item
                                    // order built in RTC_Load; an empty selection sends '-1'.
                                    sendData = cbClockBase.SelectedIndex.ToString();
                                    break; 
                                }
                                else continue;                              
                            //夏令时启动时间
                            case 3:
                                if (ckDaylightSaving.Checked)
                                {
                                    DI = 110003;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110003") + "......");
                                    //根据所选类型，得到需要下载的数据报文
                                    sendData = "";
                                    // Builds the begin time from the combo indices, relying on the
                                    // layout set in GetLocalLanguage. Year index 1 gives 'FFFF';
                                    // otherwise the year text is parsed and written as four hex
                                    // digits, and typed text that is not a number up to 65535
                                    // throws.
                                    if (cbBeginYear.SelectedIndex == 1)
                                        sendData = sendData + "FFFF";
                                    else
                                        sendData = sendData + Convert.ToUInt16(cbBeginYear.Text).ToString("X4");
                                    // Month index 12 gives 'FF'; otherwise index + 1 in hex, so
                                    // index 9 (month 10) gives '0A'. An empty selection, index -1,
                                    // gives '00'.
                                    if (cbBeginMonth.SelectedIndex == 12)
                                        sendData = sendData + "FF";
                                    else
                                        sendData = sendData + Convert.ToByte(cbBeginMonth.SelectedIndex + 1).ToString("X2");
                                    // Indices 28, 29 and 30 become FD, FE and FF; other indices
                                    // are sent as index + 1, so index 19 gives day 20, written
                                    // '14'.
                                    switch (cbBeginDay.SelectedIndex)
                                    {
                                        case 28: sendData = sendData + "FD"; break;
                                        case 29: sendData = sendData + "FE"; break;
                                        case 30: sendData = sendData + "FF"; break;
                                        default: sendData = sendData + Convert.ToByte(cbBeginDay.SelectedIndex + 1).ToString("X2"); break;                                        
                                    }
                                    // Week index 7 gives FF; otherwise index + 1, from Monday '01'
                                    // to Sunday '07'.
                                    if (cbBeginWeek.SelectedIndex == 7)
                                        sendData = sendData + "FF";
                                    else
                                        sendData = sendData + Convert.ToByte(cbBeginWeek.SelectedIndex + 1).ToString("X2");
                                    // The selected index of the time list is the hour 0–23. An
                                    // empty selection (-1) is sent as FF, not specified.
                                    sendData = sendData + (cbBeginTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbBeginTime.SelectedIndex).ToString("X2"));
                                    // A fixed tail follows the hour. Example: year not specified,
                                    // month index 2, last day, Sunday and hour index 2 give
                                    // 'FFFF03FE0702' plus the tail, which the read handler decodes
                                    // back to the same selections.
                                    sendData = sendData + "000000" + "80" + "0000";
                                    break;
                                }
                                else continue;
                            //夏令时结束时间
                            case 4:
                                if (ckDaylightSaving.Checked)
                                {
                                    DI = 110004;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110004") + "......");
                                    //根据所选类型，得到需要下载的数据报文
                                    sendData = "";
                                    // The end time uses the same encoding as the begin time above.
                                    if (cbEndYear.SelectedIndex == 1)
                                        sendData = sendData + "FFFF";
                                    else
                                        sendData = sendData + Convert.ToUInt16(cbEndYear.Text).ToString("X4");
                                    if (cbEndMonth.SelectedIndex == 12)
                                        sendData = sendData + "FF";
                                    else
                                        sendData = sendData + Convert.ToByte(cbEndMonth.SelectedIndex + 1).ToString("X2");
                                    switch (cbEndDay.SelectedIndex)
                                    {
                                        case 28: sendData = sendData + "FD"; break;
                                        case 29: sendData = sendData + "FE"; break;
                                        case 30: sendData = sendData + "FF"; break;
                                        default: sendData = sendData + Convert.ToByte(cbEndDay.SelectedIndex + 1).ToString("X2"); break;                                        
                                    }
                                    if (cbEndWeek.SelectedIndex == 7)
                                        sendData = sendData + "FF";
                                    else
                                        sendData = sendData + Convert.ToByte(cbEndWeek.SelectedIndex+1).ToString("X2");
                                    sendData = sendData + (cbEndTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbEndTime.SelectedIndex).ToString("X2"));
                                    sendData = sendData + "000000" + "80" + "0000";
                                    break;
                                }
                                else continue;
                            //夏令时启用位
                            case 5:
                                if (ckDaylightSaving.Checked)
                                {
                                    // The enable flag is sent as the selected index, '0' or '1'.
                                    DI = 110006;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110006") + "......");
                                    //根据所选类型，得到需要下载的数据报文
                                    sendData = cbEnable.SelectedIndex.ToString();
                                    break;
                                }
                                else continue;
                            //夏令时偏移量
                            case 6:
                                if (ckDaylightSaving.Checked)
                                {
                                    // The deviation is sent as the decimal text of its minutes.
                                    // The box is read-only and steps by 30, so the user can only
                                    // move it by the arrows.
                                    DI = 110005;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("CmdUZ110005") + "......");
                                    //根据所选类型，得到需要下载的数据报文
                                    sendData = numDeviation.Value.ToString();
                                    break;
                                }
                                else continue;                          
                            //adjust clock
                            case 7:
                                if (ckClockAdjustment.Checked)
                                {
                                    // The clock adjustment is sent as the signed seconds value of
                                    // the box, from -900 to 900; read has no matching step.
                                    DI = 110020;
                                    (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, ckClockAdjustment.Text + "......");
                                    //根据所选类型，得到需要下载的数据报文
                                    sendData = numClockAdjustment.Value.ToString();
                                    break;
                                }
                                else continue;   
                        }
                    // Same Command_UZ lookup as read; a missing row skips the step without
                    // writing.
                    sqlCmd = "Select * From Command_UZ Where CmdID={0}";
                    sqlCmd = string.Format(sqlCmd, DI);
                    dt = database.GetTable(sqlCmd);
                    //如果未命中数据库,则说明该命令不可用
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                        //报文封装
                        //得到写命令类型
                        dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString()).ToString();

                        //调用写命令
                        ///首先得到MeterCmd,再进行命令封装
                        sqlCmd = dt.Rows[0]["Obis"].ToString();
                        // The row's DataType picks how PackDlmsFormatData encodes sendData; the
                        // Obis-to-hex conversion and command layout are the same as in the read
                        // handler.
                        strs = sqlCmd.Split('.');
                        sqlCmd = "";
                        for (int i = 0; i < strs.Length; i++)
                            sqlCmd += Convert.ToByte(strs[i]).ToString("X2");
                        meterCmd = dt.Rows[0]["ClassID"].ToString() + sqlCmd + dt.Rows[0]["Attribute"].ToString();

                        //写命令之前先实例化协议类对象
                        protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                        // The row's Write_YN value is set as WriteOrAction just above, together
                        // with the command and the packed data, before Write is called.
                        protocol.MeterCmd = meterCmd;
                        protocol.WriteData = format.PackDlmsFormatData(sendData, Convert.ToInt16(dataType));
                        // A false result is logged with the protocol's error text and the loop
                        // moves on, so one rejected value does not stop later steps.
                        Boolean writeRes = protocol.Write();
                        //写命令如果返回空，说明写入失败
                        if (!writeRes)
                        {
                            (main as Main_FENBERIA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                            continue;
                        }
                        (main as Main_FENBERIA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");                    
                }
            }
            finally
            {
                // Runs on every exit from the try, so the meter is reset, the port closed and busy
                // cleared even after a failure.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// groupbox1 enter event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Shows the weekday of the picker's date; runs when the picker loses focus and once from
        /// RTC_Load.
        /// </summary>
        private void dtCustClock_Leave(object sender, EventArgs e)
        {
            // Example: Sunday gives '0', padded to '00' and replaced by '07', and Substring(1)
            // leaves '7' for key Week7; Wednesday gives '03' and key Week3.
            string wk = ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
            txtCustWeek.Text = lang.GetLanguage("Week" + wk.Substring(1));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds a configuration file from the current form values without contacting the meter:
        /// the same eight steps as writing produce the same encoded data, each packed by its data
        /// type and stored as one line, and CfgFile saves the list. There is no busy check and no
        /// serial port.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // This local FormatData hides the field for the rest of the method.
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList content = new ArrayList();
                string retData = string.Empty;
                string meterCmd = string.Empty;
                string sendData = string.Empty;
                // The first line is '#' followed by the form's translated title.
                content.Add("#" + this.Text);
                string cmdName = "";
                string sqlCmd;
                DataTable dt;
                string[] strs;

                // DI is reset at each step, and every case either sets it or continues.
                int DI, index = 0;
                for (; index < 8; index++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    DI = 0;
                    switch (index)
                    {
                        //选择的时钟
                        case 0:
                            if (ckClock.Checked)
                            {
                                DI = 110000;
                                //使用计算机当前日期和时间
                                if (rbSystem.Checked)
                                {
                                    string value = System.DateTime.Now.ToString("ddMMyyyy");
                                    retData = value.Substring(4, 4) + value.Substring(2, 2) + value.Substring(0, 2);
                                    sendData = Convert.ToUInt32(retData.Substring(0, 4)).ToString("X4") +
                                        Convert.ToByte(retData.Substring(4, 2)).ToString("X2") +                                  
                                        Convert.ToByte(retData.Substring(6, 2)).ToString("X2") +
                                        ((int)DateTime.Now.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07") +
                                        DateTime.Now.Hour.ToString("X2") +
                                        DateTime.Now.Minute.ToString("X2") +
                                        DateTime.Now.Second.ToString("X2");
                                    //偏离值格式为“dev" 比如 "00" or "80"，用2个字符表示；
                                    sendData = sendData + "FF8000" +"00";
                                    // For the clock step the line's name is the caption of the
                                    // chosen clock source.
                                    cmdName = rbSystem.Text;
                                }
                                //使用用户自定义日期和时间
                                else
                                {
                                    string value = dtCustClock.Value.ToString("ddMMyyyy");
                                    retData = value.Substring(4, 4) + value.Substring(2, 2) + value.Substring(0, 2);
                                    sendData = Convert.ToUInt32(retData.Substring(0, 4)).ToString("X4") +
                                        Convert.ToByte(retData.Substring(4, 2)).ToString("X2") + 
                                        Convert.ToByte(retData.Substring(6, 2)).ToString("X2") +
                                        ((int)dtCustClock.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00","07") +
                                        dtCustClock.Value.Hour.ToString("X2") +
                                        dtCustClock.Value.Minute.ToString("X2") +
                                        dtCustClock.Value.Second.ToString("X2");

                                    //偏离值格式为“dev" 比如 "00" or "80"，用2个字符表示；
                                    sendData = sendData + "FF8000" + "00";
                                    cmdName = rbCustom.Text;
                                }
                                break;
                            }
                            else continue;
                        //时区
                        case 1:
                            if (ckTimeZone.Checked)
                            {
                                DI = 110001;
                                //根据所选类型，得到需要下载的数据报文
                                sendData = numTimeZone.Value.ToString();
                                cmdName = ckTimeZone.Text;
                                break;
                            }
                            else continue;
                         //时钟基准频率
                        case 2:
                            if (ckClockBase.Checked)
                            {
                                DI = 110007;
                                sendData = cbClockBase.SelectedIndex.ToString();
                                cmdName = ckClockBase.Text;
                                break; 
                            }
                            else continue;  
                        //夏令时启动时间
                        case 3:
                            if (ckDaylightSaving.Checked)
                            {
                                DI = 110003;
                                //根据所选类型，得到需要下载的数据报文
                                sendData = "";
                                if (cbBeginYear.SelectedIndex == 1)
                                    sendData = sendData + "FFFF";
                                else
                                    sendData = sendData + Convert.ToUInt16(cbBeginYear.Text).ToString("X4");
                                if (cbBeginMonth.SelectedIndex == 12)
                                    sendData = sendData + "FF";
                                else
                                    sendData = sendData + Convert.ToByte(cbBeginMonth.SelectedIndex + 1).ToString("X2");
                                switch (cbBeginDay.SelectedIndex)
                                {
                                    case 28: sendData = sendData + "FD"; break;
                                    case 29: sendData = sendData + "FE"; break;
                                    case 30: sendData = sendData + "FF"; break;
                                    default: sendData = sendData + Convert.ToByte(cbBeginDay.SelectedIndex + 1).ToString("X2"); break;                                        
                                }
                                if (cbBeginWeek.SelectedIndex == 7)
                                    sendData = sendData + "FF";
                                else
                                    sendData = sendData + Convert.ToByte(cbBeginWeek.SelectedIndex + 1).ToString("X2");
                                sendData = sendData + (cbBeginTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbBeginTime.SelectedIndex).ToString("X2"));
                                sendData = sendData + "000000" + "80" + "0000";
                                cmdName = lang.GetLanguage("CmdUZ110003");
                                break; 
                            }
                            else continue;
                       
                        //夏令时结束时间
                        case 4:
                            if (ckDaylightSaving.Checked)
                            {
                                DI = 110004;
                                //根据所选类型，得到需要下载的数据报文
                                sendData = "";
                                if (cbEndYear.SelectedIndex == 1)
                                    sendData = sendData + "FFFF";
                                else
                                    sendData = sendData + Convert.ToUInt16(cbEndYear.Text).ToString("X4");
                                if (cbEndMonth.SelectedIndex == 12)
                                    sendData = sendData + "FF";
                                else
                                    sendData = sendData + Convert.ToByte(cbEndMonth.SelectedIndex + 1).ToString("X2");
                                switch (cbEndDay.SelectedIndex)
                                {
                                    case 28: sendData = sendData + "FD"; break;
                                    case 29: sendData = sendData + "FE"; break;
                                    case 30: sendData = sendData + "FF"; break;
                                    default: sendData = sendData + Convert.ToByte(cbEndDay.SelectedIndex + 1).ToString("X2"); break;                                        
                                }
                                if (cbEndWeek.SelectedIndex == 7)
                                    sendData = sendData + "FF";
                                else
                                    sendData = sendData + Convert.ToByte(cbEndWeek.SelectedIndex + 1).ToString("X2");
                                sendData = sendData + (cbEndTime.SelectedIndex < 0 ? "FF" : Convert.ToByte(cbEndTime.SelectedIndex).ToString("X2"));
                                sendData = sendData + "000000" + "80" + "0000";
                                cmdName = lang.GetLanguage("CmdUZ110004");
                                break; 
                            }
                            else continue;
                        
                        //夏令时启用位
                        case 5:
                            if(ckDaylightSaving.Checked)
                            {
                                DI = 110006;
                                //根据所选类型，得到需要下载的数据报文
                                sendData = cbEnable.SelectedIndex.ToString();
                                cmdName = lang.GetLanguage("CmdUZ110006");
                                break; 
                            }
                            else continue;
                        //夏令时偏移量
                        case 6:
                            if (ckDaylightSaving.Checked)
                            {
                                DI = 110005;
                                //根据所选类型，得到需要下载的数据报文
                                sendData = numDeviation.Value.ToString();
                                cmdName = lang.GetLanguage("CmdUZ110005");
                                break; 
                            }
                            else continue;
                        //adjust clock
                        case 7:
                            if (ckClockAdjustment.Checked)
                            {
                                DI = 110020;
                                //根据所选类型，得到需要下载的数据报文
                                sendData = numClockAdjustment.Value.ToString();
                                cmdName = ckClockAdjustment.Text;
                                break;
                            }
                            else continue;
                    }
                    sqlCmd = "Select * From Command_UZ Where CmdID={0}";
                    sqlCmd = string.Format(sqlCmd, DI);
                    dt = database.GetTable(sqlCmd);
                    //如果未命中数据库,则说明该命令不可用
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }

                    //报文封装
                    //得到写命令类型
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    //调用写命令
                    ///首先得到MeterCmd,再进行命令封装
                    sqlCmd = dt.Rows[0]["Obis"].ToString();
                    strs = sqlCmd.Split('.');
                    sqlCmd = "";
                    for (int i = 0; i < strs.Length; i++)
                        sqlCmd += Convert.ToByte(strs[i]).ToString("X2");
                    meterCmd = dt.Rows[0]["ClassID"].ToString() + sqlCmd + dt.Rows[0]["Attribute"].ToString();
                    // Unlike write, the packed data replaces sendData itself, so it goes straight
                    // into the file line.
                    sendData = format.PackDlmsFormatData(sendData, dataType);
                    int YN = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    // When the PC clock is chosen, the packed value is replaced by the marker
                    // 'SYSTEM', so the line does not hold the clock value from the moment of
                    // export.
                    if (DI == 110000 && ckClock.Checked && rbSystem.Checked)
                        sendData = "SYSTEM";
                    // Each line is '#*' followed by the meter command, the packed data, the name
                    // and the Write_YN value, separated by '*'; for the PC clock the data field
                    // reads 'SYSTEM'.
                    content.Add( "#*" + meterCmd + "*" + sendData + "*" + cmdName + "*" + YN);
                }
                // The list holds the title line plus one line for each step that was ticked and
                // found in Command_UZ.
                CfgFile file = new CfgFile();
                file.Save(content);
            }
            finally
            {
                // Only the cursor is restored here; export opens no port to close.
                Cursor = Cursors.Default;
            }
        }
    }
}
