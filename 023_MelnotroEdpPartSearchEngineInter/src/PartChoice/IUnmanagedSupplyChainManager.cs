/*
 * Gets part choices for an UnmanagedDesignComponentDescriptor, synchronously or as a Task; the
 * Task form takes a CancellationToken so a caller can abandon the lookup.
 */
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice
{
    public interface IUnmanagedSupplyChainManager : IPartSearchService
    {
        PartChoiceResult GetPartChoicesForUnmanagedComponent(UnmanagedDesignComponentDescriptor componentDescriptor);
        Task<PartChoiceResult> GetPartChoicesForUnmanagedComponentAsync(UnmanagedDesignComponentDescriptor componentDescriptor, CancellationToken cancellationToken);
    }
}
