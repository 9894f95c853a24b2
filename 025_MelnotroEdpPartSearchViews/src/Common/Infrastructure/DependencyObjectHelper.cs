/*
 * Declares an attached property named DataContext for any element. It is registered with plain
 * PropertyMetadata and a null default, so unlike FrameworkElement.DataContext it does not flow
 * down to child elements.
 */
using System.Windows;

namespace Melnotro.Edp.PartSearch.Views.Common.Infrastructure
{
    public class DependencyObjectHelper
    {
        public static readonly DependencyProperty DataContextProperty =
            DependencyProperty.RegisterAttached(
                "DataContext",
                typeof (object),
                typeof (DependencyObjectHelper),
                new PropertyMetadata(null));

        public static object GetDataContext(DependencyObject obj)
        {
            return obj.GetValue(DataContextProperty);
        }

        public static void SetDataContext(DependencyObject obj, object value)
        {
            obj.SetValue(DataContextProperty, value);
        }
    }
}
