/*
 * Builds part choices for a component that is not managed in a vault, using only its parameter
 * dictionary. Supplier part numbers come from a DigiKey parameter and from numbered supplier and
 * part-number parameter pairs. These are sent in one batch lookup to the supply chain part
 * manager. The manufacturer parts found are merged by supplier links and turned into PartChoice
 * objects. The synchronous method blocks on the async one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;

namespace Melnotro.Edp.PartSearch.Engine.DxpServerSdk
{
    public class UnmanagedSupplyChainManager : IUnmanagedSupplyChainManager, IPartSearchService
    {
        /// <summary>
        /// The same instance is returned whenever a component has no parameters, and no lookup is
        /// made.
        /// </summary>
        private static readonly PartChoiceResult EmptyResult = new PartChoiceResult
        {
            PartChoices = new List<PartChoice>(0)
        };

        private static IPartManager PartManager => SupplyChainEntry.Instance.PartManager;

        public bool IsServiceAvailable()
        {
            return true;
        }

        /// <summary>
        /// Blocks on the async path, so a failure arrives wrapped in an AggregateException.
        /// </summary>
        public PartChoiceResult GetPartChoicesForUnmanagedComponent(UnmanagedDesignComponentDescriptor componentDescriptor)
        {
            // ReSharper disable once MethodSupportsCancellation
            return GetPartChoicesForUnmanagedComponentAsync(componentDescriptor, CancellationToken.None).Result;
        }

        public async Task<PartChoiceResult> GetPartChoicesForUnmanagedComponentAsync(UnmanagedDesignComponentDescriptor componentDescriptor, CancellationToken cancellationToken)
        {
            var parameters = componentDescriptor.Parameters;

            if (parameters == null || parameters.Count == 0)
            {
                return EmptyResult;
            }

            var descriptors = new List<SupplierPartDescriptor>();

            var partNumber = FindByName(parameters, "DigiKeyPartNumber");
            if (partNumber != null)
            {
                descriptors.Add(new SupplierPartDescriptor("DigiKey", partNumber));
            }

            // Indexes are scanned from 0 up to the first index with no supplier parameter, so a
            // gap ends the scan: names for 0 and 2 without 1 read only index 0. An index whose
            // part number is missing is skipped but does not stop the scan.
            var i = 0;
            var supplyChainCategory = FindByName(parameters, SupplierConstants.GetSupplierParamName(i));

            while (supplyChainCategory != null)
            {
                partNumber = FindByName(parameters, SupplierConstants.GetSupplierPartNumberParamName(i));

                if (partNumber != null)
                {
                    descriptors.Add(new SupplierPartDescriptor(SupplierConstants.PrepareSupplierName(supplyChainCategory), partNumber));

                }

                ++i;
                supplyChainCategory = FindByName(parameters, SupplierConstants.GetSupplierParamName(i));
            }

            // The batch is sent even when no descriptors were found.
            var request = new BatchGetBySpnRequest
            {
                Descriptors = descriptors,
            };

            // PartManager must also implement ISupplierPartManager or the cast throws.
            // ConfigureAwait(false) keeps the continuation off the caller's context, which the
            // blocking wrapper above needs to avoid a deadlock.
            var response =
                await ((ISupplierPartManager)PartManager).GetAsync(request, cancellationToken)
                                 .ConfigureAwait(false);

            var manufacturerParts = response.FlattenAllManufacturerParts();
            var merged = SupplierLinksHelper.MergeSupplierLinks(manufacturerParts.ToList());

            var result = new PartChoiceResult
            {
                PartChoices = merged.Select(PartChoice.Create).ToList()
            };

            return result;
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value.
        /// </summary>
        private static string FindByName(IDictionary<string, string> parameters, string parameterName)
        {
            return parameters.TryGetValue(parameterName, out var p) ? p : null;
        }
    }
}
