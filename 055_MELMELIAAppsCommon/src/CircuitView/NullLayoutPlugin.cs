/*
 * Layout plugin that ignores all view requests and uses NullPlugin's negative checks and empty
 * menus.
 */
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.CircuitView
{
    internal class NullLayoutPlugin : NullPlugin, ILayoutPlugin
    {
        /// <summary>
        /// Explicit implementation, reachable only through an ILayoutPlugin reference.
        /// </summary>
        void ILayoutPlugin.ViewNets(IEnumerable<NetDescriptor> nets, bool add)
        {
        }

        public void ViewDevices(IEnumerable<DeviceDescriptor> devices, bool add)
        {
        }

        public void ViewPins(IEnumerable<PinDescriptor> pins, bool add)
        {
        }
    }
}
