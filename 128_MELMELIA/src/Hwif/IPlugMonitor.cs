using System;

namespace MELMELIA.Hwif
{
    /// <summary>
    /// Interface for detecting when a XJLink is inserted / removed.
    /// </summary>
    public interface IPlugMonitor
    {
        /// <summary>
        /// Event handler that is called when an XJLink is inserted.
        /// </summary>
        event EventHandler<DeviceEventArgs> XJLinkAttached;

        /// <summary>
        /// Event handler that is called when an XJLink is removed.
        /// </summary>
        event EventHandler<DeviceEventArgs> XJLinkDetached;
    }
}
