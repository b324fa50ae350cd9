/*
 * Gives a meter session over a single communication.DLMS instance, with each public call switching
 * on the protocol number given to the constructor. ShakingHand reads sys.cfg, sets up a TCP or
 * serial link and, for HLS, first runs an unsecured pre-session whose reply seeds the DLMS _FC
 * value before the secured association. The read, write and action methods then pass the stored
 * password, key and timing properties to the DLMS layer, choosing the _HLS variant by the USE_HLS
 * flag that ShakingHand sets. Every frame the DLMS layer reports is appended to a daily log file
 * through the FrameCountAdd event.
 */
using System;
using communication;

namespace Protocol
{
    public class Protocol
    {
        /// <summary>
        /// Only DLMS has a case in the switches below. Any other value makes SetCom, SetPara,
        /// CloseCom and the non-TCP branch of ResetMeter do nothing, makes Write return false, and
        /// makes Read, ReadWithList and ReadLoadProfile return "".
        /// </summary>
        public enum ProtocolList
        {
            IEC62056_21L = 1,
            IEC62056_21S = 2,
            DLMS = 3,
            DLT645_1997 = 4,
        }
        //通用属性区
        private bool rs485;
        private string pwd;
        private byte[] hLSkey;
        private int sleeppingTime;
        private int waittingTime;
        private string meterCmd;
        private string writeData;
        private int writeorAction;
        private string returnErrorInfo;
        private bool _TCP = false;

        /// <summary>
        /// Set only by the constructor and compared against ProtocolList values cast to int.
        /// </summary>
        private int MeterProtocol = 0;

        /// <summary>
        /// One DLMS object is shared by every call, so the link and association opened by
        /// ShakingHand are the ones later reads and writes use.
        /// </summary>
        private communication.DLMS dlms = new communication.DLMS();

        /// <summary>
        /// These three fields are passed by ref into each DLMS call, so they alias the callee's
        /// parameters. That lets dlms_FrameCountAdd log the frame data and direction the DLMS layer
        /// has just written, even while that call is still running.
        /// </summary>
        private string ErrFlag = "";
        private string FrameData = "";
        private bool SendNrec = false;

        public Protocol(int meterProtocol)
        {
            MeterProtocol = meterProtocol;
            // Every frame event from the DLMS layer ends in WriteComLog.
            dlms.FrameCountAdd += new communication.ChangedEventHandler(dlms_FrameCountAdd);
        }
        public bool RS485
        {
            get { return rs485; }
            set { rs485 = value; }
        }
        public string Password
        {
            get { return pwd; }
            set { pwd = value; }
        }
        public byte[] HLSkey
        {
            get { return hLSkey; }
            set { hLSkey = value; }
        }
        public int SleeppingTime
        {
            get { return sleeppingTime; }
            set { sleeppingTime = value; }
        }
        public int WaittingTime
        {
            get { return waittingTime; }
            set { waittingTime = value; }
        }
        public string MeterCmd
        {
            get { return meterCmd; }
            set { meterCmd = value; }
        }
        public string WriteData
        {
            get { return writeData; }
            set { writeData = value; }
        }
        public int WriteOrAction
        {
            get { return writeorAction; }
            set { writeorAction = value; }
        }
        public string ReturnErrorInfo
        {
            get { return returnErrorInfo; }
            set { returnErrorInfo = value; }
        }
        // Invoke-id sent with each request.
        public int InvokeIndex
        {
            get { return dlms.InvokeIndex; }
            set { dlms.InvokeIndex = value; }
        }
        // Inter-octet timeout of a reply frame, in ms.
        public uint ReadTimeout
        {
            get { return dlms.ReadTimeout; }
            set { dlms.ReadTimeout = value; }
        }
        // Drop replies whose source address is not the meter's.
        public bool CheckReplySADDR
        {
            get { return dlms.CheckReplySADDR; }
            set { dlms.CheckReplySADDR = value; }
        }
        #region //DLMS

