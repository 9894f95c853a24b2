/*
 * Turns a filter group DTO into the view model that renders it, picking the kind of control from
 * how many usable values the group has. GetValueViewModels wraps each ParameterFilterValue with a
 * non-empty Value, sharing the event manager and the group's value descriptor. CreateFilterGroup
 * then picks toggle buttons, check boxes or a ranged check-box list from that count and the
 * group's IsRange flag. Every group built by one factory receives the same parent
 * ParameterFiltersViewModel and config.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
	public sealed class FilterGroupViewModelFactory
	{
		private readonly IEventManager eventManager;
		private readonly ParameterFiltersViewModel parameterFiltersViewModel;
		private readonly FilterGroupViewModelFactoryConfig config;

		public FilterGroupViewModelFactory(
			IEventManager eventManager,
			ParameterFiltersViewModel parameterFiltersViewModel,
			FilterGroupViewModelFactoryConfig config)
		{
			this.eventManager           = eventManager;
			this.parameterFiltersViewModel    = parameterFiltersViewModel;
			this.config     = config;
		}

		private ParameterFilterValueViewModel BuildValueViewModel(ParameterFilterValue value, ValueDescriptor valueDescriptor)
		{
			return new ParameterFilterValueViewModel(eventManager, value, valueDescriptor);
		}

		private RangeFilterValueViewModel BuildRangeValueViewModel(FilterGroup group)
		{
			// Only range groups with more than 8 values get this editor; LimitRangeExtremums from
			// the config is passed through as is.
			return new RangeFilterValueViewModel(eventManager, group, config.LimitRangeExtremums);
		}
		
		/// <summary>
		/// Choice by count of kept values: 1 to 3 gives toggle buttons, 4 to 8 gives check boxes
		/// whether or not the group is a range, and more than 8 gives check boxes unless IsRange is
		/// set, in which case a RangedCheckBoxListViewModel with a range editor is built. A group
		/// with no usable values yields null, which callers in ParameterFiltersViewModel drop.
		/// </summary>
		public ParameterFilterGroupViewModel CreateFilterGroup(FilterGroup group, SearchTextViewModel searchTextViewModel)
		{
			var groupId     = group.Id;
			var groupName   = group.Name;
			var isMostRelevant = group.IsMostRelevant;
			var values      = GetValueViewModels(group);

			// The count is taken after empty values are dropped: 5 raw values of which 2 are empty
			// count as 3 and get toggle buttons, while 12 values with IsRange set get the ranged
			// list.
			int valuesCount = values.Count;

			if (valuesCount >= 1 && valuesCount < 4)
			{
				return new ToggleButtonsFieldFilterViewModel(
					groupId, groupName, isMostRelevant, values, group, searchTextViewModel, parameterFiltersViewModel);
			}

			if (valuesCount >= 4 &&
			    valuesCount <= 8)
			{
				return new CheckBoxesFieldFilterViewModel(
					groupId, groupName, isMostRelevant, values, group, searchTextViewModel, parameterFiltersViewModel);
			}
			
			if (valuesCount > 8 && !group.IsRange)
			{
				return new CheckBoxesFieldFilterViewModel(
					groupId, groupName, isMostRelevant, values, group, searchTextViewModel, parameterFiltersViewModel);
			}
			
			if (valuesCount > 8 && group.IsRange)
			{
				var rangeValueViewModel = BuildRangeValueViewModel(group);
				return new RangedCheckBoxListViewModel(
					groupId,
					groupName,
					isMostRelevant,
					values,
					group,
					searchTextViewModel,
					parameterFiltersViewModel,
					rangeValueViewModel);
			}

			return null;
		}

		private List<ParameterFilterValueViewModel> GetValueViewModels(FilterGroup group)
		{
			// Values that are not ParameterFilterValue are skipped and null or empty Value strings
			// are dropped; ToList materialises the view models once, so the count and the built
			// group share the same instances.
			return group.Values
				.OfType<ParameterFilterValue>()
				.Where(x => !string.IsNullOrEmpty(x.Value))
				.Select(value => BuildValueViewModel(value, group.ValueDescriptor))
				.ToList();
		}

		/// <summary>
		/// Sums only the non-null counts and returns null rather than 0 when the input is empty or
		/// all null, so "no data" stays distinct from a zero total.
		/// </summary>
		private long? GetResultsCount(IEnumerable<long?> values)
		{
			var availableValues = values.Where(v => v.HasValue).ToArray();

			if (availableValues.Length == 0) return null;

			return availableValues.Sum(v => v.Value);
		}
	}
}
