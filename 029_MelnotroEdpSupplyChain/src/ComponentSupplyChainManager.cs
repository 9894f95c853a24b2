/*
 * Routes supply-chain lookups for single components and batches to the per-vault manager whose
 * vault GUID matches the request. The base class's server-set notifications rebuild the list of
 * per-vault managers through Utils.UpdateManagersSet, which receives the same lock object that
 * lookups take. The asynchronous variants run the same synchronous lookup on a pool task. An
 * unknown vault yields an empty result rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Helpers;
using Utils = Melnotro.Edp.SupplyChain.Helpers.Utils;

namespace Melnotro.Edp.SupplyChain
{
    public class ComponentSupplyChainManager : ManagerBase, IComponentSupplyChainManager
    {
        /// <summary>
        /// Guards Managers and is passed to Utils.UpdateManagersSet along with the list, so lookups
        /// and set updates can share one lock.
        /// </summary>
        private readonly object managersLockObject = new object();

        public IList<VaultSupplyChainManager> Managers { get; }

        public ComponentSupplyChainManager()
        {
            Managers = new List<VaultSupplyChainManager>();
        }

        public PartsResult GetSupplyChain(ComponentIdRequest request)
        {
            return GetSupplyChainInternal(request);
        }

        public Task<PartsResult> GetSupplyChainAsync(ComponentIdRequest request)
        {
            return Task.Factory.StartNew(() => GetSupplyChainInternal(request));
        }

        protected virtual PartsResult GetSupplyChainInternal(ComponentIdRequest request)
        {
            var itemsManager = GetComponentSupplyChainManager(request.VaultGuid);
            // If no manager matches the vault, or the manager returns null, ?? substitutes an
            // empty PartsResult, so callers always get a non-null result.
            return itemsManager?.GetSupplyChain(request) ?? PartsResult.CreateEmpty();
        }

        public BatchComponentSupplyChainResult GetSupplyChain(BatchComponentIdRequest request)
        {
            return GetSupplyChainInternal(request);
        }

        public Task<BatchComponentSupplyChainResult> GetSupplyChainAsync(BatchComponentIdRequest request)
        {
            return Task.Factory.StartNew(() => GetSupplyChainInternal(request));
        }

        protected virtual BatchComponentSupplyChainResult GetSupplyChainInternal(BatchComponentIdRequest request)
        {
            var itemsManager = GetComponentSupplyChainManager(request.VaultGuid);
            // Same fallback as the single-component lookup, using an empty batch result.
            return itemsManager?.GetSupplyChain(request) ?? BatchComponentSupplyChainResult.CreateEmpty();
        }

        private VaultSupplyChainManager GetComponentSupplyChainManager(string vaultGuid)
        {
            lock (managersLockObject)
            {
                // The comparison ignores case, so a request for "ABC" finds a vault registered as
                // "abc". If two managers match, the first in list order wins.
                return Managers.FirstOrDefault(item => string.Equals(item.VaultId.VaultGuid, vaultGuid, System.StringComparison.OrdinalIgnoreCase));
            }
        }

        protected override void OnServerSetUpdatedInternal(ISet<VaultId> oldServersSet, ISet<VaultId> newServersSet)
        {
            Utils.UpdateManagersSet(Managers, managersLockObject, oldServersSet, newServersSet, id => new VaultSupplyChainManager(id));
        }
    }
}
