/*
 * Reads and edits the part choices attached to a vault component through that vault's part catalog
 * client. Reads map catalog records into engine PartChoice objects. Updates compare the request's
 * current list against its initial list, turn the differences into create, delete and update
 * changes, and send them together. Each async method only runs the matching protected virtual
 * synchronous method on a task, and every operation looks the vault up again by its id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;
using PartChoice = Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice.PartChoice;

namespace Melnotro.Edp.PartSearch.Engine.DxpServerSdk
{
    /// <summary>
    /// Default implementation.
    /// </summary>
    public class PartChoiceManager : IPartChoiceManager, IPartSearchService
    {
        /// <summary>
        /// Only the vault's id is kept; the vault itself is looked up through Vault on each use.
        /// </summary>
        private readonly VaultId vaultId;

        public PartChoiceManager(VaultId vaultId)
        {
            this.vaultId = vaultId;
        }

        /// <summary>
        /// The other operations use Vault without a null check, so they throw when this returns
        /// false.
        /// </summary>
        public virtual bool IsServiceAvailable()
        {
            return Vault != null;
        }

        public PartChoiceResult GetPartChoices(PartChoiceRequest request)
        {
            return GetPartChoicesInternal(request);
        }

        /// <summary>
        /// Runs the synchronous path inside Task.Factory.StartNew, so a failure shows up as a
        /// faulted task instead of being thrown at the call.
        /// </summary>
        public Task<PartChoiceResult> GetPartChoicesAsync(PartChoiceRequest request)
        {
            return Task.Factory.StartNew(() => GetPartChoicesInternal(request));
        }

        protected virtual PartChoiceResult GetPartChoicesInternal(PartChoiceRequest request)
        {
            // Fetches the catalog's choices for the component with the request's ItemGuid and maps
            // each one to the engine's PartChoice.
            var partChoices = Vault.PartCatalogClient.GetPartChoicesByComponent(request.ItemGuid);
            return new PartChoiceResult
                {
                    PartChoices = Convert(partChoices),
                };
        }

        public void UpdatePartChoices(PartChoiceUpdateRequest request)
        {
            UpdatePartChoicesInternal(request);
        }

        public Task UpdatePartChoicesAsync(PartChoiceUpdateRequest request)
        {
            return Task.Factory.StartNew(() => UpdatePartChoicesInternal(request));
        }

        protected virtual void UpdatePartChoicesInternal(PartChoiceUpdateRequest request)
        {
            // Added and removed come from LINQ set difference, which relies on PartChoice equality
            // and also drops duplicates: initial {A,B} and current {B,C} give added {C} and
            // removed {A}.
            var added = request.PartChoices.Except(request.InitialPartChoices);
            var removed = request.InitialPartChoices.Except(request.PartChoices);
            // A choice that the join finds on both sides but with a different Rank becomes an
            // update, using the current entry.
            var changed = request.PartChoices
                                 .Join(request.InitialPartChoices, pc => pc, ipc => ipc, (pc, ipc) => new { pc, ipc })
                                 .Where(x => x.pc.Rank != x.ipc.Rank)
                                 .Select(x => x.pc);
            // Creates, deletes and updates are collected in that order and sent in one
            // UpsertPartChoices call; the deferred queries above run only here.
            var changes = new List<PartChoiceChange>();
            changes.AddRange(added.Select(item => new PartChoiceChange { Action = ActionPartChoice.Create, PartChoice = Convert(item, request.ItemGuid) }));
            changes.AddRange(removed.Select(item => new PartChoiceChange { Action = ActionPartChoice.Delete, PartChoice = Convert(item, request.ItemGuid) }));
            changes.AddRange(changed.Select(item => new PartChoiceChange { Action = ActionPartChoice.Update, PartChoice = Convert(item, request.ItemGuid) }));

            Vault.PartCatalogClient.UpsertPartChoices(changes);
        }

        private static IList<PartChoice> Convert(IEnumerable<Sdk.DxpAppServer.PartCatalog2ServiceProxy.PartChoice> partChoices)
        {
            return partChoices.Select(Convert).ToList();
        }

        private static PartChoice Convert(Sdk.DxpAppServer.PartCatalog2ServiceProxy.PartChoice source)
        {
            // A catalog Rank with no value becomes 0.
            return new PartChoice
                {
                    RecordGuid = source.Guid,
                    PartSourceGuid = source.PartSourceGuid,
                    PartId = source.PartId,
                    Manufacturer = source.ManufacturerName,
                    PartNumber = source.Mpn,
                    Description = source.Description,
                    Rank = source.Rank ?? 0
                };
        }

        private static Sdk.DxpAppServer.PartCatalog2ServiceProxy.PartChoice Convert(PartChoice source, string itemGuid)
        {
            // ComponentGuid is taken from the request's ItemGuid, because the engine-side choice
            // holds no component reference.
            return new Sdk.DxpAppServer.PartCatalog2ServiceProxy.PartChoice
                {
                    Guid = source.RecordGuid,
                    PartSourceGuid = source.PartSourceGuid,
                    PartId = source.PartId,
                    ComponentGuid = itemGuid,
                    ManufacturerName = source.Manufacturer,
                    Mpn = source.PartNumber,
                    Description = source.Description,
                    Rank = source.Rank
                };
        }

        /// <summary>
        /// Looked up in the global configuration on every access rather than cached; a null result
        /// is what IsServiceAvailable tests for.
        /// </summary>
        protected IVaultItem Vault => Config.Vaults.GetVault(vaultId);
    }
}
