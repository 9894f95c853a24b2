/*
 * Turns an item container into its 1-based position text in the owning ItemsControl, so the third
 * row shows "3". Values that are not DependencyObjects, or not generated item containers, give an
 * empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public class ItemIndexConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var container = value as DependencyObject;
			if (container == null)
			{
				return string.Empty;
			}

			var itemsControl = ItemsControl.ItemsControlFromItemContainer(container);
			if (itemsControl == null)
			{
				return string.Empty;
			}

			// IndexFromContainer returns -1 for a container the generator does not know, which
			// displays as "0".
			return (itemsControl.ItemContainerGenerator.IndexFromContainer(container) + 1).ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
