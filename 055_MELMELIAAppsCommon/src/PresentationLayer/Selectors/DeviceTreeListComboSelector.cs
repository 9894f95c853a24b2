/*
 * A device selector for a tree-list combo: it lists the devices in the circuit from an injected
 * device query controller and shows each as a single sub-item of text. It passes the devices
 * currently selected in the tree to a view's menu items. The abstract type points through
 * attributes to the empty concrete subclass declared at the end of the file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Selectors;
using MELMELIA.Controls.TreeList;
using MELMELIA.DI;

namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
    [NonDesignable]
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteDeviceTreeListComboSelector))]
    public abstract class DeviceTreeListComboSelector : TreeListComboSelector<DeviceDescriptor>
    {
        /// <summary>
        /// Set by injection rather than by either constructor, so GetElements depends on it being
        /// filled before it is called.
        /// </summary>
        [Autowire] readonly IQueryDeviceController m_queryDevice;

        protected DeviceTreeListComboSelector() : this("Device Selector")
        {
        }

        protected DeviceTreeListComboSelector(string headerText) : base(headerText)
        {
        }

        public void FilterDevice(DeviceDescriptor d) => Filter.FilterDevice(d);

        protected override void SetExplorerMenuItem(IViewToolStripItems view)
        {
            // Only selected items whose Tag is a DeviceDescriptor are passed on; OfType drops all
            // others.
            view.SetDevices(m_treeSelector.SelectedItems.Cast<TreeListItem>().Select(t => t.Tag).OfType<DeviceDescriptor>());
        }

        protected override IEnumerable<DeviceDescriptor> GetElements() => m_queryDevice.GetDevicesInCircuit();

        /// <summary>
        /// Each device gets exactly one column: its text, with or without the board name.
        /// </summary>
        protected override string[] GetElementSubItems(DeviceDescriptor element, Category<DeviceDescriptor> category, bool includeBoardName)
        {
            return new[] { element.ToString(includeBoardName) };
        }

        protected override string GetBoardName(DeviceDescriptor element) => element.BoardName;
        /// <summary>
        /// Filtering matches against the same text that is shown for the device.
        /// </summary>
        protected override string GetFilterText(DeviceDescriptor element, bool includeBoardName) => element.ToString(includeBoardName);
    }

    class ConcreteDeviceTreeListComboSelector : DeviceTreeListComboSelector
    {
    }
}
