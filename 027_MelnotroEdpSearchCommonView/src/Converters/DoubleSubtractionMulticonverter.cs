/*
 * Multi-binding converter returning values[0] minus values[1] as a double. When MustBeNotNegative
 * is set, negative results are clamped to zero. If either operand is not a double, int or
 * parseable string, it returns DefaultValue instead.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public class DoubleSubtractionMulticonverter : DependencyObject, IMultiValueConverter
	{
		public double DefaultValue { get; set; }

		public bool MustBeNotNegative { get; set; }

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Exactly two bound values are required; any other count throws rather than falling
			// back to DefaultValue.
			if (values.Length != 2)
			{
				throw new ArgumentException("Values must contains decreasing and subtrahend arguments");
			}

			if (TryParseToDouble(values[0], out double decreasing) &&
				TryParseToDouble(values[1], out double subtrahend))
			{
				var res = decreasing - subtrahend;
				// Both branches are typed double, so with MustBeNotNegative, 3 minus 5 returns
				// 0.0, while 5 minus 3 returns 2.0 either way.
				return MustBeNotNegative && res < 0
					? 0 : res;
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
					return double.TryParse(argument, out parsed);
				// A null operand, like any unrecognised type such as UnsetValue, makes the whole
				// conversion return DefaultValue.
				case null:
					parsed = 0;
					return false;
				default:
					parsed = 0;
					return false;
			}
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
