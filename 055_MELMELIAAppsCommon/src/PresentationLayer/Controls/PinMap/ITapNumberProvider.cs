using System.Collections.Generic;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Responsible for providing a list of all the scan chain tap numbers being used in all PinMaps
    /// </summary>
    public interface ITapNumberProvider
    {
        /// <summary>
        /// Tap numbers already in use, checked when picking a new one so it does not clash.
        /// </summary>
        IEnumerable<int> UsedTapNumbers { get; }
    }
}
