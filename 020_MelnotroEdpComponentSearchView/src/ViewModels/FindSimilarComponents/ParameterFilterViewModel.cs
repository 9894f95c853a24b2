/*
 * Backs one parameter row of a find-similar filter. It holds the component's own value, the values
 * the filter group offers, a search accuracy and, for numeric parameters, a min/max range.
 * Construction sorts the offered values, then Setup picks the editor kind and the accuracies, then
 * the view model subscribes to the value objects Setup created. Edits to ValueText, to a
 * subscribed value's EditableValueText, or to SearchAccuracy all end in the SelectionChanged
 * event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using JetBrains.Annotations;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public class ParameterFilterViewModel : ViewModelBase, ISearchAccuracyFilter, IValueEditor
    {
        public bool IsEnabled { get; } = true;

        private SearchAccuracy searchAccuracy;

        private EditableParameterValueViewModel selectedAvailableValue;

        public ParameterFilterViewModel(string displayName, [CanBeNull] string value, FilterGroup filterGroup, bool hasFacetGroup)
        {
            this.IsMostRelevant = filterGroup.IsMostRelevant;
            this.Id = filterGroup.Id;
            this.Name = filterGroup.Name;
            this.DisplayName = displayName;
            this.Value = new EditableParameterValueViewModel(value, filterGroup.ValueDescriptor);
            // This runs after Value is built, so it holds Value's display text rather than the raw
            // string passed in.
            this.OriginValueText = this.Value.DisplayValueText;
            this.FilterGroup = filterGroup;
            this.HasFacetGroup = hasFacetGroup;
            this.ValueDescriptor = filterGroup.ValueDescriptor;
            // Reads this.ValueDescriptor, so it has to come after the assignment above.
            this.AvailableValues = this.CreateAvailableValuesViewModels(filterGroup);
            // Setup needs AvailableValues. SubscribeValueChanged has to follow Setup because Setup
            // creates MinValue, MaxValue and the matched available value that it subscribes to.
            this.Setup();
            this.SubscribeValueChanged();
        }

        public IEnumerable<SearchAccuracy> AvailableSearchAccuracies { get; set; }

        public List<EditableParameterValueViewModel> AvailableValues { get; }

        public string DisplayName
        {
            get; set;
        }

        public FilterGroup FilterGroup { get; }

        public bool HasFacetGroup { get; }

        public string Id { get; }

        public event Action SelectionChanged;

        public bool IsMostRelevant { get; }

        public EditableParameterValueViewModel MaxValue { get; private set; }

        public EditableParameterValueViewModel MinValue { get; private set; }

        public string Name
        {
            get; set;
        }

        public string OriginValueText { get; }

        public ValueDescriptor ValueDescriptor { get; }

        public SearchAccuracy SearchAccuracy
        {
            get => this.searchAccuracy;
            set => this.SetAndRun(ref this.searchAccuracy, value, this.OnSelectionChanged);
        }

        public EditableParameterValueViewModel Value { get; }

        public ValueEditType ValueEditType { get; set; }

        public string ValueText
        {
            get => this.Value.EditableValueText;
            set
            {
                // The same text returns early, so neither PropertyChanged nor SelectionChanged
                // fires for an assignment that changes nothing.
                if (this.Value.EditableValueText == value)
                {
                    return;
                }

                this.Value.EditableValueText = value;
                this.RaisePropertyChanged(nameof(this.ValueText));
                this.OnSelectionChanged();
            }
        }
        
        private void SubscribeValueChanged()
        {
            this.Value.PropertyChanged += this.EditableValue_Changed;
            if (this.selectedAvailableValue != null)
            {
                this.selectedAvailableValue.PropertyChanged += this.EditableValue_Changed;
            }
            if (MinValue != null)
            {
                MinValue.PropertyChanged += this.EditableValue_Changed;
            }
            if (MaxValue != null)
            {
                MaxValue.PropertyChanged += this.EditableValue_Changed;
            }
        }

        private void EditableValue_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(EditableParameterValueViewModel.EditableValueText))
            {
                this.OnSelectionChanged();
            }
        }

        /// <summary>
        /// Range editing and the Similar accuracy need numeric values and at least two offered
        /// values to take bounds from.
        /// </summary>
        public bool IsRangeSupported => this.ValueDescriptor.ValueKind == ValueKind.Numerical && AvailableValues.Count > 1;

        private List<EditableParameterValueViewModel> CreateAvailableValuesViewModels(FilterGroup filterGroup)
        {
            // Null entries are dropped. Entries that have a DimValue come first in ascending
            // DimValue order, then the rest, with display text breaking ties. GetClosestValues
            // relies on this order.
            return filterGroup.Values
                .Where(x => x != null)
                .Select(x => new EditableParameterValueViewModel(x.Value, this.ValueDescriptor))
                .OrderBy(x => x.DimValue.HasValue ? 0 : 1)
                .ThenBy(x => (IComparable)x.DimValue)
                .ThenBy(x => x.DisplayValueText)
                .ToList();
        }

        private void Setup()
        {
            if (this.IsRangeSupported)
            {
                this.InitMinMax();
                this.AvailableSearchAccuracies = new[] { SearchAccuracy.Any, SearchAccuracy.Same, SearchAccuracy.Similar, SearchAccuracy.Different };
            }
            else
            {
                this.AvailableSearchAccuracies = new[] { SearchAccuracy.Any, SearchAccuracy.Same, SearchAccuracy.Different };
            }

            if (this.AvailableValues.Count > 1)
            {
                this.ValueEditType = ValueEditType.Combobox;
                //We reveal original value text from available values
                this.selectedAvailableValue = this.AvailableValues.FirstOrDefault(x =>
                    x.DisplayValueText.Equals(this.Value.DisplayValueText, StringComparison.InvariantCultureIgnoreCase));
                if (this.selectedAvailableValue != null)
                {
                    this.ValueText = this.selectedAvailableValue.EditableValueText;
                }
            }
            else
            {
                this.ValueEditType = ValueEditType.Text;
            }
        }

        private void InitMinMax()
        {
            double leftClosest;
            double rightClosest;

            // When the original value is a number, the bounds are its nearest neighbours among the
            // offered values. Otherwise they span the first and last offered values, which
            // IsRangeSupported guarantees exist.
            if (Value.DimValue.HasValue)
            {
                double originalValue = GetNormalizedValue(Value.DimValue.Value);
                var availableValues = AvailableValues.Select(x => GetNormalizedValue(x.DimValue.GetValueOrDefault()));
                GetClosestValues(originalValue, availableValues, out leftClosest, out rightClosest);
            }
            else
            {
                DimValue minDimValue = AvailableValues.First().DimValue.GetValueOrDefault();
                DimValue maxDimValue = AvailableValues.Last().DimValue.GetValueOrDefault();
                leftClosest = GetNormalizedValue(minDimValue);
                rightClosest = GetNormalizedValue(maxDimValue);
            }
            MinValue = new EditableParameterValueViewModel(leftClosest, ValueDescriptor);
            MaxValue = new EditableParameterValueViewModel(rightClosest, ValueDescriptor);
        }

        /// <summary>
        /// Sorted values
        /// </summary>
        private void GetClosestValues(double value, IEnumerable<double> values, out double leftClosest, out double rightClosest)
        {
            // Both bounds start at the value itself, so a side with no offered neighbour keeps it.
            // Example: value 10 over 1, 5, 12, 20 gives 5 and 12; value 10 over 1, 5 gives 5 and
            // 10.
            leftClosest = value;
            rightClosest = value;
            
            foreach (var x in values)
            {
                if (x < value)
                {
                    leftClosest = x;
                    continue;
                }

                if (x > value)
                {
                    rightClosest = x;
                    // Values are taken as ascending, so the first larger value is the nearest one
                    // above and the scan can stop.
                    break;
                }
            }
            
            if (rightClosest <= leftClosest)
            {
                rightClosest = value;
            }
        }

        private double GetNormalizedValue(DimValue value)
        {
            // Every value is converted into the descriptor's unit first, so values given in
            // different units compare as plain doubles.
            return value.ConvertTo(ValueDescriptor.Unit.Id).Value;
        }

        private void OnSelectionChanged()
        {
            this.SelectionChanged?.Invoke();
        }
    }
}
