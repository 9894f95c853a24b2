// Stand-in for DevExpress.Xpf.Grid: grid views (table and tree list). Plain controls holding the grid's view state: focus, editor and cell selection.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.Native;

namespace DevExpress.Xpf.Grid
{
    public enum GridViewNavigationStyle { None, Row, Cell, CellSelect }
    public enum ClipboardCopyMode { None, Default, ExcludeHeader, IncludeHeader }
    public enum EditorShowMode { Default, MouseDown, MouseUp, MouseUpFocused }

    public delegate void EditorEventHandler(object sender, EditorEventArgs e);

    public abstract class DataViewBase : Control
    {
        public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register("FocusedRowHandle", typeof(int), typeof(DataViewBase),
            new FrameworkPropertyMetadata(DataControlBase.InvalidRowHandle, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty NavigationStyleProperty = DependencyProperty.Register("NavigationStyle", typeof(GridViewNavigationStyle), typeof(DataViewBase),
            new PropertyMetadata(GridViewNavigationStyle.Cell));
        private static readonly DependencyPropertyKey VisibleColumnsPropertyKey = DependencyProperty.RegisterReadOnly("VisibleColumns", typeof(IList<ColumnBase>), typeof(DataViewBase),
            new PropertyMetadata(new ReadOnlyCollection<ColumnBase>(new ColumnBase[0])));
        public static readonly DependencyProperty VisibleColumnsProperty = VisibleColumnsPropertyKey.DependencyProperty;
        public static readonly DependencyProperty SearchStringProperty = DependencyProperty.Register("SearchString", typeof(string), typeof(DataViewBase));

        private DataControlBase dataControl;

        public DataControlBase DataControl
        {
            get => dataControl;
            internal set { dataControl = value; UpdateVisibleColumns(); }
        }

        public int FocusedRowHandle { get => (int)GetValue(FocusedRowHandleProperty); set => SetValue(FocusedRowHandleProperty, value); }
        public GridViewNavigationStyle NavigationStyle { get => (GridViewNavigationStyle)GetValue(NavigationStyleProperty); set => SetValue(NavigationStyleProperty, value); }
        public IList<ColumnBase> VisibleColumns => (IList<ColumnBase>)GetValue(VisibleColumnsProperty);
        public string SearchString { get => (string)GetValue(SearchStringProperty); set => SetValue(SearchStringProperty, value); }
        public bool SearchPanelHighlightResults { get; set; } = true;
        public EditorShowMode EditorShowMode { get; set; }
        public bool AllowEditing { get; set; } = true;

        /// <summary>The presenter of the scrolled rows, once the view's template provides one.</summary>
        public ScrollContentPresenter ScrollContentPresenter
            => GetTemplateChild("PART_ScrollContentPresenter") as ScrollContentPresenter ?? FindChild<ScrollContentPresenter>(this);

        /// <summary>The editor open in the focused cell, or null.</summary>
        public BaseEdit ActiveEditor { get; private set; }

        public bool IsEditFormVisible { get; protected set; }

        public event EditorEventHandler ShownEditor;
        public event EditorEventHandler HiddenEditor;

        public void ShowEditor() => ShowEditor(false);

        /// <summary>A click on a column header sorts by that column, toggling its order; with Shift the other columns keep their sorting.</summary>
        protected virtual void OnColumnHeaderClick(ColumnBase column, bool isShift, bool isCtrl)
        {
            var order = column.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.Ascending;
            if (!isShift)
                foreach (var other in VisibleColumns) other.SortOrder = DevExpress.Data.ColumnSortOrder.None;
            column.SortOrder = order;
        }

        /// <summary>Opens an editor for the focused cell, made from the column's edit settings.</summary>
        public void ShowEditor(bool selectAll)
        {
            var column = DataControl?.CurrentColumn;
            if (ActiveEditor != null || column == null || !DataControl.IsValidRowHandle(FocusedRowHandle)) return;
            if (!RaiseShowingEditor(FocusedRowHandle, column)) return;
            var editor = column.EditSettings?.CreateEditor() as BaseEdit ?? new TextEdit();
            editor.EditMode = EditMode.InplaceActive;
            editor.EditValue = DataControl.GetCellValue(FocusedRowHandle, column.FieldName);
            ActiveEditor = editor;
            ShownEditor?.Invoke(this, new EditorEventArgs(this, FocusedRowHandle, column, editor));
        }

        /// <summary>Writes the active editor's value to the focused cell.</summary>
        public void PostEditor()
        {
            var column = DataControl?.CurrentColumn;
            if (ActiveEditor == null || column == null || !ActiveEditor.DoValidate()) return;
            var cell = new GridCellData { Column = column, Value = ActiveEditor.EditValue,
                RowData = new RowData { Row = DataControl.GetRow(FocusedRowHandle), RowHandle = FocusedRowHandle, View = this } };
            var args = new GridCellValidationEventArgs(ActiveEditor.EditValue, cell, FocusedRowHandle);
            if (!column.RaiseValidate(args) || !RaiseValidateCell(args)) return;
            DataControl.SetCellValue(FocusedRowHandle, column.FieldName, ActiveEditor.EditValue);
        }

        public void CloseEditor()
        {
            PostEditor();
            HideEditor();
        }

        /// <summary>Posts the active editor's value and closes it; false when the value did not validate.</summary>
        public bool CommitEditing()
        {
            PostEditor();
            if (ActiveEditor != null && !ActiveEditor.DoValidate()) return false;
            HideEditor();
            return true;
        }

        public void HideEditor()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            ActiveEditor = null;
            HiddenEditor?.Invoke(this, new EditorEventArgs(this, FocusedRowHandle, DataControl?.CurrentColumn, editor));
        }

        /// <summary>The element showing the cell of the row and column: below the row's element, the one whose data is that column's cell.</summary>
        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, ColumnBase column)
        {
            var row = (this as GridViewBase)?.GetRowElementByRowHandle(rowHandle);
            return row == null ? null : FindCellElement(row, column);
        }

