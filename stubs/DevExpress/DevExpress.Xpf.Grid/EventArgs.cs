// Stand-in for DevExpress.Xpf.Grid: grid event arguments and handlers.
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Bars;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DevExpress.Xpf.Grid
{
    public delegate void ItemsSourceChangedEventHandler(object sender, ItemsSourceChangedEventArgs e);
    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);
    public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);
    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);
    public delegate void GridCellValidationEventHandler(object sender, GridCellValidationEventArgs e);
    public delegate void GridRowValidationEventHandler(object sender, GridRowValidationEventArgs e);
    public delegate void ShowingEditorEventHandler(object sender, ShowingEditorEventArgs e);
    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);
    public delegate void TreeListNodeAllowEventHandler(object sender, TreeListNodeAllowEventArgs e);
    public delegate void CopyingToClipboardEventHandler(object sender, CopyingToClipboardEventArgs e);
    public delegate void PastingFromClipboardEventHandler(object sender, PastingFromClipboardEventArgs e);

    public class ItemsSourceChangedEventArgs : EventArgs
    {
        public ItemsSourceChangedEventArgs(object oldItemsSource, object newItemsSource) { OldItemsSource = oldItemsSource; NewItemsSource = newItemsSource; }
        public object OldItemsSource { get; }
        public object NewItemsSource { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object oldItem, object newItem) { OldItem = oldItem; NewItem = newItem; }
        public object OldItem { get; }
        public object NewItem { get; }
    }

    public class CurrentItemChangedEventArgs : EventArgs
    {
        public CurrentItemChangedEventArgs(object oldItem, object newItem) { OldItem = oldItem; NewItem = newItem; }
        public object OldItem { get; }
        public object NewItem { get; }
    }

    public class GridSelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridControl source, GridColumn column, int listSourceRowIndex1, int listSourceRowIndex2, object value1, object value2, ColumnSortOrder sortOrder)
        {
            Source = source; Column = column; ListSourceRowIndex1 = listSourceRowIndex1; ListSourceRowIndex2 = listSourceRowIndex2;
            Value1 = value1; Value2 = value2; SortOrder = sortOrder;
        }
        public GridControl Source { get; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public ColumnSortOrder SortOrder { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }

    public class GridColumnDataEventArgs : EventArgs
    {
        public GridColumnDataEventArgs(GridControl source, GridColumn column, int listSourceRowIndex, bool isGetData, object value)
        {
            Source = source; Column = column; ListSourceRowIndex = listSourceRowIndex; IsGetData = isGetData; Value = value;
        }
        public GridControl Source { get; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Value { get; set; }
    }

    public class GridCellValidationEventArgs : RoutedEventArgs
    {
        public GridCellValidationEventArgs(object value, GridCellData cell, int rowHandle)
        {
            Value = value; Cell = cell; RowHandle = rowHandle; IsValid = true;
        }
        public object Value { get; }
        public GridCellData Cell { get; }
        public object Row => Cell?.Row;
        public ColumnBase Column => Cell?.Column;
        public int RowHandle { get; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
        public ErrorType ErrorType { get; set; }

        public void SetError(object errorContent)
        {
            IsValid = false;
            ErrorContent = errorContent;
            ErrorType = ErrorType.Critical;
        }
    }

    public class GridRowValidationEventArgs : RoutedEventArgs
    {
        public GridRowValidationEventArgs(object row, int rowHandle) { Row = row; RowHandle = rowHandle; IsValid = true; }
        public object Row { get; }
        public int RowHandle { get; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
    }

    public class ShowingEditorEventArgs : RoutedEventArgs
    {
        public ShowingEditorEventArgs(object row, int rowHandle, ColumnBase column) { Row = row; RowHandle = rowHandle; Column = column; }
        public object Row { get; }
        public int RowHandle { get; }
        public ColumnBase Column { get; }
        public bool Cancel { get; set; }
    }

    public class EditorEventArgs : RoutedEventArgs
    {
        public EditorEventArgs(DataViewBase view, int rowHandle, ColumnBase column, BaseEdit editor) { Source = view; RowHandle = rowHandle; Column = column; Editor = editor; }
        public int RowHandle { get; }
        public ColumnBase Column { get; }
        public BaseEdit Editor { get; }
        public object Value => Editor?.EditValue;
    }

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public RowDoubleClickEventArgs(GridViewHitInfoBase hitInfo, MouseButton changedButton) { HitInfo = hitInfo; ChangedButton = changedButton; }
        public GridViewHitInfoBase HitInfo { get; }
        public MouseButton ChangedButton { get; }
    }

    public class RowEventArgs : RoutedEventArgs
    {
        public RowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }

    public class InvalidRowExceptionEventArgs : RowEventArgs
    {
        public InvalidRowExceptionEventArgs(int rowHandle, object row, string errorText, Exception exception) : base(rowHandle, row)
        {
            ErrorText = errorText; Exception = exception;
        }
        public string ErrorText { get; set; }
        public Exception Exception { get; }
        public ExceptionMode ExceptionMode { get; set; }
    }

    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }

    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRowIndex, object row) { ListSourceRowIndex = listSourceRowIndex; Row = row; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public class RowAllowEventArgs : RowEventArgs
    {
        public RowAllowEventArgs(int rowHandle, object row) : base(rowHandle, row) { Allow = true; }
        public bool Allow { get; set; }
    }

    public class TreeListNodeAllowEventArgs : RowAllowEventArgs
    {
        public TreeListNodeAllowEventArgs(TreeListNode node) : base(node.RowHandle, node.Content) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class CopyingToClipboardEventArgs : RoutedEventArgs
    {
        public CopyingToClipboardEventArgs(int[] rowHandles) { RowHandles = rowHandles; }
        public int[] RowHandles { get; }
    }

    public class PastingFromClipboardEventArgs : RoutedEventArgs
    {
    }

    public class CanceledEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public enum GridMenuType { Column, TotalSummary, GroupPanel, RowCell, GroupSummary, Band }

    public class GridMenuEventArgs : RoutedEventArgs
    {
        public GridMenuEventArgs(GridMenuType menuType, IEnumerable<BarItemLink> items) { MenuType = menuType; Items = items; }
        public GridMenuType MenuType { get; }
        public IEnumerable<BarItemLink> Items { get; }
        public BarManagerActionCollection Customizations { get; } = new BarManagerActionCollection();
    }

    public class FilterPopupEventArgs : RoutedEventArgs
    {
        public FilterPopupEventArgs(ColumnBase column, ComboBoxEdit comboBoxEdit) { Column = column; ComboBoxEdit = comboBoxEdit; }
        public ColumnBase Column { get; }
        public ComboBoxEdit ComboBoxEdit { get; }
    }

    public class CustomFilterDisplayTextEventArgs : RoutedEventArgs
    {
        public CustomFilterDisplayTextEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
}
