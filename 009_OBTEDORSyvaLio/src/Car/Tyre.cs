using OBTEDOR.SyvaLio.Simulator;

namespace OBTEDOR.SyvaLio.Car
{
    /// <summary>
    /// This class holds information about the tyres of a vehicle.
    /// </summary>
    public class Tyre
    {
        #region Member Variables
            /// <summary>
            /// The type of tyres.
            /// </summary>
            private TyreType tyreType = TyreType.Tyre_Road;

            /// <summary>
            /// The tyre tread width.
            /// </summary>
            private double treadWidth;

            /// <summary>
            /// The tyre aspect ratio.
            /// </summary>
            private double aspectRatio;
        #endregion

        #region Constructors
            /// <summary>
            ///  Constructs the vehicle tyre class.
            /// </summary>
            public Tyre()
            {}
        #endregion

        #region Properties
            /// <summary>
            /// Sets/gets the tyre type.
            /// </summary>
            public TyreType TyreType
            {
                get { return tyreType; }
                set { tyreType = value; }
            }

            /// <summary>
            /// Sets/gets the tyre tread width.
            /// </summary>
            public double TreadWidth
            {
                get { return treadWidth; }
                // Tread width is divided by 1000 before simulation, so the entered value is taken
                // to be in millimetres.
                set { treadWidth = value; }
            }

            /// <summary>
            /// Sets/gets the tyre aspect ratio.
            /// </summary>
            public double AspectRatio
            {
                get { return aspectRatio; }
                set { aspectRatio = value; }
            }
            #endregion
    }
}
