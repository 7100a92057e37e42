/*
 * Converts drag-coefficient categories between an int index, the DragCoefficientConfig enum and a
 * display string, and sorts a raw coefficient into a category. getName(int) uses indices 0 to 5,
 * which follow the enum's declaration order. getValue(int) uses a separate list of nine
 * coefficients in 0.05 steps from 0.2 to 0.6. getDragCoefficientType turns a number back into an
 * enum member, and getName(DragCoefficientConfig) gives that member's display string.
 */
using System;
namespace OBTEDOR.SyvaLio.Simulator
{
    public class DragCoefficientHelper
    {
        private static string Low_Profile_Sports_Car = "Low Profie Sports Car";
        private static string Sports_Car = "Sports Car";
        private static string Typical_Modern_Car = "Typical Modern Car";
        private static string Typical_Older_Car = "Typical Older Car";
        private static string Modern_People_Carrier = "Modern People Carrier";
        private static string Box_Car = "Box Car or Van";

        public static string getName( int i)
        {
            // Indices 0 to 5 follow the declaration order of DragCoefficientConfig; any other
            // index, including a negative one, gives "n.a.".
            switch(i)
            {
                case 0: return Low_Profile_Sports_Car;
                case 1: return Sports_Car;
                case 2: return Typical_Modern_Car;
                case 3: return Typical_Older_Car;
                case 4: return Modern_People_Carrier;
                case 5: return Box_Car;
                default: return "n.a.";
            }
        }

        public static string getName(DragCoefficientConfig value)
        {
            // Tests each member in turn. All six members have a branch, so the trailing "n.a." is
            // reached only for a value cast from an int outside 0 to 5.
            if(value.Equals(DragCoefficientConfig.Box_Car))
            {
                return Box_Car;

            }else if (value.Equals(DragCoefficientConfig.Low_Profile_Sports_Car))
            {
                return Low_Profile_Sports_Car;
            }
            else if (value.Equals(DragCoefficientConfig.Modern_People_Carrier))
            {
                return Modern_People_Carrier;
            }
            else if (value.Equals(DragCoefficientConfig.Sports_Car))
            {
                return Sports_Car;
            }
            else if (value.Equals(DragCoefficientConfig.Typical_Modern_Car))
            {
                return Typical_Modern_Car;
            }
            else if (value.Equals(DragCoefficientConfig.Typical_Older_Car))
            {
                return Typical_Older_Car;
            }

            return "n.a.";
        }

        public static double getValue(int i)
        {
            // Index i maps to 0.2 + 0.05 * i for i from 0 to 8, so 3 gives 0.35; any other index
            // yields 0. This range is wider than the six names in getName(int).
            switch (i)
            {
                case 0: return 0.2;
                case 1: return 0.25;
                case 2: return 0.3;
                case 3: return 0.35;
                case 4: return 0.4;
                case 5: return 0.45;
                case 6: return 0.5;
                case 7: return 0.55;
                case 8: return 0.6;
                default: return 0;
            }
        }

        public static DragCoefficientConfig getDragCoefficientType( double value )
        {
            // Each band includes its upper bound, so a boundary value falls in the lower category:
            // 0.30 gives Sports_Car and 0.31 gives Typical_Modern_Car. Traced with getValue's
            // outputs, 0.2 and 0.25 both land in Low_Profile_Sports_Car, and 0.5 to 0.6 land in
            // Box_Car.
            if( value >= 0 && value <= 0.25 )
            {
                return DragCoefficientConfig.Low_Profile_Sports_Car;
            }

            if( value > 0.25 && value <= 0.30 )
            {
                return DragCoefficientConfig.Sports_Car;
            }

            if( value > 0.30 && value <= 0.35 )
            {
                return DragCoefficientConfig.Typical_Modern_Car;
            }

            if( value > 0.35 && value <= 0.40 )
            {
                return DragCoefficientConfig.Typical_Older_Car;
            }

            if( value > 0.40 && value <= 0.45 )
            {
                return DragCoefficientConfig.Modern_People_Carrier;
            }

            // There is no upper limit, so every coefficient above 0.45 is Box_Car. Only negative
            // values and NaN fail every band and reach the exception below.
            if( value > 0.45 )
            {
                return DragCoefficientConfig.Box_Car;
            }

            //Unexpected result
            throw new Exception("Cannot determine Drag Coefficient type.");

        }
    }

    /// <summary>
    /// Member order fixes the indices that getName(int) uses, so reordering members would change
    /// which name each index returns.
    /// </summary>
    public enum DragCoefficientConfig
    {
        Low_Profile_Sports_Car, Sports_Car, Typical_Modern_Car, Typical_Older_Car, Modern_People_Carrier, Box_Car
    };
}
