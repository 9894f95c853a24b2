/*
 * Binding converter that subtracts SubstructedValue from a double, int or numeric-string source,
 * e.g. "10" minus 3 gives 7.0. Any other source, null included, or an unparsable string returns
 * DefaultValue.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public class DoubleSubtractionConverter : IValueConverter
	{
		public double SubstructedValue { get; set; }

		public double DefaultValue { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (TryParseToDouble(value, out double parsed))
			{
				return parsed - SubstructedValue;
			}

			return DefaultValue;
		}

		private static bool TryParseToDouble(object arg, out double parsed)
		{
			switch (arg)
			{
				case double argument:
					parsed = argument;
					return true;
				case int argument:
					parsed = argument;
					return true;
				case string argument:
					// Strings are parsed with the current culture; the culture argument passed to
					// Convert is not used.
					return double.TryParse(argument, out parsed);
				default:
					parsed = 0;
					return false;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
