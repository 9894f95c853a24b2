using MELMELIA.Common;

namespace MELMELIA.AppsCommon.Screens
{
    /// <summary>
    /// Contract to separate screens from the main application window.
    /// </summary>
    public interface ISeparatedScreen
    {
        /// <summary>
        /// Flag used to indicate if the separated screen is changing state, either to Docked to Separated or vice versa
        /// </summary>
        bool TogglingScreen { get; set; }
    }
}
