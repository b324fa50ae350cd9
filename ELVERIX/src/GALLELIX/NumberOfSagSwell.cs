/*
 * Reads a list of meter data items for the configured meter type from a database view and shows
 * them in a grid with tick boxes. Ticked items can be read from the meter over a serial port,
 * either in batches with one list request or one at a time. On load the form reads the meter type
 * from sys.cfg, builds the grid columns and fills the rows, in that order. Both read handlers take
 * port, address and password settings from sys.cfg each time, shake hands first, and always reset
 * the meter and close the port in a finally block. Results go into the ReturnData column, and
 * progress goes to the main window's log.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Database;
using Protocol;
using Dial;
using ELVERIX.Properties;

namespace ELVERIX.GALLELIX
{
    public partial class NumberOfSagSwell : Form
    {
        /// <summary>
        /// Owner window kept as Form; every log call casts it back to Main_GALLELIX.
        /// </summary>
        Form main;
        /// <summary>
        /// Not filled by any method here; LoadDataInGrid uses a local table instead.
        /// </summary>
        DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// Runs the SELECT built in LoadDataInGrid.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        /// <summary>
        /// Meter type read from sys.cfg at load. It filters the command list and picks the protocol
        /// number.
        /// </summary>
        string MeterKind = "";
        /// <summary>
        /// Protocol number taken from MeterKind. It picks the switch branch in the single read and
        /// builds each Protocol object.
        /// </summary>
        int MeterProtocol = 0;
        /// <summary>
        /// Set by the Stop button. Only the single-item read loop checks it, between rows.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Stops the single-item read from being started again while it is running (for example
        /// through DoEvents). It is set only inside btnReadSingle_Click and cleared in its finally
        /// block.
        /// </summary>
        bool busy = false;

        /// <summary>
        /// Sized for 30 entries; no method here reads or writes these arrays.
        /// </summary>
        string[] units = new string[30];
        int[] scales = new int[30];
        /// <summary>
        /// canread gates both read buttons, while Export and the tick menus stay usable. main must
        /// be a Main_GALLELIX, since every log call casts it back.
        /// </summary>
        public NumberOfSagSwell(Main_GALLELIX m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnReadSingle.Enabled = canread;
        }

        /// <summary>
        /// Handles the form's Load event. Labels come first, and MeterKind must be read before the
        /// protocol number is looked up and before rows are loaded by meter type.
        /// </summary>
        private void ReadDateTime_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            CreatGrid_DLMS();
            // Loads only the rows whose GroupCode is "005" for this meter type.
            LoadDataInGrid("005");
        }

        /// <summary>
        /// Replaces the designer's fixed Chinese captions with texts from the Language table, keyed
        /// by name.
        /// </summary>
        private void GetLocalLanguage()
        {
            // Both read buttons show "抄表" in the designer; these keys give them different
            // captions.
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadSingle.Text = lang.GetLanguage("Read");

            btnReadMeter.Text = lang.GetLanguage("ReadWithList");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        /// <summary>
        /// Builds the seven columns by hand. The cell names set here ("Select", "CmdID", "ClassID",
        /// "Obis", "Attribute", "Explain", "ReturnData") are the keys used by every other method,
        /// so renaming one breaks the lookups.
        /// </summary>
        private void CreatGrid_DLMS()
        {
            // Unbinds and clears the grid first, so existing rows and columns are dropped and
            // calling this again starts from an empty grid.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            DataGridViewCheckBoxColumn dgvc = new DataGridViewCheckBoxColumn();
            dgvc.HeaderText = lang.GetLanguage("Select");
            dgvc.Name = "Select";
            dataGridView1.Columns.Add(dgvc);

            DataGridViewTextBoxColumn dgv = new DataGridViewTextBoxColumn();
            dgv.HeaderText = lang.GetLanguage("ID");
            dgv.Name = "CmdID";
            // CmdID, ClassID and Attribute are hidden but still hold the values that make up each
            // request.
            dgv.Visible = false;
            dataGridView1.Columns.Add(dgv);

            dgv = new DataGridViewTextBoxColumn();
            dgv.HeaderText = "ClassID";
            dgv.Name = "ClassID";
            dgv.Visible = false;
            dataGridView1.Columns.Add(dgv);

            dgv = new DataGridViewTextBoxColumn();
            dgv.HeaderText = "Obis";
            dgv.Name = "Obis";
            dgv.Visible = true;
            dataGridView1.Columns.Add(dgv);

            dgv = new DataGridViewTextBoxColumn();
            dgv.HeaderText = "Attribute";
            dgv.Name = "Attribute";
            dgv.Visible = false;
            dataGridView1.Columns.Add(dgv);

            dgv = new DataGridViewTextBoxColumn();
            dgv.HeaderText = lang.GetLanguage("DataExplain");
            dgv.Name = "Explain";
            dgv.Width = 250;
            dataGridView1.Columns.Add(dgv);

            dgv = new DataGridViewTextBoxColumn();
            dgv.HeaderText = lang.GetLanguage("Data");
            dgv.Name = "ReturnData";
            dgv.Width = 200;
            dataGridView1.Columns.Add(dgv);

            // Columns are added by hand, so the grid must not generate its own columns.
            dataGridView1.AutoGenerateColumns = false;
            // Only the tick box column (index 0) can be edited; every text column is read-only.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                if (i == 0) dataGridView1.Columns[i].ReadOnly = false;
                else dataGridView1.Columns[i].ReadOnly = true;
            }

            // Sorting is turned off, so the row order stays the query's Item order. ShowData
            // relies on that order to match answers to rows.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Adds one grid row for each command row of the current meter type. An empty groupCode
        /// loads every group. The grid is expected to be empty, because row i is written straight
        /// after the i-th Rows.Add.
        /// </summary>
        private void LoadDataInGrid(string groupCode)
        {
            string sql = "Select * From {0} Where MeterType='{1}'";
            // Single quotes are doubled before the value is put into the SQL text. A null
            // MeterKind becomes an empty string.
            sql = string.Format(sql, "View_MeterCmdList", (MeterKind ?? "").Replace("'", "''"));
            if (groupCode != "")
            {
                sql += " And GroupCode='{0}' Order By Item";
                // The second Format fills only {0}, because the table and meter type were put in
                // by the first Format.
                sql = string.Format(sql, (groupCode ?? "").Replace("'", "''"));
            }
            else
                sql += " Order By Item";

            DataTable tab = database.GetTable(sql);
            int i = 0;
            // This value is never used in the loop below.
            string cmdhead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            foreach (DataRow row in tab.Rows)
            {
                // AllowUserToAddRows is false, so there is no trailing new row and index i matches
                // the row just added.
                dataGridView1.Rows.Add();
                // Every row starts unticked. The read handlers treat a null or false tick as not
                // selected.
                dataGridView1.Rows[i].Cells["Select"].Value = false;
                dataGridView1.Rows[i].Cells["CmdID"].Value = row["CmdID"].ToString();
                dataGridView1.Rows[i].Cells["ClassID"].Value = row["ClassID"].ToString();
                dataGridView1.Rows[i].Cells["Obis"].Value = row["Obis"].ToString();
                dataGridView1.Rows[i].Cells["Attribute"].Value = row["Attribute"].ToString();
                dataGridView1.Rows[i].Cells["Explain"].Value = row["Explain"].ToString();
                i += 1;
            }
        }

        /// <summary>
        /// Ticks the rows highlighted with full-row selection. menuClear_Click does the reverse.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                dr.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Select all and clear all skip hidden rows. The list read still counts ticked hidden
        /// rows, but the single read skips them.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible) dr.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Visible) dr.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Reads all ticked items in list requests of up to 10 items each. Each answer is passed to
        /// ShowData with the number of ticked rows already handled.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            int i = 0;
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                // Counts ticked rows only to refuse an empty selection. It counts visible and
                // hidden rows alike.
                if ((dr.Cells["Select"].Value == null) || ((bool)dr.Cells["Select"].Value == false))
                { } else i++;
            }
            if (i == 0)
            {
                dlg.ErrorDlg("Please select energy item !");
            }
            else
            {
                IniFiles.IniFiles ini = new IniFiles.IniFiles();
                ini.IniFileName = Application.StartupPath + "\\sys.cfg";
                string COMName = ini.ReadStrValue("COM", "COM", "COM1");
                int Baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
                int Sleepint = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
                int Waittint = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
                // LoopNums is used only by the single read; here each ticked item is requested
                // once.
                uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
                stop = false;
                Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
                protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                string meterno = ini.ReadStrValue("Config", "MeterNo", "");
                string pa = ini.ReadStrValue("Config", "PriAddr", "17");
                string ma = ini.ReadStrValue("Config", "MeterAddr", "");
                string pw = ini.ReadStrValue("Config", "Password", "");

                protocol.SetCom(COMName, Baudrate);
                // Both addresses are left-padded to two characters, so "5" becomes "05". The
                // primary address defaults to "17".
                protocol.SetPara(pa.PadLeft(2, '0'), ma.PadLeft(2, '0'), meterno);
                protocol.Password = pw;
                protocol.HLSkey = null;
                protocol.SleeppingTime = Sleepint;
                protocol.WaittingTime = Waittint;
                string resp = "";
                FormatData fd = new FormatData();
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                    // On a failed handshake the method returns early, but the finally block still
                    // resets the meter and closes the port.
                    if (protocol.ShakingHand(ref resp) == false)
                    {
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        dlg.ErrorDlg(lang.GetLanguage(resp));

                        return;//握手失败 
                    }
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    string res = string.Empty;
                    string cmd = string.Empty;
                    string cmdwithlist = string.Empty;

                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, this.Text + "......");
                    int count1 = 0;
                    int count2 = 0;
                    // Each ticked row adds ClassID, the hex OBIS code and Attribute to cmd. count1
                    // counts the current batch and count2 counts all ticked rows so far.
                    foreach (DataGridViewRow dr in dataGridView1.Rows)
                    {
                        if ((dr.Cells["Select"].Value == null) || ((bool)dr.Cells["Select"].Value == false))
                        { } else
                        {
                            cmdwithlist = cmdwithlist + dr.Cells["ClassID"].Value.ToString() + fd.OBISToString(dr.Cells["Obis"].Value.ToString()) + "0300";
                            cmd = cmd + dr.Cells["ClassID"].Value.ToString() + fd.OBISToString(dr.Cells["Obis"].Value.ToString()) + dr.Cells["Attribute"].Value.ToString();
                            count2 += 1;
                            count1 += 1;
                            // A full batch of 10 is sent right away. For example, 23 ticked rows
                            // give requests of 10, 10 and 3 items, with offsets 0, 10 and 20
                            // passed to ShowData.
                            if (count1 == 10)
                            {
                                // The item count goes in front as two hex digits, so 10 becomes
                                // "0A" and 3 becomes "03".
                                protocol.MeterCmd = count1.ToString("X2") + cmd;
                                res = protocol.ReadWithList();
                                if (res == "" || res == null)
                                {
                                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                }
                                // A failed batch is logged and its rows keep their old ReturnData;
                                // the next batch is still sent.
                                if (res != "" && res != null)
                                    ShowData(res,count2-count1);
                                // Both buffers are cleared so the next batch starts empty.
                                count1 = 0;
                                cmdwithlist = "";  cmd = "";
                            }
                        }
                    }
                    // Sends the rest that did not fill a batch of 10.
                    if (count1 != 0)
                    {
                        protocol.MeterCmd = count1.ToString("X2") + cmd;
                        res = protocol.ReadWithList();
                        if (res == "" || res == null)
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        }
                        if (res != "" && res != null)
                            ShowData(res,count2-count1);
                    }
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                finally { protocol.ResetMeter(); protocol.CloseCom(); this.Cursor = Cursors.Default; }
            }
        }

        /// <summary>
        /// Writes one list answer into the grid. "99" is put in front of the data before it is
        /// decoded, and the decoded text is split on ';' into one value for each item.
        /// </summary>
        private void ShowData(string data,int offset)
        {
            string res = string.Empty;
            FormatData fd = new FormatData();
            res = fd.GetDetailData_DLMS("99" + data);
            string[] dataarr = res.Split(';');
            int count = 0;

            int index = 0;
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if ((dr.Cells["Select"].Value == null) || ((bool)dr.Cells["Select"].Value == false))
                { }
                else
                {
                    count += 1;
                    // Skips the first offset ticked rows, which earlier batches already filled. It
                    // writes at most 10 values, one to each following ticked row, in grid order.
                    if (count > offset)
                    {
                        dr.Cells["ReturnData"].Value = dataarr[index];
                        index += 1;
                        if (index == 10) break;
                    }
                }
            }
        }

        /// <summary>
        /// Formats a raw integer reading with its scaler and unit. For example, str "1234" with
        /// scaler -2 gives 12.34. With unit "Wh" it is then divided by 1000 to 0.01234 and shown
        /// with "kWh".
        /// </summary>
        private string GetValue(string str, int scaler, string unit)
        {
            string strvalue = str;
            // A scaler of 0 leaves the text as it is. Any other scaler needs str to parse as
            // Int64.
            if (scaler != 0)
            {
                strvalue = (Convert.ToInt64(str) * Math.Pow(10.0, scaler)).ToString();
            }
            if (unit != "")
            { 
                // Only the power and energy units listed are moved to kilo by dividing by 1000.
                // Other units are added unchanged.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        strvalue = (Convert.ToDecimal(strvalue) / 1000.000m).ToString();
                        unit = "k"+unit.Trim();
                        break;
                    default:
                        break;
                }
                strvalue = strvalue + " " + unit.Trim();
            }
            return strvalue;
        }

        /// <summary>
        /// Only sets the flag. The single read sees it at its next row, after DoEvents runs this
        /// handler.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Exports the grid as it is shown, including any read results.
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads each ticked, visible row with its own request and repeats the whole pass LoopNums
        /// times. Rows are handled in grid order, and the current cell follows the row being read.
        /// </summary>
        private void btnReadSingle_Click(object sender, EventArgs e)//抄表
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COMName = ini.ReadStrValue("COM", "COM", "COM1");
            int Baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int Sleepint = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int Waittint = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string pa = ini.ReadStrValue("Config", "PriAddr", "17");
            string ma = ini.ReadStrValue("Config", "MeterAddr", "");
            string pw = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(COMName, Baudrate);
            protocol.SetPara(pa.PadLeft(2, '0'), ma.PadLeft(2, '0'), meterno);
            protocol.Password = pw;
            protocol.HLSkey = null;
            protocol.SleeppingTime = Sleepint;
            protocol.WaittingTime = Waittint;
            string resp = "";
            FormatData fd = new FormatData();
            try
            {
                // Set inside try so that the finally block always clears it, including after a
                // failed handshake or a stop.
                busy = true;
                this.Cursor = Cursors.WaitCursor;
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (protocol.ShakingHand(ref resp) == false)
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(resp));

                    return;//握手失败 
                }
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string res = string.Empty;
                string obis = string.Empty;
                string cmd = string.Empty;
                for (int j = 0; j < LoopNums; j++)
                {
                    foreach (DataGridViewRow dr in dataGridView1.Rows)
                    {
                        // DoEvents lets the Stop button's click run during the loop. A return on
                        // stop still goes through finally.
                        System.Windows.Forms.Application.DoEvents();
                        if (stop) return;
                        if (!dr.Visible)
                        { continue; }
                        if ((dr.Cells["Select"].Value == null) || ((bool)dr.Cells["Select"].Value == false))
                        {
                            continue;
                        }

                        // Moves the current cell to this row and repaints, so the user can see
                        // which item is being read.
                        dataGridView1.CurrentCell = dr.Cells[0];
                        dataGridView1.Refresh();
                        switch (MeterProtocol)
                        {
                            // Only the DLMS protocol does anything. Cases 1, 2 and 4 leave the row
                            // as it is.
                            case (int)Protocol.Protocol.ProtocolList.DLMS:
                                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, dr.Cells["Explain"].Value.ToString() + "......");
                                string unit="";int scaler=0;
                                obis = dr.Cells["Obis"].Value.ToString();
                                int cmdid = Convert.ToInt32(dr.Cells["CmdID"].Value.ToString());
                                //获取OBIS码
                                string[] obj = obis.Split(new char[] { '.' });
                                obis = "";
                                // Turns each dotted decimal OBIS part into two hex digits, so
                                // "1.0.1.8.0.255" becomes "0100010800FF". A part above 255 or not
                                // a number throws.
                                for (int i = 0; i < obj.Length; i++) obis += Convert.ToByte(obj[i]).ToString("X2");

                                cmd = dr.Cells["ClassID"].Value.ToString() + obis + dr.Cells["Attribute"].Value.ToString();
                                //获取单位和保留位数
                                if ((dr.Cells["ClassID"].Value.ToString() == "0003" || dr.Cells["ClassID"].Value.ToString() == "0004") && dr.Cells["Attribute"].Value.ToString() == "0200")
                                {
                                    string cmdUnitAndScaler = dr.Cells["ClassID"].Value.ToString() + obis + "0300";
                                    protocol.MeterCmd = cmdUnitAndScaler;
                                    res = protocol.Read();
                                    if (res == "" || res == null)
                                    {
                                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                        dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")";
                                        dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                        // This break leaves the switch, so a failed scaler read
                                        // skips the value read for this row. The row is marked
                                        // yellow and the loop goes on to the next row.
                                        break;
                                    }
                                    res = fd.GetDetailData_DLMS(res);
                                    string[] data = res.Split(';');
                                    // The decoded scaler/unit answer is read as "scaler;unit
                                    // code". The code is turned into a unit text by FormatData.
                                    scaler = Convert.ToInt16(data[0]);
                                    unit = fd.GetDlmsUnit(Convert.ToByte(data[1]));
                                }

                                protocol.MeterCmd = cmd;
                                res = protocol.Read();
                                if (res == "" || res == null)
                                {
                                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                    dr.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")";
                                    dr.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                    break;
                                }
                                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                                // The value is shown scaled and with its unit via GetValue. White
                                // background replaces any yellow left by an earlier failure.
                                dr.Cells["ReturnData"].Value = GetValue(fd.GetDetailData_DLMS(res), scaler, unit);
                                dr.Cells["ReturnData"].Style.BackColor = Color.White;

                                break;
                            case 1:

                                break;
                            case 2:
                                break;
                            case 4:
                                break;
                        }//switch (MeterProtocol)
                    }//foreach
                }

            }
            finally { protocol.ResetMeter(); protocol.CloseCom(); this.Cursor = Cursors.Default; busy = false; }

        }
    }
}
