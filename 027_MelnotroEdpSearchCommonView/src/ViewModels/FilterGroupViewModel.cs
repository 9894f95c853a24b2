/*
 * Holds a named group of filter values and exposes them through a filtered, sorted WPF collection
 * view. Subclasses choose the filter predicate, the sort comparer and, through GetFlatList, which
 * values count for selection state. Update and SetSelected take a FilterGroup and apply it to the
 * values: Update adjusts which values are enabled, and SetSelected changes the selection while
 * holding back each value's change event so that it fires at most once. GetSelected turns the
 * current selection back into a copy of Group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters.Comparers;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters.EqualityComparers;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("{Name}|{HasSelected}")]
    public abstract class FilterGroupViewModel<T> : NotifyPropertyChangedBase where T : FilterValueViewModel
    {
        private ICollectionView visibleValues;
        private bool isExpanded;

        protected bool IgnoreInnerFiltering { get; set; }

        /// <summary>
        /// Empty while IgnoreInnerFiltering is set, and an empty string lets every value pass the
        /// base matching rule.
        /// </summary>
        protected string GeneralSearchBoxFilterString => IgnoreInnerFiltering ? string.Empty : SearchTextViewModel.Value;

        public string Id { get; }

        public string Name { get; }

        public bool IsMultiSelectMode { get; set; }

        public FilterGroup Group { get; protected set; }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { SetAndRun(ref isExpanded, value, RefreshView); }
        }

        /// <summary>
        /// These three are recomputed from GetFlatList on every read.
        /// </summary>
        public bool IsModified => GetFlatList().Any(c => c.IsModified);

        public int SelectedCount => GetFlatList().Count(c => c.IsSelected);

        public bool HasSelected => GetFlatList().Any(c => c.IsSelected);

        public ObservableCollectionEx<T> Values { get; }

        public virtual IEnumerable<T> BreadCrumpValues => Values;

        public ICollectionView VisibleValues
        {
            get
            {
                // The view is created on first read and only then gets its predicate, so
                // ValuesComparer and ValuesFilterPredicate must be ready before the first access.
                if (visibleValues == null)
                {
                    visibleValues = CreateVisibleValues();
                    VisibleValues.Filter = ValuesFilterPredicate;
                }

                return visibleValues;
            }
        }


        protected virtual System.Predicate<object> ValuesFilterPredicate => MatchesGeneralSearch;

        protected virtual IComparer<ParameterFilterValueViewModel> ValuesComparer { get; }

        internal int VisibleValuesCount { get; private set; }
        protected SearchTextViewModel SearchTextViewModel { get; }

        protected FilterGroupViewModel(string id, string name, IList<T> values, SearchTextViewModel searchTextViewModel)
        {
            Values = new ObservableCollectionEx<T>(values);
            Id = id;
            Name = name;
            isExpanded = true;
            SearchTextViewModel = searchTextViewModel;
        }

        public virtual void RefreshView()
        {
            if (visibleValues != null)
            {
                VisibleValues.Refresh();
            }

            // Reading VisibleValues here also creates the view if it does not yet exist; the count
            // is the number of items the view yields after filtering.
            VisibleValuesCount = VisibleValues.Cast<object>().Count();
        }

        protected virtual IEnumerable<T> GetFlatList()
        {
            return Values;
        }

        public virtual void Reset()
        {
            foreach (var value in GetFlatList())
            {
                value.IsEnabled = true;
                value.IsSelected = false;
                value.IsVisible = true;
            }
        }

        public virtual void Update(FilterGroup group)
        {
            Group = group;
            var values = new HashSet<FilterValue>(@group.Values);
            // Taken once before the loop, so re-enabling values inside the loop does not change
            // it.
            var hasSelected = GetFlatList().Any(v => v.IsSelected);

            foreach (var value in GetFlatList())
            {
                var found = values.Contains(value.Value);

                // With nothing selected, values missing from the incoming group are disabled; with
                // a selection, they keep their current state. Values present in the group are
                // always re-enabled by the next check. Example: incoming {A,B} with values A, B, C
                // and nothing selected disables C, but if A is selected, C is left as it was.
                if (!hasSelected && !found)
                    value.IsEnabled = false;

                if (!value.IsEnabled && found)
                    value.IsEnabled = true;
            }
        }

        public void ClearModified()
        {
            foreach (var value in Values)
            {
                value.IsModified = false;
            }
        }

        public virtual void SetSelected(FilterGroup group)
        {
            Group = group;
            var values = new HashSet<FilterValue>(@group.Values);
            T selectedItem = null;

            foreach (var value in GetFlatList())
            {
                var selected = values.Contains(value.Value);

                if (value.IsSelected != selected)
                {
                    // Events are frozen around each assignment so the setter does not raise
                    // ParameterFiltersChanged for every value; the setter still marks the value
                    // modified.
                    value.FreezeSelectionChangedEvents();
                    value.IsSelected = selected;
                    value.UnFreezeSelectionChangedEvents();

                    // Only the first value that became selected is kept, to raise the event once
                    // afterwards; if the call only deselected values, no value raises it.
                    if (selectedItem == null && selected) selectedItem = value;
                }
            }

            selectedItem?.ForceRaiseSelectionChanged();
            OnSelectionChanged();
        }

        public virtual FilterGroup GetSelected()
        {
            var filterValues = GetFlatList()
                .Where(v => v.IsSelected)
                .Select(v => v.Value);

            var group = Group.Copy();
            group.Values = filterValues.Cast<ParameterFilterValue>();
            return group;
        }

        public T SelectedFilterValue
        {
            get
            {
                // First selected value in GetFlatList order, or null when none is selected.
                return GetFlatList().ToList().FirstOrDefault(c => c.IsSelected);
            }
            set
            {
                // Null deselects every value; otherwise only this value stays selected. Both cases
                // go through SetSelected, which also replaces Group with the new group built from
                // Group.Hrid and Group.ValueDescriptor.
                IEnumerable<FilterValue> values = value == null ? Enumerable.Empty<FilterValue>() : new[] { value.Value };
                SetSelected(new FilterGroup(string.Empty, string.Empty, Group.Hrid, false, values.Cast<ParameterFilterValue>(), Group.ValueDescriptor));
            }
        }

        public virtual void OnSelectionChanged()
        {
            RaisePropertyChanged("HasSelected");
            RaisePropertyChanged("SelectedFilterValue");
        }

        public virtual void OnFilterSettingsApplied()
        {
        }

        private bool MatchesGeneralSearch(object o)
        {
            if (o is T filter)
            {
                return filter.IsMatch(GeneralSearchBoxFilterString);
            }
            return true;
        }

        private ICollectionView CreateVisibleValues()
        {
            // GetDefaultView returns the one view shared by all bindings to the same Values
            // collection, so the filter and sort set here apply to all of them.
            var view = CollectionViewSource.GetDefaultView(Values);
            var collection = view as ListCollectionView;
            // A custom sort is set only when the default view is a ListCollectionView; otherwise
            // no comparer is applied.
            if (collection != null) collection.CustomSort = new NonGenericComparer<ParameterFilterValueViewModel>(new FilterGeneralComparer(ValuesComparer));

            return view;
        }

    }
}
