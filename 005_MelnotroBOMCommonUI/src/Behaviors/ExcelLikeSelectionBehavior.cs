/*
 * Gives a DevExpress tree-list grid spreadsheet-style selection. A left click in a header or data
 * area outside any column selects everything, a click in the top fifth of a column header selects
 * that column, and a click on a row indent selects that row across the visible columns. The cursor
 * handler runs the same hit tests and shows DPI-dependent arrow cursors over the row-indent and
 * column zones. The behavior also handles Ctrl+A, F2, Shift+wheel horizontal scrolling and the
 * editor show mode, and clears the current item when the selection empties. Handlers are
 * subscribed on attach and removed in reverse order on detach.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.BOM.Common.UI.Utils;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Grid = Melnotro.Controls.Wpf.Grid;
using ScrollViewer = System.Windows.Controls.ScrollViewer;

namespace Melnotro.BOM.Common.UI.Behaviors
{
    public class ExcelLikeSelectionBehavior : Behavior<Grid>
    {
        /// <summary>
        /// Backing store for DeleteRowsCommand, defaulting to null.
        /// </summary>
        public static readonly DependencyProperty DeleteRowsCommandProperty =
            DependencyProperty.Register(nameof(DeleteRowsCommand), typeof(ICommand), typeof(ExcelLikeSelectionBehavior),
                new PropertyMetadata(null));


        /// <summary>
        /// Each cursor is built once for the type from embedded resource bytes, with a low- and a
        /// high-DPI variant; For(Grid) picks the variant for a given grid.
        /// </summary>
        private static DpiDepended<Cursor> ColumnSelectionCursor { get; } =
            new DpiDepended<Cursor>(
                LoadCursor(Properties.Resources.boldArrowVertLowDpi),
                LoadCursor(Properties.Resources.boldArrowVertHighDpi));
        private static DpiDepended<Cursor> RowSelectionCursor { get; } =
            new DpiDepended<Cursor>(
                LoadCursor(Properties.Resources.boldArrowToRightLowDpi),
                LoadCursor(Properties.Resources.boldArrowToRightHighDpi));

        public ICommand DeleteRowsCommand
        {
            get { return (ICommand)GetValue(DeleteRowsCommandProperty); }
            set {
                SetValue(DeleteRowsCommandProperty, value);
            }
        }

        private Grid Grid
        {
            get { return AssociatedObject; }
        }

        /// <summary>
        /// The cast requires the associated grid to use a TreeListView; any other view type throws
        /// InvalidCastException on first use.
        /// </summary>
        private TreeListView View
        {
            get { return (TreeListView)Grid.View; }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            Grid.PreviewMouseDown += Grid_PreviewMouseDown;
            Grid.PreviewKeyDown += Grid_OnKeyDown;
            Grid.PreviewMouseWheel += Grid_PreviewMouseWheel;
            Grid.QueryCursor += Grid_QueryCursor;
            Grid.SelectedItemChanged += Grid_SelectedItemChanged;
            Grid.Loaded += Grid_Loaded;
        }


        protected override void OnDetaching()
        {
            Grid.Loaded -= Grid_Loaded;
            Grid.SelectedItemChanged -= Grid_SelectedItemChanged;
            Grid.QueryCursor -= Grid_QueryCursor;
            Grid.PreviewMouseWheel -= Grid_PreviewMouseWheel;
            Grid.PreviewKeyDown -= Grid_OnKeyDown;
            Grid.PreviewMouseDown -= Grid_PreviewMouseDown;
            base.OnDetaching();
        }

        /// <summary>
        /// The stream is disposed as soon as the Cursor is constructed.
        /// </summary>
        private static Cursor LoadCursor(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return new Cursor(stream);
            }
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only left-button presses are handled; other buttons reach the grid unchanged.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            var hitInfo = View.CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hitInfo == null)
                return;

            // A header or data-area hit with no column means the press landed outside every
            // column, so the whole grid is selected.
            if ((hitInfo.HitTest == TreeListViewHitTest.ColumnButton ||
                hitInfo.HitTest == TreeListViewHitTest.DataArea) &&
                hitInfo.Column == null)
            {
                Grid.SelectAll();
                e.Handled = true;
                return;
            }

            // IsOverColumnSelectionArea hit-tests again and also requires the pointer to be in the
            // top fifth of a column header; holding Ctrl or Shift adds the column to the current
            // selection instead of replacing it.
            if (IsOverColumnSelectionArea(e))
            {
                var keepExistingSelection = Keyboard.Modifiers.HasFlag(ModifierKeys.Control) ||
                                            Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
                SelectColumn(hitInfo.Column, clearExistingSelection: !keepExistingSelection);
                e.Handled = true;
                return;
            }

            if (hitInfo.HitTest == TreeListViewHitTest.RowIndent)
            {
                SelectRow(hitInfo.RowHandle);
                e.Handled = true;
            }
        }

        private void SelectRow(int rowHandle)
        {
            // With no visible columns, First and Last would throw, so the row is left unselected.
            if (View.VisibleColumns.Count == 0)
            {
                return;
            }

            // The selection runs from the first to the last visible column, so with visible
            // columns A to F, cells A through F of that row are selected.
            View.SelectCells(
                rowHandle, View.VisibleColumns.First(),
                rowHandle, View.VisibleColumns.Last());
        }

        private void SelectColumn(ColumnBase column, bool clearExistingSelection)
        {
            // The using block pairs BeginSelection with EndSelection around the whole batch and
            // disposes the TryFinally even if a SelectCells call throws.
            using(new TryFinally(Grid.BeginSelection, Grid.EndSelection))
            {
                if (clearExistingSelection)
                {
                    Grid.UnselectAll();
                }
                Grid.CurrentColumn = column;
                // Every node the iterator yields gets a single-cell selection in the chosen
                // column.
                foreach (var node in new TreeListNodeIterator(View.Nodes, false))
                {
                    View.SelectCells(node, column, node, column);
                }
            }
        }

        private void Grid_OnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            // F2 opens the editor but is not marked handled, so the grid still receives the key.
            if (keyEventArgs.Key == Key.F2)
            {
                Grid.View.ShowEditor(false);
            }
            // Ctrl+A is marked handled during the preview phase, so normal key handling skips it.
            if (keyEventArgs.Key == Key.A && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                Grid.SelectAll();
                keyEventArgs.Handled = true;
            }
        }

        private void Grid_QueryCursor(object sender, QueryCursorEventArgs e)
        {
            var hitInfo = View.CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hitInfo == null)
                return;

            // The row-indent check and the column-zone check run independently, so if both
            // matched, the column cursor assigned second would win.
            if (hitInfo.HitTest == TreeListViewHitTest.RowIndent)
            {
                e.Cursor = RowSelectionCursor.For(Grid);
                e.Handled = true;
            }

            // Only non-fixed columns show the column-selection cursor.
            if (IsColumnSelectable(hitInfo.Column) && IsOverColumnSelectionArea(e))
            {
                e.Cursor = ColumnSelectionCursor.For(Grid);
                e.Handled = true;
            }
        }

        private void Grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                // The cast requires the scroll presenter's templated parent to be a ScrollViewer.
                // Subtracting Delta moves the view right as the wheel turns toward the user; a
                // Delta of -120 raises the offset by 120.
                var scrollViewer = (ScrollViewer) View.ScrollContentPresenter.TemplatedParent;
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - e.Delta);
                e.Handled = true;
            }
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // The mode is applied each time the grid raises Loaded.
            Grid.View.EditorShowMode = EditorShowMode.MouseUp;
        }

        private void Grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // When the selection becomes empty, the current item is cleared as well, so no row
            // stays current without being selected.
            if (Grid.SelectedItem == null)
                Grid.CurrentItem = null;
        }

        private bool IsColumnSelectable(BaseColumn column)
        {
            if (column == null)
                return false;
            // Pinned columns, meaning any Fixed value other than None, are excluded.
            return column.Fixed == FixedStyle.None;
        }

        private bool IsOverColumnSelectionArea(MouseEventArgs e)
        {
            var hitInfo = View.CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hitInfo == null)
                return false;

            if (hitInfo.HitTest != TreeListViewHitTest.ColumnHeader)
            {
                return false;
            }

            // Walks the visual ancestors of the element under the pointer to find the enclosing
            // header, so the position can be measured in that header's coordinates.
            var columnHeader = (e.OriginalSource as DependencyObject)?
                .VisualParents(false)
                .OfType<GridColumnHeader>()
                .FirstOrDefault();

            if (columnHeader != null)
            {
                var mousePos = e.GetPosition(columnHeader);
                // For a header 30 pixels tall, Y must lie strictly between -6 and 6. Math.Abs
                // therefore also admits points up to 6 pixels above the header's top edge.
                return Math.Abs(mousePos.Y) < columnHeader.ActualHeight / 5;
            }

            return false;
        }
    }
}
