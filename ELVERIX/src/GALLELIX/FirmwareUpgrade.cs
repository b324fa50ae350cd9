/*
 * Uploads a firmware image file to a meter over a serial link, then verifies and activates it.
 * btnOpen_Click loads the chosen .bin file into BinFileBytes, fills the path, size and identifier
 * boxes, and so must run before btnWriteMeter_Click. btnWriteMeter_Click then runs the whole
 * session in order on the UI thread: handshake, enable transfer, read the block size, initiate the
 * transfer, send every block, resend missing blocks, verify, poll the status and activate.
 * Application.DoEvents keeps the window repainting, and the busy flag stops a second click from
 * starting another session while one runs. The grid helpers (readfile, adddate, paidFFandcrc) lay
 * out text-format image data as 256-byte rows in dgvImageData.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text;
using Database;
using System.Drawing;
using IniFiles;
using Protocol;

namespace ELVERIX.GALLELIX
{
    public partial class FirmwareUpgrade : Form
    {
        
        /// <summary>
        /// Kept as a plain Form; every log call casts it back to Main_GALLELIX, so the
        /// constructor's parameter type is what makes those casts succeed.
        /// </summary>
        private Form main = null;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Cleared at the start of each write session.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Set for the length of a write session and cleared in its finally block.
        /// btnWriteMeter_Click returns at once while it is set, which matters because DoEvents lets
        /// the button be clicked again mid-transfer.
        /// </summary>
        private bool busy = false;
        private Database.DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        private int iHaveSendBag = 0;

        private enum ComStatue
        {
            Init,
            SendBag,
            ActiveMD5,
            ReadMD5,
            ActiveImage
        }

        private ComStatue cStatus = ComStatue.Init;

        /// <summary>
        /// 4 address bytes followed by 256 data bytes, the same 260-byte layout that paidFFandcrc
        /// builds for each grid row.
        /// </summary>
        private byte[] byte_FF = new byte[260];
        /// <summary>
        /// Reset by readfile and ReadBinFile; readfile adds 0xFF for each byte position from
        /// firmware_CheckLen up to 0x5C00.
        /// </summary>
        private ulong firmware_ChekcSum = 0;
        private long firmware_CheckLen = 0;

        /// <summary>
        /// Byte count of the loaded .bin file. It stays 0 until a file is opened, and then no
        /// blocks are sent.
        /// </summary>
        private int BinFileSize = 0;
        private byte[] BinFileBytes;
        /// <summary>
        /// While false, CommIsDoingImport and CommIsDoing tick the progress bar.
        /// </summary>
        private bool bSendImage = false;
       
        /// <summary>
        /// canwrite only enables or disables the write button; file opening stays available either
        /// way.
        /// </summary>
        public FirmwareUpgrade(Main_GALLELIX m,bool canwrite)
        {
            InitializeComponent();

            main = m;
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
            
        }

        private void GetLocalLanguage()
        {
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

        /// <summary>
        /// Wired to the form's Load event, so the translated texts replace the designer texts
        /// before the form is first shown.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Fills byte_FF as a blank record: a zero 4-byte address followed by 256 bytes of 0xFF.
        /// </summary>
        private void initFF()
        {
            byte_FF[0] = 0x0;
            byte_FF[1] = 0x0;
            byte_FF[2] = 0x0;
            byte_FF[3] = 0x0;

            for (int i = 0; i < 256; i++)
            {
                byte_FF[i + 4] = 0xff;
            }
        }

        /// <summary>
        /// Compares element by element after a length check, so arrays of unequal length are
        /// unequal without reading any bytes. A null argument throws when its Length is read.
        /// </summary>
        private bool BytesEquals(byte[] array1, byte[] array2)
        {
            if (array1.Length != array2.Length) return false;
            for (int i = 0; i < array1.Length; i++) if (array1[i] != array2[i]) return false;
            return true;
        }

        /// <summary>
        /// For each grid row, packs the 8-hex-digit Address and the 256 data cells into one
        /// 260-byte buffer, computes a CRC over it and writes the CRC to the row's CRC cell. It
        /// then numbers the rows from 1 and clears their Transferred flags. The progress bar ticks
        /// once per row.
        /// </summary>
        private void paidFFandcrc()
        {
            CalculateCRC cc = new CalculateCRC();
            byte[] buffer = new byte[260];
            
            progressBar1.Value = 0;
            progressBar1.Maximum = this.dgvImageData.Rows.Count;

            int nStart = 0;
            int nEnd = 0;
            
            for (int rr = 0; rr < this.dgvImageData.Rows.Count; rr++)
            {
                // PadLeft restores leading zeros, so an address shown as "8000" is read as bytes
                // 00 00 80 00.
                string str_address = this.dgvImageData.Rows[rr].Cells["Address"].Value.ToString().PadLeft(8, '0');
                
                buffer[0] = (byte)Convert.ToInt32(str_address.Substring(0, 2), 16);
                buffer[1] = (byte)Convert.ToInt32(str_address.Substring(2, 2), 16);
                buffer[2] = (byte)Convert.ToInt32(str_address.Substring(4, 2), 16);
                buffer[3] =(byte)Convert.ToInt32(str_address.Substring(6, 2), 16);
                
                for (int dd = 0; dd < 256; dd++)
                {
                    // Data columns are named by the two-digit hex byte index "00" to "FF". An
                    // empty cell is filled with "FF" first, so the parse below never sees null.
                    if (dgvImageData.Rows[rr].Cells[dd.ToString("X").PadLeft(2, '0')].Value == null)
                    {
                        dgvImageData.Rows[rr].Cells[dd.ToString("X").PadLeft(2, '0')].Value = "FF";//一个没有定义-读取时会报错
                    }
                    buffer[dd+4] = (byte)Convert.ToInt32(dgvImageData.Rows[rr].Cells[dd.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }
                // The CRC starts from 0xFFFF over all 260 bytes and is then inverted. The result
                // is stored as 4 hex digits, so 0x0A3 is stored as "00A3".
                UInt16 computedCRC = cc.chksum_calculate(0xFFFF, buffer, buffer.Length);
                computedCRC ^= 0xFFFF;
                dgvImageData.Rows[rr].Cells["CRC"].Value = computedCRC.ToString("X").PadLeft(4, '0'); ;

                CommIsDoingImport();
            }
            
            for (int i = 0; i <= nEnd - nStart-2; i++)
            {
                this.dgvImageData.Rows.RemoveAt(nStart+1);
            }
            
            for (int i = nStart; i < this.dgvImageData.Rows.Count; i++)
            {
                this.dgvImageData.Rows[i].Cells["No"].Value = i+1;
                this.dgvImageData.Rows[i].Cells["Transferred"].Value= false;
            }
            
        }

        /// <summary>
        /// Parses a text image file line by line and sorts the lines by length. A 15-character line
        /// sets the high address part, but only when it is the first line. A 43-character line
        /// carries 16 data bytes. Longer lines of other lengths are padded with 'F' to 43
        /// characters. Each 16 data lines fill one 256-byte grid row through adddate. The last two
        /// lines of the file are never read.
        /// </summary>
        private void readfile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            System.IO.StreamReader sr = new StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));
            uint cAddr = 0;
            progressBar1.Value = 0;
            progressBar1.Maximum = 500;
            int count = 1;
            int count1 = 0;

            // The file is read a second time here only to count its lines, which sets the stopping
            // point for the stream loop.
            string[] strLine = File.ReadAllLines(str_file_path);
            int ss = strLine.Length;

            while (!sr.EndOfStream)
            {
                if (count > ss - 2)
                {
                    break;
                }

                CommIsDoingImport();

                string line = sr.ReadLine();

                //先判断地址
                switch (line.Length)
                {
                    case 15:
                        // From the first line, characters 9 to 12 become the high 16 bits of the
                        // address, for example "0800" gives cAddr 0x0800.
                        if (count == 1)
                            cAddr = Convert.ToUInt32(line.Substring(9, 4), 16);
                        else if (count <= ss - 10)
                            continue;
                        break;
                    case 43:
                        count1++;
                        // On the second line, the 4-digit load address at characters 3 to 6 is
                        // appended below the high part. For example, cAddr 0x0800 and "C000" give
                        // 0x0800C000.
                        if (count == 2)
                        {
                            cAddr = Convert.ToUInt32((cAddr.ToString("X4") + line.Substring(3, 4)), 16);
                        }
                        adddate(line.Trim(), ref cAddr, count1);

                        // count1 runs 1 to 16 and then wraps to 0, so adddate opens a new grid row
                        // on every 16th line.
                        if (count1 == 16)
                            count1 = 0;
                        break;
                    default:
                        if (line.Length <= 11)
                            break;
                        count1++;
                        // The last two characters are cut off and the line is padded with 'F' to
                        // the 43-character data length, so a short line's missing bytes read as
                        // FF.
                        adddate(line.Trim().Substring(0, line.Length - 2).PadRight(43, 'F'), ref cAddr, count1);

                        if (count1 == 16)
                            count1 = 0;
                        break;
                }
                count++;
            }
            sr.Dispose();
            sr.Close();
            ulong checksum11 = 0;
            // Pads the sum as if every position from firmware_CheckLen up to 0x5C00 held 0xFF.
            for (long ii = firmware_CheckLen; ii < 0x5C00; ii++)
                checksum11 += (ulong)0xff;
            firmware_ChekcSum += (ulong)checksum11;
        }

        /// <summary>
        /// Loads the whole file into BinFileBytes with a single Read and records its length in
        /// BinFileSize. The upload later slices these bytes into blocks.
        /// </summary>
        private void ReadBinFile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            FileStream fs = new FileStream(str_file_path, FileMode.Open);
            long lenght = fs.Length;
            BinFileBytes = new byte[lenght];
            int r = fs.Read(BinFileBytes, 0, (int)lenght);
            fs.Flush();
            fs.Close();
            BinFileSize = (int)lenght;
        }

        /// <summary>
        /// Splits an address into its low byte and the rest. For example, 0x1234 gives laddrL 0x34
        /// and laddrH 0x1200, with the low byte cleared rather than shifted out.
        /// </summary>
        private void departaddr(long laddr, ref long laddrH, ref long laddrL)
        {
            laddrL = laddr % 256;
            laddrH = laddr - laddrL;
        }

        /// <summary>
        /// Writes one 16-byte line into the current last grid row. When rowCount % 16 is 1, it
        /// first appends a new row labelled with laddr and moves laddr on by 0x100, the 256 bytes
        /// that row will hold.
        /// </summary>
        private void adddate(string str_data, ref uint laddr, int rowCount)
        {
            int rowIndex = dgvImageData.Rows.Count;

            if (rowCount % 16 == 1)
            {
                dgvImageData.Rows.Add(1);
                dgvImageData.Rows[rowIndex].Cells["No"].Value = rowIndex.ToString();
                dgvImageData.Rows[rowIndex].Cells["Address"].Value = laddr.ToString("X8");
                laddr += 0x100;
                rowIndex++;

            }

            // Characters 9 to 40 of a 43-character line are the 32 hex digits of the 16 data
            // bytes.
            str_data = str_data.Substring(9, 32);

            //16 Byte --> 256 Byte
            for (int i = 0; i < 16; i++)
            {
                // Index 3 skips the No, Transferred and Address columns. For example, rowCount 2
                // fills cells 19 to 34, the second group of 16 bytes in the row.
                dgvImageData.Rows[rowIndex - 1].Cells[i + 3 + (rowCount - 1) * 16].Value = str_data.Substring(2 * i, 2);
            }
        }

        private void addrowtodgv()
        {
        }

        

        /// <summary>
        /// Runs one complete upgrade session with the port settings and meter address read from
        /// sys.cfg in the startup folder; missing keys fall back to the defaults shown. Each stage
        /// logs its result to the main window, and any failed stage returns early. The finally
        /// block still resets the meter and closes the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sPeri = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wPeri = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint cNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string metpwd = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baud);
            // The primary and meter addresses are left-padded to at least two characters, so "5"
            // becomes "05".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = metpwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sPeri;
            protocol.WaittingTime = wPeri;
            string strInfo = "";
            FormatData format = new FormatData();
            try
            {
                // busy is set inside the try, so the finally always clears it, even when a stage
                // throws.
                busy = true;
                Cursor = Cursors.WaitCursor;
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, nothing is written. The user sees the error both in the
                // log and in a dialog.
                if (!protocol.ShakingHand(ref strInfo))
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strInfo));
                    return;
                }
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


               
                string ret_s = string.Empty;
                string obis = string.Empty;
                string getData = string.Empty;
                ///part1 image_transfer_enabled
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transfer_enabled"));
                // The write that the log labels image_transfer_enabled. It must succeed before the
                // block size is read.
                protocol.WriteData = "0301";

                protocol.MeterCmd = "001200002C0000FF0500"; //image_transfer_enabled
                protocol.WriteOrAction = 1;
                bool ret_b = protocol.Write();
                if (!ret_b)
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }



               
                ///part2 read image_block_size
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_block_size"));
                protocol.MeterCmd = "001200002C0000FF0200";
                ret_s = protocol.Read();
                // The meter's block size decides how BinFileBytes is cut up. A non-numeric reply
                // makes Convert.ToInt32 throw, and a zero reply makes the block count division
                // below throw.
                int image_block_size_local = 0;
                if (ret_s == "" || ret_s == null)
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {

                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    ret_s = format.GetDetailData_DLMS(ret_s);
                    image_block_size_local = Convert.ToInt32(ret_s);
                    txtimage_block_size.Text = image_block_size_local.ToString();
                    Application.DoEvents();
                }
               

                ///part3 Initiate Image transfere
                ///
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Initiate Image transfer"));
                // tbSize must hold decimal digits, as btnOpen_Click writes it; an empty box fails
                // here. The size is sent as 8 hex digits, so 40000 bytes becomes "00009C40". The
                // identifier is sent as its length in hex followed by its ASCII bytes as hex.
                uint imageSize;
                if (!UInt32.TryParse(this.tbSize.Text, out imageSize))
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ret_s = "020209" + (this.txtImageIdentifier.Text.Length).ToString("X2") + format.AscToStrHex(this.txtImageIdentifier.Text) + "06" + imageSize.ToString("X8");
                protocol.WriteData = ret_s;
                protocol.MeterCmd = "001200002C0000FF01";
                protocol.WriteOrAction = 2;
                ret_b = protocol.Write();
                if (!ret_b)
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                ///part4 写入Image Block and 写入下一个写入序列数值
                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // Rounds up, so the final block can be short. For example, 1030 bytes in 200-byte
                // blocks give 6 blocks, the last one 30 bytes long, because CopyBytesToString
                // clamps it.
                int iLoopCount = BinFileSize / image_block_size_local;
                if (BinFileSize % image_block_size_local != 0)
                    iLoopCount++;
                progressBar1.Maximum = iLoopCount;

                
                for (int ii = 0; ii < iLoopCount; ii++)
                {
                    string hexstr = CopyBytesToString(BinFileBytes, ii * image_block_size_local, image_block_size_local);
                    string ss4 = "";
                    // Byte counts of 256 or more are sent as "82" plus 4 hex digits, those of 128
                    // to 255 as "81" plus 2 digits, and smaller ones as a single byte. For
                    // example, a 200-byte block has 400 hex characters and gets "81C8".
                    if (hexstr.Length >= 512)
                        ss4 = "82" + (hexstr.Length / 2).ToString("X4");
                    else if (hexstr.Length >= 256)
                        ss4 = "81" + (hexstr.Length / 2).ToString("X2");
                    else
                        ss4 = (hexstr.Length / 2).ToString("X2");
                    // Each block's data is the block index as 8 hex digits, followed by its length
                    // prefix and bytes. For example, block 5 starts with "020206" "00000005" "09"
                    // "81C8".
                    hexstr = "020206" + ii.ToString("X").PadLeft(8, '0') +  "09" + ss4 + hexstr;
                    protocol.WriteData = hexstr;
                    protocol.MeterCmd = "001200002C0000FF0201";
                    ret_b = protocol.DlmsActiionUpgrade();
                    if (!ret_b)
                    {
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    
                    // The bar's value is the index of the block just sent, so it stops one short
                    // of Maximum.
                    progressBar1.Value = ii;
                    Application.DoEvents();

                }
                bSendImage = false;

                ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // Counts the passes of the status check. Missing blocks are resent after the first
                // two passes, and a third pass that still finds gaps leaves the loop without
                // verifying.
                int iRetryCount = 0;
                while (true)
                {
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transferred_blocks_status"));
                    protocol.MeterCmd = "001200002C0000FF0300";
                    ret_s = protocol.Read();
                    if (ret_s == "")
                    {
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage(protocol.ReturnErrorInfo) + "\r");
                        return;
                    }
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    ret_s = format.GetDetailData_DLMS(ret_s);
                    int[] missBlock = new int[500];
                    int Image_first_not_transferred_block_number = 0;
                    // The reply starts with a number stored as
                    // Image_first_not_transferred_block_number. It uses the same 1-, "81"- or
                    // "82"-prefixed length forms that the sender uses, and the rest of the reply
                    // is a bit string.
                    if (ret_s.Substring(0, 2) == "81")
                    {
                        Image_first_not_transferred_block_number = Convert.ToByte(ret_s.Substring(2, 2), 16);
                        ret_s = ret_s.Substring(4);
                    }
                    else if (ret_s.Substring(0, 2) == "82")
                    {
                        Image_first_not_transferred_block_number = Convert.ToUInt16(ret_s.Substring(2, 4), 16);
                        ret_s = ret_s.Substring(6);
                    }
                    else
                    {
                        Image_first_not_transferred_block_number = Convert.ToByte(ret_s.Substring(0, 2), 16);
                        ret_s = ret_s.Substring(2);
                    }
                    // The array grows when needed so it can hold one entry for every block below
                    // that number.
                    if (Image_first_not_transferred_block_number > missBlock.Length) missBlock = new int[Image_first_not_transferred_block_number];
                    int iMissBlockCount = 0;
                    for (int ii = 0; ii < ret_s.Length / 2; ii++)
                    {
                        string hexString1 = ret_s.Substring(2 * ii, 2);
                        // Each reply byte is expanded to 8 bits, most significant bit first. A 0
                        // bit marks block ii*8+jj as missing. For example, "F7" in the first byte
                        // gives 11110111, so block 4 is missing.
                        hexString1 = Convert.ToString(Convert.ToByte(hexString1, 16),2).PadLeft(8, '0');//对16进行解析
                        for (int jj = 0; jj < 8; jj++)
                        {
                            // Bits at or above the leading number are ignored, so padding bits in
                            // the last byte are never counted as missing.
                            if (ii * 8 + jj >= Image_first_not_transferred_block_number)
                                break;
                            if (hexString1.Substring(jj, 1) == "0")
                            {
                                missBlock[iMissBlockCount++] = ii * 8 + jj;
                            }
                        }
                    }
                    iRetryCount++;
                    if (iMissBlockCount != 0)
                    {
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Transfer missing blocks") + ":" + iMissBlockCount + "\r");
                        // After a third pass that still finds gaps, the session leaves the loop
                        // without verifying or activating.
                        if (iRetryCount >= 3)
                            break;
                    }
                    progressBar1.Value = 0;
                    progressBar1.Maximum = iMissBlockCount;

                    for (int ii = 0; ii < iMissBlockCount; ii++)
                    {
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, string.Format(lang.GetLanguage("Write transfer missing blocks") + ": {0}...", missBlock[ii]));
                        // Each missing block is resent with the same framing as in the first pass,
                        // using its own index in place of the loop counter.
                        string hexstr = CopyBytesToString(BinFileBytes, missBlock[ii] * image_block_size_local, image_block_size_local);
                        string ss4 = "";
                        if (hexstr.Length >= 512)
                            ss4 = "82" + (hexstr.Length / 2).ToString("X4");
                        else if (hexstr.Length >= 256)
                            ss4 = "81" + (hexstr.Length / 2).ToString("X2");
                        else
                            ss4 = (hexstr.Length / 2).ToString("X2");
                        hexstr = "020206" + missBlock[ii].ToString("X").PadLeft(8, '0') + "09" + ss4 + hexstr;
                        protocol.WriteData = hexstr;
                        protocol.MeterCmd = "001200002C0000FF0201";
                        ret_b = protocol.DlmsActiionUpgrade();
                        if (!ret_b)
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        else
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                        progressBar1.Value = ii;
                        Application.DoEvents();
                    }
                    // After a resend, the status is read again. With no missing blocks, control
                    // falls through to verification.
                    if (iMissBlockCount != 0 && iRetryCount <= 3)
                        continue;

                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_verify"));
                    protocol.WriteData = "0F00";
                    protocol.MeterCmd = "001200002C0000FF0300";
                    protocol.WriteOrAction = 2;
                    ret_b = protocol.Write();
                    if (!ret_b)
                    {
                        // Failures with these two error texts are logged as success, and the
                        // session goes on to poll the status.
                        if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                        else
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            // Leaves the outer loop, which skips polling and activation and goes
                            // straight to resetting the bar.
                            break;
                        }
                    }
                    else
                    {
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }

                    //part 2 等待升级完成
                    iRetryCount = 0;
                    while(true)
                    {
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transfer_status"));
                        // Sleeps on the UI thread, so the window stops responding for 5 seconds on
                        // each poll.
                        Thread.Sleep(5000);
                        protocol.MeterCmd = "001200002C0000FF0600";
                        ret_s = protocol.Read();
                        if (ret_s == "" || ret_s == null)
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        ret_s = format.GetDetailData_DLMS(ret_s);
                    
                        // 3 is the status that Get_image_transfer_status names as verification
                        // successful. Only this status moves on to activation.
                        if (ret_s == "3")
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            break;
                        }
                    
                        ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, Get_image_transfer_status(Convert.ToInt16(ret_s)) + "\r");
                        iRetryCount++;
                        if (iRetryCount > 24)
                            return;//等待2分钟
                    }


                    //part 3 激活Firmware
                    
                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                    // The radio buttons choose between an immediate activation command and a write
                    // that schedules activation at dtActiveTime.
                    if(rbActiveTouNow.Checked)
                    {
                        protocol.WriteData = "0F00";
                        protocol.MeterCmd = "001200002C0000FF04"; 
                        protocol.WriteOrAction = 2;
                        ret_b = protocol.Write();
                        if (ret_b)
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                        else
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        }
                    }
                    else
                    {
                        // Fields are encoded with hex formatting, so the year 2018 becomes "07E2".
                        // Day of week runs 1 (Monday) to 7 (Sunday).
                        protocol.WriteData = "010102020904" + dtActiveTime.Value.Hour.ToString("X2")
                            + dtActiveTime.Value.Minute.ToString("X2") 
                            + dtActiveTime.Value.Second.ToString("X2") 
                            + "000905"
                            + dtActiveTime.Value.Year.ToString("X4") 
                            + dtActiveTime.Value.Month.ToString("X2") 
                            + dtActiveTime.Value.Day.ToString("X2") 
                            + dtActiveTime.Value.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
                        // A failed activation is only logged; the session still reports it as
                        // finished.
                        protocol.MeterCmd = "0016" + format.OBISToString("0.0.15.0.2.255") + "0400"; 
                        protocol.WriteOrAction = 1;
                        ret_b = protocol.Write();
                        if (ret_b)
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                        else
                        {
                            ((Main_GALLELIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        }
                    }

                    Application.DoEvents();

                    ((Main_GALLELIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                    break;
                }
                // Reached after a finish or an early break from the outer loop, but not after any
                // return.
                progressBar1.Value = 0;

                btnOpen.Enabled = true;
            }
            finally
            {
                // Runs after every return and exception inside the try as well, so the port is
                // never left open by this method.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                busy = false;
            }
        }
        /// <summary>
        /// Maps status codes 0 to 7 to their names and passes those names through the translation
        /// table. Any other code gives "error:" plus the number, untranslated.
        /// </summary>
        private string Get_image_transfer_status(int v)
        {
            string s = "";
            switch(v)
            {
                case 0:
                    s = "Image transfer not initiated"; 
                    break;
                case 1:
                    s = "Image transfer initiated";
                    break;
                case 2:
                    s = "Image verification initiated";
                    break;
                case 3:
                    s = "Image verification successful";
                    break;
                case 4:
                    s = "Image verification failed";
                    break;
                case 5:
                    s = "Image activation initiated";
                    break;
                case 6:
                    s = "Image activation successful";
                    break;
                case 7:
                    s = "Image activation failed";
                    break;
                default:
                    s = "error:" + v;
                    break;
            }
            if (s.Contains("Image"))
                return lang.GetLanguage(s);
            else
                return s;
        }
        /// <summary>
        /// Advances the bar one step and wraps back before it fills, making it a cycling activity
        /// indicator. For example, with Maximum 500, Value 498 goes to 499, and the next call goes
        /// to 0 and then 1.
        /// </summary>
        private void CommIsDoingImport()
        {
            if (!bSendImage)
            {
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value += 1;
            }
        }

        /// <summary>
        /// Converts a slice of the buffer to uppercase hex, two characters per byte. A slice that
        /// runs past the end is cut at the end of the buffer, and an offset past the end gives an
        /// empty string.
        /// </summary>
        private string CopyBytesToString(byte[] buf, int offset, int len)
        {
            if (offset + len > buf.Length)
                len = buf.Length - offset;
            string str = "";
            for(int ii = 0;ii < len; ii++)
                str += buf[offset + ii].ToString("X2");
            return str;
        }

        private void CommIsDoing()
        {
            if (!bSendImage)
            {
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value += 1;
            }
        }
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Title = lang.GetLanguage("FirmwareUpgrade");
            openFileDlg.Filter = "(*.bin)|*.bin";
            // Cancelling the dialog leaves the previously loaded file and boxes unchanged.
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                tbPath.Text = openFileDlg.FileName;
                ReadBinFile(openFileDlg.FileName);
                // The length is written in decimal, which is the form the initiate step parses.
                tbSize.Text = BinFileBytes.Length.ToString();
                // The file name without its extension replaces whatever identifier was typed in or
                // set as the default.
                txtImageIdentifier.Text = Path.GetFileNameWithoutExtension(openFileDlg.FileName);
            }
        }
    }
}
