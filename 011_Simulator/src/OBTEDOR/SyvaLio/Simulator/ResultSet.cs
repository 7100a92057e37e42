using System;
using System.Collections.Generic;

namespace OBTEDOR.SyvaLio.Simulator
{
    #region Main ResultSet.cs Class
    /// <summary>
    /// ResultSet class to represent the calculated result data from a simulation.
    /// Includes each data channel as specified in the simulation specification.
    /// </summary>
    public class ResultSet
    {
        #region Member Data
        private string strVehicleName;
        private ResultChannel chnConstantPower;
        private ResultChannel chnDistance;
        private ResultChannel chnGearShift;
        private ResultChannel chnLaunchTract;
        private ResultChannel chnMaxTract;
        private ResultChannel chnRefVelocity;
        private ResultChannel chnTotalResistance;
        private ResultChannel chnTime;
        private ResultChannel chnTractSupplied;
        private ResultChannel chnVelocity;
        private ResultChannel chnAcceleration;
        private ResultChannel chnGearNumber;
        private ResultChannel chnOutputEnginePower;
        /// <summary>
        /// The list of geat channels.
        /// </summary>
        public List<Gear> GearChannels;		
		/// <summary>
		/// Extra data channels required by custom simulations
		/// </summary>
		public List<ResultChannel> ExtraChannels;
		#endregion

		#region ResultSetMethods
		/// <summary>
		/// Every channel starts null and stays null until it is assigned. GearChannels is not
		/// created here and is null until assigned.
		/// </summary>
		public ResultSet()
		{
			strVehicleName = "";
			chnConstantPower = null;
			chnDistance = null;
			chnGearShift = null;
			chnLaunchTract = null;
			chnMaxTract = null;
			chnRefVelocity = null;
			chnTotalResistance = null;
			chnTime = null;
			chnTractSupplied = null;
			chnVelocity = null;
			chnAcceleration = null;
			chnGearNumber = null;
            chnOutputEnginePower = null;
            ExtraChannels = new List<ResultChannel>();
		}

		/// <summary>
		/// Gets or sets the name of the vehicle in use. A null value is stored as empty.
		/// </summary>
		public string VehicleName
		{
            get { return strVehicleName; }
			// A null value is stored as empty, so VehicleName never returns null.
			set
			{
				if (value == null)
				{
					strVehicleName = string.Empty;
					return;
				}
				strVehicleName = value;
			}
		}

