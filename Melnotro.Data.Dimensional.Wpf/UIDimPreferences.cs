using System.Windows;

namespace Melnotro.Data.Dimensional.Wpf
{
    /// <summary>The unit preferences a part of the visual tree shows values with (inherited by the elements inside it).</summary>
    public static class UIDimPreferences
    {
        public static readonly DependencyProperty DimPreferencesProperty = DependencyProperty.RegisterAttached(
            "DimPreferences", typeof(IDimPreferences), typeof(UIDimPreferences),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static IDimPreferences GetDimPreferences(DependencyObject element) => (IDimPreferences)element.GetValue(DimPreferencesProperty);

        public static void SetDimPreferences(DependencyObject element, IDimPreferences value) => element.SetValue(DimPreferencesProperty, value);
    }
}

namespace Melnotro.Data.Dimensional.Wpf.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// A dimensional value as text, in the unit given as parameter (a DimUnitId) when there is
    /// one, with the current unit preferences; text back is parsed as a value of that unit.
    /// </summary>
    public class DimValueToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IDimValue dimValue))
                return value?.ToString();
            var shown = parameter is DimUnitId unit ? dimValue.ConvertTo(unit) : dimValue.ToDimValue();
            return shown.ToString(culture, DimPreferences.Current);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (string.IsNullOrWhiteSpace(text))
                return DependencyProperty.UnsetValue;
            return parameter is DimUnitId unit ? DimValue.Parse(text, unit) : DimValue.Parse(text);
        }
    }
}
