/*
 * Tests the drag race analyser's form and its DragStrip control: one strip per result set, and
 * where a car is drawn once the race time passes its finish.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OBTEDOR.SyvaLio;
using Xunit;

namespace Tests
{
    public class DragRaceTests
    {
        [Fact]
        public void RaceOpensOneStripPerVehicle()
        {
            Project project = Start.Program.Open(SimulateTests.Sample);
            new DragRace().LaunchAnalyser(Start.Program.Results(project, project.Race.Opponents, "Opponent"));
            FrmDragRace form = AnalyserTests.OpenForm<FrmDragRace>();
            try
            {
                // Strips are named Car0 and Car1 in the order of the result list: the vehicle,
                // then its opponent.
                Assert.Equal(new[] { "Car0", "Car1" }, form.Controls.OfType<DragStrip>().Select(s => s.Name));
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void StripMaxValueAndCarHeldAtTheFinish()
        {
            DragStrip strip = new DragStrip();
            Assert.Equal(9, strip.MaxValue(new double[] { 3, 9, 1 }));
            // An empty array throws IndexOutOfRangeException rather than giving a default value.
            Assert.Throws<IndexOutOfRangeException>(() => strip.MaxValue(new double[0]));

            using (Form form = new Form())
            {
                strip.Name = "Car0";
                strip.Size = new Size(710, 125);
                form.ClientSize = new Size(710, 125);
                form.Controls.Add(strip);
                form.Show();
                // 400 m strip from x 55 to 635, car 35 by 17 pixels drawn ending at its distance.
                strip.InitialiseData(new double[] { 0, 5, 10 }, new double[] { 0, 250, 500 }, new double[] { 0, 50, 50 }, 400, "Test car");
                // At 9 s the data lie between 250 m at 5 s and 500 m at 10 s, which is past the
                // 400 m length. The car is held at the finish, x 635, and spans x 600 to 635.
                strip.UpdateRace(9);
                using (Bitmap bmp = new Bitmap(710, 125))
                {
                    strip.DrawToBitmap(bmp, new Rectangle(0, 0, 710, 125));
                    // x 617 lies inside the car and y 62 is the strip's middle row, so the pixel
                    // has the car's colour.
                    Assert.Equal(Color.FromArgb(0xb0, 0x30, 0x30).ToArgb(), bmp.GetPixel(617, 62).ToArgb());
                }
            }
        }
    }
}
