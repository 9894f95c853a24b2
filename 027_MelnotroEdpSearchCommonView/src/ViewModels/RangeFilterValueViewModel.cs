/*
 * View model for a numeric min/max range filter edited through two text boxes. Text typed into
 * SelectedMinText or SelectedMaxText is parsed in the value descriptor's unit when that is known,
 * or as a plain invariant number otherwise. A successful parse updates SelectedMin or SelectedMax;
 * the text is stored even when parsing fails, so IDataErrorInfo can report it. Applying compares
 * the selection with a stored baseline and validates both bounds, then selects the filter or
 * re-raises its selection change and MinMaxRangeChanged. An apply comes either from ApplyCommand
 * or from a deferred runner after edits. The group's Min and Max give the extremes, which
 * validation enforces when asked to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Utils;
using Melnotro.Edp.Search.Common.View.Converters;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public sealed class RangeFilterValueViewModel : ParameterFilterValueViewModel, IDataErrorInfo
    {
        private readonly FilterGroup group;
        private readonly bool validateExtremumsForLimitation;
        /// <summary>
        /// Baseline for CheckIsModified. A missing selection is stored as these sentinels, MaxValue
        /// for max and MinValue for min.
        /// </summary>
        private double prevMax = Double.MaxValue;
        private double prevMin = Double.MinValue;
        /// <summary>
        /// Digits with an optional decimal part and no sign or exponent; it only decides whether a
        /// "%" gets appended, so "12.5" becomes "12.5%" while "12.5%" is left as is.
        /// </summary>
        private const string FloatingPointPattern = @"^[0-9]*(?:\.[0-9]*)?$";
        /// <summary>
        /// Delay handed to the deferred runner, so an apply can wait until edits pause.
        /// </summary>
        private const int EditWaitingTimeout = 800;
        private readonly DeferredTaskRunner deferredApplyRunner;

        public event EventHandler MinMaxRangeChanged;

        public Dimension Dimension { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        /// A new command is built on every read. Key events other than Backspace and Delete are
        /// ignored; any other argument, including null, schedules the deferred apply on a
        /// thread-pool task, and the runner's action switches to the application dispatcher before
        /// touching state.
        /// </summary>
        public ICommand ValueTextEditedCommand
        {
            get
            {
                return new RelayCommand<object>(args =>
                {
                    var keyEventArgs = args as KeyEventArgs;
                    if (keyEventArgs != null && keyEventArgs.Key != Key.Back && keyEventArgs.Key != Key.Delete)
                    {
                        return;
                    }
                    System.Threading.Tasks.Task.Run(async () => await this.deferredApplyRunner.ExecuteAsync());
                });
            }
        }

        #region Fields

        private double extremeMin;
        private double extremeMax;
        private string selectedMinText;
        private string selectedMaxText;
        private double? selectedMin;
        private double? selectedMax;
        private Dictionary<string, Func<IEnumerable<string>>> validators;

        #endregion

        #region Properties

        public double ExtremeMin
        {
            get { return this.extremeMin; }
            private set { Set(ref this.extremeMin, value); }
        }

        public double ExtremeMax
        {
            get { return this.extremeMax; }
            private set { Set(ref this.extremeMax, value); }
        }

        public string ExtremeMinText
        {
            get
            {
                // Infinite extremes are shown as empty text.
                if (!double.IsNegativeInfinity(ExtremeMin))
                {
                    return ConvertToDisplayValue(ExtremeMin);
                }
                return string.Empty;
            }
        }

        public string ExtremeMaxText
        {
            get
            {
                if (!double.IsPositiveInfinity(ExtremeMax))
                {
                    return ConvertToDisplayValue(ExtremeMax);
                }
                return string.Empty;
            }
        }

        public double? SelectedMin
        {
            get { return this.selectedMin; }
            set { Set(ref this.selectedMin, value); }
        }

        public double? SelectedMax
        {
            get { return this.selectedMax; }
            set { Set(ref this.selectedMax, value); }
        }

        public string SelectedMinText
        {
            get
            {
                return this.selectedMinText;
            }
            set
            {
                if (this.selectedMinText == value)
                {
                    return;
                }
                // The text is stored before parsing. On failure the setter returns without raising
                // a change, so SelectedMin keeps its last parsed value while validation reads the
                // unparsable text.
                this.selectedMinText = value;
                double? converted;
                if (!ConvertToValueInUnit(value, out converted))
                {
                    return;
                }

                // Empty text converts to null, which clears the bound.
                SelectedMin = converted;
                // Both texts are raised because the other box's min/max ordering error depends on
                // this value and WPF re-queries IDataErrorInfo per property.
                RaisePropertyChanged(nameof(SelectedMinText));
                RaisePropertyChanged(nameof(SelectedMaxText));
            }
        }

        public string SelectedMaxText
        {
            get
            {
                return this.selectedMaxText;
            }
            set
            {
                if (this.selectedMaxText == value)
                {
                    return;
                }
                this.selectedMaxText = value;
                double? converted;
                if (!ConvertToValueInUnit(value, out converted))
                {
                    return;
                }

                SelectedMax = converted;
                RaisePropertyChanged(nameof(SelectedMaxText));
                RaisePropertyChanged(nameof(SelectedMinText));
            }
        }

        /// <summary>
        /// Returns true with a null result for empty input and false only when parsing fails.
        /// </summary>
        private bool ConvertToValueInUnit(string value, out double? converted)
        {
            converted = null;
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (ValueDescriptor.Dimension == Dimension.Percentage && Regex.IsMatch(value, FloatingPointPattern))
            {
                value += "%";
            }

            // With a known unit the text goes through DimValue.TryParse with that unit's id;
            // otherwise it must be a plain invariant number.
            if (!UnitsHelper.IsUnkown(ValueDescriptor.Unit))
            {
                DimValue dimValue;
                if (!DimValue.TryParse(value, ValueDescriptor.Unit.Id, out dimValue))
                {
                    return false;
                }

                converted = dimValue.Value;
            }
            else
            {
                double result;
                if (!NumericParser.TryParseToDoubleInvariant(value, out result))
                {
                    return false;
                }
                converted = result;
            }

            return true;
        }

        private string ConvertToDisplayValue(double? valueInUnit)
        {
            if (valueInUnit == null)
            {
                return null;
            }
            return ValueToDisplayValueConverter.Convert(valueInUnit, ValueDescriptor.Unit);
        }

        #endregion

        #region Commands

        public ICommand ApplyCommand { get; }

        #endregion

        /// <summary>
        /// Needs no validation error in either box and ExtremeMin &lt;= SelectedMin &lt;=
        /// SelectedMax; a null bound makes the lifted comparisons false, so a missing value is
        /// never relevant.
        /// </summary>
        private bool IsMinRelevant
        {
            get
            {
                return string.IsNullOrEmpty(Error) && SelectedMin >= ExtremeMin && SelectedMin <= SelectedMax;
            }
        }

        private bool IsMaxRelevant
        {
            get
            {
                return string.IsNullOrEmpty(Error) && SelectedMax <= ExtremeMax && SelectedMax >= SelectedMin;
            }
        }

        #region Overrides of ParameterFilterValueViewModel

        public override string DisplayValue => string.Empty;

        public override string BreadcrumpText
        {
            get
            {
                // Shown only when both bounds exist, as the two display values joined by three
                // dots.
                if (SelectedMin != null && SelectedMax != null)
                {
                    return ConvertToDisplayValue(SelectedMin) + "..." + ConvertToDisplayValue(SelectedMax);
                }
                return null;
            }
        }

        public RangeFilterValueViewModel(IEventManager eventManager, FilterGroup group, bool validateExtremumsForLimitation)
            : base(eventManager, ParameterFilterValue.Empty, group.ValueDescriptor)
        {
            this.group = group;
            this.validateExtremumsForLimitation = validateExtremumsForLimitation;
            // Validators must exist before bindings query the indexer or Error.
            InitValidators();
            ValueDescriptor = group.ValueDescriptor;
            Dimension = group.ValueDescriptor.Dimension.GetValueOrDefault();
            ExtremeMin = group.Min;
            ExtremeMax = group.Max;
            ApplyCommand = new SimpleCommand(ApplyCommandExecute);

            // The deferred apply goes ahead only when both bounds are relevant, so a half-typed or
            // out-of-order range does not trigger a search.
            deferredApplyRunner = new DeferredTaskRunner(() =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (IsMinRelevant && IsMaxRelevant)
                        {
                            ApplyCommandExecute();
                        }
                    });
                },
                EditWaitingTimeout);
        }

        private void InitValidators()
        {
            this.validators = new Dictionary<string, Func<IEnumerable<string>>>();
            this.validators[nameof(SelectedMaxText)] = this.ValidateMaxText;
            this.validators[nameof(SelectedMinText)] = this.ValidateMinText;
        }

        /// <summary>
        /// CheckIsModified runs first and moves the baseline, so a second apply with the same
        /// values sees no change and raises nothing.
        /// </summary>
        private void ApplyCommandExecute()
        {
            CheckIsModified();
            CheckValuesIsValid();
            UpdateBreadcrumps();
            // A cleared minimum on a selected filter deselects it and stops before the modified
            // and valid checks.
            if (SelectedMin == null && IsSelected)
            {
                IsSelected = false;
                return;
            }

            if (IsModified && IsValid)
            {
                if (IsSelected)
                {
                    // Already selected: the selection change is re-raised so the new range is
                    // used, and its task is not awaited. Otherwise the filter becomes selected
                    // when either bound is relevant.
                    OnSelectionChangedAsync();
                }
                else
                {
                    IsSelected = IsMinRelevant || IsMaxRelevant;
                }
                MinMaxRangeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void CheckValuesIsValid()
        {
            // Both bounds must have values and every validator must yield only empty strings.
            IsValid = selectedMax.HasValue && selectedMin.HasValue &&
                      this.validators.Values.All(x => x.Invoke().All(string.IsNullOrEmpty));
        }

        private void UpdateBreadcrumps()
        {
            RaisePropertyChanged(nameof(BreadcrumpText));
        }

        private void CheckIsModified()
        {
            // Compares with the previous baseline, then moves the baseline to the selected values.
            IsModified = SelectedMin != prevMin || SelectedMax != prevMax;
            // Worked example: the first apply of 1..5 compares with MinValue..MaxValue and counts
            // as modified, then the baseline becomes 1 and 5, so applying 1..5 again is not
            // modified.
            prevMin = SelectedMin ?? Double.MinValue;
            prevMax = SelectedMax ?? Double.MaxValue;
        }

        #endregion

        /// <summary>
        /// Writes the text backing fields directly, so the text setters and parsing are skipped.
        /// CheckIsModified makes these values the baseline, so an immediate apply sees no change.
        /// </summary>
        public void SetSelected(double min, double max)
        {
            SelectedMin = min;
            SelectedMax = max;
            selectedMinText = ConvertToDisplayValue(min);
            selectedMaxText = ConvertToDisplayValue(max);
            CheckIsModified();
            IsSelected = true;

            RaisePropertyChanged(nameof(SelectedMinText));
            RaisePropertyChanged(nameof(SelectedMaxText));
        }

        /// <summary>
        /// Changes only the extremes that ExtremeMinText, ExtremeMaxText and the limit validation
        /// read; the selection stays as it is.
        /// </summary>
        public void SetLimit(double min, double max)
        {
            ExtremeMin = min;
            ExtremeMax = max;
        }

        public void Reset()
        {
            // The selection goes back to the full extremes, with infinite extremes shown as empty
            // text.
            SelectedMin = ExtremeMin;
            SelectedMax = ExtremeMax;
            selectedMinText = ExtremeMinText;
            selectedMaxText = ExtremeMaxText;
            // Back to the opposite extremes, so the next apply counts as modified again.
            prevMin = Double.MinValue;
            prevMax = Double.MaxValue;
            IsSelected = false;

            RaisePropertyChanged(nameof(SelectedMinText));
            RaisePropertyChanged(nameof(SelectedMaxText));
        }

        /// <summary>
        /// Empty text is not an error here; a missing value is caught instead by CheckValuesIsValid
        /// and the relevance checks.
        /// </summary>
        private string ValidateTextValue(string textValue)
        {
            if (string.IsNullOrEmpty(textValue))
            {
                return string.Empty;
            }

            double? value;
            if (!ConvertToValueInUnit(textValue, out value))
            {
                // When a dimension and unit are known, the message names the expected dimension
                // rather than a generic error.
                if (Dimension != default(Dimension) && !UnitsHelper.IsUnkown(ValueDescriptor.Unit))
                {
                    return $"Value must have {ValueDescriptor.Dimension} unit";
                }
                return "Invalid value";
            }

            return string.Empty;
        }

        /// <summary>
        /// Yields the text error and then the range error; the indexer shows the first non-blank
        /// one, while Error joins all of them.
        /// </summary>
        private IEnumerable<string> ValidateMaxText()
        {
            yield return ValidateTextValue(SelectedMaxText);
            yield return ValidateMax();
        }

        private IEnumerable<string> ValidateMinText()
        {
            yield return ValidateTextValue(SelectedMinText);
            yield return ValidateMin();
        }

        private string ValidateMax()
        {
            if (this.validateExtremumsForLimitation)
            {
                // Enforced only when validateExtremumsForLimitation is set. A value above
                // ExtremeMax by no more than the precision from DoublePrecisionHelper.GetPrecision
                // still passes.
                if (SelectedMax.HasValue && SelectedMax - DoublePrecisionHelper.GetPrecision(SelectedMax.Value) > ExtremeMax)
                {
                    string selectedMaxValue = ConvertToDisplayValue(SelectedMax);
                    return "Maximum " + $"{ConvertToDisplayValue(ExtremeMax)}. " + (string.IsNullOrEmpty(selectedMaxValue) ? string.Empty : ("You entered " + $"{selectedMaxValue}."));
                }
            }

            // A null bound makes this comparison false, so no ordering error is shown while either
            // box is empty.
            if (SelectedMax < SelectedMin)
            {
                return "Max must be greater than min";
            }

            return string.Empty;
        }

        private string ValidateMin()
        {
            if (this.validateExtremumsForLimitation)
            {
                if (SelectedMin.HasValue && SelectedMin + DoublePrecisionHelper.GetPrecision(SelectedMin.Value) < ExtremeMin)
                {
                    string selectedMinValue = ConvertToDisplayValue(SelectedMin);
                    return "Minimum " + $"{ConvertToDisplayValue(ExtremeMin)}. " + (string.IsNullOrEmpty(selectedMinValue) ? string.Empty : ("You entered " + $"{selectedMinValue}."));
                }
            }

            if (SelectedMin > SelectedMax)
            {
                return "Min must be lower than max";
            }

            return string.Empty;
        }

        #region Implementation of IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                if (this.validators.ContainsKey(columnName))
                {
                    var validationRule = this.validators[columnName];
                    // Returns the first non-blank message for that property, or an empty string
                    // when the property has no validator.
                    return validationRule().FirstOrDefault(error => !string.IsNullOrWhiteSpace(error)) ?? string.Empty;
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// Every message of both boxes, joined by newlines. IsMinRelevant and IsMaxRelevant read
        /// it, so an error in either box blocks both.
        /// </summary>
        public string Error => string.Join("\n", this.validators.Values.SelectMany(v => v()).Where(error => !string.IsNullOrWhiteSpace(error)));

        #endregion

        public ValueDescriptor ValueDescriptor { get; set; }

        #region Overrides of FilterValueBase

        /// <summary>
        /// Missing bounds are sent as 0.
        /// </summary>
        public override FilterValue Value => new RangeFilterValue(SelectedMin ?? 0, SelectedMax ?? 0);

        #endregion

        public FilterGroup GetSelected()
        {
            // Copies the group's identity and descriptor with the current bounds, and missing
            // bounds become 0.
            return new FilterGroup(group.Id, group.Name, group.Hrid, group.IsMostRelevant, SelectedMin ?? 0, SelectedMax ?? 0, ValueDescriptor);
        }
    }
}
