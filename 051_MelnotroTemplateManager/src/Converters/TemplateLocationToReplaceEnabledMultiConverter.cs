using Melnotro.Controls.Wpf;
using System;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.TemplateManager.Converters
{
    /// <summary>
    /// Converts a template accept action controller's value to a replace enabled property.
    /// </summary>
    public class TemplateLocationToReplaceEnabledMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // WPF can call this before all the bindings have resolved, so with fewer than two
            // values the button stays disabled.
            if (values.Length < 2)
            {
                return false;
            }
            
            // To adapt to model view changes to locked directories
            if ((TemplateLocation)values[0] == TemplateLocation.Server || (bool)values[1])
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Modifies the target data before passing it to the source object. This method is called only in TwoWay bindings.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
