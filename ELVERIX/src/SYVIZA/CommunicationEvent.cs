using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IniFiles;
using Database;
using Protocol;

namespace ELVERIX.SYVIZA
{
    public class CommunicationEvent : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Form main;
        private Button btnReadMeter;
        private Panel panel1;
        Language lang = new Language();
        Panel panel2;
        TabControl tabControl1;
        TabPage tabPage1;
        TabPage tabPage2;
        Panel panel3;
        DataGridView gridFilter;
        CheckBox ckEventFilter;
        Panel panel4;
        CheckBox ckEventLog;
        DataGridView gridEventLog;
        Panel panel5;
        DateTimePicker dtTimeTo;
        private TextBox txtUsedRecord;
        private DateTimePicker dtTimeFrom;
        private Label lbUsedRecord;
        private Label lbTo;
        private TextBox txtMaxRecord;
        private RadioButton rbAllData;
        private Label lbMaxRecord;
        private RadioButton rbSelectTime;
        private Button btnWriteMeter;
        private Button btnExport;
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        string _metertype = "";
        FormatData formatData = new FormatData();
        string[] units = new string[30];
        int[] scales = new int[30];
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuSelectAll;
        private ToolStripMenuItem menuClearAll;
        private DataGridViewCheckBoxColumn LogFilter;
        private DataGridViewTextBoxColumn EventCode;
        private DataGridViewTextBoxColumn Description;
        private Button btnExportCfg;
        private Button btnStop;
      
