/*
 * Converts between the DriveLineConfig enum and the display strings "Front Wheel", "Rear Wheel"
 * and "Four Wheel", in both directions. getNames builds the list of strings in a fixed order, and
 * getValue maps one of those strings back. A string taken from getNames therefore round-trips
 * through getValue and getName to the same text.
 */
using System;
namespace OBTEDOR.SyvaLio.Simulator
{
    public class DriveLineConfigHelper
    {
        private static string Four_Wheel_Drive = "Four Wheel";
        private static string Front_Wheel_Drive = "Front Wheel";
        private static string Rear_Wheel_Drive = "Rear Wheel";

        public static string[] getNames()
        {
            // Walks every enum member but writes each string into a fixed slot, so the array order
            // is Front, Rear, Four whatever the enum's declaration order. The array length is
            // fixed at three, and a slot whose member is not found stays null.
            Array valueNames = Enum.GetValues(typeof(DriveLineConfig));
            string[] temp = new string[3];
            for (int i = 0; i < valueNames.Length; i++)
            {
                if (valueNames.GetValue(i).Equals(DriveLineConfig.DriveLine_Fwd))
                {
                    temp[0] = Front_Wheel_Drive;
                }

                if (valueNames.GetValue(i).Equals(DriveLineConfig.DriveLine_Rwd))
                {
                    temp[1] = Rear_Wheel_Drive;
                }

                if (valueNames.GetValue(i).Equals(DriveLineConfig.DriveLine_Awd))
                {
                    temp[2] = Four_Wheel_Drive;
                }


            }

            return temp;
        }

        public static DriveLineConfig getValue(string name)
        {
            // The match is exact and case-sensitive. A null name throws NullReferenceException at
            // the first Equals, and any unmatched string reaches the exception below.
            if (name.Equals(Front_Wheel_Drive))
            {
                return DriveLineConfig.DriveLine_Fwd;
            }
            else if (name.Equals(Rear_Wheel_Drive))
            {
                return DriveLineConfig.DriveLine_Rwd;
            }
            else if (name.Equals(Four_Wheel_Drive))
            {
                return DriveLineConfig.DriveLine_Awd;
            }

            throw new Exception("Unable to find a matching enum type for: " + name);
        }

        public static string getName(DriveLineConfig value)
        {

            if (value.Equals(DriveLineConfig.DriveLine_Awd))
            {
                return Four_Wheel_Drive;
            }
            else if (value.Equals(DriveLineConfig.DriveLine_Fwd))
            {
                return Front_Wheel_Drive;
            }
            else if (value.Equals(DriveLineConfig.DriveLine_Rwd))
            {
                return Rear_Wheel_Drive;
            }

            // Reached only for a value cast from an integer that matches no member; the caller
            // gets null here, whereas getValue throws.
            return null;
        }
    }
}
