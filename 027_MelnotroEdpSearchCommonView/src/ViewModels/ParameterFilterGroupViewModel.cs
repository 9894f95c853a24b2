/*
 * Extends the filter group base for parameter groups with relevance and favorite flags, a link to
 * the owning ParameterFiltersViewModel and a group-level search match. On construction it makes
 * itself the parent of each value, so a breadcrumb click on a value reaches this group and
 * navigates the owner to it. IsMatch decides whether the whole group matches a search string and,
 * as a side effect, refreshes the view so its values are filtered to suit.
 */
using System;
using System.Collections.Generic;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters.Comparers;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public abstract class ParameterFilterGroupViewModel: FilterGroupViewModel<ParameterFilterValueViewModel> 
    {
        /// <summary>
        /// Number of values shown while collapsed; it is also the threshold for CanShowMore.
        /// </summary>
        protected const int CollapsedMinVisibleItemsCount = 8;

        private bool isFavoriteFiltersEnabled;
        private DateTime isFavoriteTimeStamp;
        private bool isFavorite;

        public bool IsMostRelevant { get; }
        
        public bool IsFavorite
        {
            get { return isFavorite; }
            set { Set(ref isFavorite, value); }
        }

        public DateTime IsFavoriteTimeStamp
        {
            get { return isFavoriteTimeStamp; }
            set { Set(ref isFavoriteTimeStamp, value); }
        }

        public bool IsFavoriteFiltersEnabled
        {
            get { return isFavoriteFiltersEnabled; }
            set { Set(ref isFavoriteFiltersEnabled, value); }
        }

        public bool IsNotPermanentExcluded { get; private set; }

        public void SetNotPermanentExcluded(bool value)
        {
            IsNotPermanentExcluded = value;
        }

        public bool IsTopRelevant { get; private set; }

        public void SetIsTopRelevant(bool value)
        {
            IsTopRelevant = value;
        }

        /// <summary>
        /// True only when the group has 9 or more values.
        /// </summary>
        public bool CanShowMore => Values.Count > CollapsedMinVisibleItemsCount;

        public ParameterFiltersViewModel ParentViewModel { get; }

        public bool IsMatch(string filter)
        {
            // A match on the group name shows all values; for example, "volt" against group
            // "Voltage" returns true and lists every value. Otherwise the values are filtered by
            // the search text and the group matches if any remain: "re" in group "Color" keeps
            // "Red" and "Green", so the count is 2 and the result is true.
            if (string.IsNullOrEmpty(filter) || Name.IndexOf(filter, System.StringComparison.OrdinalIgnoreCase)>-1)
            {
                IgnoreInnerFiltering = true;
                RefreshView();
                return true;
            }

            IgnoreInnerFiltering = false;
            RefreshView();
            return VisibleValuesCount > 0;
        }
        
        protected ParameterFilterGroupViewModel(string id, string name, bool isMostRelevant, IList<ParameterFilterValueViewModel> values, FilterGroup group, SearchTextViewModel searchTextViewModel, ParameterFiltersViewModel parentViewModel)
            : base(id, name, values, searchTextViewModel)

        {
            // Group is set here, after the base constructor, which does not read it; a subclass
            // comparer built from Group depends on it being set before the view is first created.
            Group = group;
            IsMostRelevant = isMostRelevant;
            ParentViewModel = parentViewModel;

            foreach (var filterValueViewModel in values)
            {
                filterValueViewModel.ParentViewModel = this;
            }
        }
        
        public void OnBreadCrumpClick(FilterValueViewModel filterValueViewModel)
        {
            // The clicked value is not used; navigation always targets this group.
            ParentViewModel?.NavigateTo(this);
        }
    }
}
