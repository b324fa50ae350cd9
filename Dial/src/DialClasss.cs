/*
 * Drives a dial-up modem over a serial port using AT commands. OpenCom configures and opens a
 * single shared SerialPort, ATE0 and ATX1 set up the modem, DialUp places a call and HangUp ends
 * it. Every method works on the one myPort field, so OpenCom must return true before any command
 * method is used, and CloseCom releases the port. ATE0, ATX1 and HangUp send a command, sleep for
 * the caller's overtime in milliseconds, then read whatever has arrived and look for "OK". DialUp
 * instead polls through ReceiveBytes until the reply stops and looks for "CONNECT".
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace Dial
{
    public class DialClasss
    {
        /// <summary>
        /// CtrBit is split on ';' into data bits, stop bits and parity, in that order. For example,
        /// "8;1;N" gives 8 data bits, one stop bit and no parity. Stop-bit or parity text that
        /// matches no case leaves the port's current setting. Any exception, such as fewer than
        /// three fields, bad data bits or a failed Open, is caught and returns false.
        /// </summary>
        public bool OpenCom(string PortName,int BaudRate,string CtrBit)
        {
            try
            {
                myPort.PortName = PortName;
                myPort.BaudRate =BaudRate;
                string[] param = CtrBit.Split(';');
                myPort.DataBits = Convert.ToByte(param[0]);
                switch (param[1])
                {
                    case "1":
                        myPort.StopBits=System.IO.Ports.StopBits.One;
                        break;
                    case "1.5":
                        myPort.StopBits=System.IO.Ports.StopBits.OnePointFive;
                        break;
                    case "2":
                        myPort.StopBits=System.IO.Ports.StopBits.Two;
                        break;
                    case " ":
                        myPort.StopBits=System.IO.Ports.StopBits.None;
                        break;
                }
                switch (param[2])
                {
                    case "N":
                        myPort.Parity=Parity.None;
                        break;
                    case "O":
                        myPort.Parity=Parity.Odd;
                        break;
                    case "E":
                        myPort.Parity=Parity.Even;
                        break;
                    case "M":
                        myPort.Parity=Parity.Mark;
                        break;
                    case "S":
                        myPort.Parity=Parity.Space;
                        break;
                }
                myPort.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void CloseCom()
        {
            if (myPort.IsOpen) myPort.Close();
        }

        /// <summary>
        /// If the ATE0 reply has no "OK", the method returns false without sending the other
        /// commands. Otherwise each later command is followed by a sleep and a read that throws the
        /// reply away, so the result depends only on the ATE0 reply. AT&amp;W is sent last, after
        /// the settings it stores.
        /// </summary>
        public bool ATE0(int overtime)
        {
            bool bValue = false;
            myPort.Write("ATE0\r");
            System.Threading.Thread.Sleep(overtime);
            char[] buf = new char[20];
            // count is read once and reused, so CharToString converts exactly the characters just
            // read and not leftover slots in buf.
            int count = myPort.BytesToRead;
            myPort.Read(buf, 0, count);
            string str = CharToString(buf, count);
            if (str.IndexOf("OK") > -1) bValue = true;
            else bValue = false;
            if (!bValue) return false;
            else
            {
                myPort.Write("AT&D0\r");
                System.Threading.Thread.Sleep(overtime);
                myPort.Read(buf, 0, myPort.BytesToRead);
                myPort.Write("AT\\Q\r");
                System.Threading.Thread.Sleep(overtime);
                myPort.Read(buf, 0, myPort.BytesToRead);
                myPort.Write("AT+CR=1\r");
                System.Threading.Thread.Sleep(overtime);
                myPort.Read(buf, 0, myPort.BytesToRead);
                myPort.Write("AT+CRC=1\r");
                System.Threading.Thread.Sleep(overtime);
                myPort.Read(buf, 0, myPort.BytesToRead);
                myPort.Write("AT&W\r");
                System.Threading.Thread.Sleep(overtime);
                myPort.Read(buf, 0, myPort.BytesToRead);
                return bValue;
            }
        }

        /// <summary>
        /// Sends one command and reports whether its reply, read after the overtime sleep, contains
        /// "OK".
        /// </summary>
        public bool ATX1(int overtime)
        {
            bool bValue = false;
            myPort.Write("ATX1\r");
            System.Threading.Thread.Sleep(overtime);
            char[] buf = new char[120];
            int count = myPort.BytesToRead;
            myPort.Read(buf, 0, count);
            string str = CharToString(buf, count);
            if (str.IndexOf("OK") > -1) bValue = true;
            else bValue = false;

            return bValue;
        }

        /// <summary>
        /// Makes up to three attempts and stops at the first reply containing "CONNECT". An attempt
        /// with no reply within overtime (ReceiveBytes returns null) is skipped and the next
        /// attempt starts. ReceiveBytes polls every 300 ms.
        /// </summary>
        public bool DialUp(int overtime,string PhoneNumber)
        {
            bool bValue = false;
            for (int i = 0; i < 3; i++)
            {
                myPort.Write("ATDT" + PhoneNumber + "\r");
                byte[] buf = ReceiveBytes(300, overtime);
                if (buf == null)
                {
                    continue;
                }
                // Each byte is widened to a char of the same value, so the reply is searched byte
                // for byte.
                char[] ch = new char[buf.Length];
                for (int j = 0; j < buf.Length; j++)
                {
                    ch[j] = (char)(buf[j]);
                }
                string str = CharToString(ch,ch.Length);
                if (str.IndexOf("CONNECT") > -1) bValue = true;
                else bValue = false;
                if (bValue)
                {
                    break;
                }
            }
            return bValue;
        }

        public bool HangUp(int overtime)
        {
            bool bValue = false;
            // "+++" is sent with no carriage return. The sleep gives the modem time to answer
            // before the reply is read.
            myPort.Write("+++");
            System.Threading.Thread.Sleep(overtime);
            char[] buf = new char[20];
            int count = myPort.BytesToRead;
            myPort.Read(buf, 0, count);
            string str = CharToString(buf, count);
            if (str.IndexOf("OK") > -1) bValue = true;
            else bValue = false;
            // The result of the "+++" check is overwritten here, so only the ATH reply decides the
            // return value.
            myPort.Write("ATH\r");
            System.Threading.Thread.Sleep(overtime);
            count = myPort.BytesToRead;
            myPort.Read(buf, 0, count);
            str = CharToString(buf, count);
            if (str.IndexOf("OK") > -1) bValue = true;
            else bValue = false;

            return bValue;
        }

        /// <summary>
        /// Polls every sleeptime ms. While nothing has arrived, it gives up once overtime ms have
        /// passed and returns null. Once data has arrived, any non-empty poll resets breakflag. The
        /// loop ends on the third empty poll in a row (breakflag is 0, 1, then 2), so with
        /// sleeptime 300 this means about 900 ms of silence.
        /// </summary>
        private byte[] ReceiveBytes(int sleeptime, int overtime)
        {
            DateTime startTime = DateTime.Now;
            int span = 0;
            int totalcount = 0;
            int breakflag = 0;
            string recStr = "";

            while (true)
            {
                System.Threading.Thread.Sleep(sleeptime);
                int count = 0;
                byte[] buffer = new byte[400];
                count = myPort.BytesToRead;
                if (count > 0) myPort.Read(buffer, 0, count);
                if (count == 0)
                {
                    if (totalcount == 0)
                    {
                        span = (int)DateTime.Now.Subtract(startTime).TotalMilliseconds;
                        if (span >= overtime)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (breakflag++ >= 2)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Each byte is stored as two hex digits and parsed back at the end. For
                        // example, 0x43 becomes "43", which is read back from offset i*2.
                        recStr += buffer[i].ToString("X2");
                    }
                    totalcount += count;
                    startTime = DateTime.Now;
                    breakflag = 0;
                }
            }
            if (totalcount == 0)
                return null;
            byte[] msg = new byte[totalcount];
            for (int i = 0; i < totalcount; i++)
            {
                msg[i] = Convert.ToByte(recStr.Substring(i * 2, 2), 16);
            }
            return msg;
        }

        /// <summary>
        /// Builds a string from the first len chars, so len must not exceed buf.Length.
        /// </summary>
        private string CharToString(char[] buf, int len)
        {
            string str = "";
            for (int i = 0; i < len; i++)
                str += buf[i].ToString();
            return str;
        }

        /// <summary>
        /// Created unconfigured. OpenCom sets its name, speed and framing before opening it.
        /// </summary>
        private SerialPort myPort = new SerialPort();
    }
}
