/*
 * Turns a grid cell or an edit form cell into the display names of the enum values in its property
 * metadata, which can serve as a list editor's items source. The binding is one-way, because
 * ConvertBack leaves the source untouched.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Melnotro.ExtensibleLibraries.Wpf;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.EditForm;

namespace Melnotro.LayerStackManager.UI.Converters
{
    public class EnumValueToStringSourceConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PropertyMetadataEx metadataEx = null;
            if (value is EditGridCellData)
            {
                metadataEx = (value as EditGridCellData).GetPropertyMetadataFromGridCellData();
            }
            else if (value is EditFormCellData)
            {
                metadataEx = (value as EditFormCellData).GetPropertyMetadataFromEditFormCellData();
            }

            if (metadataEx != null)
            {
                return metadataEx.Metadata.EnumValues.Select(v => v.DisplayName.ToString());
            }

            // Reached for any other value type, or when the metadata lookup yields null;
            // UnsetValue makes WPF use the binding's fallback value.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        #endregion
    }
}
