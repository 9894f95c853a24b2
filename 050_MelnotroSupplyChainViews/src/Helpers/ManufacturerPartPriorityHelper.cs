using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.SupplyChain.Views.Helpers
{
    public static class ManufacturerPartPriorityHelper
    {
        /// <summary>
        /// Ranked parts first, by rank (1 is the highest priority); parts without a rank (none or
        /// not positive) follow in their given order.
        /// </summary>
        public static IEnumerable<ManufacturerPart> OrderByPriority(IEnumerable<ManufacturerPart> parts)
        {
            return parts.OrderBy(p => p.Rank > 0 ? p.Rank.Value : int.MaxValue);
        }
    }
}
