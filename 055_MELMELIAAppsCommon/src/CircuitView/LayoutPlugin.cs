/*
 * Connects circuit descriptors of nets, devices and pins to the layout viewer collection. Each
 * descriptor becomes a reference, is resolved against the project board of the same name when one
 * is found, and is passed to the controller to select, add to the selection or deselect. The same
 * controller decides which context menu items are offered. A second class answers layout
 * availability from the project's board list, going by each board's name and layout flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.LayoutViewer.Controllers;
using MELMELIA.ProjectClasses;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.AppsCommon.Properties;

namespace MELMELIA.AppsCommon.CircuitView
{
    internal class LayoutPlugin : ILayoutPlugin
    {
        public LayoutPlugin(ILayoutViewerCollectionController layoutViewers, IQueryDeviceController queryDevice)
        {
            m_layoutViewers = layoutViewers;
            m_queryDevice = queryDevice;
        }


        #region Nets
        /// <summary>
        /// The controller decides availability from the board name alone; the net name plays no
        /// part.
        /// </summary>
        public bool IsNetViewable(NetDescriptor net)
        {
            return m_layoutViewers.LayoutViewerAvailable(net.BoardName);
        }


        /// <summary>
        /// Select is lazy, so each net is resolved only when the controller enumerates the
        /// sequence, and again on any later enumeration. Unlike the device and pin versions, both
        /// calls pass an extra true argument.
        /// </summary>
        public void ViewNets(IEnumerable<NetDescriptor> nets, bool add)
        {
            IEnumerable<NetRef> netsRef = nets.Select(TryResolveNet);

            if (add)
                m_layoutViewers.AddToSelection(netsRef, true);
            else
                m_layoutViewers.Select(netsRef, true);
        }

        void DeselectNets(IEnumerable<NetDescriptor> nets)
        {
            IEnumerable<NetRef> netsRef = nets.Select(TryResolveNet);

            m_layoutViewers.Deselect(netsRef);
        }

        /// <summary>
        /// This is an iterator, so the Any checks run when the caller enumerates the result, not
        /// when this is called. The show item appears if any net's board has an available viewer,
        /// and the add and remove items appear if the controller reports that a viewer exists for
        /// any net's board. A click still passes every net in the list, viewable or not, and the
        /// lambdas capture the list itself, so a click acts on its contents at that moment.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetNetContextMenuItems(List<NetDescriptor> nets)
        {
            if (nets.Any(IsNetViewable))
            {
                yield return new ToolStripMenuItem("&Show in Layout Viewer", Resources.layoutviewer)
                                .OnClick(() => ViewNets(nets, false));
            }

            if (nets.Any(net => m_layoutViewers.LayoutViewerExists(net.BoardName)))
            {
                yield return new ToolStripMenuItem("&Add to selection in Layout Viewer")
                                .OnClick(() => ViewNets(nets, true));

                yield return new ToolStripMenuItem("&Remove from selection in Layout Viewer")
                                .OnClick(() => DeselectNets(nets));
            }
        }
        #endregion


        #region Devices
        public bool IsDeviceViewable(DeviceDescriptor device)
        {
            return m_layoutViewers.LayoutViewerAvailable(device.BoardName);
        }


        public void ViewDevices(IEnumerable<DeviceDescriptor> devices, bool add)
        {
            IEnumerable<DeviceRef> devicesRef = devices.Select(TryResolveDevice);

            if (add)
                m_layoutViewers.AddToSelection(devicesRef);
            else
                m_layoutViewers.Select(devicesRef);
        }

        void DeselectDevices(IEnumerable<DeviceDescriptor> devices)
        {
            IEnumerable<DeviceRef> devicesRef = devices.Select(TryResolveDevice);

            m_layoutViewers.Deselect(devicesRef);
        }

        /// <summary>
        /// Same rules as the net menu, applied to each device's board name.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetDeviceContextMenuItems(List<DeviceDescriptor> devices)
        {
            if (devices.Any(IsDeviceViewable))
            {
                yield return new ToolStripMenuItem("&Show in Layout Viewer", Resources.layoutviewer)
                                .OnClick(() => ViewDevices(devices, false));
            }

            if (devices.Any(x => m_layoutViewers.LayoutViewerExists(x.BoardName)))
            {
                yield return new ToolStripMenuItem("&Add to selection in Layout Viewer")
                                .OnClick(() => ViewDevices(devices, add: true));

                yield return new ToolStripMenuItem("&Remove from selection in Layout Viewer")
                                .OnClick(() => DeselectDevices(devices));
            }
        }
        #endregion


        #region Pins
        /// <summary>
        /// A pin's board comes from its device, so all pins of one device get the same answer.
        /// </summary>
        public bool IsPinViewable(PinDescriptor pin)
        {
            return m_layoutViewers.LayoutViewerAvailable(pin.Device.BoardName);
        }


        public void ViewPins(IEnumerable<PinDescriptor> pins, bool add)
        {
            IEnumerable<PinRef> pinsRef = pins.Select(TryResolvePin);

            if (add)
                m_layoutViewers.AddToSelection(pinsRef);
            else
                m_layoutViewers.Select(pinsRef);
        }

        void DeselectPins(IEnumerable<PinDescriptor> pins)
        {
            IEnumerable<PinRef> pinsRef = pins.Select(TryResolvePin);

            m_layoutViewers.Deselect(pinsRef);
        }

        public IEnumerable<ToolStripMenuItem> GetPinContextMenuItems(List<PinDescriptor> pins)
        {
            if (pins.Any(IsPinViewable))
            {
                yield return new ToolStripMenuItem("&Show in Layout Viewer", Resources.layoutviewer)
                                .OnClick(() => ViewPins(pins, false));
            }

            if (pins.Any(pin => m_layoutViewers.LayoutViewerExists(pin.Device.BoardName)))
            {
                yield return new ToolStripMenuItem("&Add to selection in Layout Viewer")
                                .OnClick(() => ViewPins(pins, add: true));

                yield return new ToolStripMenuItem("&Remove from selection in Layout Viewer")
                                .OnClick(() => DeselectPins(pins));
            }
        }
        #endregion


        #region Resolve
        /// <summary>
        /// Always returns a reference; when no board of that name is found, the reference stays
        /// unresolved and is still handed to the controller.
        /// </summary>
        DeviceRef TryResolveDevice(DeviceDescriptor device)
        {
            DeviceRef deviceRef = device.ToDeviceRef();

            Board board = TryResolveBoard(deviceRef.BoardName);
            if (board != null)
            {
                deviceRef.Resolve(board.Project, board.NCBoard);
            }

            return deviceRef;
        }

        /// <summary>
        /// Resolution uses the board's circuit, where devices use the project and pins use only the
        /// project.
        /// </summary>
        NetRef TryResolveNet(NetDescriptor net)
        {
            var netRef = new NetRef(net.BoardName, net.NetName);

            Board board = TryResolveBoard(netRef.Board);
            if (board != null)
            {
                netRef.Resolve(board.NCBoard.Circuit, board.NCBoard);
            }

            return netRef;
        }

        PinRef TryResolvePin(PinDescriptor pin)
        {
            PinRef pinRef = pin.ToPinRef();
            
            Board board = TryResolveBoard(pinRef.Device.BoardName);
            if (board != null)
            {
                pinRef.Resolve(board.Project);
            }

            return pinRef;
        }

        /// <summary>
        /// Linear search over all boards by exact, case-sensitive name; if names repeat the first
        /// match wins, and null means no match.
        /// </summary>
        Board TryResolveBoard(string boardName)
        {
            return m_queryDevice.AllBoards.FirstOrDefault(b => b.Name == boardName);
        }
        #endregion


        /// <summary>
        /// Backs both the availability checks behind the menus and the selection changes.
        /// </summary>
        readonly ILayoutViewerCollectionController m_layoutViewers;
        /// <summary>
        /// Used only to look up boards by name.
        /// </summary>
        readonly IQueryDeviceController m_queryDevice;
    }


    /// <summary>
    /// Adapter for the Layout Viewer     
    /// </summary>
    [Lifetime(Lifetime.Singleton, LifetimeScope.ProjectRoot)]
    public class LayoutViewerAvailability : LayoutViewer.BusinessLayer.Settings.ILayoutViewerAvailability
    {
        public LayoutViewerAvailability(ProjectClasses.IProject project)
        {
            m_project = project;
        }


        /// <summary>
        /// True only if a board with this exact name also has a layout.
        /// </summary>
        public virtual bool IsAvailable(string boardName)
        {
            return m_project.Boards.Any(b => b.Name == boardName && b.HasLayout);
        }

        public virtual bool IsAvailable()
        {
            return m_project.Boards.Any(b => b.HasLayout);
        }

        /// <summary>
        /// Goes through the virtual check by name, so an override changes this list too. When names
        /// repeat, each board of a name is listed once any board of that name has a layout.
        /// </summary>
        public IEnumerable<string> GetBoardsWithLayoutViewerFilesPresent()
        {
            return m_project.Boards.Where(b => IsAvailable(b.Name)).Select(b => b.Name);
        }


        protected readonly ProjectClasses.IProject m_project;
    }
}
