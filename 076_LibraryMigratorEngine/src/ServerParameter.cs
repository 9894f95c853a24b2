/*
 * A named parameter value, kept together with its type identifier and the display and numeric
 * forms derived from them. Every setter that changes the value or the type reruns ConvertValue,
 * which records whether the raw value failed to convert. VisibleValue shows the raw text for
 * invalid values and the converted text otherwise.
 */
using System;
using LibraryMigrator.Contracts;

namespace LibraryMigrator.Engine
{
    public class ServerParameter
    {
        private const string ParameterValueNone = "None";
        private const string BooleanTypeGuid = "4884412E-AAD1-4E69-922A-23C1C75250B1";

        private readonly ParameterValueConvertor parameterValueConvertor;

        public string Name { get; }
        public string SourceName { get; private set; }

        public string Value { get; private set; }
        public string DisplayValue { get; private set; }
        public double RealValue { get; private set; }

        public string VisibleValue => IsInvalidValue ? Value : DisplayValue;

        public string TypeGuid { get; private set; }

        public bool IsVisible { get; set; }

        public bool IsRequired { get; set; }

        public bool IsInvalidValue { get; private set; }

        public ServerParameter(ParameterValueConvertor parameterValueConvertor, string name, string sourceName, string value, string typeGuid, bool isVisible, bool isRequired)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (typeGuid == null)
            {
                throw new ArgumentNullException(nameof(typeGuid));
            }

            this.parameterValueConvertor = parameterValueConvertor ?? throw new ArgumentNullException(nameof(parameterValueConvertor));

            Name = name;
            SourceName = sourceName;
            IsVisible = isVisible;
            IsRequired = isRequired;

            DisplayValue = string.Empty;
            RealValue = double.NaN;

            // TypeGuid is still null here and typeGuid is not, so the early return cannot fire and
            // the first conversion always runs.
            SetValueWithTypeGuid(value, typeGuid, sourceName);
        }

        public void SetValue(string value)
        {
            if (string.Equals(Value, value))
            {
                return;
            }

            Value = value;
            ConvertValue();
        }

        public void SetValueWithTypeGuid(string value, string typeGuid, string sourceName)
        {
            // Only the value and the type are compared, so a call that changes just the source
            // name leaves SourceName as it was.
            if (string.Equals(Value, value) && string.Equals(TypeGuid, typeGuid))
            {
                return;
            }

            Value = value;
            TypeGuid = typeGuid;
            SourceName = sourceName;
            ConvertValue();
        }

        public void SetTypeGuid(string value)
        {
            if (string.Equals(TypeGuid, value))
            {
                return;
            }

            TypeGuid = value;
            ConvertValue();
        }

        private void ConvertValue()
        {
            // For any non-empty, non-Boolean type, a value matching "None" counts as valid but
            // empty, giving no display value and NaN.
            if (!string.IsNullOrEmpty(TypeGuid) && !Utils.IsSameText(TypeGuid, BooleanTypeGuid) && Utils.IsSameText(Value, ParameterValueNone))
            {
                IsInvalidValue = false;
                DisplayValue = string.Empty;
                RealValue = double.NaN;
                return;
            }

            string tmpDisplayValue = string.Empty;
            double tmpRealValue = double.NaN;
            // An empty or null value counts as valid without calling the convertor. Any other
            // value that fails to convert clears both derived values.
            IsInvalidValue = !string.IsNullOrEmpty(Value) && !parameterValueConvertor.TryConvert(Value, TypeGuid, out tmpDisplayValue, out tmpRealValue);

            if (IsInvalidValue)
            {
                DisplayValue = string.Empty;
                RealValue = double.NaN;
                return;
            }

            DisplayValue = tmpDisplayValue;
            RealValue = tmpRealValue;
        }
    }
}
