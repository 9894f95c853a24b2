/*
 * Connects the shared ViewToolStripItemsBase host to the state controller: the selection setters
 * and SetItems are passed through unchanged, and each opening of the drop-down refreshes the
 * items. The opening handler recomputes enabled states, then shows the analyser item only when
 * devices or pins are held and items are being shown, and then normalises separators.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Hwif;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    [Lifetime(Lifetime.InstancePerDependency)]
    class ViewToolStripItems : ViewToolStripItemsBase, IViewToolStripItems
    {
        private readonly IViewItemsStateController m_stateController;

        public ViewToolStripItems(IViewItemsStateController stateController)
        {
            m_stateController = stateController;
        }


        public void SetDevices(IEnumerable<DeviceDescriptor> devices)
        {
            m_stateController.SetDevices(devices);
        }

        public void SetPins(IEnumerable<PinDescriptor> pins)
        {
            m_stateController.SetPins(pins);
        }

        public void SetNets(IEnumerable<NetDescriptor> nets)
        {
            m_stateController.SetNets(nets);
        }

        public void SetLinkedNet(LinkedNetDescriptor linkedNet)
        {
            m_stateController.SetLinkedNet(linkedNet);
        }

        public void ClearAll()
        {
            m_stateController.ClearAll();
        }


        protected override void SetItems(ToolStripMenuItem explore,
                                         ToolStripMenuItem analyser,
                                         ToolStripMenuItem schematic,
                                         ToolStripMenuItem layoutSelect,
                                         ToolStripMenuItem layoutAddToSelection,
                                         ToolStripMenuItem layoutRemoveFromSelection)
        {
            m_stateController.SetItems(explore, analyser, schematic, layoutSelect, layoutAddToSelection, layoutRemoveFromSelection);
        }

        protected override void DropDownOpened(object sender, System.EventArgs e)
        {
            // Recomputing on every opening picks up circuit changes made since the selection was
            // set.
            m_stateController.SetButtonState();

            if ((m_analyserToolstripItem != null) && m_showItems)
            {
                m_analyserToolstripItem.Visible = m_stateController.IsAnalyserAvailable;
            }

            // This runs after the visibility change above, so the separator handling sees the
            // final set of visible items.
            ItemCollection.NormaliseSeparators();
        }
    }
}