        //设置串口
        public void SetCom(string comName, int baudRate)
        {
            switch (MeterProtocol)
            {

                case (int)ProtocolList.DLMS:
                    // The last argument is the inverse of RS485, so RS485 must be set before
                    // SetCom for the port to open in the intended mode.
                    dlms.Setcom(comName, 1, 8, 1, baudRate, !RS485);

                    break;
            }
        }

        //设置参数
        public void SetPara(string priAddr, string meterAddr, string meterNo)
        {
            switch (MeterProtocol)
            {

                case (int)ProtocolList.DLMS:
                    // The address is parsed as decimal, and Convert.ToUInt16 throws on non-digits
                    // or values above 65535. Examples: "5" becomes "0105", "300" (0x012C) becomes
                    // "0001012C", and "00" becomes "01".
                    if (meterAddr != "00")
                    {
                        ushort dlmsaddr = Convert.ToUInt16(meterAddr);
                        if (dlmsaddr <= 127)
                        //监听电表的这个地址范围是0001~007F，按单字节方式监听
                            meterAddr = "01" + dlmsaddr.ToString("X2");
                        else
                            meterAddr = "0001" + dlmsaddr.ToString("X4");
                    }
                    else
                    {
                        meterAddr = "01";
                    }

                    // Both addresses go to the DLMS layer as hex strings. The meter number is
                    // stored separately on the DLMS object.
                    dlms.SetAddr(priAddr, meterAddr);
                    dlms.strMeterComNumber = meterNo;
                    break;
            }
        }

        //关闭串口
        public void CloseCom()
        {
            // Under TCP no serial port is open, and the connection is closed by ResetMeter
            // instead.
            if (_TCP) return;
            switch (MeterProtocol)
            {

                case (int)ProtocolList.DLMS:
                    dlms.Close_port();
                    break;

            }
        }


