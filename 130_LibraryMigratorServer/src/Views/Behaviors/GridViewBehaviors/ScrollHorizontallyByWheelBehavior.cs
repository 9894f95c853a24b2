/*
 * Turns Shift plus the mouse wheel into horizontal scrolling of the grid. Without Shift, the wheel
 * event passes through untouched.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LibraryMigrator.Server.Views.Behaviors.GridViewBehaviors
{
    public class ScrollHorizontallyByWheelBehavior : Behavior<DataViewBase>
    {
        DataControlBase Grid => AssociatedObject.DataControl;
        DataViewBase View => AssociatedObject;

        protected override void OnAttached()
        {
            base.OnAttached();
            Grid.PreviewMouseWheel += Grid_PreviewMouseWheel;
        }

        protected override void OnDetaching()
        {
            Grid.PreviewMouseWheel -= Grid_PreviewMouseWheel;
            base.OnDetaching();
        }

        void Grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                ScrollHorizontallyBy(e.Delta);
                // Marking the preview event handled keeps the grid from also scrolling vertically.
                e.Handled = true;
            }
        }

        void ScrollHorizontallyBy(int delta)
        {
            var scrollViewer = (ScrollViewer)View.ScrollContentPresenter.TemplatedParent;
            // Subtracting delta scrolls left on wheel-up: a delta of 120 at offset 300 moves to
            // 180. The scroll content presenter's templated parent must be a ScrollViewer, or the
            // cast throws.
            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - delta);
        }
    }
}
