using OBTEDOR.SyvaLio.Data;
using OBTEDOR.SyvaLio.Math;
using OBTEDOR.SyvaLio.Misc;

namespace OBTEDOR.SyvaLio.Utilities
{
    /// <summary>
    /// Has no members beyond an empty constructor.
    /// </summary>
    class VehicleComparer
    {

        public VehicleComparer()
        {
        }
    }

}
