/*
 * Batch lookup of parts by supplier part descriptors.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch
{
    public class BatchGetBySpnRequest : RequestBase
    {
        public IReadOnlyCollection<SupplierPartDescriptor> Descriptors { get; set; }

        /// <summary>
        /// Called from the RequestBase constructor, so each new request starts with manufacturer
        /// documents and parameters plus supplier parts, prices and stocks in Options. Assigning
        /// Options afterwards replaces this set.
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
