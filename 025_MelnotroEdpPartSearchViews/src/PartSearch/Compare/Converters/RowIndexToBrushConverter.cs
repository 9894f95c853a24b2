/*
 * Multi-value converter that gives alternating row shading in the comparison table: it finds the
 * parameter's index in the collection and returns a dark gray brush for even rows and null for odd
 * ones.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Compare.Converters
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;
    using ViewModels;

    public class RowIndexToBrushConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var collection = values[0] as ObservableCollection<ParameterViewModel>;
            var item = values[1] as ParameterViewModel;
            if (collection == null || item == null)
            {
                return null;
            }
            var index = collection.IndexOf(item);
            // Indexes 0 and 2 get the brush, while 1 and 3 get null; an item missing from the
            // collection has index -1, whose remainder is -1, so it also gets null.
            if (index % 2 != 0)
            {
                return null;
            }

            return new SolidColorBrush(System.Windows.Media.Color.FromRgb(50, 50, 50));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
