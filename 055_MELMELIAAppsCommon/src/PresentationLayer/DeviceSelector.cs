/*
 * Lists devices in a tree selector. The abstract DeviceSelector gives its Selector base the
 * elements to show, which come from the autowired device query: either devices on external
 * hardware or devices in the circuit, depending on SelectExternalHardware. It also supplies each
 * device's display name, board name and filter text. AllDevicesSelector is a usable subclass with
 * a minimal header and its accessible-devices option unchecked and disabled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MELMELIA.AppsCommon.AppSettings;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.FileSystem;
using MELMELIA.AppsCommon.PresentationLayer;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.AppsCommon.ToolWindows;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Controls;
using MELMELIA.Controls.TreeList;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    [NonDesignable]
    [TypeDescriptionProvider(typeof(MELMELIA.Controls.ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteDeviceSelector))]
    public abstract class DeviceSelector : Selector<DeviceDescriptor>
    {
        /// <summary>
        /// Read on every call to GetElements. When true, the source switches from devices in the
        /// circuit to devices on external hardware.
        /// </summary>
        public bool SelectExternalHardware;

        /// <summary>
        /// Query for device information sensitive to access control
        /// </summary>
        [Autowire]
        protected IQueryDeviceController QueryDevice { get; private set; }

        /// <summary>
        /// Interface for viewing and change device settings
        /// </summary>
        [Autowire]
        protected IDeviceSettingsController DeviceSettings { get; private set; }

        /// <summary>
        /// Constructs a new DeviceSelector
        /// </summary>
        protected DeviceSelector()
            : this("Device Selector")
        {
        }

        protected DeviceSelector(string headerText)
            : base (headerText)
        {
        }

        public void FilterDevice(DeviceDescriptor d)
        {
            Filter.FilterDevice(d);
        }

        protected override void SetExplorerMenuItem(ViewToolStripItems view, MELMELIA.Common.DeviceDescriptor item)
        {
            view.SetDevice(item);
        }

        protected override IEnumerable<DeviceDescriptor> GetElements()
        {
            return SelectExternalHardware
                        ? QueryDevice.GetDevicesOnExternalHardware()
                        : QueryDevice.GetDevicesInCircuit();
        }

        protected override string GetElementName(DeviceDescriptor element, Category<DeviceDescriptor> category, bool includeBoardName)
        {
            // External devices are always named with their board, whatever includeBoardName says.
            // Other devices follow the flag.
            return element.IsExternal ? element.ToString(true) : element.ToString(includeBoardName);
        }

        protected override string GetBoardName(DeviceDescriptor element)
        {
            return element.BoardName;
        }

        protected override string GetFilterText(DeviceDescriptor element, bool includeBoardName)
        {
            // IsExternal is ignored here. So for an external device with includeBoardName false,
            // the filter text lacks the board name that the displayed name shows.
            return element.ToString(includeBoardName);
        }
    }

    public class AllDevicesSelector : DeviceSelector
    {
        #region public constructors

        public AllDevicesSelector()
        {
            this.HeaderStyle = HeaderStripStyle.Minimal;
            // Both the check state and the enabled state are cleared, so the accessible-devices
            // option starts off and cannot be toggled.
            AccessibleDevicesChecked = false;
            AccessibleDevicesEnabled = false;
        }

        #endregion
    }
}
