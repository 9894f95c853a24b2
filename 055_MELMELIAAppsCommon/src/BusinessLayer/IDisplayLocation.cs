using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    ///     Allows classes to control certain actions in Windows
    /// </summary>
    public interface IDisplayLocation
    {
        /// <summary>
        /// Opens the file at the given place.
        /// </summary>
        void DisplayFileLocation(FileLocation location);
        void DisplayIdentifier(Categorisation.IIdentifier id);
    }
}
