using System;
using OBTEDOR.SyvaLio.Car;

namespace OBTEDOR.SyvaLio
{
    /// <summary>
    /// This class holds information about a vehicle.
    /// </summary>
    public class VehicleHolder
    {
        #region Member Variables
            /// <summary>
            /// The vehicle
            /// </summary>
            private Vehicle vehicle;

            /// <summary>
            /// The vehicle file URL.
            /// </summary>
            private String url;

            /// <summary>
            /// The vehicle description.
            /// </summary>
            private String description;
        #endregion
        #region Properties
            /// <summary>
            /// Sets/gets the vehicle.
            /// </summary>
            public Vehicle Vehicle
            {
                get { return vehicle; }
                set { vehicle = value; }
            }
            /// <summary>
            /// Sets/gets the file name.
            /// </summary>
            public String FileName
            {
                get { return url; }
                set { url = value; }
            }

            /// <summary>
            /// Sets/gets the description.
            /// </summary>
            public String Description
            {
                get 
                {
                    // Descriptions longer than 15 characters are cut to 15 plus "...", e.g. 20
                    // characters show as 18; a null description is returned as null.
                    int maxLength = 15;
                    if (description != null && description.Length > maxLength)
                    {
                        return description.Substring(0, maxLength) + "...";
                    }
                    else
                    {
                        return description;
                    }
                }
                set { description = value; }
            }

        #endregion
    }
}
