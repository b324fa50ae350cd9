/*
 * Tests the chart's image-saving menu handler. Chart builds a two-channel chart, places it in a
 * shown form and paints it. Save runs the handler with a temporary PNG path through FormDriver and
 * reads the file back.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ProfileChart;
using Xunit;

namespace ESMCS.Tests
{
    // The profile chart's "Save Image As..." item, on a 300 x 200 chart in a window as in the
    // README's example.
    public class ProfileControlTests
    {
        static ProfileControl Chart(Point location, uint xGrid)
        {
            var chart = new ProfileControl { Location = location, Size = new Size(300, 200), XGridNumber = xGrid, YGridNumber = 5, MaxValue = 100, ChannelNumber = 2 };
            var form = new Form { ClientSize = new Size(500, 400) };
            form.Controls.Add(chart);
            form.Show();
            // Painting runs Init, so the layout that GetImage reuses without recomputing is set
            // before any save.
            chart.Refresh();
            return chart;
        }

        static byte[] Save(ProfileControl chart)
        {
            string file = Path.Combine(Path.GetTempPath(), "profile-chart.png");
            File.Delete(file);
            FormDriver.Run(chart, "toolStripMenuItemSave_Click", file);
            return File.ReadAllBytes(file);
        }

        [Fact]
        public void SavedImageIsTheSameWhereverTheChartStands()
        {
            ProfileControl chart = Chart(new Point(100, 50), 10);
            byte[] moved = Save(chart);
            chart.Location = Point.Empty;
            Assert.Equal(Save(chart), moved);
        }

        [Fact]
        public void SavesAfterChannelNumberIsSetAgain()
        {
            ProfileControl chart = Chart(Point.Empty, 10);
            // Setting ChannelNumber again runs InitList, which resets each maximum to 100 and each
            // title to "Unknown".
            chart.ChannelNumber = 2;
            Save(chart);
        }

        [Fact]
        public void SavesValuesWithoutXGrid()
        {
            // With xGrid 0 each channel gets showPoint 1, below 2, so the two added values draw no
            // curve.
            ProfileControl chart = Chart(Point.Empty, 0);
            chart.AddValue(50, 0);
            chart.AddValue(60, 0);
            Save(chart);
        }
    }
}
