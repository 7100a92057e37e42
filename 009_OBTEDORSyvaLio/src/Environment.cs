/*
 * Holds the race conditions for a simulation run: road slope angle, start delay, weather type, air
 * temperature and air pressure. Each has a plain getter and setter with no checks. The project
 * reader creates one and fills every property from the file's environment element.
 */
using System;
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio
{
	/// <summary>
	/// Summary description for Environment.
	/// </summary>
	public class Environment
	{
		private double roadAngle;
		private double startDelay;
		private WeatherType weatherType;
		/// <summary>
		/// Air temperature and pressure start at Double.MinValue rather than 0, but loadEnvironment
		/// in the reader overwrites both with 0 when their elements are absent.
		/// </summary>
		private double airTemp = Double.MinValue;
		private double airPressure = Double.MinValue;

		public Environment()
		{
			
		}

		#region GETTERS AND SETTERS

		/// <summary>
		/// Exposes the roadAngle field under this name; the reader fills it from
		/// race/track-slope-angle.
		/// </summary>
		public double SlopeAngle
		{
			get
			{
				return roadAngle;
			}

			set
			{
				roadAngle = value;
			}
		}

		public double AirTemperature
		{
			get
			{
				return airTemp;
			}

			set
			{
				airTemp = value;
			}
		}

		public double AirPressure
		{
			get
			{
				return airPressure;
			}

			set
			{
				airPressure = value;
			}
		}

		public double StartDelay
		{
			get
			{
				return startDelay;
			}

			set
			{
				startDelay = value;
			}
		}

		public WeatherType WeatherType
		{
			get
			{
				return weatherType;
			}

			set
			{
				weatherType = value;
			}
		}

		#endregion
	}
}
