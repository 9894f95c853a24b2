/*
 * Checks and converts parameter text by type identifier, and delegates the parsing and formatting
 * to an injected IParameterValueConvertorFactory. Values whose type matches BooleanTypeGuid bypass
 * the factory entirely. Values of the tolerance type first lose their plus/minus markers in
 * PreprocessValueToAnalize. Validate checks one parameter across many components, while TryConvert
 * turns one value into a display string and a number.
 */
using LibraryMigrator.Contracts;
using Rt_EDMS;
using System.Collections.Generic;

namespace LibraryMigrator.Engine
{
    public class ParameterValueConvertor
    {
        private const string BooleanTypeGuid = "4884412E-AAD1-4E69-922A-23C1C75250B1";
        private const string ToleranceTypeGuid = "935791AE-95D8-4D5E-B810-E9B66A56E5A5";

        private readonly IParameterValueConvertorFactory convertor;

        public ParameterValueConvertor(IParameterValueConvertorFactory convertor)
        {
            this.convertor = convertor;
        }

        /// <summary>
        /// Returns false at the first component whose non-empty value for parameterName the factory
        /// rejects. Components that lack the parameter or hold an empty value are ignored, so an
        /// empty list yields true.
        /// </summary>
        public bool Validate(string parameterName, string parameterTypeGuid, List<ComponentData> componentList)
        {
            if (Utils.IsSameText(parameterTypeGuid, BooleanTypeGuid))
            {
                // We should skip Boolean parameters, because they are valid anyway
                return true;
            }

            foreach (ComponentData component in componentList)
            {
                Parameter componentParameter;
                if (component.Parameters.TryGetValue(parameterName, out componentParameter) && !string.IsNullOrEmpty(componentParameter.Value))
                {
                    if (!convertor.IsValidateDisplayValue(PreprocessValueToAnalize(componentParameter.Value, parameterTypeGuid), parameterTypeGuid))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public bool TryConvert(string parameterValue, string parameterTypeGuid, out string displayValue, out double realValue)
        {
            // Outputs are reset first, so every false return leaves an empty display value and
            // NaN.
            displayValue = string.Empty;
            realValue = double.NaN;

            if (string.IsNullOrEmpty(parameterValue) || string.IsNullOrEmpty(parameterTypeGuid))
            {
                return false;
            }

            if (Utils.IsSameText(parameterTypeGuid, BooleanTypeGuid))
            {
                // We should skip Boolean parameters, because they are valid anyway
                displayValue = parameterValue;
                return true;
            }

            string preprocessedValueToAnalize = PreprocessValueToAnalize(parameterValue, parameterTypeGuid);

            string tmpDisplayValue = string.Empty;
            double tmpRealValue = double.NaN;
            // The text is parsed to a number, and that number is formatted back again, so the
            // returned display value is the factory's own form rather than the input text. The ||
            // stops at the first step that fails.
            if (!convertor.TryParseDisplayValue(preprocessedValueToAnalize, parameterTypeGuid, ref tmpRealValue)
                || !convertor.TryParseRealValue(tmpRealValue, parameterTypeGuid, ref tmpDisplayValue))
            {
                return false;
            }

            displayValue = tmpDisplayValue;
            realValue = tmpRealValue;
            return true;
        }

        /// <summary>
        /// Example for the tolerance type: "± 5%" loses "±" to become " 5%", and Trim then yields
        /// "5%". Values of any other type are returned unchanged.
        /// </summary>
        private static string PreprocessValueToAnalize(string parameterValue, string parameterTypeGuid)
        {
            if (!string.IsNullOrEmpty(parameterValue) && Utils.IsSameText(parameterTypeGuid, ToleranceTypeGuid))
            {
                return parameterValue.Replace("±", string.Empty)
                    .Replace("+/-", string.Empty)
                    .Replace("-/+", string.Empty)
                    .Replace("+-", string.Empty)
                    .Replace("-+", string.Empty)
                    .Trim();
            }

            return parameterValue;
        }
    }
}
