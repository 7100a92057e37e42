/*
 * Tests for parameter sweeps. Start.Program.Sweep and Sweep2 run a SingleSweeper or DoubleSweeper
 * over the sample project. The tests check the row counts, that each swept vehicle value is put
 * back afterwards, the VRException messages for bad settings, and that the optimum search skips
 * rows marked as failed.
 */
using System;
using System.Collections;
using OBTEDOR.SyvaLio;
using Xunit;

namespace Tests
{
    public class SweepTests
    {
        [Fact]
        public void SingleSweepOverMassGivesTenRowsAndRestoresTheMass()
        {
            Project project = Start.Program.Open(SimulateTests.Sample);
            double mass = project.Vehicle.Chassis.Mass;
            SingleSweeper sweeper = Start.Program.Sweep(project, "Mass", 1200, 1600);
            // Ten rows from 1200 to 1600 step by 400 / 9, about 44.44 kg, so the last value is
            // compared to 6 decimal places.
            Assert.Equal(10, sweeper.Sweeps.Count);
            Assert.Equal(1200.0, sweeper.extractMass_kg()[0]);
            Assert.Equal(1600.0, sweeper.extractMass_kg()[9], 6);
            // The sweep must put back the chassis mass it changed.
            Assert.Equal(mass, project.Vehicle.Chassis.Mass);
            Assert.True(sweeper.optimum0toQuarterMileExists());
        }

        [Fact]
        public void DoubleSweepGivesTwentyFiveRows()
        {
            Project project = Start.Program.Open(SimulateTests.Sample);
            DoubleSweeper sweeper = Start.Program.Sweep2(project, "Mass", 1200, 1600, "Final_Drive_Ratio", 3.0, 4.2);
            // Five values of each parameter give 5 × 5 = 25 rows, and afterwards the final drive
            // ratio is back at the sample's 3.62.
            Assert.Equal(25, sweeper.Sweeps.Count);
            Assert.Equal(3.62, project.Vehicle.GearBox.FinalDriveRatio);
        }

        [Fact]
        public void SweepsRefuseBadSettings()
        {
            Project project = Start.Program.Open(SimulateTests.Sample);
            Assert.Equal("The minimum parameter value must be less than the maximum parameter value.",
                Assert.Throws<VRException>(() => Start.Program.Sweep(project, "Mass", 1200, 1200)).Message);
            Assert.Equal("The maximum parameter for the Weight Distribution must be between 0 and 100",
                Assert.Throws<VRException>(() => Start.Program.Sweep(project, "Front_Axle_Weight_Distribution", 40, 120)).Message);
            Assert.Equal("Parameter must be set to a valid sweep parameter.",
                Assert.Throws<VRException>(() => Start.Program.Sweep(project, "Colour", 1, 2)).Message);
            Assert.Equal("The sweep parameters cannot be the same.",
                Assert.Throws<VRException>(() => Start.Program.Sweep2(project, "Mass", 1, 2, "Mass", 3, 4)).Message);
        }

        /// <summary>
        /// Builds a row with only mass and 0–60 mph time set, enough for the optimum search.
        /// </summary>
        static Sweep Row(double mass, double zeroTo60mph)
        {
            Sweep s = new Sweep();
            s.mass = mass;
            s.zeroTo60mph_s = zeroTo60mph;
            return s;
        }

        [Fact]
        public void OptimumSkipsFailedRuns()
        {
            Project project = Start.Program.Open(SimulateTests.Sample);
            // The 1 to 2 range does not matter here, because Sweeps is replaced before the optimum
            // is searched.
            SingleSweeper sweeper = new SingleSweeper(project.Vehicle, project.Environment, SweepParameterList.Mass, 1, 2);
            double best, mass;

            // A time of -1.0 marks a failed run: the lowest real time, 6.1 at 1200 kg, wins over
            // the -1.0 at 1000 kg.
            sweeper.Sweeps = new ArrayList { Row(1000, -1.0), Row(1100, 6.5), Row(1200, 6.1), Row(1300, 6.3) };
            sweeper.extractOptimum0to60mph(out best, out mass);
            Assert.Equal(6.1, best);
            Assert.Equal(1200, mass);

            sweeper.Sweeps = new ArrayList { Row(1000, -1.0), Row(1100, -1.0) };
            // When every row has failed, no optimum exists.
            Assert.False(sweeper.optimum0to60mphExists());
        }
    }
}
