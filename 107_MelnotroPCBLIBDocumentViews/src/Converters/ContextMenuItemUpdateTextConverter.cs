/*
 * Builds the context-menu text for updating a PCB from a bound library component. The component's
 * pattern name is read through the PCB interface and placed into the formatted label. When no name
 * is available, the generic label is used instead.
 */
namespace Melnotro.PCBLIB.DocumentViews.Converters
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Data;

    using Melnotro.PCBLIB.DocumentViews.Models;
    using Melnotro.PCBLIB.DocumentViews.Properties;

    using RT_PCB;

    [ValueConversion(typeof(Component), typeof(string))]
    public class ContextMenuItemUpdateTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string pattern = string.Empty;
            // A value that is not an IPCB_LibComponent yields null here. A COM failure while
            // reading the pattern is swallowed. In both cases the menu shows the generic label
            // rather than breaking the binding.
            try
            {
                pattern = (value as IPCB_LibComponent)?.GetState_Pattern();
            }
            catch (COMException)
            {
            }

            if (string.IsNullOrEmpty(pattern))
            {
                return Resources.MenuItem_UpdatePCBWithSelected;
            }

            return string.Format(Resources.MenuItem_UpdatePCBWith, pattern);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
