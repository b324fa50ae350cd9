using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ESMCS.Tests
{
    // Protocol.Protocol against the meter stand-in (stubs/meter): serial line [COM] COM of sys.cfg,
    // TCP 127.0.0.1:4059. Each test writes the settings it needs into sys.cfg, which is put back after.
    [Collection("sys.cfg")]
    public class ProtocolTests : IDisposable
    {
        /// <summary>
        /// These two read commands are used by several tests, and their replies are asserted below.
        /// </summary>
        const string SerialNo = "00010000600100FF0200", Energy = "00030100010800FF0200";
        IDisposable settings;
        Protocol.Protocol p;

        public void Dispose()
        {
            // p stays null in DialsAndHangsUp, which never calls Connect, so the meter reset is
            // skipped there.
            if (p != null)
            {
                p.ResetMeter();
                p.CloseCom();
            }
            if (settings != null) settings.Dispose();
        }

        // Writes [Config] name/value pairs, then shakes hands as the forms do.
        bool Connect(string password, params string[] config)
        {
            // Each even position is a key and gets "Config" put before it, so ("EncryptKind",
            // "LLS") becomes ("Config", "EncryptKind", "LLS"). An unpaired last key becomes only
            // two items, and Settings ignores it.
            settings = FormDriver.Settings(config.SelectMany((v, i) => i % 2 == 0 ? new[] { "Config", v } : new[] { v }).ToArray());
            p = new Protocol.Protocol(3) { Password = password, SleeppingTime = 0, WaittingTime = 2000 };
            string err = "";
            return p.ShakingHand(ref err);
        }

        string Read(string cmd)
        {
            p.MeterCmd = cmd;
            return p.Read();
        }

        [Theory]
        [InlineData("NLS", "16")]
        [InlineData("LLS", "17")]
        [InlineData("HLS_Old", "17")]
        [InlineData("HLS", "17")]
        public void HandshakeAndReadOverSerialAreLogged(string level, string client)
        {
            // The day's log file is deleted first, so the frames found below come from this
            // handshake.
            string log = AppDomain.CurrentDomain.BaseDirectory + "Comlog/" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            if (File.Exists(log)) File.Delete(log);
            // The same keys are written for all four levels, and only the client address differs:
            // 16 for NLS and 17 for the others.
            Assert.True(Connect("00000000", "EncryptKind", level, "PriAddr", client, "SystemTitle", "4D4D4D0000BC614E",
                "AK", "D0D1D2D3D4D5D6D7D8D9DADBDCDDDEDF", "EK", "000102030405060708090A0B0C0D0E0F"), p.ReturnErrorInfo);
            Assert.Equal("09083132333435363738", Read(SerialNo));
            string text = File.ReadAllText(log);
            // Both sent (S:) and received (R:) frames are logged, each starting with 7EA0.
            Assert.Contains("]S: 7EA0", text);
            Assert.Contains("]R: 7EA0", text);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.False(Connect("12345678", "EncryptKind", "LLS"));
            Assert.Equal("AuthenticationFailure", p.ReturnErrorInfo);
        }

        [Theory]
        [InlineData("HDLC", "1")]
        [InlineData("TCP", "1")]
        [InlineData("TCP", "0")]
        public void ReadOverTcp(string remote, string modemMode)
        {
            // The meter password is empty here, and RemoteComPassword is written instead.
            Assert.True(Connect("", "TCPIP", "true", "RemoteProtocol", remote, "ModemMode", modemMode,
                "RemoteComPassword", "00000000", "EncryptKind", "LLS"), p.ReturnErrorInfo);
            // ReturnErrorInfo is appended so that a failed read shows its error in the assertion
            // message. A successful read must leave it empty.
            Assert.Equal("06000187A0", Read(Energy) + p.ReturnErrorInfo);
        }

        [Fact]
        public void WriteReadsBackAndActionResets()
        {
            Assert.True(Connect("00000000", "EncryptKind", "LLS"), p.ReturnErrorInfo);
            p.MeterCmd = "00010000600A01FF0200";
            p.WriteData = "1105";
            // WriteOrAction 1 writes the value, and 2 invokes the method with WriteData as its
            // parameter. After the reset action, the register reads back as zero.
            p.WriteOrAction = 1;
            Assert.True(p.Write(), p.ReturnErrorInfo);
            Assert.Equal("1105", Read("00010000600A01FF0200"));
            p.MeterCmd = "00040100010600FF0100";
            p.WriteData = "0F00";
            p.WriteOrAction = 2;
            Assert.True(p.Write(), p.ReturnErrorInfo);
            Assert.Equal("0600000000", Read("00040100010600FF0200"));
        }

        [Fact]
        public void ReadWithListAndUnknownObject()
        {
            Assert.True(Connect("00000000", "EncryptKind", "LLS"), p.ReturnErrorInfo);
            // The leading 02 is the number of commands that follow. The reply likewise starts with
            // 02 and gives both replies in the same order.
            p.MeterCmd = "02" + Energy + SerialNo;
            Assert.Equal("0206000187A009083132333435363738", p.ReadWithList());
            // An unknown object yields an empty reply, with the reason left in ReturnErrorInfo.
            Assert.Equal("", Read("00010000600163FF0200"));
            Assert.Equal("Object undefined!", p.ReturnErrorInfo);
        }

        [Fact]
        public void ProfileByDateRangeComesInWholeRecords()
        {
            Assert.True(Connect("00000000", "EncryptKind", "LLS"), p.ReturnErrorInfo);
            // 2026-12-01 00:00 to 20:00 of the hourly profile, restricted by the clock column
            p.MeterCmd = "00070100630100FF0201010204020412000809060000010000FF0F02120000"
                + "090C07EA0C01020000" + "0000000000" + "090C07EA0C01021400" + "0000000000" + "0100";
            bool more = false;
            string all = "";
            int chunks = 0;
            do
            {
                // The second argument is false only for the first block. The first block opens
                // with the array header 01 15 (21 entries), and later blocks start directly with a
                // 0203 record.
                string chunk = p.ReadLoadProfile(ref more, chunks > 0);
                Assert.True(chunk.StartsWith(chunks == 0 ? "01150203" : "0203"), chunk + p.ReturnErrorInfo);
                all += chunk;
                chunks++;
            } while (more);
            Assert.True(chunks > 1);
            // The 4 characters of the array header plus 21 hourly records (00:00 to 20:00
            // inclusive) of 46 hex characters, or 23 bytes, each.
            Assert.Equal(4 + 21 * 46, all.Length);
            // The last record is the one stamped 0x14 = 20:00, so the range end is included.
            Assert.EndsWith("090C07EA0C010214000000000000060001A0E01100", all);
        }

        [Fact]
        public void DialsAndHangsUp()
        {
            Dial.DialClasss modem = new Dial.DialClasss();
            // The port name is read from [COM] COM in the same sys.cfg that Protocol uses.
            Assert.True(modem.OpenCom(new IniFiles.IniFiles { IniFileName = FormDriver.Cfg }.ReadStrValue("COM", "COM", ""), 9600, "8;1;N"));
            try
            {
                Assert.True(modem.ATE0(200));
                Assert.True(modem.ATX1(200));
                Assert.True(modem.DialUp(1000, "5551234"));
                Assert.True(modem.HangUp(300));
            }
            finally
            {
                // The port is closed in finally, so a failed AT step does not leave it open for
                // later tests.
                modem.CloseCom();
            }
        }
    }
}
