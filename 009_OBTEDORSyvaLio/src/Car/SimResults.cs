/*
 * Carries the figures from one simulated run: peak power and torque, top speed, and elapsed times
 * and speeds at fixed speeds and distances, with the unit given by each name's suffix. Every value
 * starts at 0, and the properties store whatever they are given without checks.
 */
namespace OBTEDOR.SyvaLio.Car
{
	public class SimResults
	{
		/// <summary>
		/// The report treats any value of 0 or less as missing and prints "n.a." instead, so a
		/// field that is never set appears as n.a.
		/// </summary>
		private double maxPower_bhp = 0;
		private double maxTorque_Nm = 0;
		private double topSpeed_mph = 0;
		private double zeroTo60mph_s = 0;
		private double zeroTo100mph_s = 0;
		private double zeroToMaxSpeed_s = 0;
		private double zeroTo60ft_s = 0;
		private double zeroToQuarterMile_s = 0;
		private double zeroTo1000m_s = 0;
		private double speedAt60ft_mph = 0;
		private double speedAtQuarterMile_mph = 0;
		private double speedAt1000m_mph = 0;
		private double etSpeed_mph = 0;

		/// <summary>
		/// The report does not print this value directly; whenever SimResults is present it takes
		/// peak power from the simulator instead.
		/// </summary>
		public double MaxPower_bhp
		{
			get{ return maxPower_bhp; }
			set{ maxPower_bhp = value; }
		}
		
		public double MaxTorque_Nm
		{
			get{ return maxTorque_Nm; }
			set{ maxTorque_Nm = value; }
		}

		public double TopSpeed_mph
		{
			get{ return topSpeed_mph; }
			set{ topSpeed_mph = value; }
		}

		public double ZeroTo60mph_s
		{
			get{ return zeroTo60mph_s; }
			set{ zeroTo60mph_s = value; }
		}

		public double ZeroTo100mph_s
		{
			get{ return zeroTo100mph_s; }
			set{ zeroTo100mph_s = value; }
		}

		public double ZeroToMaxSpeed_s
		{
			get{ return zeroToMaxSpeed_s; }
			set{ zeroToMaxSpeed_s = value; }
		}

		public double ZeroTo60ft_s
		{
			get{ return zeroTo60ft_s; }
			set{ zeroTo60ft_s = value; }
		}

		public double SpeedAt60ft_mph
		{
			get{ return speedAt60ft_mph; }
			set{ speedAt60ft_mph = value; }
		}

		public double ZeroToQuarterMile_s
		{
			get{ return zeroToQuarterMile_s; }
			set{ zeroToQuarterMile_s = value; }
		}

		public double SpeedAtQuarterMile_mph
		{
			get{ return speedAtQuarterMile_mph; }
			set{ speedAtQuarterMile_mph = value; }
		}

		public double ZeroTo1000m_s
		{
			get{ return zeroTo1000m_s; }
			set{ zeroTo1000m_s = value; }
		}

		public double SpeedAt1000m_mph
		{
			get{ return speedAt1000m_mph; }
			set{ speedAt1000m_mph = value; }
		}

		public double TerminalSpeed_mph
		{
			get{ return etSpeed_mph; }
			set{ etSpeed_mph = value; }
		}

	}
}
