/*
 * Attached GridLength property on any FrameworkElement, defaulting to Auto.
 * ExpanderGridSplitterConverter stores a splitter-set length here and reads it back when the
 * expander reopens.
 */
using System.Windows;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public class GridLengthState
	{
		public static readonly DependencyProperty LengthProperty = DependencyProperty.RegisterAttached("Length", typeof(GridLength), typeof(FrameworkElement),
			new FrameworkPropertyMetadata(GridLength.Auto));
		public static void SetLength(FrameworkElement element, GridLength value)
		{
			element.SetValue(LengthProperty, value);
		}

		public static GridLength GetLength(FrameworkElement element)
		{
			return (GridLength)element.GetValue(LengthProperty);
		}
	}
}
