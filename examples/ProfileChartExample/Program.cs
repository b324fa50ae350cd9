/*
 * Configures one ProfileControl that fills a plain form, feeds it eleven samples on each of two
 * channels, and runs that form as the application's main window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ProfileChart;

namespace ProfileChartExample
{
    // A window showing a ProfileControl with two channels of a few values.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ProfileControl chart = new ProfileControl { Dock = DockStyle.Fill, XGridNumber = 10, YGridNumber = 5, IntervalTime = 15, MaxValue = 100, ChannelNumber = 2 };
            // MaxList, ChannelTitle and ColorList each hold one entry per channel in channel
            // order, matching ChannelNumber = 2.
            chart.MaxList = new List<decimal> { 250, 10 };
            chart.ChannelTitle = new List<string> { "Voltage (V)", "Current (A)" };
            chart.ColorList = new List<Color> { Color.Blue, Color.Green };
            decimal[] volts = { 228, 230, 231, 229, 226, 224, 227, 230, 232, 231, 229 };
            decimal[] amps = { 2.1m, 2.4m, 3.9m, 5.2m, 6.0m, 5.1m, 4.4m, 3.0m, 2.2m, 1.8m, 1.5m };
            for (int i = 0; i < volts.Length; i++)
            {
                // The second argument is the channel index: 0 gets the voltages and 1 the
                // currents. One index walks both arrays, so they must be the same length.
                chart.AddValue(volts[i], 0);
                chart.AddValue(amps[i], 1);
            }
            Form form = new Form { Text = "ProfileControl example", ClientSize = new Size(625, 360) };
            form.Controls.Add(chart);
            Application.Run(form);
        }
    }
}
