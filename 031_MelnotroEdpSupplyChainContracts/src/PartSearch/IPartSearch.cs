/*
 * A part search contract with one blocking call and two Task-based calls.
 */
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch
{
    public interface IPartSearch
    {
        SearchResult Search(SearchRequest request);
        Task<SearchResult> SearchAsync(SearchRequest request);
        /// <summary>
        /// Only this overload takes a CancellationToken, so a caller can stop a search that is in
        /// progress.
        /// </summary>
        Task<SearchResult> SearchAsync(SearchRequest request, CancellationToken cancellationToken);
    }
}
