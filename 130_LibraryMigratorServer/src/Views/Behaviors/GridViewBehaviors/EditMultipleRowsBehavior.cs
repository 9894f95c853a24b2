/*
 * Lets one edit fill a whole selection: when a cell editor closes with a changed value, that value
 * is written into the same column of every other selected row. The view's begin and end
 * cells-change commands, if attached, open as the editor shows and close after the copy, so the
 * copied values fall inside the same change.
 */
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Linq;

namespace LibraryMigrator.Server.Views.Behaviors.GridViewBehaviors
{
    public class EditMultipleRowsBehavior : Behavior<GridTableView>
    {
        GridControl Grid => AssociatedObject.Grid;
        GridTableView View => AssociatedObject;

        protected override void OnAttached()
        {
            base.OnAttached();
            View.ShowingEditor += View_ShowingEditor;
            View.HiddenEditor += View_HiddenEditor;
        }

        protected override void OnDetaching()
        {
            View.HiddenEditor -= View_HiddenEditor;
            View.ShowingEditor -= View_ShowingEditor;
            base.OnDetaching();
        }

        void View_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            CellsHelper.GetBeginCellsChangeCommand(View)?.Execute(null);
        }

        private void View_HiddenEditor(object sender, EditorEventArgs e)
        {
            if (e.Editor.IsValueChanged)
                ChangeValueInOtherRows(e);
            CellsHelper.GetEndCellsChangeCommand(View)?.Execute(null);
        }

        void ChangeValueInOtherRows(EditorEventArgs e)
        {
            // The edited row is excluded. If it is the only selected row, there is nothing to
            // copy.
            var otherRowHandles = Grid.GetSelectedRowHandles().Where(rowHandle => rowHandle != e.RowHandle);
            if (!otherRowHandles.Any())
                return;

            // Batching the writes lets the grid refresh once. The finally block ends the batch
            // even if a value cannot be set.
            Grid.BeginDataUpdate();
            try
            {
                foreach (int rowHandle in otherRowHandles)
                    Grid.SetCellValue(rowHandle, e.Column, e.Value);
            }
            finally
            {
                Grid.EndDataUpdate();
            }
        }
    }
}
