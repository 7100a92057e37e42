using OBTEDOR.SyvaLio.Car;
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.VREngine
{
    /// <summary>
    /// Reads the engine curves and air values of a project file's vehicle, the one engine data
    /// layout the program defines. Air values the file does not give stay NaN.
    /// </summary>
    public class VRPFileReader : BaseFileReader
    {
        public override bool IsFileReader
        {
            get { return true; }
        }

        protected override void SetupFileReader()
        {
            typeName = "SyvaLio Project Files";
            fileExtension = "*.vrp";
        }

        public override void ReadFile(string fileName)
        {
            Engine engine = new VRProjectReader(fileName, false).Vehicle.Engine;
            EngineSpeed = engine.EngineData.speed;
            EngineTorque = engine.EngineData.torque;
            EnginePower = engine.EngineData.power;
            // The project reader marks an air value the file leaves out as VSim.nullAir.
            Temperature = engine.PowerCorrection.AirTemperature_c == VSim.nullAir ? double.NaN : engine.PowerCorrection.AirTemperature_c;
            Pressure = engine.PowerCorrection.AirPressure_pa == VSim.nullAir ? double.NaN : engine.PowerCorrection.AirPressure_pa;
        }
    }
}
