/*
 * Component-search filter panel that keeps a SearchRequestParameters object and the filter groups
 * in step in both directions. Selection changes write the selected values, and copies of the
 * selected groups, into the request. The request's Changed event pushes its filters back onto the
 * groups. Favorite groups are held in a map keyed by group id with timestamps. The map is
 * reapplied whenever Groups changes or settings load, and favorites sort first through live
 * sorting. The current search source type sets the custom sort comparer and decides whether the
 * ComponentType group is shown.
 */
using System.Windows.Data;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Settings;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;
using DevExpress.Xpf.Core.Native;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Filters
{
    public class ComponentSearchParameterFiltersViewModel : ParameterFiltersViewModel
    {
        /// <summary>
        /// Holds the enum's default value until SetSearchSourceType is called.
        /// </summary>
        private SearchSourceType currentSearchSourceType;
        /// <summary>
        /// Holds the favorite state for each group id; the IsFavorite flags on the groups are
        /// rebuilt from this map.
        /// </summary>
        private readonly ConcurrentDictionary<string, FavoriteFilterSetting> favoriteSettingsByGroupId
            = new ConcurrentDictionary<string, FavoriteFilterSetting>();

        /// <summary>
        /// A new comparer is built on every read and captures the source type at that moment, so a
        /// type change needs the comparer to be assigned again.
        /// </summary>
        protected override IComparer FilterGroupComparer => new FilterGroupComparer(currentSearchSourceType);
        protected override int TopVisibleFilters { get; } = 10;

        /// <summary>
        /// Hides the component type group outside the Melnotro source and any permanently excluded
        /// group before the base rules apply.
        /// </summary>
        protected override Predicate<object> ValuesFilterPredicate => o => {
            if (o is ParameterFilterGroupViewModel filters)
            {
                if (currentSearchSourceType != SearchSourceType.Melnotro &&
                    filters.Name == ParameterUtils.GetDisplayName("ComponentType"))
                {
                    return false;
                }

                if (!filters.IsNotPermanentExcluded)
                {
                    return false;
                }

                return base.ValuesFilterPredicate(o);
            }

            // Items that are not filter groups are always shown.
            return true;
        };

        public ComponentSearchParameterFiltersViewModel(SearchRequestParameters searchRequestParameters)
        {
            RequestParameters = searchRequestParameters;
            // Sorting IsFavorite descending places groups whose flag is true ahead of the others.
            VisibleGroups.SortDescriptions.Add(new SortDescription(nameof(ParameterFilterGroupViewModel.IsFavorite), ListSortDirection.Descending));
            if (VisibleGroups is ListCollectionView listCollectionView)
            {
                // The custom comparer can only be set when the view is a ListCollectionView; other
                // view types keep just the sort description.
                listCollectionView.CustomSort = FilterGroupComparer;
            }

            if (VisibleGroups is ICollectionViewLiveShaping ls)
            {
                // Live sorting on IsFavorite moves a group as soon as its favorite flag toggles,
                // without refreshing the view.
                ls.LiveSortingProperties.Add(nameof(ParameterFilterGroupViewModel.IsFavorite));
                ls.IsLiveSorting = true;
            }

            Groups.CollectionChanged += (sender, args) =>
            {
                // Any add, remove or reset of Groups reapplies favorite flags to all groups, so
                // groups that are added again regain their state.
                UpdateFavoriteOnItems(Groups);
            };

            // External changes to the request flow back into the groups through
            // SynchronizeWithModel.
            searchRequestParameters.Changed += FiltersChanged;
        }

        public SearchRequestParameters RequestParameters { get; }

        public bool IsEmpty => !Groups.Any();

        public void SetSearchSourceType(SearchSourceType searchSourceType)
        {
            // The comparer property reads this field, so it must be updated before the comparer is
            // reinstalled below.
            currentSearchSourceType = searchSourceType;
            if (VisibleGroups is ListCollectionView listCollectionView)
            {
                listCollectionView.CustomSort = FilterGroupComparer;
            }
        }

        /// <summary>
        /// A group is favorite exactly when its id is in the map; without an entry its timestamp
        /// becomes default(DateTime).
        /// </summary>
        private void UpdateFavoriteOnItems(IList<ParameterFilterGroupViewModel> items)
        {
            foreach (var item in items)
            {
                // If this assignment reaches OnGroupPropertyChanged, TryAdd finds the id already
                // present or TryRemove finds it absent, so the map stays unchanged.
                item.IsFavorite = favoriteSettingsByGroupId.TryGetValue(item.Id, out var setting);
                item.IsFavoriteTimeStamp = setting?.TimeStamp ?? default(DateTime);
            }
        }

        /// <summary>
        /// Replaces all favorites and refreshes the current groups. ToDictionary throws on a
        /// repeated GroupId, and by then the map has already been cleared.
        /// </summary>
        public void SetSettings(FavoriteFiltersSettings favoriteFilterGroupIdsParam)
        {
            favoriteSettingsByGroupId.Clear();
            favoriteSettingsByGroupId.AddRange(favoriteFilterGroupIdsParam.FavoriteFiltersInfo
                .ToDictionary(x => x.GroupId, x => x));

            UpdateFavoriteOnItems(Groups);
        }

        /// <summary>
        /// Returns a snapshot list, so later toggles do not change what the caller holds.
        /// </summary>
        public List<FavoriteFilterSetting> GetIsFavoriteSettings()
        {
            return favoriteSettingsByGroupId.Values.ToList();
        }

        /// <summary>
        /// Keeps the map in step with user toggles. Marking a group favorite stamps it with UtcNow
        /// and adds it; TryAdd keeps any existing entry for that id. Unmarking removes the entry.
        /// </summary>
        protected override void OnGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ParameterFilterGroupViewModel.IsFavorite))
            {
                if (sender is ParameterFilterGroupViewModel filterGroup)
                {
                    if (filterGroup.IsFavorite)
                    {
                        filterGroup.IsFavoriteTimeStamp = DateTime.UtcNow;
                        favoriteSettingsByGroupId.TryAdd(
                            filterGroup.Id,
                            new FavoriteFilterSetting(filterGroup.Id, filterGroup.IsFavoriteTimeStamp));
                    }
                    else
                    {
                        favoriteSettingsByGroupId.TryRemove(filterGroup.Id, out var setting);
                    }
                }
            }
        }

        public override void OnSelectionChanged(Action<string> additionalActionForChangedGroup = null)
        {
            // The request is updated before the base handling runs, so anything the base triggers
            // sees the new selection.
            RequestParameters.ParameterFilters = GetSelected().ToList();
            RequestParameters.ParameterFiltersWithAllAvailableValues = GetSelectedGroups();

            base.OnSelectionChanged(additionalActionForChangedGroup);
        }

        private void FiltersChanged()
        {
            SynchronizeWithModel();
        }

        private void SynchronizeWithModel()
        {
            // ToDictionary throws if two request filters share an Id.
            var model = RequestParameters.ParameterFilters.ToDictionary(x => x.Id);
            SetSelected(model);

            // The selection is written back to the request only when filters are available and not
            // loading.
            if (IsFilterAvailable && !IsLoading)
            {
                RequestParameters.ParameterFilters = GetSelected().ToList();
                RequestParameters.ParameterFiltersWithAllAvailableValues = GetSelectedGroups();
            }
        }

        /// <summary>
        /// Copies every group that has a selection, including all of its values rather than only
        /// the selected ones. Value copies that are not ParameterFilterValue are dropped by OfType.
        /// </summary>
        private List<FilterGroup> GetSelectedGroups()
        {
            return Groups
                .Where(x => x.HasSelected)
                .Select(x =>
                {
                    // The copy detaches the request from the live group objects.
                    var g = x.Group.Copy();
                    g.Values = x.Values.Select(y => y.Value.Copy()).OfType<ParameterFilterValue>().ToList();
                    return g;
                })
                .ToList();
        }

        protected override void SetFilterGroups(IEnumerable<ParameterFilterGroupViewModel> parameterFilters, bool isFavoriteFiltersEnabled)
        {
            var filters = parameterFilters.ToList();
            var modelFiltersById = RequestParameters.ParameterFilters.ToDictionary(x => x.Id);
            filters.ForEach(p =>
            {
                // Each group computes its own relevance and exclusion flags, and those results are
                // stored on it before display.
                p.SetIsTopRelevant(p.IsTopRelevant());
                p.SetNotPermanentExcluded(p.IsNotPermanentExcluded());
                if (modelFiltersById.TryGetValue(p.Id, out var mff))
                {
                    // Restores a selection stored in the request onto a newly built group with the
                    // same id.
                    p.SetSelected(mff);
                }
            });

            UpdateFavoriteOnItems(filters);
            // Sorting here uses the same comparer as the view, so the incoming order already
            // matches the displayed order.
            filters.Sort(FilterGroupComparer as FilterGroupComparer);
            base.SetFilterGroups(filters, isFavoriteFiltersEnabled);
            // Pushes the restored selection back into the request once the groups are in place.
            SynchronizeWithModel();
        }

        public override void Update(FilterGroupViewModelFactory factory, IEnumerable<FilterGroup> fieldFilters, bool isFavoriteFiltersEnabled = false)
        {
            // Groups with a selection are kept as the same instances, so the user's choices
            // survive an update.
            var selectedGroups = Groups.Where(g => g.HasSelected)
                .ToDictionary(g => g.Id, v => v);
            // For example, with A selected and incoming A, B and C, A is kept and only B and C are
            // created. Unselected groups that are not in the input disappear, and groups the
            // factory returns as null are skipped.
            var newParameterFilters = fieldFilters
                .Where(v => !selectedGroups.ContainsKey(v.Id))
                .Select(f => factory.CreateFilterGroup(f, SearchText))
                .Where(filter => filter != null);

            SetFilterGroups(selectedGroups.Values.Union(newParameterFilters), isFavoriteFiltersEnabled);
            SearchText.Reapply();
        }

        /// <summary>
        /// Does nothing when no group has the filter's id. A range group is reset as a whole;
        /// otherwise the value that matches by object.Equals is deselected.
        /// </summary>
        public void UnselectFilter(FilterInfo info)
        {
            var filtersGroup = Groups.FirstOrDefault(x => x.Id == info.Filter.Id);
            if (filtersGroup == null)
                return;

            if (info.Filter.IsRange)
            {
                (filtersGroup as IRangeFilter)?.ResetRange();
                return;
            }

            var filterItem = filtersGroup.Values.FirstOrDefault(x => object.Equals(x.Value, info.Value));
            if (filterItem != null)
                filterItem.IsSelected = false;
        }

        public void NavigateTo(FilterInfo info)
        {
            // Navigation is skipped silently when no group has the filter's id.
            var filtersGroup = Groups.FirstOrDefault(x => x.Id == info.Filter.Id);
            if (filtersGroup != null)
                NavigateTo(filtersGroup);
        }
    }
}
