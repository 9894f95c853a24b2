/*
 * Converts a MeasurementSystem to true when it equals the enum member named by the converter
 * parameter, matched case-insensitively.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Melnotro.Designer.InteractiveProperties.Contracts;

namespace Melnotro.OptionsPages.Service.Converter
{
	public class UnitSystemToBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var unitSystem = (MeasurementSystem) value;
			// An unparsable parameter leaves parsedParameter at the enum's default member, and the
			// TryParse result is not checked.
			Enum.TryParse((string)parameter, true, out MeasurementSystem parsedParameter);
			return unitSystem == parsedParameter;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A false value returns Binding.DoNothing, so the source is left unchanged; only true
			// writes the parsed member back.
			if (!(bool)value)
				return Binding.DoNothing;
			Enum.TryParse((string)parameter, true, out MeasurementSystem parsedParameter);
			return parsedParameter;
		}
	}
}
