using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Catalog.Updaters
{
    /// <summary>
    /// Updates the PartChoices of bill of material items based on their supplier part number.
    /// </summary>
    public class SupplierLinkUpdater : SupplyInfoUpdater
    {
        private readonly Func<IBomPartChoice> partChoiceFactory;
        private readonly bool useDirectApi;

        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierLinkUpdater"/> class.
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="useDirectApi"></param>
        public SupplierLinkUpdater(IBomCatalog catalog, bool useDirectApi)
            : this(catalog, catalog.Factory.CreatePartChoice, useDirectApi)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierLinkUpdater"/> class.
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="partChoiceFactory"></param>
        /// <param name="useDirectApi"></param>
        protected SupplierLinkUpdater(IBomCatalog catalog, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi)
            : base(catalog)
        {
            this.partChoiceFactory = partChoiceFactory;
            this.useDirectApi = useDirectApi;
        }

        /// <summary>
        /// This hides the base UpdateItems with a schematic view, so SupplierLinks is available.
        /// Base-class code still sees the unconverted set.
        /// </summary>
        protected IEnumerable<IBomSchematicSupplyInfo> UpdateItems
        {
            get { return base.UpdateItems.AsSchematicSupplyInfo(); }
        }

        /// <summary>
        /// Retrieve update tasks for batches of SPNs. IBomSupplierLinks with equal SPNs are processed together as a batch to minimize the number of service calls.
        /// </summary>
        /// <param name="partChoiceCollector"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        protected override IEnumerable<Task<IUpdateResult>> GetUpdateTasks(IPartChoiceCollector partChoiceCollector, CancellationToken cancellationToken)
        {
            // Links with the same supplier name and part number are deduplicated here, so each SPN
            // is requested once. This relies on SpnItem equality.
            HashSet<SpnItem> spnItems = new HashSet<SpnItem>(UpdateItems.SelectMany(item => item.SupplierLinks, (info, link) => ToSpnItem(link)));

            // With no supplier links no task is yielded, and this updater's aggregate result is
            // built from an empty array.
            if (spnItems.Count > 0)
            {
                yield return GetUpdateTaskSpn(spnItems, partChoiceCollector, cancellationToken);
            }
        }

        /// <summary>
        /// Return an SpnItem that represents the supplier name and supplier part number of the IBomSupplierLink.
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        private static SpnItem ToSpnItem(IBomSupplierLink link)
        {
            return new SpnItem(link.SupplierName, link.SupplierPartNumber);
        }

        /// <summary>
        /// Update all IBomSupplyInfo items that have the given SPNs defined in their SupplierLinks list.
        /// </summary>
        /// <param name="spnItems"></param>
        /// <param name="partChoiceCollector"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<IUpdateResult> GetUpdateTaskSpn(ICollection<SpnItem> spnItems, IPartChoiceCollector partChoiceCollector, CancellationToken cancellationToken)
        {
            // find all affected items that have an SPN in their supplier link list
            List<IBomSchematicSupplyInfo> affectedItems = UpdateItems
                .Where(item => item.SupplierLinks.NullOrNothing() == false)
                .SelectMany(item => item.SupplierLinks, (item, link) => new { item, spnItem = ToSpnItem(link) })
                .Where(t => spnItems.Contains(t.spnItem))
                .Select(t => t.item)
                .Distinct()
                .ToList();

            try
            {
                // Unlike the manufacturer updater, this check sits inside the try block. The
                // OperationCanceledException clause still rethrows it, so the behaviour is the
                // same.
                cancellationToken.ThrowIfCancellationRequested();

                // Each SPN maps to a single choice, while each MPN maps to a list of choices. That
                // is why Add is used below instead of AddRange.
                IDictionary<SpnItem, IResult<IBomPartChoice>> partChoiceResult = await DataProvider
                    .GetPartChoiceForSpnAsync(spnItems, partChoiceFactory, useDirectApi, cancellationToken)
                    .ConfigureAwait(false);

                foreach (IBomSchematicSupplyInfo item in affectedItems)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    List<IBomPartChoice> updatePartChoices = new List<IBomPartChoice>();

                    foreach (IBomSupplierLink ml in item.SupplierLinks)
                    {
                        SpnItem queryItem = ToSpnItem(ml);

                        // An SPN absent from the result is ignored without recording an error.
                        if (partChoiceResult.ContainsKey(queryItem))
                        {
                            IResult<IBomPartChoice> choiceResult = partChoiceResult[queryItem];

                            if (choiceResult.Success)
                            {
                                updatePartChoices.Add(choiceResult.Data);
                            }
                            else
                            {
                                // The error stays on this line only, and its other successful
                                // links are still collected.
                                item.UpdateResult.AddError(choiceResult.Error);
                            }

                            cancellationToken.ThrowIfCancellationRequested();
                        }
                    }

                    // Even an empty list is reported, so the merge in the collector has an entry
                    // for every affected line.
                    partChoiceCollector.AddPartChoices(item, updatePartChoices);
                }

                return UpdateResult.Succeeded(notify: false);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception error)
            {
                // A failure of the whole batch marks every affected line, and a failed result is
                // returned instead of throwing.
                OnUpdateError(error, affectedItems);
                return UpdateResult.Failed(error);
            }
        }
    }
}
