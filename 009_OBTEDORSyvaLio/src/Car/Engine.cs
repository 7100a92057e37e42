/*
 * Holds one vehicle's engine settings: size, launch speed, rev-limiter cut-in speed, a
 * power-correction object, and an EngineData record of speed, torque and power arrays. The project
 * reader sets the scalar values and power correction through the setters. It fills the arrays
 * inside the single EngineData instance that is created with the engine.
 */
using OBTEDOR.SyvaLio.Simulator;


namespace OBTEDOR.SyvaLio.Car
{
	public class Engine
	{
		private double engineSize;
		private double launchSpeed;
		private double revLimiterCutInSpeed;
		private EngineData engineData = new EngineData();
		/// <summary>
		/// Starts as a PowerCorrection built from null and two zeros until a caller assigns one
		/// through the setter.
		/// </summary>
		private PowerCorrection pcf = new PowerCorrection(null, 0, 0);

		
		public Engine()
		{
			
		}

		public PowerCorrection PowerCorrection
		{
			get
			{
				return pcf;
			}

			set
			{
				pcf = value;
			}
		}

		public double LauchSpeed
		{
			get
			{
				return launchSpeed;
			}

			set
			{
				launchSpeed = value;
			}
		}

		public double EngineSize
		{
			get
			{
				return engineSize;
			}

			set
			{
				engineSize = value;
			}
		}

		public double RevLimiterCutInSpeed
		{
			get
			{
				return revLimiterCutInSpeed;
			}

			set
			{
				revLimiterCutInSpeed = value;
			}
		}

		/// <summary>
		/// Read-only, so callers assign the speed, torque and power arrays on this same instance
		/// rather than replacing it.
		/// </summary>
		public EngineData EngineData
		{
			get
			{
				return engineData;
			}
		}
	}

	/// <summary>
	/// Data types to keep track of engine's speed, power and torque
	/// </summary>
	public class EngineData
	{
		/// <summary>
		/// All three arrays are null until assigned, and nothing here requires them to have equal
		/// lengths.
		/// </summary>
		public double[] power;
		public double[] torque;
		public double[] speed;
	}
}
