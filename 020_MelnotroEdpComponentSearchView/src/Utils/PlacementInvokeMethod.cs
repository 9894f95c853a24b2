/*
 * Lists placement triggers: double click, context menu, details panel, drag-drop.
 */
namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public enum PlacementInvokeMethod
    {
        MouseDoubleClick,
        ContextMenu,
        DetailsPanel,
        DragDrop
    }
}
