/*
 * Base class for managers that track a set of vaults. It receives server-set changes and passes
 * them to the subclass only while network component search is allowed in preferences.
 */
using System.Collections.Generic;

using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;

namespace Melnotro.Edp.SupplyChain
{
    public abstract class ManagerBase : IAfsCollectionHander
    {
        private static INetworkActivityMonitor NetworkActivityMonitor => SupplyChainEntry.Instance.NetworkActivityMonitor;

        public bool IsNetworkActivityEnabled =>
            NetworkActivityMonitor.IsAllowedInPreferences(NetworkArea.SearchNetworkComponent, isSilent: true);

        private ISet<VaultId> pendingOldServersSet;

        public void OnServerSetUpdated(ISet<VaultId> oldServersSet, ISet<VaultId> newServersSet)
        {
            if (!IsNetworkActivityEnabled)
            {
                // When network activity is disabled the change is deferred, so the managers keep
                // their previous set of vaults until the next update while enabled.
                if (pendingOldServersSet == null)
                {
                    // Only the first deferred update records its old set, so once updates resume
                    // the diff starts from what the managers really hold. For example, {A}→{A,B}
                    // and {A,B}→{B,C} are deferred, then {B,C}→{C} arrives while enabled; the
                    // subclass receives {A}→{C}. The copy protects against later changes to the
                    // caller's set.
                    pendingOldServersSet = new HashSet<VaultId>(oldServersSet);
                }
                return;
            }

            var effectiveOldServersSet = pendingOldServersSet ?? oldServersSet;
            pendingOldServersSet = null;
            OnServerSetUpdatedInternal(effectiveOldServersSet, newServersSet);
        }

        protected abstract void OnServerSetUpdatedInternal(ISet<VaultId> oldServersSet, ISet<VaultId> newServersSet);
    }
}
