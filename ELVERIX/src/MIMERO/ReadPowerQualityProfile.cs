/*
 * A form that reads one profile from a meter over DLMS and shows it in a grid. btnRead_Click loads
 * port and meter settings from sys.cfg, does the handshake, then reads the profile's capture
 * period, entry counts, column list, units and scales, and finally its buffer in blocks.
 * CreatLoadCurveGrid and GetUnitAndScale fill the shared units and scales arrays by column
 * position. DisplayLoadProfile then uses those arrays to turn each raw cell into a date, a status
 * text or a scaled number. The Stop button only sets a flag that the block loop checks, and Export
 * saves the grid as it stands.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;

namespace ELVERIX.MIMERO
{
  public partial class ReadPowerQualityProfile : Form
  {
    #region ------------------------ 成員變數 ------------------------

    /// <summary>
    /// 表格設置參數
    /// </summary>
    private DataTable tabMeterCmdGroup = new DataTable();

    /// <summary>
    /// Owning main window; every step of a read writes its progress and failures to its log.
    /// </summary>
    private Main_MIMERO main;

    private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
    private MyDlg dlg = new MyDlg();
    private Language lang = new Language();
    private string MeterKind = "";
    int MeterProtocol = 0;
    /// <summary>
    /// Set by the Stop button and polled once per buffer block. It is cleared at the start of each
    /// read so an earlier stop does not end the next read.
    /// </summary>
    private bool stop = false;
    /// <summary>
    /// Per-column markers, indexed from 0 for the first data column, which is grid column 1. Each
    /// holds a unit text, "DateTime", "Status_1", "Status_3" or "". Both arrays are sized for up to
    /// 60 profile columns.
    /// </summary>
    string[] units = new string[60];
    int[] scales = new int[60];
    FormatData formatData = new FormatData();
    #endregion

    #region ------------------------ 成員方法 ------------------------
    //构造函数
    public ReadPowerQualityProfile(Main_MIMERO m, bool canread)
    {
      InitializeComponent();
      main = m;
      // When canread is false the Read button starts disabled; Stop and Export stay usable.
      btnRead.Enabled = canread;
    }

    //slelct_Form_Load
    private void ReadEnergy_Load(object sender, EventArgs e)
    {
      GetLocalLanguage();
    }

    //multiLanguage 多语言控制
    private void GetLocalLanguage()
    {
      // Replaces the texts set at design time with entries from the language table, so the form
      // shows the current language once it loads.
      btnExport.Text = lang.GetLanguage("Export");
      btnStop.Text = lang.GetLanguage("Stop");
      btnRead.Text = lang.GetLanguage("Read");
      this.Text = lang.GetLanguage("ReadPowerQualityProfile");
      rbAllData.Text = lang.GetLanguage("AllData");
      rbSelectTime.Text = lang.GetLanguage("From");
      lbTo.Text = lang.GetLanguage("To");
      lbUsedRecord.Text = lang.GetLanguage("EntriesInUse");
      lbMaxRecord.Text = lang.GetLanguage("ProfileEntries");
      lbCapturePeriod.Text = lang.GetLanguage("CapturePeriod");
    }

    private void btnStop_Click(object sender, EventArgs e)
    {
      // Only raises the flag; the read loop sees it at its next pass, after Application.DoEvents
      // has let this click run.
      stop = true;
    }

    //导出报表
    private void btnExport_Click(object sender, EventArgs e)
    {
      try
      {
        this.Cursor = Cursors.WaitCursor;
        ExportFileTool.SaveToExcel(gridLoadProfile);
      }
      finally
      {
        // Restores the cursor even when saving throws.
        this.Cursor = Cursors.Default;
      }
    }

    //初始表格
    private void CreatLoadCurveGrid(string[] arrary)
    {
      // Column 0 is always the "NO." row counter, so the data column for entry i sits at index i +
      // 1.
      gridLoadProfile.Columns.Clear();
      int length = arrary.Length;
      gridLoadProfile.Columns.Add("Index", "NO.");
      // An empty first entry means the profile has no columns, so the grid keeps only the counter
      // column.
      if (arrary[0] == "")
        return;
      for (int i = 0; i < length; i++)
      {
        string header = "";
        string s = arrary[i];
        // Each entry is "classID;obisHex;attribute", with the OBIS as 12 hex digits.
        string[] tmp = s.Split(';');
        string classID = tmp[0];
        string obis = tmp[1];
        string st = "";
        // Turns each hex byte into decimal and adds "-", ":" or "." after it. For example
        // "0100010800FF" becomes "1-0:1.8.0.255." before the trailing dot is cut off.
        for (int j = 0; j < 6; j++)
        {
          switch (j)
          {
            case 0: st += Convert.ToByte(obis.Substring(2 * j, 2), 16) + "-"; break;
            case 1: st += Convert.ToByte(obis.Substring(2 * j, 2), 16) + ":"; break;
            default: st += Convert.ToByte(obis.Substring(2 * j, 2), 16) + "."; break;
          }
        }
        obis = st.Substring(0, st.Length - 1);
        string attribute = tmp[2];
        string sql = "Select * From ProfileItems Where ClassID='{0}' And OBIS='{1}' And Attribute='{2}'";
        // Single quotes are doubled so each value stays inside its SQL string literal.
        sql = string.Format(sql, classID.Replace("'", "''"), obis.Replace("'", "''"), attribute.Replace("'", "''"));
        DataTable tab = database.GetTable(sql);
        // Cleared first so a marker from an earlier read does not stay on this column.
        units[i] = "";
        if (tab.Rows.Count != 0)
        {
          string itemName = tab.Rows[0]["ItemName"].ToString();
          header = lang.GetLanguage("proFileItem" + tab.Rows[0]["Item"].ToString());
          // A column with the clock OBIS, or any column whose attribute is "5", is shown as a
          // date-time. The two status OBIS values pick which status decoder DisplayLoadProfile
          // uses.
          if (obis == "0-0:1.0.0.255" || attribute == "5")
            units[i] = "DateTime";
          if (obis == "0-0:96.10.3.255")
            units[i] = "Status_3";
          if (obis == "0-0:96.10.2.255")
            units[i] = "Status_1";
        }
        else
          header = obis;
        gridLoadProfile.Columns.Add("Columns" + (i + 1).ToString(), header);
        if (units[i].Contains("Status"))
          gridLoadProfile.Columns[i + 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
      }
    }

    private void GetUnitAndScale(string data)
    {
      // Cuts the first four hex characters, then splits the rest into one element per column, in
      // the same order as the column list.
      data = formatData.GetDetailData_DLMS_Only02(data.Substring(4));
      string tmp = data;
      string[] arrary = tmp.Split(';');
      for (int i = 0; i < arrary.Length; i++)
      {
        data = formatData.GetDetailData_DLMS(arrary[i]);
        string str = data;
        string[] arr = str.Split(';');
        // Each element gives "scaler;unitCode". The code is turned into unit text, and an empty
        // result keeps the marker CreatLoadCurveGrid set.
        data = formatData.GetDlmsUnit(Convert.ToByte(arr[1]));
        if (data != "")
          units[i] = data;
        switch (data)
        {
          case "w":
          case "VA":
          case "var":
          case "Wh":
          case "VAh":
          case "varh":
          case "W":
            // Power and energy units get a "k" prefix, matching GetProfileData, which divides
            // those values by 1000.
            units[i] = "k" + units[i];
            break;
          default: break;
        }
        // Scaler is a power of ten for GetProfileData, for example -2 multiplies the raw value by
        // 0.01.
        scales[i] = Convert.ToInt16(arr[0]);
        // Only real units are added to the header, for example "[kWh]"; date-time and status
        // columns keep their plain names.
        if (units[i] != "" && units[i] != "DateTime" && units[i] != "Status_3" && units[i] != "Status_1")
        {
          DataGridViewColumn col = gridLoadProfile.Columns[i + 1];
          col.HeaderText = col.HeaderText + "[" + units[i] + "]";
        }
      }
    }

    /// <summary>
    /// 读取电压数据
    /// </summary>
    private void btnRead_Click(object sender, System.EventArgs e)
    {
      IniFiles.IniFiles ini = new IniFiles.IniFiles();
      ini.IniFileName = Application.StartupPath + "\\sys.cfg";
      // Each setting falls back to the default given here when sys.cfg lacks it.
      string portNum = ini.ReadStrValue("COM", "COM", "COM1");
      int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
      int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
      int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
      uint loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
      stop = false;
      Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
      protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", Boolean.FalseString));
      string no = ini.ReadStrValue("Config", "MeterNo", "");
      string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
      string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
      string password = ini.ReadStrValue("Config", "Password", "");
      protocol.SetCom(portNum, baudRate);
      protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), no);
      protocol.Password = password;
      protocol.HLSkey = null;
      protocol.SleeppingTime = sleepTime;
      protocol.WaittingTime = waitTime;
      string s = "";
      FormatData fd = new FormatData();
      // Old columns are cleared before connecting, so a failed read leaves an empty grid, not
      // stale data.
      gridLoadProfile.Columns.Clear();
      try
      {
        this.Cursor = Cursors.WaitCursor;
        btnRead.Enabled = false;
        main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
        // On failure the error text in s is shown in a dialog as well as the log. The finally
        // block still resets the meter and closes the port.
        if (protocol.ShakingHand(ref s) == false)
        {
          main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
          dlg.ErrorDlg(lang.GetLanguage(s));
          return;
        }
        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
        string context = string.Empty;
        string classId = string.Empty;
        string logical = string.Empty;
        string obis = string.Empty;
        classId = "0007";
        obis = fd.OBISToString("1.0.94.7.7.255");
        main.WriteLogInRichedit(Color.Black, lbCapturePeriod.Text + "......");
        // The command is class ID, OBIS hex and a suffix. The suffix picks what is read: 04
        // capture period, 07 entries in use, 08 profile entries, 03 columns and 02 the buffer.
        logical = classId + obis + "0400";
        protocol.MeterCmd = logical;
        Application.DoEvents();
        context = protocol.Read();
        if (context == "" || context == null)
        {
          main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
          return;
        }
        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
        context = fd.GetDetailData_DLMS(context);
        // The period comes back in seconds and is shown in whole minutes, for example 900 gives
        // "15 min".
        txtCapturePeriod.Text = (Convert.ToUInt32(context) / 60).ToString() + " min";

        main.WriteLogInRichedit(Color.Black, lbUsedRecord.Text + "......");
        logical = classId + obis + "0700";
        protocol.MeterCmd = logical;
        Application.DoEvents();
        context = protocol.Read();
        if (context == "" || context == null)
        {
          main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
          return;
        }
        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
        txtUsedRecord.Text = fd.GetDetailData_DLMS(context);

        main.WriteLogInRichedit(Color.Black, lbMaxRecord.Text + "......");
        logical = classId + obis + "0800";
        protocol.MeterCmd = logical;
        Application.DoEvents();
        context = protocol.Read();
        if (context == "" || context == null)
        {
          main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
          return;
        }
        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
        txtMaxRecord.Text = fd.GetDetailData_DLMS(context);

        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Channel") + "......");
        logical = classId + obis + "0300";
        protocol.MeterCmd = logical;
        Application.DoEvents();
        context = protocol.Read();
        if (context == "" || context == null)
        {
          main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
          return;
        }
        context = fd.GetDetailData_DLMS(context);
        string tmp = context;
        // Column definitions are separated by '&'.
        string[] arrary = tmp.Split('&');
        // The grid columns must exist before GetUnitAndScale, which edits the header of column i +
        // 1.
        CreatLoadCurveGrid(arrary);
        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

        int length = arrary.Length;

        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("UnitAndScale") + "......");
        // Units and scales come from a separate object, 1.0.94.7.5.255 attribute 2, and are
        // matched to the columns by position only.
        logical = "0007" + fd.OBISToString("1.0.94.7.5.255") + "0200";
        protocol.MeterCmd = logical;
        Application.DoEvents();
        context = protocol.Read();
        if (context == "" || context == null)
        {
          main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
          return;
        }
        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
        GetUnitAndScale(context);

        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Data") + "......");
        if (rbAllData.Checked)
          logical = classId + obis + "0200";
        else
        {
          int iYear = dtTimeFrom.Value.Year;
          int iMonth = dtTimeFrom.Value.Month;
          int iDay = dtTimeFrom.Value.Day;
          // Sunday gives "00", which is changed to "07", so days run 01 for Monday to 07 for
          // Sunday.
          string st = ((int)dtTimeFrom.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
          // Builds the date-time as hex: year in four digits, then month, day, weekday, hour and
          // minute in two each, then ten zero hex digits. For example 14:30 becomes "0E1E".
          string strDateFrom = iYear.ToString("X4") + iMonth.ToString("X2") + iDay.ToString("X2") + st
              + dtTimeFrom.Value.Hour.ToString("X2") + dtTimeFrom.Value.Minute.ToString("X2")
              + "0000000000";
          iYear = dtTimeTo.Value.Year;
          iMonth = dtTimeTo.Value.Month;
          iDay = dtTimeTo.Value.Day;
          st = ((int)dtTimeTo.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
          string strDateTo = iYear.ToString("X4") + iMonth.ToString("X2") + iDay.ToString("X2") + st
              + dtTimeTo.Value.Hour.ToString("X2") + dtTimeTo.Value.Minute.ToString("X2")
              + "0000000000";
          // Wraps the from and to date-times in a fixed hex prefix for the ranged buffer read. The
          // range is taken from the pickers as they are, with no check that from is before to.
          string capturedObject = "01" + "0204" + "02" + "04" + "12" + "0008" + "09" + "06" + "0000010000FF" + "0F" + "02" + "12" + "0000" + "09" + "0C"
                                  + strDateFrom + "09" + "0C" + strDateTo + "0100";
          logical = classId + obis + "0201" + capturedObject;
        }
        protocol.MeterCmd = logical;
        Application.DoEvents();
        bool flag = true;
        bool Continue = false;
        int packCount = 1;
        stop = false;
        // ReadLoadProfile clears flag through ref when no further block is due, which ends the
        // loop.
        while (flag)
        {
          Application.DoEvents();
          if (stop)
            break;
          // Only the first request starts a new read; later calls ask for the next block of the
          // same read.
          if (packCount == 1)
            Continue = false;
          else
            Continue = true;
          context = protocol.ReadLoadProfile(ref flag, Continue);
          if (context == "" || context == null)
          {
            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
            return;
          }
          // "0100" is handled as a reply with no entries, so the read ends as a success with
          // nothing shown.
          if (context == "0100")
          {
            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            return;
          }
          // packCount tells DisplayLoadProfile whether the block still carries the array header.
          DisplayLoadProfile(context, packCount);
          packCount++;
        }
        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
      }
      finally
      {
        protocol.ResetMeter();
        protocol.CloseCom();
        btnRead.Enabled = true;
        this.Cursor = Cursors.Default;
      }
    }

    private string GetProfileData(string data, int scaler, string unit)
    {
      
      string s = data;
      // Applies the power-of-ten scaler first. For example raw "12345" with scaler -1 gives
      // 1234.5.
      if (scaler != 0)
      {
        s = (Convert.ToDouble(s) * Math.Pow(10, scaler)).ToString();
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
            // The divisor is decimal 1000.000, so k-units are divided by 1000: 1234.5 kWh-raw
            // becomes 1.2345.
            s = (Convert.ToDecimal(s) / new decimal(1000000, 0, 0, false, 3)).ToString();
            break;
          default: break;
        }
      }
      return s;
    }

    private void DisplayLoadProfile(string data, int index)
    {
      string st = "";
      // Only the first block starts with a type byte and a length. Later blocks carry rows only.
      if (index == 1)
      {
        // Reads the length byte. 0 means an empty buffer, so nothing is added. Above 128 the low
        // bits give how many length bytes follow, for example 0x82 skips two more bytes, eight hex
        // characters in all.
        int num = Convert.ToInt16(data.Substring(2, 2), 16);
        if (num == 0)
          return;
        else if (num > 128)
        {
          int count = num - 128;
          data = data.Substring(4 + count * 2);
        }
        else
          data = data.Substring(4);
      }
      st = formatData.GetDetailData_DLMS(data);

      string bk = st;
      // Rows are separated by '&' and cells by ';', in column-list order.
      string[] rowsArrary = bk.Split('&');
      for (int i = 0; i < rowsArrary.Length; i++)
      {
        // The row number comes from the rows already in the grid, so numbering runs on across
        // blocks.
        int num = gridLoadProfile.Rows.Count;
        string s = rowsArrary[i];
        string pr = s;
        string[] colunmArrary = pr.Split(';');
        string[] rowArrary = new string[colunmArrary.Length + 1];
        for (int j = 0; j < colunmArrary.Length + 1; j++)
        {
          if (j == 0)
            rowArrary[j] = (num + 1).ToString();
          else
          {
            // Each cell's format is picked by its column marker: date-time, one of two status
            // decoders, or a scaled number.
            if (units[j - 1] == "DateTime")
            {
              rowArrary[j] = formatData.FormatDateTime((colunmArrary[j - 1]), true, false);
            }
            else if (units[j-1].Contains("Status_3"))//print status_3.
            {
              rowArrary[j] = formatData.GetMeterInternalStatusExplain(Convert.ToUInt32(colunmArrary[j - 1]));
            }
            else if (units[j-1].Contains("Status_1"))//print status_1.
            {
              rowArrary[j] = formatData.GetLoadProfileStatusExplain(Convert.ToByte(colunmArrary[j - 1]));
            }
            else
            {
              rowArrary[j] = GetProfileData(colunmArrary[j - 1], scales[j - 1], units[j - 1]);
            }
          }
        }
        gridLoadProfile.Rows.Add(rowArrary);
        // Moves the current cell to the new row so the grid scrolls to it as blocks arrive.
        gridLoadProfile.CurrentCell = gridLoadProfile.Rows[num].Cells[0];
      }
    }
    #endregion
  }
}
