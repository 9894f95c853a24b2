/*
 * Distinguishes a text-based search mode from a facet-based one.
 */
namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public enum SearchMode
    {
        Text,
        Facet,
    }
}
