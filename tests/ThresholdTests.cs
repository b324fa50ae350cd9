using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ELVERIX;
using Xunit;
using static ESMCS.Tests.FormDriver;

namespace ESMCS.Tests
{
    // Threshold value setting, limiter and register monitor forms, each as its model window opens
    // it, against the meter stand-in (stubs/meter/meter.txt) and the rows of ESMCS.sql.
    [Collection("sys.cfg")]
    public class ThresholdTests : IDisposable
    {
        readonly IDisposable fast = Settings("COM", "SleeppingTime", "0");

        public void Dispose()
        {
            fast.Dispose();
        }

        // Folder, menu key, a box the read fills, the meter's value for it, that item's meter command
        // and the start of its A-XDR value, and a box the write test changes.
        public static readonly TheoryData<string, string, string, decimal, string, string> Forms = new TheoryData<string, string, string, decimal, string, string>();
        static ThresholdTests()
        {
            foreach (string folder in new[] { "BELLAFEN", "CALLEVIA_4_RP", "CALLEVIA_4_RP_V2", "DORLERIO_1", "GALLELIX", "MIMERO", "ZenleTo" })
                Forms.Add(folder, "ThresholdValueSetting", "numThresholdForUnderVoltage", 198m, "000301000C1F00FF0200*124D58", "numClockTimeShiftLimit");
            foreach (string folder in new[] { "DORLERIO_1", "ZenleTo" })
                Forms.Add(folder, "Limiter", "numThresholdNormal_power", 20m, "00470000110000FF0400*0600004E20", "numOverThreshold_power");
            foreach (string folder in new[] { "SYVIZA", "ZenleTo" })
                Forms.Add(folder, "RegisterMonitor", "numAmbientTemperature_up", 70m, "00150000100104FF0200*01020600000046", "numAmbientTemperature_down");
        }

        static ModelWindow window;

        static Form Open(string folder, string key)
        {
            window = (ModelWindow)Activator.CreateInstance(typeof(ModelWindow).Assembly.GetType("ELVERIX." + folder + ".Main_" + folder));
            Form form = FormDriver.Open(window, key);
            Get<CheckBox>(form, "ckAll").Checked = true;
            return form;
        }

        static decimal Value(Form form, string box)
        {
            return Get<NumericUpDown>(form, box).Value;
        }

        // Every "......" of the log (handshake, then each ticked item) is followed by Success.
        static void AssertAllSucceeded()
        {
            string log = window.LogText;
            Assert.DoesNotContain("Failure", log);
            Assert.Equal(Regex.Matches(log, @"\.\.\.\.\.\.").Count, Regex.Matches(log, "Success").Count);
            Assert.True(Regex.Matches(log, "Success").Count > 1, log);
        }

        [Theory, MemberData(nameof(Forms))]
        public void ReadShowsTheMetersValues(string folder, string key, string box, decimal value, string item, string other)
        {
            Form form = Open(folder, key);
            Assert.Empty(Run(form, "btnReadMeter_Click"));
            AssertAllSucceeded();
            Assert.Equal(value, Value(form, box));
        }

        static NumericUpDown[] Boxes(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(Boxes).Concat(c.Controls.OfType<NumericUpDown>().Where(b => b.Visible)).ToArray();
        }

        // The write sends every shown box; the read after it (boxes cleared) gives each of them back.
        [Theory, MemberData(nameof(Forms))]
        public void WriteStoresTheFormsValuesAndAReadShowsThemBack(string folder, string key, string box, decimal value, string item, string other)
        {
            Form form = Open(folder, key);
            Run(form, "btnReadMeter_Click");
            Get<NumericUpDown>(form, other).Value++;
            decimal[] written = Boxes(form).Select(b => b.Value).ToArray();
            Assert.Empty(Run(form, "btnWriteMeter_Click"));
            AssertAllSucceeded();
            foreach (NumericUpDown b in Boxes(form)) b.Value = b.Minimum;
            Run(form, "btnReadMeter_Click");
            Assert.Equal(written, Boxes(form).Select(b => b.Value));
        }

        [Theory, MemberData(nameof(Forms))]
        public void ExportWritesTheValuesReadAsTheMeterCommands(string folder, string key, string box, decimal value, string item, string other)
        {
            string file = Path.Combine(Path.GetTempPath(), folder + key + ".set");
            File.Delete(file);
            Form form = Open(folder, key);
            Run(form, "btnReadMeter_Click");
            Assert.Equal(new[] { "Export finished" }, Run(form, "btnExportCfg_Click", file));
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("#" + form.Text, lines[0]);
            Assert.Contains(lines, l => l.StartsWith("#*" + item) && l.EndsWith("*1"));
        }

        // A refused handshake: the log shows Failure, the error is shown, nothing is read; nothing
        // ticked: only the handshake runs.
        [Fact]
        public void RefusedHandshakeAndNothingTickedReadNothing()
        {
            Form form = Open("ZenleTo", "RegisterMonitor");
            using (Settings("Config", "Password", "11111111"))
                Assert.Single(Run(form, "btnReadMeter_Click"));
            Assert.Contains("Failure", window.LogText);
            Assert.Equal(80m, Value(form, "numAmbientTemperature_up"));
            Get<CheckBox>(form, "ckAll").Checked = false;
            Assert.Empty(Run(form, "btnReadMeter_Click"));
            Assert.EndsWith("Success\r", window.LogText.Replace("\n", "\r"));
            Assert.Equal(80m, Value(form, "numAmbientTemperature_up"));
        }

        // SYVIZA's register monitor shows and reads the phase rows after a read only for meter type
        // MPR03; for others it locks every row.
        [Theory, InlineData("MPR03", true), InlineData("HPM03", false)]
        public void RegisterMonitorPhaseRowsFollowTheMeterType(string type, bool phases)
        {
            Form form = Open("SYVIZA", "RegisterMonitor");
            using (Settings("Database", "MeterType", type))
                Run(form, "btnReadMeter_Click");
            Assert.Equal(phases, Get<CheckBox>(form, "ckPhaseL1Thresholds").Visible);
            Assert.Equal(phases, Get<CheckBox>(form, "ckAmbientTemperature").Enabled);
            Get<CheckBox>(form, "ckAll").Checked = false;
            Get<CheckBox>(form, "ckAll").Checked = true;
            Run(form, "btnReadMeter_Click");
            Assert.Equal(phases ? 60m : 50m, Value(form, "numPhaseL1Thresholds_up"));
        }
    }
}
