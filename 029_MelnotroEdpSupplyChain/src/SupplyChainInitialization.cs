/*
 * Sets up the supply chain once. It builds a VaultsManager that serves as both vault manager and
 * vault storage, initializes Config with it, and registers a new SupplyChain with
 * SupplyChainEntry.
 */
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;

namespace Melnotro.Edp.SupplyChain
{
    internal static class SupplyChainInitialization
    {
        private static bool isReady = false;

        public static void Run()
        {
            if (isReady)
            {
                return;
            }

            var vaultClientsManager = new VaultsManager();

            // One instance is passed through both interfaces, so Config and the SupplyChain share
            // its state.
            Run((IVaultsManager)vaultClientsManager, (IVaultsStorage)vaultClientsManager);
            // The flag is set only after setup completes, so an exception leaves it false and the
            // next call retries.
            isReady = true;
        }

        /// <summary>
        /// Callers can supply their own vault manager and storage, and a null override falls back
        /// to a new default currency manager or network monitor.
        /// </summary>
        internal static void Run(
            IVaultsManager vaultClientsManager,
            IVaultsStorage vaultsStorage,
            ICurrencyManager? overrideCurrencyManager = null,
            INetworkActivityMonitor? overrideNetworkActivityMonitor = null)
        {
            Config.Init(vaultClientsManager);
            SupplyChainEntry.Initialize(
                new SupplyChain(vaultsStorage, overrideCurrencyManager ?? new CurrencyManager(), overrideNetworkActivityMonitor ?? new NetworkActivityMonitor()));
        }
    }
}
