/*
 * Batch request for many parts, built either from provider ids or from manufacturer and part
 * number pairs. Validate accepts the batch if a provider is set and every descriptor has an id. It
 * also accepts it if every descriptor has both a manufacturer and a part number.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch
{
    public class BatchPartsRequest : RequestBase
    {
        public PartProviderInfo ProviderInfo { get; set; }

        public IReadOnlyCollection<PartDescriptor> Descriptors { get; set; }

        /// <summary>
        /// Each id becomes an id-only descriptor; ToList enumerates idList here, so later changes
        /// to the source sequence do not reach the request.
        /// </summary>
        public static BatchPartsRequest CreateFromIds(
            PartProviderInfo providerInfo, IEnumerable<string> idList)
        {
            return new BatchPartsRequest
            {
                ProviderInfo = providerInfo,
                Descriptors = idList.Select(id => new PartDescriptor(id)).ToList()
            };    
        }

        /// <summary>
        /// Each Key is passed as the manufacturer and each Value as the part number.
        /// </summary>
        public static BatchPartsRequest CreateFromMpns(
            PartProviderInfo providerInfo, IEnumerable<KeyValuePair<string, string>> mpnList)
        {
            return new BatchPartsRequest
            {
                ProviderInfo = providerInfo,
                Descriptors = mpnList.Select(item => new PartDescriptor(item.Key, item.Value)).ToList()
            };
        }

        /// <summary>
        /// The two forms are checked separately, so a batch that mixes id-only and
        /// manufacturer-and-number descriptors fails. An empty Descriptors collection passes, since
        /// All is true when there are no items.
        /// </summary>
        public override void Validate()
        {
            base.Validate();

            if (this.ProviderInfo != null && this.Descriptors.All(item => !string.IsNullOrEmpty(item.Id)))
            {
                return;
            }

            if (this.Descriptors.All(
                item => !string.IsNullOrEmpty(item.Manufacturer) && !string.IsNullOrEmpty(item.PartNumber)))
            {
                return;
            }

            throw new RequestValidationException();
        }

        protected override ISet<string> GetDefaultOptions()
        {
            var options = base.GetDefaultOptions();
            options.Add(Dto.Options.IncludeManufacturParameters);
            options.Add(Dto.Options.IncludeManufacturDocuments);

            return options;
        }
    }
}
