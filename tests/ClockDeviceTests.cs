/*
 * Checks the model windows' settings forms against the meter's answers. Each test opens one form
 * by folder and menu key and sets its controls. It then calls the form's button handlers by name
 * through FormDriver. Finally it checks the controls, the window's log text, the meter's running
 * copy or an exported .set file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ELVERIX;
using Xunit;

namespace ESMCS.Tests
{
    // Clock, device information, transformer and temperature, demand periods and clear data: each
    // form opened from its model window's menu and driven through its own handlers against the
    // meter and SQL Server stand-ins.
    [Collection("sys.cfg")]
    public class ClockDeviceTests
    {
        /// <summary>
        /// Holds the window built by the last Open, so AllSucceeded and the log assertions read the
        /// same instance the form came from.
        /// </summary>
        ModelWindow window;

        Form Open(string folder, string key)
        {
            // The window type is found by name: folder MIMERO gives ELVERIX.MIMERO.Main_MIMERO. A
            // folder without such a type makes GetType return null, and CreateInstance then
            // throws.
            window = (ModelWindow)Activator.CreateInstance(typeof(ModelWindow).Assembly.GetType("ELVERIX." + folder + ".Main_" + folder));
            Form form = FormDriver.Open(window, key);
            // Each form starts with ckAll ticked; tests that want fewer items untick it
            // afterwards.
            Get<CheckBox>(form, "ckAll").Checked = true;
            return form;
        }

        static T Get<T>(Form form, string field)
        {
            return FormDriver.Get<T>(form, field);
        }

        // Every item the log names has its result, and none failed.
        void AllSucceeded()
        {
            // The log is saved to the temp folder under the window type's name before the
            // assertion runs, so a failing run still leaves it on disk.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "ClockDevice_" + window.GetType().Name + ".log"), window.LogText);
            // Each item line ends in six dots and its result. Six dots followed by Failure, a line
            // break or the end of the text mark an item that failed or got no result. For example,
            // "Handshake......Success" passes, but a log ending in "Handshake......" fails.
            Assert.DoesNotMatch(@"\.{6}(Failure|\n|$)", window.LogText);
        }

        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("CALLEVIA_4_RP")]
        [InlineData("FENBERIA")]
        [InlineData("MIMERO")]
        public void RtcWritesClockAndDaylightSavingAndReadsThemBack(string folder)
        {
            Form form = Open(folder, "RTC");
            // The form is read from the meter once before any custom value is set.
            FormDriver.Run(form, "btnReadMeter_Click");
            Get<RadioButton>(form, "rbCustom").Checked = true;
            Get<DateTimePicker>(form, "dtCustClock").Value = new DateTime(2030, 1, 2, 3, 4, 5);
            Get<NumericUpDown>(form, "numDeviation").Value = 30;
            Get<CheckBox>(form, "ckClockAdjustment").Checked = false;
            FormDriver.Run(form, "btnWriteMeter_Click");
            // Deviation is zeroed before the read-back, so the 30 asserted below can only have
            // come from the meter.
            Get<NumericUpDown>(form, "numDeviation").Value = 0;
            FormDriver.Run(form, "btnReadMeter_Click");
            Assert.Equal(2030, Get<DateTimePicker>(form, "dtCustClock").Value.Year);
            Assert.Equal(30, Get<NumericUpDown>(form, "numDeviation").Value);
            // A second write uses the system clock with clock adjustment ticked. AllSucceeded then
            // checks the items of all three runs in the log.
            Get<RadioButton>(form, "rbSystem").Checked = true;
            Get<CheckBox>(form, "ckClockAdjustment").Checked = true;
            FormDriver.Run(form, "btnWriteMeter_Click");
            AllSucceeded();
        }

        // Daylight saving enabled and written before any read, with the last Sunday of March and of
        // October chosen but no begin or end hour: each hour goes to the meter as FF, not specified.
        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("CALLEVIA_4_RP")]
        [InlineData("FENBERIA")]
        [InlineData("MIMERO")]
        public void DaylightSavingWithNoHourChosenSendsTheHourAsNotSpecified(string folder)
        {
            Form form = Open(folder, "RTC");
            Get<CheckBox>(form, "ckAll").Checked = false;
            Get<CheckBox>(form, "ckDaylightSaving").Checked = true;
            Get<ComboBox>(form, "cbEnable").SelectedIndex = 1;
            foreach (string end in new[] { "Begin", "End" })
            {
                Get<ComboBox>(form, "cb" + end + "Month").SelectedIndex = end == "Begin" ? 2 : 9;
                Get<ComboBox>(form, "cb" + end + "Day").SelectedIndex = 29;
                Get<ComboBox>(form, "cb" + end + "Week").SelectedIndex = 6;
            }
            FormDriver.Run(form, "btnWriteMeter_Click");
            AllSucceeded();
            // The meter's running copy lies three directories above the test output folder, under
            // stubs/meter/bin. The two lines asserted below must appear in it after the write.
            string run = File.ReadAllText(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/meter/bin/meter.run.txt")));
            Assert.Contains("8 0.0.1.0.0.255 5 090CFFFF03FE07FF000000800000", run);
            Assert.Contains("8 0.0.1.0.0.255 6 090CFFFF0AFE07FF000000800000", run);
        }

        // A setting written, overwritten in the form, read back; device information also shows the
        // meter's serial number (the transformer form writes all four ratios it reads).
        [Theory]
        [InlineData("CALLEVIA_4_RP", "DeviceInfo", "numDeviceAddress", 18, "txtSerialNumber", "12345678")]
        [InlineData("DORLERIO_1", "DeviceInfo", "numDeviceAddress", 18, "txtSerialNumber", "12345678")]
        [InlineData("ElveTro", "DeviceInfo", "numDeviceAddress", 18, "txtSerialNumber", "12345678")]
        [InlineData("GALLELIX", "DeviceInfo", "numDeviceAddress", 18, "txtSerialNumber", "12345678")]
        [InlineData("PRISAFEN", "DeviceInfo", "numDeviceAddress", 18, "txtSerialNumber", "12345678")]
        [InlineData("Spodes1P_40", "DeviceInfo", "numDeviceAddress", 18, "txtSerialNumber", "12345678")]
        [InlineData("CALLEVIA_4_RP", "Transformer", "numCurrent1", 200, null, null)]
        [InlineData("CALLEVIA_4_RP_V2", "Transformer", "numCurrent1", 200, null, null)]
        [InlineData("FENBERIA", "Transformer", "numCurrent1", 200, null, null)]
        [InlineData("GALLELIX", "Transformer", "numCurrent1", 200, null, null)]
        [InlineData("ZenleTo", "Transformer", "numCurrent1", 200, null, null)]
        public void WriteStoresTheSettingAndReadShowsItBack(string folder, string key, string field, int value, string shown, string text)
        {
            Form form = Open(folder, key);
            Get<NumericUpDown>(form, field).Value = value;
            FormDriver.Run(form, "btnWriteMeter_Click");
            // The field is set to its Minimum before the read, so the equality below proves the
            // value came back from the meter. For example, numCurrent1 written as 200 must read
            // back as 200, not its minimum.
            Get<NumericUpDown>(form, field).Value = Get<NumericUpDown>(form, field).Minimum;
            FormDriver.Run(form, "btnReadMeter_Click");
            Assert.Equal(value, Get<NumericUpDown>(form, field).Value);
            // Transformer rows pass null for shown and skip the text check.
            if (shown != null)
                Assert.Equal(text, Get<TextBox>(form, shown).Text);
            AllSucceeded();
        }

        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("CALLEVIA_4_RP")]
        public void PeriodOfDemandWritesPeriodsAndReadsThemBack(string folder)
        {
            Form form = Open(folder, "PeriodOfDemand");
            Get<ComboBox>(form, "cbPeriodOfDemand").Text = "1800";
            FormDriver.Run(form, "btnWriteMeter_Click");
            // The selection is cleared before the read, so the 1800 asserted below has to be
            // filled in again by the read.
            Get<ComboBox>(form, "cbPeriodOfDemand").SelectedIndex = -1;
            FormDriver.Run(form, "btnReadMeter_Click");
            Assert.Equal("1800", Get<ComboBox>(form, "cbPeriodOfDemand").Text);
            AllSucceeded();
        }

        [Fact]
        public void ClearDataResetsTheTickedItems()
        {
            Form form = Open("BELLAFEN", "ClearData");
            Get<CheckBox>(form, "ckAll").Checked = false;
            CheckedListBox list = Get<CheckedListBox>(form, "listClearItems");
            // Only items 17 and 18, counted from zero, are ticked. The log must then contain the
            // success line for the recent-events clear.
            list.SetItemChecked(17, true);
            list.SetItemChecked(18, true);
            FormDriver.Run(form, "btnWriteMeter_Click");
            AllSucceeded();
            Assert.Contains("Clear recent 100 events......Success", window.LogText);
        }

        [Theory]
        [InlineData("ALVOVIA", "RTC", 8)]
        [InlineData("CALLEVIA_4_RP", "RTC", 8)]
        [InlineData("FENBERIA", "RTC", 8)]
        [InlineData("MIMERO", "RTC", 8)]
        [InlineData("CALLEVIA_4_RP", "DeviceInfo", 5)]
        [InlineData("DORLERIO_1", "DeviceInfo", 5)]
        [InlineData("ElveTro", "DeviceInfo", 4)]
        [InlineData("GALLELIX", "DeviceInfo", 5)]
        [InlineData("PRISAFEN", "DeviceInfo", 2)]
        [InlineData("Spodes1P_40", "DeviceInfo", 2)]
        [InlineData("CALLEVIA_4_RP", "Transformer", 4)]
        [InlineData("CALLEVIA_4_RP_V2", "Transformer", 4)]
        [InlineData("FENBERIA", "Transformer", 4)]
        [InlineData("GALLELIX", "Transformer", 4)]
        [InlineData("ZenleTo", "Transformer", 4)]
        [InlineData("ALVOVIA", "PeriodOfDemand", 2)]
        [InlineData("CALLEVIA_4_RP", "PeriodOfDemand", 2)]
        [InlineData("BELLAFEN", "ClearData", 19)]
        public void ExportWritesTheTickedItemsToTheSetFile(string folder, string key, int items)
        {
            Form form = Open(folder, key);
            string file = Path.Combine(Path.GetTempPath(), folder + key + ".set");
            File.Delete(file);
            // Only the RTC form is read from the meter before its export.
            if (key == "RTC")
                FormDriver.Run(form, "btnReadMeter_Click");
            FormDriver.Run(form, "btnExportCfg_Click", file);
            // Each exported item is one line starting with #*, so items counts what the form
            // exports with ckAll ticked. For example, BELLAFEN ClearData gives 19.
            Assert.Equal(items, File.ReadAllLines(file).Count(l => l.StartsWith("#*")));
        }

        [Fact]
        public void NothingTickedReadsNothingAndAFailedHandshakeIsReported()
        {
            Form form = Open("ALVOVIA", "RTC");
            Get<CheckBox>(form, "ckAll").Checked = false;
            FormDriver.Run(form, "btnReadMeter_Click");
            // With ckAll unticked, the read logs nothing but the handshake, with a line break on
            // each side.
            Assert.Equal("\nHandshake......Success\n", window.LogText);
            // Inside the using block the Config Password setting is 11111111. Run is expected to
            // return exactly one element, and the log must then record the failed handshake.
            using (FormDriver.Settings("Config", "Password", "11111111"))
                Assert.Single(FormDriver.Run(form, "btnReadMeter_Click"));
            Assert.Contains("Handshake......Failure", window.LogText);
        }
    }
}
