using System;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Event args for link add/remove on <see cref="IHardwareHelper"/>
    /// </summary>
    public class LinkEventArgs : EventArgs
    {
        /// <summary>
        /// The serial number of the link that's been added/removed
        /// </summary>
        public readonly UInt32 SerialNumber;

        /// <summary>
        /// Create an instance of the LinkEventArgs class
        /// </summary>
        /// <param name="serialNumber">The serial number of the link that's been added/removed</param>
        public LinkEventArgs(UInt32 serialNumber)
        {
            // Carries only the serial number, so handlers must look the link up again if they need
            // it.
            SerialNumber = serialNumber;
        }
    }
}
