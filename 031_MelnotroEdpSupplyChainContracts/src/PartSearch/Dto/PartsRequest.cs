/*
 * Request for one part, addressed either by provider and provider id or by manufacturer and part
 * number, with Exact narrowing the matches. The factories fill one of the two forms, and Validate
 * checks that at least one of them is complete.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto
{
    public class PartsRequest : RequestBase
    {
        public PartProviderInfo ProviderInfo { get; set; }

        public PartDescriptor Descriptor { get; set; }

        /// <summary>
        /// Only parts whose part number matches exactly.
        /// </summary>
        public bool Exact { get; set; }

        /// <summary>
        /// Builds an id-only descriptor; Validate then needs providerInfo to be non-null.
        /// </summary>
        public static PartsRequest CreateFromId(PartProviderInfo providerInfo, string id)
        {
            return new PartsRequest
            {
                ProviderInfo = providerInfo,
                Descriptor = new PartDescriptor(id)
            };
        }

        public static PartsRequest CreateFromMpn(
            PartProviderInfo providerInfo, string manufacturer, string partNumber)
        {
            return new PartsRequest
            {
                ProviderInfo = providerInfo,
                Descriptor = new PartDescriptor(manufacturer, partNumber)
            };
        }

        /// <summary>
        /// Passes if a provider is set and the Id is non-empty, or if both Manufacturer and
        /// PartNumber are non-empty. For example, an Id with no provider and no part number throws
        /// RequestValidationException.
        /// </summary>
        public override void Validate()
        {
            base.Validate();

            if ((this.ProviderInfo == null || string.IsNullOrEmpty(this.Descriptor.Id))
                && (string.IsNullOrEmpty(this.Descriptor.Manufacturer) || string.IsNullOrEmpty(this.Descriptor.PartNumber)))
            {
                throw new RequestValidationException();
            }
        }

        /// <summary>
        /// Starts every request with manufacturer parameters and documents; Options can be replaced
        /// afterwards.
        /// </summary>
        protected override ISet<string> GetDefaultOptions()
        {
            var options = base.GetDefaultOptions();
            options.Add(Dto.Options.IncludeManufacturParameters);
            options.Add(Dto.Options.IncludeManufacturDocuments);

            return options;
        }
    }
}
