/*
 * Declares a search source whose cached results can be cleared.
 */
namespace Melnotro.Edp.ComponentSearch.ClientWrapper.SearchSource
{
    using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;

    internal interface ICacheableSearchSource
    {
        void ClearCache();
    }
}
