/*
 * Implements the view tool-strip items interface with members that do nothing, so callers can hold
 * an instance and call it freely while no view menu items are installed, filled or shown.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class NullViewToolStripItems : IViewToolStripItems
    {
        public void ClearAll() { }

        public void Dispose() { }

        /// <summary>
        /// Both Install overloads ignore the parent or menu passed in, so no items are ever added
        /// to it.
        /// </summary>
        public void Install(ToolStripDropDownItem parent, ViewItemsOptions options = ViewItemsOptions.All, int insertIndex = -1) { }

        public void Install(ContextMenuStrip menu, ViewItemsOptions options = ViewItemsOptions.All, int insertIndex = -1) { }

        public void SetDevices(IEnumerable<DeviceDescriptor> devices) { }

        public void DeviceDoubleClick(IEnumerable<DeviceDescriptor> devices, bool addToSelection) { }

        public void SetLinkedNet(LinkedNetDescriptor linkedNet) { }

        public void SetNets(IEnumerable<NetDescriptor> nets) { }

        public void NetDoubleClick(IEnumerable<NetDescriptor> nets, bool addToSelection) { }

        public void SetPins(IEnumerable<PinDescriptor> pins) { }

        public void ShowViewMenuItems(bool show) { }

        public void DropDownOpened() { }

        public void AddControls(ToolStripMenuItem explore, ToolStripMenuItem analyser, ToolStripMenuItem schematic, ToolStripMenuItem layoutSelect, ToolStripMenuItem layoutAddToSelection, ToolStripMenuItem layoutRemoveFromSelection) { }

        /// <summary>
        /// Reports false, telling callers that consult it not to display these items.
        /// </summary>
        public bool ShouldBeDisplayed => false;

        public void InsertItemText(string str) { }
    }
}
