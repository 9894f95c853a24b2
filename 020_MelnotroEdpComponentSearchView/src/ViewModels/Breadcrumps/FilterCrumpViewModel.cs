/*
 * Turns an active filter group into a breadcrumb made of the group's name and its value crumbs. A
 * range filter becomes a single crumb showing its min and max in the filter's unit. Any other
 * filter gets one crumb per selected value. Numeric values are formatted by the display converter,
 * which tries the normalized value first, then the raw value parsed as a dimensional quantity, and
 * otherwise falls back to the raw text. Each value crumb keeps its group and value, so its
 * commands can unselect or navigate.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Interfaces;
using Melnotro.Edp.Search.Common.View.Converters;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Breadcrumps
{
    /// <summary>
    /// Plain holder for a group name and its value crumbs, as they appear in the bar.
    /// </summary>
    public class FilterCrumpViewModel
    {
        public FilterCrumpViewModel(string name, List<CrumpValueViewModel> values)
        {
            Name = name;
            Values = values;
        }

        public string Name { get; }
        public List<CrumpValueViewModel> Values { get; }
    }

    internal static class FilterCrumpViewModelFactory
    {
        public static FilterCrumpViewModel Create(FilterGroup filter, BreadcrumpsCommandsExecutor commandsExecutor)
        {
            // A range filter has no list of discrete values to show, so it is turned into one
            // combined min/max crumb.
            var values = filter.IsRange ? GetRangeValuesViewModels(filter, commandsExecutor) : GetValuesViewModels(filter, commandsExecutor);
            return new FilterCrumpViewModel(filter.Name, values);
        }

        private static List<CrumpValueViewModel> GetValuesViewModels(FilterGroup filter, BreadcrumpsCommandsExecutor commandsExecutor)
        {
            return filter.Values.Select(value => ToViewModel(filter, value, commandsExecutor)).ToList();
        }

        private static List<CrumpValueViewModel> GetRangeValuesViewModels(FilterGroup filter, BreadcrumpsCommandsExecutor commandsExecutor)
        {
            return new List<CrumpValueViewModel> { ToRangeValueViewModel(filter, commandsExecutor) };
        }

        private static CrumpValueViewModel ToViewModel(FilterGroup filter, ParameterFilterValue value, BreadcrumpsCommandsExecutor commandsExecutor)
        {
            var valueText = GetValueCrumpText(filter, value);
            return new FilterValueCrumpViewModel(filter, value, valueText, commandsExecutor);
        }

        private static CrumpValueViewModel ToRangeValueViewModel(FilterGroup filter, BreadcrumpsCommandsExecutor commandsExecutor)
        {
            var valueText = GetRangeValueCrumpText(filter);
            // A range is not a single selected value, so the crumb carries
            // ParameterFilterValue.Empty. Its cancel and click actions then pass the whole group
            // with that empty value.
            return new FilterValueCrumpViewModel(filter, ParameterFilterValue.Empty, valueText, commandsExecutor);
        }

        private static string GetValueCrumpText(FilterGroup filter, ParameterFilterValue value)
        {
            // Values of non-numeric kinds skip formatting and show their raw text.
            if (filter.ValueDescriptor.ValueKind == ValueKind.Numeric)
            {
                // The normalized value is parsed with the current culture's number format. An
                // empty or unparseable value falls through to the dimensional parse of the raw
                // value.
                if(!string.IsNullOrEmpty(value.NormalizedValue) && double.TryParse(value.NormalizedValue, out var normalizedDouble))
                {
                    return Search.Common.View.Converters.ValueToDisplayValueConverter.Convert(normalizedDouble, filter.ValueDescriptor.Unit);
                }
                else if(Data.Dimensional.DimValue.TryParse(value.Value, filter.ValueDescriptor.Unit?.Id ?? Data.Dimensional.DimensionlessUnit.None, out var dim))
                {
                    // Reached when the normalized value could not be used but the raw value parses
                    // in the filter's unit, or as dimensionless when the filter has no unit.
                    return Search.Common.View.Converters.ValueToDisplayValueConverter.Convert(dim);
                }
            }
            // Fallback for non-numeric kinds, and for numeric values that neither parse succeeded
            // on.
            return value.Value;
        }

        private static string GetRangeValueCrumpText(FilterGroup filter)
        {
            // A filter without a unit is formatted as dimensionless.
            var unitId = filter.ValueDescriptor.Unit?.Id ?? Data.Dimensional.DimensionlessUnit.None;
            var min = Search.Common.View.Converters.ValueToDisplayValueConverter.Convert(
                new Data.Dimensional.DimValue(filter.Min, unitId));
            var max = Search.Common.View.Converters.ValueToDisplayValueConverter.Convert(
                new Data.Dimensional.DimValue(filter.Max, unitId));
            // The two formatted bounds are joined by three dots with no spaces.
            return min + "..." + max;
        }
    }
}
