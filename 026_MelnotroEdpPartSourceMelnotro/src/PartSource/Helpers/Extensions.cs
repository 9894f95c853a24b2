/*
 * Wraps each manufacturer part in a PartModel that carries the same shared options list.
 */
using System.Collections.Generic;
using System.Linq;

using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSource.Melnotro.PartSource.Helpers
{
    internal static class Extensions
    {
        public static IList<PartModel> BuildModels(this IEnumerable<ManufacturerPart> manufacturerParts, List<string> options)
        {
            // ToList builds every model immediately, so a null part throws here instead of during
            // later enumeration.
            return manufacturerParts.Select(part => new PartModel(part, options)).ToList();
        }
    }
}
