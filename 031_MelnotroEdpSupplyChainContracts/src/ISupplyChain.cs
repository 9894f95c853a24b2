using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;

namespace Melnotro.Edp.SupplyChain.Contracts
{
    /// <summary>
    /// The supply chain service set up through SupplyChainEntry.Initialize.
    /// </summary>
    public interface ISupplyChain
    {
        IPartManager PartManager { get; }

        IComponentSupplyChainManager ComponentSupplyChainManager { get; }

        IPartChoiceSearchManager PartChoiceSearchManager { get; }

        IVaultHelper VaultHelper { get; }

        ICurrencyManager CurrencyManager { get; }

        INetworkActivityMonitor NetworkActivityMonitor { get; }

        void Initialize();

        /// <summary>
        /// Reports which part providers are in use to the host's usage statistics.
        /// </summary>
        void ReportStatistics();
    }
}
