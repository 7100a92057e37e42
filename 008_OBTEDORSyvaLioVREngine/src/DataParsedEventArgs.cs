using System;
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.VREngine
{
    /// <summary>
    /// Carries the result of reading an engine data file. When ParseSuccess is false, EngineImport
    /// ignores every other field.
    /// </summary>
    public class DataParsedEventArgs :EventArgs
    {
        #region Fields

        public readonly bool ParseSuccess;

        public readonly double[] powerData;

        public readonly double[] torqueData;

        public readonly double[] speedData;

        public readonly PowerCorrection pcf;

        #endregion Fields
        /// <summary>
        /// Constructor to create a DataparsedEventArg
        /// </summary>
        /// <param name="parseSuccess">success flag</param>
        /// <param name="power">power data from file</param>
        /// <param name="torque">Torque data from file</param>
        /// <param name="speed">Speed data from file</param>
        /// <param name="powerCorr">power/speed/Torque correction factor (atm, ps, etc)</param>
        public DataParsedEventArgs(bool parseSuccess, double[] power, 
                        double[] torque, double[] speed, PowerCorrection powerCorr)
        {
            ParseSuccess = parseSuccess;

            // The arrays are kept by reference, not copied; readonly stops reassignment but not
            // changes to their elements.
            powerData = power;

            torqueData = torque;

            speedData = speed;

            pcf = powerCorr;
        }
    }//End Class DataParsedEventArgs
}//End Namespace OBTEDOR.SyvaLio.VREngine
