/*
 * Runs a DLMS/COSEM client session over a serial port or a TCP socket. Setcom or Set_IP_Port and
 * SetAddr configure the link, Handclasp builds the association, and the public read, write and
 * action methods turn hex command strings into xDLMS requests. Every request goes through Request,
 * then Exchange, then Send and Receive: Request adds and removes glo-ciphering, Exchange wraps the
 * APDU in HDLC I-frames or an 8-byte wrapper header and joins segmented replies, and Receive pulls
 * whole frames out of the rx buffer. The HDLC counters, the invocation counter _FC, the ciphered
 * and linked flags and the profile-read state all persist between calls.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace communication
{
    /// <summary>
    /// Signature of FrameCountAdd, which Send raises for each frame written and Receive raises for
    /// each whole frame taken from the buffer, including frames that are then dropped by the
    /// source-address check.
    /// </summary>
    public delegate void ChangedEventHandler();

    /// <summary>
    /// The TCP socket shared by every DLMS object (DLMS.tcp); it is connected on first use.
    /// </summary>
    public class TcpLink
    {
        public string IP = "127.0.0.1";
        public int Port;
        /// <summary>
        /// Null until Open connects; after DisConnect it is null again, so Open's Connected check
        /// fails and a new client is built.
        /// </summary>
        public TcpClient Client;

        /// <summary>
        /// Closes the client if there is one and clears the field; calling it again with no client
        /// does nothing.
        /// </summary>
        public void DisConnect()
        {
            if (Client != null) Client.Close();
            Client = null;
        }
    }

    /// <summary>
    /// The association over the TCP socket (DLMS.tcpconn); DISC ends it as DLMS.DISC does.
    /// </summary>
    public class TcpDlmsLink
    {
        private DLMS dlms;
        public TcpDlmsLink(DLMS owner) { dlms = owner; }
        public bool DISC(ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            return dlms.DISC(ref frameData, ref sendNrec, sleepMs, waitMs);
        }
    }

    /// <summary>
    /// DLMS/COSEM client: HDLC (IEC 62056-46) on a serial port or a TCP socket, or the IEC 62056-47
    /// wrapper on TCP, with the xDLMS services GET, SET and ACTION (Green Book).
    /// Security: "NLS" none, "LLS" password, "HLS" mechanism 5 (GMAC, every APDU ciphered with _EK,
    /// _AK, _SystemTitle and the invocation counter _FC), and "HLS_Old" mechanism 2, where
    /// f(challenge) = AES-128-ECB(hlsKey, challenge zero-padded to a multiple of 16 bytes); the
    /// challenge sent is 16 random bytes, the meter's f(CtoS) comes back from method 1 of
    /// 0-0:40.0.0.255 and is checked the same way.
    /// Each failure leaves a language key in errFlag: "TimeOut", "AssociationRefused",
    /// "AuthenticationFailure", "ServiceError", "UnexpectedReply", the data-access-result names
    /// ("Object undefined!", ...), or the message of an exception.
    /// </summary>
    public class DLMS
    {
        public event ChangedEventHandler FrameCountAdd;

        /// <summary>
        /// Client address, sent in HDLC frames as (_priAddr &lt;&lt; 1 | 1), so 16 becomes 0x21,
        /// and as the low byte of the wrapper source port.
        /// </summary>
        public byte _priAddr = 17;
        /// <summary>
        /// Hex strings: _EK is the GCM key, _AK follows the security-control byte in the
        /// authenticated data, and _SystemTitle is followed by the invocation counter to make the
        /// IV of outgoing APDUs.
        /// </summary>
        public string _AK = "", _EK = "", _SystemTitle = "";
        /// <summary>
        /// Incremented before every use, in Cipher and in the HLS reply, so after n the next APDU
        /// carries n+1; an HLS handshake consumes several values.
        /// </summary>
        public int _FC;
        /// <summary>
        /// Compared with "NLS", "HLS" and "HLS_Old"; any other value, the default included, sends
        /// the password with mechanism 1.
        /// </summary>
        public string ComLevel = "LLS";
        /// <summary>
        /// A value other than "HDLC" selects the wrapper, but only over TCP or with CSD_TCPIP (see
        /// Hdlc).
        /// </summary>
        public string RemoteProtocol = "HDLC";
        public bool CSD_TCPIP;
        public string strMeterComNumber = "";
        // Drop reply frames whose source address is not the meter's.
        public bool CheckReplySADDR;
        // Inter-octet timeout in ms: a frame that stops arriving for this long is thrown away (0: none).
        public uint ReadTimeout;
        // Invoke-id put in every request (low four bits of invoke-id-and-priority).
        public int InvokeIndex = 1;

        /// <summary>
        /// Static, so every DLMS instance reads and writes the same socket, and Set_IP_Port on one
        /// instance changes the endpoint for all of them.
        /// </summary>
        public static TcpLink tcp = new TcpLink();
        public TcpDlmsLink tcpconn;

        private SerialPort port = new SerialPort();
        /// <summary>
        /// Set by Set_IP_Port; false makes Open, Send and Receive use the serial port.
        /// </summary>
        private bool useTcp;
        /// <summary>
        /// A non-empty terminal code turns on the relay message in Open and the automatic handshake
        /// in Link.
        /// </summary>
        private string terminal = "";
        private byte terminalFunc;
        /// <summary>
        /// HDLC destination address bytes exactly as sent, already shifted, with the end bit in the
        /// last byte; the default {3} matches SetAddr with "01".
        /// </summary>
        private byte[] server = { 3 };
        /// <summary>
        /// Upper address as a number; Exchange uses it as the wrapper destination port.
        /// </summary>
        private int serverUpper = 1;
        /// <summary>
        /// ns and nr are the 3-bit send and receive sequence numbers, reset to 0 after each UA;
        /// maxInfo caps the information field of each sent I-frame and is 128 unless the UA gives
        /// another size.
        /// </summary>
        private int ns, nr, maxInfo = 128;
        /// <summary>
        /// ciphered makes Request glo-cipher and decipher; linked lets Link skip the handshake.
        /// Handclasp clears both at its start, and DISC clears them too.
        /// </summary>
        private bool ciphered, linked;
        /// <summary>
        /// The meter's title from the AARE, used as the IV prefix for deciphering replies and for
        /// checking the HLS answer.
        /// </summary>
        private byte[] serverTitle;
        /// <summary>
        /// Received bytes not yet taken as a frame; Command and Exchange clear it before sending so
        /// stale bytes are not read as the reply.
        /// </summary>
        private List<byte> rx = new List<byte>();
        // profile read state: bytes not handed out yet, the block number, the last block seen
        private byte[] pend = new byte[0];
        /// <summary>
        /// Last block number received, echoed in get-request-next; lastBlock means no more blocks
        /// follow; headerDone means the array tag and count were already handed out.
        /// </summary>
        private uint blockNo;
        private bool lastBlock, headerDone;

        public DLMS()
        {
            tcpconn = new TcpDlmsLink(this);
        }

        /// <summary>
        /// A serial link speaks HDLC unless CSD_TCPIP is set; the wrapper is used only when
        /// RemoteProtocol is not "HDLC" and the link is TCP or CSD_TCPIP.
        /// </summary>
        private bool Hdlc { get { return RemoteProtocol == "HDLC" || !(useTcp || CSD_TCPIP); } }
        /// <summary>
        /// Invoke-id-and-priority byte: the top two bits are set and the low four come from
        /// InvokeIndex, so both 1 and 17 give 0xC1.
        /// </summary>
        private byte Iid { get { return (byte)(0xC0 | (InvokeIndex & 0x0F)); } }

        #region settings
        public void Setcom(string portName, int parity, int dataBits, int stopBits, int baudRate, bool notRs485)
        {
            // Does nothing while the port is open, so new settings need Close_port first.
            if (port.IsOpen) return;
            port.PortName = portName;
            port.BaudRate = baudRate;
            port.DataBits = dataBits;
            port.Parity = Parity.None;
            port.StopBits = StopBits.One;
            port.DtrEnable = notRs485;
            port.RtsEnable = notRs485;
        }

        /// <summary>
        /// The client address is decimal text and the server address is hex: one byte is the upper
        /// address only, two bytes are the upper and lower addresses of one byte each, and four
        /// bytes are two-byte upper and lower addresses, each split into two 7-bit address bytes.
        /// </summary>
        public void SetAddr(string clientAddr, string serverAddr)
        {
            _priAddr = Convert.ToByte(clientAddr);
            byte[] a = Hex(serverAddr);
            // "01" gives server {0x03} and serverUpper 1.
            if (a.Length == 1)
            {
                serverUpper = a[0];
                server = new byte[] { (byte)(a[0] << 1 | 1) };
            }
            else if (a.Length == 2)
            {
                // "0011" gives server {0x00, 0x23}, from 0<<1 and 0x11<<1|1.
                serverUpper = a[0];
                server = new byte[] { (byte)(a[0] << 1), (byte)(a[1] << 1 | 1) };
            }
            else
            {
                // "00010011" gives upper 1 and lower 17, so the bytes are 00 02 00 23.
                serverUpper = a[0] << 8 | a[1];
                int lower = a[2] << 8 | a[3];
                server = new byte[] { (byte)(serverUpper >> 7 << 1), (byte)((serverUpper & 0x7F) << 1), (byte)(lower >> 7 << 1), (byte)((lower & 0x7F) << 1 | 1) };
            }
        }

        /// <summary>
        /// Switches to TCP. With a terminal code (ModemMode 0) the head-end behind ip:port is first told
        /// which meter to relay to: one message of the function code and the 8 digits of the code.
        /// </summary>
        public void Set_IP_Port(string ip, int ipPort, bool isTcp, string terminalCode, byte code)
        {
            // Only stores the settings; the connection and the relay message happen on the next
            // Open.
            useTcp = isTcp;
            tcp.IP = ip;
            tcp.Port = ipPort;
            terminal = terminalCode;
            terminalFunc = code;
        }

        public void Close_port()
        {
            // Errors while closing are swallowed.
            try { if (port.IsOpen) port.Close(); }
            catch { }
        }
        #endregion

        #region link
        /// <summary>
        /// On serial, opens the port if it is closed. On TCP, returns early while the shared client
        /// is connected, otherwise drops the old client and connects; with a terminal code it then
        /// sends the function code byte followed by the ASCII code without waiting for a reply.
        /// </summary>
        private void Open(ref string frameData, ref bool sendNrec)
        {
            if (!useTcp)
            {
                if (!port.IsOpen) port.Open();
                return;
            }
            if (tcp.Client != null && tcp.Client.Connected) return;
            tcp.DisConnect();
            tcp.Client = new TcpClient();
            tcp.Client.Connect(tcp.IP, tcp.Port);
            if (terminal != "")
                Send(Cat(new byte[] { terminalFunc }, Encoding.ASCII.GetBytes(terminal)), ref frameData, ref sendNrec, 0);
        }

        private bool IsOpen { get { return useTcp ? tcp.Client != null && tcp.Client.Connected : port.IsOpen; } }

        /// <summary>
        /// Sleeps first, so sleepMs spaces consecutive frames; then writes the whole buffer,
        /// records it in frameData as hex with sendNrec true, and raises FrameCountAdd.
        /// </summary>
        private void Send(byte[] b, ref string frameData, ref bool sendNrec, int sleepMs)
        {
            Thread.Sleep(sleepMs);
            if (useTcp) tcp.Client.GetStream().Write(b, 0, b.Length);
            else port.Write(b, 0, b.Length);
            frameData = Hex(b);
            sendNrec = true;
            if (FrameCountAdd != null) FrameCountAdd();
        }

        /// <summary>Waits up to waitMs for one whole frame (HDLC frame or wrapper message); null on timeout.</summary>
        private byte[] Receive(ref string frameData, ref bool sendNrec, int waitMs)
        {
            // end is the overall deadline and is not extended by incoming bytes or by dropped
            // frames; last is when bytes last arrived, measured against ReadTimeout.
            DateTime end = DateTime.Now.AddMilliseconds(waitMs), last = DateTime.Now;
            while (true)
            {
                // Reads only what is already buffered and polls every 10 ms, so the Read call does
                // not wait for data.
                int n = useTcp ? tcp.Client.Available : port.BytesToRead;
                if (n > 0)
                {
                    byte[] b = new byte[n];
                    n = useTcp ? tcp.Client.GetStream().Read(b, 0, n) : port.Read(b, 0, n);
                    for (int i = 0; i < n; i++) rx.Add(b[i]);
                    last = DateTime.Now;
                }
                // Extraction runs even when nothing new arrived, because rx may already hold a
                // further frame from an earlier read.
                byte[] f = Hdlc ? TakeHdlc() : TakeWrapper();
                if (f != null)
                {
                    frameData = Hex(f);
                    sendNrec = false;
                    if (FrameCountAdd != null) FrameCountAdd();
                    // With CheckReplySADDR on HDLC, a frame whose source address bytes differ from
                    // server is logged but discarded, and waiting goes on until the same deadline.
                    if (!Hdlc || !CheckReplySADDR || Hex(Parse(f, out byte c, out byte[] i2)) == Hex(server))
                        return f;
                    continue;
                }
                // Partial bytes that sit longer than ReadTimeout with nothing new are discarded,
                // so a broken frame cannot hold up the frames after it.
                if (ReadTimeout > 0 && rx.Count > 0 && (DateTime.Now - last).TotalMilliseconds > ReadTimeout)
                    rx.Clear();
                if (DateTime.Now > end) return null;
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Skips to a 0x7E flag, then needs a format byte with high nibble 0xA and an 11-bit length
        /// of at least 7, the smallest frame. A whole frame is len+2 bytes with both flags. On a
        /// bad header or a bad checksum the leading flag is dropped and the scan resumes at the
        /// next 0x7E.
        /// </summary>
        private byte[] TakeHdlc()
        {
            while (rx.Count > 0 && rx[0] != 0x7E) rx.RemoveAt(0);
            while (rx.Count >= 3)
            {
                // Format bytes A0 19 give len 25, so 27 bytes are needed.
                int len = (rx[1] & 7) << 8 | rx[2];
                if ((rx[1] & 0xF0) != 0xA0 || len < 7)
                {
                    rx.RemoveAt(0);
                    while (rx.Count > 0 && rx[0] != 0x7E) rx.RemoveAt(0);
                    continue;
                }
                if (rx.Count < len + 2) return null;
                // The CRC covers bytes 1 to len-2, from the format through the information field;
                // the FCS sits low byte first at len-1 and len, and the closing flag at len+1.
                if (rx[len + 1] == 0x7E && Crc(rx, 1, len - 2) == (rx[len - 1] | rx[len] << 8))
                {
                    byte[] f = rx.GetRange(0, len + 2).ToArray();
                    rx.RemoveRange(0, len + 2);
                    return f;
                }
                rx.RemoveAt(0);
                while (rx.Count > 0 && rx[0] != 0x7E) rx.RemoveAt(0);
            }
            return null;
        }

        /// <summary>
        /// Needs the 8-byte header and the big-endian payload length from bytes 6–7, then returns
        /// header and payload; a header ending 00 05 needs 13 bytes. Nothing is checked, so there
        /// is no resynchronisation.
        /// </summary>
        private byte[] TakeWrapper()
        {
            if (rx.Count < 8 || rx.Count < 8 + (rx[6] << 8 | rx[7])) return null;
            byte[] f = rx.GetRange(0, 8 + (rx[6] << 8 | rx[7])).ToArray();
            rx.RemoveRange(0, f.Length);
            return f;
        }

        /// <summary>Splits a received HDLC frame; returns the source address.</summary>
        private static byte[] Parse(byte[] f, out byte ctrl, out byte[] info)
        {
            // Skips the flag and the two format bytes; each address ends at the byte with bit 0
            // set, destination first, then the source.
            int p = 3;
            while ((f[p] & 1) == 0) p++;
            int s = ++p;
            while ((f[p] & 1) == 0) p++;
            byte[] src = Sub(f, s, p + 1 - s);
            ctrl = f[++p];
            int len = (f[1] & 7) << 8 | f[2];
            // When len exceeds p+2 the frame has an HCS at p+1 and p+2 and information from p+3 up
            // to the FCS, len-p-4 bytes; with one-byte addresses the control byte is at 5, so len
            // 20 gives 11 information bytes.
            info = len > p + 2 ? Sub(f, p + 3, len - p - 4) : new byte[0];
            return src;
        }

        /// <summary>
        /// Length is format 2 + destination + source 1 + control 1 + FCS 2, plus the HCS 2 and the
        /// information when there is any; a one-byte server address and no information give 7, or 9
        /// bytes with the flags. The segment flag sets bit 0x08 of the format byte.
        /// </summary>
        private byte[] Frame(byte ctrl, byte[] info, bool segment)
        {
            List<byte> f = new List<byte>();
            int len = 6 + server.Length + (info.Length > 0 ? info.Length + 2 : 0);
            f.Add(0x7E);
            f.Add((byte)(0xA0 | (segment ? 8 : 0) | len >> 8));
            f.Add((byte)len);
            f.AddRange(server);
            f.Add((byte)(_priAddr << 1 | 1));
            f.Add(ctrl);
            if (info.Length > 0)
            {
                // The HCS covers the header before the information; the FCS added afterwards
                // covers the header, the HCS and the information.
                AddCrc(f);
                f.AddRange(info);
            }
            AddCrc(f);
            f.Add(0x7E);
            return f.ToArray();
        }

        /// <summary>
        /// Starts at index 1 so the opening flag is left out, and appends the checksum low byte
        /// first, as TakeHdlc reads it.
        /// </summary>
        private static void AddCrc(List<byte> f)
        {
            ushort c = Crc(f, 1, f.Count - 1);
            f.Add((byte)c);
            f.Add((byte)(c >> 8));
        }

        // CRC-16/X.25 (HCS and FCS)
        private static ushort Crc(IList<byte> b, int off, int n)
        {
            int c = 0xFFFF;
            for (int i = off; i < off + n; i++)
            {
                c ^= b[i];
                // Reflected polynomial 0x8408 with start value 0xFFFF and a final complement.
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? c >> 1 ^ 0x8408 : c >> 1;
            }
            return (ushort)~c;
        }

        /// <summary>Sends an HDLC frame without information field and returns the control byte of the reply, or -1.</summary>
        private int Command(byte ctrl, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs, out byte[] info)
        {
            rx.Clear();
            info = null;
            Send(Frame(ctrl, new byte[0], false), ref frameData, ref sendNrec, sleepMs);
            byte[] f = Receive(ref frameData, ref sendNrec, waitMs);
            if (f == null) return -1;
            Parse(f, out byte c, out info);
            return c;
        }

        /// <summary>Sends one APDU and returns the reply APDU (HDLC segments or wrapper), or null with errFlag.</summary>
        private byte[] Exchange(byte[] apdu, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            rx.Clear();
            byte[] f;
            if (!Hdlc)
            {
                // Wrapper header: version 0x0001, source port 00 and the client address,
                // destination port from serverUpper, then the APDU length. Client 16, upper 1 and
                // a 5-byte APDU give 00 01 00 10 00 01 00 05; the 8-byte reply header is stripped.
                byte[] w = { 0, 1, 0, _priAddr, (byte)(serverUpper >> 8), (byte)serverUpper, (byte)(apdu.Length >> 8), (byte)apdu.Length };
                Send(Cat(w, apdu), ref frameData, ref sendNrec, sleepMs);
                f = Receive(ref frameData, ref sendNrec, waitMs);
                if (f == null) errFlag = "TimeOut";
                return f == null ? null : Sub(f, 8);
            }
            // The LLC bytes E6 E6 00 precede the APDU; the reply's three LLC bytes are removed at
            // the end.
            byte[] info = Cat(new byte[] { 0xE6, 0xE6, 0 }, apdu);
            // A 300-byte information field with maxInfo 128 goes out as 128, 128 and 44 bytes, the
            // first two with the segment bit.
            for (int p = 0; p < info.Length; p += maxInfo)
            {
                bool more = p + maxInfo < info.Length;
                // Control byte is nr<<5, the poll bit 0x10 and ns<<1: ns 0 and nr 0 give 0x10, and
                // after one exchange ns 1 and nr 1 give 0x32.
                Send(Frame((byte)(nr << 5 | 0x10 | ns << 1), Sub(info, p, Math.Min(maxInfo, info.Length - p)), more), ref frameData, ref sendNrec, sleepMs);
                ns = (ns + 1) & 7;
                // After each non-final segment some frame must arrive before the next one is sent;
                // its content is not checked.
                if (more && Receive(ref frameData, ref sendNrec, waitMs) == null)
                {
                    errFlag = "TimeOut";
                    return null;
                }
            }
            List<byte> reply = new List<byte>();
            while (true)
            {
                f = Receive(ref frameData, ref sendNrec, waitMs);
                if (f == null)
                {
                    errFlag = "TimeOut";
                    return null;
                }
                Parse(f, out byte c, out byte[] part);
                // A control byte with bit 0 set is not an I-frame, so such frames are skipped.
                if ((c & 1) != 0) continue;
                // nr becomes the received send number plus one, mod 8: control 0x30 carries send
                // number 0, so nr becomes 1.
                nr = (c >> 1 & 7) + 1 & 7;
                reply.AddRange(part);
                // A clear segment bit ends the reply; otherwise an RR frame with the new nr asks
                // for the next segment.
                if ((f[1] & 8) == 0) break;
                Send(Frame((byte)(nr << 5 | 0x11), new byte[0], false), ref frameData, ref sendNrec, sleepMs);
            }
            return reply.GetRange(3, reply.Count - 3).ToArray();
        }

        /// <summary>Exchange with ciphering when the association is ciphered; D8 and 0E replies are failures.</summary>
        private byte[] Request(byte[] apdu, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            // Cipher uses up one _FC value per request.
            byte[] r = Exchange(ciphered ? Cipher(apdu) : apdu, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
            // Deciphers only the glo tags Cipher's mapping gives for responses, C4, C5 and C7 to
            // CC, CD and CF and 08 to 28; plain replies pass unchanged even on a ciphered
            // association.
            if (r != null && ciphered && r.Length > 0 && (r[0] == 0xCC || r[0] == 0xCD || r[0] == 0xCF || r[0] == 0x28))
                r = Decipher(r);
            // An empty reply counts as a service error too.
            if (r != null && (r.Length == 0 || r[0] == 0xD8 || r[0] == 0x0E))
            {
                errFlag = "ServiceError";
                return null;
            }
            return r;
        }
        #endregion

        #region association
        /// <summary>
        /// Opens the link, on HDLC runs SNRM/UA and reads the negotiated size, then sends an AARQ
        /// and parses the AARE. NLS and LLS finish there. HLS_Old and HLS then send f(StoC) through
        /// ACTION method 1 and compare the returned value with the expected f(CtoS). Any exception
        /// ends with its message in errFlag.
        /// </summary>
        public bool Handclasp(string password, byte[] hlsKey, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            try
            {
                errFlag = "";
                ciphered = linked = false;
                Open(ref frameData, ref sendNrec);
                if (Hdlc)
                {
                    // SNRM (0x93) must be answered by UA (0x73); any other reply, or no reply, is
                    // reported as TimeOut.
                    if (Command(0x93, ref frameData, ref sendNrec, sleepMs, waitMs, out byte[] ua) != 0x73)
                    {
                        errFlag = "TimeOut";
                        return false;
                    }
                    ns = nr = 0;
                    maxInfo = 128;
                    // After the 3-byte group header, the UA information holds parameters as id,
                    // length, value; id 6 sets maxInfo from a 1- or 2-byte value, so 06 02 01 00
                    // gives 256.
                    for (int p = 3; ua.Length > 2 && p + 1 < ua.Length; p += 2 + ua[p + 1])
                        if (ua[p] == 6) maxInfo = ua[p + 1] == 1 ? ua[p + 2] : ua[p + 2] << 8 | ua[p + 3];
                }
                bool hls = ComLevel == "HLS", old = ComLevel == "HLS_Old";
                byte[] st = Hex(_SystemTitle), ek = Hex(_EK), ak = Hex(_AK), ctos = new byte[16];
                // CtoS is 16 random bytes, used only by HLS and HLS_Old.
                new RNGCryptoServiceProvider().GetBytes(ctos);
                // The AARQ begins with the fixed first element; for HLS its last byte becomes 3,
                // and an A6 element with the system title follows.
                List<byte> a = new List<byte>(Hex("A109060760857405080101"));
                if (hls)
                {
                    a[a.Count - 1] = 3;
                    a.AddRange(Cat(Hex("A60A0408"), st));
                }
                if (ComLevel != "NLS")
                {
                    // The authentication value is CtoS for HLS and HLS_Old, otherwise the ASCII
                    // password, with null taken as empty; the mechanism byte 5, 2 or 1 ends the
                    // mechanism name.
                    byte[] v = hls || old ? ctos : Encoding.ASCII.GetBytes(password ?? "");
                    // The AC element wraps 80, a length and the value, so an 8-character password
                    // gives AC 0A 80 08 and the characters.
                    a.AddRange(Cat(Hex("8A0207808B07608574050802"), new byte[] { (byte)(hls ? 5 : old ? 2 : 1), 0xAC, (byte)(v.Length + 2), 0x80, (byte)v.Length }, v));
                }
                // The fixed initiate request goes in as an octet string inside BE; under HLS it is
                // glo-ciphered first.
                byte[] ui = Hex("01000000065F1F0400007E1FFFFF");
                if (hls) ui = Cipher(ui);
                a.AddRange(Cat(new byte[] { 0xBE, (byte)(ui.Length + 2), 4, (byte)ui.Length }, ui));
                byte[] aare = Exchange(Cat(new byte[] { 0x60 }, Ber(a.Count), a.ToArray()), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                if (aare == null) return false;
                int result = -1, diag = 0;
                byte[] stoc = null, user = null;
                // Walks the AARE elements after its own tag and length: the result is the third
                // content byte of A2, the diagnostic the last byte of A3 (13 means
                // AuthenticationFailure), and A4, AA and BE give the meter title, StoC and user
                // information after a 2-byte inner tag and length.
                int q = 1;
                Len(aare, ref q);
                while (q < aare.Length)
                {
                    byte tag = aare[q++];
                    int n = Len(aare, ref q);
                    byte[] v = Sub(aare, q, n);
                    if (tag == 0xA2) result = v[2];
                    if (tag == 0xA3) diag = v[v.Length - 1];
                    if (tag == 0xA4) serverTitle = Sub(v, 2);
                    if (tag == 0xAA) stoc = Sub(v, 2);
                    if (tag == 0xBE) user = Sub(v, 2);
                    q += n;
                }
                if (result != 0)
                {
                    errFlag = diag == 13 ? "AuthenticationFailure" : "AssociationRefused";
                    return false;
                }
                // ciphered is set here because the user information and every later request under
                // HLS are glo-ciphered; deciphering needs the serverTitle just read.
                if (hls) ciphered = true;
                if (user != null && hls) user = Decipher(user);
                // The user information must start with 8, otherwise the association is treated as
                // refused.
                if (user == null || user[0] != 8)
                {
                    errFlag = "AssociationRefused";
                    return false;
                }
                linked = !hls && !old;
                if (linked) return true;
                byte[] reply, expect;
                if (old)
                {
                    // HLS_Old: sends AES-ECB of StoC under hlsKey and expects the meter to return
                    // AES-ECB of CtoS.
                    reply = Ecb(hlsKey, stoc);
                    expect = Ecb(hlsKey, ctos);
                }
                else
                {
                    // HLS: the reply is 10, FC and a GMAC tag over 10 + AK + StoC with IV system
                    // title + FC; the plaintext is empty, so Gcm returns just the 12-byte tag and
                    // the reply is 17 bytes.
                    byte[] fc = Be(++_FC);
                    reply = Cat(new byte[] { 0x10 }, fc, Gcm(true, ek, Cat(st, fc), Cat(new byte[] { 0x10 }, ak, stoc), new byte[0]));
                    expect = null;
                }
                // ACTION method 1 with the reply as an octet string; because ciphered is already
                // set, Request glo-ciphers it with the next _FC.
                byte[] r = Request(Cat(new byte[] { 0xC3, 1, Iid }, Hex("000F0000280000FF0101"), new byte[] { 9, (byte)reply.Length }, reply), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                if (r == null) return false;
                // Takes the returned value only when r[3] is 00, r[4] is 01 and r[5] is 00,
                // skipping those bytes and the octet-string tag and length at r[6] and r[7].
                byte[] back = r.Length > 8 && r[3] == 0 && r[4] == 1 && r[5] == 0 ? Sub(r, 8) : new byte[0];
                // The meter's 17 bytes must be 10, its FC and a tag built with serverTitle and
                // that FC over 10 + AK + CtoS; the first five bytes are copied, so the comparison
                // comes down to the tag.
                if (hls && back.Length == 17)
                    expect = Cat(Sub(back, 0, 5), Gcm(true, ek, Cat(serverTitle, Sub(back, 1, 4)), Cat(new byte[] { 0x10 }, ak, ctos), new byte[0]));
                // expect stays null for HLS when the answer is not 17 bytes, which counts as a
                // failure.
                if (expect == null || Hex(back) != Hex(expect))
                {
                    errFlag = "AuthenticationFailure";
                    return false;
                }
                return linked = true;
            }
            catch (Exception ex)
            {
                errFlag = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// On HDLC sends DISC (0x53) and accepts UA (0x73) or DM (0x1F); on the wrapper sends 62 00
        /// and accepts any reply. The flags are cleared whatever the outcome, the port or socket
        /// stays open, and errors return false.
        /// </summary>
        public bool DISC(ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            try
            {
                // Nothing is sent when the link is not open.
                if (!IsOpen) return false;
                bool ok;
                if (Hdlc)
                {
                    int c = Command(0x53, ref frameData, ref sendNrec, sleepMs, waitMs, out byte[] info);
                    ok = c == 0x73 || c == 0x1F;
                }
                else
                {
                    string e = "";
                    ok = Exchange(new byte[] { 0x62, 0 }, ref e, ref frameData, ref sendNrec, sleepMs, waitMs) != null;
                }
                ciphered = linked = false;
                return ok;
            }
            catch
            {
                return false;
            }
        }

        private static byte[] Ecb(byte[] key, byte[] d)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.ECB;
            // Zero padding brings the input up to a multiple of 16 bytes, so a 10-byte StoC gives
            // 16 bytes of output.
            aes.Padding = PaddingMode.Zeros;
            return aes.CreateEncryptor(key, null).TransformFinalBlock(d, 0, d.Length);
        }

        /// <summary>
        /// AES-GCM with a 96-bit tag: encrypting returns the ciphertext followed by the 12-byte
        /// tag; decrypting expects that layout, returns the plaintext, and DoFinal throws when the
        /// tag does not match, which reaches the caller's catch.
        /// </summary>
        private static byte[] Gcm(bool encrypt, byte[] key, byte[] iv, byte[] aad, byte[] data)
        {
            GcmBlockCipher g = new GcmBlockCipher(new AesEngine());
            g.Init(encrypt, new AeadParameters(new KeyParameter(key), 96, iv, aad));
            byte[] o = new byte[g.GetOutputSize(data.Length)];
            int n = g.ProcessBytes(data, 0, data.Length, o, 0);
            g.DoFinal(o, n);
            return o;
        }

        /// <summary>glo-ciphering: tag, length, security control 30, invocation counter, ciphertext and tag.</summary>
        private byte[] Cipher(byte[] apdu)
        {
            // Security control 30 with AAD 30 + AK and IV system title + FC; the body is 5 + APDU
            // length + 12 bytes.
            byte[] fc = Be(++_FC);
            byte[] body = Cat(new byte[] { 0x30 }, fc, Gcm(true, Hex(_EK), Cat(Hex(_SystemTitle), fc), Cat(new byte[] { 0x30 }, Hex(_AK)), apdu));
            // Requests from C0 upward get +8 (C0 to C8, C3 to CB); lower tags get +0x20 (01 to
            // 21).
            return Cat(new byte[] { (byte)(apdu[0] >= 0xC0 ? apdu[0] + 8 : apdu[0] + 0x20) }, Ber(body.Length), body);
        }

        private byte[] Decipher(byte[] apdu)
        {
            // p moves past the tag and length; apdu[p] is the security byte, which goes into the
            // AAD, the next four bytes are the meter's FC, and the rest is ciphertext and tag.
            int p = 1;
            Len(apdu, ref p);
            return Gcm(false, Hex(_EK), Cat(serverTitle, Sub(apdu, p + 1, 4)), Cat(new byte[] { apdu[p] }, Hex(_AK)), Sub(apdu, p + 5));
        }
        #endregion

        #region services
        /// <summary>
        /// With a terminal code (ModemMode 0) the handshake is not made by the caller: the first
        /// request makes the association with the password and key it carries.
        /// </summary>
        private bool Link(string pwd, byte[] key, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            // Handshakes only in terminal mode over TCP when not yet linked; in every other case
            // it returns true and relies on an earlier Handclasp.
            return linked || terminal == "" || !useTcp || Handclasp(pwd, key, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
        }

        /// <summary>GET; returns the reply after "C4 type invoke-id", with a block transfer joined (as 00 + Data for a normal GET).</summary>
        private byte[] Get(byte[] req, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            // A GET reply with type 2 is a block: r[3] is the last-block flag, r[4..7] the block
            // number, r[8] 00 for raw data or else a DAR at r[9], and the raw data's length starts
            // at r[9].
            byte[] r = Request(req, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
            if (r == null) return null;
            if (r[0] != 0xC4)
            {
                errFlag = "UnexpectedReply";
                return null;
            }
            // Normal and with-list replies are returned from r[3], the result choice.
            if (r[1] != 2) return Sub(r, 3);
            List<byte> all = new List<byte>();
            // For a normal GET the joined blocks get a leading 00 so Read sees a success choice;
            // with-list block data already starts with the count.
            if (req[1] == 1) all.Add(0);
            while (true)
            {
                if (r[8] != 0)
                {
                    errFlag = Dar(r[9]);
                    return null;
                }
                int p = 9;
                int n = Len(r, ref p);
                all.AddRange(Sub(r, p, n));
                if (r[3] != 0) return all.ToArray();
                // get-request-next echoes the block number just received.
                r = Request(Cat(new byte[] { 0xC0, 2, Iid }, Sub(r, 4, 4)), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                if (r == null) return null;
            }
        }

        public byte[] Read(string pwd, byte[] key, string meterCmd, bool flag, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            try
            {
                errFlag = "";
                if (!Link(pwd, key, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs)) return null;
                // GET-request-normal: C0 01, the invoke-id byte, then the descriptor hex from
                // meterCmd.
                byte[] b = Get(Cat(new byte[] { 0xC0, 1, Iid }, Hex(meterCmd)), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                if (b == null) return null;
                // A reply of C4 01 C1 00 06 00 00 00 0A reaches here as 00 06 00 00 00 0A and is
                // returned as 06 00 00 00 0A; a non-zero first byte makes the next byte a DAR.
                if (b[0] != 0)
                {
                    errFlag = Dar(b[1]);
                    return null;
                }
                return Sub(b, 1);
            }
            catch (Exception ex)
            {
                errFlag = ex.Message;
                return null;
            }
        }

        public byte[] Read_HLS(string pwd, byte[] key, string meterCmd, bool flag, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            return Read(pwd, key, meterCmd, flag, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
        }

        /// <summary>GET-with-list; returns the count and each item's Data, with null-data (00) for an item that failed.</summary>
        public byte[] ReadWithList(string pwd, byte[] key, string meterCmd, bool flag, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            try
            {
                errFlag = "";
                if (!Link(pwd, key, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs)) return null;
                // meterCmd must start with the item count, followed by the descriptors.
                byte[] b = Get(Cat(new byte[] { 0xC0, 3, Iid }, Hex(meterCmd)), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                if (b == null) return null;
                List<byte> o = new List<byte>();
                int p = 0;
                // Each result is 00 and one Data element, or a non-zero choice and one DAR byte;
                // 02 00 09 01 AA 01 04 becomes 02 09 01 AA 00.
                int n = Len(b, ref p);
                o.AddRange(Ber(n));
                for (int i = 0; i < n; i++)
                {
                    if (b[p] != 0)
                    {
                        o.Add(0);
                        p += 2;
                        continue;
                    }
                    // Skip finds where the Data element ends, nested elements included.
                    int e = Skip(b, p + 1);
                    o.AddRange(Sub(b, p + 1, e - p - 1));
                    p = e;
                }
                return o.ToArray();
            }
            catch (Exception ex)
            {
                errFlag = ex.Message;
                return null;
            }
        }

        public byte[] ReadWithList_HLS(string pwd, byte[] key, string meterCmd, bool flag, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            return ReadWithList(pwd, key, meterCmd, flag, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
        }

        /// <summary>
        /// Reads a profile buffer one piece per call: readNextBlock false sends the GET, true goes on with
        /// the next blocks. Each piece holds whole entries only (the first one starts with the array
        /// header); haveBlock stays true while more is to come.
        /// </summary>
        public byte[] ReadProfileData(string pwd, byte[] key, string meterCmd, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs, ref bool haveBlock, bool readNextBlock)
        {
            try
            {
                errFlag = "";
                haveBlock = false;
                byte[] r;
                if (!readNextBlock)
                {
                    if (!Link(pwd, key, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs)) return null;
                    // A new read throws away any earlier piece state.
                    pend = new byte[0];
                    headerDone = false;
                    lastBlock = false;
                    r = Request(Cat(new byte[] { 0xC0, 1, Iid }, Hex(meterCmd)), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                    if (r == null) return null;
                    // A normal reply (type 1) delivers the whole buffer at once: from r[4] when
                    // r[3] is 00, otherwise r[4] is the DAR; haveBlock stays false.
                    if (r[0] != 0xC4 || r[1] == 1)
                    {
                        if (r[0] == 0xC4 && r[3] == 0) return Sub(r, 4);
                        errFlag = r[0] == 0xC4 ? Dar(r[4]) : "UnexpectedReply";
                        return null;
                    }
                }
                else
                    r = null;
                while (true)
                {
                    if (r != null)
                    {
                        if (r[0] != 0xC4 || r[1] != 2 || r[8] != 0)
                        {
                            errFlag = r[0] == 0xC4 && r[1] == 2 ? Dar(r[9]) : "UnexpectedReply";
                            return null;
                        }
                        // Only block replies with raw data reach here; anything else ends the read
                        // with an error.
                        lastBlock = r[3] != 0;
                        blockNo = (uint)(r[4] << 24 | r[5] << 16 | r[6] << 8 | r[7]);
                        int p = 9;
                        int n = Len(r, ref p);
                        pend = Cat(pend, Sub(r, p, n));
                    }
                    // The first time, start jumps past the array tag and the BER count so Skip
                    // walks whole entries, yet the output still begins at 0 and keeps the header.
                    int start = 0, e;
                    if (!headerDone && pend.Length > 1)
                    {
                        start = 1;
                        Len(pend, ref start);
                    }
                    // end moves over each complete element and stops at a partial one: a header,
                    // two 20-byte entries and 7 bytes of a third give end = start + 40, and the 7
                    // bytes stay in pend.
                    int end = start;
                    while ((headerDone || pend.Length > 1) && end < pend.Length && (e = Skip(pend, end)) > 0) end = e;
                    // Returns once at least one whole entry is ready, or on the last block even
                    // when nothing is left; otherwise it fetches the next block and tries again.
                    if (end > start || lastBlock)
                    {
                        byte[] o = Sub(pend, 0, end);
                        pend = Sub(pend, end);
                        headerDone = true;
                        haveBlock = !lastBlock;
                        return o;
                    }
                    // Asks for the block after blockNo by sending the last block number received.
                    r = Request(Cat(new byte[] { 0xC0, 2, Iid }, Be((int)blockNo)), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                    if (r == null) return null;
                }
            }
            catch (Exception ex)
            {
                errFlag = ex.Message;
                return null;
            }
        }

        public byte[] ReadProfileData_HLS(string pwd, byte[] key, string meterCmd, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs, ref bool haveBlock, bool readNextBlock)
        {
            return ReadProfileData(pwd, key, meterCmd, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs, ref haveBlock, readNextBlock);
        }

        /// <summary>Sends a SET (C1) or ACTION (C3) request; true when every result byte after "type invoke-id" of the reply is 00.</summary>
        private bool Confirm(string pwd, byte[] key, byte service, byte kind, string hex, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs, out byte[] r)
        {
            r = null;
            try
            {
                errFlag = "";
                if (!Link(pwd, key, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs)) return false;
                r = Request(Cat(new byte[] { service, kind, Iid }, Hex(hex)), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                if (r == null) return false;
                // The reply tag is the request tag plus 4: C1 to C5 and C3 to C7.
                if (r[0] != service + 4)
                {
                    errFlag = "UnexpectedReply";
                    return false;
                }
                // Normal replies have their result at r[3]; set-with-list replies (type 5) have a
                // BER count and then one result byte per item; ACTION return parameters after r[3]
                // stay in r for the caller.
                int p = 3, n = 1;
                if (r[1] == 5) n = Len(r, ref p);
                for (int i = 0; i < n; i++)
                    if (r[p + i] != 0)
                    {
                        errFlag = Dar(r[p + i]);
                        return false;
                    }
                return true;
            }
            catch (Exception ex)
            {
                errFlag = ex.Message;
                return false;
            }
        }

        public bool Write(string pwd, byte[] key, string meterCmd, bool flag, string writeData, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            // SET-request-normal: the descriptor hex and the data hex are sent back to back.
            return Confirm(pwd, key, 0xC1, 1, meterCmd + writeData, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs, out byte[] r);
        }

        /// <summary>SET with data blocks: each item is the raw data of one block of the value.</summary>
        public bool Write(string pwd, byte[] key, string meterCmd, bool flag, string[] writeData, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            try
            {
                errFlag = "";
                if (!Link(pwd, key, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs)) return false;
                for (int i = 0; i < writeData.Length; i++)
                {
                    byte[] raw = Hex(writeData[i]);
                    // The first block is C1 02 with the descriptor, later ones C1 03 without it;
                    // each carries the last-block flag, a 4-byte block number from 1, a BER length
                    // and the raw bytes, so three items become blocks 1, 2 and 3 with flags 0, 0
                    // and 1.
                    byte[] head = i == 0 ? Cat(new byte[] { 0xC1, 2, Iid }, Hex(meterCmd)) : new byte[] { 0xC1, 3, Iid };
                    bool last = i == writeData.Length - 1;
                    byte[] req = Cat(head, new byte[] { (byte)(last ? 1 : 0) }, Be(i + 1), Ber(raw.Length), raw);
                    byte[] r = Request(req, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
                    if (r == null) return false;
                    // Non-last blocks must be acknowledged with C5 02, and the last with C5 03 and
                    // result 00 at r[3]; the acknowledged block number is not compared.
                    if (r[0] != 0xC5 || r[1] != (last ? 3 : 2) || last && r[3] != 0)
                    {
                        errFlag = r[0] == 0xC5 && r[1] == 3 ? Dar(r[3]) : "UnexpectedReply";
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                errFlag = ex.Message;
                return false;
            }
        }

        public bool Write_HLS(string pwd, byte[] key, string meterCmd, bool flag, string writeData, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            return Write(pwd, key, meterCmd, flag, writeData, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
        }

        public bool Write_HLS(string pwd, byte[] key, string meterCmd, bool flag, string[] writeData, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            return Write(pwd, key, meterCmd, flag, writeData, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
        }

        /// <summary>SET-with-list: meterCmd is the count and the descriptors, writeData the values (joined or '@'-separated).</summary>
        public bool WriteWithList(string pwd, byte[] key, string meterCmd, bool flag, string writeData, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            // The count is meterCmd's first byte (two hex characters) and is written again before
            // the values, so "02" and two descriptors become "02" + descriptors + "02" + values,
            // with '@' removed.
            return Confirm(pwd, key, 0xC1, 4, meterCmd + meterCmd.Substring(0, 2) + writeData.Replace("@", ""), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs, out byte[] r);
        }

        public bool Action(string pwd, byte[] key, string meterCmd, bool flag, string data, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            // Parameter flag 00 when data is empty, otherwise 01 followed by the data.
            return Confirm(pwd, key, 0xC3, 1, meterCmd + (data == "" ? "00" : "01" + data), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs, out byte[] r);
        }

        public bool Action_HLS(string pwd, byte[] key, string meterCmd, bool flag, string data, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            return Action(pwd, key, meterCmd, flag, data, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
        }

        /// <summary>ACTION; returns the hex of the return parameters' Data, or "" on failure.</summary>
        public string Action_STS(string pwd, byte[] key, string meterCmd, bool flag, string data, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            // The first 18 hex characters are 9 bytes: class id 2, instance 6 and method 1; the
            // rest of meterCmd is dropped. r[3] is checked by Confirm, and r[4] 01 and r[5] 00
            // pick the Data from r[6].
            if (!Confirm(pwd, key, 0xC3, 1, meterCmd.Substring(0, 18) + (data == "" ? "00" : "01" + data), ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs, out byte[] r))
                return "";
            return r.Length > 6 && r[4] == 1 && r[5] == 0 ? Hex(Sub(r, 6)) : "";
        }

        /// <summary>image_block_transfer: meterCmd already ends in the parameter flag 01, data is the block structure.</summary>
        public bool ActionUpgrade(string pwd, byte[] key, string meterCmd, bool flag, string data, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            // data is appended with no flag, since meterCmd already ends with it.
            return Confirm(pwd, key, 0xC3, 1, meterCmd + data, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs, out byte[] r);
        }

        public bool ActionUpgrade_HLS(string pwd, byte[] key, string meterCmd, bool flag, string data, ref string errFlag, ref string frameData, ref bool sendNrec, int sleepMs, int waitMs)
        {
            return ActionUpgrade(pwd, key, meterCmd, flag, data, ref errFlag, ref frameData, ref sendNrec, sleepMs, waitMs);
        }
        #endregion

        #region A-XDR and bytes
        /// <summary>
        /// Codes without a case, for example 250, give "Other reason!".
        /// </summary>
        private static string Dar(int d)
        {
            switch (d)
            {
                case 1: return "Hardware fault!";
                case 2: return "Temporary failure!";
                case 3: return "Read write denied!";
                case 4: return "Object undefined!";
                case 9: return "Object class inconsistent!";
                case 11: return "Object unavailable!";
                case 12: return "Type unmatched!";
                case 13: return "Scope of access violated!";
                case 14: return "Data block unavailable!";
                case 15: return "Long get aborted!";
                case 16: return "No long get in progress!";
                case 17: return "Long set aborted!";
                case 18: return "No long set in progress!";
                case 19: return "Data block number invalid!";
                default: return "Other reason!";
            }
        }

        // sizes of the fixed-length A-XDR types, by tag
        private static readonly int[] Fixed = { 0, 0, 0, 1, 0, 4, 4, 0, 0, 0, 0, 0, 0, 1, 0, 1, 2, 1, 2, 0, 8, 8, 1, 4, 8, 12, 5, 4 };

        /// <summary>End of the A-XDR element at p, or -1 when it is not all there.</summary>
        private static int Skip(byte[] b, int p)
        {
            // Past the end means the element is not all there.
            if (p >= b.Length) return -1;
            byte t = b[p++];
            // Tags beyond the table count as zero-length.
            int n = t < Fixed.Length ? Fixed[t] : 0;
            // Tags 1 and 2 carry a count of nested elements, each walked recursively; tag 4
            // carries a length in bits rounded up to bytes, 12 bits giving 2; tags 9, 10 and 12
            // carry byte lengths.
            if (t == 1 || t == 2 || t == 4 || t == 9 || t == 10 || t == 12)
            {
                if ((n = Len(b, ref p)) < 0) return -1;
                if (t == 4) n = (n + 7) / 8;
                if (t <= 2)
                {
                    for (int i = 0; i < n; i++)
                        if ((p = Skip(b, p)) < 0) return -1;
                    return p;
                }
            }
            // -1 when the value would run past the end of b.
            return p + n <= b.Length ? p + n : -1;
        }

        /// <summary>Reads a BER length at p and moves past it; -1 when it is not all there.</summary>
        private static int Len(byte[] b, ref int p)
        {
            if (p >= b.Length) return -1;
            // 82 01 2C gives 300 and moves p by 3; a lone 0x80 gives a length of 0.
            int n = b[p++];
            if (n < 0x80) return n;
            int k = n & 0x7F;
            if (p + k > b.Length) return -1;
            for (n = 0; k > 0; k--) n = n << 8 | b[p++];
            return n;
        }

        private static byte[] Ber(int n)
        {
            // 200 gives 81 C8 and 300 gives 82 01 2C; three bytes at most.
            return n < 0x80 ? new byte[] { (byte)n } : n < 0x100 ? new byte[] { 0x81, (byte)n } : new byte[] { 0x82, (byte)(n >> 8), (byte)n };
        }

        private static byte[] Be(int n)
        {
            // Big-endian, so Be(258) is 00 00 01 02; used for invocation counters and block
            // numbers.
            return new byte[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n };
        }

        private static byte[] Hex(string s)
        {
            // Spaces are ignored and null counts as empty; an odd trailing digit is dropped, and
            // non-hex characters make Convert.ToByte throw.
            s = (s ?? "").Replace(" ", "");
            byte[] b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
            return b;
        }

        private static string Hex(byte[] b)
        {
            // Uppercase with no separators; address and authentication checks compare these
            // strings.
            return BitConverter.ToString(b).Replace("-", "");
        }

        private static byte[] Sub(byte[] b, int p, int n = -1)
        {
            // With n left out, copies from p to the end.
            byte[] o = new byte[n < 0 ? b.Length - p : n];
            Array.Copy(b, p, o, 0, o.Length);
            return o;
        }

        private static byte[] Cat(params byte[][] parts)
        {
            List<byte> l = new List<byte>();
            foreach (byte[] p in parts) l.AddRange(p);
            return l.ToArray();
        }
        #endregion
    }
}
