namespace OBTEDOR.SyvaLio.Utilities
{
    /// <summary>
    /// The licence state that ProductInfo derives from the licence file and its key.
    /// </summary>
    public enum ProductStatus
    {
        REGISTERED,
        UNREGISTERED,
        EXPIRED,
    }

    /// <summary>
    /// Only a commercial licence counts days to its expiry.
    /// </summary>
    public enum LicenseType
    {
        Personal,
        Commercial,
    }
}
