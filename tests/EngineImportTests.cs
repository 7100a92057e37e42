/*
 * Tests that VRPFileReader reports its file type and reads the sample project's engine curves and
 * air values. It also tests how the reader handles a project without air values and a file that is
 * not a project.
 */
using System;
using System.IO;
using OBTEDOR.SyvaLio.VREngine;
using Xunit;

namespace Tests
{
    public class EngineImportTests
    {
        [Fact]
        public void ReaderReadsEngineCurvesAndAirValues()
        {
            VRPFileReader reader = new VRPFileReader();
            Assert.True(reader.IsFileReader);
            Assert.Equal("*.vrp", reader.GetFileExtension());
            Assert.NotNull(reader.GetImageValue());

            reader.ReadFile(SimulateTests.Sample);
            Assert.Equal(new double[] { 1000, 2000, 3000, 4000, 5000, 6000, 6500, 7000 }, reader.EngineSpeed);
            // Index 4 is the 5000 rpm point of the speed list.
            Assert.Equal(305, reader.EngineTorque[4]);
            Assert.Equal(8, reader.EnginePower.Length);
            Assert.Equal(20, reader.Temperature);
            Assert.Equal(101325, reader.Pressure);
        }

        [Fact]
        public void MissingAirValuesStayNaNAndOtherFilesAreRefused()
        {
            VRPFileReader reader = new VRPFileReader();
            reader.ReadFile(SimulateTests.Sample);

            string path = Path.Combine(Path.GetTempPath(), "no-air.vrp");
            // A copy of the sample with both air elements removed. Read by the same reader, it
            // must replace the earlier 20 and 101325 with NaN while the curves still load.
            File.WriteAllText(path, File.ReadAllText(SimulateTests.Sample)
                .Replace("<air-pressure>101325</air-pressure>", "").Replace("<air-temperature>20</air-temperature>", ""));
            reader.ReadFile(path);
            Assert.True(double.IsNaN(reader.Temperature) && double.IsNaN(reader.Pressure));
            Assert.Equal(7000, reader.EngineSpeed[7]);

            File.WriteAllText(path, "engine speed,torque\n1000,200\n");
            // Text that is not a project file fails in the project reader with a message that
            // starts with this prefix.
            Assert.StartsWith("Cannot read project file: ", Assert.Throws<Exception>(() => reader.ReadFile(path)).Message);
        }
    }
}
