using System;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    /// <summary>The pin mapping the pin mapping screen changed to.</summary>
    public class PinMapChangedEventArgs : EventArgs
    {
        public PinMapping PinMapping { get; }

        public PinMapChangedEventArgs(PinMapping pinMapping)
        {
            PinMapping = pinMapping;
        }
    }
}
