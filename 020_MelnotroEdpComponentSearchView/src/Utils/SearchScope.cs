/*
 * Distinguishes searching everything from searching within a category.
 */
namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public enum SearchScope
    {
        All,
        Category
    }
}
