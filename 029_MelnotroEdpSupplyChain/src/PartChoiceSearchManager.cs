/*
 * Runs a part-choice search across all per-vault managers at once and merges the components they
 * return into one result. The manager list is rebuilt on server-set updates and skips content
 * vaults. Each search works on a copy taken under the lock, so the list can change while searches
 * are in flight. The synchronous Search blocks on the same asynchronous path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using Melnotro.Edp.SupplyChain.Helpers;
using Utils = Melnotro.Edp.SupplyChain.Helpers.Utils;

namespace Melnotro.Edp.SupplyChain
{
    public class PartChoiceSearchManager : ManagerBase, IPartChoiceSearchManager
    {
        public IList<VaultPartChoiceSearchManager> Managers { get; }

        private readonly object managersLockObject = new object();

        public PartChoiceSearchManager()
        {
            Managers = new List<VaultPartChoiceSearchManager>();
        }

        public PartChoiceSearchResult Search(PartChoiceSearchRequest request)
        {
            return SearchInternal(request, CancellationToken.None).Result;
        }

        public Task<PartChoiceSearchResult> SearchAsync(PartChoiceSearchRequest request)
        {
            return SearchInternal(request, CancellationToken.None);
        }

        protected virtual async Task<PartChoiceSearchResult> SearchInternal(PartChoiceSearchRequest request, CancellationToken cancellationToken)
        {
            // Task.WhenAll keeps input order, so components come out grouped by manager in list
            // order. With no managers the result holds an empty list. If any vault search faults,
            // the whole await throws.
            var results = await Task.WhenAll(GetManagersList()
                .Select(item => HandleSearchItemAsync(item, request, cancellationToken))
                .ToList()).ConfigureAwait(false);

            var components = new List<ComponentInfo>();

            foreach (var result in results)
            {
                components.AddRange(result.Components);
            }

            return new PartChoiceSearchResult { Components = components };
        }

        private static async Task<PartChoiceSearchResult> HandleSearchItemAsync(IPartChoiceSearchManager manager, PartChoiceSearchRequest request, CancellationToken cancellationToken)
        {
            // Checked before each vault search starts. Both public entry points pass
            // CancellationToken.None, so this never throws for them.
            cancellationToken.ThrowIfCancellationRequested();
            return await manager.SearchAsync(request).ConfigureAwait(false);
        }

        protected override void OnServerSetUpdatedInternal(ISet<VaultId> oldServersSet, ISet<VaultId> newServersSet)
        {
            Utils.UpdateManagersSet(Managers, managersLockObject, oldServersSet, newServersSet, CreateManager);
        }

        private static VaultPartChoiceSearchManager CreateManager(VaultId vaultId)
        {
            // Content vaults get no search manager; the factory returns null for them instead of a
            // manager.
            if (vaultId.IsContentVault)
            {
                return null;
            }

            return new VaultPartChoiceSearchManager(vaultId);
        }

        private IList<VaultPartChoiceSearchManager> GetManagersList()
        {
            // Copying under the lock lets the searches above run and await without holding it.
            lock (managersLockObject)
            {
                return Managers.ToList();
            }
        }
    }
}
