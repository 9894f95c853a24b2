/*
 * Keeps group rows out of the selection: after every selection change on the grid, each selected
 * handle that is a group row is unselected, so only data rows stay selected.
 */
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace LibraryMigrator.Server.Views.Behaviors.GridViewBehaviors
{
    internal class PreventSelectingGroupRowsBehavior : Behavior<GridTableView>
    {
        GridControl Grid => AssociatedObject.Grid;

        protected override void OnAttached()
        {
            base.OnAttached();
            Grid.SelectionChanged += Grid_SelectionChanged;
        }

        protected override void OnDetaching()
        {
            Grid.SelectionChanged -= Grid_SelectionChanged;
            base.OnDetaching();
        }

        void Grid_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            UnselectGroupRows();
        }

        void UnselectGroupRows()
        {
            // This runs on every change, so group rows picked up by select-all or a range
            // selection are removed as well.
            foreach (int rowHandle in Grid.GetSelectedRowHandles())
            {
                if (Grid.IsGroupRowHandle(rowHandle))
                    Grid.UnselectItem(rowHandle);
            }
        }
    }
}
