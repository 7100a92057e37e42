/*
 * Groups body dimensions, drag, mass, drivetrain ratios and acceleration timings as public mutable
 * fields with no behavior or checks, so any value, including zero or negative, is stored as given.
 */
using System;

namespace OBTEDOR.SyvaLio
{
    public class Sweep
    {
        public Double height;
        public Double width;
        public Double drag_coefficient;
        public Double mass;
        public Double front_axle_weight_dist;
        public Double wheelbase;
        public Double final_drive_ratio;
        public Double gearRatio1;
        public Double gearRatio2;
        public Double gearRatio3;
        public Double zeroTo60mph_s;
        public Double zeroTo60ft_s;
        public Double zeroToQuarterMile_s;
        public Double et_mph;

        /// <summary>
        /// Every field stays 0.0 until a caller assigns it.
        /// </summary>
        public Sweep()
        {
        }
    }
    
}
