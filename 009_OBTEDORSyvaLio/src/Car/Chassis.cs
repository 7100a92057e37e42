/*
 * Holds a vehicle's body and drivetrain settings as plain properties, with no checks and no
 * derived values. Every numeric field starts at 0, and the drive-line setting starts at its type's
 * default. The report generator writes these values out, and from FrontAxleWeightDist it also
 * works out the rear axle share as 100 minus that value.
 */
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.Car
{
	public class Chassis
	{
		#region Fields
		private double mass;
		private DriveLineConfig driveLine;
		/// <summary>
		/// Drag type defaults to Sports_Car, separate from the numeric drag coefficient, which
		/// starts at 0.
		/// </summary>
		private DragCoefficientConfig dragCoefficientType	= DragCoefficientConfig.Sports_Car;
		private double frontAxleWeightDist;
		private double wheelbase;
		private double dragCoefficient;
		private double height;
		private double width;
		#endregion

		#region Constructor

		public Chassis()
		{
		}

		#endregion

		#region Getters/Setters

		public DriveLineConfig DriveConfig 
		{
			set{ driveLine = value; }
			get{ return driveLine; }
		}

		public double Mass 
		{
			set{ mass = value; }
			get{ return mass; }
		}

		/// <summary>
		/// The report reads this as a percentage, so a value of 60 produces a rear share of 40.
		/// </summary>
		public double FrontAxleWeightDist 
		{
			set{ frontAxleWeightDist = value; }
			get{ return frontAxleWeightDist; }
		}

		public double Wheelbase 
		{
			set{ wheelbase = value; }
			get{ return wheelbase; }
		}

		public double DragCoefficient 
		{
			set{ dragCoefficient = value; }
			get{ return dragCoefficient; }
		}

		public DragCoefficientConfig DragCoefficientType 
		{
			set{ dragCoefficientType = value; }
			get{ return dragCoefficientType; }
		}

		public double Height
		{
			get{ return height;}
			set{ height = value;}
		}

		public double Width
		{
			get{ return width;}
			set{ width = value;}
		}

		#endregion
	}
}
