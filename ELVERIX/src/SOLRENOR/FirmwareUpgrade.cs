/*
 * Loads a binary firmware image and sends it to a meter over a serial link through the DLMS
 * Protocol object, one block at a time. Open reads the whole file into BinFileBytes and fills in
 * the size and identifier boxes. Write then runs a fixed sequence on the UI thread: handshake,
 * enable transfer, read the block size, initiate, send every block, re-send blocks the meter
 * reports missing, verify, poll the status, and activate either at once or at a chosen time. Every
 * step logs through the owner form, and all steps share one progress bar. A second group of
 * helpers parses a text image into a hidden grid of 256-byte rows with per-row CRCs; the binary
 * path does not use that grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Protocol;
using ELVERIX.Properties;
using IniFiles;
using Database;
using System.Threading;

namespace ELVERIX.SOLRENOR
{
    /// <summary>
    /// Holds the loaded image and transfer state in fields shared by the button handlers. Meter I/O
    /// blocks the UI thread, and Application.DoEvents keeps the form repainting between steps.
    /// </summary>
    public class FirmwareUpgrade : Form
    {

        #region 初始化
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        int iHaveSendBag = 0;
        /// <summary>
        /// Whole content of the chosen .bin file, set by ReadBinFile. Every block sent by
        /// btnWriteMeter_Click is cut from this array, so Open has to run before Write.
        /// </summary>
        private byte[] BinFileBytes;
        private Form main;

        private enum ComStatue
        {
            Init, SendBag, ActiveMD5, ReadMD5, ActiveImage
        };
        ComStatue cStatus = ComStatue.Init;
        /// <summary>
        /// 260-byte template filled by initFF: four address bytes followed by 256 data bytes. This
        /// is the same row layout that paidFFandcrc builds for each grid row.
        /// </summary>
        private byte[] byte_FF = new byte[260];
        /// <summary>
        /// Checksum accumulators, reset by both readfile and ReadBinFile. Only readfile adds to the
        /// sum, through its final 0xFF padding loop.
        /// </summary>
        private ulong firmware_ChekcSum = 0;
        private long firmware_CheckLen = 0;
        /// <summary>
        /// Byte count of the loaded binary. Together with the block size read from the meter, it
        /// sets how many blocks are sent and the progress bar maximum.
        /// </summary>
        int BinFileSize = 0;
        /// <summary>
        /// While false, CommIsDoing and CommIsDoingImport step the progress bar. The block loop
        /// sets it back to false after the last block.
        /// </summary>
        private bool bSendImage = false;

        /// <summary>
        /// canwrite decides whether the write button is enabled. m is also the log target, which is
        /// cast to Main_SOLRENOR when used.
        /// </summary>
        public FirmwareUpgrade(Main_SOLRENOR m, bool canwrite)
        {
            // InitializeComponent has to run first, because the next lines use controls that it
            // creates.
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
        }
        #endregion

        /// <summary>
        /// Replaces the designer captions with texts looked up by fixed keys in Language. It is
        /// called from the Load handler, so it runs once before the form first appears.
        /// </summary>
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

        #region gui_event
        //MDPara to Load
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }

        #endregion

        /// <summary>
        /// Builds the all-FF row template: address bytes 0 to 3 are zero and bytes 4 to 259 are
        /// 0xFF, matching the 4-plus-256 layout used per grid row.
        /// </summary>
        private void initFF()
        {
            byte_FF[0] = 0x00;
            byte_FF[1] = 0x00;
            byte_FF[2] = 0x00;
            byte_FF[3] = 0x00;
            for (int i = 0; i < 256; i++)
            {
                byte_FF[i + 4] = 0xFF;
            }
        }

        /// <summary>
        /// Returns false on the first length or element mismatch. Two empty arrays count as equal,
        /// and a null argument throws NullReferenceException when its Length is read.
        /// </summary>
        bool BytesEquals(byte[] array1, byte[] array2)
        {
            if (array1.Length != array2.Length) return false;
            for (int i = 0; i < array1.Length; i++)
                if (array1[i] != array2[i]) return false;
            return true;
        }

        /// <summary>
        /// For each grid row, builds the row's address and its 256 data bytes into a 260-byte
        /// buffer and writes a CRC of that buffer into the CRC column. It then renumbers the rows.
        /// The progress bar steps once per row.
        /// </summary>
        private void paidFFandcrc()
        {
            CalculateCRC cc = new CalculateCRC();
            byte[] bittedata = new byte[260];
            this.progressBar1.Value = 0;
            this.progressBar1.Maximum = this.dgvImageData.Rows.Count;
            int beginrowIndex = 0;//记录下全FF开始的位置
            int endrowindex = 0;//记录下全FF结束的位置
            for (int j = 0; j < dgvImageData.Rows.Count; j++)
            {
                //读取地址
                string staddress = dgvImageData.Rows[j].Cells["Address"].Value.ToString().PadLeft(8, '0');
                // The Address text is padded to eight hex digits and split high byte first. For
                // example, 1A00 becomes 00001A00, which gives the bytes 00, 00, 1A, 00.
                bittedata[0] = (byte)Convert.ToInt32(staddress.Substring(0, 2), 16);
                bittedata[1] = (byte)Convert.ToInt32(staddress.Substring(2, 2), 16);
                bittedata[2] = (byte)Convert.ToInt32(staddress.Substring(4, 2), 16);
                bittedata[3] = (byte)Convert.ToInt32(staddress.Substring(6, 2), 16);

                //读取数据
                for (int j1 = 0; j1 < 256; j1++)
                {
                    // Byte columns are named by two uppercase hex digits, 00 to FF. An empty cell
                    // is set to FF, so every row always yields 256 bytes and shows the filled
                    // value.
                    if (dgvImageData.Rows[j].Cells[j1.ToString("X").PadLeft(2, '0')].Value == null)
                    {
                        dgvImageData.Rows[j].Cells[j1.ToString("X").PadLeft(2, '0')].Value = "FF";
                    }
                    bittedata[j1 + 4] = (byte)Convert.ToInt32(dgvImageData.Rows[j].Cells[j1.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }
                //计算
                ushort crc16 = cc.chksum_calculate(0xFFFF, bittedata, bittedata.Length);
                //去补
                crc16 = (ushort)(crc16 ^ 0xFFFF);
                //补入crc
                dgvImageData.Rows[j].Cells["CRC"].Value = (crc16.ToString("X").PadLeft(4, '0'));
                // The CRC covers all 260 bytes, address included. It is seeded with 0xFFFF,
                // inverted by the XOR, and stored as four hex digits.
                CommIsDoingImport();
            }
            for (int ii = 0; ii <= endrowindex - beginrowIndex - 2; ii++)
            {
                dgvImageData.Rows.RemoveAt(beginrowIndex + 1);
            }
            // Gives every row a 1-based No and clears its Transferred flag.
            for (int kk = beginrowIndex; kk < dgvImageData.Rows.Count; kk++)
            {
                dgvImageData.Rows[kk].Cells["No"].Value = kk + 1;
                dgvImageData.Rows[kk].Cells["Transferred"].Value = false;
            }
        }

        /// <summary>
        /// Parses a text image line by line into grid rows through adddate. The line length decides
        /// how each line is handled: 15 characters for address lines, 43 for full data lines, and
        /// anything longer than 11 for short data lines.
        /// </summary>
        private void readfile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            StreamReader sr = new StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));
            uint uaddr = 0;
            progressBar1.Value = 0;

            progressBar1.Maximum = 500;
            // Count is the 1-based number of the line being handled. flag1 counts data lines from
            // 1 to 16 within one 256-byte grid row and wraps back to 0 after 16.
            int Count = 1;
            int flag1 = 0;
            string[] datas = System.IO.File.ReadAllLines(str_file_path);
            int lenfilenum = datas.Length;
            while (!sr.EndOfStream)
            {
                if (Count > lenfilenum - 2)//末尾回车换行+文件最后一行
                {
                    break;
                }
                CommIsDoingImport();
                string str = sr.ReadLine();
                //解析文件首行
                switch (str.Length)
                {
                    // A 15-character first line sets the start address from characters 9 to 12. A
                    // later one within the last ten lines only breaks the switch. Elsewhere,
                    // continue also skips the Count++ below, so such lines do not advance Count.
                    case 15:
                        if (Count == 1)//下载起始地址
                            uaddr = Convert.ToUInt32(str.Substring(9, 4), 16);
                        else if (Count > lenfilenum - 10)
                            break;
                        else
                            continue;
                        break;
                    //解析数据行
                    case 43:
                        flag1++;
                        if (Count == 2)
                        {
                            uaddr = Convert.ToUInt32(uaddr.ToString("X4") + str.Substring(3, 4), 16);
                        }

                        adddate(str.Trim(), ref uaddr, flag1);
                        if (flag1 == 16) flag1 = 0;
                        break;
                    default:
                        if (str.Length > 11)
                        {
                            flag1++;
                            // Shorter data lines lose their last two characters and are
                            // right-padded with F to the 43-character layout, so any missing bytes
                            // are read as FF.
                            adddate(str.Trim().Substring(0, str.Length - 2).PadRight(43, 'F'), ref uaddr, flag1);
                            if (flag1 == 16) flag1 = 0;
                        }
                        break;
                }
                Count++;
            }

            //释放文件资源
            sr.Dispose();
            sr.Close();

            //确保整文件添加到校验中
            UInt64 imgPadData = 0;
            // Adds 0xFF to the checksum for each byte position from firmware_CheckLen up to 23552,
            // as if the image were padded with FF to that length.
            for (var i = firmware_CheckLen; i < 23552; ++i)
                imgPadData += 0xFF;
            firmware_ChekcSum += imgPadData;
        }
        private void ReadBinFile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            FileStream fs = new FileStream(str_file_path, FileMode.Open);
            int len = (int)fs.Length;
            BinFileBytes = new byte[len];
            var ret = fs.Read(BinFileBytes, 0, len);
            fs.Flush();
            fs.Close();
            BinFileSize = len;
        }
        /// <summary>
        /// Splits an address into its low byte and the remainder with the low byte cleared, not
        /// shifted. For example, 0x1234 gives L = 0x34 and H = 0x1200.
        /// </summary>
        private void departaddr(long laddr, ref long laddrH, ref long laddrL)
        {
            laddrL = laddr % 256;
            laddrH = laddr - laddrL;
        }
        /// <summary>
        /// Places one data line's 16 bytes into the grid. rowCount is the line's 1-based place
        /// within its 16-line group, so each grid row holds 16 × 16 = 256 bytes.
        /// </summary>
        private void adddate(string str_data, ref uint laddr, int rowCount)
        {

            int rowCountDgv = this.dgvImageData.Rows.Count;
            //添加行
            if (rowCount % 16 == 1)
            {
                this.dgvImageData.Rows.Add(1);
                dgvImageData.Rows[rowCountDgv].Cells["No"].Value = rowCountDgv.ToString();
                dgvImageData.Rows[rowCountDgv].Cells["Address"].Value = laddr.ToString("X8");
                laddr += 256;
                rowCountDgv++;
            }
            str_data = str_data.Substring(9, 32);
            for (int i = 0; i < 16; i++)
            {
                dgvImageData.Rows[rowCountDgv - 1].Cells[i + 3 + (rowCount - 1) * 16].Value = str_data.Substring(2 * i, 2);
            }
        }

        //添加行
        private void addrowtodgv()
        {
        }

        #region func
        /// <summary>
        /// Runs the whole upgrade against one meter. Any failed step logs the failure and returns,
        /// and the finally block always resets the meter, closes the port and re-enables the
        /// buttons.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Port, timing and meter address settings are read from sys.cfg in the startup folder.
            // Each setting falls back to the default shown when it is missing.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com_name = ini.ReadStrValue("COM", "COM", "COM1");
            int Baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            // The port, the addresses (padded to two digits) and the timing values are set on the
            // protocol object before the handshake, which uses them.
            protocol.SetCom(com_name, Baud);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string errorStr = "";
            try
            {
                // Disabling the button stops a second click during DoEvents from starting a
                // parallel run. The finally block enables it again.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //握手
                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, the return still passes through the finally block, so the port is
                // closed.
                if (!protocol.ShakingHand(ref errorStr))
                {
                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorStr));
                    return;
                }
                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string str_result = string.Empty;
                string str_MeterCmd = string.Empty;
                string str_writedata = string.Empty;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                try
                {
                    #region 打开image_transfer
                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transfer_enabled"));
                    // WriteOrAction chooses the service. Value 1 is used here and for the
                    // scheduled activation write, and value 2 is used for the initiate, verify and
                    // immediate activation calls.
                    protocol.WriteData = "0301";
                    protocol.MeterCmd = "001200002C0000FF0500";
                    protocol.WriteOrAction = 1;//action
                    bool bResult_imageTransfer = protocol.Write();
                    if (!bResult_imageTransfer)
                    {
                        ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #endregion
                    #region 读取image_block_size
                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_block_size"));
                    protocol.MeterCmd = "001200002C0000FF0200";
                    str_result = protocol.Read();
                    // An empty or null reply is treated as a failed read.
                    if (str_result == ""|| str_result==null)
                    {
                        ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The block size sets how many bytes go into each block. A value of 0 would
                    // throw DivideByZeroException at the block count below, and the inner catch
                    // would handle it.
                    int block_size = Convert.ToInt32(format.GetDetailData_DLMS(str_result));
                    this.txtimage_block_size.Text = block_size.ToString();
                    #endregion
                    Application.DoEvents();
                    #region   Initiate Image transfer
                    {
                        ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Initiate Image transfer"));
                        // The image identifier's text length is written as hex, followed by the
                        // identifier converted by AscToStrHex. tbSize is parsed as a decimal
                        // number and written as eight hex digits, so 1000 gives 000003E8.
                        string str_WriteData = "020209" + this.txtImageIdentifier.Text.Length.ToString("X2") + format.AscToStrHex(this.txtImageIdentifier.Text) + "06" + Convert.ToUInt32(this.tbSize.Text).ToString("X8");
                        protocol.WriteData = str_WriteData;
                        protocol.MeterCmd = "001200002C0000FF01";
                        protocol.WriteOrAction = 2;
                        bResult_imageTransfer = protocol.Write();//dlmwrite
                        if (!bResult_imageTransfer)
                        {
                            ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    #endregion
                    #region   Image transferring
                    {
                        ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                        //读取文件并主动上报帧
                        progressBar1.Value = 0;
                        // Rounds the block count up. With a block size of 200, a 1000-byte file
                        // gives 5 blocks and a 1001-byte file gives 6; the last block then carries
                        // 1 byte because CopyBytesToString clips it.
                        int max = BinFileSize / block_size;
                        if ((BinFileSize % block_size) != 0) max++;
                        progressBar1.Maximum = max;
                        for (var i = 0; i < max; ++i)
                        {
                            var chunk = CopyBytesToString(BinFileBytes, i * block_size, block_size);
                            var chunk_len = "";
                            // chunk holds two hex characters per byte, so the length written is
                            // chunk.Length / 2. Under 128 bytes it is one byte, for example 64
                            // bytes gives 40. Under 256 bytes it is 81 plus one byte, for example
                            // 200 bytes gives 81C8. Larger blocks get 82 plus two bytes.
                            if (chunk.Length < 256) chunk_len = (chunk.Length / 2).ToString("X2");
                            else if (chunk.Length < 512) chunk_len = "81" + (chunk.Length / 2).ToString("X2");
                            else chunk_len = "82" + (chunk.Length / 2).ToString("X4");
                            // The block number is written as eight hex digits, so block 10 becomes
                            // 0000000A.
                            string str_WriteData = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + chunk_len + chunk;
                            protocol.WriteData = str_WriteData;
                            protocol.MeterCmd = "001200002C0000FF0201";
                            // A single failed block ends the whole run. There is no per-block
                            // retry in this loop.
                            bResult_imageTransfer = protocol.DlmsActiionUpgrade();//upgrade
                            if (!bResult_imageTransfer)
                            {
                                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                return;
                            }
                            progressBar1.Value = i;//1 / 成功和失败  否则百分比
                            Application.DoEvents();
                        }
                        bSendImage = false;

                        ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // Counts how many times the missing-block status has been read. After
                        // three reads that still report missing blocks, the loop stops.
                        int iUtransferCount = 0;
                        while (true)
                        {
                            ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transferred_blocks_status"));
                            protocol.MeterCmd = "001200002C0000FF0300";
                            str_result = protocol.Read();
                            if (str_result == "")
                            {
                                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage(protocol.ReturnErrorInfo) + "\r");
                                return;
                            }
                            ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            str_result = format.GetDetailData_DLMS(str_result);
                            //定义RLE或是Binary有多少元素
                            int[] arryImg = new int[500];
                            int iArryNums = 0;
                            // The reply starts with a bit count. 81 is followed by a one-byte
                            // count and 82 by a two-byte count; otherwise the first byte itself is
                            // the count. The prefix is removed before the bits are read.
                            if (str_result.Substring(0, 2) == "81")
                            {
                                iArryNums = Convert.ToByte(str_result.Substring(2, 2), 16);
                                str_result = str_result.Substring(4);
                            }
                            else if (str_result.Substring(0, 2) == "82")
                            {
                                iArryNums = Convert.ToUInt16(str_result.Substring(2, 4), 16);
                                str_result = str_result.Substring(6);
                            }
                            else {
                                iArryNums = Convert.ToByte(str_result.Substring(0, 2), 16);
                                str_result = str_result.Substring(2);
                            }
                            if (iArryNums > arryImg.Length) arryImg = new int[iArryNums];


                            int ixuhao = 0;
                            // Each byte becomes eight binary digits, most significant bit first,
                            // and digit ij stands for block i*8+ij. A 0 digit means the block is
                            // missing. For example, F7 in byte 0 gives 11110111, so block 4 is
                            // missing.
                            for (int i = 0; i < str_result.Length / 2; i++)
                            {
                                string string_selectImgStatus = str_result.Substring(2 * i, 2);
                                string_selectImgStatus = System.Convert.ToString(Convert.ToByte(string_selectImgStatus, 16), 2).PadLeft(8, '0');
                                for (int ij = 0; ij < 8; ij++)
                                {
                                    // Padding bits past the reported count are ignored, so the
                                    // last byte adds no false missing blocks.
                                    if (i * 8 + ij >= iArryNums)
                                    {
                                        break;
                                    }

                                    if (string_selectImgStatus.Substring(ij, 1) == "0")
                                    {
                                        arryImg[ixuhao] = i * 8 + ij;
                                        ixuhao = ixuhao + 1;
                                    }
                                }

                                //当for结束后：
                                //ixuhao这个值内容的个数就是传输失败的块数
                                //arryImg 数组内容就是传输失败的块号
                            }

                            iUtransferCount = iUtransferCount + 1;
                            if (ixuhao != 0)
                            {
                                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Transfer missing blocks") + ":" + ixuhao.ToString() + "\r");
                                // On the third read that still shows missing blocks, the loop
                                // exits before re-sending. This skips verification and activation,
                                // and control falls through to the finally block.
                                if (iUtransferCount >= 3)
                                {
                                    break;
                                }
                         
                            }
                            progressBar1.Value = 0;
                            progressBar1.Maximum = ixuhao;//1 / 成功和失败  否则百分比
                            for (int ikk = 0; ikk < ixuhao; ikk++)
                            {
                                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, string.Format(lang.GetLanguage("Write transfer missing blocks") + $": {arryImg[ikk]}...", arryImg[ikk]));
                                // Missing blocks are re-sent with the same encoding and offsets as
                                // the first pass, so their contents match what the main loop sent.
                                var chunk = CopyBytesToString(BinFileBytes, arryImg[ikk] * block_size, block_size);
                                var chunk_len = "";
                                if (chunk.Length < 256) chunk_len = (chunk.Length / 2).ToString("X2");
                                else if (chunk.Length < 512) chunk_len = "81" + (chunk.Length / 2).ToString("X2");
                                else chunk_len = "82" + (chunk.Length / 2).ToString("X4");
                                string str_WriteData = "020206" + arryImg[ikk].ToString("X").PadLeft(8, '0') + "09" + chunk_len + chunk;

                                protocol.WriteData = str_WriteData;
                                protocol.MeterCmd = "001200002C0000FF0201";
                                bResult_imageTransfer = protocol.DlmsActiionUpgrade();//DlmsActiionUpgrade "001200002C0000FF0201"
                                if (!bResult_imageTransfer)
                                {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                    return;
                                }
                                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                progressBar1.Value = ikk / ixuhao;//1 / 成功和失败  否则百分比
                                Application.DoEvents();
                            }
                            // With blocks still missing, the loop goes back to read the status
                            // again after the re-send. Only a read that reports no missing blocks
                            // reaches the verify step.
                            if (!(ixuhao == 0 | iUtransferCount > 3)) {
                                continue;
                            }
                            #region verify image
                            // 0300 001200002C0000FF  13
                            ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_verify"));
                            // Starts verification on the meter.
                            protocol.WriteData = "0F00";
                            protocol.MeterCmd = "001200002C0000FF0300";
                            protocol.WriteOrAction = 2;//method
                            bResult_imageTransfer = protocol.Write();

                            if (!bResult_imageTransfer)
                            {
                                // Two specific error texts from the protocol layer are logged as
                                // success, and the run goes on to status polling. Any other
                                // failure breaks out and skips activation.
                                if (protocol.ReturnErrorInfo == "Temporary failure!"|| protocol.ReturnErrorInfo== "Index was outside the bounds of the array.")
                                {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                }
                                else {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                    break;
                                }
                            }
                            else
                            {
                                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            }
                            #endregion
                            // The counter is reused here to limit status polls, allowing 25
                            // non-final replies before giving up.
                            iUtransferCount = 0;
                            while (true)
                            {
                                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transfer_status"));
                                // Waits 5 seconds before each poll, so the polling can last about
                                // two minutes plus the time spent reading.
                                System.Threading.Thread.Sleep(5000);
                                protocol.MeterCmd = "001200002C0000FF0600";
                                str_result = protocol.Read();
                                if (str_result == ""||str_result==null)
                                {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                    return;
                                }
                                str_result = format.GetDetailData_DLMS(str_result);
                                // Status 3 is the value that Get_image_transfer_status labels as
                                // verification successful, and it is the only one that leads on to
                                // activation.
                                if (str_result == "3")
                                {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                    break;
                                }
                                ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, Get_image_transfer_status(Convert.ToInt16(str_result)) + "\r");
                                iUtransferCount++;
                                if (iUtransferCount > 24)
                                {
                                    return;
                                }
                            }

                            //目前只需服务器发送0f 00 升级指令即可
                            #region 升级
                            ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                                                                                                                                   //激活Firmware
                            if (this.rbActiveTouNow.Checked == true)
                            {
                                // The Now option asks the meter to activate the image straight
                                // away. A failure here is logged, and the run still finishes.
                                protocol.WriteData = "0F00";
                                protocol.MeterCmd = "001200002C0000FF04";
                                protocol.WriteOrAction = 2;//method
                                bResult_imageTransfer = protocol.Write();
                                if (bResult_imageTransfer)
                                {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                }
                                else
                                {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                }
                            }
                            else
                            {
                                // The date fields are written as hex: year 2018 gives "07E2", July
                                // gives "07" and day 12 gives "0C". Day of week runs 1 (Monday)
                                // to 7 (Sunday), so Thursday gives "04".
                                protocol.WriteData = "01010202" + "0904" + this.dtActiveTime.Value.Hour.ToString("X2")
                                                    + this.dtActiveTime.Value.Minute.ToString("X2") + this.dtActiveTime.Value.Second.ToString("X2")
                                                    + "0009" + "05" + this.dtActiveTime.Value.Year.ToString("X4") + this.dtActiveTime.Value.Month.ToString("X2")
                                                    + this.dtActiveTime.Value.Day.ToString("X2") + ((int)this.dtActiveTime.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07");
                                // The Time option instead writes the chosen time to object
                                // 0.0.15.0.2.255 and leaves the meter to activate at that time.
                                protocol.MeterCmd = "0016" + format.OBISToString("0.0.15.0.2.255") + "0400";
                                protocol.WriteOrAction = 1;//dlms write
                                bResult_imageTransfer = protocol.Write();
                                if (bResult_imageTransfer)
                                {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                                }
                                else
                                {
                                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                }
                            }





                            Application.DoEvents();
                            ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                            #endregion
                            // Leaves the status loop after activation, whether the activation call
                            // succeeded or not.
                            break;
                        }
                    }
                    #endregion
                }
                catch (Exception exx)
                {
                    ((Main_SOLRENOR)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    // Catches exceptions from any step after the handshake, including format and
                    // divide errors. It logs the failure and shows the full exception text.
                    dlg.ErrorDlg(exx.ToString());
                }

            }
            catch (Exception exx)
            {
                // Catches exceptions from the handshake stage, which the inner try does not cover.
                dlg.ErrorDlg(exx.ToString());
            }
            finally
            {
                // Runs on every exit path, including the early returns. It resets and closes the
                // meter link and restores the buttons and the cursor.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Turns the numeric transfer status 0 to 7 into a text. Known values are looked up in
        /// Language; any other value comes back as error: plus the number, untranslated.
        /// </summary>
        private string Get_image_transfer_status( int v)
        {
            var strreturn = "";
            switch (v)
            {
                case 0:
                    {
                        strreturn= ("Image transfer not initiated");
                        break;
                    }
                case 1:
                    strreturn = ("Image transfer initiated");
                    break;
                case 2:
                    strreturn = ("Image verification initiated");
                    break;
                case 3:
                    strreturn = ("Image verification successful");
                    break;
                case 4:
                    strreturn = ("Image verification failed");
                    break;
                case 5:
                    strreturn = ("Image activation initiated");
                    break;
                case 6:
                    strreturn = ("Image activation successful");
                    break;
                case 7:
                    strreturn = ("Image activation failed");
                    break;
                default:strreturn = ("error:" + v.ToString());
                    break;
            }
            if (strreturn.Contains("Image"))
                return lang.GetLanguage(strreturn);
            else return strreturn;
        }
        

        /// <summary>
        /// 判断是仪表升级时调用该函数
        /// </summary>
        private void CommIsDoingImport()
        {
            // Steps the progress bar by one and wraps it. With a Maximum of 500, a Value of 499 is
            // reset to 0 and then stepped to 1, so Value stays from 1 to 499 and never reaches the
            // maximum.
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
        /// Hex-encodes len bytes from offset as uppercase pairs. The length is clipped at the end
        /// of the buffer, so a buffer of 1001 bytes with offset 1000 and len 200 returns 2
        /// characters, and an offset past the end returns an empty string.
        /// </summary>
        private string CopyBytesToString(byte[] buf, int offset, int len)
        {
            if (offset + len > buf.Length)
                len = buf.Length - offset;
            string ret = "";
            for (int i = 0; i < len; i++)
                ret += buf[offset + i].ToString("X2");
            return ret;
        }

        /// <summary>
        /// 一般通信写入数据调用该函数（单条）
        /// </summary>
        private void CommIsDoing()
        {
            // Uses the same wrap-around stepping as CommIsDoingImport and also honours bSendImage.
            if (!bSendImage)
            {
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value += 1;
            }
        }
        #endregion
        //打开文件对话框
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Only .bin files are offered. Cancelling leaves the path, the size, the identifier
            // and BinFileBytes unchanged.
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = lang.GetLanguage("FirmwareUpgrade");
            ofd.Filter = "(*.bin)|*.bin";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                tbPath.Text = ofd.FileName;
                ReadBinFile(ofd.FileName);
                // The size is shown as a decimal byte count, and btnWriteMeter_Click parses it
                // back the same way for the initiate step.
                tbSize.Text = BinFileBytes.Length.ToString();
                // The identifier defaults to the file name without its extension and replaces
                // whatever text was in the box.
                this.txtImageIdentifier.Text = Path.GetFileNameWithoutExtension(ofd.FileName);
            }
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.DataGridView dgvImageData;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lbPath;
        private System.Windows.Forms.TextBox tbSize;
        private System.Windows.Forms.Label lbSize;
        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn No;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Transferred;
        private System.Windows.Forms.DataGridViewTextBoxColumn Address;
        private System.Windows.Forms.TextBox txtImageIdentifier;
        private System.Windows.Forms.Label lbImageIdentifer;
        private System.Windows.Forms.DateTimePicker dtActiveTime;
        private System.Windows.Forms.RadioButton rbActiveTouNow;
        private System.Windows.Forms.RadioButton rbActiveTouTime;
        private System.Windows.Forms.TextBox txtimage_block_size;
        private System.Windows.Forms.Label lbImageBlockSize;

        /// <summary>
        /// Disposes the designer components, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the image grid starts hidden, the progress bar is docked at the
        /// bottom, and immediate activation is selected by default.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvImageData = new System.Windows.Forms.DataGridView();
            this.No = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Transferred = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtimage_block_size = new System.Windows.Forms.TextBox();
            this.lbImageBlockSize = new System.Windows.Forms.Label();
            this.txtImageIdentifier = new System.Windows.Forms.TextBox();
            this.lbImageIdentifer = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lbPath = new System.Windows.Forms.Label();
            this.tbSize = new System.Windows.Forms.TextBox();
            this.lbSize = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dtActiveTime = new System.Windows.Forms.DateTimePicker();
            this.rbActiveTouNow = new System.Windows.Forms.RadioButton();
            this.rbActiveTouTime = new System.Windows.Forms.RadioButton();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageData)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvImageData);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(749, 425);
            this.panel1.TabIndex = 3;
            // 
            // dgvImageData
            // 
            this.dgvImageData.AllowUserToAddRows = false;
            this.dgvImageData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgvImageData.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dgvImageData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.No,
            this.Transferred,
            this.Address});
            this.dgvImageData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvImageData.Location = new System.Drawing.Point(0, 170);
            this.dgvImageData.Name = "dgvImageData";
            this.dgvImageData.ReadOnly = true;
            this.dgvImageData.RowTemplate.Height = 23;
            this.dgvImageData.Size = new System.Drawing.Size(749, 237);
            this.dgvImageData.TabIndex = 81;
            this.dgvImageData.Visible = false;
            // 
            // No
            // 
            this.No.HeaderText = "No.";
            this.No.Name = "No";
            this.No.ReadOnly = true;
            this.No.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.No.Width = 32;
            // 
            // Transferred
            // 
            this.Transferred.HeaderText = "Transferred";
            this.Transferred.Name = "Transferred";
            this.Transferred.ReadOnly = true;
            this.Transferred.Visible = false;
            this.Transferred.Width = 77;
            // 
            // Address
            // 
            this.Address.HeaderText = "  Address  ";
            this.Address.Name = "Address";
            this.Address.ReadOnly = true;
            this.Address.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Address.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Address.Width = 72;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.progressBar1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBar1.Location = new System.Drawing.Point(0, 407);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(749, 18);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 77;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.txtimage_block_size);
            this.panel3.Controls.Add(this.lbImageBlockSize);
            this.panel3.Controls.Add(this.txtImageIdentifier);
            this.panel3.Controls.Add(this.lbImageIdentifer);
            this.panel3.Controls.Add(this.btnOpen);
            this.panel3.Controls.Add(this.lbPath);
            this.panel3.Controls.Add(this.tbSize);
            this.panel3.Controls.Add(this.lbSize);
            this.panel3.Controls.Add(this.tbPath);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 49);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(749, 121);
            this.panel3.TabIndex = 1;
            // 
            // txtimage_block_size
            // 
            this.txtimage_block_size.BackColor = System.Drawing.Color.AliceBlue;
            this.txtimage_block_size.Location = new System.Drawing.Point(132, 83);
            this.txtimage_block_size.Name = "txtimage_block_size";
            this.txtimage_block_size.ReadOnly = true;
            this.txtimage_block_size.Size = new System.Drawing.Size(88, 22);
            this.txtimage_block_size.TabIndex = 91;
            // 
            // lbImageBlockSize
            // 
            this.lbImageBlockSize.AutoSize = true;
            this.lbImageBlockSize.Location = new System.Drawing.Point(11, 86);
            this.lbImageBlockSize.Name = "lbImageBlockSize";
            this.lbImageBlockSize.Size = new System.Drawing.Size(100, 14);
            this.lbImageBlockSize.TabIndex = 90;
            this.lbImageBlockSize.Text = "image_block_size";
            // 
            // txtImageIdentifier
            // 
            this.txtImageIdentifier.BackColor = System.Drawing.Color.White;
            this.txtImageIdentifier.Location = new System.Drawing.Point(132, 36);
            this.txtImageIdentifier.MaxLength = 500;
            this.txtImageIdentifier.Multiline = true;
            this.txtImageIdentifier.Name = "txtImageIdentifier";
            this.txtImageIdentifier.Size = new System.Drawing.Size(458, 41);
            this.txtImageIdentifier.TabIndex = 89;
            this.txtImageIdentifier.Text = "020311010920HMS16X26002G3P0000998001907101200910A594BC80E7BF197165F691D373968B32";
            // 
            // lbImageIdentifer
            // 
            this.lbImageIdentifer.AutoSize = true;
            this.lbImageIdentifer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbImageIdentifer.Location = new System.Drawing.Point(8, 39);
            this.lbImageIdentifer.Name = "lbImageIdentifer";
            this.lbImageIdentifer.Size = new System.Drawing.Size(94, 14);
            this.lbImageIdentifer.TabIndex = 88;
            this.lbImageIdentifer.Text = "Image Identifier";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(609, 6);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(65, 28);
            this.btnOpen.TabIndex = 87;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lbPath
            // 
            this.lbPath.AutoSize = true;
            this.lbPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPath.Location = new System.Drawing.Point(8, 12);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new System.Drawing.Size(74, 14);
            this.lbPath.TabIndex = 82;
            this.lbPath.Text = "Image Path:";
            // 
            // tbSize
            // 
            this.tbSize.BackColor = System.Drawing.Color.AliceBlue;
            this.tbSize.Location = new System.Drawing.Point(502, 9);
            this.tbSize.Name = "tbSize";
            this.tbSize.Size = new System.Drawing.Size(88, 22);
            this.tbSize.TabIndex = 84;
            // 
            // lbSize
            // 
            this.lbSize.AutoSize = true;
            this.lbSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbSize.Location = new System.Drawing.Point(377, 13);
            this.lbSize.Name = "lbSize";
            this.lbSize.Size = new System.Drawing.Size(102, 14);
            this.lbSize.TabIndex = 80;
            this.lbSize.Text = "Image Size(HEX):";
            // 
            // tbPath
            // 
            this.tbPath.BackColor = System.Drawing.Color.AliceBlue;
            this.tbPath.Location = new System.Drawing.Point(132, 9);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(239, 22);
            this.tbPath.TabIndex = 83;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.dtActiveTime);
            this.panel2.Controls.Add(this.rbActiveTouNow);
            this.panel2.Controls.Add(this.rbActiveTouTime);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(749, 49);
            this.panel2.TabIndex = 0;
            // 
            // dtActiveTime
            // 
            this.dtActiveTime.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dtActiveTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtActiveTime.Location = new System.Drawing.Point(446, 13);
            this.dtActiveTime.Name = "dtActiveTime";
            this.dtActiveTime.Size = new System.Drawing.Size(165, 22);
            this.dtActiveTime.TabIndex = 92;
            this.dtActiveTime.Value = new System.DateTime(2018, 7, 12, 0, 0, 0, 0);
            // 
            // rbActiveTouNow
            // 
            this.rbActiveTouNow.AutoSize = true;
            this.rbActiveTouNow.Checked = true;
            this.rbActiveTouNow.Location = new System.Drawing.Point(132, 15);
            this.rbActiveTouNow.Name = "rbActiveTouNow";
            this.rbActiveTouNow.Size = new System.Drawing.Size(73, 18);
            this.rbActiveTouNow.TabIndex = 90;
            this.rbActiveTouNow.TabStop = true;
            this.rbActiveTouNow.Text = "立即激活";
            this.rbActiveTouNow.UseVisualStyleBackColor = true;
            // 
            // rbActiveTouTime
            // 
            this.rbActiveTouTime.AutoSize = true;
            this.rbActiveTouTime.Location = new System.Drawing.Point(299, 15);
            this.rbActiveTouTime.Name = "rbActiveTouTime";
            this.rbActiveTouTime.Size = new System.Drawing.Size(73, 18);
            this.rbActiveTouTime.TabIndex = 91;
            this.rbActiveTouTime.Text = "定时激活";
            this.rbActiveTouTime.UseVisualStyleBackColor = true;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(11, 11);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 26);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // FirmwareUpgrade
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(749, 425);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "FirmwareUpgrade";
            this.Text = "FirmwareUpgrade";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageData)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
