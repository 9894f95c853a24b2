using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Catalog.Updaters
{
    /// <summary>
    /// Base class for updaters that update IBomSupplyInfos using batch processing from 3rd party service providers.
    /// </summary>
    public abstract class SupplyInfoUpdater: IBomSupplyInfoUpdater
    {
        /// <summary>
        /// Because this is a HashSet, registering the same item twice has no effect. Calls on it
        /// are not synchronised, so registration is expected to finish before UpdateAsync runs.
        /// </summary>
        private readonly HashSet<IBomSupplyInfo> updateItems = new HashSet<IBomSupplyInfo>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SupplyInfoUpdater"/> class.
        /// </summary>
        /// <param name="catalog"></param>
        protected SupplyInfoUpdater(IBomCatalog catalog)
        {
            Catalog = catalog;
        }

        /// <summary>
        /// Registers an IBomSupplyInfo instance for update.
        /// </summary>
        /// <param name="item"></param>
        /// <remarks>
        /// Only registered items will be processed by <see cref="SupplyInfoUpdater.UpdateAsync(IPartChoiceCollector)"/>.
        /// </remarks>
        public void RegisterForUpdate(IBomSupplyInfo item)
        {
            updateItems.Add(item);
        }

        /// <summary>
        /// Registers IBomSupplyInfo instances for update.
        /// </summary>
        /// <param name="items"></param>
        /// <remarks>
        /// Only registered items will be processed by <see cref="SupplyInfoUpdater.UpdateAsync(IPartChoiceCollector)"/>.
        /// </remarks>
        public void RegisterForUpdate(IEnumerable<IBomSupplyInfo> items)
        {
            foreach (IBomSupplyInfo item in items)
            {
                RegisterForUpdate(item);
            }
        }

        public Task<IAggregateUpdateResult> UpdateAsync(IPartChoiceCollector partChoiceCollector)
        {
            return UpdateAsync(partChoiceCollector, CancellationToken.None);
        }

        /// <summary>
        /// Updates all registered IBomSupplyInfo instances.
        /// </summary>
        /// <param name="partChoiceCollector"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<IAggregateUpdateResult> UpdateAsync(IPartChoiceCollector partChoiceCollector, CancellationToken cancellationToken)
        {
            // first create a base entry for all items
            UpdateItems.ForEach(item => partChoiceCollector.AddPartChoices(item, Enumerable.Empty<IBomPartChoice>()));
            
            // GetUpdateTasks is an iterator, so the per-batch tasks are created, and start, only
            // when WhenAll enumerates it.
            Task<IUpdateResult[]> updateTask = Task.WhenAll(GetUpdateTasks(partChoiceCollector, cancellationToken));

            await updateTask
                .ConfigureAwait(false);

            return new AggregateUpdateResult(updateTask.Result);
        }

        /// <summary>
        /// Clears all registered items.
        /// </summary>
        public void Reset()
        {
            updateItems.Clear();
        }

        /// <summary>
        /// Gets the catalog that initiated the item supply updates.
        /// </summary>
        protected IBomCatalog Catalog { get; }

        /// <summary>
        /// Gets the web data provider to retrieve item data.
        /// </summary>
        protected IBomSupplierDataProvider DataProvider
        {
            // This is null when the catalog has no repository. Subclasses call it without a null
            // check.
            get { return Catalog.Repository?.SupplierDataProvider; }
        }

        /// <summary>
        /// Gets the items to update.
        /// </summary>
        protected IEnumerable<IBomSupplyInfo> UpdateItems
        {
            get { return updateItems; }
        }

        /// <summary>
        /// Returns a list of tasks that can be awaited for update operations.
        /// </summary>
        /// <param name="partChoiceCollector"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        protected abstract IEnumerable<Task<IUpdateResult>> GetUpdateTasks(IPartChoiceCollector partChoiceCollector, CancellationToken cancellationToken);

        /// <summary>
        /// Handle update errors and apply them to all failed items.
        /// </summary>
        /// <param name="error"></param>
        /// <param name="failedItems"></param>
        protected void OnUpdateError(Exception error, IEnumerable<IBomSupplyInfo> failedItems)
        {
            // The same exception instance is added to every failed item.
            failedItems.ForEach(item => item.UpdateResult.AddError(error));
        }
    }
}
