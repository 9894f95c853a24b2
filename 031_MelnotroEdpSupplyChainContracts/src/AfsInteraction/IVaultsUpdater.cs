using System.Threading.Tasks;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction
{
    /// <summary>
    /// Implemented by a supply chain that rebuilds its vault-bound services when the set of
    /// vaults changes.
    /// </summary>
    public interface IVaultsUpdater
    {
        Task OnVaultsUpdatedAsync();
    }
}
