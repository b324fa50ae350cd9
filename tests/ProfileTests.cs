/*
 * Profile and register forms are opened the way a user opens them, through a menu item of the
 * model window that is built by name from a folder. Each form's own handlers are then run through
 * FormDriver, which answers message boxes and file dialogs. Results are checked in the form's grid
 * and in the window's LogText. Register tests first write the matching MeterKind into sys.cfg, and
 * FormDriver.Settings puts the file back when its using block ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELVERIX;
using Xunit;

namespace ESMCS.Tests
{
    // Billing, load, power quality and current values profiles and the registers read by list,
    // each form opened from its model window's menu and driven through its own handlers against
    // the meter and SQL Server stand-ins.
    [Collection("sys.cfg")]
    public class ProfileTests
    {
        /// <summary>
        /// This maps a model folder to the MeterKind value the register forms need in sys.cfg. The
        /// profile theory does not use it.
        /// </summary>
        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            { "ALVOVIA", "HMS16-QUATATRA-4-RP-V2" }, { "BELLAFEN", "DORLERIO-S" }, { "GALLELIX", "HMS16-QUATATRA-4-RP" },
            { "ZenleTo", "DORLERIO 57HFIfX2C9U20E151-3000" }, { "SYVIZA", "HMS16 S57LFIfX2C9U32F122-3000" }
        };

        static Form Open(string folder, string key, out ModelWindow window)
        {
            // The window type is built from the folder name, so "ALVOVIA" gives
            // ELVERIX.ALVOVIA.Main_ALVOVIA. An unknown folder makes GetType return null, and
            // CreateInstance then throws ArgumentNullException.
            window = (ModelWindow)Activator.CreateInstance(typeof(ModelWindow).Assembly.GetType("ELVERIX." + folder + ".Main_" + folder));
            return FormDriver.Open(window, key);
        }

        static DataGridView Grid(Form form)
        {
            // Forms name their grid either gridLoadProfile or dataGridView1. If a form has
            // neither, the [0] index throws.
            return (DataGridView)form.Controls.Find("gridLoadProfile", true).FirstOrDefault() ?? (DataGridView)form.Controls.Find("dataGridView1", true)[0];
        }

        [Theory]
        [InlineData("ALVOVIA", "ReadDailyBillingProfile", 12)]
        [InlineData("CALLEVIA_4_RP", "ReadDailyBillingProfile", 12)]
        [InlineData("CYDATRA", "ReadDailyBillingProfile", 12)]
        [InlineData("FENBERIA", "ReadDailyBillingProfile", 12)]
        [InlineData("ALVOVIA", "ReadMonthlyBillingProfile", 12)]
        [InlineData("CALLEVIA_4_RP", "ReadMonthlyBillingProfile", 12)]
        [InlineData("MIMERO", "ReadMonthlyBillingProfile", 12)]
        [InlineData("PRISAFEN", "ReadMonthlyBillingProfile", 12)]
        [InlineData("ZenleTo", "ReadMonthlyBillingProfile", 12)]
        [InlineData("ALVOVIA", "ReadYearlyBillingProfile", 5)]
        [InlineData("DORLERIO_1", "ReadYearlyBillingProfile", 5)]
        [InlineData("MIMERO", "ReadYearlyBillingProfile", 5)]
        [InlineData("ZenleTo", "ReadYearlyBillingProfile", 5)]
        [InlineData("ALVOVIA", "ReadPowerQualityProfile", 16)]
        [InlineData("BELLAFEN", "ReadPowerQualityProfile", 16)]
        [InlineData("DORLERIO_1", "ReadPowerQualityProfile", 16)]
        [InlineData("FENBERIA", "ReadPowerQualityProfile", 16)]
        [InlineData("MIMERO", "ReadPowerQualityProfile", 16)]
        [InlineData("ZenleTo", "ReadPowerQualityProfile", 16)]
        [InlineData("ALVOVIA", "ReadCurrentProfile", 8)]
        [InlineData("Jalmetix3P_40", "ReadCurrentProfile", 8)]
        [InlineData("CYDATRA", "ReadCurrentProfile", 6)]
        [InlineData("BELLAFEN", "ReadEnergyLoadProfile", 24)]
        [InlineData("SYVIZA", "ReadEnergyLoadProfile", 24)]
        public void ProfileReadShowsEveryEntryWithScaledValuesAndUnits(string folder, string key, int entries)
        {
            ModelWindow window;
            // Open shows the window as administrator and disposes the window opened by the
            // previous test.
            Form form = Open(folder, key, out window);
            FormDriver.Run(form, "btnRead_Click");
            DataGridView grid = Grid(form);
            // A failed exchange is written to LogText as "Failure", so this catches meter errors
            // that the grid alone would not show.
            Assert.DoesNotContain("Failure", window.LogText);
            Assert.Equal(entries, grid.Rows.Count);
            // The third column header carries the unit in brackets, as in "Active energy import
            // (+A)[kWh]", which shows that scaler and unit were applied.
            Assert.Contains("]", grid.Columns[2].HeaderText);
        }

        [Theory]
        [InlineData("ALVOVIA", "NumberOfSagSwell", "btnReadMeter_Click", 12, "9")]
        [InlineData("BELLAFEN", "NumberOfSagSwell", "btnReadMeter_Click", 12, "9")]
        [InlineData("GALLELIX", "NumberOfSagSwell", "btnReadMeter_Click", 12, "9")]
        [InlineData("ALVOVIA", "NumberOfSagSwell", "btnReadSingle_Click", 12, "9", "198 V")]
        [InlineData("BELLAFEN", "NumberOfSagSwell", "btnReadSingle_Click", 12, "9", "198 V")]
        [InlineData("GALLELIX", "NumberOfSagSwell", "btnReadSingle_Click", 12, "9", "198 V")]
        [InlineData("ZenleTo", "ReadMeasurementEnergy_LastMonth", "btnReadMeter_Click", 6, "157.2 kWh")]
        [InlineData("ZenleTo", "ReadMeasurementEnergy_LastMonth", "btnReadSingle_Click", 6, "157200 Wh")]
        [InlineData("ZenleTo", "ReadMaximumDemand_LastMonth", "btnReadSingle_Click", 4, "3.407 kW")]
        [InlineData("SYVIZA", "ReadExcessDemandEnergy", "btnReadMeter_Click", 5, "15.32 kWh")]
        [InlineData("SYVIZA", "ReadExcessDemandEnergy", "btnReadSingle_Click", 5, "15320 Wh")]
        public void RegistersOfTheGroupAreReadForEveryTickedRow(string folder, string key, string button, int rows, string first, string threshold = null)
        {
            using (FormDriver.Settings("Config", "MeterKind", kinds[folder]))
            {
                ModelWindow window;
                Form form = Open(folder, key, out window);
                // Select-all ticks every row, so every register of the group is read.
                FormDriver.Click(form, "menuSelectAll_Click");
                FormDriver.Run(form, button);
                DataGridView grid = Grid(form);
                Assert.DoesNotContain("Failure", window.LogText);
                Assert.Equal(rows, grid.Rows.Count);
                // The same register shows different text per button: "157.2 kWh" from
                // btnReadMeter_Click and "157200 Wh" from btnReadSingle_Click.
                Assert.Equal(first, grid.Rows[0].Cells["ReturnData"].Value);
                // When a threshold is given, it is checked in the ninth row, index 8.
                if (threshold != null) Assert.Equal(threshold, grid.Rows[8].Cells["ReturnData"].Value);
            }
        }

        // Export log: the grid goes through ExportFileTool to the Excel stand-in's file (Mono's
        // ReleaseComObject then refuses the stand-in's objects, after the file is written).
        [Theory]
        [InlineData("ALVOVIA", "ReadDailyBillingProfile", "btnRead_Click", "Active energy import (+A)[kWh]")]
        [InlineData("ZenleTo", "ReadMaximumDemand_LastMonth", "btnReadSingle_Click", "3.407 kW")]
        public void ExportWritesTheGridToTheExcelFile(string folder, string key, string button, string text)
        {
            string file = Path.Combine(Path.GetTempPath(), "profile_export.xls");
            // The old file is deleted first, so the text asserted below can only come from this
            // export.
            File.Delete(file);
            using (FormDriver.Settings("Config", "MeterKind", kinds[folder]))
            {
                ModelWindow window;
                Form form = Open(folder, key, out window);
                // Register forms read only ticked rows, so they are ticked first. Profile forms
                // read everything with btnRead_Click.
                if (button != "btnRead_Click") FormDriver.Click(form, "menuSelectAll_Click");
                FormDriver.Run(form, button);
                // Click invokes the handler through reflection, so an exception thrown inside the
                // handler arrives wrapped in TargetInvocationException.
                Assert.Throws<System.Reflection.TargetInvocationException>(() => FormDriver.Run(form, "btnExport_Click", file));
            }
            Assert.Contains(text, File.ReadAllText(file));
        }

        // Read from ... to: the range goes to the meter as selective access by the clock column.
        [Fact]
        public void DateRangeReadsOnlyTheEntriesInIt()
        {
            ModelWindow window;
            Form form = Open("CALLEVIA_4_RP", "ReadDailyBillingProfile", out window);
            FormDriver.Get<RadioButton>(form, "rbSelectTime").Checked = true;
            // The two ends are included: 3 to 5 December gives three daily entries at midnight,
            // and column 1 holds the clock.
            FormDriver.Get<DateTimePicker>(form, "dtTimeFrom").Value = new DateTime(2026, 12, 3);
            FormDriver.Get<DateTimePicker>(form, "dtTimeTo").Value = new DateTime(2026, 12, 5);
            FormDriver.Run(form, "btnRead_Click");
            DataGridView grid = Grid(form);
            Assert.Equal(new[] { "03/12/2026 00:00:00", "04/12/2026 00:00:00", "05/12/2026 00:00:00" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
        }

        // Stop during the buffer's blocks ends the read with the entries shown so far.
        [Fact]
        public void StopEndsTheReadBetweenBlocks()
        {
            ModelWindow window;
            Form form = Open("MIMERO", "ReadPowerQualityProfile", out window);
            DataGridView grid = Grid(form);
            var timer = new Timer { Interval = 1 };
            // WinForms timers fire only while the message loop runs, so these ticks rely on the
            // read handler letting messages through between blocks. The same holds for the timer
            // inside Run.
            timer.Tick += delegate { if (grid.Rows.Count > 0) FormDriver.Click(form, "btnStop_Click"); };
            timer.Start();
            FormDriver.Run(form, "btnRead_Click");
            timer.Stop();
            // At least one entry arrived before the stop, and fewer than the 16 that a full read
            // of this profile shows.
            Assert.InRange(grid.Rows.Count, 1, 15);
        }

        [Theory]
        [InlineData("ALVOVIA", "NumberOfSagSwell")]
        [InlineData("BELLAFEN", "NumberOfSagSwell")]
        [InlineData("GALLELIX", "NumberOfSagSwell")]
        [InlineData("ZenleTo", "ReadMeasurementEnergy_LastMonth")]
        [InlineData("SYVIZA", "ReadExcessDemandEnergy")]
        public void ReadingTheListWithNothingTickedAsksForAnItem(string folder, string key)
        {
            using (FormDriver.Settings("Config", "MeterKind", kinds[folder]))
            {
                ModelWindow window;
                Form form = Open(folder, key, out window);
                // Exactly one message box is shown, with this text, and an empty LogText shows
                // that nothing was exchanged with the meter.
                Assert.Equal(new[] { "Please select energy item !" }, FormDriver.Run(form, "btnReadMeter_Click"));
                Assert.Equal("", window.LogText);
            }
        }
    }
}
