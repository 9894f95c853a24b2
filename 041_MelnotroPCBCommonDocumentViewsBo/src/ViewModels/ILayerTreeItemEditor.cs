/*
 * Editor state for a tree item: a settable edit-mode flag and a read-only flag.
 */
using Melnotro.PCB.Common.DocumentViews.Infra;
using Melnotro.PCB.Common.DocumentViews;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface ILayerTreeItemEditor
    {
        bool InEditMode { get; set; }

        bool IsReadOnly { get; }
    }
}
