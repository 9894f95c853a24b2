/*
 * Specializes the generic selector for devices. The elements come from an injected query service,
 * taken either from the main circuit or from external hardware depending on
 * SelectExternalHardware. Board names for the filter come from ContextBoard when one is set,
 * otherwise from the query service's full or external board list. The attributes name
 * ConcreteDeviceSelector as the concrete type to use for this abstract class.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MELMELIA.DI;
using MELMELIA.ProjectClasses;
using MELMELIA.Common;
using Board = MELMELIA.ProjectClasses.Board;

namespace MELMELIA.Controls.Selectors
{
    [NonDesignable]
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteDeviceSelector))]
    public abstract class DeviceSelector : Selector<DeviceDescriptor>
    {
        /// <summary>
        /// Never assigned in this class; it is marked for autowiring and must be set before any
        /// member that queries devices runs.
        /// </summary>
        [Autowire]
        private readonly IDeviceSelectorQueryService m_query;

        protected DeviceSelector() : this("Device Selector")
        {
        }

        protected DeviceSelector(string headerText) : base(headerText)
        {
        }

        /// <summary>
        /// If true, then selects only devices in external hardware, rather than in the main circuit.
        /// </summary>
        /// <remarks>
        /// Default to false.
        /// </remarks>
        public bool SelectExternalHardware { get; set; }

        public Board ContextBoard { get; set; }

        public void CreateCategoriesAndPopulate(IEnumerable<Category<DeviceDescriptor>> categories = null)
        {
            // A context board narrows the list to its single name and ignores
            // SelectExternalHardware.
            IEnumerable<string> allBoardNames = ContextBoard == null
                ? (SelectExternalHardware ? m_query.ExternalBoardNames : m_query.AllBoardNames)
                : new[] { ContextBoard.Name };

            // If no context supplied, by default filter to all hardware
            CreateCategoriesAndPopulate(categories ?? m_query.DefaultCategories, allBoardNames);
        }

        public void FilterDevice(DeviceDescriptor d)
        {
            Filter.FilterDevice(d);
        }

        protected override void SetExplorerMenuItem(IViewToolStripItems view)
        {
            // Only selected nodes whose Tag is a DeviceDescriptor are passed on; other nodes are
            // skipped.
            view.SetDevices(m_treeSelector.SelectedNodes.Select(t => t.Tag).OfType<DeviceDescriptor>());
        }

        protected override IEnumerable<DeviceDescriptor> GetElements()
        {
            return SelectExternalHardware ? m_query.DevicesOnExternalHardware : m_query.DevicesInCircuit;
        }

        protected override string GetElementName(DeviceDescriptor element, Category<DeviceDescriptor> category,
            bool includeBoardName)
        {
            // External devices are always shown with their board name, whatever includeBoardName
            // is.
            return element.IsExternal ? element.ToString(true) : element.ToString(includeBoardName);
        }

        protected override string GetBoardName(DeviceDescriptor element)
        {
            return element.BoardName;
        }

        protected override string GetFilterText(DeviceDescriptor element, bool includeBoardName)
        {
            return element.ToString(includeBoardName);
        }
    }

    internal class ConcreteDeviceSelector : DeviceSelector
    {
    }
}
