/*
 * Maps an expander's IsExpanded to a grid length. Expanded restores the length stored on the
 * element passed as ConverterParameter, and collapsed gives Auto. ConvertBack saves a
 * splitter-resized length onto that element through GridLengthState.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public class ExpanderGridSplitterConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The bound value must be a bool; null or another type makes the cast throw.
			var isExpanded = (bool)value;
			var element = parameter as FrameworkElement;

			return isExpanded && element != null
				? GridLengthState.GetLength(element)
				: GridLength.Auto;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var element = parameter as FrameworkElement;
			if (element != null)
			{
				GridLengthState.SetLength(element, (GridLength)value);
			}

			return Binding.DoNothing;
		}
	}
}
