/*
 * Tests the firmware upgrade and .set download forms. Each model window is created from its folder
 * name by reflection, forms are opened by menu key, and handlers are called by name. Results are
 * checked against the window log and against the files the meter stub keeps under stubs/meter/bin:
 * the received image and meter.run.txt. Tests delete image.bin first, so its presence or content
 * afterwards comes from that run. The download tests build their .set file with CfgFile and
 * DeviceInfo's export, then check each row's Result cell and read a value back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELVERIX;
using Xunit;

namespace ESMCS.Tests
{
    // Firmware upgrade (image transfer, class 18 on 0.0.44.0.0.255) and the .set file download,
    // each form opened from its model window's menu and driven through its own handlers against
    // the meter stand-in, which keeps a verified image in stubs/meter/bin/image.bin.
    [Collection("sys.cfg")]
    public class FirmwareTests
    {
        /// <summary>
        /// Three levels up from the output folder, then stubs/meter. There is no trailing
        /// separator, so the paths below are built with Path.Combine.
        /// </summary>
        static readonly string Meter = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/meter"));

        static Form Open(ModelWindow window, string key)
        {
            return FormDriver.Open(window, key);
        }

        static ModelWindow Window(string folder)
        {
            return (ModelWindow)Activator.CreateInstance(typeof(ModelWindow).Assembly.GetType("ELVERIX." + folder + ".Main_" + folder));
        }

        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("GALLELIX")]
        [InlineData("SOLRENOR")]
        [InlineData("ZenleTo")]
        public void UpgradeSendsTheImageBlockByBlockAndActivatesIt(string folder)
        {
            ModelWindow window = Window(folder);
            Form form = Open(window, "FirmwareUpgrade");
            string file = Path.Combine(Path.GetTempPath(), "fw" + folder + ".bin");
            // 200 bytes, each (i * 7 + folder length) cut to a byte. For ALVOVIA (7 letters), byte
            // 0 is 7, byte 1 is 14 and byte 40 is 287 − 256 = 31, so each folder gets a different
            // image.
            byte[] image = Enumerable.Range(0, 200).Select(i => (byte)(i * 7 + folder.Length)).ToArray();
            File.WriteAllBytes(file, image);
            // Removing the previous image means the comparison below can pass only if this upgrade
            // wrote the file.
            File.Delete(Path.Combine(Meter, "bin/image.bin"));
            FormDriver.Run(form, "btnOpen_Click", file);
            Assert.Equal("200", FormDriver.Get<TextBox>(form, "tbSize").Text);
            FormDriver.Run(form, "btnWriteMeter_Click");
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(Meter, "bin/image.bin")));
            // After the write the form shows a block size of 64, so the 200-byte image needs four
            // blocks, that is 200 / 64 rounded up.
            Assert.Equal("64", FormDriver.Get<TextBox>(form, "txtimage_block_size").Text);
            Assert.DoesNotContain("Failure", window.LogText);
            // The last thing logged must be "Upgrade finished" followed by a bare "\n".
            Assert.EndsWith("Upgrade finished\n", window.LogText);
        }

        // A Sunday of December 2026 at 02:30:00, one per form (the stand-in keeps the last schedule
        // written): DLMS counts the weekday 1 (Monday) to 7 (Sunday).
        [Theory]
        [InlineData("ALVOVIA", 6)]
        [InlineData("GALLELIX", 13)]
        [InlineData("SOLRENOR", 20)]
        [InlineData("ZenleTo", 27)]
        public void ActivationAtATimeWritesTheActivationSchedule(string folder, int sunday)
        {
            Form form = Open(Window(folder), "FirmwareUpgrade");
            string file = Path.Combine(Path.GetTempPath(), "fwTime.bin");
            // 70 zero bytes; the image content plays no part here, only the activation schedule.
            File.WriteAllBytes(file, new byte[70]);
            FormDriver.Run(form, "btnOpen_Click", file);
            FormDriver.Get<RadioButton>(form, "rbActiveTouTime").Checked = true;
            FormDriver.Get<DateTimePicker>(form, "dtActiveTime").Value = new DateTime(2026, 12, sunday, 2, 30, 0);
            FormDriver.Run(form, "btnWriteMeter_Click");
            // The day of the month is appended as two upper-case hex digits, for example 6 → "06",
            // 13 → "0D" and 27 → "1B". The record is searched for in the stub's meter.run.txt.
            Assert.Contains("22 0.0.15.0.2.255 4 010102020904021E0000090507EA0C" + sunday.ToString("X2") + "07", File.ReadAllText(Path.Combine(Meter, "bin/meter.run.txt")));
        }

        // Write before an image is opened: the empty size is logged as a failure and no block is sent.
        [Theory]
        [InlineData("ALVOVIA")]
        [InlineData("GALLELIX")]
        [InlineData("ZenleTo")]
        public void WriteWithoutAnImageFailsAndSendsNothing(string folder)
        {
            ModelWindow window = Window(folder);
            Form form = Open(window, "FirmwareUpgrade");
            File.Delete(Path.Combine(Meter, "bin/image.bin"));
            // No image has been opened, so the size field is empty when the write runs.
            FormDriver.Run(form, "btnWriteMeter_Click");
            Assert.Contains("Failure", window.LogText);
            Assert.False(File.Exists(Path.Combine(Meter, "bin/image.bin")));
        }

        // A .set file holding two groups that CfgFile wrote (the clock set to the PC's time, and
        // DeviceInfo's export), opened and written item by item; DeviceInfo reads the address back.
        [Fact]
        public void DownloadWritesEachItemOfTheSetFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "download.set");
            File.Delete(file);
            // The clock group is saved first; the DeviceInfo export below targets the same path.
            new CfgFile().Save(new System.Collections.ArrayList { "#Clock", "#*00080000010000FF0200*SYSTEM*Clock*1" }, file);
            ModelWindow window = Window("PRISAFEN");
            Form info = Open(window, "DeviceInfo");
            FormDriver.Get<CheckBox>(info, "ckAll").Checked = true;
            // 21 is the value checked at the end, so the final read can only show 21 if the
            // download wrote it to the meter.
            FormDriver.Get<NumericUpDown>(info, "numDeviceAddress").Value = 21;
            FormDriver.Run(info, "btnExportCfg_Click", file);

            Form form = Open(window, "DownLoadFileToMeter");
            FormDriver.Run(form, "btnOpen_Click", file);
            DataGridView grid = FormDriver.Get<DataGridView>(form, "dataGridView1");
            // One grid row with an OBIS value for each "#*" line in the file; rows without an OBIS
            // value, such as the blank new row, are not counted.
            Assert.Equal(File.ReadAllLines(file).Count(l => l.StartsWith("#*")), grid.Rows.Cast<DataGridViewRow>().Count(r => r.Cells["OBIS"].Value != null));
            FormDriver.Run(form, "btnWriteMeter_Click");
            // Every row that has an OBIS value must show "Success" in its Result cell after the
            // write.
            Assert.All(grid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells["OBIS"].Value != null), r => Assert.Equal("Success", r.Cells["Result"].Value));

            info = Open(window, "DeviceInfo");
            FormDriver.Get<CheckBox>(info, "ckAll").Checked = true;
            FormDriver.Run(info, "btnReadMeter_Click");
            Assert.Equal(21, FormDriver.Get<NumericUpDown>(info, "numDeviceAddress").Value);
        }

        // Stop ends the download before the next item; a failed handshake writes nothing.
        [Fact]
        public void DownloadStopsAndReportsAFailedHandshake()
        {
            string file = Path.Combine(Path.GetTempPath(), "stop.set");
            File.Delete(file);
            new CfgFile().Save(new System.Collections.ArrayList { "#Status", "#*00010000600A01FF0200*1100*Status word*1" }, file);
            ModelWindow window = Window("PRISAFEN");
            Form form = Open(window, "DownLoadFileToMeter");
            FormDriver.Run(form, "btnOpen_Click", file);
            DataGridView grid = FormDriver.Get<DataGridView>(form, "dataGridView1");
            // A WinForms timer fires on the UI message loop, so it can click Stop only while the
            // write handler processes messages. A 1 ms interval makes it fire at the first chance.
            var stop = new Timer { Interval = 1 };
            stop.Tick += delegate { FormDriver.Click(form, "btnStop_Click"); };
            stop.Start();
            FormDriver.Run(form, "btnWriteMeter_Click");
            stop.Stop();
            // The single item still has no result, so the stop took effect before it was written.
            Assert.Null(grid.Rows[0].Cells["Result"].Value);
            // With the Config password set to 11111111 inside the using statement, the handshake
            // fails and the write returns one message.
            using (FormDriver.Settings("Config", "Password", "11111111"))
                Assert.Single(FormDriver.Run(form, "btnWriteMeter_Click"));
            Assert.Null(grid.Rows[0].Cells["Result"].Value);
            // The failed handshake is logged, and the unchanged Result cell above shows no item
            // was written.
            Assert.Contains("Handshake......Failure", window.LogText);
        }
    }
}
