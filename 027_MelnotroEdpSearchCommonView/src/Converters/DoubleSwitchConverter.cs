/*
 * Switch-style converter. It converts the bound value to double and walks Cases in order,
 * returning the TargetValue of the first case whose Check matches. When no case matches, it
 * returns DefaultValue, or Binding.DoNothing if that is null. Cases is the XAML content property,
 * so DoubleStatementCase child elements are added to it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	[ContentProperty("Cases")]
	[DefaultProperty("Cases")]
	[ValueConversion(typeof(double), typeof(object))]
	public class DoubleSwitchConverter : DependencyObject, IValueConverter
	{
		public DoubleSwitchConverter()
		{
			// The metadata default collection is a single instance shared by every converter, so
			// each instance gets its own list to keep cases from different converters apart.
			Cases = new ObservableCollection<DoubleStatementCase>();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			var compareValue = System.Convert.ToDouble(value);
			// Order matters when cases overlap: with Less 10 then Less 100, the value 5 gets the
			// first case's TargetValue.
			DoubleStatementCase caseToReturn = Cases?.FirstOrDefault(r => r.Check(compareValue));

			// A null DefaultValue yields DoNothing, which leaves the target property's current
			// value untouched.
			return caseToReturn != null ? caseToReturn.TargetValue
				: DefaultValue ?? Binding.DoNothing;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public ObservableCollection<DoubleStatementCase> Cases
		{
			get => (ObservableCollection<DoubleStatementCase>)GetValue(CasesProperty);
			set => SetValue(CasesProperty, value);
		}

		public static readonly DependencyProperty CasesProperty = DependencyProperty.Register(
			"Cases", typeof(ObservableCollection<DoubleStatementCase>), typeof(DoubleSwitchConverter), new PropertyMetadata(new ObservableCollection<DoubleStatementCase>()));

		public object DefaultValue
		{
			get => GetValue(DefaultValueProperty);
			set => SetValue(DefaultValueProperty, value);
		}

		public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register(
			"DefaultValue", typeof(object), typeof(DoubleSwitchConverter), new PropertyMetadata(default(object)));
	}
}
