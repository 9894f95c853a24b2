/*
 * Immutable pair of a filter group and one of its values, used to find that group and value when
 * unselecting or navigating.
 */
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Filters
{
    public class FilterInfo
    {
        public FilterGroup Filter { get; }
        public ParameterFilterValue Value { get; }

        public FilterInfo(FilterGroup filter, ParameterFilterValue value)
        {
            Filter = filter;
            Value = value;
        }
    }
}
