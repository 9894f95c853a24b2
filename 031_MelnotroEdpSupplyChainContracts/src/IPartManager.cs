using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;

namespace Melnotro.Edp.SupplyChain.Contracts
{
    /// <summary>
    /// Gives access to all part providers at once: searches, part and supplier lookups go to every
    /// available provider and the results are combined.
    /// </summary>
    public interface IPartManager : IPartSearch, ISupplierPartManager, ISuggestionsSearch, IAlternativesSearch, IHasPartCategories
    {
        IEnumerable<IPartProvider> PartProviders { get; }

        bool IsNetworkActivityEnabled { get; }

        bool IsFeedBackSystemAvailable { get; }

        IPartProvider GetPartProvider(PartProviderInfo partProviderInfo);

        Task<PartsResult> GetAsync(PartsRequest request);

        Task<BatchPartsResult> GetAsync(BatchPartsRequest request, CancellationToken cancellationToken);

        void SavePreferences();
    }
}
