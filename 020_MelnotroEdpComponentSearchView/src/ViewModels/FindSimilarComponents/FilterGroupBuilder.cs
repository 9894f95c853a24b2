/*
 * Turns edited filter view models back into FilterGroup values for the search request.
 * Single-value and ranged parameter filters are built against an existing available group, whose
 * name, hrid and value descriptor are carried over, while text filters build their group from the
 * filter alone with a text descriptor. Dimensional values are converted to a fixed unit and
 * written with the invariant culture, so the number's format does not depend on the user's locale.
 */
using System.Globalization;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using JetBrains.Annotations;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    static class FilterGroupBuilder
    {
        public static FilterGroup BuildSingleValueFilterGroup([NotNull] ParameterFilterViewModel filter,
            [NotNull] FilterGroup availableGroup, EqualityCondition equalityCondition)
        {
            var id = filter.Id;
            var name = availableGroup.Name;
            var hrid = availableGroup.Hrid;
            string value;
            // Without a parsed DimValue the raw text is sent; otherwise the value is converted to
            // the filter's descriptor unit and its bare number is used as both display and value
            // of the single ParameterFilterValue.
            if(!filter.Value.DimValue.HasValue)
            {
                value = filter.ValueText;
            }
            else
            {
                var dim = filter.Value.DimValue.Value;
                dim = dim.ConvertTo(filter.ValueDescriptor.Unit.Id);
                value = dim.Value.ToString(CultureInfo.InvariantCulture);
            }
            var parameterValue = new ParameterFilterValue(value, value, equalityCondition);

            return new FilterGroup(id, name, hrid, false, new[] { parameterValue }, availableGroup.ValueDescriptor);
        }

        public static FilterGroup BuildRangedValueFilterGroup([NotNull] ParameterFilterViewModel filter, 
            [NotNull] FilterGroup availableGroup)
        {
            var unitId = availableGroup.ValueDescriptor.Unit.Id;
            // A bound without a DimValue falls back to the group's own limit, so leaving MinValue
            // empty keeps availableGroup.Min as the lower end.
            var min = filter.MinValue.DimValue?.ConvertTo(unitId).Value ?? availableGroup.Min;
            var max = filter.MaxValue.DimValue?.ConvertTo(unitId).Value ?? availableGroup.Max;
            
            return new FilterGroup(availableGroup.Id, availableGroup.Name, availableGroup.Hrid, availableGroup.IsMostRelevant,
                                   min, max, availableGroup.ValueDescriptor);
        }

        public static FilterGroup BuildTextFilterGroup(TextFilterViewModel filter)
        {
            var id = filter.Id;
            var equalityCondition = filter.SearchAccuracy == SearchAccuracy.Same
                ? EqualityCondition.Exact 
                : EqualityCondition.NotEqual; // although "NotEqual"
                // the server will treat this value not as a condition, but as an EqualityLevel for FullText matching
                // and will create default text filter with 'Include' search condition and appropriate equality level
            var parameterValue = new ParameterFilterValue(filter.ValueText, filter.ValueText, equalityCondition);

            // The filter's DisplayName fills the group name and its Name fills the hrid.
            return new FilterGroup(id, filter.DisplayName, filter.Name, false, new[] { parameterValue }, ValueDescriptor.Text);
        }

    }
}
