/*
 * Opens each communication-settings form through a model window created by reflection from its
 * folder name and ticks every checkbox on it. It then calls the form's read, write and export
 * handlers by name. The tests check field values, the number of "Success" entries in the window's
 * log and the text of the exported .set file. Open stores the window in the field that Successes
 * reads, so each test calls Open first. The log keeps growing across handlers on one window, so
 * later counts add to earlier totals. WriteReadExport chains write, clear, read-back and export to
 * the one temp file, whose text the tests then search for expected records.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ELVERIX;
using Xunit;

namespace ESMCS.Tests
{
    // The meter's communication settings (RF, module, APN, 4G, Ethernet gateway, IEC HDLC setup),
    // each form opened from its model window's menu and driven through its own handlers against
    // the meter and SQL Server stand-ins.
    [Collection("sys.cfg")]
    public class CommSettingsTests
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty temp file, and appending ".set" gives a second
        /// path beside it that the export writes to. xUnit builds a new class instance per test, so
        /// each test gets its own path.
        /// </summary>
        readonly string file = Path.GetTempFileName() + ".set";
        /// <summary>
        /// Set only by Open; Successes and the IP-refusal test read its LogText, so it is null
        /// until Open has run.
        /// </summary>
        ModelWindow window;

        Form Open(string folder, string key)
        {
            // The type name is built as "ELVERIX.<folder>.Main_<folder>", for example
            // "ELVERIX.MIMERO.Main_MIMERO". For an unknown folder GetType returns null and
            // CreateInstance throws ArgumentNullException.
            window = (ModelWindow)Activator.CreateInstance(typeof(ModelWindow).Assembly.GetType("ELVERIX." + folder + ".Main_" + folder));
            Form form = FormDriver.Open(window, key);
            // Every checkbox is ticked before any handler runs, so read and write cover every item
            // the form offers; the fixed success counts below (34, 23, 6, 17) depend on this.
            Tick(form);
            return form;
        }

        /// <summary>
        /// Recurses depth first into every child, so checkboxes inside group boxes and panels are
        /// ticked too; it only sets Checked to true and never unticks anything.
        /// </summary>
        static void Tick(Control c)
        {
            foreach (Control x in c.Controls)
            {
                if (x is CheckBox) ((CheckBox)x).Checked = true;
                Tick(x);
            }
        }

        static T Get<T>(Form form, string field)
        {
            return FormDriver.Get<T>(form, field);
        }

        /// <summary>
        /// Fails the test as soon as "Failure" appears anywhere in the log, then counts every
        /// "Success" in the whole log, including those from earlier handler calls on the same
        /// window.
        /// </summary>
        int Successes()
        {
            Assert.DoesNotContain("Failure", window.LogText);
            return Regex.Matches(window.LogText, "Success").Count;
        }

        // Writes what the form shows after text is put in the named box, reads it back and exports it.
        string WriteReadExport(Form form, string box, string text)
        {
            Get<TextBox>(form, box).Text = text;
            FormDriver.Run(form, "btnWriteMeter_Click");
            // Clearing the box before the read shows that the value found afterwards came back
            // from the meter and was not left over from the write.
            Get<TextBox>(form, box).Text = "";
            FormDriver.Run(form, "btnReadMeter_Click");
            Assert.Equal(text, Get<TextBox>(form, box).Text);
            // The export must return exactly one message, "Export finished", and nothing else; the
            // file path is given to Run with the handler name.
            Assert.Equal(new[] { "Export finished" }, FormDriver.Run(form, "btnExportCfg_Click", file));
            return File.ReadAllText(file);
        }

        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("CALLEVIA_4_RP")]
        [InlineData("FENBERIA")]
        [InlineData("GALLELIX")]
        [InlineData("MIMERO")]
        [InlineData("ZenleTo")]
        public void RfParametersAreReadAndWritten(string folder)
        {
            Form form = Open(folder, "RFParameters");
            FormDriver.Run(form, "btnReadMeter_Click");
            // A full read of the RF form, with every checkbox ticked, logs 34 successes.
            Assert.Equal(34, Successes());
            Assert.Equal("000000000001", Get<TextBox>(form, "txt500004").Text);
            Assert.Equal("-70", Get<TextBox>(form, "txt500022").Text);
            Get<TextBox>(form, "txt500007").Text = "20";
            FormDriver.Run(form, "btnWriteMeter_Click");
            Get<TextBox>(form, "txt500007").Text = "";
            FormDriver.Run(form, "btnReadMeter_Click");
            Assert.Equal("20", Get<TextBox>(form, "txt500007").Text);
            // Read, write and read again total 34 + 16 + 34 = 84, so the write on its own adds 16
            // successes to the log.
            Assert.Equal(34 + 16 + 34, Successes());
        }

        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("CALLEVIA_4_RP")]
        [InlineData("ElveTro")]
        [InlineData("GALLELIX")]
        public void ModuleParametersAreReadWrittenAndExportedAndAWrongIpIsRefused(string folder)
        {
            Form form = Open(folder, "ModuleInformation");
            FormDriver.Run(form, "btnReadMeter_Click");
            Assert.Equal("127.0.0.1", Get<TextBox>(form, "txtIPAddress").Text);
            Assert.Equal(4059, Get<NumericUpDown>(form, "numPort").Value);
            string set = WriteReadExport(form, "txtAPN", "internet");
            Assert.Contains("#*002D0000190400FF0200*0908696E7465726E6574*", set);
            Assert.Contains("#*00290000190000FF0200*120FDB*", set);
            // ElveTro is exempt from this record. The export text is passed as the assertion
            // message, so a mismatch prints the whole file.
            Assert.True(folder == "ElveTro" || set.Contains("*19FFFFFFFFFF021E00"), set); // the read's reboot time is written back enabled
            // 300 is outside the 0–255 range of an IPv4 octet, so the write must be refused.
            Get<TextBox>(form, "txtIPAddress").Text = "300.0.0.1";
            // The log length is taken before the write, so the equality below shows the refused
            // write logged nothing at all, not even a handshake.
            int before = window.LogText.Length;
            Assert.Equal(new[] { "Invalid IP address" }, FormDriver.Run(form, "btnWriteMeter_Click"));
            Assert.Equal(before, window.LogText.Length);
            // Called only for its check that no "Failure" entered the log; the count it returns is
            // discarded.
            Successes();
        }

        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("CALLEVIA_4_RP_V2")]
        public void ApnParametersAreReadWrittenAndExported(string folder)
        {
            Form form = Open(folder, "APNParameters");
            FormDriver.Run(form, "btnReadMeter_Click");
            // A full read of the APN form logs 23 successes.
            Assert.Equal(23, Successes());
            Assert.Equal("card", Get<TextBox>(form, "txtPDP_name").Text);
            Assert.Equal("46000", Get<TextBox>(form, "txtPLMN1").Text);
            Assert.Equal("CMIOT", Get<TextBox>(form, "txtAPN_2Card").Text);
            string set = WriteReadExport(form, "txtAPN1", "apnX");
            Assert.Contains("#*00010000603E01FF0200*0203090461706E58", set);
        }

        [Fact]
        public void Parameters4GAreReadWrittenAndExported()
        {
            Form form = Open("ALVOVIA", "4GParamters");
            FormDriver.Run(form, "btnReadMeter_Click");
            // A full read of the 4G form logs 6 successes.
            Assert.Equal(6, Successes());
            Assert.Equal("867530012345678", Get<TextBox>(form, "txtIMEI").Text);
            Assert.Equal("89860098765432109876", Get<TextBox>(form, "txtICCID2").Text);
            Assert.Equal(1, Get<ComboBox>(form, "cbNetworkMode").SelectedIndex);
            Assert.Equal("+8613800000000", Get<TextBox>(form, "txtSmsCenterNumber").Text);
            string set = WriteReadExport(form, "txtPhoneNumber1", "13911112222");
            Assert.Contains("*02060A0F2B38363133383030303030303030200A0F313339313131313232323220202020", set);
        }

        [Fact]
        public void EtherGateParametersAreReadWrittenAndExportedAndAWrongMacIsRefused()
        {
            Form form = Open("ALVOVIA", "EtherGateParameter");
            FormDriver.Run(form, "btnReadMeter_Click");
            // A full read of the Ethernet gateway form logs 6 successes.
            Assert.Equal(6, Successes());
            Assert.Equal("192.168.1.100", Get<TextBox>(form, "txtIPAddress").Text);
            Assert.Equal("00-1A-2B-3C-4D-5E", Get<TextBox>(form, "txtMacAddress").Text);
            string set = WriteReadExport(form, "txtMask", "255.255.0.0");
            Assert.Contains("#*002A0001190100FF0600*06FFFF0000*", set);
            // "00-1A" has two groups, while the address read above has six, so the write must be
            // refused with only the MAC message.
            Get<TextBox>(form, "txtMacAddress").Text = "00-1A";
            Assert.Equal(new[] { "Invalid MAC address" }, FormDriver.Run(form, "btnWriteMeter_Click"));
        }

        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("BELLAFEN")]
        [InlineData("MIMERO")]
        [InlineData("SOLRENOR")]
        [InlineData("SYVIZA")]
        public void IecHdlcSetupOfBothPortsIsRead(string folder)
        {
            Form form = Open(folder, "IEC_HDLC_Setup");
            FormDriver.Run(form, "btnReadMeter_Click");
            // One read covers both ports: fields ending in 1 belong to the first port and fields
            // ending in 2 to the second, and together they log 17 successes.
            Assert.Equal(17, Successes());
            Assert.Equal("9600", Get<TextBox>(form, "txtcomm_speed1").Text);
            Assert.Equal("19200", Get<TextBox>(form, "txtcomm_speed2").Text);
            Assert.Equal("128", Get<TextBox>(form, "txtmax_info_field_length_receive1").Text);
            Assert.Equal("17", Get<TextBox>(form, "txtdevice_addr2").Text);
        }
    }
}
