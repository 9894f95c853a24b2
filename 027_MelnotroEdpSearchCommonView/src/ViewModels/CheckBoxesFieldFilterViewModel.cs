/*
 * Shows a group of selectable filter values as check boxes. The visible list is narrowed by a
 * per-group search string, by the shared search box text and by a subclass hook. While the list is
 * collapsed, the view filter caps how many unselected values pass, counting passes in topCounter,
 * which RefreshView zeroes before each refresh. Values are sorted by a comparer picked once from
 * the group's value kind. GetSelected returns a copy of the group that holds only the selected
 * values and is marked as not a range.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters.Comparers;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public class CheckBoxesFieldFilterViewModel : ParameterFilterGroupViewModel
    {
        private bool isListExpanded;
        private string filterListValues;
        private const int ExpandedVisibleItemsCount = 20;
        private const int ExpandedItemHeight = 20;
        /// <summary>
        /// Number of values that have passed the filter in the current refresh pass; RefreshView
        /// resets it first, so it only counts within one pass.
        /// </summary>
        private int topCounter;

        public bool IsListExpanded
        {
            get { return isListExpanded; }
            set { SetAndRun(ref isListExpanded, value, RefreshView); }
        }

        public string ListFilterString
        {
            get { return filterListValues; }
            set
            {
                // The text is upper-cased before it is stored, so the value must not be null; the
                // view refreshes only when the stored text actually changes.
                if (Set(ref filterListValues, value.ToUpper())) RefreshView();
            }
        }

        public bool ShowFilter { get; }

        /// <summary>
        /// Fixed height for the expanded list: 20 items times 20 gives 400.
        /// </summary>
        public int ExpandedListMaxHeight => ExpandedVisibleItemsCount * ExpandedItemHeight;

        protected override System.Predicate<object> ValuesFilterPredicate => o =>
        {
            if (o is ParameterFilterValueViewModel filter)
            {
                // While collapsed, once 8 values have passed, any further unselected value is
                // hidden, while selected ones still go through the checks below. For 12 matching
                // values with none selected, the first 8 the view tests are shown and the other 4
                // are not.
                if (!IsListExpanded && !filter.IsSelected && CollapsedMinVisibleItemsCount <= topCounter)
                {
                    return false;
                }
                // An empty per-group string skips its check; GeneralSearchBoxFilterString is empty
                // when the group name itself matched the search, so that check passes too.
                var result = (string.IsNullOrEmpty(ListFilterString) || filter.IsMatch(ListFilterString))
                             && filter.IsMatch(GeneralSearchBoxFilterString)
                             && CustomFilterMatchConditions(filter);

                if (result) ++topCounter ;

                return result;
            }
            return true;
        };

        /// <summary>
        /// Hook for subclasses to add conditions; the base accepts every value.
        /// </summary>
        protected virtual bool CustomFilterMatchConditions(ParameterFilterValueViewModel filter)
        {
            return true;
        }

        public CheckBoxesFieldFilterViewModel(string id, string name, bool isMostRelevant, IList<ParameterFilterValueViewModel> values,
            bool showFilter, FilterGroup group, SearchTextViewModel searchTextViewModel, ParameterFiltersViewModel parameterFiltersViewModel)
            : base(id, name, isMostRelevant, values, group, searchTextViewModel, parameterFiltersViewModel)
        {
            ShowFilter = showFilter;
        }

        public CheckBoxesFieldFilterViewModel(string id, string name, bool isMostRelevant, IList<ParameterFilterValueViewModel> values,
            FilterGroup group, SearchTextViewModel searchTextViewModel, ParameterFiltersViewModel parameterFiltersViewModel)
            : this(id, name, isMostRelevant, values, true, group, searchTextViewModel, parameterFiltersViewModel)
        {
        }

        public override void RefreshView()
        {
            // The counter must be zeroed before the base refresh re-runs the predicate, or counts
            // from the previous pass would hide values too early.
            topCounter = 0;
            base.RefreshView();
        }

        public override FilterGroup GetSelected()
        {
            var filterValues = GetFlatList()
                .Where(v => v.IsSelected)
                .Select(v => v.Value);

            var group = Group.Copy();
            group.Values = filterValues.Cast<ParameterFilterValue>();
            group.IsRange = false;

            return group;
        }

        public override void OnFilterSettingsApplied()
        {
            RefreshView();
        }

        private IComparer<ParameterFilterValueViewModel> valuesComparer;

        protected override IComparer<ParameterFilterValueViewModel> ValuesComparer
        {
            // Built on first use from the Group at that moment and then kept, so a later change of
            // Group does not change the sort order.
            get { return valuesComparer ?? (valuesComparer = CreateComparer(Group)); }
        }

        private static IComparer<ParameterFilterValueViewModel> CreateComparer(FilterGroup @group)
        {
            IComparer<ParameterFilterValueViewModel> comparer;
            if (@group.ValueDescriptor.ValueKind == ValueKind.Digital)
            {
                comparer = new DigitalFilterValueComparer();
            }
            else
            {
                comparer = new TextValueNaturalComparer();
            }
            return comparer;
        }

    }
}
