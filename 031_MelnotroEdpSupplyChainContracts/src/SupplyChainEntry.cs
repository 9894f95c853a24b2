/*
 * Static access point to the single ISupplyChain in use. Initialize stores and starts the
 * instance. Vault and portal notifications are forwarded to it only when it implements
 * IVaultsUpdater or IPortalConnectionObserver.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;

namespace Melnotro.Edp.SupplyChain.Contracts
{
    public static class SupplyChainEntry
    {
        /// <summary>
        /// Set on the first vault update, so EnsureVaultsInitialized triggers that update at most
        /// once.
        /// </summary>
        private static bool isVaultsInitialized;

        public delegate void VaultsUpdatedDelegate();

        public static ISupplyChain Instance { get; private set; }

        /// <summary>
        /// Instance is assigned before instance.Initialize runs, so code reached from Initialize
        /// can already read it.
        /// </summary>
        public static void Initialize(ISupplyChain instance)
        {
            Instance = instance;
            instance.Initialize();
        }

        public static event VaultsUpdatedDelegate VaultsUpdated;

        /// <summary>
        /// This is async void, so callers cannot await it, and the flag is set before the first
        /// await. Exceptions from the updater or the handlers are caught here. ConfigureAwait(true)
        /// raises VaultsUpdated on the captured context.
        /// </summary>
        internal static async void OnVaultsUpdated()
        {
            isVaultsInitialized = true;

            try
            {
                var instance = Instance as IVaultsUpdater;
                if (instance != null)
                {
                    await instance.OnVaultsUpdatedAsync().ConfigureAwait(true);
                }

                if (VaultsUpdated != null)
                {
                    VaultsUpdated();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike OnVaultsUpdated, this neither sets the flag nor raises VaultsUpdated; without an
        /// updater it completes at once.
        /// </summary>
        internal static Task OnVaultsUpdatedAsync()
        {
            var instance = Instance as IVaultsUpdater;
            if (instance != null)
            {
                return instance.OnVaultsUpdatedAsync();
            }

            return Task.FromResult(false);
        }

        internal static void OnPortalAddressUpdated(string address)
        {
            var instance = Instance as IPortalConnectionObserver;
            if (instance != null)
            {
                instance.OnPortalAddressUpdated(address);
            }
        }

        internal static void OnPortalConnectionUpdated(bool isConnected)
        {
            var instance = Instance as IPortalConnectionObserver;
            if (instance != null)
            {
                instance.OnPortalConnectionUpdated(isConnected);
            }
        }

        public static void EnsureVaultsInitialized()
        {
            if (!isVaultsInitialized)
            {
                OnVaultsUpdated();
            }
        }

        /// <summary>
        /// Needs Initialize to have run first, since it calls Instance directly.
        /// </summary>
        internal static void ReportStatistics()
        {
            Instance.ReportStatistics();
        }
    }
}
