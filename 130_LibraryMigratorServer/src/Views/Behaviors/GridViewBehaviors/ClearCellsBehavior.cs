/*
 * Clears the selected cells of a DevExpress grid table view when Delete is pressed outside an
 * active editor, setting each editable cell to a default for its field type. The behavior hooks
 * the view's PreviewKeyDown on attach and unhooks it on detach, and the key handler hands off to
 * ClearSelectedCells.
 */
using System;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using GridControl = DevExpress.Xpf.Grid.GridControl;

namespace LibraryMigrator.Server.Views.Behaviors.GridViewBehaviors
{
    public class ClearCellsBehavior : Behavior<GridTableView>
    {
        GridControl Grid { get { return AssociatedObject.Grid; } }
        GridTableView View { get { return AssociatedObject; } }

        protected override void OnAttached()
        {
            base.OnAttached();
            View.PreviewKeyDown += Grid_OnPreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= Grid_OnPreviewKeyDown;
            base.OnDetaching();
        }

        void Grid_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // With an editor open, Delete belongs to the editor's text, so the key passes
                // through unhandled.
                if (View.ActiveEditor != null)
                    return;

                ClearSelectedCells();
                // Marking the key handled keeps the grid from also processing this Delete.
                e.Handled = true;
            }
        }

        public void ClearSelectedCells()
        {
            if (!View.AllowEditing)
                return;

            CellsHelper.GetBeginCellsChangeCommand(View)?.Execute(null);

            // Data updates are batched so the grid refreshes once after all cells are written.
            Grid.BeginDataUpdate();
            try
            {
                foreach (GridCell cell in View.GetSelectedCells())
                {
                    Grid.GetRow(cell.RowHandle);
                    GridColumn col = cell.Column;
                    // Cells in read-only or non-editable columns keep their values.
                    if (col.ReadOnly || col.AllowEditing == DevExpress.Utils.DefaultBoolean.False)
                        continue;
                    try
                    {
                        Grid.SetCellValue(cell.RowHandle, col, GetDefault(col.FieldType));
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // Running in finally closes the batch and the change command even if enumeration
                // throws.
                Grid.EndDataUpdate();
                CellsHelper.GetEndCellsChangeCommand(View)?.Execute(null);
            }
        }

        /// <summary>
        /// Strings become empty and value types their zeroed instance (int gives 0, bool gives
        /// false); other reference types, and Nullable types via Activator, give null.
        /// </summary>
        object GetDefault(Type type)
        {
            if (type == typeof(string))
                return string.Empty;
            if (type.IsValueType)
                return Activator.CreateInstance(type);
            return null;
        }
    }
}
