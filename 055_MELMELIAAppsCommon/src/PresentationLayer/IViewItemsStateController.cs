/*
 * Contract for controlling the View menu items. SetItems takes the Explorer, Analyser, Schematic
 * and three layout-selection menu items, and the Set methods feed in the current devices, pins,
 * nets or a linked net. SetButtonState, UnsubscribeItems and ClearAll act on that state.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    public interface IViewItemsStateController
    {
        bool IsActivated { get; set; }
        bool IsAnalyserAvailable { get; }
        void SetItems(ToolStripMenuItem explore, ToolStripMenuItem analyser, ToolStripMenuItem schematic, ToolStripMenuItem layoutSelect, ToolStripMenuItem layoutAddToSelection, ToolStripMenuItem layoutRemoveFromSelection);
        void UnsubscribeItems();
        void SetButtonState();
        void SetDevices(IEnumerable<DeviceDescriptor> devices); // For Explorer integration
        void SetPins(IEnumerable<PinDescriptor> pins); // For Analyser integration
        void SetNets(IEnumerable<NetDescriptor> nets); // For Analyser integration
        void SetLinkedNet(LinkedNetDescriptor linkedNet); // For Analyser integration
        void ClearAll();
    }
}
