/*
 * Plain record of one power-boost stage's settings, kept in public fields. The full constructor
 * maps _minimumGear to kickInGear and timeToMaxPower to timeToMaxBhp, while the empty constructor
 * leaves every field at 0.
 */
namespace OBTEDOR.SyvaLio.Car
{
	public class Stage
	{
		public double kickInSpeed;
		public double increasePower;
		public int kickInGear;
		public double startPercent;
		public double timeToMaxBhp;

		
		public Stage(int _minimumGear, double _kickInSpeed, double _increasePower, double _startPercent, double timeToMaxPower)
		{
			kickInSpeed = _kickInSpeed;
			increasePower = _increasePower;
			kickInGear = _minimumGear;
			startPercent = _startPercent;
			timeToMaxBhp = timeToMaxPower;
		}

		public Stage()
		{
		}
	}
}
