/*
 * Maps a TSdConnectionType value to an entry of the Mapping resource dictionary, keyed by the
 * value's name, for one-way bindings. Any other input, or a name missing from Mapping, yields
 * DependencyProperty.UnsetValue so the binding uses its fallback.
 */
using System;
using System.Windows;
using System.Windows.Data;
using RT_SystemDesign.ECO;

namespace MultiBoardAssembly.DocumentPanel.Converters
{
    public class ConnectionTypeToImageSourceConverter : IValueConverter
    {
        public ResourceDictionary Mapping { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is TSdConnectionType)
            {
                TSdConnectionType userCount = (TSdConnectionType)value;
                // The name that GetName returns for the value under its runtime type is the
                // resource key.
                var resourceKey = TSdConnectionType.GetName(value.GetType(), userCount);
                if (Mapping.Contains(resourceKey))
                    return Mapping[resourceKey];
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
