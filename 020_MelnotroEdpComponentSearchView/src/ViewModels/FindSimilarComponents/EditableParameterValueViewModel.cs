/*
 * Keeps the text a user types for one parameter value and, when the value descriptor is
 * dimensional, a parsed DimValue beside it. Both constructors feed ParseToDimValue, and each later
 * edit of EditableValueText runs UpdateValue, which reparses and announces a new DisplayValueText.
 * DisplayValueText shows the converted DimValue when one exists and the raw text otherwise, and
 * the string indexer exposes the last parse error.
 */
using System;
using System.Globalization;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Converters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public class EditableParameterValueViewModel : ViewModelBase
    {
        /// <summary>
        /// Formats with the invariant culture so the string constructor's parser sees a
        /// culture-neutral decimal separator.
        /// </summary>
        public EditableParameterValueViewModel(double value, ValueDescriptor descriptor)
            : this(value.ToString(NumberFormatInfo.InvariantInfo), descriptor)
        {
        }

        public EditableParameterValueViewModel(string valueText, ValueDescriptor descriptor)
        {
            valueDescriptor = descriptor ?? ValueDescriptor.Default;
            editableValueText = valueText;
            if(valueDescriptor.ValueKind == ValueKind.Dimensional)
            {
                // TryParse doesn't have dimension units,
                // so try to take it from 'valueText' if it has suffix that matches one of the dimensional unit ids
                ParseToDimValue();
            }
            // After a successful parse the text is rewritten in invariant form; fields are set
            // directly here, so no change notification is raised during construction.
            if(DimValue.HasValue)
            {
                editableValueText = DimValue.Value.ToInvariantAsIsString();
            }
        }

        public string EditableValueText
        {
            get => editableValueText;
            set => SetAndRun(ref editableValueText, value, UpdateValue, nameof(EditableValueText));
        }

        public DimValue? DimValue { get; private set; }

        public string DisplayValueText
        {
            get
            {
                return DimValue.HasValue ? ValueToDisplayValueConverter.Convert(DimValue.Value) : editableValueText;
            }
        }

        private void UpdateValue()
        {
            if(valueDescriptor.ValueKind == ValueKind.Dimensional)
            {
                // TryParse doesn't have dimension units,
                // so try to take it from 'valueText' if it has suffix that matches one of the dimensional unit ids
                ParseToDimValue();
            }
            RaisePropertyChanged(nameof(DisplayValueText));
        }

        private void ParseToDimValue()
        {
            editedValueError = null;
            if (string.IsNullOrEmpty(EditableValueText))
            {
                DimValue = null;
                return;
            }
            DimValue res;
            // The text is parsed against the descriptor's own unit id first, then against its
            // dimension; on success the result is moved to an automatically chosen unit within the
            // descriptor's unit system. On failure only the error is set and DimValue is left as
            // it was.
            if (Melnotro.Data.Dimensional.DimValue.TryParse(EditableValueText, valueDescriptor.Unit.Id, out res)
                || Melnotro.Data.Dimensional.DimValue.TryParse(EditableValueText, valueDescriptor.Unit.Dimension, out res))
            {
                DimValue = res.AutoSelectUnit(valueDescriptor.Unit.System);
            }
            else
            {
                editedValueError = "Parsing error";
            }
        }

        /// <summary>
        /// Returns the last parse error for any property name; it is null after a successful or
        /// empty parse and for non-dimensional values, which are never parsed.
        /// </summary>
        public string this[string property] => editedValueError;

        public override string ToString()
        {
            return DisplayValueText;
        }
        
        private readonly ValueDescriptor valueDescriptor;

        private string editableValueText;
        private string editedValueError;
    }
}
