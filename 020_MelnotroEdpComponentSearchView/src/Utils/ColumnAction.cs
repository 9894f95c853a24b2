/*
 * Names column actions: sorting, grid or facet filtering, and grouping.
 */
namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public enum ColumnAction
    {
        Sort,
        FilterGrid,
        FilterFacet,
        Group
    }
}
