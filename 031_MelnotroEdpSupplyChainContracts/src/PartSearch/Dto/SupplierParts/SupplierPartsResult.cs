/*
 * Supplier parts found for a request.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts
{
    public class SupplierPartsResult : ResultBase
    {
        public IList<SupplierPart> SupplierParts { get; set; }

        /// <summary>
        /// A single instance shared by all callers, holding an empty list.
        /// </summary>
        public static SupplierPartsResult Empty { get; } = new SupplierPartsResult
        {
            SupplierParts = new List<SupplierPart>(0)
        };
    }
}
