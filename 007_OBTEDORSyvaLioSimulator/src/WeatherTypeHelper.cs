/*
 * Converts WeatherType members to "Dry", "Wet" or "Damp" and back; the two methods are inverses
 * over those three pairs.
 */
using System;
namespace OBTEDOR.SyvaLio.Simulator
{
    public class WeatherTypeHelper
    {
        private static string Dry = "Dry";
        private static string Wet = "Wet";
        private static string Damp = "Damp";

        public static string getName(WeatherType value)
        {
            if (value.Equals(WeatherType.Weather_Damp))
            {
                return Damp;
            }
            else if (value.Equals(WeatherType.Weather_Dry))
            {
                return Dry;
            }
            else if (value.Equals(WeatherType.Weather_Wet))
            {
                return Wet;
            }

            // An enum value that matches no member yields null rather than an exception.
            return null;
        }

        public static WeatherType getValue(string name)
        {
            // Exact, case-sensitive match: any other string, such as "dry", throws, and a null
            // name throws at the first Equals.
            if (name.Equals(Dry))
            {
                return WeatherType.Weather_Dry;
            }
            else if (name.Equals(Damp))
            {
                return WeatherType.Weather_Damp;
            }
            else if (name.Equals(Wet))
            {
                return WeatherType.Weather_Wet;
            }

            throw new Exception("Unable to find a matching enum type for: " + name);
        }


    }
}
