/*
 * Per-descriptor part results for a batch part request.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch
{
    public class BatchPartsResult : BatchResultBase<PartDescriptor, PartsResult>
    {
        /// <summary>
        /// Returns a new instance; Results is not assigned here, unlike
        /// BatchPartsBySpnResult.CreateEmpty.
        /// </summary>
        public static BatchPartsResult CreateEmpty()
        {
            return new BatchPartsResult();
        }

        /// <summary>
        /// Flattens every result's ManufacturerParts in dictionary order, keeping duplicates.
        /// </summary>
        public IEnumerable<ManufacturerPart> FlattenAllManufacturerParts()
        {
            return this.Results.Values.SelectMany(item => item.ManufacturerParts);
        }
    }
}
