/*
 * Simulation tests on the sample project, which must sit in the test output folder as sample.vrp.
 * They check the order and range of the simulated figures, that a rerun gives the same results,
 * that a change of wheel type has an effect, and that validation and the project reader give their
 * exact error messages. The other test classes also use Sample.
 */
using System;
using System.IO;
using OBTEDOR.SyvaLio;
using OBTEDOR.SyvaLio.Car;
using OBTEDOR.SyvaLio.Simulator;
using Xunit;

// The tests share the user's preference and licence files and the windows of one process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SimulateTests
    {
        public static string Sample
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.vrp"); }
        }

        [Fact]
        public void SampleSimulatesWithOrderedFigures()
        {
            Project project = Start.Program.Open(Sample);
            Start.Program.Simulate(project);

            // Simulate produces results for the main vehicle, the first comparison and the first
            // opponent alike, and each is checked.
            foreach (Vehicle v in new[] { project.Vehicle, (Vehicle)project.Comparisons[0], (Vehicle)project.Race.Opponents[0] })
            {
                SimResults r = v.SimResults;
                // The times must rise in order: 60 ft, then 60 mph, then the quarter mile.
                Assert.True(r.ZeroTo60ft_s > 0 && r.ZeroTo60ft_s < r.ZeroTo60mph_s && r.ZeroTo60mph_s < r.ZeroToQuarterMile_s);
                Assert.False(double.IsNaN(r.MaxPower_bhp) || double.IsInfinity(r.SpeedAtQuarterMile_mph));
            }
            Assert.InRange(project.Vehicle.SimResults.ZeroToQuarterMile_s, 13.5, 15.5);
        }

        [Fact]
        public void SecondRunOfTheSimulatorGivesTheSameFigures()
        {
            Project project = Start.Program.Open(Sample);
            project.Environment.AirTemperature = 35;
            Vehicle opponent = (Vehicle)project.Race.Opponents[0];
            // Only the opponent is run, with the environment changed to 35 degrees.
            opponent.runSim(project.Environment);
            double power = opponent.sim.extractMaximumPower_bhp();
            double quarterMile = opponent.SimResults.ZeroToQuarterMile_s;

            // A second runSimulation on the same sim object must succeed and match the first run
            // exactly, so no state from the first run changes the second; milesToMetres(0.25)
            // gives the quarter-mile distance.
            Assert.True(opponent.sim.runSimulation());
            Assert.Equal(power, opponent.sim.extractMaximumPower_bhp());
            Assert.Equal(quarterMile, opponent.sim.extractTimeToDistance_s(SI.milesToMetres(0.25)));
        }

        [Fact]
        public void SteelWheelsAreHeavierThanAlloy()
        {
            Project project = Start.Program.Open(Sample);
            Start.Program.Simulate(project);
            double alloy = project.Vehicle.SimResults.ZeroToQuarterMile_s;
            project.Vehicle.FrontWheel.WheelType = project.Vehicle.RearWheel.WheelType = WheelType.Wheel_Steel;
            // Only the main vehicle is run again, and the heavier steel wheels must give a slower
            // quarter mile.
            project.Vehicle.runSim(project.Environment);
            Assert.True(project.Vehicle.SimResults.ZeroToQuarterMile_s > alloy);
        }

        [Fact]
        public void ValidationRejectsOutOfRangeValue()
        {
            Project project = Start.Program.Open(Sample);
            project.Vehicle.Chassis.DragCoefficient = 0.7;
            // xUnit's Assert.Throws needs the exact type Exception, not a subclass; 0.7 is above
            // the upper bound of 0.6.
            Exception e = Assert.Throws<Exception>(() => project.validateProject());
            Assert.Equal("Drag coefficient must be between 0.2 and 0.6", e.Message);
        }

        [Fact]
        public void ReaderRefusesUnknownEnumText()
        {
            string path = Path.Combine(Path.GetTempPath(), "unknown-enum.vrp");
            // An enum name the reader does not know fails the whole open, and the message gets a
            // "Cannot read project file:" prefix.
            File.WriteAllText(path, File.ReadAllText(Sample).Replace("Weather_Dry", "Weather_Foggy"));
            Exception e = Assert.Throws<Exception>(() => new Project().open(path));
            Assert.Equal("Cannot read project file: Weather type does not exist", e.Message);
        }

        [Fact]
        public void OpenRefusesOtherExtension()
        {
            // car.txt is rejected for its extension without the file existing, so the extension
            // check comes before any read.
            Exception e = Assert.Throws<Exception>(() => new Project().open("car.txt"));
            Assert.Equal("Not a valid SyvaLio project file.", e.Message);
        }
    }
}
