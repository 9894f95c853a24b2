/*
 * Value converter that returns the Value of the first Case whose Selector equals the input, and
 * DefaultValue when none matches or Cases is null. Conversion is one-way: ConvertBack throws
 * NotSupportedException.
 */
namespace Melnotro.BOM.Common.UI.Converters {
    using System;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Data;
    using System.Windows;

    /// <summary>
    /// One mapping entry: Selector is compared with the converter input and Value is returned on a
    /// match. Value can be data-bound because it is a dependency property.
    /// </summary>
    public class Case : DependencyObject {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", 
            typeof(object), 
            typeof(Case), 
            new PropertyMetadata());

        public object Value {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        // This is a plain CLR property.
        public object Selector { get; set; }
    }

    [ValueConversion(typeof(object), typeof(object))]
    public class SwitchConverter : DependencyObject, IValueConverter {

        public SwitchConverter() {
            // Set per instance so every converter owns its own list rather than sharing one
            // default object through the property metadata.
            this.Cases = new CaseCollection();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Every case needs a non-null Selector because Equals is called on it. Example: with
            // cases 1→"A" and 2→"B", input 2 returns "B" and input 3 returns DefaultValue; boxed 1
            // matches an int 1 but not the string "1".
            var desiredCase = Cases?.FirstOrDefault(r => r.Selector.Equals(value));
            if (desiredCase == null)
                return DefaultValue;
            return desiredCase.Value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }

        public CaseCollection Cases {
            get { return (CaseCollection)GetValue(CasesProperty); }
            set { SetValue(CasesProperty, value); }
        }

        /// <summary>
        /// Registered as ObservableCollection&lt;Case&gt; while the getter casts to CaseCollection,
        /// so any collection assigned here must be a CaseCollection for Cases to read back.
        /// </summary>
        public static readonly DependencyProperty CasesProperty =
            DependencyProperty.Register("Cases", typeof(ObservableCollection<Case>), typeof(SwitchConverter), new PropertyMetadata((PropertyChangedCallback)null));

        public class CaseCollection : ObservableCollection<Case> { }

        public object DefaultValue {
            get { return GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }

        public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(object), typeof(SwitchConverter), new PropertyMetadata(null));
    }
}
