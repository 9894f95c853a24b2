namespace MELMELIA.Runtime.Circuit
{
    using System;
    using System.Collections.Generic;

    using MELMELIA.Common;
    using MELMELIA.NetClasses;

    /// <summary>
    /// The EventArgs that are passed to the listener of a chain scan event.
    /// </summary>
    public class ChainScanEventArgs : EventArgs
    {
        /// <summary>
        /// The dictionary passed in is exposed as-is, not copied.
        /// </summary>
        public Dictionary<string, DriveValuePair> Data
        {
            get
            {
                return m_data;
            }
        }

        private readonly Dictionary<string, DriveValuePair> m_data;

        public ChainScanEventArgs(Dictionary<string, DriveValuePair> data)
        {
            this.m_data = data;
        }
    }
}
