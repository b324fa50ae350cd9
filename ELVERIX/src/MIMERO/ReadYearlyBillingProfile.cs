/*
 * Reads a profile from a meter over a serial DLMS link and shows it in a grid that can be exported
 * to Excel. The Read handler takes its port and meter settings from sys.cfg, performs a handshake,
 * then reads the object's entries in use, profile entries and capture objects, the last of which
 * CreatLoadCurveGrid turns into grid columns. It then reads unit and scaler pairs from a second
 * object through GetUnitAndScale and pulls the buffer block by block into DisplayLoadProfile. The
 * units and scales arrays are shared by index, so entry i describes grid column i+1, column 0
 * being the row number. Stop only sets a flag, which the block loop checks between blocks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ELVERIX.Properties;

namespace ELVERIX.MIMERO
{
    public partial class ReadYearlyBillingProfile : Form
    {
        /// <summary>
        /// Holds a query table for the profile item lookups in CreatLoadCurveGrid, built with the
        /// kind taken from DatabaseFunc.
        /// </summary>
        private DataTable tabMeterCmdGroup = new DataTable();
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private MyDlg dlg = new MyDlg();
        private Language lang = new Language();

        /// <summary>
        /// Set by the Stop button and checked before each block; btnRead_Click clears it before
        /// reading, so a stale Stop click never cancels a new read.
        /// </summary>
        private string MeterKind = "";
        private int MeterProtocol = 0;
        private bool stop = false;

        /// <summary>
        /// Per-column unit tags, indexed by capture object with grid column i+1 matching entry i.
        /// Besides real unit names it holds the markers "DateTime", "Status_3" and "Status_1",
        /// which DisplayLoadProfile uses to pick a formatter. Both arrays hold 60 entries, so a
        /// profile must have no more than 60 capture objects.
        /// </summary>
        private string[] units = new string[60];
        private int[] scales = new int[60];

        /// <summary>
        /// Kept as a Form and cast to Main_MIMERO each time progress or failures are written to its
        /// log.
        /// </summary>
        private Form main;

        /// <summary>
        /// Used by GetUnitAndScale and DisplayLoadProfile; btnRead_Click declares its own local
        /// FormatData, which hides this field inside that method.
        /// </summary>
        FormatData formatData = new FormatData();

        public ReadYearlyBillingProfile(Main_MIMERO m, bool canread)
        {
            InitializeComponent();
            main = m;
            // The caller decides whether reading is allowed at all; export and stop stay enabled
            // either way.
            btnRead.Enabled = canread;
        }

        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        private void GetLocalLanguage()//多语言
        {
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnRead.Text = lang.GetLanguage("Read");
            this.Text = lang.GetLanguage("ReadYearlyBillingProfile");
            rbAllData.Text = lang.GetLanguage("AllData");
            rbSelectTime.Text = lang.GetLanguage("From");
            lbTo.Text = lang.GetLanguage("To");
            lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
            lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
        }


        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The export works on whatever the grid currently shows, including a partial
                // result left by Stop or a failed block.
                ExportFileTool.SaveToExcel(gridLoadProfile);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Each array entry is "classId;obisHex;attribute" for one capture object; one grid column
        /// is added per entry after the index column.
        /// </summary>
        private void CreatLoadCurveGrid(string[] arrary)
        {
            gridLoadProfile.Columns.Clear();
            int RegisterCount = arrary.Length;
            gridLoadProfile.Columns.Add("Index", "NO.");
            // A meter with no capture objects yields a single empty string after the split, so
            // only the index column is kept.
            if (arrary[0] == "") return;

            for (int i = 0; i < RegisterCount; i++)
            {
                string Ccn = "";
                string items = arrary[i];
                string[] item = items.Split(new char[] { ';' });


                string ClassId=item[0];
                string Obis=item[1];

                string Obis2 = "";
                for (int k = 0; k < 6; k++)
                {
                    switch(k)
                    {
                        case 0:
                            Obis2+=Convert.ToByte(Obis.Substring(2*k,2),16)+"-";
                            break;
                        case 1:
                            Obis2+=Convert.ToByte(Obis.Substring(2*k,2),16)+":";
                            break;
                        default:
                            Obis2+=Convert.ToByte(Obis.Substring(2*k,2),16)+".";
                            break;
                    }
                }
                Obis=Obis2.Substring(0,Obis2.Length-1);
                string Atrribute=item[2];


                string sql="Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
                // ClassId and Attribute have their quotes doubled because they come from meter
                // text, while Obis is built only from digits and separators.
                sql=string.Format(sql,ClassId.Replace("'", "''"),Obis,Atrribute.Replace("'", "''"));
       
                DataTable tab=database.GetTable(sql);
                units[i] = "";
                // When the item is known, the header comes from the language file, keyed by
                // "proFileItem" plus the Item value. The clock object, or any attribute 5, is
                // tagged as a date-time, and two status objects get their own tags. Unknown items
                // fall back to showing the OBIS string as the header.
                if (tab.Rows.Count != 0)
                {
                    string Item = tab.Rows[0]["ItemName"].ToString();//获得字符串
                    Ccn = lang.GetLanguage(("proFileItem") + tab.Rows[0]["Item"].ToString());
                    if(Obis=="0-0:1.0.0.255" || Atrribute == "5")
                        units[i]="DateTime";
                    if (Obis == "0-0:96.10.3.255") units[i] = "Status_3";
                    if (Obis == "0-0:96.10.2.255") units[i] = "Status_1";
                }
                else
                {
                    Ccn = Obis;
                }
                // The column index is i+1 because column 0 is the "NO." index column.
                gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), Ccn);
                if (units[i].Contains("Status")) //如果为状态字
                    gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }

        }



        /// <summary>
        /// Takes the raw reply for the unit object, drops its first four hex characters, splits it
        /// into one entry per column, and reads each entry as "scaler;unitCode". The reply must
        /// list entries in the same order as the capture objects, because entry i is written to
        /// units[i], scales[i] and grid column i+1.
        /// </summary>
        private void GetUnitAndScale(string data)
        {
            data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
            string data1 = data;
            string[] arr1 = data1.Split(';');

            for (int i = 0; i < arr1.Length; i++)
            {
                data = formatData.GetDetailData_DLMS(arr1[i]);

                string data2 = data;
                string[] arr2 = data2.Split(';');

                data = formatData.GetDlmsUnit(Convert.ToByte(arr2[1]));
                // A unit name found here overwrites any tag set by CreatLoadCurveGrid; an empty
                // name leaves that tag in place.
                if (data != "")
                    units[i] = data;
                // Power and energy units get a "k" prefix, and GetProfileData then divides values
                // carrying these prefixed names by 1000. For example, "Wh" becomes "kWh".
                switch (data)
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        units[i] = "k" + units[i];
                        break;
                }
                scales[i] = Convert.ToInt16(arr2[0]);

                // The unit is appended to the header only for real units, giving for instance
                // "name[kWh]"; date-time and status columns keep their plain header.
                if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
                {
                    DataGridViewColumn column = gridLoadProfile.Columns[i + 1];
                    column.HeaderText = column.HeaderText + "[" + units[i] + "]";
                }
            }

        }

        /// <summary>
        /// Runs the whole read in order: handshake, entries in use, profile entries, capture
        /// objects, units and scales, then the buffer. Each step depends on the one before it,
        /// since columns must exist before units are attached and units must be set before rows are
        /// formatted. Any empty reply logs the error and returns, and the finally block still
        /// resets the meter and closes the port.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string portno = ini.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            // The addresses are padded to two characters before SetPara, so a configured "5" is
            // sent as "05".
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Passwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(portno, baudrate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Passwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;

            string strReturn = "";
            FormatData formatData = new FormatData();
            // Clears the old columns before the handshake, so a read that fails early leaves no
            // stale layout behind.
            gridLoadProfile.Columns.Clear();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnRead.Enabled = false;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref strReturn))
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");

                    dlg.ErrorDlg(lang.GetLanguage(strReturn));
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string returnStr = string.Empty;
                string ClassId = string.Empty;
                string Obis = string.Empty;
                string Attribute = string.Empty;
                string MeterCmd = string.Empty;
                ClassId = "0007";
                // ClassId "0007" plus this OBIS names the profile object read below. Each request
                // then ends with a different attribute suffix: "07" for entries in use, "08" for
                // profile entries, "03" for capture objects and "02" for the buffer.
                Obis = formatData.OBISToString("0.0.99.98.14.255"); //取得当前负荷曲线可读长度
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");

                MeterCmd = ClassId + Obis + "0700";
                protocol.MeterCmd = MeterCmd;
                // DoEvents keeps the form responsive, including the Stop button, during the
                // blocking serial reads.
                System.Windows.Forms.Application.DoEvents();//不致于卡死
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                txtUsedRecord.Text = formatData.GetDetailData_DLMS(returnStr);


                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");

                MeterCmd = ClassId + Obis + "0800";
                protocol.MeterCmd = MeterCmd;
                System.Windows.Forms.Application.DoEvents();//不致于卡死
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                txtMaxRecord.Text = formatData.GetDetailData_DLMS(returnStr);


                //--得到抄读通道--
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");

                MeterCmd = ClassId + Obis + "0300";
                protocol.MeterCmd = MeterCmd;
                System.Windows.Forms.Application.DoEvents();//不致于卡死
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                returnStr = formatData.GetDetailData_DLMS(returnStr);

                string temp = returnStr;
                // The decoded capture object list uses '&' between objects, giving one array entry
                // per column.
                string[] arr = temp.Split('&');

                CreatLoadCurveGrid(arr);
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                int Column = arr.Length;
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");

                // Units and scalers come from a separate object, read with attribute 2.
                MeterCmd = "0007" + formatData.OBISToString("1.0.94.7.8.255") + "0200";
                protocol.MeterCmd = MeterCmd;
                System.Windows.Forms.Application.DoEvents();//不致于卡死
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    return;
                }
                else
                    ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                GetUnitAndScale(returnStr);

                //--得到输入的时间段中的数据--
                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
                // "0200" asks for the whole buffer. The other branch uses "0201" to add a
                // selective-access range built from the two pickers.
                if (rbAllData.Checked)
                    MeterCmd = ClassId + Obis + "0200";
                else
                {
                    int yr1 = dtTimeFrom.Value.Year;
                    int mon1 = dtTimeFrom.Value.Month;
                    int day1 = dtTimeFrom.Value.Day;
                    // DayOfWeek runs from 0 for Sunday to 6, so the padded string is "00" to "06";
                    // only Sunday's "00" is replaced, giving "07", while Monday stays "01".
                    string week1 = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07"); ;
                    // Year, month, day, hour and minute are each written as hex. For example,
                    // minute 30 becomes "1E" and a four-digit year fills four hex digits. The
                    // fields that follow are filled with zeros.
                    string SelectTimeStr_From = yr1.ToString("X4") + mon1.ToString("X2") + day1.ToString("X2") + week1 + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2") + "0000000000";
                    yr1 = dtTimeTo.Value.Year;
                    mon1 = dtTimeTo.Value.Month;
                    day1 = dtTimeTo.Value.Day;
                    week1 = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07"); ;
                    string SelectTimeStr_To = yr1.ToString("X4") + mon1.ToString("X2") + day1.ToString("X2") + week1 + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2") + "0000000000";
                    // The two encoded times are placed into a fixed hex template that forms the
                    // range request.
                    string SelectTimeStr = "010204020412000809060000010000FF0F02120000090C" + SelectTimeStr_From + "090C" + SelectTimeStr_To + "0100";

                    MeterCmd = ClassId + Obis + "0201" + SelectTimeStr;
                }
                protocol.MeterCmd = MeterCmd;
                System.Windows.Forms.Application.DoEvents();//不致于卡死
                bool DataBlockOk = true;
                bool blockValid = false;
                int LoopCount = 1;
                stop = false;
                // ReadLoadProfile updates DataBlockOk by reference, and the loop runs until it
                // turns false, Stop is pressed, a reply is empty, or a "0100" reply arrives.
                while (DataBlockOk)
                {
                    System.Windows.Forms.Application.DoEvents();//不致于卡死
                    if (stop)
                    {
                        break;
                    }
                    // Only the first call passes false for blockValid; every later call passes
                    // true.
                    if (LoopCount == 1)
                        blockValid = false;
                    else
                        blockValid = true;
                    returnStr = protocol.ReadLoadProfile(ref DataBlockOk, blockValid);//true:不需要下发读取下一块数据的报文
                    if (returnStr == "" || returnStr == null)
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    

                    // A "0100" reply ends the read as a success without adding any rows.
                    if (returnStr == "0100")
                    {
                        ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        return;
                    }
                    else
                    {
                        
                        // LoopCount tells DisplayLoadProfile whether it is handling the first
                        // block, whose header it must strip.
                        DisplayLoadProfile(returnStr, LoopCount);
                        LoopCount++;
                    }
                }

                ((Main_MIMERO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                // Runs on every exit path, including a handshake failure, an early return inside
                // the loop, and a stop.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnRead.Enabled = true;
            }
        }

        /// <summary>
        /// Applies the scaler as a power of ten, then divides by 1000 for the "k" units set in
        /// GetUnitAndScale. For example, a raw 12345 with scaler -1 and unit "kWh" gives 1234.5 and
        /// then 1.2345. A scaler of 0 leaves the text untouched.
        /// </summary>
        private string GetProfileData(string data, int scaler, string unit)//根据unit和scaler得到真实
        {
            string RealData = data;
            if (scaler != 0)
            {
                RealData = (Convert.ToDouble(RealData) * System.Math.Pow(10, scaler)).ToString();
            }
            if (unit != "")
            {
                switch (unit.Trim())
                {
                    case "kw":
                    case "kVA":
                    case "kvar":
                    case "kWh":
                    case "kVAh":
                    case "kvarh":
                    case "kW":
                        RealData = (Convert.ToDecimal(RealData) / 1000.000m).ToString();
                        break;
                }
            }
            return RealData;
        }

        /// <summary>
        /// Turns one buffer block into grid rows: each row is split on '&amp;' and each field on
        /// ';', and the fields are formatted by their units tag. Row numbers come from the current
        /// row count, so numbering continues across blocks.
        /// </summary>
        private void DisplayLoadProfile(string data, int index)//显示负荷曲线数据
        {
            string Data = "";
            if (index == 1)
            {
                int selectCount = Convert.ToInt16(data.Substring(2, 2), 16);//如果时间不在区间内，则根据选择模式（RangeDescriptor）表示返回模式2的0块数据
                if (selectCount == 0)//【80,1C】
                    return;

                // Above 128, the low bits give the number of extra length bytes to skip. For
                // example, 0x82 (130) skips 2 bytes, so the data starts at character 4 + 2*2 = 8.
                if (selectCount > 128)//去掉块头
                {
                    int bitscount = selectCount - 128;
                    data = data.Substring(4 + (bitscount) * 2);
                }
                else
                    data = data.Substring(4);
            }

            Data = formatData.GetDetailData_DLMS(data);

            string datablock = Data;//取得每块中各条负荷曲线数据                
            string[] block = datablock.Split('&');
            int i = 0;
            //- 显示-		
            for (i = 0; i < block.Length; i++)
            {
                int indexCount = gridLoadProfile.Rows.Count;
                string value = block[i];
                string[] arr = value.Split(';');
                string[] tempstr = new string[arr.Length + 1];
                // Slot 0 holds the row number, so field j-1 maps to slot j, and its units and
                // scales entries likewise sit at j-1.
                for (int j = 0; j < arr.Length + 1; j++)
                {
                    if (j == 0)
                        tempstr[j] = (indexCount + 1).ToString();
                    else
                    {
                        if (units[j-1] == "DateTime")
                        {
                            tempstr[j] = formatData.FormatDateTime(arr[j-1], true, false);
                        }
                        else if (units[j - 1].Contains("Status_3"))
                        {
                            tempstr[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(arr[j - 1]));
                        }
                        else if (units[j - 1].Contains("Status_1"))
                        {
                            tempstr[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(arr[j - 1]));
                        }
                        else
                        {
                            tempstr[j] = GetProfileData(arr[j - 1], scales[j - 1], units[j - 1]);
                        }
                    }

                }
                gridLoadProfile.Rows.Add(tempstr);
                // Moving the current cell to the newest row keeps the view scrolled to the latest
                // data while blocks arrive.
                gridLoadProfile.CurrentCell = gridLoadProfile.Rows[indexCount].Cells[0];
            }
        }

    }
}
