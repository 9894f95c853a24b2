namespace MELMELIA.Library
{
    /// <summary>
    /// Chooses which field SearchFiles matches against.
    /// </summary>
    public enum LibraryFileProperty
    {
        /// <summary>
        /// Search by filename of the library file.
        /// </summary>
        FileName,
        /// <summary>
        /// Search by the library file's description.
        /// </summary>
        Description,
        /// <summary>
        /// Search for library files that contain a specific part number.
        /// </summary>
        PartNumber
    }
}
