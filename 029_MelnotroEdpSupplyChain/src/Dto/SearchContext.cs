/*
 * Holds bookkeeping for one search across a list of items: a taken count starting at 0 and a total
 * starting at -1 for each item, plus a fixed size.
 */
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.SupplyChain.Dto
{
    public class SearchContext<TPartSearch> : ISearchContext
    {
        public IDictionary<TPartSearch, int> Taken { get; }

        public IDictionary<TPartSearch, int> Total { get; }

        public int Size { get; }

        public SearchContext(IList<TPartSearch> partSearchManagers, int size)
        {
            Taken = partSearchManagers.ToDictionary(item => item, item => 0);
            // A -1 total marks one not yet known, and a duplicate item in the list makes
            // ToDictionary throw.
            Total = partSearchManagers.ToDictionary(item => item, item => -1);
            Size = size;
        }
    }
}
