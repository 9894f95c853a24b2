namespace MELMELIA.Common
{
    /// <summary>
    /// Non-member function items that are separated into their own files.
    /// </summary>
    public interface IPreambleItem
    {
        /// <summary>
        /// File that holds this item, since preamble items are kept in separate files.
        /// </summary>
        FileLocation Location { get; set; }
    }
}
