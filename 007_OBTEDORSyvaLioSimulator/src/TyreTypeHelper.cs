/*
 * Pairs each TyreType member with a display string ("Road", "Track Day", "Sport", "Super Sport")
 * and converts in both directions. getName and getValue are inverses over those four pairs.
 */
using System;
namespace OBTEDOR.SyvaLio.Simulator
{
    public class TyreTypeHelper
    {
        private static string Road = "Road";
        private static string Track_Day = "Track Day";
        private static string Sport = "Sport";
        private static string Super_Sport = "Super Sport";

        public static string getName(TyreType value)
        {
            if (value.Equals(TyreType.Tyre_Track_Day))
            {
                return Track_Day;
            }
            else if (value.Equals(TyreType.Tyre_Sport))
            {
                return Sport;
            }
            else if (value.Equals(TyreType.Tyre_Super_Sport))
            {
                return Super_Sport;
            }
            else if (value.Equals(TyreType.Tyre_Road))
            {
                return Road;
            }

            // Returns null, not an exception, for an int cast to TyreType that matches no member.
            return null;

        }

        public static TyreType getValue(string name)
        {

            // Comparisons are exact and case-sensitive, so "Sport" and "Super Sport" each match
            // only their own branch. "sport" or a string with a trailing space throws, and a null
            // name throws NullReferenceException at the first Equals.
            if (name.Equals(Track_Day))
            {
                return TyreType.Tyre_Track_Day;
            }
            else if (name.Equals(Sport))
            {
                return TyreType.Tyre_Sport;
            }
            else if (name.Equals(Super_Sport))
            {
                return TyreType.Tyre_Super_Sport;
            }
            else if (name.Equals(Road))
            {
                return TyreType.Tyre_Road;
            }

            throw new Exception("Unable to find a matching enum type for: " + name);
        }
    }
}
