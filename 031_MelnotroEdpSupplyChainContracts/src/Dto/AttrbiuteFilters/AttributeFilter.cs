using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto.AttrbiuteFilters
{
    /// <summary>
    /// A facet of a search result: an attribute with the values found and their counts.
    /// </summary>
    public class AttributeFilter
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public IList<AttributeFilterValue> Values { get; set; }

        public bool IsMostRelevant { get; set; }

        /// <summary>
        /// True when the attribute can be filtered by a range of values.
        /// </summary>
        public bool IsRange { get; set; }
    }

    public class AttributeFilterValue
    {
        public string Id { get; set; }

        public string Value { get; set; }

        public int Count { get; set; }

        public decimal RealValue { get; set; }
    }
}