        //握手
        public bool ShakingHand(ref string errCode)
        {
            //set ip port
            IniFiles.IniFiles _ini = new IniFiles.IniFiles();
            // Every setting below comes from sys.cfg in the application base directory, and each
            // read carries the default used when the key is absent.
            _ini.IniFileName = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
            string strAMIServerIP = _ini.ReadStrValue("Config", "AMIServerIP", "127.0.0.1");
            int iAMIPort = Convert.ToInt32(_ini.ReadStrValue("Config", "AMIPort", "0"));
            // _TCP keeps this value after the call and decides how CloseCom and ResetMeter behave.
            _TCP = Convert.ToBoolean(_ini.ReadStrValue("Config", "TCPIP", "false"));
            int iModemMode = Convert.ToInt32(_ini.ReadStrValue("Config", "ModemMode", "0"));
            dlms.RemoteProtocol = _ini.ReadStrValue("Config", "RemoteProtocol", "HDLC");
            dlms.ComLevel = _ini.ReadStrValue("Config", "EncryptKind", "LLS");
            dlms._priAddr = Convert.ToByte(_ini.ReadStrValue("Config", "PriAddr", "17"));
            // Under TCP, Password is replaced by RemoteComPassword for the association made at the
            // end of this method.
            if (_TCP)
            {
                Password = _ini.ReadStrValue("Config", "RemoteComPassword", "");
                // With ModemMode 0 the method returns true straight after setting the endpoint,
                // with no association and no USE_HLS update. The terminal code is left-padded to
                // eight digits, so "123" becomes "00000123".
                if (iModemMode == 0)
                {
                    string strpId = _ini.ReadStrValue("Config", "TerminalCode", "0").PadLeft(8, '0');
                    dlms.Set_IP_Port(strAMIServerIP, iAMIPort, _TCP, strpId, 0x15);
                    return true;
                }
                else
                {
                    dlms.Set_IP_Port(strAMIServerIP, iAMIPort, _TCP, "", 0x15);
                }
            }
            // ComLevel is read again here because the TCP branch can skip to this point. USE_HLS,
            // set from it, picks the _HLS variants in every later call.
            dlms.ComLevel = _ini.ReadStrValue("Config", "EncryptKind", "LLS");
            dlms._AK = _ini.ReadStrValue("Config", "AK", "");
            dlms._EK = _ini.ReadStrValue("Config", "EK", "");
            dlms._SystemTitle = _ini.ReadStrValue("Config", "SystemTitle", "");
            if (dlms.ComLevel == "HLS")
                USE_HLS = true;
            else
                USE_HLS = false;
            // The HLS path opens an unsecured session ("NLS") with primary address "16", an empty
            // password and no key. It reads one fixed attribute, stores part of the reply in _FC,
            // disconnects, and restores ComLevel to "HLS" for the main association below.
            if (dlms.ComLevel == "HLS")
            {
                string _COM = _ini.ReadStrValue("COM", "COM", "COM1");
                int _BaudRate = Convert.ToInt32(_ini.ReadStrValue("COM", "BaudRate", "1200"));
                int sleep = Convert.ToInt32(_ini.ReadStrValue("COM", "SleeppingTime", "200"));
                int waitt = Convert.ToInt32(_ini.ReadStrValue("COM", "WaittingTime", "1500"));
                RS485 = Convert.ToBoolean(_ini.ReadStrValue("COM", "RS485", "False"));

                string _MeterNo = _ini.ReadStrValue("Config", "MeterNo", "");
                string _PriAddr = _ini.ReadStrValue("Config", "PriAddr", "17");
                string _MeterAddr = _ini.ReadStrValue("Config", "MeterAddr", "");
                string _Password = _ini.ReadStrValue("Config", "Password", "");

                SetCom(_COM, _BaudRate);

                // An empty MeterAddr is padded to "00", which SetPara turns into "01".
                SetPara("16", _MeterAddr.PadLeft(2, '0'), "");

                this.Password = "";
                this.HLSkey = null;
                // Stored in the properties, these timings are also what the main Handclasp and all
                // later calls use. Outside this branch the caller must set them first.
                this.SleeppingTime = sleep;
                this.WaittingTime = waitt;
                dlms.strMeterComNumber = "";

                dlms.ComLevel = "NLS";

                // On failure the error text is returned through errCode and ReturnErrorInfo, and
                // no further step runs.
                bool flag1 = dlms.Handclasp("", null, ref ErrFlag, ref FrameData, ref SendNrec, sleep, waitt);
                if (!flag1)
                {
                    errCode = ErrFlag;
                    ReturnErrorInfo = ErrFlag;
                    return false;
                }


                byte[] buf = dlms.Read("", null, "000100002B0101FF0200", false, ref ErrFlag, ref FrameData, ref SendNrec, sleep, waitt);
                if (buf == null)
                {
                    errCode = ErrFlag;
                    ReturnErrorInfo = ErrFlag;
                    return false;
                }

                string frame = "";
                for (int i = 0; i < buf.Length; i++)
                {
                    frame += buf[i].ToString("X2");
                }
                // The first byte of the reply is dropped and the rest is parsed as hex. For
                // example, bytes 06 00 00 00 2A give "060000002A", then "0000002A", so _FC is 42.
                dlms._FC = Convert.ToInt32(frame.Substring(2), 16);
                // Ends the pre-session so the secured association below starts on a fresh link.
                ResetMeter();


                dlms.ComLevel = "HLS";
            }

            bool _CSD_Mode = Convert.ToBoolean(_ini.ReadStrValue("COM", "CSD_Mode", "false"));
            dlms.CSD_TCPIP = _CSD_Mode;

            string _PriAddr1 = _ini.ReadStrValue("Config", "PriAddr", "17");
            string _MeterAddr1 = _ini.ReadStrValue("Config", "MeterAddr", "");
            string _Password1 = _ini.ReadStrValue("Config", "Password", "");
            string _COM1 = _ini.ReadStrValue("COM", "COM", "COM1");
            int _BaudRate1 = Convert.ToInt32(_ini.ReadStrValue("COM", "BaudRate", "1200"));
            string _MeterNo1 = _ini.ReadStrValue("Config", "MeterNo", "");


            // The port and addresses are set again with the configured primary address, which
            // replaces the "16" used by the pre-session.
            SetCom(_COM1, _BaudRate1);
            SetPara(_PriAddr1.PadLeft(2, '0'), _MeterAddr1.PadLeft(2, '0'), _MeterNo1);
            // For "HLS_Old", the character code of each of the first 16 characters of Password_HLS
            // becomes one key byte. Substring throws if the value is shorter than 16 characters.
            if (dlms.ComLevel == "HLS_Old")
            {
                _Password1 = "";
                string _Password_HLS = _ini.ReadStrValue("Config", "Password_HLS", "0000000000000000");
                HLSkey = new byte[16];
                for (int i = 0; i < 16; i++)
                {
                    HLSkey[i] = (byte)Convert.ToChar(_Password_HLS.Substring(i, 1));
                }
            }
            // On success okFlag is true and errCode is left unchanged.
            bool okFlag = dlms.Handclasp(Password, HLSkey, ref ErrFlag, ref FrameData, ref SendNrec
             , SleeppingTime, WaittingTime);
            if (!okFlag)
            {
                errCode = ErrFlag;
                ReturnErrorInfo = ErrFlag;
            }
            return okFlag;


        }


