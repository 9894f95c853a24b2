/*
 * Records which grid column a right mouse press landed on and exposes it through LastTargetColumn.
 * The press is hit-tested against a TreeListView or a TableView; a row or column-header hit yields
 * that column, and any other hit yields null. Each assignment raises a property change. If a
 * handler is subscribed to NeedsConvertColumn, it can map the column to any value, which is then
 * exposed as LastTargetColumnConverted with its own change notification.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace Melnotro.BOM.Common.UI.Behaviors
{
    /// <summary>
    /// The handler reads Original and sets Converted; if the handler never sets Converted, it stays
    /// null and that null is published.
    /// </summary>
    public class ConvertGridColumnEventArgs : EventArgs
    {
        public GridColumn Original { get; }
        public object Converted { get; set; }

        public ConvertGridColumnEventArgs(GridColumn original)
        {
            Original = original;
        }
    }

    public class GridRightMouseClickColumnTrackingBehavior : Behavior<GridControl>
    {
        private GridColumn lastTargetColumn;

        public GridControl Grid => AssociatedObject;

        public GridColumn LastTargetColumn
        {
            get { return lastTargetColumn; }
            // Notifications fire on every assignment, even when the column is unchanged.
            private set
            {
                lastTargetColumn = value;
                RaisePropertyChanged(nameof(LastTargetColumn));
                // Without a subscriber, LastTargetColumnConverted keeps its previous value and no
                // notification is raised for it.
                if (NeedsConvertColumn != null)
                {
                    var eventArgs = new ConvertGridColumnEventArgs(lastTargetColumn);
                    NeedsConvertColumn(this, eventArgs);
                    LastTargetColumnConverted = eventArgs.Converted;
                    RaisePropertyChanged(nameof(LastTargetColumnConverted));
                }
            }
        }

        public object LastTargetColumnConverted { get; private set; }

        public event EventHandler<ConvertGridColumnEventArgs> NeedsConvertColumn;

        protected override void OnAttached()
        {
            base.OnAttached();
            Grid.PreviewMouseRightButtonDown += GridOnPreviewMouseRightButtonDown;
        }

        protected override void OnDetaching()
        {
            Grid.PreviewMouseRightButtonDown -= GridOnPreviewMouseRightButtonDown;
            base.OnDetaching();
        }

        private void GridOnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts as null, so a press on any other area clears the tracked column instead of
            // keeping the previous one.
            GridColumn lastTargetColumn = null;
            TreeListView treeListView = Grid.View as TreeListView;

            if (treeListView != null)
            {
                var hitInfo = treeListView.CalcHitInfo(e.OriginalSource as System.Windows.DependencyObject);

                var hitTest = hitInfo.HitTest;
                switch (hitTest)
                {
                    case TreeListViewHitTest.Row:
                    case TreeListViewHitTest.ColumnHeader:
                        // The grid's columns must be GridColumn instances, since this cast throws
                        // for any other column type.
                        lastTargetColumn = (GridColumn)hitInfo.Column;
                        break;
                }

                LastTargetColumn = lastTargetColumn;
                return;
            }

            // Reached only when the view is not a TreeListView. If it is not a TableView either,
            // the press leaves LastTargetColumn untouched.
            TableView tableView = Grid.View as TableView;
            if (tableView != null)
            {

                TableViewHitInfo hitInfo = tableView.CalcHitInfo(e.OriginalSource as System.Windows.DependencyObject);

                var hitTest = hitInfo.HitTest;
                switch (hitTest)
                {
                    case TableViewHitTest.Row:
                    case TableViewHitTest.ColumnHeader:
                        lastTargetColumn = hitInfo.Column;
                        break;
                }


                LastTargetColumn = lastTargetColumn;
                return;
            }
        }
    }
}
