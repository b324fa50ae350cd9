/*
 * Builds a grid of energy read items for the configured meter type, lets the user tick rows, reads
 * their values from the meter over the serial link and shows scaled values with units in the grid.
 * On load, the meter type comes from sys.cfg, and the command rows for that type and group are
 * pulled from the database. The two read buttons open a Protocol session from the same sys.cfg
 * settings and run a handshake first. The list read sends ticked rows in batches of ten and fills
 * the shared units and scales arrays before ShowData uses them; the single read queries one row at
 * a time. Both read loops check the stop flag between rows, and both close the port in a finally
 * block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Database;
using Protocol;
using IniFiles;
using Trial;

namespace ELVERIX.SYVIZA
{
    public partial class ReadExcessDemandEnergy : Form
    {
        DataTable tabMeterCmdGroup = new DataTable();

        /// <summary>
        /// Query tool for the database kind set in DatabaseFunc.Kind; LoadDataInGrid reads the
        /// command list through it.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        MyDlg dlg = new MyDlg();
        Language lang = new Language();
        Form main;
        /// <summary>
        /// Read from sys.cfg on load; it filters the command list query and picks MeterProtocol, so
        /// it must be set before the grid is filled.
        /// </summary>
        string MeterKind = "";
        int MeterProtocol = 0;
        /// <summary>
        /// Cleared at the start of each read and set by the Stop button; the read loops test it
        /// before each row and return, which still runs their finally blocks.
        /// </summary>
        bool stop = false;

        /// <summary>
        /// Per-batch unit text and scaler exponent, indexed by an item's position within the
        /// current batch of up to ten. btnReadMeter fills them and ShowData reads them, so a
        /// batch's scale and unit read must finish before its values are shown.
        /// </summary>
        string[] units = new string[30];
        int[] scales = new int[30];

        /// <summary>
        /// The read buttons follow canread. The main form is later cast to Main_SYVIZA to write
        /// the log.
        /// </summary>
        public ReadExcessDemandEnergy(Main_SYVIZA m, bool canread)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnReadSingle.Enabled = canread;
        }

        /// <summary>
        /// Order matters here: texts are localised first, MeterKind must be known before the
        /// protocol number and the query, and the grid columns must exist before LoadDataInGrid
        /// adds rows by column name.
        /// </summary>
        private void ReadEnergy_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            CreatGrid_DLMS();
            LoadDataInGrid("003");
        }

        /// <summary>
        /// Each visible caption is replaced by the text for its key from the language table, which
        /// overrides the designer's texts.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadExcessDemandEnergy");
            btnExport.Text = lang.GetLanguage("Export");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadSingle.Text = lang.GetLanguage("Read");
            btnReadMeter.Text = lang.GetLanguage("ReadWithList");
            menuSelect.Text = lang.GetLanguage("SelectCurrent");
            menuClear.Text = lang.GetLanguage("ClearCurrent");
            menuSelectAll.Text = lang.GetLanguage("SelectAll");
            menuClearAll.Text = lang.GetLanguage("ClearAll");
        }

        private void CreatGrid_DLMS()
        {
            // Clearing the data source and the columns first lets the grid be rebuilt from
            // scratch, so a second call does not duplicate columns.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();

            // Tick box column; its cell value is what every select, clear and read method checks
            // to decide whether a row takes part.
            DataGridViewCheckBoxColumn col0 = new DataGridViewCheckBoxColumn();
            col0.HeaderText = lang.GetLanguage("Select");
            col0.Name = "Select";
            dataGridView1.Columns.Add(col0);

            // The hidden columns carry the command fields that the read methods join into meter
            // requests, so they must stay even though the user never sees them.
            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            col1.HeaderText = lang.GetLanguage("ID");
            col1.Name = "CmdID";
            col1.Visible = false;
            dataGridView1.Columns.Add(col1);

            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.HeaderText = "ClassID";
            col2.Name = "ClassID";
            col2.Visible = false;
            dataGridView1.Columns.Add(col2);

            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            col3.HeaderText = "Obis";
            col3.Name = "Obis";
            col3.Visible = true;
            dataGridView1.Columns.Add(col3);

            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.HeaderText = "Attribute";
            col4.Name = "Attribute";
            col4.Visible = false;
            dataGridView1.Columns.Add(col4);

            DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
            col5.HeaderText = lang.GetLanguage("DataExplain");
            col5.Name = "Explain";
            col5.Width = 250;
            dataGridView1.Columns.Add(col5);

            DataGridViewTextBoxColumn col8 = new DataGridViewTextBoxColumn();
            col8.HeaderText = lang.GetLanguage("Data");
            col8.Name = "ReturnData";
            col8.Width = 200;
            dataGridView1.Columns.Add(col8);

            // Rows are added by hand in LoadDataInGrid, so no columns may be generated from a data
            // source.
            dataGridView1.AutoGenerateColumns = false;

            // Only the tick box column (index 0) stays editable; results and command fields cannot
            // be typed over.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                if (i == 0)
                    dataGridView1.Columns[i].ReadOnly = false;
                else
                    dataGridView1.Columns[i].ReadOnly = true;
            }

            // Sorting is disabled so row order stays that of the query; ShowData matches returned
            // values to ticked rows by their position, so a re-sorted grid would put values in the
            // wrong rows.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Fills the grid with the command rows for the current MeterKind, ordered by Item. An
        /// empty groupCode drops the group filter; a null one still adds the filter, compared
        /// against an empty group code.
        /// </summary>
        private void LoadDataInGrid(string groupCode)
        {
            string sqlstr = "Select * From {0} Where MeterType='{1}'";
            // Single quotes are doubled so a quote in the meter type cannot end the SQL string
            // literal early.
            sqlstr = string.Format(sqlstr, "View_MeterCmdList", (MeterKind ?? "").Replace("'", "''"));
            if (groupCode != "")
            {
                sqlstr += " And GroupCode='{0}' Order By Item";
                sqlstr = string.Format(sqlstr, (groupCode ?? "").Replace("'", "''"));
            }
            else
                sqlstr += " Order By Item";

            DataTable tabMeterCmd = database.GetTable(sqlstr);

            int index = 0;
            string strHead = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
            // Every new row starts unticked, with no return data, and its explanation text is
            // looked up with the key "CmdUZ" plus the command ID, so each command needs a matching
            // language entry.
            foreach (DataRow dr in tabMeterCmd.Rows)
            {
                dataGridView1.Rows.Add();
                dataGridView1.Rows[index].Cells["Select"].Value = false;
                dataGridView1.Rows[index].Cells["CmdID"].Value = dr["CmdID"].ToString();
                dataGridView1.Rows[index].Cells["ClassID"].Value = dr["ClassID"].ToString();
                dataGridView1.Rows[index].Cells["Obis"].Value = dr["Obis"].ToString();
                dataGridView1.Rows[index].Cells["Attribute"].Value = dr["Attribute"].ToString();
                dataGridView1.Rows[index].Cells["Explain"].Value = lang.GetLanguage("CmdUZ" + dr["CmdID"].ToString());
                index++;
            }
        }

        /// <summary>
        /// Because the grid selects full rows, this ticks each row the user has highlighted;
        /// menuClear_Click does the same with false.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Hidden rows are skipped, so select all and clear all touch only what the user can see.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = true;
            }
        }

        private void menuClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Visible)
                    row.Cells["Select"].Value = false;
            }
        }

        /// <summary>
        /// Reads all ticked rows with list requests of up to ten items. For each batch it first
        /// asks for scale and unit data, then for the values, and ShowData writes them to the grid.
        /// Any failed request or malformed scale and unit item logs a failure and ends the whole
        /// read.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // A row whose tick cell is null counts as unticked; with none ticked the read stops
            // before any port is opened.
            int count = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells["Select"].Value == null) continue;
                if (!(bool)row.Cells["Select"].Value) continue;

                count++;
            }

            if (count == 0)
            {
                dlg.ErrorDlg("Please select energy item !");
                return;
            }

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Missing keys fall back to COM1, 1200 baud and 200 and 1500 for the two timing
            // values; a non-numeric entry makes Convert throw before the protocol object is
            // created.
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            uint Nums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol(MeterProtocol);

            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, baudRate);
            // Both addresses are padded to two characters, so "5" is sent as "05", while the
            // default "17" stays as it is.
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = Pwd;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;

            string info = "";
            FormatData fd = new FormatData();

            // The finally block resets the meter and closes the port on every exit, including a
            // failed handshake, a stop request or a read error.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // No item request is sent unless the handshake succeeds; on failure both the log
                // and a dialog show the reason.
                if (!pro.ShakingHand(ref info))
                {
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                else
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strCmd = string.Empty;
                string strCmdDllt = string.Empty;
                string strCmdDllt2 = string.Empty;

                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, this.Text + "......");
                // index counts rows in the current batch and index2 counts all ticked rows so far,
                // so index2 - index is the number of ticked rows already filled by earlier
                // batches.
                int index = 0;
                int index2 = 0;
                string strData = "";
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (stop)
                    {
                        return;
                    }

                    if (row.Cells["Select"].Value == null) continue;
                    if (!(bool)row.Cells["Select"].Value) continue;

                    // Each item is the class ID, the OBIS code in hex and the attribute code 0300;
                    // the reply to this list is parsed below as scale and unit pairs.
                    strCmdDllt = strCmdDllt
                        + row.Cells["ClassID"].Value.ToString()
                        + fd.OBISToString(row.Cells["Obis"].Value.ToString())
                        + "0300";

                    // The second request lists the same items in the same order but with each
                    // row's own attribute, so the values line up with the scale and unit entries
                    // gathered first.
                    strCmdDllt2 = strCmdDllt2
                       + row.Cells["ClassID"].Value.ToString()
                       + fd.OBISToString(row.Cells["Obis"].Value.ToString())
                       + row.Cells["Attribute"].Value.ToString();
                    index2++;

                    index++;

                    // 每次读取十个数据

                    if (index == 10)
                    {
                        // The item count goes first as two hex digits, so a full batch starts with
                        // "0A" and a final batch of three with "03".
                        pro.MeterCmd = index.ToString("X2") + strCmdDllt;
                        strData = pro.ReadWithList();
                        
                        if (strData == "" || strData == null)
                        {
                            (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                            return;
                        }

                        // The parsed reply is a list of items split by '&', each holding the
                        // scaler exponent then the unit code, split by ';'; the item's position i
                        // is where both are stored.
                        strData = fd.GetDetailData_DLMS("98" + strData);
                        string[] data = strData.Split('&');
                        for (int i = 0; i < data.Length; i++)
                        {
                            string[] array = data[i].Split(';');
                            if (array.Length != 2)
                            {
                                (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage("Object undefined!") + ")\r");
                                return;
                            }
                            units[i] = fd.GetDlmsUnit(Convert.ToByte(array[1]));
                            scales[i] = Convert.ToInt16(array[0]);
                        }

                        pro.MeterCmd = index.ToString("X2") + strCmdDllt2;
                        strData = pro.ReadWithList();
                        // When the value read fails, the failure is logged and the read stops
                        // before ShowData runs.
                        if (strData == "" || strData == null)
                        {
                            (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                            return;
                        }

                        // With 23 ticked rows the offsets are 0 and 10 for the two full batches
                        // and 20 for the last three, so each batch fills only its own rows.
                        ShowData(strData, index2 - index);
                        // The counters and item strings are reset so the next batch starts empty,
                        // while index2 keeps counting across batches.
                        index = 0;
                        strCmdDllt = "";
                        strCmdDllt2 = "";
                    }
                }

                //最后的几个数据
                if (index != 0)
                {
                    pro.MeterCmd = index.ToString("X2") + strCmdDllt;
                    strData = pro.ReadWithList();

                    if (strData == "" || strData == null)
                    {
                        (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }

                    strData = fd.GetDetailData_DLMS("98" + strData);
                    string[] data = strData.Split('&');
                    for (int i = 0; i < data.Length; i++)
                    {
                        string[] array = data[i].Split(';');
                        if (array.Length != 2)
                        {
                            (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                            return;
                        }
                        units[i] = fd.GetDlmsUnit(Convert.ToByte(array[1]));
                        scales[i] = Convert.ToInt16(array[0]);
                    }

                    pro.MeterCmd = index.ToString("X2") + strCmdDllt2;
                    strData = pro.ReadWithList();
                    
                    if (strData == "" || strData == null)
                    {
                        (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                        return;
                    }

                    ShowData(strData, index2 - index);
                }

                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes one batch of values into the grid. It skips the first offset ticked rows, then
        /// gives each following ticked row the next value, scaled and labelled by the entry at the
        /// same position in scales and units, and stops after ten.
        /// </summary>
        private void ShowData(string data, int offset)
        {
            string strData = string.Empty;
            FormatData fd = new FormatData();
            // The parsed reply is split on ';' into one value string per requested item, in
            // request order.
            strData = fd.GetDetailData_DLMS("99" + data);

            string[] strDatas = strData.Split(';');
            int index = 0;
            int j = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells["Select"].Value == null) continue;
                if (!(bool)row.Cells["Select"].Value) continue;

                index++;
                if (index > offset)
                {
                    row.Cells["ReturnData"].Value = GetValue(strDatas[j], scales[j], units[j]);
                    j++;
                    if (j == 10)
                        return;
                }
            }
        }
        /// <summary>
        /// Applies the scaler as a power of ten, then turns watt and watt-hour style units into
        /// kilo units by dividing by 1000. For example "12345" with scaler -2 becomes 123.45; with
        /// unit "Wh" that becomes 0.12345 with the unit "kWh".
        /// </summary>
        private string GetValue(string str, int scaler,string unit)
        {
            string retStr = str;
            // With a zero scaler the raw text is kept; otherwise the text must parse as a whole
            // number, and the product is formatted from a double.
            if (scaler != 0)
            {
                retStr = (Convert.ToInt64(str) * Math.Pow(10, scaler)).ToString();
            }

            if (unit != "")
            {
                // The unit is trimmed before the match, so padded unit text still matches; units
                // not listed keep their value and are only added as a suffix.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        retStr = (Convert.ToDecimal(retStr) / 1000.000M).ToString();
                        unit = "k" + unit.Trim();
                        break;
                    default:
                        break;
                }
                // An empty unit leaves the value bare, with no trailing space.
                retStr = retStr + " " + unit.Trim();
            }
            return retStr;
        }

        /// <summary>
        /// Only sets the flag; the read loops notice it between rows, and in the single read
        /// Application.DoEvents lets this click be handled during the loop.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            stop = true;
        }

        /// <summary>
        /// The grid, with its current results, is passed to the Excel export as it is; the wait
        /// cursor is restored even if the export throws.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportFileTool.SaveToExcel(dataGridView1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads ticked, visible rows one at a time, repeating the whole pass LoopNums times. A
        /// failed item is marked in its row and the loop moves on to the next row instead of ending
        /// the read. The button stays disabled until the finally block runs.
        /// </summary>
        private void btnReadSingle_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            uint Nums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol(MeterProtocol);

            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Pwd = ini.ReadStrValue("Config", "Password", "");

            pro.SetCom(com, baudRate);
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = Pwd;
            pro.HLSkey = null;
            pro.SleeppingTime = sleepTime;
            pro.WaittingTime = waitTime;

            string info = "";
            FormatData fd = new FormatData();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadSingle.Enabled = false;
                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref info))
                {
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(info));
                    return;
                }
                else
                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string Oad = string.Empty;
                string strCmd = string.Empty;
                for (int i = 0; i < Nums; i++)
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        // Pumping messages here keeps the form responsive and lets the Stop button
                        // set the flag while the loop runs on the UI thread.
                        Application.DoEvents();

                        if (stop)
                            return;

                        if (!row.Visible) continue;

                        if (row.Cells["Select"].Value == null) continue;
                        if (!(bool)row.Cells["Select"].Value) continue;

                        // Moving the current cell and refreshing shows the user which row is being
                        // read.
                        dataGridView1.CurrentCell = row.Cells[0];
                        dataGridView1.Refresh();
                        switch (MeterProtocol)
                        {
                            case (int)Protocol.Protocol.ProtocolList.DLMS:
                                (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, row.Cells["Explain"].Value.ToString() + "......");
                                string unit = "";
                                int scaler = 0;
                                Oad = row.Cells["Obis"].Value.ToString();
                                int itemID = Convert.ToInt32(row.Cells["CmdID"].Value.ToString());

                                // 转换成16进制
                                string[] strArray = Oad.Split('.');
                                Oad = "";
                                for (int j = 0; j < strArray.Length; j++)
                                    Oad = Oad + Convert.ToByte(strArray[j]).ToString("X2");

                                strCmd = row.Cells["ClassID"].Value.ToString() + Oad + row.Cells["Attribute"].Value.ToString();

                                string classID = row.Cells["ClassID"].Value.ToString();
                                // Only these two class IDs with attribute 0200 get a prior scale
                                // and unit read; for every other row the scaler stays 0 and the
                                // unit empty, so the value is shown unscaled.
                                if ((classID == "0003" || classID == "0004") && (row.Cells["Attribute"].Value.ToString() == "0200"))
                                {
                                    string strCmdDllt = row.Cells["ClassID"].Value.ToString() + Oad + "0300";
                                    pro.MeterCmd = strCmdDllt;
                                    info = pro.Read();
                                    if (info == "" || info == null)
                                    {
                                        (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                                        row.Cells["ReturnData"].Value = lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")";
                                        row.Cells["ReturnData"].Style.BackColor = Color.Yellow;
                                        // This break leaves the switch, not the row loop, so the
                                        // failed row is marked yellow and the read goes on with
                                        // the next row.
                                        break;
                                    }

                                    info = fd.GetDetailData_DLMS(info);
                                    string[] strArray2 = info.Split(';');
                                    scaler = Convert.ToInt16(strArray2[0]);
                                    unit = fd.GetDlmsUnit(Convert.ToByte(strArray2[1]));
                                }

                                pro.MeterCmd = strCmd;
                                info = pro.Read();
                                if (info == "" || info == null)
                                {
                                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")\r");
                                    row.Cells["ReturnData"].Value =lang.GetLanguage("Failure") + "(" + lang.GetLanguage(pro.ReturnErrorInfo) + ")";
                                    row.Cells["ReturnData"].Style.BackColor=Color.Yellow;
                                    break;
                                }
                                else
                                    (main as Main_SYVIZA).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                                // On success the row's yellow failure mark from an earlier pass is
                                // cleared back to white.
                                row.Cells["ReturnData"].Value = fd.GetDetailDataWithScalerAndUnit(0, info, scaler, unit);
                                row.Cells["ReturnData"].Style.BackColor = Color.White;
                                break;
                            // These protocol numbers fall through to an empty branch, so no
                            // request is sent and the row is left unchanged.
                            case 1:
                            case 2:
                            case 4:
                                break;
                        }
                    }
                }
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadSingle.Enabled = true;
            }
        }
    }
}
