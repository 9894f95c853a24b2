/*
 * Maps each part descriptor to its supplier parts; Empty returns one shared instance whose
 * dictionary is created once.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch
{
    public class BatchSupplierPartsResult
    {
        public static BatchSupplierPartsResult Empty { get; } = new BatchSupplierPartsResult
        {
            SupplierParts = new Dictionary<PartDescriptor, IList<SupplierPart>>()
        };

        public IDictionary<PartDescriptor, IList<SupplierPart>> SupplierParts { get; set; }
    }
}
