namespace MELMELIA.XJEase.Symbols
{

    /// <summary>
    /// Distinguishes the container an item comes from
    /// </summary>
    public enum ScopeType
    {
        /// <summary>
        /// Item is from the top level of test.xje or file.xje
        /// </summary>
        Circuit,
        /// <summary>
        /// Item is from a device file (and is accessible from test.xje & file.xje, with the
        /// device context selected)
        /// </summary>
        Device,
        /// <summary>
        /// Item is from a test list
        /// </summary>
        TestList
    }
}