        /// <summary>
        /// No protocol check is made here. The HLS or plain upgrade is chosen only by USE_HLS.
        /// </summary>
        public bool DlmsActiionUpgrade()
        {
            bool okFlag = false;
            if (USE_HLS)
                okFlag = dlms.ActionUpgrade_HLS(Password, HLSkey, MeterCmd, false, WriteData, ref ErrFlag, ref FrameData, ref SendNrec
             , SleeppingTime, WaittingTime);
            else
                okFlag = dlms.ActionUpgrade(Password, HLSkey, MeterCmd, false, WriteData, ref ErrFlag, ref FrameData, ref SendNrec
             , SleeppingTime, WaittingTime);
            ReturnErrorInfo = ErrFlag;
            return okFlag;


        }

        //写单个属性值
        public bool Write()
        {
            bool okFlag = false;
            switch (MeterProtocol)
            {


                case (int)ProtocolList.DLMS:
                    // WriteOrAction 1 means a write, and any other value means a method action.
                    // WriteData containing '@' is split and sent as several values through the
                    // array overload, so "A@B" sends two values. Without '@' it is sent as one
                    // string.
                    if (writeorAction == 1)//支持批量写入，该情况由调用声明执行。
                    {
                        string[] strData = this.WriteData.Split('@');
                        if (strData.Length == 1)
                        {
                            if (USE_HLS)
                                okFlag = dlms.Write_HLS(Password, HLSkey, MeterCmd, false, WriteData, ref ErrFlag, ref FrameData, ref SendNrec
                             , SleeppingTime, WaittingTime);
                            else
                                okFlag = dlms.Write(Password, HLSkey, MeterCmd, false, WriteData, ref ErrFlag, ref FrameData, ref SendNrec
                             , SleeppingTime, WaittingTime);
                        }
                        else
                        {
                            if (USE_HLS)
                                okFlag = dlms.Write_HLS(Password, HLSkey, MeterCmd, false, strData, ref ErrFlag, ref FrameData, ref SendNrec
                    , SleeppingTime, WaittingTime);
                            else
                                okFlag = dlms.Write(Password, HLSkey, MeterCmd, false, strData, ref ErrFlag, ref FrameData, ref SendNrec
                             , SleeppingTime, WaittingTime);
                        
                        }
                        
                    }
                    else
                    {
                        // MeterCmd must be at least 18 characters or Substring throws. The
                        // truncation is written back to the property, so a later call sees the
                        // shortened command.
                        MeterCmd = MeterCmd.Substring(0, 18);
                        if (USE_HLS)
                            okFlag = dlms.Action_HLS(Password, HLSkey, MeterCmd, false, WriteData, ref ErrFlag, ref FrameData, ref SendNrec
                        , SleeppingTime, WaittingTime);
                        else
                            okFlag = dlms.Action(Password, HLSkey, MeterCmd, false, WriteData, ref ErrFlag, ref FrameData, ref SendNrec
                         , SleeppingTime, WaittingTime);
                    }
                    // Reached only for DLMS, so ReturnErrorInfo is left unchanged for other
                    // protocols.
                    ReturnErrorInfo = ErrFlag;
                    break;
            }
            return okFlag;
        }
        /// <summary>
        /// Returns the DLMS result string directly. Unlike the other calls, it does not update
        /// ReturnErrorInfo.
        /// </summary>
        public string Action_STS()
        {
            string okFlag = dlms.Action_STS(Password, HLSkey, MeterCmd, false, WriteData, ref ErrFlag, ref FrameData, ref SendNrec
            , SleeppingTime, WaittingTime);
            return okFlag;
        }

