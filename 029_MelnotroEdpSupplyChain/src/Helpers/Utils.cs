/*
 * Brings a list of per-vault managers in line with a changed vault set while holding a lock the
 * caller supplies. Managers whose vault left the set are removed, new vaults get a manager from
 * the factory, and vaults in both sets keep their existing manager.
 */
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.SupplyChain.Helpers
{
    internal static class Utils
    {
        public static void UpdateManagersSet<TManager>(IList<TManager> managers, object managersLockObject, ISet<VaultId> oldServersSet, ISet<VaultId> newServersSet, Func<VaultId, TManager> managerFactory)
            where TManager : IHasVaultId
        {
            lock (managersLockObject)
            {
                var deletedServers = new HashSet<VaultId>(oldServersSet.Except(newServersSet));
                // ToList takes a snapshot of the matches so that the list is not changed while it
                // is being enumerated.
                foreach (var searchManager in managers.Where(manager => deletedServers.Contains(manager.VaultId)).ToList())
                {
                    managers.Remove(searchManager);
                }

                foreach (var newServer in newServersSet.Except(oldServersSet))
                {
                    var newManager = managerFactory(newServer);
                    // A null from the factory is skipped, so a new vault can end up without a
                    // manager.
                    if (newManager != null)
                    {
                        managers.Add(newManager);
                    }
                }
            }
        }
    }
}
