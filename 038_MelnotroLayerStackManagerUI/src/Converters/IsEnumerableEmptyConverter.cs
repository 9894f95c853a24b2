using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.LayerStackManager.UI.Converters
{
    /// <summary>
    /// Returns true if the marked item (which is of type IEnumerable) does
    /// not result in any items at all (meaning it has zero count).
    /// </summary>
    public class IsEnumerableEmptyConverter : IValueConverter
    {
        /// <summary>
        /// Only the first element is fetched, so large or lazy sequences are not enumerated in
        /// full.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = value as IEnumerable;
            if (list == null)
            {
                // Null or non-enumerable values count as not empty.
                return false;
            }

            return !list.GetEnumerator().MoveNext();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
