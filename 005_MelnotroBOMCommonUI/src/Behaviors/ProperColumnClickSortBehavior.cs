/*
 * Shift plus a left click on a column header toggles that column's existing sort direction. It
 * acts when the column already has an entry in the grid's SortInfo, and it changes that entry in
 * place instead of letting the grid handle the click. The handler is subscribed to
 * PreviewMouseDown in OnAttached and removed in OnDetaching. Other clicks, and clicks on columns
 * that are not sorted, pass through untouched.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace Melnotro.BOM.Common.UI.Behaviors
{
    public class ProperColumnClickSortBehavior: Behavior<GridControl>
    {
        private GridControl Grid
        {
            get { return AssociatedObject; }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseDown += AssociatedObject_PreviewMouseDown;
        }

        void AssociatedObject_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left
                && e.ButtonState == MouseButtonState.Pressed
                && Keyboard.IsKeyDown(Key.LeftShift))
            {
                // The view is cast to TreeListView so the element under the cursor can be resolved
                // from the event's original source.
                var hintInfo = (Grid.View as TreeListView).CalcHitInfo(e.OriginalSource as DependencyObject);

                if (hintInfo.InColumnHeader)
                {
                    // FindIndex yields -1 when the clicked column is not part of the current sort,
                    // so nothing changes.
                    var index = Grid.SortInfo.FindIndex(entry => entry.FieldName == hintInfo.Column.FieldName);
                    
                    if (index >= 0)
                    {
                        Grid.SortInfo[index].SortOrder = Reversed(Grid.SortInfo[index].SortOrder);
                        // Marking the preview event handled keeps the grid's default header-click
                        // sorting from also running.
                        e.Handled = true;
                    }
                }
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseDown -= AssociatedObject_PreviewMouseDown;
            base.OnDetaching();
        }

        private ListSortDirection Reversed(ListSortDirection direction)
        {
            switch (direction)
            {
                case ListSortDirection.Ascending:
                    return ListSortDirection.Descending;
                case ListSortDirection.Descending:
                    return ListSortDirection.Ascending;
                default:
                    // Only the two defined directions are mapped, and any other value throws.
                    throw new ArgumentException();
            }
        }
    }
}
