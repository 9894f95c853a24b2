/*
 * Static wheel handlers turn Shift plus wheel into horizontal scrolling, one for the grid and one
 * for a ScrollViewer sender. Without Shift they return at once, leaving the event to normal
 * vertical scrolling. With Shift they find a ScrollViewer, step it left or right, and mark the
 * event handled.
 */
using System;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Melnotro.Controls.Wpf;
using System.Windows.Controls;
using ScrollViewer = System.Windows.Controls.ScrollViewer;

namespace Melnotro.LayerStackManager.UI.Behaviors
{
    public static class GridScrollBehavior
    {
        public static void GridMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                return;

            var grid = sender as Melnotro.Controls.Wpf.Grid;
            var hscroll = (ScrollViewer)grid.View?.ScrollContentPresenter?.TemplatedParent;

            if (hscroll != null)
            {
                ScrollHorizontally(hscroll, e.Delta);
            }

            // Set even when no viewer was found, so Shift plus wheel never falls through to
            // vertical scrolling.
            e.Handled = true;
        }

        public static void DxArrangerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                return;

            var arranger = sender as ScrollViewer;

            if (arranger != null)
            {
                ScrollHorizontally(arranger, e.Delta);
            }

            e.Handled = true;
        }

        private static void ScrollHorizontally(ScrollViewer viewer, int delta)
        {
            // A positive delta (wheel moved away from the user) scrolls left. A usual notch of
            // 120 makes the system's wheel line count of line steps.
            Action act = delta > 0 ? (Action)viewer.LineLeft : viewer.LineRight;

            // Integer division sets the step count. A delta of 240 with 3 wheel lines gives 240 *
            // 3 / 120 = 6 steps. A delta of 30 gives 90 / 120 = 0 steps.
            for (int i = 0; i < Math.Abs(delta) * System.Windows.SystemParameters.WheelScrollLines / Mouse.MouseWheelDeltaForOneLine; i++)
            {
                act();
            }
        }
    }
}
