/*
 * Analyser plugin that does nothing: no pins are viewable for any net and view requests are
 * ignored, with the remaining checks and menus inherited from NullPlugin.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.CircuitView
{
    internal class NullAnalyserPlugin : NullPlugin, IAnalyserPlugin
    {
        public IEnumerable<PinDescriptor> GetViewablePins(NetDescriptor net)
        {
            return Enumerable.Empty<PinDescriptor>();
        }

        public void ViewDevice(DeviceDescriptor device)
        {
        }

        public void ViewPin(PinDescriptor pin)
        {
        }
    }
}
