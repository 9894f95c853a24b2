using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.Search.Common.View.Controls
{
    /// <summary>
    /// A panel of the search layout (categories, filters, details) that is shown or collapsed as a
    /// whole.
    /// </summary>
    public class ToggleContentControl : ContentControl
    {
        public static readonly DependencyProperty IsContentVisibleProperty =
            DependencyProperty.Register("IsContentVisible", typeof(bool), typeof(ToggleContentControl), new PropertyMetadata(true, OnIsContentVisibleChanged));

        public bool IsContentVisible
        {
            get { return (bool)GetValue(IsContentVisibleProperty); }
            set { SetValue(IsContentVisibleProperty, value); }
        }

        private static void OnIsContentVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ToggleContentControl)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
