// Stand-in for DevExpress.Xpf.Grid: data controls. A plain control: row handles are positions in ItemsSource (no sorting, grouping or filtering of its own).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Xpf.Data;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataControlBase : Control
    {
        public const int InvalidRowHandle = int.MinValue;

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register("CurrentItem", typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).OnCurrentItemChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).OnSelectedItemChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(IList), typeof(DataControlBase));
        public static readonly DependencyProperty CurrentColumnProperty = DependencyProperty.Register("CurrentColumn", typeof(ColumnBase), typeof(DataControlBase));

        private int updateLocks;

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public IList SelectedItems { get => (IList)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        public ColumnBase CurrentColumn { get => (ColumnBase)GetValue(CurrentColumnProperty); set => SetValue(CurrentColumnProperty, value); }
        public ClipboardCopyMode ClipboardCopyMode { get; set; } = ClipboardCopyMode.Default;

        public event ItemsSourceChangedEventHandler ItemsSourceChanged;
        public event SelectedItemChangedEventHandler SelectedItemChanged;
        public event CurrentItemChangedEventHandler CurrentItemChanged;
        public event GridSelectionChangedEventHandler SelectionChanged;
        public event CopyingToClipboardEventHandler CopyingToClipboard;
        public event PastingFromClipboardEventHandler PastingFromClipboard;

        /// <summary>The rows the control shows: the items of ItemsSource in their order.</summary>
        protected internal IList Rows
            => ItemsSource as IList ?? (ItemsSource as IListSource)?.GetList() ?? (ItemsSource as IEnumerable)?.Cast<object>().ToList() ?? (IList)new object[0];

        internal abstract DataViewBase DataView { get; }

        public int VisibleRowCount => Rows.Count;

        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count;

        public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? Rows[rowHandle] : null;

        public object GetRowByListIndex(int listSourceRowIndex) => GetRow(listSourceRowIndex);

        public int GetRowHandleByListIndex(int listIndex) => IsValidRowHandle(listIndex) ? listIndex : InvalidRowHandle;

        public int GetRowHandleByVisibleIndex(int visibleIndex) => GetRowHandleByListIndex(visibleIndex);

        public int GetRowVisibleIndexByHandle(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;

        public int FindRow(object value) => Rows.IndexOf(value) is int i && i >= 0 ? i : InvalidRowHandle;

        public object GetFocusedRow() => DataView == null ? null : GetRow(DataView.FocusedRowHandle);

        public object GetFocusedValue() => DataView == null ? null : GetCellValue(DataView.FocusedRowHandle, CurrentColumn?.FieldName);

        public int[] GetSelectedRowHandles()
            => (SelectedItems?.Cast<object>() ?? (SelectedItem != null ? new[] { SelectedItem } : new object[0]))
               .Select(FindRow).Where(IsValidRowHandle).ToArray();

        public void SelectItem(int rowHandle)
        {
            object row = GetRow(rowHandle);
            if (row == null) return;
            if (SelectedItems != null && !SelectedItems.Contains(row)) SelectedItems.Add(row);
            RaiseSelectionChanged();
        }

        public void UnselectItem(int rowHandle)
        {
            object row = GetRow(rowHandle);
            if (row == null) return;
            SelectedItems?.Remove(row);
            RaiseSelectionChanged();
        }

        public void UnselectAll()
        {
            SelectedItems?.Clear();
            (DataView as TableView)?.ClearSelectedCells();
            RaiseSelectionChanged();
        }

        public void SelectAll()
        {
            if (SelectedItems != null)
                foreach (object row in Rows)
                    if (!SelectedItems.Contains(row)) SelectedItems.Add(row);
            RaiseSelectionChanged();
        }

        public void BeginSelection() => updateLocks++;

        public void EndSelection()
        {
            if (--updateLocks == 0) RaiseSelectionChanged();
        }

        public void BeginDataUpdate() => updateLocks++;

        public void EndDataUpdate()
        {
            if (--updateLocks == 0) RefreshData();
        }

        public void RefreshData()
        {
            if (ItemsSource != null) CollectionViewSource.GetDefaultView(ItemsSource)?.Refresh();
        }

        public object GetCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            return row == null || string.IsNullOrEmpty(fieldName) ? null : TypeDescriptor.GetProperties(row).Find(fieldName, false)?.GetValue(row);
        }

        public void SetCellValue(int rowHandle, ColumnBase column, object value) => SetCellValue(rowHandle, column.FieldName, value);

        public void SetCellValue(int rowHandle, string fieldName, object value)
        {
            object row = GetRow(rowHandle);
            var property = row == null || string.IsNullOrEmpty(fieldName) ? null : TypeDescriptor.GetProperties(row).Find(fieldName, false);
            if (property == null || property.IsReadOnly) return;
            if (value != null && !property.PropertyType.IsInstanceOfType(value) && property.Converter.CanConvertFrom(value.GetType()))
                value = property.Converter.ConvertFrom(value);
            property.SetValue(row, value);
        }

        /// <summary>Copies the selected rows to the clipboard as tab-separated text of the visible columns.</summary>
        public void CopyToClipboard()
        {
            var handles = GetSelectedRowHandles();
            if (handles.Length == 0 && DataView != null && IsValidRowHandle(DataView.FocusedRowHandle)) handles = new[] { DataView.FocusedRowHandle };
            var args = new CopyingToClipboardEventArgs(handles);
            CopyingToClipboard?.Invoke(this, args);
            if (args.Handled || ClipboardCopyMode == ClipboardCopyMode.None) return;
            var columns = DataView?.VisibleColumns ?? new ColumnBase[0];
            var text = new StringBuilder();
            if (ClipboardCopyMode == ClipboardCopyMode.IncludeHeader)
                text.AppendLine(string.Join("\t", columns.Select(c => Convert.ToString(c.Header))));
            foreach (int handle in handles)
                text.AppendLine(string.Join("\t", columns.Select(c => Convert.ToString(GetCellValue(handle, c.FieldName)))));
            Clipboard.SetText(text.ToString());
        }

        protected void RaiseSelectionChanged()
        {
            if (updateLocks == 0) SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
        }

        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
            => ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs(oldValue, newValue));

        protected virtual void OnCurrentItemChanged(object oldValue, object newValue)
            => CurrentItemChanged?.Invoke(this, new CurrentItemChangedEventArgs(oldValue, newValue));

        protected virtual void OnSelectedItemChanged(object oldValue, object newValue)
            => SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(oldValue, newValue));
    }

    public class GridControl : DataControlBase, IDataProviderOwner
    {
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(DataViewBase), typeof(GridControl),
            new PropertyMetadata(null, (d, e) => ((GridControl)d).OnViewChanged((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));

        private readonly HashSet<int> expandedGroupRows = new HashSet<int>();
        private readonly HashSet<int> expandedMasterRows = new HashSet<int>();
        private DataProviderBase dataProvider;

        public GridControl()
        {
            Columns.CollectionChanged += (s, e) => OnColumnsChanged(e.NewItems);
            Bands.CollectionChanged += (s, e) =>
            {
                foreach (GridControlBand band in e.NewItems ?? new GridControlBand[0])
                    band.Columns.CollectionChanged += (bs, be) => OnColumnsChanged(be.NewItems);
                OnColumnsChanged(e.NewItems?.Cast<GridControlBand>().SelectMany(b => b.Columns).ToList());
            };
        }

        public DataViewBase View { get => (DataViewBase)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public ObservableCollection<GridControlBand> Bands { get; } = new ObservableCollection<GridControlBand>();
        public ObservableCollection<GridSortInfo> SortInfo { get; } = new ObservableCollection<GridSortInfo>();
        public DetailDescriptorBase DetailDescriptor { get; set; }

        /// <summary>Provides the data rows and their column descriptions.</summary>
        public DataProviderBase DataController => dataProvider ?? (dataProvider = CreateDataProvider());

        internal override DataViewBase DataView => View;

        internal IEnumerable<GridColumn> AllColumns => Columns.Concat(Bands.SelectMany(b => b.Columns));

        public int GroupCount => AllColumns.Count(c => c.GroupIndex >= 0);

        public event CustomColumnSortEventHandler CustomColumnSort;
        public event GridColumnDataEventHandler CustomUnboundColumnData;
        public event RowFilterEventHandler CustomRowFilter;
        public event RoutedEventHandler EndSorting;
        public event RowAllowEventHandler GroupRowCollapsing;

        IList IDataProviderOwner.Rows => Rows;

        protected virtual DataProviderBase CreateDataProvider() => new GridDataProvider(this);

        public bool IsGroupRowHandle(int rowHandle) => rowHandle < 0 && rowHandle != InvalidRowHandle;

        public bool IsGroupRowExpanded(int rowHandle) => expandedGroupRows.Contains(rowHandle);

        public void ExpandGroupRow(int rowHandle) => expandedGroupRows.Add(rowHandle);

        /// <summary>Collapses a group row unless a GroupRowCollapsing handler refuses.</summary>
        public void CollapseGroupRow(int rowHandle)
        {
            var args = new RowAllowEventArgs(rowHandle, null);
            GroupRowCollapsing?.Invoke(this, args);
            if (args.Allow) expandedGroupRows.Remove(rowHandle);
        }

        public int GetRowLevelByRowHandle(int rowHandle) => IsGroupRowHandle(rowHandle) ? 0 : GroupCount;

        /// <summary>Rows are not grouped here, so a group row has no children.</summary>
        public int GetChildRowCount(int rowHandle) => 0;

        public int GetChildRowHandle(int rowHandle, int childIndex) => InvalidRowHandle;

        public object GetGroupRowValue(int rowHandle) => null;

        public void UngroupBy(GridColumn column)
        {
            column.GroupIndex = -1;
        }

        public void ExpandMasterRow(int rowHandle, DetailDescriptorBase descriptor)
        {
            if (IsValidRowHandle(rowHandle)) expandedMasterRows.Add(rowHandle);
        }

        /// <summary>The detail control of an expanded master row.</summary>
        public DataControlBase GetDetail(int rowHandle, DetailDescriptorBase descriptor)
            => expandedMasterRows.Contains(rowHandle) ? ((descriptor ?? DetailDescriptor) as DataControlDetailDescriptor)?.DataControl : null;

        public void ClearSorting()
        {
            SortInfo.Clear();
            foreach (var column in AllColumns) column.SortOrder = ColumnSortOrder.None;
            EndSorting?.Invoke(this, new RoutedEventArgs());
        }

        private void OnViewChanged(DataViewBase oldView, DataViewBase newView)
        {
            if (oldView != null) oldView.DataControl = null;
            if (newView != null) newView.DataControl = this;
            OnColumnsChanged(AllColumns.ToList());
        }

        private void OnColumnsChanged(IList columns)
        {
            foreach (ColumnBase column in columns ?? new ColumnBase[0]) column.View = View;
            View?.UpdateVisibleColumns();
        }
    }

    public class GridSortInfo
    {
        public GridSortInfo() { }
        public GridSortInfo(string fieldName, ListSortDirection sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public string FieldName { get; set; }
        public ListSortDirection SortOrder { get; set; }
    }
}
