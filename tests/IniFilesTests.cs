/*
 * IniFiles round trips through a fresh temporary file per test, whose path is given with
 * backslashes.
 */
using System.IO;
using Xunit;

namespace ESMCS.Tests
{
    public class IniFilesTests
    {
        private readonly IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = Path.GetTempFileName().Replace("/", "\\") };

        [Fact]
        public void WrittenValueReadsBack()
        {
            ini.WriteStrValue("Config", "MeterNo", "12345678");
            ini.WriteStrValue("COM", "BaudRate", "9600");
            // The section and key are written in one letter case and found in another, so lookups
            // ignore case.
            Assert.Equal("12345678", ini.ReadStrValue("config", "meterno", ""));
            Assert.Equal("9600", ini.ReadStrValue("COM", "BaudRate", ""));
        }

        [Fact]
        public void MissingKeyGivesTheDefault()
        {
            ini.WriteStrValue("Config", "MeterNo", "1");
            Assert.Equal("x", ini.ReadStrValue("Config", "Remark", "x"));
        }

        [Fact]
        public void UnicodeReadKeepsChinese()
        {
            ini.WriteStrValue("语言", "标题", "电能表");
            // Both the Unicode read and the plain read return the Chinese value unchanged.
            Assert.Equal("电能表", ini.ReadStrValue_Unicode("语言", "标题", ""));
            Assert.Equal("电能表", ini.ReadStrValue("语言", "标题", ""));
        }
    }
}
