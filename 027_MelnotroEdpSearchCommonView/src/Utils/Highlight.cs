/*
 * Attached boolean HighlightEnabled for FrameworkElements, defaulting to false. XAML finds the
 * static accessors by name, so they must stay named GetHighlightEnabled and SetHighlightEnabled.
 */
using System.Windows;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public class Highlight
	{
		public static void SetHighlightEnabled(FrameworkElement element, bool value)
		{
			element.SetValue(HighlightEnabledProperty, value);
		}


		public static readonly DependencyProperty HighlightEnabledProperty = DependencyProperty.RegisterAttached("HighlightEnabled", typeof(bool), typeof(FrameworkElement),
			new FrameworkPropertyMetadata(false));
		public static bool GetHighlightEnabled(FrameworkElement element)
		{
			return (bool)element.GetValue(HighlightEnabledProperty);
		}
	}
}
