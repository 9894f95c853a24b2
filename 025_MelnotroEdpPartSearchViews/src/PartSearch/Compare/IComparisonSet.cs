/*
 * Adds found parts to a comparison set and removes them from it.
 */
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Compare
{
    public interface IComparisonSet
    {
        void AddItem(FoundPartViewModel item);

        void RemoveItem(FoundPartViewModel item);
    }
}
