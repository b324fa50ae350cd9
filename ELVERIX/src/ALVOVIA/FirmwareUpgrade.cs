/*
 * Lets the user pick a .bin firmware image and load it onto a meter with DLMS image transfer over
 * the serial port set in sys.cfg. btnOpen_Click must run first: ReadBinFile fills BinFileBytes and
 * BinFileSize, and the size and identifier boxes that the write handler later reads.
 * btnWriteMeter_Click runs the whole sequence in order: handshake, enable transfer, read block
 * size, initiate, send every block, read the missing-block bitmap and resend, verify, poll the
 * transfer status, then activate now or at the chosen time. Each step is logged through the owning
 * main form, and the progress bar is shared by all these helpers. The text-file helpers (readfile,
 * adddate, paidFFandcrc) fill dgvImageData with one row of 256 bytes per address instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using Protocol;
using Database;
using IniFiles;
using System.IO;
using System.Threading;
using System.Text;

namespace ELVERIX.ALVOVIA {
    public partial class FirmwareUpgrade : Form {
        /// <summary>
        /// Counters and the state enum below are declared but not read by any code in this file.
        /// </summary>
        int iHaveSendBag = 0;
        enum ComStatue { Init = 0, SendBag, ActiveMD5, ReadMD5, ActiveImage };
        ComStatue cStatus = ComStatue.Init;
        Language lang = new Language();
        private FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Holds 260 bytes, the same layout as one grid row in paidFFandcrc: 4 address bytes
        /// followed by 256 data bytes. initFF sets the address to zero and the data to 0xFF.
        /// </summary>
        byte[] byte_FF = new byte[260];
        /// <summary>
        /// Running checksum and byte count for a loaded image. Both readfile and ReadBinFile reset
        /// them to zero before reading.
        /// </summary>
        private ulong firmware_ChekcSum = 0;
        private long firmware_CheckLen = 0;
        /// <summary>
        /// Set by ReadBinFile. The write handler splits BinFileBytes into blocks and uses
        /// BinFileSize to count them, so a file must be opened before writing.
        /// </summary>
        private int BinFileSize = 0;
        private byte[] BinFileBytes;
        /// <summary>
        /// Held as Form but cast to Main_ALVOVIA wherever a log line is written.
        /// </summary>
        private Form main;
        /// <summary>
        /// While true, CommIsDoing and CommIsDoingImport leave the progress bar alone. The write
        /// handler sets it to false once all blocks are sent.
        /// </summary>
        private bool bSendImage = false;

        /// <summary>
        /// canwrite only sets the starting state of the write button. The finally block in
        /// btnWriteMeter_Click enables the button again after each run.
        /// </summary>
        public FirmwareUpgrade(Main_ALVOVIA m, bool canwrite) {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
        }

        /// <summary>
        /// Runs on Load and replaces every caption set by the designer with the text returned by
        /// lang for its key.
        /// </summary>
        private void GetLocalLanguage() {
            this.Text = lang.GetLanguage("FirmwareUpgrade");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnOpen.Text = lang.GetLanguage("Open");
            lbPath.Text = lang.GetLanguage("ImgPath");
            lbImageIdentifer.Text = lang.GetLanguage("ImgIdentifer");
            lbSize.Text = lang.GetLanguage("ImgSize");
            rbActiveTouNow.Text = lang.GetLanguage("ActiveTouNow");
            rbActiveTouTime.Text = lang.GetLanguage("ActiveTouTime");
            lbImageBlockSize.Text = lang.GetLanguage("ImageBlockSize");
        }

        private void MDPara_Load(object sender, EventArgs e) {
            GetLocalLanguage();
        }

        /// <summary>
        /// Result: bytes 0 to 3 are 0x00 and bytes 4 to 259 are 0xFF, which fills all 260 entries.
        /// </summary>
        void initFF() {
            byte_FF[0] = 0x00; byte_FF[1] = 0x00; byte_FF[2] = 0x00; byte_FF[3] = 0x00;
            for (int ii = 0; ii < 256; ii++)
                byte_FF[ii + 4] = 0xFF;
        }

        /// <summary>
        /// Returns false at once when the lengths differ. Otherwise it compares element by element
        /// and stops at the first mismatch.
        /// </summary>
        private bool BytesEquals(byte[] array1, byte[] array2) {
            if (array1.Length != array2.Length)
                return false;
            for (int i = 0; i < array1.Length; i++) {
                if (array1[i] != array2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Turns each grid row into 260 bytes: 4 from the Address cell, then 256 from cells named
        /// "00" to "FF". A CRC of those bytes is written into the row's CRC cell, then No and
        /// Transferred are reset.
        /// </summary>
        void paidFFandcrc() {
            CalculateCRC ccrc = new CalculateCRC();
            byte[] content;
            content = new byte[260];
            progressBar1.Value = 0;
            progressBar1.Maximum = dgvImageData.Rows.Count;
            int minuse, plus;
            minuse = plus = 0;
            for (int im = 0; im < dgvImageData.Rows.Count; im++) {
                // The address is left-padded to 8 hex digits and split into 4 bytes, high byte
                // first. Example: "1200" becomes "00001200", which gives 00 00 12 00.
                string caddr = dgvImageData.Rows[im].Cells["Address"].Value.ToString().PadLeft(8, '0');
                content[0] = (byte)(Convert.ToInt32(caddr.Substring(0, 2), 16));
                content[1] = (byte)(Convert.ToInt32(caddr.Substring(2, 2), 16));
                content[2] = (byte)(Convert.ToInt32(caddr.Substring(4, 2), 16));
                content[3] = (byte)(Convert.ToInt32(caddr.Substring(6, 2), 16));
                for (int jj = 0; jj < 256; jj++) {
                    // Data column names are two hex digits: jj = 10 gives "A", padded to "0A". An
                    // empty cell is set to "FF", so gaps count as erased bytes.
                    if (dgvImageData.Rows[im].Cells[jj.ToString("X").PadLeft(2, '0')].Value == null) {
                        dgvImageData.Rows[im].Cells[jj.ToString("X").PadLeft(2, '0')].Value = "FF";
                    }
                    content[jj + 4] = (byte)(Convert.ToInt32(dgvImageData.Rows[im].Cells[jj.ToString("X").PadLeft(2, '0')].Value.ToString(), 16));
                }

                // The CRC starts at 0xFFFF and covers all 260 bytes. The result is inverted and
                // stored as 4 hex digits.
                UInt16 icrc = ccrc.chksum_calculate(0xFFFF, content, content.Length);
                icrc ^= 0xFFFF;
                dgvImageData.Rows[im].Cells["CRC"].Value = icrc.ToString("X").PadLeft(4, '0');
                CommIsDoingImport();
            }
            for (int icn = 0; icn <= plus - minuse - 2; icn++) {
                dgvImageData.Rows.RemoveAt(minuse + 1);
            }
            // Numbers rows from 1 and clears their Transferred flag, starting at index minuse.
            for (int icn = minuse; icn < dgvImageData.Rows.Count; icn++) {
                dgvImageData.Rows[icn].Cells["No"].Value = icn + 1;
                dgvImageData.Rows[icn].Cells["Transferred"].Value = false;
            }
        }

        /// <summary>
        /// Parses a text image line by line. The line's length picks how it is handled, and
        /// 43-character data lines are passed to adddate to fill grid rows.
        /// </summary>
        private void readfile(string str_file_path) {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            StreamReader sr = new StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));
            uint totalline = 0;
            progressBar1.Value = 0;
            progressBar1.Maximum = 500;
            int nums = 1;                       //当前行数
            int oldline = 0, newline = 0;
            // The file is also read whole here, only to count its lines. That count bounds the
            // StreamReader loop below.
            string[] allrow = File.ReadAllLines(str_file_path);
            int count = allrow.Length;
            while (!sr.EndOfStream) {
                if (nums > count - 2) {
                    break;
                }
                CommIsDoingImport();
                string str = sr.ReadLine();
                switch (str.Length) {
                    case 15:
                        if (nums == 1)
                            totalline = Convert.ToUInt32(str.Substring(9, 4), 16);
                        else if (nums <= count - 10) {
                            // Other 15-character lines are skipped unless they lie within the last
                            // ten lines.
                            continue;
                        }
                        break;
                    case 43:
                        newline++;
                        if (nums == 2)
                            totalline = Convert.ToUInt32(totalline.ToString("X4") + str.Substring(3, 4), 16);
                        adddate(str.Trim(), ref totalline, newline);
                        // Resets newline so that adddate always gets a position of 1 to 16 within
                        // the current 256-byte row.
                        if (newline == 16)
                            newline = 0;
                        break;
                    default:
                        if (str.Length > 11) {
                            newline++;
                            // A shorter data line loses its last two characters and is padded with
                            // 'F' to 43 characters. The missing bytes then read as FF.
                            adddate(str.Trim().Substring(0, str.Length - 2).PadRight(43, 'F') , ref totalline, newline);
                            if (newline == 16)
                                newline = 0;
                        }
                        break;
                }
                nums++;

            }
            sr.Dispose();
            sr.Close();
            ulong tempcheck = 0;
            // Adds 0xFF once for each byte position from firmware_CheckLen up to 23552, as if the
            // rest of the image were erased bytes.
            for (long i = firmware_CheckLen; i < 23552 /* 92 * 256*/; i++)
                tempcheck += 0xFF;
            firmware_ChekcSum += tempcheck;
        }

        /// <summary>
        /// Loads the whole file into BinFileBytes with a single Read call. The file length becomes
        /// BinFileSize.
        /// </summary>
        private void ReadBinFile(string str_file_path) {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;

            FileStream stream = new FileStream(str_file_path, FileMode.Open);
            int length = (int)stream.Length;
            BinFileBytes = new byte[length];
            int read = stream.Read(BinFileBytes, 0, length);
            stream.Flush();
            stream.Close();
            BinFileSize = length;
        }

        /// <summary>
        /// Splits an address into its low byte and the remainder, which is not shifted. Example:
        /// 0x1234 gives L = 0x34 and H = 0x1200.
        /// </summary>
        private void departaddr(long laddr, ref long laddrH, ref long laddrL) {
            laddrL = laddr % 256;
            laddrH = laddr - laddrL;
        }

        /// <summary>
        /// add date to dgvImageData, 一笔数据43byte
        /// </summary>
        /// <param name="str_data"></param>
        /// <param name="laddr"></param>
        /// <param name="rowCount"></param>
        private void adddate(string str_data, ref uint laddr, int rowCount) {
            // The row count is taken before any row is added. Both branches therefore leave
            // iAddCount - 1 pointing at the last row.
            int iAddCount = dgvImageData.Rows.Count;
            // Positions 1, 17, 33 and so on start a new row. Each row is stamped with the current
            // address, which then moves on by 256, because 16 lines of 16 bytes fill one row.
            if (rowCount % 16 == 1) {
                dgvImageData.Rows.Add(1);
                dgvImageData.Rows[iAddCount].Cells["No"].Value = iAddCount.ToString();
                dgvImageData.Rows[iAddCount].Cells["Address"].Value = laddr.ToString("X8");
                laddr += 256;
                iAddCount++;
            }

            // Keeps the 32 hex digits (16 bytes) that start at offset 9 of the 43-character line.
            str_data = str_data.Substring(9, 32);
            for (int i = 0; i < 16; i++)
                dgvImageData.Rows[iAddCount - 1].Cells[i + 3 + (rowCount - 1) * 16].Value = str_data.Substring(2 * i, 2);
        }

        private void addrowtodgv() {
        }

        /// <summary>
        /// 编程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e) {
            //读取 SYS.cfg
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // Settings come from sys.cfg in the application folder. Each read gives a default
            // (COM1, 1200 baud, 200 and 1500 ms) when the key is missing.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com_id = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baud_rate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));

            int sleeptime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopTime = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            //读取 当前选择的表型，表地址，通信地址
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = iniFile.ReadStrValue("Config", "Password", "");

            {
                //设置参数
                protocol.SetCom(com_id, baud_rate);
                // Both addresses are padded to at least two characters. Example: "5" becomes "05",
                // while "17" is kept as it is.
                protocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
                protocol.Password = strPassword;
                protocol.HLSkey = null;
                protocol.SleeppingTime = sleeptime;
                protocol.WaittingTime = waitime;


                string str_msg = "";
                try {
                    // The button and cursor are restored in the finally block, which also runs
                    // after the early returns below.
                    btnWriteMeter.Enabled = false;
                    this.Cursor = Cursors.WaitCursor;
                    //握手
                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                    // If the handshake fails, the error is logged and shown and the handler
                    // returns. The finally block still resets the meter and closes the port.
                    if (!protocol.ShakingHand(ref str_msg))
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        dlg.ErrorDlg(lang.GetLanguage(str_msg));
                        return;
                    }
                    else
                    {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }

                    String RespData = String.Empty;
                    String OBISData = String.Empty;
                    String Transfersata = String.Empty;
                    progressBar1.Value = 0;
                    progressBar1.Maximum = 100;

                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transfer_enabled"));
                    // A-XDR boolean true (03 = boolean, 01 = true), written to the transfer-enable
                    // attribute. Every image-transfer command below shares the same object prefix
                    // and differs only in its trailing member digits.
                    protocol.WriteData = "0301";
                    protocol.MeterCmd = "001200002C0000FF0500";
                    protocol.WriteOrAction = 1;
                    bool res = protocol.Write();
                    if (!res) {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    }
                    else {
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_block_size"));
                        protocol.MeterCmd = "001200002C0000FF0200";
                        RespData = protocol.Read();
                        // An empty or null reply ends the sequence here, because every later step
                        // needs the block size.
                        if ((RespData == "") || (RespData == null)) {
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        }
                        else {
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            RespData = format.GetDetailData_DLMS(RespData);
                            // The decoded reply is parsed as a decimal integer and shown in the
                            // read-only box. DoEvents lets the box repaint before the long
                            // transfer starts.
                            int image_block_size = Convert.ToInt32(RespData);
                            this.txtimage_block_size.Text = image_block_size.ToString();
                            System.Windows.Forms.Application.DoEvents();

                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Initiate Image transfer"));

                            uint imageSize;
                            // tbSize holds the decimal byte count written by btnOpen_Click. If no
                            // file was opened the box is empty, so parsing fails and the handler
                            // stops.
                            if (!UInt32.TryParse(this.tbSize.Text, out imageSize))
                            {
                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                return;
                            }
                            // An A-XDR structure of two elements: an octet string with a one-byte
                            // length holding the identifier as hex, then a 4-byte unsigned image
                            // size.
                            String WriteData = String.Concat(new string[] {
                                "020209",                                                       //img_identifier 类型及长度
                                this.txtImageIdentifier.Text.Length.ToString("X2"),             //img_identifier 长度未知
                                format.AscToStrHex(this.txtImageIdentifier.Text),               //img_identifier HEX转化的ASCII
                                "06",
                                imageSize.ToString("X8")               //ImageSize
                            });

                            protocol.WriteData = WriteData;
                            protocol.MeterCmd = "001200002C0000FF01";
                            protocol.WriteOrAction = 2;
                            res = protocol.Write();
                            if (!res) {
                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            }
                            else {
                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                                progressBar1.Value = 0;
                                // Ceiling division. Example: a 1000-byte file with 192-byte blocks
                                // gives 5 with 40 left over, so 6 blocks, and the last carries 40
                                // bytes.
                                int maxBlockNo = BinFileSize / image_block_size;
                                if (BinFileSize % image_block_size != 0) {
                                    maxBlockNo = maxBlockNo + 1;
                                }
                                progressBar1.Maximum = maxBlockNo;
                                bool failed = false;
                                for (int i = 0; i < maxBlockNo; i++)
                                {
                                    // CopyBytesToString returns two hex characters per byte and
                                    // shortens the final block to the bytes that remain.
                                    String _WriteData = CopyBytesToString(BinFileBytes, i * image_block_size, image_block_size);
                                    String _size = "";
                                    // The length is counted in bytes, which is half the hex text,
                                    // and uses the long forms for 128 bytes or more. Example: 192
                                    // bytes gives "81C0", 300 bytes gives "82012C" and 100 bytes
                                    // gives "64".
                                    if (_WriteData.Length >= 512) {
                                        _size = "82" + (_WriteData.Length / 2).ToString("X4");
                                    }
                                    else if (_WriteData.Length >= 256) {
                                        _size = "81" + (_WriteData.Length / 2).ToString("X2");
                                    }
                                    else {
                                        _size = (_WriteData.Length / 2).ToString("X2");
                                    }

                                    // A structure of the block number as a 4-byte unsigned value
                                    // and the block as an octet string. Example: block 5 starts
                                    // "020206" "00000005" "09".
                                    _WriteData = String.Concat(new string[] {
                                        "020206" ,
                                        i.ToString("X").PadLeft(8,'0'),
                                        "09",
                                         _size,
                                         _WriteData
                                    });

                                    protocol.WriteData = _WriteData;
                                    protocol.MeterCmd = "001200002C0000FF0201";
                                    // Any failed block stops the loop and sets failed, which skips
                                    // the status check, verification and activation.
                                    res = protocol.DlmsActiionUpgrade();
                                    if (!res) {
                                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                        failed = true;
                                        break;
                                    }

                                    progressBar1.Value = i;
                                    System.Windows.Forms.Application.DoEvents();
                                }
                                if (!failed) {
                                    bSendImage = false;
                                    ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                                    int transfer_count = 0;
                                    // Reads the transferred-blocks bitmap and resends any missing
                                    // blocks. Only a report with no missing blocks falls through
                                    // to verification.
                                    while (true) {
                                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transferred_blocks_status"));
                                        protocol.MeterCmd = "001200002C0000FF0300";
                                        RespData = protocol.Read();
                                        if (RespData == "") {
                                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage(protocol.ReturnErrorInfo) + "\r");
                                            break;
                                        }
                                        else {
                                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                        }

                                        RespData = format.GetDetailData_DLMS(RespData);

                                        int[] image_transferred_blocks_status = new int[500];

                                        int index_count = 0;
                                        int image_size;
                                        // The bitmap length counts bits, and 81 and 82 introduce
                                        // the long length forms. Example: "820140" gives 320 bits,
                                        // and the bit data starts after those six characters.
                                        if (RespData.Substring(0, 2) == "81")
                                        {
                                            image_size = Convert.ToByte(RespData.Substring(2, 2), 16);
                                            RespData = RespData.Substring(4);
                                        }
                                        else if (RespData.Substring(0, 2) == "82")
                                        {
                                            image_size = Convert.ToUInt16(RespData.Substring(2, 4), 16);
                                            RespData = RespData.Substring(6);
                                        }
                                        else
                                        {
                                            image_size = Convert.ToByte(RespData.Substring(0, 2), 16);
                                            RespData = RespData.Substring(2);
                                        }
                                        // The list grows when the meter reports more blocks than
                                        // the default 500 slots.
                                        if (image_size > image_transferred_blocks_status.Length) image_transferred_blocks_status = new int[image_size];

                                        for (int i = 0; i < RespData.Length / 2; i++) {
                                            String val = RespData.Substring(i * 2, 2);

                                            // Each byte becomes 8 binary characters, most
                                            // significant bit first, and a '0' bit marks a block
                                            // that is not yet received. Example: with 10 blocks
                                            // and bytes FF BF, the second byte is 10111111, so
                                            // block 9 is missing.
                                            val = Convert.ToString(Convert.ToByte(val, 16), 2).PadLeft(8, '0');
                                            for (int j = 0; j < 8; j++) {

                                                // Stops at the reported bit count, so padding bits
                                                // in the last byte are ignored.
                                                if ((i * 8 + j) >= image_size) {
                                                    break;
                                                }
                                                if (val.Substring(j, 1) == "0") {
                                                    image_transferred_blocks_status[index_count] = i * 8 + j;
                                                    index_count += 1;
                                                }
                                            }
                                        }

                                        // A third report that still lists missing blocks ends the
                                        // whole sequence without verification.
                                        transfer_count += 1;
                                        if (index_count != 0) {
                                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Transfer missing blocks") + ":" + index_count.ToString() + "\r");

                                            if (transfer_count >= 3) {
                                                break;
                                            }
                                        }

                                        progressBar1.Value = 0;
                                        progressBar1.Maximum = index_count;
                                        for (int i = 0; i < index_count; i++) {
                                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, string.Format(lang.GetLanguage("Write transfer missing blocks") + ": {0}...", image_transferred_blocks_status[i]));
                                            // Resends each missing block at offset block number ×
                                            // block size, framed exactly as in the first pass.
                                            String _WriteData = CopyBytesToString(BinFileBytes, image_transferred_blocks_status[i] * image_block_size, image_block_size);
                                            string _size = "";
                                            if (_WriteData.Length >= 512)
                                            {
                                                _size = "82" + (_WriteData.Length / 2).ToString("X4");
                                            }
                                            else if (_WriteData.Length >= 256)
                                            {
                                                _size = "81" + (_WriteData.Length / 2).ToString("X2");
                                            }
                                            else
                                            {
                                                _size = (_WriteData.Length / 2).ToString("X2");
                                            }

                                            _WriteData = String.Concat(new string[] {
                                            "020206" ,
                                            image_transferred_blocks_status[i].ToString("X").PadLeft(8,'0'),
                                            "09",
                                             _size,
                                             _WriteData
                                            });

                                            protocol.WriteData = _WriteData;
                                            protocol.MeterCmd = "001200002C0000FF0201";
                                            res = protocol.DlmsActiionUpgrade();
                                            if (!res) {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                                failed = true;
                                                break;
                                            }
                                            else {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            }
                                            progressBar1.Value = i / index_count;
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                        if (failed) {
                                            break;
                                        }
                                        // After a resend pass the bitmap is read again. Only an
                                        // empty missing list reaches the code below.
                                        if (index_count != 0 && transfer_count <= 3) {
                                            continue;
                                        }

                                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_verify"));
                                        // Starts verification by sending the integer 0 (0F =
                                        // integer) as the action parameter.
                                        protocol.WriteData = "0F00";
                                        protocol.MeterCmd = "001200002C0000FF0300";
                                        protocol.WriteOrAction = 2;
                                        res = protocol.Write();
                                        if (!res)
                                        {
                                            // A failed write whose error text is either of these
                                            // two strings is logged as success, and the handler
                                            // goes on to polling. Any other failure ends the
                                            // sequence.
                                            if ((protocol.ReturnErrorInfo == "Temporary failure!") || (protocol.ReturnErrorInfo == "Index was outside the bounds of the array."))
                                            {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            }
                                            else
                                            {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                        }

                                        // The counter is reused here to limit status polls.
                                        transfer_count = 0;
                                        while (true)
                                        {
                                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transfer_status"));
                                            // Waits 5 seconds before each read of the transfer
                                            // status. The wait runs on the UI thread.
                                            Thread.Sleep(5000);
                                            protocol.MeterCmd = "001200002C0000FF0600";
                                            RespData = protocol.Read();
                                            if ((RespData == "") || (RespData == null)) {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                                failed = true;
                                                break;
                                            }

                                            RespData = format.GetDetailData_DLMS(RespData);

                                            // Status 3 is "Image verification successful" in
                                            // Get_image_transfer_status. Polling stops there and
                                            // activation follows.
                                            if (RespData == "3")//Success
                                            {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                                break;
                                            }
                                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, Get_image_transfer_status(Convert.ToInt16(RespData)) + "\r");

                                            transfer_count += 1;
                                            // Up to 25 non-success reads, about two minutes of
                                            // waiting, are allowed before the sequence is marked
                                            // failed.
                                            if (transfer_count > 24) {
                                                failed = true;
                                                break;
                                            }
                                        }
                                        if (failed) {
                                            break;
                                        }
                                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                                        // "Now" calls the activate action at once. Otherwise the
                                        // chosen time is written to a separate schedule object, so
                                        // activation happens later.
                                        if (this.rbActiveTouNow.Checked)
                                        {
                                            protocol.WriteData = "0F00";
                                            protocol.MeterCmd = "001200002C0000FF04";
                                            protocol.WriteOrAction = 2;
                                            res = protocol.Write();
                                            if (res)
                                            {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            }
                                            else
                                            {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                            }
                                        }
                                        else
                                        {
                                            // An array of one entry: a structure of a 4-byte time
                                            // (hour, minute, second, hundredths fixed at 00) and a
                                            // 5-byte date (2-byte year, month, day, day of week).
                                            // Example: 13:05:30 gives "0D051E00". The day of week
                                            // runs 1 (Monday) to 7 (Sunday).
                                            protocol.WriteData = String.Concat(new string[] {
                                            "010102020904",
                                            ( this.dtActiveTime.Value.Hour.ToString("X2")),
                                            (this.dtActiveTime.Value.Minute.ToString("X2")),
                                            (this.dtActiveTime.Value.Second.ToString("X2")),
                                            "000905",
                                            (this.dtActiveTime.Value.Year.ToString("X4")),
                                            (this.dtActiveTime.Value.Month.ToString("X2")),
                                            (this.dtActiveTime.Value.Day.ToString("X2")),
                                            ( this.dtActiveTime.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07"))
                                            });

                                            // Built the same way as the fixed image-transfer
                                            // commands: a class field, the OBIS code converted by
                                            // OBISToString, then a member field.
                                            protocol.MeterCmd = "0016" + format.OBISToString("0.0.15.0.2.255") + "0400";
                                            protocol.WriteOrAction = 1;
                                            res = protocol.Write();
                                            if (res)
                                            {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            }
                                            else
                                            {
                                                ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                            }

                                        }
                                        Application.DoEvents();
                                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                                        // Leaves the status loop once activation has been
                                        // attempted, whether or not it succeeded.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    progressBar1.Value = 0;
                    btnOpen.Enabled = true;
                }
                finally {
                    // Runs after success, failure or an early return: it resets the meter, closes
                    // the port, restores the cursor and enables the button again.
                    protocol.ResetMeter();//复位
                    protocol.CloseCom();
                    this.Cursor = Cursors.Default;
                    btnWriteMeter.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Turns the numeric transfer status into text. Values 0 to 7 have names, and anything else
        /// becomes "error:" followed by the number.
        /// </summary>
        private string Get_image_transfer_status(int v)
        {
            String _s = "";    
            switch (v)
         {
             case 0:
                 _s = "Image transfer not initiated";
             break;
              case 1:
                 _s = "Image transfer initiated";
             break;
              case 2:
                 _s = "Image verification initiated";
             break;
              case 3:
                 _s = "Image verification successful";
             break;
              case 4:
                 _s = "Image verification failed";
             break;
              case 5:
                 _s = "Image activation initiated";
             break;
              case 6:
                 _s = "Image activation successful";
             break;
              case 7:
                 _s = "Image activation failed";
             break;
              default:
                 _s = "error:" + v.ToString();
             break;
         }

            // Only the named states contain "Image", so only they are translated. "error:" texts
            // are returned as they are.
            if (_s.Contains("Image"))
                return lang.GetLanguage(_s);
            else
                return _s;

        }

        /// <summary>
        /// Moves the progress bar one step as a busy indicator and wraps around before it reaches
        /// Maximum. Example: with Maximum 500, the value at 499 drops to 0 and then rises to 1.
        /// </summary>
        private void CommIsDoingImport() {
            if (!bSendImage) {
                if (progressBar1.Value + 1 == progressBar1.Maximum) {
                    progressBar1.Value = 0;
                }
                progressBar1.Value += 1;
            }
        }

        /// <summary>
        /// Shortens len when the range runs past the end of the buffer. Example: 1000 bytes, offset
        /// 960 and len 192 give 40 bytes, which is 80 hex characters. An offset at or past the end
        /// gives an empty string.
        /// </summary>
        private string CopyBytesToString(byte[] buf, int offset, int len) {
            if ((offset + len) > buf.Length)
                len = buf.Length - offset;

            String s32 = "";
            for (int i = 0; i < len; i++) {
                s32 += buf[offset + i].ToString("X2");
            }
            return s32;
        }

        /// <summary>
        /// Uses the same wrap-around stepping as CommIsDoingImport.
        /// </summary>
        private void CommIsDoing() {
            if (!bSendImage) {
                if (progressBar1.Value + 1 == progressBar1.Maximum) {
                    progressBar1.Value = 0;
                }
                progressBar1.Value += 1;
            }
        }

        private void btnOpen_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = lang.GetLanguage("FirmwareUpgrade");
            ofd.Filter = "(*.bin)|*.bin";
            // Cancelling leaves the earlier path, bytes and size unchanged. On OK, the size box
            // gets the byte count in decimal and the identifier box gets the file name without its
            // extension.
            if (ofd.ShowDialog() == DialogResult.OK) {
                tbPath.Text = ofd.FileName;
                ReadBinFile(ofd.FileName);
                this.tbSize.Text = BinFileBytes.Length.ToString();
                this.txtImageIdentifier.Text = System.IO.Path.GetFileNameWithoutExtension(ofd.FileName);
            }
        }
    }
}
