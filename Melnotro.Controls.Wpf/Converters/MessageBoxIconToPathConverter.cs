using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Melnotro.Controls.Wpf.Converters
{
    /// <summary>Turns a MessageBoxImage into the picture of that message icon.</summary>
    public class MessageBoxIconToPathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is MessageBoxImage image ? GetIcon(image) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static ImageSource GetIcon(MessageBoxImage image)
        {
            System.Drawing.Icon icon;
            switch (image)
            {
                case MessageBoxImage.Error: icon = System.Drawing.SystemIcons.Error; break;
                case MessageBoxImage.Warning: icon = System.Drawing.SystemIcons.Warning; break;
                case MessageBoxImage.Question: icon = System.Drawing.SystemIcons.Question; break;
                case MessageBoxImage.Information: icon = System.Drawing.SystemIcons.Information; break;
                default: return null;
            }
            try
            {
                return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Exception)
            {
                // No system icons where the platform has none: the dialog shows only its text.
                return null;
            }
        }
    }
}
