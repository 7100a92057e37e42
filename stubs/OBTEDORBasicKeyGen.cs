// Stand-in for the maker's licence key checker, which cannot be had here. It refuses every key,
// so the licence check of the program stays in force: nothing here can register the product.
namespace OBTEDOR.Security
{
    public class OBTEDORBasicKeyGen
    {
        public virtual bool IsValid(string key)
        {
            return false;
        }
    }
}
