/*
 * Loads revision details from vaults and copies them onto the catalog's update items.
 * GetUpdateTasks groups the items by vault GUID, turns each group's distinct items into item and
 * revision GUID pairs, splits them with Batch(50) and starts one GetUpdateTask per batch. Each
 * task requests revision info using the shared Options set and writes every successful result onto
 * all items of that vault with the matching revision GUID, while failed results are recorded on
 * the item. A batch-level exception is reported through OnUpdateError for that batch's items and
 * returned as a failed result, but cancellation is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Catalog.Updaters
{
    public class VaultRevisionUpdater : VaultSupplyInfoUpdater
    {
        /// <summary>
        /// By default default options will be applied when loading vault
        /// revision info.
        /// </summary>
        private static readonly GetRevisionInfoOption[] DefaultOptions =
        {
            GetRevisionInfoOption.None,
            GetRevisionInfoOption.IncludeRevisionHrid,
            GetRevisionInfoOption.IncludeRevisionParameters
        };

        /// <summary>
        /// Built once from DefaultOptions and shared by every instance; the same set is passed to
        /// each revision info request.
        /// </summary>
        private static ISet<GetRevisionInfoOption> Options { get; } =
            new HashSet<GetRevisionInfoOption>(DefaultOptions);

        /// <summary>
        /// With the default false, any successful result marks the batch as updated; a derived
        /// class returning true counts an item only when its stored item GUID differs from the one
        /// in the vault revision.
        /// </summary>
        protected virtual bool CompareItemsBeforeUpdate { get { return false; } }

        public VaultRevisionUpdater(IBomCatalog catalog)
            : base(catalog)
        {
        }

        protected override IEnumerable<Task<IUpdateResult>> GetUpdateTasks(
            IPartChoiceCollector partChoiceCollector,
            CancellationToken cancellationToken)
        {
            Dictionary<string, List<GetRevisionInfoGuids>> updateItemGroups =
                UpdateItems
                    .GroupBy(item => item.VaultGuid)
                    .ToDictionary(
                        group => group.Key,
                        group => group.Distinct().Select(item => new GetRevisionInfoGuids(item.ItemGuid, item.RevisionGuid)).ToList());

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
                            group.Key,
                            groupBatch,
                            cancellationToken));
                }
            }

            return tasks;
        }

        private async Task<IUpdateResult> GetUpdateTask(
            string vaultGuid,
            IEnumerable<GetRevisionInfoGuids> guids,
            CancellationToken cancellationToken)
        {
            // Revision GUIDs are kept separately so the catch block can find the batch's items
            // without any result from the provider.
            var guidsList = guids.ToList();
            var revisionGuidsList = guidsList.Select(g => g.RevisionGuid).ToList();
            try
            {
                bool anyItemUpdated = false;
                var getVaultRevisionInfoTask = DataProvider.GetVaultRevisionsInfoAsync(
                    vaultGuid,
                    guidsList,
                    Options).ConfigureAwait(false);
                foreach (var revisionResult in await getVaultRevisionInfoTask)
                {
                    // Every item in this vault that shares the revision GUID gets the same result,
                    // even if its item GUID differs.
                    IEnumerable<IBomVaultSupplyInfo> updatedRevisionItems = UpdateItems
                        .Where(item => item.VaultGuid == vaultGuid &&
                                      item.RevisionGuid == revisionResult.Key);
                    foreach (var item in updatedRevisionItems)
                    {
                        var result = revisionResult.Value;

                        if (result.Success)
                        {
                            IVaultRevisionInfo revision = result.Data;

                            // When CompareItemsBeforeUpdate is false, the first test passes, so
                            // one success sets the flag; the static string.Equals used here is
                            // ordinal and case-sensitive.
                            if (!CompareItemsBeforeUpdate || 
                                !string.Equals(item.ItemGuid, revision.ItemGuid))
                            {
                                anyItemUpdated = true;
                            }

                            // All fields are overwritten on success, whether or not the flag above
                            // was set.
                            item.VaultName = revision.VaultName;
                            item.ItemHrid = revision.ItemHrid;
                            item.RevisionId = revision.RevisionId;
                            item.RevisionHrid = revision.RevisionHrid;
                            item.RevisionDescription = revision.RevisionDescription;
                            item.RevisionComment = revision.RevisionComment;
                            item.IsRevisionUpToDate = revision.IsRevisionUpToDate;
                            item.ComponentType = revision.ComponentType;
                            item.Folder = revision.Folder;
                            item.LifeCycleStateGuid = revision.LifeCycleStateGuid;
                            item.LifeCycleStateHrid = revision.LifeCycleStateHrid;
                            item.LifeCycleStateColor = revision.LifeCycleStateColor;
                            item.IsInitialLifeCycleState = revision.IsInitialLifeCycleState;
                            item.IsApplicableLifeCycleState = revision.IsApplicableLifeCycleState;
                            item.ItemParameters = revision.ItemParameters;
                            item.RevisionParameters = revision.RevisionParameters;
                            // Set on every successful result, marking that the item now carries
                            // revision data.
                            item.HasRevisionData = true;
                            item.IsActive = revision.IsActive;
                        }
                        else
                        {
                            // A failed result leaves the item's earlier revision fields unchanged.
                            item.UpdateResult.AddError(result.Error);
                        }

                        cancellationToken.ThrowIfCancellationRequested();
                    }
                }

                // The flag tells the caller whether any item counted as updated; a batch with only
                // failed results reports false.
                return UpdateResult.Succeeded(anyItemUpdated);
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates instead of being recorded as an error, and items already
                // written keep their new values.
                throw;
            }
            catch (Exception ex)
            {
                // Items of this vault whose revision GUID was in the batch are blamed; returning
                // Failed instead of throwing lets the other batches finish.
                var affectedUpdateItems = UpdateItems.Where(
                    item => item.VaultGuid == vaultGuid &&
                            revisionGuidsList.Contains(item.RevisionGuid));

                OnUpdateError(ex, affectedUpdateItems);

                return UpdateResult.Failed(ex);
            }
        }
    }
}
