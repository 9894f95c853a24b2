/*
 * Fetches part choices from vaults for the catalog's update items and hands them to a part choice
 * collector. GetUpdateTasks groups the items by vault GUID, drops item GUIDs that differ only in
 * case, splits each vault's set with Batch(50) and starts one GetUpdateTask per batch. Each task
 * asks DataProvider for its batch and maps every returned result back onto all items sharing that
 * vault and item GUID. Per-item failures are recorded on the item's UpdateResult, while an
 * exception for the whole batch goes through OnUpdateError and comes back as a failed result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Catalog;

namespace Melnotro.BOM.Catalog.Updaters
{
    public class VaultPartChoiceUpdater : VaultSupplyInfoUpdater
    {
        private readonly Func<IBomPartChoice> partChoiceFactory;
        private readonly bool useDirectApi;

        /// <summary>
        /// Passes the catalog factory's CreatePartChoice method as the factory that DataProvider
        /// uses to build part choices.
        /// </summary>
        public VaultPartChoiceUpdater(IBomCatalog catalog, bool useDirectApi)
            : this(catalog, catalog.Factory.CreatePartChoice, useDirectApi)
        {
        }

        /// <summary>
        /// Lets a derived updater supply its own part choice factory; useDirectApi is forwarded
        /// unchanged to every DataProvider call.
        /// </summary>
        protected VaultPartChoiceUpdater(
            IBomCatalog catalog,
            Func<IBomPartChoice> partChoiceFactory,
            bool useDirectApi)
            : base(catalog)
        {
            this.partChoiceFactory = partChoiceFactory;
            this.useDirectApi = useDirectApi;
        }

        protected override IEnumerable<Task<IUpdateResult>> GetUpdateTasks(
            IPartChoiceCollector partChoiceCollector,
            CancellationToken cancellationToken)
        {
            // Item GUIDs are compared ignoring case, so items "A1" and "a1" in one vault produce a
            // single requested GUID; vault GUIDs are grouped with the default string comparison.
            Dictionary<string, HashSet<string>> updateItemGroups = UpdateItems
                .GroupBy(item => item.VaultGuid)
                .ToDictionary(
                    group => group.Key,
                    group => new HashSet<string>(
                        group.Select(item => item.ItemGuid),
                        StringComparer.OrdinalIgnoreCase));

            List<Task<IUpdateResult>> tasks = new List<Task<IUpdateResult>>();
            foreach (var group in updateItemGroups)
            {
                cancellationToken.ThrowIfCancellationRequested();
                const int batchSize = 50;
                var groupBatches = group.Value.Batch(batchSize);
                foreach (var groupBatch in groupBatches)
                {
                    // Calling the async method starts each batch as it is added, not when the
                    // caller awaits the returned tasks.
                    tasks.Add(
                        GetUpdateTask(
                            partChoiceCollector,
                            group.Key,
                            groupBatch,
                            cancellationToken));
                }
            }

            return tasks;
        }

        private async Task<IUpdateResult> GetUpdateTask(
            IPartChoiceCollector partChoiceCollector,
            string vaultGuid,
            IEnumerable<string> itemGuids,
            CancellationToken cancellationToken)
        {
            // The list is materialized once so that the same GUIDs go to the provider and are
            // reused in the catch block to find the affected items.
            IList<string> itemGuidsList = itemGuids as IList<string> ?? itemGuids.ToList();
            try
            {
                var getVaultPartChoicesTask = DataProvider.GetPartChoicesFromVaultAsync(
                    vaultGuid,
                    itemGuidsList,
                    partChoiceFactory,
                    useDirectApi)
                    .ConfigureAwait(false);
                foreach (var itemResult in await getVaultPartChoicesTask)
                {
                    // Matching ignores case like the grouping, so every item folded into one
                    // requested GUID receives the same result.
                    IEnumerable<IBomVaultSupplyInfo> updatedItems = UpdateItems
                        .Where(item => item.VaultGuid == vaultGuid &&
                                      string.Equals(item.ItemGuid, itemResult.Key, StringComparison.OrdinalIgnoreCase));
                    foreach (var item in updatedItems)
                    {
                        var result = itemResult.Value;

                        if (result.Success)
                        {
                            partChoiceCollector.AddPartChoices(item, result.Data);
                        }
                        else
                        {
                            item.UpdateResult.AddError(result.Error);
                        }

                        cancellationToken.ThrowIfCancellationRequested();
                    }
                }

                // Returned even when some items recorded errors; only an exception fails the
                // batch.
                return UpdateResult.Succeeded();
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates instead of being reported as an item error, and items
                // processed before it keep their changes.
                throw;
            }
            catch (Exception ex)
            {
                // Only this vault's items in this batch are blamed; the failure is returned rather
                // than thrown, so the other batch tasks are unaffected.
                var affectedUpdateItems = UpdateItems.Where(
                    item => item.VaultGuid == vaultGuid && itemGuidsList.Contains(item.ItemGuid, StringComparer.OrdinalIgnoreCase));

                OnUpdateError(ex, affectedUpdateItems);

                return UpdateResult.Failed(ex);
            }
        }
    }
}
