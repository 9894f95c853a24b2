/*
 * Tree item with a single parameterless Update method that returns nothing.
 */
using Melnotro.PCB.Common.DocumentViews;


namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface IUpdatableTreeItem
    {
        void Update();
    }
}
