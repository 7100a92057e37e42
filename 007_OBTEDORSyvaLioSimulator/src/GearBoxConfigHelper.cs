/*
 * Translates GearBoxConfig members to the display strings "Manual" and "Automatic" and back, so a
 * string returned by getName maps back to the same member through getValue.
 */
using System;
namespace OBTEDOR.SyvaLio.Simulator
{
    public class GearBoxConfigHelper
    {
        private static string Manual = "Manual";
        private static string Automatic = "Automatic";

        public static string getName(GearBoxConfig value)
        {
            if( value.Equals(GearBoxConfig.GearBox_Automatic))
            {
                return Automatic;
            }else if( value.Equals(GearBoxConfig.GearBox_Manual))
            {
                return Manual;
            }

            // An unknown enum value gives null, while getValue throws on an unknown string.
            return null;
        }

        public static GearBoxConfig getValue(string name)
        {
            // Exact, case-sensitive match, so "manual" throws.
            if (name.Equals(Manual))
            {
                return GearBoxConfig.GearBox_Manual;
            }
            else if (name.Equals(Automatic))
            {
                return GearBoxConfig.GearBox_Automatic;
            }

            throw new Exception("Unable to find a matching enum type for: " + name);
        }
    }
}
