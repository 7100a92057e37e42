/*
 * Holds a wheel's type and rim diameter without checks; the report writes both for the front and
 * rear wheels, the type through WheelTypeHelper.getName.
 */
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.Car
{
	public class Wheel
	{
		#region Fields
		
		private WheelType wheelType;
		private double rimDiameter;

		#endregion

		#region Constructor

		public Wheel()
		{
		}

		#endregion

		#region Getters/Setters

		public double RimDiameter
		{
			set{ rimDiameter = value; }
			get{ return rimDiameter; }
		}

		public WheelType WheelType
		{
			set{ wheelType = value; }
			get{ return wheelType; }
		}

		#endregion

	}
}
