/*
 * Returns each value unchanged in both directions and ignores the target type, parameter and
 * culture, so a binding behaves as if it had no converter while still passing through these two
 * methods, which can be stepped into.
 */
using System;
using System.Windows.Data;
using Melnotro.Edp.Search.Common.View;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    public class DebugConverter : IValueConverter
    {
        public object Convert(object value,
                              Type targetType,
                              object parameter,
                              System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value,
                                  Type targetType,
                                  object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
