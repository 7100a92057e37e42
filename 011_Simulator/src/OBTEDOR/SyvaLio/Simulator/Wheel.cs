using System;

namespace OBTEDOR.SyvaLio.Simulator
{
    /// <summary>
    /// All lengths are in metres and are fixed once the wheel is constructed.
    /// </summary>
    class Wheel
    {
        // --- Properties ---
        private double dTyreWidth;

        private double dTyreHeight;

        private double dRimDiameter;

        private TyreType tType;

        private WheelType wType;

        /// <summary>
        /// Densities are taken as kg per cubic metre, so inputs in metres give a mass in kilograms.
        /// </summary>
        static private double Alu_density = 2750.0;

        static private double Fe_density = 7850.0;       

        static private double Alu_k = 0.08;

        static private double Fe_k = 0.03;

        static private double Alu_rg = 0.75;

        static private double Fe_rg = 0.8;

        /// <summary>
        /// Density of the wheel material
        /// </summary>
        private double wDensity;

        /// <summary>
        /// Material constant of the wheel (dimensionless)
        /// </summary>
        private double wDk;

        /// <summary>
        /// Ratio of radius of gyration to outside radius of the wheel (dimensionless)
        /// </summary>
        private double wDrg;


        // --- Methods ---
        public Wheel (double dTyreWidth_m, double dTyreAspectRatio, double dRimDiameter_m, TyreType tType, WheelType wType)
        {
            // --- Reference to basic data types ---
            this.dTyreWidth = dTyreWidth_m;
            // Aspect ratio is a percentage of the width, so 0.205 m at 55 gives a wall height of
            // 0.11275 m.
            this.dTyreHeight = dTyreWidth_m * (dTyreAspectRatio / 100.0); // unit: meters
            this.dRimDiameter = dRimDiameter_m; //diameter of the rim in meters e.g. 15 inch -> 0,3810 meters
            this.tType = tType;
            this.wType = wType;

            // --- Initialisation of Values ---

            // Values depending on the wheel material
            if (wType == WheelType.Wheel_Steel)
            {
                this.wDensity = Fe_density;
                this.wDk = Fe_k;
                this.wDrg = Fe_rg;
            } else if (wType == WheelType.Wheel_Alloy)
            {
                this.wDensity = Alu_density;
                this.wDk = Alu_k;
                this.wDrg = Alu_rg;
            }
            
        }

        /// <summary>
        /// For example, a 0.381 m rim with a 0.11275 m wall gives 0.1905 + 0.11275 = 0.30325 m.
        /// </summary>
        public double getSLR()
        {
            //SLR - Static Loaded Radius = Half of Rim Diameter (meters) + wall height of the tyre  - (Goodyear Formula)
             return ((this.dRimDiameter / 2.0) + this.dTyreHeight);
        }

        /// <summary>
        /// Inertia uses the radius of gyration, not the full radius, because the mass is not all at
        /// the rim.
        /// </summary>
        public double getWheelInertia()
        {
            // get radius of gyration (SLR * rg)
            double rg = getSLR() * wDrg;
            // return Rotational Inertia = m * r²
            return getWheelMass_kg() * Helper.sq(rg);
        }

        /// <summary>
        /// The wheel is treated as a solid disc with the loaded radius and the tyre width, then
        /// scaled down by the material constant k.
        /// </summary>
        public double getWheelMass_kg()
        {
            // Mass of the wheel
            // m = π * r² * h * p * k
            return Math.PI * Helper.sq(getSLR()) * this.dTyreWidth * this.wDensity * this.wDk;
        }

        /// <summary>
        /// Gets the TyreType as a value
        /// </summary>
        public TyreType getTyreType()
        {
            return this.tType;
        }

        /// <summary>
        /// Gets the tyre width in meters as a value
        /// </summary>
        public double getTyreWidth_m()
        {
            return this.dTyreWidth;
        }

        /// <summary>
        /// Gets the tyre wall height in meters as a value
        /// </summary>
        public double getTyreWallHeight_m()
        {
            return this.dTyreHeight;
        }

        /// <summary>
        /// Gets the rim diameter in meters as a value
        /// </summary>
        public double getRimDiameter_m()
        {
            return this.dRimDiameter;
        }
    }
}
