/*
 * Sets up a net selector with the accessible-devices option hidden, which lets the user drag the
 * selected tree nodes out as a move.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls.Selectors
{
    public class AllNetSelector : NetSelector
    {
        public AllNetSelector()
        {
            AccessibleDevicesVisible = false;
        }

        protected override void OnItemDragSelector(ItemDragEventArgs e)
        {
            base.OnItemDragSelector(e);
            // Runs after the base drag handling, and hands over the whole set of selected nodes
            // rather than only the node under the pointer.
            DoDragDrop(m_treeSelector.SelectedNodes, DragDropEffects.Move);
        }

        public void SetViewItemsToShow(ViewItemsOptions options)
        {
            AddContextMenuItems(options);
        }
    }
}
