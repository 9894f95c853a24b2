// Stand-in for DevExpress.Xpf.Grid (DevExpress.Xpf.Grid.EditForm): the inline edit form of a table view.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public class InlineFormClosedEventArgs : EventArgs
    {
        public InlineFormClosedEventArgs(bool success) { Success = success; }
        public bool Success { get; }
    }

}

namespace DevExpress.Xpf.Grid.EditForm
{
    public interface IEditFormManager
    {
        void OnInlineFormClosed(bool success);
    }

    public class EditFormCellData : DependencyObject
    {
        public string FieldName { get; set; }
        public object Value { get; set; }
        public EditFormRowData RowData { get; set; }
        public DataTemplate EditorTemplate { get; private set; }
    }

    public class EditFormRowData
    {
        /// <summary>The row data of the row being edited.</summary>
        public object Source { get; set; }
        public IList<EditFormCellData> EditFormCellData { get; } = new List<EditFormCellData>();
    }

    /// <summary>Builds the edit form data for the focused row: one cell per visible column with its current value.</summary>
    public class EditFormManager : IEditFormManager
    {
        public EditFormManager(ITableView view) { View = (DataViewBase)view; }

        protected DataViewBase View { get; }

        protected virtual EditFormRowData CreateEditFormData()
        {
            var data = new EditFormRowData
            {
                Source = new RowData { Row = View.DataControl?.GetRow(View.FocusedRowHandle), RowHandle = View.FocusedRowHandle, View = View }
            };
            foreach (var column in View.VisibleColumns)
                data.EditFormCellData.Add(new EditFormCellData
                {
                    FieldName = column.FieldName,
                    RowData = data,
                    Value = View.DataControl?.GetCellValue(View.FocusedRowHandle, column.FieldName)
                });
            return data;
        }

        public virtual void OnInlineFormClosed(bool success)
        {
            if (View is TableView tableView) tableView.HideEditForm();
        }
    }
}
