/*
 * Backs one free-text row of a find-similar filter, with an optional list of offered values.
 * Unlike the parameter filter, it has no numeric range and no Similar accuracy. The editor kind is
 * fixed at construction: a combobox when any values are offered, plain text otherwise. Changes to
 * ValueText, SearchAccuracy, SelectedAvailableValue or Value's EditableValueText all raise
 * SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using JetBrains.Annotations;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public class TextFilterViewModel : ViewModelBase, ISearchAccuracyFilter, IValueEditor
    {
        public bool IsEnabled { get; } = true;

        public string Id { get; }

        private SearchAccuracy searchAccuracy;

        private EditableParameterValueViewModel selectedAvailableValue;

        public event Action SelectionChanged;


        public TextFilterViewModel(string id, string name, string displayName, [CanBeNull] string value, IEnumerable<string> availableValues = null)
        {
            this.Id = id;
            this.Name = name;
            this.DisplayName = displayName;
            this.OriginValueText = value;
            // Value and every offered value share ValueDescriptor.Default, since no filter group
            // supplies a descriptor here.
            this.Value = new EditableParameterValueViewModel(value, ValueDescriptor.Default);
            // Subscribed once in the constructor; only a change to the EditableValueText property
            // is passed on as a selection change.
            this.Value.PropertyChanged += this.Value_PropertyChanged;
            // A null list becomes an empty one, which also selects the text editor below.
            this.AvailableValues = availableValues == null
                ? new List<EditableParameterValueViewModel>()
                : availableValues
                    .Select(x => new EditableParameterValueViewModel(x, ValueDescriptor.Default))
                    .ToList();

            this.AvailableSearchAccuracies = new[] { SearchAccuracy.Any, SearchAccuracy.Same, SearchAccuracy.Different };
            // Preselects the offered value whose display text equals the original exactly, with
            // case counting; it is null when none matches. Value itself is left unchanged.
            this.selectedAvailableValue = this.AvailableValues?.FirstOrDefault(x => x.DisplayValueText == value);
            this.ValueEditType = this.AvailableValues.Any()
                ? ValueEditType.Combobox
                : ValueEditType.Text;
        }

        private void Value_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(EditableParameterValueViewModel.EditableValueText))
            {
                this.OnSelectionChanged();
            }
        }

        public string Name
        {
            get;
            set;
        }

        public string DisplayName
        {
            get; set;
        }

        public SearchAccuracy SearchAccuracy
        {
            get => this.searchAccuracy;
            set => this.SetAndRun(ref this.searchAccuracy, value, this.OnSelectionChanged);
        }

        public IEnumerable<SearchAccuracy> AvailableSearchAccuracies { get; }

        public List<EditableParameterValueViewModel> AvailableValues { get; }
        
        public ValueEditType ValueEditType { get; }


        public string ValueText
        {
            get => this.Value.EditableValueText;
            set
            {
                // An unchanged text returns early. Otherwise PropertyChanged and SelectionChanged
                // both fire, and Value_PropertyChanged can raise SelectionChanged again if Value
                // reports its own EditableValueText change.
                if (this.Value.EditableValueText == value)
                {
                    return;
                }

                this.Value.EditableValueText = value;
                this.RaisePropertyChanged(nameof(this.ValueText));
                this.OnSelectionChanged();
            }
        }

        public string OriginValueText { get; }

        public EditableParameterValueViewModel SelectedAvailableValue
        {
            get => this.selectedAvailableValue;
            set => this.SetAndRun(ref this.selectedAvailableValue, value, this.OnSelectionChanged);
        }

        public EditableParameterValueViewModel Value { get; }

        private void OnSelectionChanged()
        {
            this.SelectionChanged?.Invoke();
        }
    }
}
