using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto.AttrbiuteFilters
{
    /// <summary>
    /// The user's choice on one attribute filter, sent with a faceted search.
    /// </summary>
    public class SelectedAttributeFilter
    {
        public string Id { get; set; }

        public AttributeFilterValuesSet ValuesSet { get; set; }
    }

    /// <summary>
    /// Either a range (RangeStart to RangeEnd) or a set of checked values.
    /// </summary>
    public class AttributeFilterValuesSet
    {
        public bool IsRangeSelected { get; set; }

        public string RangeStart { get; set; }

        public string RangeEnd { get; set; }

        public IList<AttributeFilterValue> CheckedValues { get; set; }
    }
}
