/*
 * Owns the part, component supply chain and part choice search managers, together with the vault
 * helper, currency and network monitoring services, and spreads vault and portal changes across
 * them. Vault updates go through a static AsyncLocker, so only one runs at a time across all
 * instances. Each update reads the content and active enterprise vault ids before and after
 * storage refreshes, then passes both sets to the three managers and the EVS lifetime handler.
 * Portal changes reach providers that observe them, and live session changes from storage reach
 * the part manager.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.PartSource.Melnotro.Feedback;
using Melnotro.Edp.SupplyChain.Afs;
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.MelreRen;
using Melnotro.Edp.SupplyChain.Common;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Helpers;
using RT_AnalyticsMonitorInterface;

namespace Melnotro.Edp.SupplyChain
{
    public class SupplyChain : ISupplyChain, IVaultsUpdater, IPortalConnectionObserver
    {
        private readonly IVaultsStorage vaultsStorage;

        /// <summary>
        /// Because the locker is static, every instance waits on the same semaphore, and a waiter
        /// gives up after its default 60 seconds.
        /// </summary>
        private static readonly AsyncLocker VaultsUpdateLocker = new AsyncLocker();

        public PartManager PartManager { get; internal set; }

        public ComponentSupplyChainManager ComponentSupplyChainManager { get; internal set; }

        public PartChoiceSearchManager PartChoiceSearchManager { get; internal set; }

        public VaultHelper VaultHelper { get; internal set; }

        public ICurrencyManager CurrencyManager { get; internal set; }

        public INetworkActivityMonitor NetworkActivityMonitor { get; internal set; }

        public PartProviderInfo MelreRenInfo => AlnevioPartProvider.ProviderInfo;

        IPartManager ISupplyChain.PartManager => PartManager;

        IComponentSupplyChainManager ISupplyChain.ComponentSupplyChainManager => ComponentSupplyChainManager;

        IPartChoiceSearchManager ISupplyChain.PartChoiceSearchManager => PartChoiceSearchManager;

        IVaultHelper ISupplyChain.VaultHelper => VaultHelper;

        public SupplyChain(IVaultsStorage vaultsStorage, ICurrencyManager currencyManager, INetworkActivityMonitor networkActivityMonitor)
        {
            this.vaultsStorage = vaultsStorage;
            this.vaultsStorage.LiveSessionUpdated += VaultsStorage_OnLiveSessionUpdated;
            PartManager = new PartManager();
            ComponentSupplyChainManager = new ComponentSupplyChainManager();
            PartChoiceSearchManager = new PartChoiceSearchManager();
            VaultHelper = new VaultHelper();
            CurrencyManager = currencyManager;
            NetworkActivityMonitor = networkActivityMonitor;
        }

        public void Initialize()
        {
            // The MelreRen provider and the feedback manager are added only when network activity
            // is enabled, and otherwise Initialize adds nothing.
            if (PartManager.IsNetworkActivityEnabled)
            {
                var melreRen = new AlnevioPartProvider();
                PartManager.AddProvider(melreRen);

                var melnotroPartFeedback = new AlnevioPartFeedback();
                PartManager.AddFeedBackManager(melnotroPartFeedback);
            }
        }

        public async Task OnVaultsUpdatedAsync()
        {
            try
            {
                // A timed-out wait returns false and is ignored, and any exception from storage or
                // the managers is caught here, so the caller sees neither.
                await VaultsUpdateLocker.LockAsync(VaultsUpdateInternal, CancellationToken.None).ConfigureAwait(true);
            }
            catch (Exception)
            {
            }
        }

        public void OnPortalAddressUpdated(string address)
        {
            // Only providers that implement IPortalConnectionObserver receive the new address.
            foreach (var updater in PartManager.PartProviders.OfType<IPortalConnectionObserver>())
            {
                updater.OnPortalAddressUpdated(address);
            }
        }

        public void OnPortalConnectionUpdated(bool isConnected)
        {
            // Storage is told first, then each provider that observes portal connection changes.
            vaultsStorage.OnPortalConnectionUpdated(isConnected);

            foreach (var updater in PartManager.PartProviders.OfType<IPortalConnectionObserver>())
            {
                updater.OnPortalConnectionUpdated(isConnected);
            }
        }

        public void ReportStatistics()
        {
            var analyticsMonitor = DXP.GlobalVars.ClientApi.GetAnalyticsMonitor();
            // Nothing is tracked without an enabled analytics monitor, and otherwise one feature
            // entry is recorded for each enabled provider.
            if (analyticsMonitor == null || !analyticsMonitor.GetEnabled())
            {
                return;
            }

            foreach (var provider in PartManager.PartProviders)
            {
                if (!provider.Enabled)
                {
                    continue;
                }

                analyticsMonitor.TrackFeature("Part Providers", provider.ProviderInfo.Name);
            }
        }

        private async Task VaultsUpdateInternal()
        {
            // Snapshots taken before and after the storage refresh give the old and new sets.
            // Example: old {C, E1} and new {C, E2}.
            var oldSet = GetServersSet();
            await vaultsStorage.OnVaultsUpdatedAsync().ConfigureAwait(true);
            var newSet = GetServersSet();

            // Every manager and the EVS lifetime handler run inside the lock, in this fixed order.
            PartManager.OnServerSetUpdated(oldSet, newSet);
            ComponentSupplyChainManager.OnServerSetUpdated(oldSet, newSet);
            PartChoiceSearchManager.OnServerSetUpdated(oldSet, newSet);
            EvsLifetimeHandler.OnVaultsUpdated(this, vaultsStorage);
        }

        private ISet<VaultId> GetServersSet()
        {
            var set = new HashSet<VaultId>();

            var contentVaultId = vaultsStorage.ContentVaultId;
            // Either id may be null and is then left out, so the set holds zero, one or two ids.
            if (contentVaultId != null)
            {
                set.Add(contentVaultId);
            }

            var enterpriseVaultId = vaultsStorage.GetActiveEnterpriseVaultId();
            if (enterpriseVaultId != null)
            {
                set.Add(enterpriseVaultId);
            }

            return set;
        }

        private void VaultsStorage_OnLiveSessionUpdated(object sender, LiveSessionUpdatedEventArgs e)
        {
            // The part manager gets the old and new session ids first, then the MelreRen provider,
            // if it is an AlnevioPartProvider, is asked to speed up its first run.
            PartManager.OnLiveSessionUpdated(e.OldLiveSessionId, e.NewLiveSessionId);
            (PartManager.GetMelreRen() as AlnevioPartProvider)?.SpeedUpFirstRun();
        }
    }
}
