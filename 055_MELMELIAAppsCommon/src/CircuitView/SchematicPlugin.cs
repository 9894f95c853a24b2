/*
 * Connects nets, devices and pins to the schematic viewer. Each of the three item types has a
 * viewability check, a view action and a context-menu builder. Every check asks the display
 * controller's SchematicViewerAvailable with a board name, and each view action repeats that check
 * before displaying. The menu builders are iterators, so they filter the selection only when
 * enumerated and yield nothing when no item is viewable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.Common;
using MELMELIA.SchematicViewer.BusinessLayer;


namespace MELMELIA.AppsCommon.CircuitView
{
    internal class SchematicPlugin : ISchematicPlugin
    {
        private readonly ISchematicDisplayController m_schematicViewer;

        public SchematicPlugin(ISchematicDisplayController schematicViewer)
        {
            m_schematicViewer = schematicViewer;
        }

        /// <summary>
        /// The ampersand makes C the menu access key.
        /// </summary>
        private const string ShowInSchematicViewer = "Show in S&chematic Viewer";

        public bool IsNetViewable(NetDescriptor net)
        {
            return m_schematicViewer.SchematicViewerAvailable(net.BoardName);
        }

        public void ViewNet(NetDescriptor net)
        {
            if (m_schematicViewer.SchematicViewerAvailable(net.BoardName))
                m_schematicViewer.DisplayInSchematicViewer(net);
        }

        public IEnumerable<ToolStripMenuItem> GetNetContextMenuItems(List<NetDescriptor> nets)
        {
            // ToList evaluates the filter once, so availability is queried once per net, and the
            // count and the click lambdas share one list.
            var validNets = nets.Where(x => IsNetViewable(x)).ToList();
            // One viewable net gives a direct menu item. Two or more give a parent item with one
            // sub-item per net, labelled by ToString. None gives no item.
            if (validNets.Count == 1)
            {
                yield return new ToolStripMenuItem(ShowInSchematicViewer, Resources.schemviewer)
                    .OnClick(() => ViewNet(validNets[0]));
            }
            else if (validNets.Count > 1)
            {
                // Nested menu allowing to choose the net to view
                var menu = new ToolStripMenuItem(ShowInSchematicViewer, Resources.schemviewer);

                foreach (var net in validNets)
                {
                    // Since C# 5, the foreach variable is fresh on each iteration, so each
                    // sub-item's lambda captures and opens its own net.
                    var subMenu = new ToolStripMenuItem(net.ToString())
                        .OnClick(() => ViewNet(net));
                    menu.DropDownItems.Add(subMenu);
                }
                yield return menu;
            }
        }

        public bool IsDeviceViewable(DeviceDescriptor device)
        {
            return m_schematicViewer.SchematicViewerAvailable(device.BoardName);
        }

        public void ViewDevice(DeviceDescriptor device)
        {
            if (m_schematicViewer.SchematicViewerAvailable(device.BoardName))
                m_schematicViewer.DisplayInSchematicViewer(device);
        }

        public IEnumerable<ToolStripMenuItem> GetDeviceContextMenuItems(List<DeviceDescriptor> devices)
        {
            // Unlike nets, only the first viewable device is offered, and the rest of the
            // selection gets no entry.
            var device = devices.FirstOrDefault(x => IsDeviceViewable(x));
            if (device != null)
            {
                yield return new ToolStripMenuItem(ShowInSchematicViewer, Resources.schemviewer)
                    .OnClick(() => ViewDevice(device));
            }
        }

        public bool IsPinViewable(PinDescriptor pin)
        {
            // Availability here uses the board name of the pin's device, while ViewPin checks
            // pin.BoardName.
            return m_schematicViewer.SchematicViewerAvailable(pin.Device.BoardName);
        }

        public void ViewPin(PinDescriptor pin)
        {
            if (m_schematicViewer.SchematicViewerAvailable(pin.BoardName))
                m_schematicViewer.DisplayInSchematicViewer(pin);
        }

        public IEnumerable<ToolStripMenuItem> GetPinContextMenuItems(List<PinDescriptor> pins)
        {
            // Only the first viewable pin in the selection is offered.
            var pin = pins.FirstOrDefault(x => IsPinViewable(x));
            if (pin != null)
            {
                yield return new ToolStripMenuItem(ShowInSchematicViewer, Resources.schemviewer)
                    .OnClick(() => ViewPin(pin));
            }
        }
    }
}
