/*
 * Extends the checkbox list filter with a numeric range item that competes with the individual
 * values. Selecting the range item clears every checkbox, and a range FilterGroup is routed to the
 * range item, for selection or for limits, while any other group goes to the base list. While the
 * range is selected, the flat list and the breadcrumbs hold only the range item, and values that
 * carry a number pass the custom match only inside the selected bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters
{
    /// <summary>
    /// CheckBoxesFieldFilterViewModel with range support.
    /// </summary>
    public class RangedCheckBoxListViewModel : CheckBoxesFieldFilterViewModel, IRangeFilter
    {
        public RangedCheckBoxListViewModel(string id,
                                           string name,
                                           bool isMostRelevant,
                                           IList<ParameterFilterValueViewModel> values,
                                           FilterGroup group,
                                           SearchTextViewModel searchTextViewModel,
                                           ParameterFiltersViewModel parentViewModel,
                                           RangeFilterValueViewModel rangeItem)
            : base(id, name, isMostRelevant, values, false, group, searchTextViewModel, parentViewModel)
        {
            // The base constructor is called with false and runs before RangeItem is assigned, so
            // base code that reads RangeItem during construction would see null.
            this.RangeItem = rangeItem;
            this.RangeItem.PropertyChanged += this.RangeItem_PropertyChanged;
            // New limits may change which values fall inside the bounds, so the handler refreshes
            // the view.
            this.RangeItem.MinMaxRangeChanged += this.RangeItem_MinMaxRangeChanged;
        }

        /// <summary>
        /// Refresh view when limits changed.
        /// </summary>
        private void RangeItem_MinMaxRangeChanged(object sender, EventArgs e)
        {
            this.RefreshView();
        }

        public RangeFilterValueViewModel RangeItem { get; }

        private void RangeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a transition to selected clears the checkboxes; deselecting the range leaves
            // the values as they are.
            if (e.PropertyName == nameof(RangeItem.IsSelected) && RangeItem.IsSelected)
            {
                foreach (var value in this.Values)
                {
                    value.IsSelected = false;
                }
            }
        }

        public override void SetSelected(FilterGroup group)
        {
            if (group.IsRange)
            {
                RangeItem.SetSelected(group.Min, group.Max);
            }
            else
            {
                base.SetSelected(group);
            }
        }

        public override void Update(FilterGroup group)
        {
            if (group.IsRange)
            {
                // A range group carries the server's available min and max, which become the range
                // item's limits rather than a selection.
                RangeItem.SetLimit(group.Min, group.Max);
            }
            else
            {
                base.Update(group);
            }
        }

        protected override IEnumerable<ParameterFilterValueViewModel> GetFlatList()
        {
            // The array is typed as ParameterFilterValueViewModel, so RangeItem must derive from
            // it.
            return RangeItem.IsSelected ? new[] { RangeItem } : base.GetFlatList();
        }

        protected override bool CustomFilterMatchConditions(ParameterFilterValueViewModel filter)
        {
            if (filter.DigitalValue != null)
            {
                // A null bound is open. Example: SelectedMin 10 and SelectedMax null reject a
                // value of 5 and accept 12.
                return (RangeItem.SelectedMin == null || RangeItem.SelectedMin <= filter.DigitalValue.Value)
                    && (RangeItem.SelectedMax == null || RangeItem.SelectedMax >= filter.DigitalValue.Value);
            }

            return base.CustomFilterMatchConditions(filter);
        }

        public override IEnumerable<ParameterFilterValueViewModel> BreadCrumpValues
        {
            get { return this.GetFlatList(); }
        }

        public override FilterGroup GetSelected()
        {
            var currentFilters = this.Values.Where(v => v.IsSelected).Select(v => (ParameterFilterValue)v.Value).ToList();

            // Any checked value wins: the range group is returned only when the range is selected
            // and no checkbox is checked; otherwise a non-range group of the checked values is
            // built, which may be empty.
            return this.RangeItem.IsSelected && !currentFilters.Any()
                ? this.RangeItem.GetSelected()
                : new FilterGroup(this.Id, this.Name, this.Group.Hrid, false, currentFilters, this.Group.ValueDescriptor);
        }

        public void ResetRange()
        {
            RangeItem.Reset();
        }
    }
}