		#region Property Accessors for individual ResultSet Channels.
		/// <summary>
		/// The channel setters all reject null. Once a channel is assigned it can be replaced but
		/// never cleared. Until then the getter returns null.
		/// </summary>
		public ResultChannel ConstantPower
		{
			get{return chnConstantPower;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("ConstantPower", "ResultChannel cannot be null.");
				chnConstantPower = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel Distance
		{
			get{return chnDistance;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("Distance", "ResultChannel cannot be null.");
				chnDistance = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel GearShiftProfile
		{
			get{return chnGearShift;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("GearShiftProfile", "ResultChannel cannot be null.");
				chnGearShift = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel LaunchTraction
		{
			get{return chnLaunchTract;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("LaunchTraction", "ResultChannel cannot be null.");
				chnLaunchTract = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel MaximumTraction
		{
			get{return chnMaxTract;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("MaximumTraction", "ResultChannel cannot be null.");
				chnMaxTract = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel ReferenceVelocity
		{
			get{return chnRefVelocity;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("ReferenceVelocity", "ResultChannel cannot be null.");
				chnRefVelocity = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel TotalResistance
		{
			get{return chnTotalResistance;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("TotalResistance", "ResultChannel cannot be null.");
				chnTotalResistance = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel Time
		{
			get{return chnTime;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("Time", "ResultChannel cannot be null.");
				chnTime = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel TractionSupplied
		{
			get{return chnTractSupplied;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("TractionSupplied", "ResultChannel cannot be null.");
				chnTractSupplied = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel Velocity
		{
			get{return chnVelocity;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("Velocity", "ResultChannel cannot be null.");
				chnVelocity = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel Acceleration
		{
			get{return chnAcceleration;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("Acceleration", "ResultChannel cannot be null.");
				chnAcceleration = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel GearNumber
		{
			get{return chnGearNumber;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("GearNumber", "ResultChannel cannot be null.");
				chnGearNumber = value;
			}
		}
		/// <summary>
		/// Same null rule as ConstantPower.
		/// </summary>
		public ResultChannel EnginePower
		{
			get{return chnOutputEnginePower;}
			set
			{
				if (value==null)
					throw new ArgumentNullException("EnginePower", "ResultChannel cannot be null.");
				chnOutputEnginePower = value;
			}
		}
		#endregion

		#region ExtraChannel Methods

        /// <summary>
        /// Performs a search for the extra result channel specified by name.
        /// </summary>
        /// <param name="name">The name to search for.</param>
        /// <returns>The result channel found.</returns>
		public ResultChannel ExtraChannelSearch(string name)
		{
			// Returns the first channel with an exactly equal (case-sensitive) name, or null when
			// there is none. Duplicate names after the first are never returned.
			ResultChannel result = null;

			// ExtraChannels is a public field and can be set to null from outside. In that case
			// the search returns null.
			if (ExtraChannels != null)
			{
				foreach(ResultChannel c in ExtraChannels)
				{
					if (c.Name == name)
					{
						result=c;
						break;
					}
				}
			}

			return result;
		}

		#endregion
		#endregion
	}

    #endregion
    #region Main SI.cs Class
    /// <summary>
    /// Contains methods for handling SI measurements. Converting to and from SI from and to imperial and similar system.
    /// </summary>
    public class SI
    {
        #region Length Measures
        /// <summary>
        /// Converts a length measurement in inches into metres.
        /// </summary>
        /// <param name="dInches"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double inchesToMetres(double dInches)
        {
            // Every conversion here returns -1 for input rejected by isValidMeasure, which
            // includes negatives and infinity. Because of this, callers must check for -1 before
            // using the result.
            double result = -1;
            if (Helper.isValidMeasure(dInches))
                result = dInches * 0.0254;
            return result;
        }

        /// <summary>
        /// Converts a length measurement from metres into inches.
        /// </summary>
        /// <param name="dMetres"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double metresToInches(double dMetres)
        {
            double result = -1;
            if (Helper.isValidMeasure(dMetres))
                result = dMetres / 0.0254;
            return result;
        }
        #endregion

        #region Velocity Measures
        /// <summary>
        /// Converts a velocity measurement from m/s to Mph.
        /// </summary>
        /// <param name="dMetresSecond"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double metresSecondToMilesHour(double dMetresSecond)
        {
            double result = -1;
            // m/s to km/h, then km/h to mph. For example, 10 m/s gives 36 km/h, which is about
            // 22.37 mph.
            if (Helper.isValidMeasure(dMetresSecond))
                result = dMetresSecond * 3.6 / 1.6093;
            return result;
        }

        /// <summary>
        /// Converts a velocity measurement from Mph to m/s.
        /// </summary>
        /// <param name="dMilesHour"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double milesHourToMetresSecond(double dMilesHour)
        {
            double result = -1;
            // The inverse of metresSecondToMilesHour. For example, 22.37 mph gives about 10 m/s.
            if (Helper.isValidMeasure(dMilesHour))
                result = dMilesHour / 3.6 * 1.6093;
            return result;
        }

        /// <summary>
        /// Converts measurement in miles to metres.
        /// </summary>
        /// <param name="dMiles"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double milesToMetres(double dMiles)
        {
            double result = -1;
            if (Helper.isValidMeasure(dMiles))
                result = dMiles * 1609.34;
            return result;
        }

        /// <summary>
        /// Converts measurement in metres to miles.
        /// </summary>
        /// <param name="dMetres"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double metresToMiles(double dMetres)
        {
            double result = -1;
            if (Helper.isValidMeasure(dMetres))
                result = dMetres / 1609.34;
            return result;
        }
        #endregion
        #region Power Measures
        /// <summary>
        /// Converts from feet to metres
        /// </summary>
        /// <param name="dFeet">Value in feet</param>
        /// <returns>Return Value in metres</returns>
        public static double feetToMetres(double dFeet)
        {
            double result = -1.0;
            if (Helper.isValidMeasure(dFeet))
                result = dFeet * 0.3048;
            return result;
        }

        /// <summary>
        /// Converts from metres to feet
        /// </summary>
        /// <param name="dMetres">Value in metres</param>
        /// <returns>Return Value in feet</returns>
        public static double metresToFeet(double dMetres)
        {
            double result = -1.0;
            if (Helper.isValidMeasure(dMetres))
                result = dMetres / 0.3048;
            return result;
        }


        /// <summary>
        /// Converts a power measurement from BHP to Kilowatts.
        /// </summary>
        /// <param name="dBhp"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double bhpToKilowatts(double dBhp)
        {
            double result = -1;
            if (Helper.isValidMeasure(dBhp))
                result = dBhp * 0.7457;
            return result;
        }

        /// <summary>
        /// Converts a power measurement from BHP to Watts.
        /// </summary>
        /// <param name="dBhp"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double bhpToWatts(double dBhp)
        {
            double result = -1;
            if (Helper.isValidMeasure(dBhp))
                result = dBhp * 745.7;
            return result;
        }

        /// <summary>
        /// Converts a power measurement from Kilowatts to BHP.
        /// </summary>
        /// <param name="dKilowatts"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double kilowattsToBhp(double dKilowatts)
        {
            double result = -1;
            if (Helper.isValidMeasure(dKilowatts))
                result = dKilowatts / 0.7457;
            return result;
        }


        /// <summary>
        /// Converts a power measurement from Watts to BHP.
        /// </summary>
        /// <param name="dWatts"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double WattsToBhp(double dWatts)
        {
            double result = -1;
            if (Helper.isValidMeasure(dWatts))
                result = dWatts / 745.7;
            return result;
        }
        #endregion

        #region Mass Measures

        /// <summary>
        /// Converts a mass measurement from Kilograms to Pounds.
        /// </summary>
        /// <param name="dKilograms"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double kilogramsToPounds(double dKilograms)
        {
            double result = -1;
            if (Helper.isValidMeasure(dKilograms))
                result = dKilograms / 0.4536;
            return result;
        }

        /// <summary>
        /// Converts a mass measurement from Pounds to Kilograms.
        /// </summary>
        /// <param name="dPounds"></param>
        /// <returns>If returned value is -1; then error occurred.</returns>
        public static double poundsToKilograms(double dPounds)
        {
            double result = -1;
            if (Helper.isValidMeasure(dPounds))
                result = dPounds * 0.4536;
            return result;
        }
        #endregion

        #region ISA Air Speccific Atmospheric Conditions

        /// <summary>
        /// Converts measurement in Celsius into Kelvin.
        /// </summary>
        /// <param name="dCelsius">Value to be converted to Kelvin</param>
        /// <returns>A value of -1 indicates an error</returns>
        public static double celsiusToKelvin(double dCelsius)
        {
            if (dCelsius.Equals(Double.NaN))
                return -1;

            // Validation runs on the Kelvin result, so temperatures below -273.15 C return -1.
            double result = dCelsius + 273.15;
            if (Helper.isValidMeasure(result))
                return result;
            else
                return -1;
        }

        /// <summary>
        /// Converts measurement in Kelvin into Celsius.
        /// </summary>
        /// <param name="dKelvin">Value to be converted to Celsius</param>
        /// <returns>A value of -1 indicates an error</returns>
        public static double kelvinToCelsius(double dKelvin)
        {
            double result = -1;
            // Only non-finite input is rejected. Any finite Kelvin value converts, including
            // negatives.
            if (dKelvin.Equals(Double.NaN) || dKelvin == Double.PositiveInfinity || dKelvin == Double.NegativeInfinity)
                return result;

            result = dKelvin - 273.15;
            return result;
        }

        /// <summary>
        /// Converts the air pressure figure from Pascal to Milibar.
        /// </summary>
        /// <param name="dPascal">Value in Pascal to convert to Milibar.</param>
        /// <returns>A value of -1 indicates an error</returns>
        public static double pascalToMilibar(double dPascal)
        {
            double result = -1;
            if (Helper.isValidMeasure(dPascal))
                result = dPascal / 100;
            return result;
        }

        /// <summary>
        /// Converts the air pressure figure from Milibar to Pascal.
        /// </summary>
        /// <param name="dMilibar">Value in Milibar to convert to Pascal.</param>
        /// <returns>A value of -1 indicates an error</returns>
        public static double milibarToPascal(double dMilibar)
        {
            double result = -1;
            if (Helper.isValidMeasure(dMilibar))
                result = dMilibar * 100;
            return result;
        }

        /// <summary>
        /// Converts the air pressure figure from Inches of Mercury to Pascal.
        /// </summary>
        /// <param name="dInHg">Value in Inches of Mercury to convert to Pascal.</param>
        /// <returns>A value of -1 indicates an error</returns>
        public static double inHgToPascal(double dInHg)
        {
            double result = -1;
            // Uses 3388 Pa per inHg. For example, 29.92 inHg gives about 101,369 Pa.
            if (Helper.isValidMeasure(dInHg))
                result = dInHg * 3388.0;
            return result;
        }

        /// <summary>
        /// Converts the air pressure figure from Pascal to Inches of Mercury.
        /// </summary>
        /// <param name="dPascal">Value in Pascal to convert to Inches of Mercury.</param>
        /// <returns>A value of -1 indicates an error</returns>
        public static double pascalToInHg(double dPascal)
        {
            double result = -1;
            if (Helper.isValidMeasure(dPascal))
                result = dPascal / 3388.0;
            return result;
        }
        #endregion

        #region General Measurements
        /// <summary>
        /// Converts measurement in Pound Feet into Newton Metres
        /// </summary>
        /// <param name="lbFt">Value to be converted to Newton Metres</param>
        /// <returns>A value of -1 indicates an error</returns>
        public static double poundFeetToNewtonMetre(double lbFt)
        {
            double result = -1;
            if (Helper.isValidMeasure(lbFt))
                result = lbFt * 1.356;
            return result;
        }

        /// <summary>
        /// Converts measurement in Newton Metres into Pound Feet
        /// </summary>
        /// <param name="Nm">Value to be converted to pound feet</param>
        /// <returns>A value of -1 indicates an error</returns>
        public static double NewtonMetreToPoundFeet(double Nm)
        {
            double result = -1;
            if (Helper.isValidMeasure(Nm))
                result = Nm / 1.356;
            return result;
        }
        #endregion
    }
    #endregion
}
