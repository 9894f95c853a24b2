/*
 * Shared base of the no-op plugins: it reports every net, device and pin as not viewable and
 * returns empty menu item sequences, so nothing from it ever adds a menu entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.CircuitView
{
    internal abstract class NullPlugin : IPlugin
    {
        /// <summary>
        /// These methods aren't virtual, so derived plugins cannot override the answers.
        /// </summary>
        public bool IsNetViewable(NetDescriptor net)
        {
            return false;
        }

        public IEnumerable<ToolStripMenuItem> GetNetContextMenuItems(List<NetDescriptor> nets)
        {
            return Enumerable.Empty<ToolStripMenuItem>();
        }

        public bool IsDeviceViewable(DeviceDescriptor device)
        {
            return false;
        }

        public IEnumerable<ToolStripMenuItem> GetDeviceContextMenuItems(List<DeviceDescriptor> devices)
        {
            return Enumerable.Empty<ToolStripMenuItem>();
        }

        public bool IsPinViewable(PinDescriptor pin)
        {
            return false;
        }

        public IEnumerable<ToolStripMenuItem> GetPinContextMenuItems(List<PinDescriptor> pins)
        {
            return Enumerable.Empty<ToolStripMenuItem>();
        }
    }
}
