/*
 * Extends the base key generator with a key type enum, deferring validity to the base check.
 */
namespace OBTEDOR.SyvaLio.Security
{
    public class VRKeyGen : OBTEDOR.Security.OBTEDORBasicKeyGen
    {
        public enum KeyType : int { COMMERCIAL = 1, PERSONAL = 2}

        public VRKeyGen()
        {
        }

        public override bool IsValid(string key)
        {
            // Returns the base result unchanged.
            if (!base.IsValid(key))
                return false;
            else
                return true;
        }
    }
}
