using Melnotro.Controls.Wpf;
using System;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.TemplateManager.Converters
{
    /// <summary>
    /// Converts a template type to a revision visibility property.
    /// </summary>
    public class TemplateLocationToRevisionVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Visibility result = Visibility.Collapsed;

            TemplateLocation location;
            // Values that do not parse, and the Local and Server locations, all give Collapsed;
            // only Both shows the revision.
            if (Enum.TryParse(value?.ToString(), out location))
            {
                switch (location)
                {
                    case TemplateLocation.Local:
                        result = Visibility.Collapsed;
                        break;

                    case TemplateLocation.Server:
                        result = Visibility.Collapsed;
                        break;

                    case TemplateLocation.Both:
                        result = Visibility.Visible;
                        break;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Modifies the target data before passing it to the source object. This method is called only in TwoWay bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
