using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.BOM.Catalog.Updaters
{
    /// <summary>
    /// Container updater class to order and execute all supported IBomSupplyInfoUpdater objects.
    /// </summary>
    public class SupplyInfoUpdaters: IBomSupplyInfoUpdaters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SupplyInfoUpdaters"/> class.
        /// </summary>
        /// <param name="catalog"></param>
        public SupplyInfoUpdaters(IBomCatalog catalog)
        {
            Catalog = catalog;

            // The updaters are created lazily, on first use, through virtual factory methods, so
            // subclasses can supply their own implementations.
            supplierLinkUpdater = new Lazy<IBomSupplyInfoUpdater>(CreateSupplierLinkUpdater);
            manufacturerLinkUpdater = new Lazy<IBomSupplyInfoUpdater>(CreateManufacturerLinkUpdater);
            vaultPartChoiceUpdater = new Lazy<IBomSupplyInfoUpdater>(CreateVaultPartChoiceUpdater);
            vaultRevisionUpdater = new Lazy<IBomSupplyInfoUpdater>(CreateVaultRevisionUpdater);
        }

        private readonly Lazy<IBomSupplyInfoUpdater> supplierLinkUpdater;
        /// <summary>
        /// Returns the IBomSupplyInfoUpdater for supplier link updates.
        /// </summary>
        public IBomSupplyInfoUpdater SupplierLinkUpdater
        {
            get { return supplierLinkUpdater.Value; }
        }

        private readonly Lazy<IBomSupplyInfoUpdater> manufacturerLinkUpdater;
        /// <summary>
        /// Returns the IBomSupplyInfoUpdater for manufacturer link updates.
        /// </summary>
        public IBomSupplyInfoUpdater ManufacturerLinkUpdater
        {
            get { return manufacturerLinkUpdater.Value; }
        }

        private readonly Lazy<IBomSupplyInfoUpdater> vaultPartChoiceUpdater;
        /// <summary>
        /// Returns the IBomSupplyInfoUpdater for vault part choice updates.
        /// </summary>
        public IBomSupplyInfoUpdater VaultPartChoiceUpdater
        {
            get { return vaultPartChoiceUpdater.Value; }
        }

        private readonly Lazy<IBomSupplyInfoUpdater> vaultRevisionUpdater;
        /// <summary>
        /// Returns the IBomSupplyInfoUpdater for vault revision updates.
        /// </summary>
        public IBomSupplyInfoUpdater VaultRevisionUpdater
        {
            get { return vaultRevisionUpdater.Value; }
        }

        /// <summary>
        /// Updates all IBomSupplyInfo items asynchronously using the VaultPartChoice, VaultRevision, SupplierLink and ManufacturerLink updaters.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<IAggregateUpdateResult> UpdateAsync(CancellationToken cancellationToken)
        {
            // One collector is shared by all four updaters. Part choices for a line are applied
            // only after every updater has finished, so the line is updated once with the merged
            // set.
            PartChoiceCollector partChoiceCollector = new PartChoiceCollector();

            // The four updaters run concurrently. If any of them throws, including on
            // cancellation, the await below rethrows and no part choices are applied.
            Task<IAggregateUpdateResult[]> updateTask = Task.WhenAll(
                VaultPartChoiceUpdater.UpdateAsync(partChoiceCollector, cancellationToken),
                VaultRevisionUpdater.UpdateAsync(partChoiceCollector, cancellationToken),
                SupplierLinkUpdater.UpdateAsync(partChoiceCollector, cancellationToken),
                ManufacturerLinkUpdater.UpdateAsync(partChoiceCollector, cancellationToken));

            await updateTask
                .ConfigureAwait(false);

            bool itemsChanged = false;

            foreach (var pair in partChoiceCollector)
            {
                var item = pair.Key;
                var partChoices = pair.Value;

                // A line that has errors is still updated when every error is a
                // SupplierPartNotFoundException. Any other error type leaves its part choices
                // unchanged.
                if (CanUpdatePartChoices(item.UpdateResult))
                {
                    // update the part choice list with aggregated result
                    itemsChanged |= item.UpdatePartChoices(partChoices, CompareItemsBeforeUpdate);
                }
            }
            // Reading Result is non-blocking here because the task has already completed.
            var result = new AggregateUpdateResult(updateTask.Result);

            // The changed flag is only ever raised, never cleared, so a false value from the
            // aggregate result is left as it is.
            if (itemsChanged)
            {
                result.SetItemsChangedValue(true);
            }
            return result;
        }

        /// <summary>
        /// The catalog that initiated the supply updates.
        /// </summary>
        protected IBomCatalog Catalog { get; }

        /// <summary>
        /// Constructs the updater for supplier links.
        /// </summary>
        /// <returns></returns>
        protected virtual IBomSupplyInfoUpdater CreateSupplierLinkUpdater()
        {
            return new SupplierLinkUpdater(Catalog, Catalog.UseDirectApi);
        }

        /// <summary>
        /// Constructs the updater for manufacturer links.
        /// </summary>
        /// <returns></returns>
        protected virtual IBomSupplyInfoUpdater CreateManufacturerLinkUpdater()
        {
            return new ManufacturerLinkUpdater(Catalog, Catalog.UseDirectApi);
        }

        /// <summary>
        /// Constructs the updater for vault part choices.
        /// </summary>
        /// <returns></returns>
        protected virtual IBomSupplyInfoUpdater CreateVaultPartChoiceUpdater()
        {
            return new VaultPartChoiceUpdater(Catalog, Catalog.UseDirectApi);
        }

        /// <summary>
        /// Constructs the updater for vault revision updates.
        /// </summary>
        /// <returns></returns>
        protected virtual IBomSupplyInfoUpdater CreateVaultRevisionUpdater()
        {
            return new VaultRevisionUpdater(Catalog);
        }

        /// <summary>
        /// Gets a value indicating whether only changed items will be updated.
        /// </summary>
        /// <c>true</c> if only changed items will be updated; otherwise, <c>false</c>.
        protected virtual bool CompareItemsBeforeUpdate { get {  return false; } }

        /// <summary>
        /// Gets a value indicating whether the part choices can be updated based on their given update result.
        /// </summary>
        /// <param name="result"></param>
        /// <returns><value>True</value> if part choices can be updates regardless of the update result. <value>False</value> otherwise.</returns>
        private static bool CanUpdatePartChoices(IAggregateResult result)
        {
            if (!result.Success)
            {
                // Errors are reduced to one per exception type before the check. An empty error
                // list with Success false makes All return true, so the line is still updated.
                bool onlyNotFoundExceptions = result.Errors.Distinct(ExceptionComparer.Type)
                    .All(e => e is SupplierPartNotFoundException);

                return onlyNotFoundExceptions;
            }

            return true;
        }
    }
}
