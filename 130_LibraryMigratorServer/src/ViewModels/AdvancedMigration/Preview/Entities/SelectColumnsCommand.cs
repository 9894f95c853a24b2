/*
 * Opens the column-selection dialog on copies of the grid's columns and then writes the visible
 * positions chosen there back onto the original column view models. The copies leave out the
 * exclusion column, so that column cannot be hidden or moved through the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.ColumnSettings;
using Melnotro.Controls.Wpf.Extensions;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities.Columns;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
    internal class SelectColumnsCommand : ICommand
    {
        private readonly ICollection<ColumnViewModel> columns;

        public SelectColumnsCommand(ICollection<ColumnViewModel> columns)
        {
            this.columns = columns;
        }

        public event System.EventHandler CanExecuteChanged
        {
            // No handlers are stored because CanExecute always returns true and the event is never
            // raised.
            add {}
            remove {}
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            SelectColumns();
        }

        private void SelectColumns()
        {
            List<ColumnVisibilityViewModel> dialogColumns = ConvertToDialogColumns();

            Melnotro.Controls.Wpf.SelectColumns.ShowDialog(dialogColumns, true, null);

            UpdateFromDialogColumns(dialogColumns);
        }

        private List<ColumnVisibilityViewModel> ConvertToDialogColumns()
        {
            // The copies carry field name, header and index, so the dialog edits them without
            // touching the grid columns until the update step.
            return columns.Where(col => col.FieldName != "IsEntityExcluded").Select(col => new ColumnVisibilityViewModel
                                                       {
                                                           FieldName = col.FieldName,
                                                           Header = col.Header,
                                                           VisibleIndex = col.VisibleIndex
                                                       }).ToList();
        }

        private void UpdateFromDialogColumns(List<ColumnVisibilityViewModel> dialogColumns)
        {
            foreach (var displayColumn in dialogColumns.OrderBy(col => col.VisibleIndex))
            {
                // Each copy is matched back to its column by field name, and First throws if no
                // column has that field name.
                columns.First(col => col.FieldName == displayColumn.FieldName).VisibleIndex = displayColumn.VisibleIndex;
            }
        }
    }
}
