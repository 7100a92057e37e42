namespace OBTEDOR.Chart
{
    /// <summary>
    /// Describes the cause of a change
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// A change in which new dataseries were added
        /// </summary>
        Added,
        /// <summary>
        /// A change in which dataseries were removed
        /// </summary>
        Removed,
        /// <summary>
        /// A change in which existing dataseries were replaced
        /// </summary>
        Replaced,
        /// <summary>
        /// A change in which all dataseries were removed;
        /// chart is now empty
        /// </summary>
        Cleared
    }
}
