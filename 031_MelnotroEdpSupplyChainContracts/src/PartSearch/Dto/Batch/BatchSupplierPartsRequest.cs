/*
 * Builds a batch supplier-parts request from manufacturer parts, turning each into a
 * PartDescriptor in input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch
{
    public class BatchSupplierPartsRequest : SupplierRequestBase
    {
        public PartProviderInfo ProviderInfo { get; set; }

        public IList<PartDescriptor> PartsDescriptors { get; set; }

        public static BatchSupplierPartsRequest FromManufacturerParts(IReadOnlyCollection<ManufacturerPart> manufacturerParts)
        {
            // An empty collection throws ArgumentException. The request takes the provider info of
            // the first part only; the providers of the other parts are not read.
            var firstME = manufacturerParts.FirstOrDefault();

            if (firstME == null)
            {
                throw new ArgumentException(nameof(manufacturerParts));
            }

            var managerInfo = firstME.ProviderInfo;

            return new BatchSupplierPartsRequest {ProviderInfo = managerInfo, PartsDescriptors = manufacturerParts.Select(part => new PartDescriptor(part)).ToList()};
        }
    }
}
