namespace OBTEDOR.SyvaLio.Simulator
{
    #region Main Gear.cs Class
    /// <summary>
    /// Gear. A class defining the properties and values for a gear to be used in a Simulation.
	/// <remarks>Values that are visible outside of the assembly are in correct SI units. Values
	/// that are not are in easy-read imperial values; that is, values used in the engine XML files
	/// are typically in imperial and lb/ft or BHP.
	/// </remarks>
    /// </summary>
    public class Gear
    {
        #region Member Variables
        /// <summary>
        /// Gear number, 0 is neutral, -1 is reverse, then forward gears are 1, 2, 3, etc.
        /// </summary>
        private int iGearNum;
		/// <summary>
		/// The ratio of this gear.
		/// </summary>
        private double dGearRatio;
		/// <summary>
		/// The optimal change to velocity.
		/// </summary>
		private double dOptimumChangeVx;
        #endregion

        #region Data Arrays
        // array of result sets, each representing a different R to T relationship.
        public double[] dEquivalentMass;
        /// <summary>
        /// These arrays are parallel and are indexed together per sample. Setters store the
        /// caller's array reference, and getters return the same reference.
        /// </summary>
        public double[] dTractiveForce;
        public double[] dEngineSpeed;
        public double[] dEngineTorque;
        #endregion

        public Gear(int iGearNum, double dGearRatio)
        {
            this.iGearNum = iGearNum;
            this.dGearRatio = dGearRatio;

			// -1 marks that no optimum change velocity has been set yet.
			dOptimumChangeVx = -1;
        }


        public int getGearNumber()
        {
            return iGearNum;
        }

        public double getGearRatio()
        {
            return dGearRatio;
        }
        public double[] getEquivalentMassArray()
        {
            return dEquivalentMass;
        }
        public void setEquivalentMassArray(double[] arrEq)
        {
            dEquivalentMass = arrEq;
        }
        public double[] getTractiveForceArray()
        {
            return dTractiveForce;
        }
        public void setTractiveForceArray(double[] arrFx)
        {
            dTractiveForce = arrFx;
        }
        public double[] getEngineSpeedArray()
        {
            return dEngineSpeed;
        }
        public void setEngineSpeedArray(double[] arrRpm)
        {
            dEngineSpeed = arrRpm;
        }
        public double[] getEngineTorqueArray()
        {
            return dEngineTorque;
        }
        public void setEngineTorqueArray(double[] arrT)
        {
            dEngineTorque = arrT;
        }
		public double getOptimumChangeToVelocity()
		{
			return dOptimumChangeVx;
		}
		public void setOptimumChangeToVelocity(double Vx)
		{
			dOptimumChangeVx = Vx;
		}

    }
    #endregion
}
