/*
 * Mouse wheel handlers that stop a grid or list view from keeping the wheel, so an enclosing
 * scrollable container scrolls instead. When the pointer is over a selected row or item, the event
 * is left to the control. Otherwise a new wheel event with the same device, timestamp and delta is
 * raised on the control's visual parent, and the original is marked handled. Senders of any other
 * type are ignored.
 */
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public static class ViewHelper
    {
        public static void ScrollGridHost(object sender, MouseWheelEventArgs e)
        {
            var grid = sender as Controls.Wpf.Grid;
            if (grid != null)
            {   // for grid
                // Hit-tests at the pointer position. If the hit element's data context is not grid
                // cell data, the selection check is skipped and the wheel is forwarded.
                var hitTestResult = VisualTreeHelper.HitTest(grid, e.GetPosition(grid));
                var element = hitTestResult?.VisualHit as System.Windows.FrameworkElement;
                var cellData = element?.DataContext as DevExpress.Xpf.Grid.GridCellData;
                if (cellData != null)
                {
                    // Compares the row under the pointer with the row object of every selected row
                    // handle.
                    var selectedRow = grid.GetSelectedRowHandles();
                    if (selectedRow.Select(i => grid.GetRow(i)).Any(model => cellData.RowData.Row == model))
                    {
                        // do NOT dispatch the scroll action to parent control
                        return;
                    }
                }

                // If the visual parent is not a UIElement, nothing is forwarded, and the original
                // event keeps routing normally.
                var parent = VisualTreeHelper.GetParent(grid) as System.Windows.UIElement;
                if (parent != null)
                {
                    // use the new wheel event to re-dispatch the root of the mouse wheel event.
                    var newWheelEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                    {
                        RoutedEvent = System.Windows.UIElement.MouseWheelEvent
                    };

                    parent.RaiseEvent(newWheelEvent);
                    e.Handled = true;
                }
            }
        }

        public static void ScrollListViewHost(object sender, MouseWheelEventArgs e)
        {
            var listView = sender as Controls.Wpf.ListView;
            if (listView != null)
            {
                var hitTestResult = VisualTreeHelper.HitTest(listView, e.GetPosition(listView));
                var element = hitTestResult?.VisualHit as System.Windows.FrameworkElement;
                // Selection is matched by the data context of the element under the pointer.
                if (element?.DataContext != null && listView.SelectedItems.Contains(element.DataContext))
                {
                    return;
                }

                var parent = VisualTreeHelper.GetParent(listView) as System.Windows.UIElement;
                if (parent != null)
                {
                    // use the new wheel event to re-dispatch the root of the mouse wheel event.
                    var newWheelEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                    {
                        RoutedEvent = System.Windows.UIElement.MouseWheelEvent
                    };
                    parent.RaiseEvent(newWheelEvent);
                    e.Handled = true;
                }
            }
        }
    }
}
