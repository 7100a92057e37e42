/*
 * Tests the advanced plots analyser and the chart control it uses. Find and OpenForm locate the
 * form and controls an analyser has opened so the window test can inspect them, and that test
 * closes its form in finally. The chart tests build a chart directly, set its size, and compare
 * exported bitmaps or their pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OBTEDOR.Chart;
using OBTEDOR.SyvaLio;
using OBTEDOR.SyvaLio.Simulator;
using Xunit;

namespace Tests
{
    public class AnalyserTests
    {
        /// <summary>
        /// The search is depth-first: each child is tested before its own children, and the first
        /// match in control order is returned. It returns null when the tree holds no match.
        /// </summary>
        public static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static T OpenForm<T>() where T : Form
        {
            // Gives the most recently opened form of that type; Last throws
            // InvalidOperationException when none is open.
            return Application.OpenForms.OfType<T>().Last();
        }

        [Fact]
        public void AdvancedPlotsOpensOnePlotPerVehicle()
        {
            OBTEDOR.SyvaLio.Project project = Start.Program.Open(SimulateTests.Sample);
            new AdvancedPlots().LaunchAnalyser(Start.Program.Results(project, project.Comparisons, "Comparison"));
            frmAdvancedPlots form = OpenForm<frmAdvancedPlots>();
            try
            {
                Assert.Equal("Advanced Plots.", form.Text);
                OBTEDORChart chart = Find<OBTEDORChart>(form);
                // The two plots are the project's vehicle and its comparison, with the vehicle's
                // set first because Results adds it first.
                Assert.Equal(2, chart.Plots.Count);
                Assert.Equal("Sample Sports Coupe 2006", chart.Plots[0].LegendTip);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void AnalyserRefusesMissingResults()
        {
            AdvancedPlots plots = new AdvancedPlots();
            // A launch with no argument, a null list and an empty list each fail with a different
            // exception type.
            Assert.Equal("Initialise the result set before launching the analyser.",
                Assert.Throws<Exception>(() => plots.LaunchAnalyser()).Message);
            Assert.Throws<ArgumentNullException>(() => plots.LaunchAnalyser(null));
            Assert.Throws<ArgumentException>(() => plots.LaunchAnalyser(new List<ResultSet>()));
        }

        static PointD P(decimal x, decimal y)
        {
            return new PointD(x, y);
        }

        [Fact]
        public void InterpolatePointsFillsEachGap()
        {
            // With 3 points per gap, the gap from x 0 to 4 gains x 1, 2 and 3, and the gap from y
            // 0 to 4 gains y 1, 2 and 3, giving 9 points.
            PointD[] points = OBTEDORChart.InterpolatePoints(new[] { P(0, 0), P(4, 0), P(4, 4) }, 3);
            Assert.Equal(new[] { P(0, 0), P(1, 0), P(2, 0), P(3, 0), P(4, 0), P(4, 1), P(4, 2), P(4, 3), P(4, 4) }, points);

            // Only gaps at least as long as the given gap are filled.
            points = OBTEDORChart.InterpolatePoints(new[] { P(0, 0), P(1, 0), P(4, 0) }, 2, 2m);
            // The gaps are 1 (0 to 1) and 3 (1 to 4). Only the gap of 3 reaches 2, so it alone
            // gains its 2 points, at x 2 and 3.
            Assert.Equal(new[] { P(0, 0), P(1, 0), P(2, 0), P(3, 0), P(4, 0) }, points);
        }

        [Fact]
        public void ColorListRotatesAndFallsBackToBlack()
        {
            ColorList colours = new ColorList();
            Assert.Equal(Color.Red, colours.NextColor());
            for (int i = 0; i < 13; i++)
                colours.NextColor();
            // The first call gives red and red comes back on the 15th call, so the list rotates
            // through 14 colours.
            Assert.Equal(Color.Red, colours.NextColor());
            colours.Clear();
            // After Clear the list holds no colours, so NextColor gives black.
            Assert.Equal(Color.Black, colours.NextColor());
        }

        static Color[] Pixels(OBTEDORChart chart)
        {
            // Pixels are read row by row, with i % Width as x and i / Width as y, so equal arrays
            // mean identical images.
            using (Bitmap bmp = chart.ExportToBitmap())
                return Enumerable.Range(0, bmp.Width * bmp.Height).Select(i => bmp.GetPixel(i % bmp.Width, i / bmp.Width)).ToArray();
        }

        [Fact]
        public void RemovingEveryPlotShowsNoDataAgain()
        {
            using (OBTEDORChart chart = new OBTEDORChart(), blank = new OBTEDORChart())
            {
                chart.Size = blank.Size = new Size(200, 150);
                chart.Plots.Add(new PlotD(new[] { P(0, 0), P(1, 2) }, "one", Color.Red));
                chart.Plots.Add(new PlotD(new[] { P(0, 1), P(1, 1) }, "two", Color.Blue));
                // A first plot without points leaves the bounds to the others.
                chart.Plots[0] = new PlotD();
                chart.Plots.RemoveAt(1);
                chart.Plots.RemoveAt(0);
                // With every plot removed, the chart must draw exactly like a new, empty chart of
                // the same size.
                Assert.Equal(Pixels(blank), Pixels(chart));
            }
        }

        [Fact]
        public void ExportToBitmapGivesTheChartSize()
        {
            using (OBTEDORChart chart = new OBTEDORChart())
            {
                chart.Size = new Size(400, 300);
                chart.Plots.Add(new PlotD(new[] { P(0, 0), P(1, 2) }, "one", Color.Red));
                chart.Plots.Add(new PlotD(new[] { P(0, 1), P(1, 1) }, "two", Color.Blue));
                // The exported bitmap takes the control's size rather than a fixed one.
                using (Bitmap bmp = chart.ExportToBitmap())
                    Assert.Equal(new Size(400, 300), bmp.Size);
            }
        }
    }
}