        //写多个属性值
        public bool WriteWithList()
        {
            bool okFlag = false;
                    okFlag = dlms.WriteWithList(Password, HLSkey, MeterCmd, false, WriteData, ref ErrFlag, ref FrameData, ref SendNrec
                  , SleeppingTime, WaittingTime);
            ReturnErrorInfo = ErrFlag;
            return okFlag;
        }
        //读单个属性值
        public string Read()
        {
            // The reply bytes become uppercase hex, two digits per byte, so {0x0A, 0xFF} gives
            // "0AFF". A null reply gives "", and ReturnErrorInfo then holds the reason.
            string retBackData = "";
            byte[] realData;
            switch (MeterProtocol)
            {

                case (int)ProtocolList.DLMS:
                    if (USE_HLS)
                        realData = dlms.Read_HLS(Password, HLSkey, MeterCmd, false, ref ErrFlag, ref FrameData, ref SendNrec
                    , SleeppingTime, WaittingTime);
                    else
                        realData = dlms.Read(Password, HLSkey, MeterCmd, false, ref ErrFlag, ref FrameData, ref SendNrec
                     , SleeppingTime, WaittingTime);
                    // Set before the null check so a failed read still reports its error.
                    ReturnErrorInfo = ErrFlag;
                    if (realData == null)
                        return retBackData;
                    for (int j = 0; j < realData.Length; j++)
                    {
                        retBackData += realData[j].ToString("X2");
                    }
                    break;

            }
            return retBackData;
        }

        //读取一列块数据
        public string ReadWithList()
        {
            // Builds its result in the same way as Read, using the list-read calls instead.
            string retBackData = "";
            byte[] realData;
            switch (MeterProtocol)
            {

                case (int)ProtocolList.DLMS:
                    if (USE_HLS)
                        realData = dlms.ReadWithList_HLS(Password, HLSkey, MeterCmd, false, ref ErrFlag, ref FrameData, ref SendNrec
                    , SleeppingTime, WaittingTime);
                    else
                        realData = dlms.ReadWithList(Password, HLSkey, MeterCmd, false, ref ErrFlag, ref FrameData, ref SendNrec
                     , SleeppingTime, WaittingTime);
                    ReturnErrorInfo = ErrFlag;
                    if (realData == null)
                        return retBackData;
                    for (int j = 0; j < realData.Length; j++)
                    {
                        retBackData += realData[j].ToString("X2");
                    }
                    break;

            }
            return retBackData;
        }

