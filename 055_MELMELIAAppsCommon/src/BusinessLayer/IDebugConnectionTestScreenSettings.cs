using System.Drawing;
using MELMELIA.AppsCommon.Output;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    ///     Provides access to settings for the debug connection test screen
    /// </summary>
    public interface IDebugConnectionTestScreenSettings
    {
        /// <summary>
        /// Kept so the screen can be restored where it was.
        /// </summary>
        ContentState OutputState { get; set; }
        Point ScrollPos { get; set; }
    }
}
