/*
 * Stores a transmission's gear ratios, final drive ratio, shift delay and gear count. Ratios are
 * addressed by a 1-based gear number through getGearRatio and setGearRatio, and both ignore
 * numbers outside the current array.
 */
using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.Car
{
	public class GearBox
	{
		#region Fields

		private GearBoxConfig gearBoxConfig;

		private double[] gearRatios = new double[7];

		private double finalDriveRatio;
		private double gearShiftDelay;

		private int noGears = 3;

		#endregion

		#region Constructor

		/// <summary>
		/// Replaces the seven-slot array from the field initializer with a three-slot one, so only
		/// gears 1 to 3 can be stored until GearRatios is given a larger array. Setting Gears later
		/// does not resize it.
		/// </summary>
		public GearBox()
		{
			noGears = 3;
			gearRatios = new double[noGears];
		}

		#endregion

		#region Getters/Setters

		public double GearShiftDelay
		{	
			set{ gearShiftDelay = value; }
			get{ return gearShiftDelay; }
		}

		public GearBoxConfig GearBoxConfig
		{
			set{ gearBoxConfig = value; }
			get{ return gearBoxConfig; }
		}

		public double FinalDriveRatio
		{
			set{ finalDriveRatio = value; }
			get{ return finalDriveRatio; }
		}

		public int Gears
		{
			set{ noGears = value; }
			get{ return noGears; }
		}

		public double[] GearRatios 
		{
			set{ gearRatios = value; }
			get{ return gearRatios; }
		}


		#endregion

		#region Methods

		/// <summary>
		/// Gear 2 reads slot 1. Gear 0, a negative number, a gear beyond the array or a null array
		/// all give 0.
		/// </summary>
		public double getGearRatio(int gearNo)
		{
			double gearRatio = 0;
			if(gearRatios != null)
			{
				if(gearNo > 0 && gearNo <= gearRatios.Length)
				{
					int offset = gearNo-1;
					gearRatio = gearRatios[offset];
				}
			}
			return gearRatio;
		}

		public void setGearRatio(int gearNo, double ratio)
		{
			if(gearRatios != null)
			{
				if(gearNo > 0 && gearNo <= gearRatios.Length)
				{
					int offset = gearNo-1;
					gearRatios[offset] = ratio;
				}
			}
		}
		#endregion
	}
}
