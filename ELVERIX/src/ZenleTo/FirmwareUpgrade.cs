/*
 * Loads a firmware image from a .bin file and sends it to a meter over a serial DLMS session, then
 * has the meter verify it and activate it. btnOpen_Click reads the whole file into BinFileBytes
 * and fills in the size and identifier boxes. btnWriteMeter_Click reads the port and meter
 * settings from sys.cfg and handshakes. It then reads the meter's block size, initiates the
 * transfer, sends the file block by block, rereads the meter's bitmap of received blocks and
 * resends the gaps, and finally starts verification, polls the status and activates the image now
 * or at a chosen time. Each step is logged through the owning Main_ZenleTo form and shown on
 * progressBar1.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
namespace ELVERIX.ZenleTo
{
    public partial class FirmwareUpgrade : Form
    {
        /// <summary>
        /// Named states for the upgrade sequence. Only the field cStatus uses this enum, and it
        /// only ever holds Init.
        /// </summary>
        enum ComStatue
        {
            Init,
            SendBag,
            ActiveMD5,
            ReadMD5,
            ActiveImage,
        }
        /// <summary>
        /// Resolves the key strings used for control captions and log lines.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialog when the handshake fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private int iHaveSendBag = 0;
        private ComStatue cStatus = ComStatue.Init;
        /// <summary>
        /// Frame of 260 bytes: 4 address bytes followed by 256 data bytes. initFF fills it with a
        /// zero address and 0xFF data.
        /// </summary>
        byte[] byte_FF = new byte[260];
        /// <summary>
        /// Running checksum and length of the loaded image. ReadBinFile and readfile reset both to
        /// zero. readfile then pads the checksum with 0xFF for every position from
        /// firmware_CheckLen up to 0x5c00.
        /// </summary>
        ulong firmware_ChekcSum = 0;
        long firmware_CheckLen = 0;
        /// <summary>
        /// Length in bytes of the last file loaded by ReadBinFile. It is divided by the meter's
        /// block size to get the block count.
        /// </summary>
        int BinFileSize = 0;
        /// <summary>
        /// When false, the CommIsDoing helpers advance the progress bar. It is set to false once
        /// all blocks have been sent.
        /// </summary>
        bool bSendImage = false;


        /// <summary>
        /// Owner form, kept as Form and cast to Main_ZenleTo for every log write.
        /// </summary>
        Form main;
        /// <summary>
        /// canwrite sets the initial enabled state of the write button. The finally block of
        /// btnWriteMeter_Click enables it again after each run.
        /// </summary>
        public FirmwareUpgrade(Main_ZenleTo m,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
        }
        /// <summary>
        /// Replaces the designer's fixed captions with text for the current language. It runs from
        /// the Load handler, so it overrides whatever was set in the constructor.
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
        private void MDPara_Load(object sender, EventArgs e)
        {  
            GetLocalLanguage();
        }
        /// <summary>
        /// Sets the first 4 bytes to 0x00 and bytes 4 through 259 to 0xFF, exactly filling the
        /// 260-byte array.
        /// </summary>
        private void initFF()
        {
            byte_FF[0] = 0x00;
            byte_FF[1] = 0x00;
            byte_FF[2] = 0x00;
            byte_FF[3] = 0x00;
            for (int i = 0; i < 256; i++)
            {
                byte_FF[i + 4] = 0xff;
            }

        }
        /// <summary>
        /// 字节数组比较       
        /// </summary>
        private bool BytesEquals(byte[] array1, byte[] array2)
        {
            if (array1.Length != array2.Length)
                return false;

            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                    return false;
            }
            return true;
        }
        /// <summary>
        /// For each grid row, builds a 260-byte buffer: 4 address bytes followed by the 256 data
        /// cells. Any empty data cell is first set to "FF" in the grid itself. The CRC of the
        /// buffer is stored in the row's CRC cell, and the rows are then renumbered.
        /// </summary>
        private void paidFFandcrc()
        {
            CalculateCRC c = new CalculateCRC();
            byte[] data = new byte[260];

            progressBar1.Value = 0;
            progressBar1.Maximum = dgvImageData.Rows.Count;
            int first = 0;
            int tow = 0;

            for (int i = 0; i < dgvImageData.Rows.Count; i++)
            {
                // The address is left-padded to 8 hex digits and split into 4 bytes, most
                // significant first. For example, "800" becomes "00000800", giving 00 00 08 00.
                string saddr = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');               
                data[0] = (byte)Convert.ToInt32(saddr.Substring(0, 2), 16);
                data[1] = (byte)Convert.ToInt32(saddr.Substring(2, 2), 16);
                data[2] = (byte)Convert.ToInt32(saddr.Substring(4, 2), 16);
                data[3] = (byte)Convert.ToInt32(saddr.Substring(6, 2), 16);
                for (int j = 0; j < 256; j++)
                {
                    // Data cells are addressed by column name, which is the byte index as two
                    // uppercase hex digits, from "00" to "FF".
                    if (dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value == null)
                    {
                        dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value = "FF";
                    }
                    data[j + 4] = (byte)Convert.ToInt32(dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }
                // The CRC is seeded with 0xFFFF and then XORed with 0xFFFF, so the stored value is
                // the complement of what chksum_calculate returns. It is written as 4 hex digits.
                UInt16 crc = c.chksum_calculate(0xFFFF, data, data.Length);
                crc ^= 0xFFFF;
                dgvImageData.Rows[i].Cells["CRC"].Value = crc.ToString("X").PadLeft(4, '0');
                CommIsDoingImport();
            }
            // Both first and tow are 0 here, so this loop's bound is -2 and it removes no rows.
            for (int i = 0; i <= tow - first - 2; i++)
            {
                dgvImageData.Rows.RemoveAt(first + 1);
            }

            // Numbers the rows from 1 and clears each row's Transferred flag.
            for (int i = first; i < dgvImageData.Rows.Count; i++)
            {
                dgvImageData.Rows[i].Cells["No"].Value = (i + 1);
                dgvImageData.Rows[i].Cells["Transferred"].Value = false;
            }
        }
        /// <summary>
        /// Parses a text image line by line into dgvImageData. Lines are classified by length. The
        /// file is read twice: once with ReadAllLines to count lines, and again with the reader to
        /// parse them.
        /// </summary>
        private void readfile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            StreamReader fm = new StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));
            uint laddr = 0;
            progressBar1.Value = 0;
            progressBar1.Maximum = 500;
            int rowCount = 1;
            int count = 0;
            string[] s = System.IO.File.ReadAllLines(str_file_path);
            int maxCount = s.Length;
            while (!fm.EndOfStream)
            {
                // Stops before the last two lines of the file are parsed.
                if (rowCount > maxCount - 2)
                {
                    break;
                }
                CommIsDoingImport();
                string s1 = fm.ReadLine();

                switch (s1.Length)
                {
                    // A 15-character line gives the upper address part from characters 9 to 12,
                    // but only when it is the first line. Later such lines are skipped without
                    // being parsed.
                    case 15:
                        if (rowCount == 1)
                            laddr = Convert.ToUInt32(s1.Substring(9, 4), 16); // base address
                        else if (rowCount <= maxCount - 10)
                        {
                            continue;
                        }
                        break;
                    // A 43-character line holds one group of 16 data bytes. On the second line,
                    // the 4 hex digits at offset 3 are appended to the upper part. For example,
                    // laddr 0x0800 and "0000" give 0x08000000.
                    case 43:
                        count++;
                        if (rowCount == 2)
                        {
                            laddr = Convert.ToUInt32(laddr.ToString("X4") + s1.Substring(3, 4), 16); // base address
                        }
                        adddate(s1.Trim(), ref laddr, count);
                        // count runs from 1 to 16 and wraps, so adddate starts a new grid row
                        // every 16 lines.
                        if (count == 16)
                            count = 0;
                        break;
                    default:
                        // Other lines longer than 11 characters lose their last two characters and
                        // are padded with 'F' to 43 characters. This lets a short last line fill
                        // its remaining byte slots with FF.
                        if (s1.Length > 11)
                        {
                            count++;
                            adddate(s1.Trim().Substring(0, s1.Length - 2).PadRight(43, 'F'), ref laddr, count);
                            if (count == 16)
                                count = 0;
                        }
                        break;
                }
                rowCount++;


            }
            fm.Dispose();
            fm.Close();

            ulong a = 0;
            // Adds 0xFF to the checksum for every byte position from firmware_CheckLen up to
            // 0x5c00.
            for (long j = firmware_CheckLen; j < 0x5c00; j++)
                a += 0xff;

            firmware_ChekcSum += a;
        }
        /// <summary>
        /// Reads the whole file into BinFileBytes in one Read call and records its length in
        /// BinFileSize. The block-sending code in btnWriteMeter_Click depends on both fields being
        /// set by this method.
        /// </summary>
        private void ReadBinFile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;

            FileStream fs = new FileStream(str_file_path, FileMode.Open, FileAccess.Read);
            int s = (int)fs.Length;
            BinFileBytes = new byte[s];
            int count = fs.Read(BinFileBytes, 0, s);
            fs.Flush();
            fs.Close();
            BinFileSize = s;
        }
        /// <summary>
        /// Splits an address into its low byte and the remainder with that byte cleared. For
        /// example, 0x1234 gives laddrL 0x34 and laddrH 0x1200.
        /// </summary>
        private void departaddr(long laddr, ref long laddrH, ref long laddrL)
        {
            laddrL = laddr % 256;
            laddrH = laddr - laddrL;
        }
        /// <summary>
        /// Places one line's 16 data bytes into the grid. When rowCount % 16 == 1, a new row is
        /// added, labelled with the current address, and laddr advances by 256, which is 16 lines
        /// of 16 bytes.
        /// </summary>
        private void adddate(string str_data, ref uint laddr, int rowCount)
        {
            int ind = dgvImageData.Rows.Count;
            if (rowCount % 16 == 1)
            {
                dgvImageData.Rows.Add(1);
                dgvImageData.Rows[ind].Cells["No"].Value = ind.ToString();
                dgvImageData.Rows[ind].Cells["Address"].Value = laddr.ToString("X8");
                laddr += 256;
                ind++;
            }
            // Characters 9 to 40 are the 32 hex digits of the 16 data bytes on the line.
            str_data = str_data.Substring(9, 32);

            for (int j = 0; j < 16; j++)
            {
                // Data starts at column index 3, after No, Transferred and Address. The line with
                // count 2, for example, fills columns 19 to 34 of the last row.
                dgvImageData.Rows[ind - 1].Cells[j + 3 + (rowCount - 1) * 16].Value = str_data.Substring(j * 2, 2);
            }
        }
        private void addrowtodgv()
        {
        }
        //编程表
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // All port, timing and meter-address settings come from sys.cfg in the application
            // folder. The third argument of each ReadStrValue call is the default value.
            IniFiles.IniFiles cfgFile = new IniFiles.IniFiles();
            cfgFile.IniFileName = Application.StartupPath + "\\" + "sys.cfg";
            string com = cfgFile.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(cfgFile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(cfgFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(cfgFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(cfgFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(cfgFile.ReadStrValue("COM", "RS485", "False"));
            string meterNo = cfgFile.ReadStrValue("Config", "MeterNo", "");
            string priAddr = cfgFile.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = cfgFile.ReadStrValue("Config", "MeterAddr", "");
            string password = cfgFile.ReadStrValue("Config", "Password", "");

            // The port and addressing must be set before ShakingHand below, which is the first
            // exchange with the meter.
            protocol.SetCom(com, baud);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;

            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = wait;

            string strReturn = "";
            FormatData format = new FormatData();
            // Every step from here on runs inside try/finally, so the meter is reset, the port is
            // closed and the button is enabled again on every exit path, including the early
            // returns.
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                bool jReturn = protocol.ShakingHand(ref strReturn);
                if (!jReturn)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "("
                        + lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(strReturn));
                    return;
                }
                else
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string strtime = string.Empty;
                string dt = string.Empty;
                string dataReturn = string.Empty;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transfer_enabled"));
                // First step, logged as image_transfer_enabled. It is a write (WriteOrAction 1)
                // with data "0301". If it fails, nothing else is attempted.
                protocol.WriteData = "0301";
                protocol.MeterCmd = "001200002C0000FF0500";
                protocol.WriteOrAction = 1;
                jReturn = protocol.Write();
                if (!jReturn)
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
                else
                {
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_block_size"));
                    // Reads the block size the meter accepts. That size, ddd, decides how the file
                    // is cut into blocks and is shown in txtimage_block_size.
                    protocol.MeterCmd = "001200002C0000FF0200";
                    strtime = protocol.Read();
                    if (strtime == "" || strtime == null)
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    }
                    else
                    {
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        int ddd = Convert.ToInt32(format.GetDetailData_DLMS(strtime));
                        txtimage_block_size.Text=ddd.ToString();
                        Application.DoEvents();
                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Initiate Image transfer"));
                        uint imageSize;
                        // tbSize is parsed as a decimal number, which is the form btnOpen_Click
                        // writes into it. If it does not parse, the run ends before the transfer
                        // is initiated.
                        if (!UInt32.TryParse(tbSize.Text, out imageSize))
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        // Builds the initiate parameters: "020209", the identifier length as two
                        // hex digits, the identifier's ASCII bytes in hex, then "06" and the size
                        // as 8 hex digits. For example, "FW1" with size 1000 gives "020209" "03"
                        // "465731" "06" "000003E8".
                        string s = "020209" + txtImageIdentifier.Text.Length.ToString("X2") + format.AscToStrHex(txtImageIdentifier.Text) + "06" + imageSize.ToString("X8");
                        protocol.WriteData = s;
                        protocol.MeterCmd = "001200002C0000FF01";
                        // WriteOrAction 2 sends this command as an action with WriteData as its
                        // parameter. Action 1 after the same prefix initiates the transfer.
                        protocol.WriteOrAction = 2;
                        jReturn = protocol.Write();
                        if (!jReturn)
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        }
                        else
                        {
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                            progressBar1.Value = 0;
                            // Rounds the block count up, so a short final block is still sent. For
                            // example, 1000 bytes with ddd 192 gives 5 full blocks plus a 40-byte
                            // block, for 6 in total.
                            int imageblocks = BinFileSize / ddd;
                            if (BinFileSize % ddd != 0) imageblocks++;
                            this.progressBar1.Maximum = imageblocks; 

                            for (int i = 0; i < imageblocks; i++)
                            {
                                // For the last block, CopyBytesToString trims the length to the
                                // bytes that remain, so the block is sent short rather than
                                // padded.
                                string sb = CopyBytesToString(BinFileBytes, i * ddd, ddd);
                                string clen = "";
                                // Length prefix in BER style, counted in bytes (half the hex
                                // length). Under 128 bytes it is a single byte. From 128 to 255
                                // bytes it is "81" plus one byte. From 256 bytes up it is "82"
                                // plus two bytes. For example, a 200-byte block gives "81C8".
                                if (sb.Length >= 0x200) clen = "82" + (sb.Length / 2).ToString("X4");
                                else if (sb.Length >= 0x100) clen = "81" + (sb.Length / 2).ToString("X2");
                                else clen = (sb.Length / 2).ToString("X2");
                                // Each block is sent as a structure of its 8-hex-digit block index
                                // followed by the octet string of its data. The index is what lets
                                // the meter's bitmap point back at missing blocks.
                                sb = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + clen + sb;
                                protocol.WriteData = sb;
                                protocol.MeterCmd = "001200002C0000FF0201";
                                jReturn = protocol.DlmsActiionUpgrade();
                                if (!jReturn)
                                {
                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                    // The first failed block stops the loop. jReturn stays false,
                                    // so the missing-block phase is skipped.
                                    break;
                                }
                                else
                                {
                                    progressBar1.Value = i;
                                    Application.DoEvents();
                                }
                            }
                            if (jReturn)
                            {
                                bSendImage = false;
                                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                int nTrytimes = 0;
                                bool abort = false;
                                // Each pass reads the meter's bitmap of received blocks and
                                // resends any that are missing. The loop ends when nothing is
                                // missing, when a read fails, when a resend fails, or after a
                                // third read that still shows gaps.
                                while (true)
                                {
                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transferred_blocks_status"));
                                    protocol.MeterCmd = "001200002C0000FF0300";
                                    strtime = protocol.Read();
                                    if (strtime == "")
                                    {
                                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage(protocol.ReturnErrorInfo) + "\r");
                                        break;
                                    }
                                    else
                                    {

                                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                        strtime = format.GetDetailData_DLMS(strtime);
                                        // Holds the indices of missing blocks for this pass; it is
                                        // enlarged below when the reported bit count exceeds 500.
                                        int[] num = new int[500];
                                        int a = 0;
                                        // The bitmap starts with its bit count: "81" plus one
                                        // byte, "82" plus two bytes, or a single byte. The prefix
                                        // is removed so that only the bitmap bytes remain.
                                        if (strtime.Substring(0, 2) == "81")
                                        {
                                            a = Convert.ToByte(strtime.Substring(2, 2), 16);
                                            strtime = strtime.Substring(4);
                                        }
                                        else if (strtime.Substring(0, 2) == "82")
                                        {
                                            a = Convert.ToUInt16(strtime.Substring(2, 4), 16);
                                            strtime = strtime.Substring(6);
                                        }
                                        else
                                        {
                                            a = Convert.ToByte(strtime.Substring(0, 2), 16);
                                            strtime = strtime.Substring(2);
                                        }
                                        // Enlarges the index buffer when the meter reports more
                                        // bits than it can hold, so every missing block can be
                                        // listed.
                                        if (a > num.Length) num = new int[a];
                                        int m = 0;
                                        for (int i = 0; i < strtime.Length / 2; i++)
                                        {
                                            string s1 = strtime.Substring(2 * i, 2);
                                            // Each byte is expanded to 8 binary characters, most
                                            // significant bit first, so character j of byte i
                                            // stands for block i*8+j. A "0" marks a block the
                                            // meter lacks. With a = 10 and bytes FF BF, only block
                                            // 9 is listed, and bits 10 to 15 are ignored.
                                            s1 = Convert.ToString(Convert.ToByte(s1, 16), 2).PadLeft(8, '0');
                                            for (int j = 0; j < 8; j++)
                                            {
                                                if (i * 8 + j >= a)
                                                {
                                                    break;
                                                }
                                                if (s1.Substring(j, 1) == "0")
                                                {
                                                    num[m] = i * 8 + j;
                                                    m++;
                                                }
                                            }
                                        }
                                        // Counts the bitmap reads in this phase. For example, if
                                        // reads 1 and 2 show gaps, those blocks are resent each
                                        // time. If read 3 still shows gaps, the loop ends without
                                        // verification.
                                        nTrytimes++;
                                        if (m != 0)
                                        {
                                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Transfer missing blocks") + ":" + m.ToString() + "\r");
                                     
                                            if (nTrytimes >= 3)
                                                break;
                                        }
                                        progressBar1.Value = 0;
                                        this.progressBar1.Maximum = m;                                   
                                        for (int i = 0; i < m; i++)
                                        {
                                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, string.Format(lang.GetLanguage("Write transfer missing blocks") + ": {0}...", num[i]));

                                            // Resends each missing block with the same framing and
                                            // index scheme as the first pass.
                                            string sb = CopyBytesToString(BinFileBytes, num[i] * ddd, ddd);
                                            string clen = "";
                                            if (sb.Length >= 0x200) clen = "82" + (sb.Length / 2).ToString("X4");
                                            else if (sb.Length >= 0x100) clen = "81" + (sb.Length / 2).ToString("X2");
                                            else clen = (sb.Length / 2).ToString("X2");
                                            sb = "020206" + num[i].ToString("X").PadLeft(8, '0') + "09" + clen + sb;
                                            protocol.WriteData = sb;
                                            protocol.MeterCmd = "001200002C0000FF0201";
                                            jReturn = protocol.DlmsActiionUpgrade();
                                            if (!jReturn)
                                            {
                                                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                                abort = true;
                                                break;
                                            }
                                            else
                                            {
                                                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            }
                                            progressBar1.Value = i;
                                            Application.DoEvents();
                                        }
                                        if (abort)
                                            break;

                                        // Once a read shows no missing blocks, the image is
                                        // verified, the status is polled and the image is
                                        // activated. After a pass that resent blocks, control
                                        // skips to the continue below and the bitmap is read
                                        // again.
                                        if (m == 0 || nTrytimes > 3)
                                        {
                                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_verify"));

                                            protocol.WriteData = "0F00";
                                            protocol.MeterCmd = "001200002C0000FF0300";
                                            protocol.WriteOrAction = 2;

                                            jReturn = protocol.Write();
                                            if (!jReturn)
                                            {
                                                // A failed verify call whose error text is one of
                                                // these two strings is logged as success and polling
                                                // continues. Any other failure ends the run.
                                                if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo== "Index was outside the bounds of the array.")
                                                {
                                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                                }
                                                else
                                                {
                                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                                    
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            }
                                            // Reused as a poll counter. Status is read every 5
                                            // seconds. A value of 3 means verification succeeded.
                                            // Any other value is logged using
                                            // Get_image_transfer_status. After 25 polls without 3,
                                            // or after a failed read, the run is abandoned.
                                            nTrytimes = 0;
                                            while (true)
                                            {
                                                ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("image_transfer_status"));
                                                System.Threading.Thread.Sleep(5000);
                                                protocol.MeterCmd = "001200002C0000FF0600";
                                                strtime = protocol.Read();
                                                if (strtime == ""||strtime==null)
                                                {
                                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                                    abort = true;
                                                    break;
                                                }
                                                else
                                                {
                                                    strtime = format.GetDetailData_DLMS(strtime);
                                                    if (strtime == "3")
                                                    {
                                                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, Get_image_transfer_status(Convert.ToInt16(strtime)) + "\r");
                                                    }
                                                    nTrytimes++;
                                                    if (nTrytimes > 24)
                                                    {
                                                        abort = true;
                                                        break;
                                                    }
                                                } 
                                            }
                                            if (abort)
                                                break;
                                          
                                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                                            // With "activate now" checked, the activate action is
                                            // sent at once. Otherwise an activation date and time
                                            // from dtActiveTime is written to a separate object.
                                            // Either way, the result is only logged.
                                            if (rbActiveTouNow.Checked)
                                            {
                                                protocol.WriteData = "0F00";
                                                protocol.MeterCmd = "001200002C0000FF04";
                                                protocol.WriteOrAction = 2;
                                                jReturn = protocol.Write();
                                                if (jReturn)
                                                {
                                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                                }
                                                else
                                                {
                                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                                }
                                            }
                                            else
                                            {
                                                // Time is sent as hour, minute and second as two hex
                                                // digits each, then "00". Date is sent as the year
                                                // in four hex digits, then month and day, then the
                                                // day of week. Example: 13:05:09 gives "0D0509".
                                                // Day of week runs 1 (Monday) to 7 (Sunday).
                                                protocol.WriteData = "010102020904" + dtActiveTime.Value.Hour.ToString("X2")
                                                    + dtActiveTime.Value.Minute.ToString("X2") + dtActiveTime.Value.Second.ToString("X2")
                                                    + "000905" + dtActiveTime.Value.Year.ToString("X4") + dtActiveTime.Value.Month.ToString("X2")
                                                    + dtActiveTime.Value.Day.ToString("X2") + ((int)dtActiveTime.Value.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07") + "";
                                                // Unlike the upgrade commands above, this target is
                                                // built from an OBIS string through OBISToString and
                                                // written with WriteOrAction 1. For example, a year
                                                // of 2024 is sent as "07E8".
                                                protocol.MeterCmd = "0016" + format.OBISToString("0.0.15.0.2.255") + "0400";
                                                protocol.WriteOrAction = 1;
                                                jReturn = protocol.Write();
                                                if (jReturn)
                                                {
                                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                                }
                                                else
                                                {
                                                    ((Main_ZenleTo)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                                }
                                            }
                                            Application.DoEvents();

                                            ((Main_ZenleTo)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");

                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                
                                    // Reached after a failed bitmap read, a third read that still
                                    // shows gaps, or a completed verification and activation. Each
                                    // of these ends the outer loop.
                                    break;
                                }
                            }
                        }
                    }
                }
                // Runs only when the transfer code finishes without an early return or an
                // exception. It also re-enables btnOpen.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
            }
            finally
            {
                // The meter is reset before the port is closed, whether the run succeeded, failed
                // or returned early.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Maps the status codes 0 to 7 to text and translates that text. An unknown code gives
        /// "error:" plus the number, which is returned untranslated.
        /// </summary>
        private string Get_image_transfer_status(int v)
        {
            string result = "";
            switch (v)
            {
                case 0:result = ("Image transfer not initiated"); break;
                case 1:result = ("Image transfer initiated"); break;
                case 2:result = ("Image verification initiated"); break;
                case 3:result = ("Image verification successful"); break;
                case 4:result = ("Image verification failed"); break;
                case 5: result = ("Image activation initiated"); break;
                case 6: result = ("Image activation successful"); break;
                case 7: result = ("Image activation failed"); break;
                default: result = "error:" + v.ToString(); break;
            }
            if(result.Contains("Image"))
            return lang.GetLanguage(result);
            else
            return result;
        }
        /// <summary>
        /// Advances progressBar1 by one and wraps it back to 0 just before it reaches Maximum. With
        /// Maximum 500, the value cycles from 1 to 499. It does nothing once bSendImage is true.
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
        /// Raw bytes of the last file opened, filled in by ReadBinFile.
        /// </summary>
        byte[] BinFileBytes;
        /// <summary>
        /// Returns len bytes starting at offset as uppercase hex, two digits per byte. The length
        /// is trimmed to the end of the buffer, so a 40-byte tail asked for as 192 bytes yields 80
        /// characters.
        /// </summary>
        private string CopyBytesToString(byte[] buf, int offset, int len)
        {
            if (offset + len > buf.Length)
                len = buf.Length - offset;
            string s = "";
            for (int i = 0; i < len; i++)
                s += buf[offset+i].ToString("X2");
            return s;
        }
        /// <summary>
        /// Same wrap-around progress step as CommIsDoingImport.
        /// </summary>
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

        //打开镜像文件
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // This local dlg hides the MyDlg field of the same name inside this method.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = lang.GetLanguage("FirmwareUpgrade");
            dlg.Filter = "(*.bin)|*.bin";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                tbPath.Text = dlg.FileName;
                // Loads the file first, so the size and identifier boxes below reflect the bytes
                // that will actually be sent. The size is shown in decimal and the identifier is
                // the file name without its extension.
                ReadBinFile(dlg.FileName);
                tbSize.Text = BinFileBytes.Length.ToString();
                txtImageIdentifier.Text = Path.GetFileNameWithoutExtension(dlg.FileName);
            }
        }    
    }
}
