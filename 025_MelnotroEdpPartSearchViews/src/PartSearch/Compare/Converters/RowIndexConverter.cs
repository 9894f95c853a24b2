/*
 * Multi-value converter that returns the zero-based position of a parameter (values[1]) within the
 * parameter collection (values[0]), or null when either input has the wrong type; it does not
 * convert back.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Compare.Converters
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Data;
    using ViewModels;

    public class RowIndexConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var collection = values[0] as ObservableCollection<ParameterViewModel>;
            var item = values[1] as ParameterViewModel;
            if (collection == null || item == null)
            {
                return null;
            }
            // IndexOf gives -1 when the item is not in the collection.
            return collection.IndexOf(item);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
