/*
 * Round-trip tests for project files, plus tests for the generated report and the user
 * preferences. Projects are opened from the shared sample, changed, saved to the temp folder and
 * read back, and each value is compared. The report tests read the script file that
 * Start.Program.Report returns. The preference test writes vr.ini in application data and puts
 * back its earlier contents in a finally block, so other tests see the file as it was.
 */
using System;
using System.IO;
using OBTEDOR.SyvaLio;
using OBTEDOR.SyvaLio.Car;
using OBTEDOR.SyvaLio.Simulator;
using OBTEDOR.SyvaLio.Utilities;
using Xunit;

namespace Tests
{
    public class ProjectFileTests
    {
        /// <summary>
        /// Files go to the system temp folder under fixed names, so each run overwrites the last.
        /// </summary>
        static string Temp(string name)
        {
            return Path.Combine(Path.GetTempPath(), name);
        }

        /// <summary>
        /// Returns the i-th member of enum T, wrapping by modulo so any non-negative i works; for
        /// an enum of 4 members, i = 5 gives the member at index 1.
        /// </summary>
        static T Member<T>(int i)
        {
            Array values = Enum.GetValues(typeof(T));
            return (T)values.GetValue(i % values.Length);
        }

        [Fact]
        public void SaveThenOpenGivesBackEveryValue()
        {
            // Six rounds reach every member of every enum the writer writes.
            for (int i = 0; i < 6; i++)
            {
                Project project = Start.Program.Open(SimulateTests.Sample);
                Vehicle v = project.Vehicle;
                v.Chassis.DriveConfig = Member<DriveLineConfig>(i);
                v.Chassis.DragCoefficientType = Member<DragCoefficientConfig>(i);
                v.GearBox.GearBoxConfig = Member<GearBoxConfig>(i);
                v.FrontWheel.WheelType = Member<WheelType>(i);
                // The rear side uses i + 1 so that front and rear differ whenever the enum has
                // more than one member, which shows each side is written on its own.
                v.RearWheel.WheelType = Member<WheelType>(i + 1);
                v.FrontTyre.TyreType = Member<TyreType>(i);
                v.RearTyre.TyreType = Member<TyreType>(i + 1);
                project.Environment.WeatherType = Member<WeatherType>(i);
                project.Environment.AirTemperature = 15.5 + i;

                string first = Temp("saved-" + i + ".vrp"), second = Temp("resaved-" + i + ".vrp");
                project.save(first);
                Project reopened = new Project();
                reopened.open(first);
                reopened.save(second);

                // Identical text from the first and second save shows that opening and saving
                // again loses or changes nothing.
                Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
                Assert.Equal(Member<TyreType>(i + 1), reopened.Vehicle.RearTyre.TyreType);
                Assert.Equal(Member<DragCoefficientConfig>(i), reopened.Vehicle.Chassis.DragCoefficientType);
                Assert.Equal(Member<WeatherType>(i), reopened.Environment.WeatherType);
                Assert.Equal(15.5 + i, reopened.Environment.AirTemperature);
                Assert.Equal(v.Engine.EngineData.torque, reopened.Vehicle.Engine.EngineData.torque);
                // The sample holds exactly one comparison vehicle and an opponent whose first
                // power-adder stage adds 80.
                Assert.Single(reopened.Comparisons);
                Vehicle opponent = (Vehicle)reopened.Race.Opponents[0];
                Assert.Equal("Rival Muscle Car 1970", opponent.Description);
                Assert.Equal(80, opponent.PowerAdder.Stages[0].increasePower);
            }
        }

        [Fact]
        public void FractionalStagesAndOpponentsSurviveASaveWithoutComparisons()
        {
            string path = Temp("fractional-stage.vrp");
            // Integer stage values in the sample are replaced with fractional ones; if the
            // searched text were missing, Replace would leave the file as it was and the asserts
            // below would fail.
            File.WriteAllText(path, File.ReadAllText(SimulateTests.Sample)
                .Replace("<start-percent>50</start-percent>", "<start-percent>37.5</start-percent>")
                .Replace("<time-to-max-power>1</time-to-max-power>", "<time-to-max-power>1.5</time-to-max-power>"));
            Project project = Start.Program.Open(path);
            // A null comparison list saves as none and comes back as an empty list, not null.
            project.Comparisons = null;
            project.save(path);

            Project reopened = Start.Program.Open(path);
            Assert.Empty(reopened.Comparisons);
            Stage stage = ((Vehicle)reopened.Race.Opponents[0]).PowerAdder.Stages[0];
            Assert.Equal(37.5, stage.startPercent);
            Assert.Equal(1.5, stage.timeToMaxBhp);
        }

        [Fact]
        public void VehicleHolderKeepsAMissingDescription()
        {
            Assert.Null(new VehicleHolder().Description);
        }

        [Fact]
        public void ReportHoldsSimulatedFiguresAndDisplayNames()
        {
            string dir = Temp("report");
            // Report writes its output into the given folder and returns the path of a script
            // file, read here as text.
            string js = File.ReadAllText(Start.Program.Report(Start.Program.Open(SimulateTests.Sample), dir));
            Assert.Contains("var manufacturer = \"Sample\";", js);
            // Finding "n.a." would mean no quarter-mile time was produced; the report is made from
            // a project that was opened but never simulated here.
            Assert.DoesNotContain("var timeQuarterMile_s = \"n.a.\";", js);
            // Enum values reach the report as display names such as "Rear Wheel".
            Assert.Contains("var driveLineType = \"Rear Wheel\";", js);
            Assert.Contains("var transmissionType = \"Manual\";", js);
            Assert.Contains("var frontWheelType = \"Alloy\";", js);
            Assert.Contains("var frontTyreType = \"Sport\";", js);
        }

        [Fact]
        public void PreferencesReachTheReportAndImageHeightIsClamped()
        {
            string ini = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "vr.ini");
            // The earlier vr.ini text is kept, or null if there was none, so the finally block can
            // restore or delete it.
            string kept = File.Exists(ini) ? File.ReadAllText(ini) : null;
            try
            {
                VRConfig config = VRConfig.Create();
                config.CompanyName = "Acme Tuning";
                config.CompanyDescription = "Power = torque x speed";
                config.AllowDescription = true;
                config.ImageHeight = 400;
                config.Save();
                // This change after Save is never saved, so the next Create must return the saved
                // name.
                config.CompanyName = "changed in memory";

                config = VRConfig.Create();
                Assert.Equal("Acme Tuning", config.CompanyName);
                Assert.Equal("Power = torque x speed", config.CompanyDescription);
                Assert.True(config.AllowDescription);

                string js = File.ReadAllText(Start.Program.Report(Start.Program.Open(SimulateTests.Sample), Temp("report-prefs")));
                Assert.Contains("var companyname = \"Acme Tuning\";", js);
                // A height of 400 was saved, but the report carries 150.
                Assert.Contains("var imageheight = \"150\";", js);
            }
            finally
            {
                if (kept == null) File.Delete(ini); else File.WriteAllText(ini, kept);
            }
        }
    }
}
