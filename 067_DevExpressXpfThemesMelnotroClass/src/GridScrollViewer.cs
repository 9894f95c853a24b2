/*
 * Suppresses mouse-wheel scrolling inside a grid in two cases: when the enclosing GridControl has
 * IgnoreMouseWheel set, or when an outer ScrollViewer shows a vertical scrollbar and focus is
 * outside the grid. OnApplyTemplate caches the grid, and OnMouseWheel reads it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Themes.Melnotro.Classes {
    public class GridScrollViewer : ScrollViewer {
        /// <summary>
        /// Attached flag, default false; OnMouseWheel reads it from the grid, not from this viewer.
        /// </summary>
        public static readonly DependencyProperty IgnoreMouseWheelProperty =
            DependencyProperty.RegisterAttached("IgnoreMouseWheel", typeof(bool), typeof(GridScrollViewer),
                new PropertyMetadata(false));

        static GridScrollViewer() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridScrollViewer),
                new FrameworkPropertyMetadata(typeof(GridScrollViewer)));
        }

        public static bool GetIgnoreMouseWheel(DependencyObject obj) {
            return (bool)obj.GetValue(IgnoreMouseWheelProperty);
        }

        public static void SetIgnoreMouseWheel(DependencyObject obj, bool value) {
            obj.SetValue(IgnoreMouseWheelProperty, value);
        }

        GridControl grid;
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Stays null if no GridControl ancestor exists.
            grid = LayoutHelper.FindParentObject<GridControl>(this);
        }
        /// <summary>
        /// Climbs the visual tree; at each level, any child of the parent that is a ScrollViewer
        /// with a visible vertical scrollbar counts. Reaching the root yields false.
        /// </summary>
        bool ParentHasScroll(DependencyObject obj) {
            var parent = System.Windows.Media.VisualTreeHelper.GetParent(obj);
            if (parent == null) return false;
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++) {
                var sv = System.Windows.Media.VisualTreeHelper.GetChild(parent, i) as ScrollViewer;
                if (sv != null && sv.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    return true;
            }
            return ParentHasScroll(parent);
        }
        protected override void OnMouseWheel(MouseWheelEventArgs e) {
            // Returning without calling base leaves the event unhandled, so it bubbles to outer
            // scrollers.
            if (GetIgnoreMouseWheel(grid))
                return;
            if (ParentHasScroll(VisualParent) && !grid.IsKeyboardFocusWithin)
                return;
            base.OnMouseWheel(e);
        }
    }
}
