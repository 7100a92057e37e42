using System;
namespace OBTEDOR.SyvaLio.Simulator{
	/// <summary>
	/// PowerCorrection Class. Used to represent the adjustments that can be made to account for various air pressures.
	/// Power Correction breaks them up into various pressure settings.
	/// </summary>
	public class PowerCorrection
	{
		#region Fields
		/// <summary>
		/// The air temperature in Celsius.
		/// </summary>
		private double dAirTemperature = double.NaN;
		/// <summary>
		/// The air pressure in Pascal.
		/// </summary>
		private double dAirPressure = double.NaN;
        /// <summary>
        /// The name of the std correction, can be blank.
        /// </summary>
        private string strStandardName = string.Empty;
		#endregion

		#region Properties

		#endregion

		#region Constructors
        /// <summary>
        /// Constructor to create a new instance of the PowerCorrection object.
        /// </summary>
        /// <param name="standardName">The standard name. Can be blank.</param>
        /// <param name="airTemperature_c">Air Temperature in degrees C and must not be NaN, + or - infinity.</param>
        /// <param name="airPressure_pa">Air Pressure in Pascal and must not be NaN, + or - infinity.</param>
        public PowerCorrection(string standardName, double airTemperature_c, double airPressure_pa)
        {
            // Only finite values are accepted, so later correction arithmetic never has to handle
            // NaN or infinity. No range beyond finiteness is enforced, so negative pressures or
            // temperatures are accepted.
            if (airTemperature_c.Equals(Double.NaN) || airTemperature_c == Double.NegativeInfinity || airTemperature_c == Double.PositiveInfinity)
                throw new ArgumentOutOfRangeException("airTemperature_c", "Air Temperature out of range.");

            if (airPressure_pa.Equals(Double.NaN) || airPressure_pa == Double.NegativeInfinity || airPressure_pa == Double.PositiveInfinity)
                throw new ArgumentOutOfRangeException("airPressure_pa", "Air Pressure out of range.");

            // The name is not checked, so a null name is stored and Name and ToString then return
            // null.
            this.strStandardName = standardName;
            this.dAirPressure = airPressure_pa;
            this.dAirTemperature = airTemperature_c;

        }

		#endregion

		#region Methods

        /// <summary>
        /// Returns the name of the PowerCorrection.
        /// </summary>
        public string Name
        {
            get { return this.strStandardName; }
        }

		/// <summary>
		/// Returns the Air Pressure in Pa.
		/// </summary>
		public double AirPressure_pa
		{
			get{return dAirPressure;}
		}

		/// <summary>
		/// Returns the Air Temperature in Celsius.
		/// </summary>
		public double AirTemperature_c
		{
			get{return dAirTemperature;}
		}

        /// <summary>
        /// Overridden ToString to return the Name
        /// </summary>
        /// <returns>PowerCorrection.Name</returns>
        public override string ToString()
        {
            // Returns Name so a list or combo box shows the standard's name for each instance.
            return Name;
        }

		#endregion
	}
}
