/*
 * Converts between a stored transparency fraction plus a mixed flag and a whole percentage for
 * display and editing.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Converters
{
    public class TransparencyValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The fallback result is the integer 0, while a normal result is a rounded double.
            if (values.Length < 2)
            {
                return 0;
            }

            if (!(values[0] is float) || !(values[1] is bool))
            {
                return 0;
            }

            var transparency = (float) values[0];
            var isMixed = (bool) values[1];
            // Example: 0.456 becomes 45.6, rounded to 46; a midpoint such as 12.5 rounds to the
            // even 12.
            return isMixed ? (object) 0 : Math.Round(transparency*100, 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            var strValue = value as string;

            if (strValue == null)
                throw new FormatException("The input value is invalid");

            // Case-insensitive "mixed" writes 0 back to the first source and leaves the second
            // unchanged.
            if (strValue.ToLower() == "mixed")
                return new object[] {0, Binding.DoNothing};
            
            int layerValue;
            if (int.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out layerValue))
            {
                try
                {
                    // Only whole numbers 0 to 100 are accepted: "45" becomes 0.45; anything else,
                    // including "150", ends in FormatException.
                    if (layerValue >= 0 && layerValue <= 100)
                        return new object[] {System.Convert.ToSingle(layerValue/100f), Binding.DoNothing};    
                }
                catch
                {
                    throw new FormatException("The input value is invalid");
                }
            }

            throw new FormatException("The input value is invalid");
        }
    }
}
