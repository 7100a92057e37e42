/*
 * Enumerations listing the option choices the simulator's settings are built from: tyre and wheel
 * kinds, nitro trigger mode, gearbox and driveline layouts, and weather conditions.
 */
namespace OBTEDOR.SyvaLio.Simulator
{
	public enum TyreType
	{
		Tyre_Race_Drag,
		Tyre_Track_Day,
		Tyre_Super_Sport,
		Tyre_Sport,
		Tyre_Road,
	}
	public enum WheelType
	{
		Wheel_Steel,
		Wheel_Alloy,
	}
	public enum NitroType
	{
		GearAndRpm,
		TimeDelay,
	}
    public enum GearBoxConfig
    {
        GearBox_Manual,
        GearBox_Automatic,
    }
    public enum DriveLineConfig
    {
        DriveLine_Fwd,
        DriveLine_Rwd,
        DriveLine_Awd,
    }
	public enum WeatherType
	{
		Weather_Dry,
		Weather_Damp,
		Weather_Wet,
	}
}
