/*
 * Converts between weights and the text shown in an entity grid column, preferring the column's
 * named enum values over raw numbers. Both directions take their candidate values from the
 * EntityGridColumn passed as the converter parameter, and any other parameter leaves no names to
 * match. A weight is shown as the display name of its matching enum value, or else as formatted
 * text. Text is read back first as an exact display name, then as an ounce weight.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Data.Dimensional.Wpf;
using Melnotro.Data.Dimensional.Wpf.Converters;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.LayerStackManager.Implementation.Editors;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;


namespace Melnotro.LayerStackManager.UI.Converters
{
    public class WeightToStringConverter : IValueConverter
    {
        private DimValueToTextConverter Converter { get; } = new DimValueToTextConverter();
        /// <summary>
        /// Half an ounce. It goes to the enum lookup with each weight, and its unit id picks the
        /// unit for formatted text.
        /// </summary>
        private static readonly MassValue MassValuePrecision = new MassValue(0.5, MassUnit.Ounce);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is IDimValue dv) {
                return GetColumnEnumValueByWeightOrDefault(parameter, new DimValue(dv),
                    e => (string) e.DisplayName,
                    w => (string) Converter.Convert(w, typeof (string),
                        ((IDimValue) MassValuePrecision)?.DimUnitId, null));
            }
            // Values that are not weights fall back to ToString, and null stays null.
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is string stringValue) {
                // Text equal to a column display name yields that entry's Value. Otherwise the
                // text is parsed as ounces and matched by weight, and with no match the parsed
                // weight is rounded to ounces.
                return GetColumnEnumValueByName(parameter, stringValue)?.Value ??
                       GetColumnEnumValueByWeightOrDefault<object>(
                           parameter,
                           (DimValue) MassOunceValue.Parse(stringValue),
                           e => e.Value,
                           w => w.Round(MassUnit.Ounce));
            }
            return DependencyProperty.UnsetValue;
        }

        private T GetColumnEnumValueByWeightOrDefault<T>(
            object parameter,
            DimValue dimValue,
            Func<IEnumValue, T> getEnumResult,
            Func<DimValue, T> getDefaultResult) {
            return
                GetColumnEnumValues(parameter)
                    .GetEnumValueByDimValueOrDefault(e => (DimValue) e.Value,
                        dimValue,
                        (DimValue) MassValuePrecision,
                        getDefaultResult,
                        getEnumResult);
        }

        private IEnumValue GetColumnEnumValueByName(object columnParameter, string name) {
            return GetColumnEnumValues(columnParameter).FirstOrDefault(
                v => string.Equals((string) v.DisplayName, name, StringComparison.InvariantCulture));
        }

        private IEnumerable<IEnumValue> GetColumnEnumValues(object columnParameter) {
            var columnp = columnParameter as EntityGridColumn;
            if (columnp != null) {
                // Only the first property's metadata is consulted. Missing properties, metadata or
                // enum values give an empty sequence.
                return columnp.Info.Properties.FirstOrDefault()?.Metadata?.EnumValues ?? Enumerable.Empty<IEnumValue>();
            }
            return Enumerable.Empty<IEnumValue>();
        }
    }
}
