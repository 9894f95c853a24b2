/*
 * Per-descriptor part results for a batch lookup by supplier part number.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch
{
    public class BatchPartsBySpnResult : BatchResultBase<SupplierPartDescriptor, PartsResult>
    {
        public static BatchPartsBySpnResult CreateEmpty()
        {
            return new BatchPartsBySpnResult { Results = new Dictionary<SupplierPartDescriptor, PartsResult>() };
        }

        /// <summary>
        /// Concatenates every result's ManufacturerParts without removing duplicates; results
        /// holding 2 and 3 parts give 5.
        /// </summary>
        public IEnumerable<ManufacturerPart> FlattenAllManufacturerParts()
        {
            return this.Results.Values.SelectMany(item => item.ManufacturerParts);
        }
    }
}