        public CommunicationEvent(Main_SYVIZA m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 获取语言对应的字符
        /// </summary>
        private void GetLocalLanguage()
        {
           btnReadMeter.Text = lang.GetLanguage("Read");
           btnWriteMeter.Text = lang.GetLanguage("Write");
           this.Text = lang.GetLanguage("CommunicationEvent");
           btnExport.Text = lang.GetLanguage("ExportLog");
           btnExportCfg.Text = lang.GetLanguage("Export");
           btnStop.Text = lang.GetLanguage("Stop");
           tabControl1.TabPages[0].Text = lang.GetLanguage("EventFilter");
           tabControl1.TabPages[1].Text = lang.GetLanguage("EventLog");
           ckEventLog.Text = lang.GetLanguage("EventLog");
           ckEventFilter.Text = lang.GetLanguage("EventFilter");
           gridFilter.Columns["LogFilter"].HeaderText = lang.GetLanguage("LogFilter");
           gridFilter.Columns["EventCode"].HeaderText = lang.GetLanguage("EventCode");
           gridFilter.Columns["Description"].HeaderText = lang.GetLanguage("Description");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
            rbAllData.Text = lang.GetLanguage("AllData");
        }


        private void MDPara_Load(object sender, EventArgs e)
        {
             //获取本地语言
            GetLocalLanguage();
            LoadFilter();
            ckEventFilter.Checked = true;
            ckEventLog.Checked = true;
            for (int i = 0; i < gridFilter.Columns.Count; i++)
            {
                gridFilter.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            
        }

        /// <summary>
        /// 加载事件过滤列表
        /// </summary>
         private void LoadFilter()
         {
             DataTable td = database.GetTable("Select * from Filter_CommunicationEvent Where SinglePhase=false Order by EventCode");
             int row = 0;
             foreach (DataRow r in td.Rows)
             {
                 gridFilter.Rows.Add();
                 if (r["LogFilter"].ToString() == "1")
                     gridFilter.Rows[row].Cells["LogFilter"].Value = true;
                 else
                     gridFilter.Rows[row].Cells["LogFilter"].Value = false;

                 gridFilter.Rows[row].Cells["EventCode"].Value = r["EventCode"].ToString();
                 gridFilter.Rows[row].Cells["Description"].Value = lang.GetLanguage("CommunicationEvent" + r["EventCode"].ToString());
                 row++;
             }
             


         }

        /// <summary>
        /// 读表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //从SYS.CFG读取通讯参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
          
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string metersn = ini.ReadStrValue("Config", "MeterNo", "");
            string allcode = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterno = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
           
            //初始化协议参数
            pro.SetCom(port, baudrate);
            pro.SetPara(allcode.PadLeft(2, '0'), meterno.PadLeft(2, '0'), metersn);
            pro.Password = password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleeppingtime;
            pro.WaittingTime = waittingtime;

            //执行通讯：-》握手-》采集数据数据
            string returnstr = "";
            FormatData formatdata = new FormatData();
           
          


            try
            {
               this.Cursor = Cursors.WaitCursor;
               btnReadMeter.Enabled = false;

                
                ((Main_SYVIZA)main).WriteLogInRichedit
                     (Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
               
                if (!pro.ShakingHand(ref returnstr))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnstr));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string retStr = string.Empty;
                string cmdStr = string.Empty;
                string Obis = string.Empty;
                if (ckEventFilter.Checked)
                {
                    Obis = "0001";
                    string obisString = formatdata.OBISToString("0.0.96.11.135.255");
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, ckEventFilter.Text + "......");
                    cmdStr = Obis + obisString + "0200";
                    pro.MeterCmd = cmdStr;
                    Application.DoEvents();
                    retStr = pro.Read();
                    if (retStr == "" || retStr == null)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    string[] data = System.Text.RegularExpressions.Regex.Split(retStr, "04820100", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    retStr = "";
                    for (int i = 0; i < data[1].Length / 2; i++)
                    {
                        byte b = Convert.ToByte(data[1].Substring(2 * i, 2), 16);
                        retStr += Convert.ToString(b, 2).PadLeft(8, '0');
                    }
                    data[1] = retStr;

                    foreach (DataGridViewRow r in gridFilter.Rows)
                    {
                        byte code = Convert.ToByte(r.Cells["EventCode"].Value.ToString());
                        if (data[1].Substring(code, 1) == "1")
                            r.Cells["LogFilter"].Value = true;
                        else
                            r.Cells["LogFilter"].Value = false;
                    }

                  
                }

                if (!ckEventLog.Checked)
                    return;

                Obis = "0007";
                string obisStringtemp = formatdata.OBISToString("0.0.99.98.5.255");

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
                cmdStr = Obis + obisStringtemp + "0700";
                pro.MeterCmd = cmdStr;
                Application.DoEvents();
                retStr = pro.Read();
                if (retStr == "" || retStr == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtUsedRecord.Text = formatdata.GetDetailData_DLMS(retStr);

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
                cmdStr = Obis + obisStringtemp + "0800";
                pro.MeterCmd = cmdStr;
                Application.DoEvents();
                retStr = pro.Read();
                if (retStr == "" || retStr == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                txtMaxRecord.Text = formatdata.GetDetailData_DLMS(retStr);

                //显示结果
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
                cmdStr = Obis + obisStringtemp + "0300";
                pro.MeterCmd = cmdStr;
                Application.DoEvents();
                retStr = pro.Read();
                if (retStr == "" || retStr == null)
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    return;
                }
                retStr = formatdata.GetDetailData_DLMS(retStr);
                string temp = retStr;
                string[] tempArray = temp.Split('&');
                CreatLoadCurveGrid(tempArray);
            

                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");

                int ArrayLenth1 = tempArray.Length;
                if (rbAllData.Checked)
                    cmdStr = Obis + obisStringtemp + "0200";
                else
                {
                    int year = dtTimeFrom.Value.Year;
                    int month = dtTimeFrom.Value.Month;
                    int day = dtTimeFrom.Value.Day;
                    string weekday = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    weekday = weekday.Replace("00", "07");
                    string time = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";

                    year = dtTimeTo.Value.Year;
                    month = dtTimeTo.Value.Month;
                    day = dtTimeTo.Value.Day;
                    weekday = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                    weekday = weekday.Replace("00", "07");
                    string time1 = year.ToString("X4") + month.ToString("X2") + day.ToString("X2") + weekday + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";


                    string temp1 = "010204020412000809060000010000FF0F02120000090C" + time + "090C" + time1 + "0100";

                    cmdStr = Obis + obisStringtemp + "0201" + temp1;
                }
                pro.MeterCmd = cmdStr;
                Application.DoEvents();

                bool bMore = true;
                bool bLastItem = false;
                int LoopNo = 1;
                stop = false;
                while (bMore)
                {
                    Application.DoEvents();
                   
                    if (stop)
                    {
                        break;
                    }

                    if (LoopNo == 1)
                        bLastItem = false;
                    else
                        bLastItem = true;
                    retStr = pro.ReadLoadProfile(ref bMore, bLastItem);
                    if (retStr == "" || retStr == null)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    if (retStr == "0100")
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    DisplayLoadProfile(retStr, LoopNo);
                    LoopNo++;


                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

            }
            finally
            {
                //关闭端口
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

       

        /// <summary>
        /// 获取通道类型
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        private string GetChannel(int v)
        {
            string result = v.ToString();
            switch (v)
            {
                case 1:
                    result = "RS485-1";
                    break;
                case 2:
                    result = "Optical";
                    break;
                case 3:
                    result = "PLC";
                    break;
                case 4:
                    result = "GPRS";
                    break;
                case 5:
                    result = "RS485-2";
                    break;
            }
            return result;
        }


        /// <summary>
        /// 展示数据
        /// </summary>
        /// <param name="data"></param>
        private void DisplayLoadProfile(string data, int index)
        {
            string retStr = "";
            if (index == 1)
            {
                //取出
                int compactNumber = System.Convert.ToInt16(data.Substring(2, 2), 16);
                if (compactNumber == 0)
                    return;
                if (compactNumber > 128)
                {
                    int temp = compactNumber - 128;
                    data = data.Substring(4 + temp * 2);
                }
                else
                {
                    data = data.Substring(4);
                }
            }

            retStr = formatData.GetDetailData_DLMS(data);

            string temp1 = retStr;
            string[] tempArray = temp1.Split('&');

            for (int i = 0; i < tempArray.Length; i++)
            {

                int rowCount = gridEventLog.Rows.Count;

                string s = tempArray[i];
                string[] tempArray1 = s.Split(';');


                string[] valueString = new string[tempArray1.Length + 1];
                for (int j = 0; j < tempArray1.Length + 1; j++)
                {
                    if (j == 0)
                        valueString[j] = (rowCount + 1).ToString();
                    else
                    {
                        if (units[j - 1] == "DateTime")
                        {
                            valueString[j] = formatData.FormatDateTime(tempArray1[j - 1], true, false);
                        }
                        else if (units[j - 1].Contains("Status") || units[j - 1] == "version")
                        {
                            valueString[j] = tempArray1[j - 1];
                        }
                        else if (units[j - 1] == "Event")
                        {
                            valueString[j] = lang.GetLanguage("CommunicationEvent" + tempArray1[j - 1]);
                            if (valueString[j] == "")
                                valueString[j] = tempArray1[j - 1];
                        }
                        else if (units[j - 1] == "Channel")
                        {
                            valueString[j] = GetChannel(Convert.ToInt16(tempArray1[j - 1]));
                        }

                        else
                        {
                            valueString[j] = this.GetProfileData(tempArray1[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }



                }

                gridEventLog.Rows.Add(valueString);
                gridEventLog.CurrentCell = gridEventLog.Rows[rowCount].Cells[0];
            }
        }

        /// <summary>
        /// 获取事件数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="scaler"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private string GetProfileData(string data, int scaler, string unit)
        {
            string result = data;
            if (scaler != 0)
            {
                result = (Convert.ToInt64(data) * Math.Pow(10, scaler)).ToString();
            }

            return result;
        }

        /// <summary>
        /// 获取事件代码描述
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetEventDescription(string code)
        {
            code = "0x" + Convert.ToUInt16(code).ToString("X4");
            DataTable td = database.GetTable(string.Format("Select * from Event Where EventCode='{0}'", code));
            if (td.Rows.Count == 0)
                return code;
            else
                return td.Rows[0]["Description"].ToString();
        }

        /// <summary>
        /// 创建gridView
        /// </summary>
        /// <param name="arrary"></param>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridEventLog.Columns.Clear();
            int length = arrary.Length;
            gridEventLog.Columns.Add("Index", "NO.");
            if (arrary[0] == "")
                return;
            for (int i = 0; i < length; i++)
            {
                string earchCol = "";
                string temp = arrary[i];
                string[] tempArray = temp.Split(';');
                string ClassID = tempArray[0];
                string obis = tempArray[1];
                string obis1 = "";
                for (int j = 0; j < 6; j++)
                {
                    switch (j)
                    {
                        case 0:
                            obis1 += Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-";
                            break;
                        case 1:
                            obis1 += Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":";
                            break;
                        default:
                            obis1 += Convert.ToByte(obis.Substring(2 * j, 2), 16) + ".";
                            break;
                    }

                }
                obis = obis1.Substring(0, obis1.Length - 1);
                string attr = tempArray[2];
                string strSql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                strSql = string.Format(strSql, ClassID.Replace("'", "''"), obis, attr.Replace("'", "''"));
                DataTable td = database.GetTable(strSql);
                if (td.Rows.Count != 0)
                {
                    string unit = td.Rows[0]["Unit"].ToString();
                    string temp1 = lang.GetLanguage("proFileItem" + td.Rows[0]["Item"].ToString());
                    if (unit == "null" || unit == "" || unit == "DateTime" || unit.Contains("Status") || unit == "Event" || unit == "version" || unit == "Channel")
                        earchCol = temp1;
                    else

                        earchCol = temp1 + "(" + unit + ")";


                    units[i] = td.Rows[0]["Unit"].ToString();
                    scales[i] = Convert.ToInt16(td.Rows[0]["Scaler"].ToString());
                }
                else
                {
                    earchCol = obis;
                    units[i] = "";
                    scales[i] = 0;
                }
                gridEventLog.Columns.Add("Columns" + (i + 1).ToString(), earchCol);
            }




        }
       

        /// <summary>
        /// 编程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //从SYS.CFG读取通讯参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptime = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string metersn = ini.ReadStrValue("Config", "MeterNo", "");
            string allcode = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterno = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            //初始化协议参数
            pro.SetCom(port, baudrate);
            pro.SetPara(allcode.PadLeft(2, '0'), meterno.PadLeft(2, '0'), metersn);
            pro.Password = password;
            pro.HLSkey = null;
            pro.SleeppingTime = sleeppingtime;
            pro.WaittingTime = waittingtime;

            //执行通讯：-》握手-》采集数据数据
            string returnstr = "";
            FormatData formatdata = new FormatData();





            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;


                ((Main_SYVIZA)main).WriteLogInRichedit
                     (Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!pro.ShakingHand(ref returnstr))
                {
                    ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("  + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnstr));
                    return;
                }
                ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string retStr = string.Empty;
                string cmdStr = string.Empty;
                string Obis = string.Empty;

                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                   
                    
                    if (stop)
                        return;

                    switch (i)
                    {
                        case 0:
                            if (!ckEventFilter.Checked)
                                continue;
                            Obis = "0001";
                            string obisString = formatdata.OBISToString("0.0.96.11.135.255");
                            ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black,ckEventFilter.Text + "......");
                            cmdStr = Obis + obisString + "0200";
                            pro.WriteOrAction = 1;
                            retStr = GetFilterString();
                            break;
                      
                    }


                    pro.MeterCmd = cmdStr;
                    pro.WriteData = retStr;
                    bool result = pro.Write();
                    if (!result)
                    {
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    }
                    else
                        ((Main_SYVIZA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }
              
            }
            finally
            {
                //关闭端口
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
              
        }

        /// <summary>
        /// 获取Filter数据
        /// </summary>
        /// <returns></returns>
        private string GetFilterString()
        {
            string result = "";
            string filter1 = "0".PadLeft(256, '0');
            string filter2 = "0".PadLeft(256, '0');
            foreach (DataGridViewRow r in gridFilter.Rows)
            {
                byte code = Convert.ToByte(r.Cells["EventCode"].Value.ToString());
                if(Convert.ToBoolean(r.Cells["LogFilter"].Value))
                    filter1 = filter1.Substring(0, code) + "1" + filter1.Substring(code + 1);
               
            }
            string s = "";
            for (int i = 0; i < 32; i++)
            {
                string n = filter1.Substring(8 * i, 8);
                byte b = Convert.ToByte(n, 2);
                s += b.ToString("X2");
            }


            result = "010204820100" + s;

             s = "";
             for (int i = 0; i < 32; i++)
             {
                 string n = filter2.Substring(8 * i, 8);
                 byte b = Convert.ToByte(n, 2);
                 s += b.ToString("X2");
             }
             result = result + "04820100" + s;

            return result;
        }

        /// <summary>
        /// 导出记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(gridEventLog);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in gridFilter.Rows)
            {
                r.Cells[0].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in gridFilter.Rows)
            {
                r.Cells[0].Value = false;
            }
        }

        private void btnExportCfg_Click(object sender, EventArgs e)
        {
           
            FormatData formatdata = new FormatData();
            try
            {

                this.Cursor = Cursors.WaitCursor;

                ArrayList lines = new ArrayList();
                string cmd = string.Empty;
                string data = string.Empty;
                string msg = string.Empty;
                lines.Add("#" + this.Text);

                string Name = "";
                for (int i = 0; i < 1; i++)
                {

                    Application.DoEvents();
                   
                    int meterFunc = 1;
                    switch (i )
                    {
                        case 0:
                            if (!ckEventFilter.Checked)
                                continue;
                            cmd = "0001" + formatdata.OBISToString("0.0.96.11.135.255") + "0200";
                            data = GetFilterString();
                            meterFunc = 1; 
                            Name = ckEventFilter.Text;
                            break;
                    }

                    lines.Add("#*" + cmd + "*" + data + "*" + Name + "*" + meterFunc.ToString());
                }

                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(lines);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.gridFilter = new DataGridView();
            this.LogFilter = new DataGridViewCheckBoxColumn();
            this.EventCode = new DataGridViewTextBoxColumn();
            this.Description = new DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.menuSelectAll = new ToolStripMenuItem();
            this.menuClearAll = new ToolStripMenuItem();
            this.panel3 = new Panel();
            this.ckEventFilter = new CheckBox();
            this.tabPage2 = new TabPage();
            this.gridEventLog = new DataGridView();
            this.panel5 = new Panel();
            this.dtTimeTo = new DateTimePicker();
            this.txtUsedRecord = new TextBox();
            this.dtTimeFrom = new DateTimePicker();
            this.lbUsedRecord = new Label();
            this.lbTo = new Label();
            this.txtMaxRecord = new TextBox();
            this.rbAllData = new RadioButton();
            this.lbMaxRecord = new Label();
            this.rbSelectTime = new RadioButton();
            this.panel4 = new Panel();
            this.ckEventLog = new CheckBox();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnExportCfg = new Button();
            this.btnExport = new Button();
            this.btnWriteMeter = new Button();
            this.btnReadMeter = new Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFilter)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(855, 445);
            this.panel1.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(855, 402);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gridFilter);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Location = new Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(847, 375);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Event Filter";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gridFilter
            // 
            this.gridFilter.AllowDrop = true;
            this.gridFilter.AllowUserToAddRows = false;
            this.gridFilter.AllowUserToOrderColumns = true;
            this.gridFilter.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.gridFilter.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridFilter.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridFilter.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Calibri", 9F);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            this.gridFilter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridFilter.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFilter.Columns.AddRange(new DataGridViewColumn[] {
            this.LogFilter,
            this.EventCode,
            this.Description});
            this.gridFilter.ContextMenuStrip = this.contextMenuStrip1;
            this.gridFilter.Dock = DockStyle.Fill;
            this.gridFilter.Location = new Point(3, 27);
            this.gridFilter.MultiSelect = false;
            this.gridFilter.Name = "gridFilter";
            this.gridFilter.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Calibri", 9F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.NullValue = "1212";
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.gridFilter.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridFilter.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new Font("Calibri", 9F);
            dataGridViewCellStyle4.ForeColor = Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            this.gridFilter.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridFilter.RowTemplate.Height = 23;
            this.gridFilter.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridFilter.Size = new Size(841, 345);
            this.gridFilter.TabIndex = 108;
            // 
            // LogFilter
            // 
            this.LogFilter.HeaderText = "Log Filter";
            this.LogFilter.Name = "LogFilter";
            this.LogFilter.Width = 63;
            // 
            // EventCode
            // 
            this.EventCode.HeaderText = "Event Code";
            this.EventCode.Name = "EventCode";
            this.EventCode.ReadOnly = true;
            this.EventCode.Width = 91;
            // 
            // Description
            // 
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.Width = 94;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.menuSelectAll,
            this.menuClearAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(164, 48);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.Size = new Size(163, 22);
            this.menuSelectAll.Text = "Select all filters";
            this.menuSelectAll.Click += new EventHandler(this.menuSelectAll_Click);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new Size(163, 22);
            this.menuClearAll.Text = "Clear all filters";
            this.menuClearAll.Click += new EventHandler(this.menuClearAll_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ckEventFilter);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(841, 24);
            this.panel3.TabIndex = 0;
            // 
            // ckEventFilter
            // 
            this.ckEventFilter.AutoSize = true;
            this.ckEventFilter.Location = new Point(5, 3);
            this.ckEventFilter.Name = "ckEventFilter";
            this.ckEventFilter.Size = new Size(87, 18);
            this.ckEventFilter.TabIndex = 0;
            this.ckEventFilter.Text = "Event Filter";
            this.ckEventFilter.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridEventLog);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Controls.Add(this.panel4);
            this.tabPage2.Location = new Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(847, 375);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Event Log";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gridEventLog
            // 
            this.gridEventLog.AllowDrop = true;
            this.gridEventLog.AllowUserToAddRows = false;
            this.gridEventLog.AllowUserToOrderColumns = true;
            this.gridEventLog.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.BackColor = Color.WhiteSmoke;
            this.gridEventLog.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.gridEventLog.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridEventLog.BackgroundColor = Color.White;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = SystemColors.Control;
            dataGridViewCellStyle6.Font = new Font("Calibri", 9F);
            dataGridViewCellStyle6.ForeColor = Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle6.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle6.SelectionForeColor = SystemColors.HighlightText;
            this.gridEventLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridEventLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Dock = DockStyle.Fill;
            this.gridEventLog.Location = new Point(3, 70);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = SystemColors.Control;
            dataGridViewCellStyle7.Font = new Font("Calibri", 9F);
            dataGridViewCellStyle7.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle7.NullValue = "1212";
            dataGridViewCellStyle7.SelectionBackColor = Color.FromArgb(192, 192, 255);
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
            this.gridEventLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridEventLog.RowHeadersVisible = false;
            dataGridViewCellStyle8.Font = new Font("Calibri", 9F);
            dataGridViewCellStyle8.ForeColor = Color.Black;
            dataGridViewCellStyle8.SelectionBackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle8.SelectionForeColor = Color.Black;
            this.gridEventLog.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.gridEventLog.RowTemplate.Height = 23;
            this.gridEventLog.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridEventLog.Size = new Size(841, 302);
            this.gridEventLog.TabIndex = 109;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.dtTimeTo);
            this.panel5.Controls.Add(this.txtUsedRecord);
            this.panel5.Controls.Add(this.dtTimeFrom);
            this.panel5.Controls.Add(this.lbUsedRecord);
            this.panel5.Controls.Add(this.lbTo);
            this.panel5.Controls.Add(this.txtMaxRecord);
            this.panel5.Controls.Add(this.rbAllData);
            this.panel5.Controls.Add(this.lbMaxRecord);
            this.panel5.Controls.Add(this.rbSelectTime);
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Location = new Point(3, 27);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(841, 43);
            this.panel5.TabIndex = 108;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(328, 9);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.Size = new Size(138, 22);
            this.dtTimeTo.TabIndex = 153;
            // 
            // txtUsedRecord
            // 
            this.txtUsedRecord.Location = new Point(559, 9);
            this.txtUsedRecord.Name = "txtUsedRecord";
            this.txtUsedRecord.ReadOnly = true;
            this.txtUsedRecord.Size = new Size(71, 22);
            this.txtUsedRecord.TabIndex = 148;
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(159, 9);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.Size = new Size(138, 22);
            this.dtTimeFrom.TabIndex = 152;
            // 
            // lbUsedRecord
            // 
            this.lbUsedRecord.AutoSize = true;
            this.lbUsedRecord.Location = new Point(472, 13);
            this.lbUsedRecord.Name = "lbUsedRecord";
            this.lbUsedRecord.Size = new Size(82, 14);
            this.lbUsedRecord.TabIndex = 147;
            this.lbUsedRecord.Text = "Entries in use";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(303, 13);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(18, 14);
            this.lbTo.TabIndex = 151;
            this.lbTo.Text = "to";
            // 
            // txtMaxRecord
            // 
            this.txtMaxRecord.Location = new Point(738, 9);
            this.txtMaxRecord.Name = "txtMaxRecord";
            this.txtMaxRecord.ReadOnly = true;
            this.txtMaxRecord.Size = new Size(71, 22);
            this.txtMaxRecord.TabIndex = 146;
            // 
            // rbAllData
            // 
            this.rbAllData.AutoSize = true;
            this.rbAllData.Checked = true;
            this.rbAllData.Location = new Point(15, 11);
            this.rbAllData.Name = "rbAllData";
            this.rbAllData.Size = new Size(68, 18);
            this.rbAllData.TabIndex = 149;
            this.rbAllData.TabStop = true;
            this.rbAllData.Text = "All data";
            this.rbAllData.UseVisualStyleBackColor = true;
            // 
            // lbMaxRecord
            // 
            this.lbMaxRecord.AutoSize = true;
            this.lbMaxRecord.Location = new Point(640, 13);
            this.lbMaxRecord.Name = "lbMaxRecord";
            this.lbMaxRecord.Size = new Size(83, 14);
            this.lbMaxRecord.TabIndex = 145;
            this.lbMaxRecord.Text = "Profile entries";
            // 
            // rbSelectTime
            // 
            this.rbSelectTime.AutoSize = true;
            this.rbSelectTime.Location = new Point(106, 11);
            this.rbSelectTime.Name = "rbSelectTime";
            this.rbSelectTime.Size = new Size(50, 18);
            this.rbSelectTime.TabIndex = 150;
            this.rbSelectTime.Text = "from";
            this.rbSelectTime.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ckEventLog);
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Location = new Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(841, 24);
            this.panel4.TabIndex = 1;
            // 
            // ckEventLog
            // 
            this.ckEventLog.AutoSize = true;
            this.ckEventLog.Location = new Point(5, 3);
            this.ckEventLog.Name = "ckEventLog";
            this.ckEventLog.Size = new Size(76, 18);
            this.ckEventLog.TabIndex = 0;
            this.ckEventLog.Text = "Event Log";
            this.ckEventLog.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(855, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::ELVERIX.Properties.Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(423, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(97, 30);
            this.btnStop.TabIndex = 87;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(320, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(97, 30);
            this.btnExportCfg.TabIndex = 86;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ELVERIX.Properties.Resources.excel;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(217, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(97, 30);
            this.btnExport.TabIndex = 34;
            this.btnExport.Text = "Export log";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(114, 6);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(97, 30);
            this.btnWriteMeter.TabIndex = 32;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // CommunicationEvent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(855, 445);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 9F);
            this.Name = "CommunicationEvent";
            this.Text = "Communication Event";
            this.Load += new EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFilter)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
