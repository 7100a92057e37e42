
/*
 * Declares an empty comparer class with only a default constructor.
 */
namespace OBTEDOR.SyvaLio.Utilities
{
    class VehicleComparer
    {

        public VehicleComparer()
        {
        }
    }

}