        //读取负荷数据
        public string ReadLoadProfile(ref bool bHaveBlock, bool bReadBlock)
        {
            // bHaveBlock is passed by ref straight to the DLMS layer, so the caller sees whatever
            // value that layer sets. bReadBlock is passed as given.
            string retBackData = "";
            byte[] realData;
            switch (MeterProtocol)
            {

                case (int)ProtocolList.DLMS:
                    if (USE_HLS)
                        realData = dlms.ReadProfileData_HLS(Password, HLSkey, MeterCmd, ref ErrFlag, ref FrameData, ref SendNrec
                    , SleeppingTime, WaittingTime, ref bHaveBlock, bReadBlock);
                    else
                        realData = dlms.ReadProfileData(Password, HLSkey, MeterCmd, ref ErrFlag, ref FrameData, ref SendNrec
                     , SleeppingTime, WaittingTime, ref bHaveBlock, bReadBlock);
                    ReturnErrorInfo = ErrFlag;
                    if (realData == null)
                        return retBackData;
                    for (int j = 0; j < realData.Length; j++)
                    {
                        retBackData += realData[j].ToString("X2");
                    }
                    break;

            }
            return retBackData;
        }
        /// <summary>
        /// Stays false until ShakingHand passes the point where it reads EncryptKind. Calls made
        /// before then use the plain variants.
        /// </summary>
        bool USE_HLS = false;
        /// <summary>
        /// Under TCP this sends a disconnect over the DLMS TCP connection and then closes the
        /// static tcp link. Otherwise it sends a serial disconnect, for DLMS only. ShakingHand also
        /// calls it to end the HLS pre-session.
        /// </summary>
        public void ResetMeter()
        {
            if (_TCP)
            {
                dlms.tcpconn.DISC(ref FrameData, ref SendNrec, SleeppingTime, WaittingTime);
                communication.DLMS.tcp.DisConnect();
            }
            else
                switch (MeterProtocol)
                {

                    case (int)ProtocolList.DLMS:
                        dlms.DISC(ref FrameData, ref SendNrec, SleeppingTime, WaittingTime);
                        break;

                }
        }
        #endregion
        void dlms_FrameCountAdd()
        {
            // Reads the shared fields that the running DLMS call has just updated through its ref
            // parameters.
            WriteComLog(SendNrec, FrameData);
        }


        private string GetAppPath()
        {
            return System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

        }
        /// <summary>
        /// Appends one line per frame to Comlog\yyyy-MM-dd.log under the application base, so a new
        /// file starts each day. Sent frames are tagged "S:" and received frames "R:", and each
        /// received frame is followed by a blank line.
        /// </summary>
        private void WriteComLog(bool send, string frameData)//写通讯日志
        {
            string filePath = GetAppPath() + "Comlog\\";
            string fileName = DateTime.Now.ToString("yyyy-MM-dd") + ".log";

            // The frame is upper-cased and trimmed so the logged hex has one consistent case.
            frameData = frameData.ToUpper();
            string logStr = "";
            System.IO.StreamWriter file;

            // Creates the Comlog folder on first use so that opening the file does not fail.
            if (!System.IO.Directory.Exists(filePath))
            {
                System.IO.Directory.CreateDirectory(filePath);
            }
            if (!System.IO.File.Exists(filePath + fileName))
            {
                file = System.IO.File.CreateText(filePath + fileName);
                file.Close();
            }
            // Opened in append mode with ASCII encoding. It is closed in the finally block even if
            // writing throws.
            System.IO.StreamWriter sr = new System.IO.StreamWriter(filePath + fileName, true, System.Text.Encoding.ASCII);

            try
            {
                if (send)
                    logStr = "[" + DateTime.Now.ToString("HH:mm:ss") + "]S: " + frameData.Trim();
                else
                    logStr = "[" + DateTime.Now.ToString("HH:mm:ss") + "]R: " + frameData.Trim();
                sr.WriteLine(logStr);
                if (!send)
                    sr.WriteLine("");
            }
            finally
            {

                sr.Close();
            }

        }


    }
}
