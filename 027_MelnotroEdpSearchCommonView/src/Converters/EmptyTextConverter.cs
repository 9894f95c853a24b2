/*
 * Converter that returns string values as they are and replaces any non-string, null included,
 * with EmptyString ("Unknown" unless set). Being a MarkupExtension that returns itself, it can be
 * written inline in XAML without a resource.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public class EmptyTextConverter : MarkupExtension, IValueConverter
	{
		public string EmptyString { get; set; } = "Unknown";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is string ? value : EmptyString;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return DependencyProperty.UnsetValue;
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
