/*
 * Lookup of parts by one supplier name and supplier part number.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto
{
    public class GetBySpnRequest : RequestBase
    {
        /// <summary>
        /// Descriptor is set here, and Validate relies on that because it calls Descriptor.Validate
        /// directly.
        /// </summary>
        public GetBySpnRequest(string supplierName, string supplierPartNumber)
        {
            Descriptor = new SupplierPartDescriptor(supplierName, supplierPartNumber);
        }

        public SupplierPartDescriptor Descriptor { get; set; }

        public bool Exact { get; set; }

        /// <summary>
        /// Base checks run before the descriptor's own checks.
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            Descriptor.Validate();
        }

        /// <summary>
        /// Same five defaults as the batch supplier lookup: manufacturer documents and parameters,
        /// plus supplier parts, prices and stocks.
        /// </summary>
        protected override ISet<string> GetDefaultOptions()
        {
            var options = base.GetDefaultOptions();
            options.Add(Dto.Options.IncludeManufacturDocuments);
            options.Add(Dto.Options.IncludeManufacturParameters);
            options.Add(Dto.Options.IncludeSupplierParts);
            options.Add(Dto.Options.IncludeSupplierPrices);
            options.Add(Dto.Options.IncludeSupplierStocks);

            return options;
        }
    }
}