        private static FrameworkElement FindCellElement(DependencyObject parent, ColumnBase column)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is FrameworkElement element && element.DataContext is GridCellData cell && cell.Column == column) return element;
                var found = FindCellElement(child, column);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The handle of the row whose element is under the mouse.</summary>
        public int GetRowHandleByMouseEventArgs(MouseEventArgs e)
        {
            var hit = e.OriginalSource as DependencyObject ?? InputHitTest(e.GetPosition(this)) as DependencyObject;
            return new GridViewHitInfoBase(this, hit).RowHandle;
        }

        protected virtual bool RaiseShowingEditor(int rowHandle, ColumnBase column) => true;

        protected virtual bool RaiseValidateCell(GridCellValidationEventArgs e) => e.IsValid;

        internal void UpdateVisibleColumns()
        {
            var columns = ((DataControl as GridControl)?.AllColumns ?? Enumerable.Empty<ColumnBase>())
                .Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList();
            SetValue(VisibleColumnsPropertyKey, new ReadOnlyCollection<ColumnBase>(columns));
        }

        private static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found || (found = FindChild<T>(child)) != null) return found;
            }
            return null;
        }
    }

    public abstract class GridViewBase : DataViewBase
    {
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register("ShowGroupPanel", typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));

        public GridControl Grid => DataControl as GridControl;
        public bool ShowGroupPanel { get => (bool)GetValue(ShowGroupPanelProperty); set => SetValue(ShowGroupPanelProperty, value); }

        public event GridCellValidationEventHandler ValidateCell;
        public event GridRowValidationEventHandler ValidateRow;
        public event ShowingEditorEventHandler ShowingEditor;
        public event RowDoubleClickEventHandler RowDoubleClick;

        /// <summary>The element showing the row, found among elements whose data is that row.</summary>
        public FrameworkElement GetRowElementByRowHandle(int rowHandle)
            => FindRowElement(this, rowHandle);

        /// <summary>The menus the view shows (column header, cells...) are announced here so they can be changed.</summary>
        public event GridMenuEventHandler ShowGridMenu;

        protected virtual void OnShowGridMenu(GridMenuEventArgs e) => ShowGridMenu?.Invoke(this, e);

        /// <summary>The columns the rows are grouped by, in grouping order.</summary>
        public IList<GridColumn> GroupedColumns => Grid?.AllColumns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList() ?? new List<GridColumn>();

        protected override bool RaiseValidateCell(GridCellValidationEventArgs e)
        {
            ValidateCell?.Invoke(this, e);
            if (this is TableView table) table.HasValidationError = !e.IsValid;
            return e.IsValid;
        }

        protected override bool RaiseShowingEditor(int rowHandle, ColumnBase column)
        {
            var args = new ShowingEditorEventArgs(Grid?.GetRow(rowHandle), rowHandle, column);
            ShowingEditor?.Invoke(this, args);
            return !args.Cancel;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var hitInfo = new GridViewHitInfoBase(this, e.OriginalSource as DependencyObject);
            if (hitInfo.InRow) RowDoubleClick?.Invoke(this, new RowDoubleClickEventArgs(hitInfo, e.ChangedButton));
        }

        private FrameworkElement FindRowElement(DependencyObject parent, int rowHandle)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is FrameworkElement element && element.DataContext is RowData row && row.RowHandle == rowHandle && row.View == this) return element;
                var found = FindRowElement(child, rowHandle);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public class TreeListCell
    {
        public TreeListCell(int rowHandle, ColumnBase column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public ColumnBase Column { get; }
    }

    public class TableView : GridViewBase, ITableView
    {
        private readonly List<GridCell> selectedCells = new List<GridCell>();

        public static readonly DependencyProperty RowMinHeightProperty = DependencyProperty.Register("RowMinHeight", typeof(double), typeof(TableView), new PropertyMetadata(double.NaN));

        public TableView() { }

        public double RowMinHeight { get => (double)GetValue(RowMinHeightProperty); set => SetValue(RowMinHeightProperty, value); }

        /// <summary>Sizes the column to its content.</summary>
        public void BestFitColumn(ColumnBase column) => column.Width = double.NaN;

        /// <summary>Creates a detail view for a master row.</summary>
        public TableView(MasterNodeContainer masterRootNode, MasterRowsContainer masterRootDataItem, DataControlDetailDescriptor detailDescriptor)
        {
            DetailDescriptor = detailDescriptor;
        }

        internal DataControlDetailDescriptor DetailDescriptor { get; }
        public bool HasValidationError { get; internal set; }

        public event RowEventHandler RowUpdated;
        public event InvalidRowExceptionEventHandler InvalidRowException;

        public new IList<GridColumn> VisibleColumns => base.VisibleColumns.OfType<GridColumn>().ToList();

        public TableViewHitInfo CalcHitInfo(DependencyObject d) => new TableViewHitInfo(this, d);

        /// <summary>Hit information for the element of the view under a point of the view.</summary>
        public TableViewHitInfo CalcHitInfo(Point point) => new TableViewHitInfo(this, System.Windows.Media.VisualTreeHelper.HitTest(this, point)?.VisualHit);

        protected virtual DataViewBehavior CreateViewBehavior() => new GridTableViewBehavior(this);

        public void ShowEditForm() => IsEditFormVisible = true;

        public void HideEditForm() => IsEditFormVisible = false;

        /// <summary>Focuses the row holding <paramref name="row"/> and brings its element into view.</summary>
        public void ScrollIntoView(object row)
        {
            int handle = Grid?.FindRow(row) ?? DataControlBase.InvalidRowHandle;
            if (Grid == null || !Grid.IsValidRowHandle(handle)) return;
            FocusedRowHandle = handle;
            GetRowElementByRowHandle(handle)?.BringIntoView();
        }

        /// <summary>Adds the block of cells between the two corners to the cell selection.</summary>
        public void SelectCells(int startRowHandle, ColumnBase startColumn, int endRowHandle, ColumnBase endColumn)
        {
            var columns = VisibleColumns.OfType<GridColumn>().ToList();
            int c1 = columns.IndexOf(startColumn as GridColumn), c2 = columns.IndexOf(endColumn as GridColumn);
            if (c1 < 0 || c2 < 0) return;
            for (int r = Math.Min(startRowHandle, endRowHandle); r <= Math.Max(startRowHandle, endRowHandle); r++)
                for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++)
                    if (!selectedCells.Any(s => s.RowHandle == r && s.Column == columns[c]))
                        selectedCells.Add(new GridCell(r, columns[c]));
        }

        public IList<GridCell> GetSelectedCells() => selectedCells.ToList();

        internal void ClearSelectedCells() => selectedCells.Clear();

    }

    public class TreeListView : DataViewBase
    {
        private readonly List<TreeListCell> selectedCells = new List<TreeListCell>();

        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();
        public int BestFitMaxRowCount { get; set; } = -1;

        public event TreeListNodeAllowEventHandler NodeExpanding;

        /// <summary>Raised when the user starts sorting by a column.</summary>
        public event RoutedEventHandler StartSorting;

        /// <summary>Raised when a sort by a column has been applied.</summary>
        public event RoutedEventHandler EndSorting;

        public TreeListViewHitInfo CalcHitInfo(DependencyObject d) => new TreeListViewHitInfo(this, d);

        public void SelectCells(int startRowHandle, ColumnBase startColumn, int endRowHandle, ColumnBase endColumn)
        {
            var columns = VisibleColumns.ToList();
            int c1 = columns.IndexOf(startColumn), c2 = columns.IndexOf(endColumn);
            if (c1 < 0 || c2 < 0) return;
            for (int r = Math.Min(startRowHandle, endRowHandle); r <= Math.Max(startRowHandle, endRowHandle); r++)
                for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++)
                    if (!selectedCells.Any(s => s.RowHandle == r && s.Column == columns[c]))
                        selectedCells.Add(new TreeListCell(r, columns[c]));
        }

        public void SelectCells(TreeListNode startNode, ColumnBase startColumn, TreeListNode endNode, ColumnBase endColumn)
            => SelectCells(startNode.RowHandle, startColumn, endNode.RowHandle, endColumn);

        public IList<TreeListCell> GetSelectedCells() => selectedCells.ToList();

        /// <summary>Width that fits the column's header text.</summary>
        public double CalcColumnBestFitWidth(ColumnBase column)
        {
            var text = new FormattedText(Convert.ToString(column.Header ?? column.FieldName) ?? string.Empty, System.Globalization.CultureInfo.CurrentUICulture,
                FlowDirection, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Brushes.Black, 1.0);
            return text.WidthIncludingTrailingWhitespace;
        }

    }

    public interface ITableView
    {
    }
}
