using Melnotro.Edp.Classes;
using EDP_Utilities;
using RT_Workspace;
using System;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.TemplateManager.Converters
{
    /// <summary>
    /// Converts a template source type to a string.
    /// </summary>
    public class TemplateSourceToStringConverter : IValueConverter
    {
        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string resultString = string.Empty;

            TTemplateSource templateSource;
            if (Enum.TryParse(value?.ToString(), out templateSource))
            {
                switch (templateSource)
                {
                    // Values that are not listed, or that do not parse, give an empty string.
                    case TTemplateSource.TS_ServerAndLocal:
                        resultString = "Server & Local";
                        break;
                    case TTemplateSource.TS_Local:
                        resultString = "Local";
                        break;
                    case TTemplateSource.TS_Server:
                        resultString = "Server only";
                        break;
                }
            }

            return resultString;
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
