/*
 * Explorer implementation of the plugin contract. Whether a net, device or pin can be viewed
 * depends only on whether the explorer provider is available, and viewing one hands its descriptor
 * to the provider's Show. The class also supplies the Explorer entries for context menus.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.CircuitView
{
    internal class ExplorerPlugin : IExplorerPlugin
    {
        private readonly IExplorerProvider m_explorer;

        public ExplorerPlugin(IExplorerProvider explorer)
        {
            m_explorer = explorer;
        }

        /// <summary>
        /// Ignores the net: every net is viewable exactly when the provider is available.
        /// </summary>
        public bool IsNetViewable(NetDescriptor net) => m_explorer.Available;

        public void ViewNet(NetDescriptor net) => m_explorer.Show(net);

        /// <summary>
        /// Because viewability ignores the net, viewableNets is either empty or all of nets. One
        /// net gives a single direct item, several give an Explorer submenu with one entry per net,
        /// and none give nothing.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetNetContextMenuItems(List<NetDescriptor> nets)
        {
            List<NetDescriptor> viewableNets = nets.Where(x => IsNetViewable(x)).ToList();
            if (viewableNets.Count == 1)
            {
                yield return new ToolStripMenuItem("E&xplorer", Resources.explore)
                    .OnClick(() => ViewNet(nets[0]));
            }
            else if (viewableNets.Count > 1)
            {
                ToolStripMenuItem menu = new ToolStripMenuItem("E&xplorer", Resources.explore);
                // Each entry's click handler captures its own net from the loop variable.
                foreach (NetDescriptor net in nets)
                {
                    ToolStripMenuItem menuNet = new ToolStripMenuItem(net.ToString())
                        .OnClick(() => ViewNet(net));
                    menu.DropDownItems.Add(menuNet);
                }

                yield return menu;
            }
        }

        public bool IsDeviceViewable(DeviceDescriptor device) => m_explorer.Available;

        public void ViewDevice(DeviceDescriptor device) => m_explorer.Show(device);

        /// <summary>
        /// Devices get an entry only when exactly one is given; several devices produce no submenu.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetDeviceContextMenuItems(List<DeviceDescriptor> devices)
        {
            if (devices.Count == 1 && IsDeviceViewable(devices[0]))
            {
                yield return new ToolStripMenuItem("E&xplorer", Resources.explore)
                    .OnClick(() => devices.Take(1).ForEach(ViewDevice));
            }
        }

        public bool IsPinViewable(PinDescriptor pin) => m_explorer.Available;

        public void ViewPin(PinDescriptor pin) => m_explorer.Show(pin);

        /// <summary>
        /// Same rule as for devices: an entry is offered only for a single viewable pin.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetPinContextMenuItems(List<PinDescriptor> pins)
        {
            if (pins.Count == 1 && IsPinViewable(pins[0]))
            {
                yield return new ToolStripMenuItem("E&xplorer", Resources.explore)
                    .OnClick(() => pins.Take(1).ForEach(ViewPin));
            }
        }
    }
}
