/*
 * Pairs a drag source with the mouse button event that starts the drag.
 */
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    public interface IDragDropInfo
    {
        DragDropSourceBase Source { get; }

        MouseButtonEventArgs EventArgs { get; }
    }
}
