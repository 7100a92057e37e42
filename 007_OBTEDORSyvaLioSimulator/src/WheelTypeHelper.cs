/*
 * Maps WheelType members to the strings "Alloy" and "Steel" and back. getName returns null for an
 * unmatched value, while getValue throws for an unmatched string.
 */
using System;
namespace OBTEDOR.SyvaLio.Simulator
{
    public class WheelTypeHelper
    {
        private static string Alloy = "Alloy";
        private static string Steel = "Steel";

        public static string getName(WheelType value)
        {
            if (value.Equals(WheelType.Wheel_Alloy))
            {
                return Alloy;
            }
            else if (value.Equals(WheelType.Wheel_Steel))
            {
                return Steel;
            }

            return null;
        }

        public static WheelType getValue(string name)
        {
            // Exact, case-sensitive comparison, so "alloy" falls through to the exception; a null
            // name throws at the first Equals.
            if (name.Equals(Alloy))
            {
                return WheelType.Wheel_Alloy;
            }
            else if (name.Equals(Steel))
            {
                return WheelType.Wheel_Steel;
            }

            throw new Exception("Unable to find a matching enum type for: " + name);
        }
    }
}
