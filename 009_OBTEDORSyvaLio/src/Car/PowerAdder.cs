using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.Car
{
    /// <summary>
    /// This class holds the power adder information.
    /// </summary>
    public class PowerAdder
    {
        #region Member Variables
            /// <summary>
            /// The number of power adder stages.
            /// </summary>
            private int noStages;

            /// <summary>
            /// The mass of the power adder.
            /// </summary>
            private double mass;

            /// <summary>
            /// The power adder stages.
            /// </summary>
            public Stage[] Stages;
        #endregion
        #region Properties
            /// <summary>
            /// Sets/gets the mass of the power adder.
            /// </summary>
            public double Mass
            {
                get { return mass; }
                set { mass = value; }
            }

            /// <summary>
            /// Sets/gets the number of stages.
            /// </summary>
            public int NoStages
            {
                get { return noStages; }
                set 
                {
                    noStages = value;

                    // Setting the count always replaces the array with fresh default stages, so
                    // any stage details already entered are lost, even if the count is unchanged.
                    Stages = new Stage[noStages];
                    // A negative count makes the array constructor throw before the loop, so
                    // validatePowerAdder's negative check is not reached through this setter.
                    for (int i = 0; i < noStages; i++)
                    {
                        Stages[i] = new Stage();
                    }
                }
            }

        #endregion
        #region Constructors
            /// <summary>
            ///  Constructs the power adder class.
            /// </summary>
            public PowerAdder()
            {}
        #endregion
    }
}
