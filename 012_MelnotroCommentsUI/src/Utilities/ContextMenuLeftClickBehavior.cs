/*
 * Attached behavior that opens an element's context menu on a left click as well as a right click.
 * Setting IsLeftClickEnabled to true subscribes OnMouseLeftButtonUp to Click for buttons or to
 * MouseLeftButtonUp for other elements. Setting it back to false removes that handler. The handler
 * then configures the element's ContextMenu and opens it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Melnotro.Comments.UI.Utilities
{
    public static class ContextMenuLeftClickBehavior
    {
        public static readonly DependencyProperty IsLeftClickEnabledProperty =
            DependencyProperty.RegisterAttached("IsLeftClickEnabled", typeof(bool),
                typeof(ContextMenuLeftClickBehavior), new UIPropertyMetadata(false, OnIsLeftClickEnabledChanged));

        public static bool GetIsLeftClickEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsLeftClickEnabledProperty);
        }

        public static void SetIsLeftClickEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsLeftClickEnabledProperty, value);
        }

        private static void OnIsLeftClickEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var uie = sender as UIElement;

            if (uie == null)
                return;

            // The callback runs only when the value changes, so enabling twice does not subscribe
            // twice. Buttons use Click because ButtonBase handles the mouse-up itself.
            if (e.NewValue is bool && (bool)e.NewValue)
                if (uie is ButtonBase)
                    (uie as ButtonBase).Click += OnMouseLeftButtonUp;
                else
                    uie.MouseLeftButtonUp += OnMouseLeftButtonUp;
            else
            if (uie is ButtonBase)
                (uie as ButtonBase).Click -= OnMouseLeftButtonUp;
            else
                uie.MouseLeftButtonUp -= OnMouseLeftButtonUp;
        }

        private static void OnMouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe?.ContextMenu == null) return;

            // A ContextMenu is outside the element's visual tree and does not inherit DataContext.
            // A binding with no Path makes the menu's DataContext the element's current
            // DataContext object. A menu that already has a DataContext keeps it.
            if (fe.ContextMenu.DataContext == null)
            {
                fe.ContextMenu.SetBinding(FrameworkElement.DataContextProperty, new Binding
                {
                    Source = fe.DataContext,
                });
            }

            fe.ContextMenu.PlacementTarget = fe;
            fe.ContextMenu.Tag = fe.Tag;
            fe.ContextMenu.HorizontalOffset = ContextMenuService.GetHorizontalOffset(fe);
            fe.ContextMenu.VerticalOffset = ContextMenuService.GetVerticalOffset(fe);
            fe.ContextMenu.Placement = ContextMenuService.GetPlacement(fe);
            fe.ContextMenu.IsOpen = true;
        }
    }
}
