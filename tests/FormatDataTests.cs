/*
 * Round-trip tests for FormatData, which converts between DLMS-encoded hex replies and the text
 * the forms show, plus the CfgFile writer and the CRC routine. Each case feeds in one hex or text
 * string and compares the exact result, so the expected strings below define the format the forms
 * depend on.
 */
using System.Collections;
using System.IO;
using System.Text;
using ELVERIX;
using Xunit;

namespace ESMCS.Tests
{
    public class FormatDataTests
    {
        private readonly FormatData format = new FormatData();

        // A reply decodes to the text a form shows, and packing that text by its DataType gives the
        // reply again.
        [Theory]
        [InlineData("0600000384", "900", 6)]
        [InlineData("10FFC4", "-60", 16)]
        [InlineData("0301", "1", 3)]
        [InlineData("0906A1B2C3D4E5F6", "A1B2C3D4E5F6", 9)]
        [InlineData("040AFF80", "0AFF80", 4)]
        [InlineData("19FFFFFFFFFF081E0000000000", "FFFFFFFFFF081E0000000000", 25)]
        public void SimpleTypesDecodeAndPackBack(string reply, string text, int dataType)
        {
            // The first reply byte is the same type later given to the packer. "0600000384" is
            // type 6 with the four value bytes 0x384 = 900, and "10FFC4" is type 0x10 = 16 with
            // 0xFFC4 read as signed, giving -60. For an octet string (9), the length byte 06 is
            // dropped from the text.
            Assert.Equal(text, format.GetDetailData_DLMS(reply));
            Assert.Equal(reply, format.PackDlmsFormatData(text, dataType));
        }

        [Fact]
        public void ContainersJoinStructuresWithSemicolonAndArraysWithAmpersand()
        {
            // An array (01) of 02 structures with 04 elements each: elements inside a structure
            // are joined by ";", and array elements by "&". An unsigned value 12 0008 shows as 8.
            Assert.Equal("8;0000010000FF;2;0&3;0000600A02FF;2;0",
                format.GetDetailData_DLMS("0102020412000809060000010000FF0F02120000020412000309060000600A02FF0F02120000"));
            // Two values placed back to back with no container header are also joined by "&".
            Assert.Equal("50&0", format.GetDetailData_DLMS("0600000032" + "0600000000"));
            // When packing, "&" separates array elements and "," separates structure elements. The
            // container gets its type and an element count, as in 01 02 and 02 02.
            Assert.Equal("010206000000320600000000", format.PackDlmsFormatData("0600000032&0600000000", 1));
            Assert.Equal("0202090131110A", format.PackDlmsFormatData("090131,110A", 2));
            Assert.Equal("0100", format.PackDlmsFormatData("00", 1));
            // 400 hex characters are 200 bytes, which is 0xC8. A length above 127 is written as 81
            // followed by one length byte.
            Assert.Equal("0981C8" + new string('A', 400), format.PackDlmsFormatData(new string('A', 400), 9));
        }

        [Fact]
        public void ReadWithListRepliesAndRawSplits()
        {
            // Each result of the list is joined by ";". The closing 00 result adds nothing after
            // the separator, so the text ends in ";".
            Assert.Equal("1;", format.GetDetailData_DLMS("99" + "02" + "0600000001" + "00"));
            // Each structure here becomes "-1;30" or "0;27", with 0xFF signed giving -1 and 0x1E
            // giving 30. The two structures are joined by "&" and the results by ";", so the two
            // separators run together in this text.
            Assert.Equal("-1;30&0;27", format.GetDetailData_DLMS("98" + "02" + "02020FFF161E" + "02020F00161B"));
            Assert.Equal("", format.GetDetailData_DLMS("99"));
            // These three splitters do not decode the values: they cut the hex into top-level
            // pieces and keep each piece raw.
            Assert.Equal("02020FFF161E;02020F00161B", format.GetDetailData_DLMS_Only02("02020FFF161E02020F00161B"));
            Assert.Equal("0600000001,0202090131090132,110A", format.GetDetailData_DLMS_Special("0203" + "0600000001" + "0202090131090132" + "110A"));
            Assert.Equal("0600000001;02020FFF161E", format.GetDetailData_DLMS_New("02020600000001" + "02020FFF161E"));
        }

        [Fact]
        public void DateTimeObisAndText()
        {
            // Year 07E8 = 2024, month 03, day 0x19 = 25, then the weekday byte 01 is not shown.
            // The time follows as 08, 0x1E = 30 and 00.
            Assert.Equal("25/03/2024 08:30:00", format.FormatDateTime("07E8031901081E00FF800000", true, false));
            // Each decimal part becomes one hex byte, so 94 becomes 5E.
            Assert.Equal("01005E0708FF", format.OBISToString("1.0.94.7.8.255"));
            Assert.Equal("3132333435", format.AscToStrHex("12345"));
            // The trailing 00 byte does not appear in the text.
            Assert.Equal("12345", format.StrHexToAsc("313233343500"));
        }

        [Fact]
        public void ScalerUnitAndAddresses()
        {
            // 0x3039 = 12345 is multiplied by 10^-1 and then followed by the unit.
            Assert.Equal("1234.5 Wh", format.GetDetailDataWithScalerAndUnit(0, "0600003039", -1, "Wh"));
            // With this first argument, the four value bytes are printed as dotted decimal instead
            // of as a scaled number.
            Assert.Equal("192.168.0.1", format.GetDetailDataWithScalerAndUnit(510013, "06C0A80001", 0, ""));
            Assert.Equal("Wh", format.GetDlmsUnit(30));
            Assert.Equal("", format.GetDlmsUnit(255));
        }

        [Fact]
        public void CfgFileAddsGroupsTheDownloadFormReads()
        {
            string file = Path.GetTempFileName();
            // Both saves write to one file, and the second save appends its group after the first
            // instead of replacing it.
            new CfgFile().Save(new ArrayList { "#RTC", "#*00080000010000FF0200*090C07E8031901081E00FF800000*Clock*1" }, file);
            new CfgFile().Save(new ArrayList { "#Limiter" }, file);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(new[] { "#RTC", "#*00080000010000FF0200*090C07E8031901081E00FF800000*Clock*1", "#Limiter" }, lines);
        }

        [Fact]
        public void CrcCheckValue()
        {
            // The caller passes the initial value 0xFFFF and complements the result itself, so
            // chksum_calculate does neither.
            ushort crc = new CalculateCRC().chksum_calculate(0xFFFF, Encoding.ASCII.GetBytes("123456789"), 9);
            Assert.Equal(0x906E, crc ^ 0xFFFF);
        }
    }
}
