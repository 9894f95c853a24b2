/*
 * Updatable tree item that adds search text and an integer snapshot of the item.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface ILayerTreeItem : IUpdatableTreeItem
    {
        string DisplayableTextForSearch { get; }

        int GetItemSnapshot();
    }
}
