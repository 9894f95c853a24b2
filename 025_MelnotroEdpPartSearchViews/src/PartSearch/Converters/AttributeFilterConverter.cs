using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.SupplyChain.Contracts.Dto.AttrbiuteFilters;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    /// <summary>
    /// Between the part providers' attribute filters and the filter groups of the filter panel.
    /// </summary>
    public static class AttributeFilterConverter
    {
        /// <summary>
        /// Every filter of the result, by id.
        /// </summary>
        public static IDictionary<string, FilterGroup> ConvertAll(FacetedSearchResult result)
        {
            return (result?.AttributeFilters ?? new List<AttributeFilter>())
                .Where(filter => filter.Id != null)
                .GroupBy(filter => filter.Id)
                .ToDictionary(g => g.Key, g => Convert(g.First()));
        }

        /// <summary>
        /// The filters the result is narrowed to: those left with one value only.
        /// </summary>
        public static IDictionary<string, FilterGroup> ConvertSelected(FacetedSearchResult result)
        {
            return ConvertAll(new FacetedSearchResult { AttributeFilters = result?.AttributeFilters?.Where(filter => filter.Values?.Count == 1).ToList() });
        }

        public static SelectedAttributeFilter ConvertBackSelected(FilterGroup group)
        {
            var values = new AttributeFilterValuesSet();
            if (group.IsRange)
            {
                values.IsRangeSelected = true;
                values.RangeStart = group.Min.ToString(CultureInfo.InvariantCulture);
                values.RangeEnd = group.Max.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                values.CheckedValues = group.Values.Select(v => new AttributeFilterValue { Id = v.Id?.ToString(), Value = v.Value }).ToList();
            }

            return new SelectedAttributeFilter { Id = group.Id, ValuesSet = values };
        }

        private static FilterGroup Convert(AttributeFilter filter)
        {
            var values = filter.Values ?? new List<AttributeFilterValue>();
            if (filter.IsRange && values.Count > 0)
            {
                return new FilterGroup(filter.Id, filter.Name, filter.Id, filter.IsMostRelevant,
                    (double)values.Min(v => v.RealValue), (double)values.Max(v => v.RealValue), new ValueDescriptor(ValueKind.Numerical));
            }

            return new FilterGroup(filter.Id, filter.Name, filter.Id, filter.IsMostRelevant,
                values.Select(v => new ParameterFilterValue(v.Id, v.Value ?? v.Id, v.Count)), ValueDescriptor.Text);
        }
    }
}
