namespace OBTEDOR.SyvaLio.Simulator
{
    /// <summary>
    /// PAStage class. An internal class for the purpose of holding just a pa stage.
    /// A stage is essentially amount of nitro used over an amount of time in various ways.
    /// 
    /// A call to kickin, stages either the kickinRPM, kickinGear or kickinTime to become ready; and once the engine
    /// meets it's requirements; then the stage becomes AVAIL; and from AVAIL the stage can be kicked in onto USED amount.
    /// </summary>
    internal class PAStage : System.IComparable
    {
        #region Member Fields

        /// <summary>
        /// The kickin rpm. When the rpms reach this rpm the PA device is turned in.
        /// </summary>
        private double kickinRPM;

        /// <summary>
        /// The kickin gear. When the gear is reach then the PA device is turned in.
        /// </summary>
        private int kickinGear;

        /// <summary>
        /// The power increase to the engine after kickin.
        /// </summary>
        private double increaseBHP;

        /// <summary>
        /// The length of time it takes for the device to kickin.
        /// </summary>
        private double kickinTime;

        /// <summary>
        /// The amount of the PA device to kickin at
        /// </summary>
        private int kickinPercent;

        /// <summary>
        /// The length of time it takes for the applied effect to reach Max BHP.
        /// </summary>
        private double timeToMaxBHP;

        /// <summary>
        /// Flag used to describe whether a PAStage has been started.
        /// </summary>
        private bool started;

        #endregion Member Fields

        #region Public Methods

        /// <summary>
        /// Constructor. Create a new instance of the PAStage class. 
        /// This class represents the description of a stage, which is the amount of factor used over a period of time.
        /// </summary>
        /// <param name="kickinRPM">The kickin rpm.</param>
        /// <param name="kickinGear">The kickin gear.</param>
        /// <param name="increaseBHP">The increase bhp.</param>
        /// <param name="kickinTime">The kickin time.</param>
        /// <param name="kickinPercent">The kickin percent.</param>
        /// <param name="timeToMaxBHP">The time to max bhp.</param>
        public PAStage(double kickinRPM, int kickinGear, double increaseBHP, double kickinTime, int kickinPercent, double timeToMaxBHP)
        {
            // Exactly the mixed cases are accepted. It throws when gear, rpm and time are all
            // negative or all non-negative, so at least one trigger must be marked unused with a
            // negative value and at least one must be set.
            if ((kickinGear < 0 && kickinRPM < 0 && kickinTime < 0) || (kickinGear >= 0 && kickinRPM >= 0 && kickinTime >= 0))
                throw new System.Exception("Only ONE of kickinGear and kickinTime must be < 0");

            this.kickinRPM = kickinRPM;
            this.kickinGear = kickinGear;
            this.increaseBHP = increaseBHP;
            this.kickinPercent = kickinPercent;
            this.kickinTime = kickinTime;
            this.timeToMaxBHP = timeToMaxBHP;
            // A new stage always starts inactive. The simulation sets StageStarted once the stage
            // has kicked in.
            started = false;
        }

        /// <summary>
        /// Gets or sets a Boolean value representing T/F as to whether a stage has been started.
        /// </summary>
        public bool StageStarted
        {
            get { return started; }
            set { started = value; }
        }

        /// <summary>
        /// Returns the amount of time for which the PA device kicks in.
        /// </summary>
        /// <returns>The kickin time in seconds.</returns>
        public double getKickinTime()
        {
            return kickinTime;
        }

        /// <summary>
        /// Returns the amount of fuel to kick in with.
        /// </summary>
        /// <returns>The kickin percent.</returns>
        public int getKickinPercent()
        {
            return kickinPercent;
        }

        /// <summary>
        /// Returns the time at which max bhp is reached.
        /// </summary>
        /// <returns>The time in seconds of time to reach Max BHP.</returns>
        public double getTimeToMaxBHP()
        {
            return timeToMaxBHP;
        }

        /// <summary>
        /// Returns the RPM at which a Kickin should occur.
        /// </summary>
        /// <returns>The Kickin rpm which can be negative if not applicable.</returns>
        public double getKickinRpm()
        {
            // A negative value means this stage is not triggered by rpm.
            return kickinRPM;
        }

        /// <summary>
        /// Returns the gear at which a Kickin shoudl occur.
        /// </summary>
        /// <returns>The Kickin gear which can ebe negative if not applicable.</returns>
        public int getKickinGear()
        {
            // A negative value means this stage is not triggered by gear.
            return kickinGear;
        }

        /// <summary>
        /// Returns the amount the PA device should increase BHP by.
        /// </summary>
        /// <returns>The Increase in BHP.</returns>
        public double getIncreaseBhp()
        {
            return increaseBHP;
        }

        #endregion Public Methods		
	
		#region IComparable Members

		/// <summary>
		/// Create Comparable implementation.
		/// </summary>
		/// <param name="obj">PAStage class instance.</param>
		/// <returns>-1,0,+1 depending on comparison.</returns>
		public int CompareTo(object obj)
		{
			// Order is by gear, then time to max BHP, then kickin rpm. Each key compares the other
			// stage against this one, so a sort gives descending order: higher gears come first.
			if (obj is PAStage)
			{
				int result, result2, result3;
				PAStage other = (PAStage)obj;                
                double dTMaxBHP = other.getTimeToMaxBHP();
                // A NaN time compares lower than any number under double.CompareTo, so it does not
                // break the ordering.
                result3 = dTMaxBHP.CompareTo(timeToMaxBHP);
				result = other.getKickinRpm().CompareTo(kickinRPM);
                result2 = other.getKickinGear().CompareTo(kickinGear);
                if (result2 == 0)
                {
                    if (result3 == 0)
                        return result;
                    else
                        return result3;
                }
                else
                    return result2;
			}
			else
				throw new System.ArgumentException("object is not a PAStage.");
		}

		#endregion
	}
}
