/*
 * Schematic plugin whose net, device and pin view requests do nothing; its checks and menus come
 * from NullPlugin.
 */
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.CircuitView
{
    internal class NullSchematicPlugin : NullPlugin, ISchematicPlugin
    {
        public void ViewNet(NetDescriptor net)
        {
        }

        public void ViewDevice(DeviceDescriptor device)
        {
        }

        public void ViewPin(PinDescriptor pin)
        {
        }
    }
}
