using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Catalog.Updaters
{
    /// <summary>
    /// Updates the PartChoices of bill of material items based on their manufacturer links.
    /// </summary>
    public class ManufacturerLinkUpdater : SupplyInfoUpdater
    {
        private readonly Func<IBomPartChoice> partChoiceFactory;
        private readonly bool useDirectApi;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManufacturerLinkUpdater"/> class.
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="useDirectApi"></param>
        public ManufacturerLinkUpdater(IBomCatalog catalog, bool useDirectApi)
            : this(catalog, catalog.Factory.CreatePartChoice, useDirectApi)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManufacturerLinkUpdater"/> class.
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="partChoiceFactory"></param>
        /// <param name="useDirectApi"></param>
        protected ManufacturerLinkUpdater(IBomCatalog catalog, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi)
            : base(catalog)
        {
            this.partChoiceFactory = partChoiceFactory;
            this.useDirectApi = useDirectApi;
        }

        /// <summary>
        /// Retrieve update tasks for batches of MPNs. IBomManufacturerLinks with equal MPNs are processed together as a batch to minimize the number of service calls.
        /// </summary>
        /// <param name="partChoiceCollector"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        protected override IEnumerable<Task<IUpdateResult>> GetUpdateTasks(IPartChoiceCollector partChoiceCollector, CancellationToken cancellationToken)
        {
            // Links with the same manufacturer name and part number collapse into one entry here,
            // so each distinct MPN is requested once, however many lines share it. This relies on
            // MpnItem equality.
            HashSet<MpnItem> mpnItems = new HashSet<MpnItem>(UpdateItems.SelectMany(item => item.ManufacturerLinks, (info, link) => ToMpnItem(link)));

            // With no links at all no task is yielded, and Task.WhenAll over an empty sequence
            // then completes with an empty result array.
            if (mpnItems.Count > 0)
            {
                yield return GetUpdateTaskMpn(mpnItems, partChoiceCollector, cancellationToken);
            }
        }

        /// <summary>
        /// Return an MpnItem that represents the manufacturer name and name manufacturer part number of the IBomManufacturerLink
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        private static MpnItem ToMpnItem(IBomManufacturerLink link)
        {
            return new MpnItem(link.ManufacturerName, link.ManufacturerPartNumber);
        }

        /// <summary>
        /// Update all IBomSupplyInfo items that have the given MPNs defined in their ManufacturerLinks list.
        /// </summary>
        /// <param name="mpnItems"></param>
        /// <param name="partChoiceCollector"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<IUpdateResult> GetUpdateTaskMpn(ICollection<MpnItem> mpnItems, IPartChoiceCollector partChoiceCollector, CancellationToken cancellationToken)
        {
            // This runs before the try block, so cancelling before the batch starts propagates
            // without any error being recorded on the lines.
            cancellationToken.ThrowIfCancellationRequested();

            // find all affected items that have an MPN in their manufacturer link list
            List<IBomSupplyInfo> affectedItems = UpdateItems
                .Where(item => item.ManufacturerLinks.NullOrNothing() == false)
                .SelectMany(item => item.ManufacturerLinks, (item, link) => new { item, mpnItem = ToMpnItem(link) })
                .Where(t => mpnItems.Contains(t.mpnItem))
                .Select(t => t.item)
                .Distinct()
                .ToList();

            try
            {
                // request part choices for mpn items at once and determine which IBomSupplyInfos should receive an update based on the results later
                IDictionary<MpnItem, IResult<IEnumerable<IBomPartChoice>>> partChoiceResult = await DataProvider
                    .GetPartChoicesForMpnAsync(mpnItems, partChoiceFactory, useDirectApi, cancellationToken)
                    .ConfigureAwait(false);


                // A single service call covers every MPN, and its results are then split back out
                // per line. A line whose links map to several MPNs gets the union of their
                // choices.
                foreach (IBomSupplyInfo item in affectedItems)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    List<IBomPartChoice> updatePartChoices = new List<IBomPartChoice>();

                    foreach (IBomManufacturerLink ml in item.ManufacturerLinks)
                    {
                        MpnItem queryItem = ToMpnItem(ml);

                        // An MPN missing from the result dictionary is skipped without an error,
                        // so that line simply receives no choices for that link.
                        if (partChoiceResult.ContainsKey(queryItem))
                        {
                            IResult<IEnumerable<IBomPartChoice>> choicesResult = partChoiceResult[queryItem];

                            if (choicesResult.Success)
                            {
                                updatePartChoices.AddRange(choicesResult.Data);
                            }
                            else
                            {
                                // A failed lookup is recorded only on this line. Choices from its
                                // other links are still collected, and whether they get applied
                                // depends on the error types checked in SupplyInfoUpdaters.
                                item.UpdateResult.AddError(choicesResult.Error);
                            }

                            cancellationToken.ThrowIfCancellationRequested();
                        }
                    }

                    // This is called even when the list is empty, so the line stays in the
                    // collector. Results from other updaters running concurrently are merged with
                    // these rather than replaced.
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
                // A batch-wide failure, such as the service call throwing, is recorded on every
                // affected line, and a failed result is returned instead of throwing.
                OnUpdateError(error, affectedItems);
                return UpdateResult.Failed(error);
            }
        }
    }
}
