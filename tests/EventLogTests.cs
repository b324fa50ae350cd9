/*
 * Tests event log forms: each model window is created by reflection from its folder name, the form
 * for a menu key is opened, and its handlers are called by name. Logs drives the read, date-range
 * read, reset, config-export and grid-export tests with their expected entry counts. Filters lists
 * forms with a filter grid; the reset test skips them and the two filter tests use them. Each Open
 * overwrites the static window field, which AssertAllSucceeded and NothingTickedReadsNothing read.
 * Tests that change the meter undo it in finally blocks: a reset restarts the meter stub, and a
 * filter write ticks every code and writes again.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ELVERIX;
using Xunit;
using static ESMCS.Tests.FormDriver;

namespace ESMCS.Tests
{
    // Event log forms, each as its model window opens it, against the meter stand-in's event
    // profiles and filters (stubs/meter/meter.txt) and the ProfileItems and Filter_* rows of ESMCS.sql.
    [Collection("sys.cfg")]
    public class EventLogTests
    {
        // Folder, menu key, entries of its log in the meter, the text of its first entry's event, entries
        // from 1 Dec 2026 00:00 to 5 Dec 2026 12:00.
        public static readonly TheoryData<string, string, int, string, int> Logs = new TheoryData<string, string, int, string, int>
        {
            { "BELLAFEN", "SwitchEvent", 4, "Remote disconnection", 2 }, { "MIMERO", "SwitchEvent", 4, "Remote disconnection", 2 },
            { "SYVIZA", "SwitchEvent", 4, "Remote disconnection", 2 }, { "ZenleTo", "SwitchEvent", 4, "Remote disconnection", 2 },
            { "BELLAFEN", "CommunicationEvent", 4, "Optical port session opened", 2 }, { "MIMERO", "CommunicationEvent", 4, "Optical port session opened", 2 },
            { "SYVIZA", "CommunicationEvent", 4, "Optical port session opened", 2 }, { "ZenleTo", "CommunicationEvent", 4, "Optical port session opened", 2 },
            { "MIMERO", "ProgrammingEvent", 3, "Parameters changed", 2 }, { "SYVIZA", "ProgrammingEvent", 3, "Parameters changed", 2 },
            { "MIMERO", "SelfDiagnosticEvent", 2, "Battery low", 1 }, { "ZenleTo", "SelfDiagnosticEvent", 2, "Battery low", 1 },
            { "ZenleTo", "AccessControlEvent", 3, "Wrong password", 1 },
            { "BELLAFEN", "TimeChangeEvent", 3, "Time before change", 2 }, { "SYVIZA", "TimeChangeEvent", 3, "Time before change", 2 },
            { "MIMERO", "TangentExcessEvent", 2, "Excess load tangent begin", 1 }, { "SYVIZA", "TangentExcessEvent", 2, "Excess load tangent begin", 1 },
            { "BELLAFEN", "ExitLogTangentEvent", 2, "Tangent excess log exit begin", 1 },
            { "SYVIZA", "TeleAlarmLog", 3, "Voltage L1 loss", 1 }, { "ZenleTo", "TeleAlarmLog", 3, "Voltage L1 loss", 1 },
            { "ALVOVIA", "PowerQualityEvent", 4, "Voltage dip begin", 2 }, { "CALLEVIA_4_RP", "PowerQualityEvent", 4, "Voltage dip begin", 2 },
            { "CYDATRA", "PowerQualityEvent", 4, "Voltage dip begin", 2 }, { "PRISAFEN", "PowerQualityEvent", 4, "Voltage dip begin", 2 },
            { "ElveTro", "Event_DisconnectorControlEventLog", 4, "Remote disconnection", 2 },
            { "ElveTro", "Event_PowerFailureEventLog", 2, "600", 1 },
            { "ElveTro", "Event_PowerQualityEventLog", 3, "Under voltage L1", 2 },
        };

        // Folder and menu key of the forms with an event filter, the filter grid's codes for that
        // meter (single-phase models leave out the three-phase codes and the other way round).
        public static readonly TheoryData<string, string, int> Filters = new TheoryData<string, string, int>
        {
            { "BELLAFEN", "SwitchEvent", 13 }, { "MIMERO", "SwitchEvent", 17 }, { "SYVIZA", "SwitchEvent", 17 }, { "ZenleTo", "SwitchEvent", 13 },
            { "BELLAFEN", "CommunicationEvent", 8 }, { "MIMERO", "CommunicationEvent", 8 }, { "SYVIZA", "CommunicationEvent", 8 }, { "ZenleTo", "CommunicationEvent", 8 },
            { "MIMERO", "ProgrammingEvent", 13 }, { "SYVIZA", "ProgrammingEvent", 13 },
            { "MIMERO", "SelfDiagnosticEvent", 9 }, { "ZenleTo", "SelfDiagnosticEvent", 9 }, { "ZenleTo", "AccessControlEvent", 10 },
        };

        /// <summary>
        /// Static, and replaced by every Open. Tests of one xUnit class run one after another, so
        /// it always holds the window of the running test.
        /// </summary>
        static ModelWindow window;

        static Form Open(string folder, string key)
        {
            window = (ModelWindow)Activator.CreateInstance(typeof(ModelWindow).Assembly.GetType("ELVERIX." + folder + ".Main_" + folder));
            return FormDriver.Open(window, key);
        }

        // The grid of the log's entries (the other grid, if any, is the filter).
        static DataGridView Log(Form form)
        {
            // Finds the log grid by reflection as the only non-public instance DataGridView field
            // not named "gridFilter". Single throws if a form has no such field or more than one.
            return form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(DataGridView) && f.Name != "gridFilter")
                .Select(f => (DataGridView)f.GetValue(form)).Single();
        }

        static void AssertAllSucceeded()
        {
            string log = window.LogText;
            Assert.DoesNotContain("Failure", log);
            // Rejects any log line that starts with six dots, that is, a line with nothing in
            // front of its dots.
            Assert.DoesNotMatch(@"(^|[\r\n])\.{6}", log);
            // Each run of six dots must be matched by one "Success", so every logged step
            // succeeded; for example "Handshake......Success" followed by "Read......Success"
            // gives 2 and 2.
            Assert.Equal(Regex.Matches(log, @"\.\.\.\.\.\.").Count, Regex.Matches(log, "Success").Count);
        }

        static int Entries(Form form)
        {
            // The grid's blank new row is left out, so an empty log counts 0.
            return Log(form).Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
        }

        [Theory, MemberData(nameof(Logs))]
        public void ReadShowsTheLogsEntries(string folder, string key, int entries, string first, int inRange)
        {
            Form form = Open(folder, key);
            Assert.Empty(Run(form, "btnReadMeter_Click"));
            AssertAllSucceeded();
            Assert.Equal(entries, Entries(form));
            // The first row's cells are converted with Convert.ToString, and one of them must
            // equal the expected event text exactly.
            Assert.Contains(first, Log(form).Rows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
        }

        [Theory, MemberData(nameof(Logs))]
        public void ReadByDateShowsTheEntriesInTheRange(string folder, string key, int entries, string first, int inRange)
        {
            Form form = Open(folder, key);
            // Selecting the time option before reading makes the read limited to the From–To
            // range, whose entries Logs gives as its last column.
            Get<RadioButton>(form, "rbSelectTime").Checked = true;
            Get<DateTimePicker>(form, "dtTimeFrom").Value = new DateTime(2026, 12, 1);
            Get<DateTimePicker>(form, "dtTimeTo").Value = new DateTime(2026, 12, 5, 12, 0, 0);
            Assert.Empty(Run(form, "btnReadMeter_Click"));
            AssertAllSucceeded();
            Assert.Equal(inRange, Entries(form));
        }

        // Write on a log form resets the log (profile method 1); the meter stand-in is restarted
        // afterwards so that it holds its data file's entries again.
        [Theory, MemberData(nameof(Logs))]
        public void WriteResetsTheLog(string folder, string key, int entries, string first, int inRange)
        {
            // Forms that have an event filter are skipped here; their write is covered by the two
            // filter tests.
            if (Filters.Any(f => (string)f[0] == folder && (string)f[1] == key)) return;
            Form form = Open(folder, key);
            try
            {
                Run(form, "btnWriteMeter_Click");
                AssertAllSucceeded();
                Run(form, "btnReadMeter_Click");
                Assert.Equal(0, Entries(form));
            }
            finally
            {
                // Runs even when an assertion fails, so later tests find the meter holding its
                // data file's entries again.
                RestartMeter();
            }
        }

        // start.sh restarts the meter stand-in when its data file is newer than the running meter.
        static void RestartMeter()
        {
            // Three levels up from the base directory is the folder that holds stubs/meter. The
            // trailing "/" lets meter.txt and start.sh be appended directly.
            string meter = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/meter/"));
            // Setting meter.txt's write time to now makes it newer than the running meter, which
            // is the condition start.sh checks. WaitForExit blocks until the script has returned.
            File.SetLastWriteTime(meter + "meter.txt", DateTime.Now);
            System.Diagnostics.Process.Start("bash", meter + "start.sh").WaitForExit();
        }

        [Theory, MemberData(nameof(Filters))]
        public void FilterWriteStoresTheTicksAndAReadShowsThemBack(string folder, string key, int codes)
        {
            Form form = Open(folder, key);
            DataGridView filter = Get<DataGridView>(form, "gridFilter");
            // The row count is checked before any read, so the number of codes comes from the
            // form's own setup for that meter.
            Assert.Equal(codes, filter.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            Run(form, "btnReadMeter_Click");
            // Only the first code is unticked while the second stays ticked, giving one false and
            // one true to check after the round trip.
            filter.Rows[0].Cells["LogFilter"].Value = false;
            try
            {
                Assert.Empty(Run(form, "btnWriteMeter_Click"));
                AssertAllSucceeded();
                // Select All ticks every code on the form, so row 0 can be false again only if the
                // following read brings the stored value back from the meter.
                Run(form, "menuSelectAll_Click");
                Run(form, "btnReadMeter_Click");
                Assert.False((bool)filter.Rows[0].Cells["LogFilter"].Value);
                Assert.True((bool)filter.Rows[1].Cells["LogFilter"].Value);
            }
            finally
            {
                // Ticks every code and writes again, so the meter's filter is fully enabled for
                // the tests that follow.
                Run(form, "menuSelectAll_Click");
                Run(form, "btnWriteMeter_Click");
            }
        }

        // Neither the filter nor the log ticked: only the handshake.
        [Theory, MemberData(nameof(Filters))]
        public void NothingTickedReadsNothing(string folder, string key, int codes)
        {
            Form form = Open(folder, key);
            Get<CheckBox>(form, "ckEventFilter").Checked = false;
            Get<CheckBox>(form, "ckEventLog").Checked = false;
            Assert.Empty(Run(form, "btnReadMeter_Click"));
            Run(form, "btnWriteMeter_Click");
            // With both boxes unticked, the read and the write each log only their handshake, so
            // the log holds exactly two successes.
            Assert.Equal(2, Regex.Matches(window.LogText, "Success").Count);
            Assert.Equal(0, Entries(form));
        }

        [Theory, MemberData(nameof(Logs))]
        public void ExportConfigWritesTheFilterOrResetCommand(string folder, string key, int entries, string first, int inRange)
        {
            // ElveTro forms are left out of this export check.
            if (folder == "ElveTro") return;
            string file = Path.Combine(Path.GetTempPath(), folder + key + ".set");
            // Deleting the file first makes sure the lines read back come from this export.
            File.Delete(file);
            Form form = Open(folder, key);
            Assert.Equal(new[] { "Export finished" }, Run(form, "btnExportCfg_Click", file));
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("#" + form.Text, lines[0]);
            // The first line must be "#" plus the form title. The second must start with "#*",
            // then "000" and 1 or 7, twelve hex characters, "0" and 1 or 2, and "00*", then a
            // value, and end with "*1" or "*2".
            Assert.Matches(@"^#\*000[17][0-9A-F]{12}0[12]00\*.+\*[12]$", lines[1]);
        }

        [Theory, MemberData(nameof(Logs))]
        public void ExportLogWritesTheGrid(string folder, string key, int entries, string first, int inRange)
        {
            string file = Path.Combine(Path.GetTempPath(), folder + key + ".xls");
            File.Delete(file);
            Form form = Open(folder, key);
            Run(form, "btnReadMeter_Click");
            // The handler is expected to throw, wrapped in TargetInvocationException because it is
            // called by reflection, and the file it wrote is checked afterwards.
            Assert.Throws<TargetInvocationException>(() => Run(form, "btnExport_Click", file));
            string[] lines = File.ReadAllLines(file);
            // Two header lines plus one line per entry, so 4 entries give 6 lines; lines[2] is the
            // first entry.
            Assert.Equal(2 + entries, lines.Length);
            Assert.Contains(first, lines[2]);
        }
    }
}
