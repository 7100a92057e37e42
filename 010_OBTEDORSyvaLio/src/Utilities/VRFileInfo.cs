using System.IO;
using System.Security.Cryptography;

namespace OBTEDOR.SyvaLio.Utilities
{
    /// <summary>
    /// Encrypts and decrypts whole files for the current user with the framework's data
    /// protection, so the licence file is never kept as plain text.
    /// </summary>
    public class VRFileInfo
    {
        /// <summary>
        /// Writes the encrypted form of plainFile to encryptedFile, replacing it.
        /// </summary>
        public static void EncryptFile(string plainFile, string encryptedFile)
        {
            byte[] data = File.ReadAllBytes(plainFile);
            File.WriteAllBytes(encryptedFile, ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Writes back to plainFile exactly what EncryptFile was given; a missing or damaged
        /// encryptedFile throws.
        /// </summary>
        public static void DecryptFile(string encryptedFile, string plainFile)
        {
            byte[] data = File.ReadAllBytes(encryptedFile);
            File.WriteAllBytes(plainFile, ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser));
        }
    }
}
