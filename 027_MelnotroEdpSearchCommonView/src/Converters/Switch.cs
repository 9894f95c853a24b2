/*
 * Switch converter for XAML. A SwitchConverter holds Case entries, each pairing a Selector with a
 * Value. Convert returns the Value of the first case whose Selector equals the bound value. If no
 * case matches, it returns DefaultValue, or Binding.DoNothing when that is null. BoolCase parses
 * its selector into a bool, so the text "True" set in markup matches a bound bool.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public class Case : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(Case), new PropertyMetadata(null));

        public object Value { get { return GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        public virtual object Selector { get; set; }
    }

    public class BoolCase : Case
    {
        private bool selector;
        /// <summary>
        /// bool.Parse accepts only True or False, ignoring case and surrounding whitespace. Any
        /// other text throws FormatException, and a null value throws NullReferenceException.
        /// </summary>
        public override object Selector { get { return selector; } set { selector = bool.Parse(value.ToString()); } }
    }

    [ValueConversion(typeof(object), typeof(object))]
    public sealed class SwitchConverter : DependencyObject, IValueConverter
    {
        public class CaseCollection : ObservableCollection<Case>
        {
        }

        #region Constructors

        public SwitchConverter()
        {
            // The registered default is null, so each converter gets its own collection here.
            Cases = new CaseCollection();
        }

        #endregion

        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Matching uses the selector's own Equals, so a plain Case whose Selector is the
            // string "1" does not match the int 1. A case with a null Selector throws once it is
            // reached.
            var casefind = Cases?.FirstOrDefault(r => r.Selector.Equals(value));
            // Binding.DoNothing leaves the target property at its current value.
            var result = casefind != null ? casefind.Value : (DefaultValue != null ? DefaultValue : Binding.DoNothing);
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty CasesProperty = DependencyProperty.Register("Cases", typeof(ObservableCollection<Case>), typeof(SwitchConverter), new PropertyMetadata(null));

        public CaseCollection Cases { get { return (CaseCollection)GetValue(CasesProperty); } set { SetValue(CasesProperty, value); } }

        #endregion

        public static readonly DependencyProperty DefaultValueProperty =
            DependencyProperty.Register("DefaultValue", typeof(object), typeof(SwitchConverter), new PropertyMetadata((object)null));

        public object DefaultValue
        {
            get { return GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }
    }
}
