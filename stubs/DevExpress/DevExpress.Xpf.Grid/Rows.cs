// Stand-in for DevExpress.Xpf.Grid: row and cell data objects, row elements and hit information.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Grid
{
    public enum TableViewHitTest { None, DataArea, Row, RowCell, RowIndicator, IndicatorRowCell, ColumnHeader, ColumnHeaderPanel, HeaderPanel, VarHeaderLeft, VarHeaderRight, GroupPanel }
    public enum TreeListViewHitTest { None, DataArea, Row, RowCell, RowIndent, ColumnButton, ColumnHeader, ColumnHeaderPanel, ExpandButton }

    /// <summary>A row handle as rows carry it; converts to and from its integer value.</summary>
    public class RowHandle
    {
        public RowHandle(int value) { Value = value; }
        public int Value { get; }
        public static implicit operator RowHandle(int value) => new RowHandle(value);
        public static implicit operator int(RowHandle handle) => handle.Value;
    }

    public class RowData : DependencyObject
    {
        public object Row { get; set; }
        public RowHandle RowHandle { get; set; }
        public DataViewBase View { get; set; }
        public IList<GridCellData> CellData { get; } = new List<GridCellData>();
    }

    /// <summary>Data of one column of a row element.</summary>
    public class GridColumnData : DependencyObject
    {
        public ColumnBase Column { get; set; }
    }

    public class GridCellData : GridColumnData
    {
        public RowData RowData { get; set; }
        public object Row => RowData?.Row;
        public object Value { get; set; }
        public DataViewBase View => Column?.View ?? RowData?.View;

        /// <summary>The name of the row property the cell shows.</summary>
        public string Property => Column?.FieldName;
    }

    public class EditGridCellData : GridCellData
    {
    }

    /// <summary>Element showing one row; its DataContext is the row's <see cref="RowData"/>.</summary>
    public class RowControl : ContentControl
    {
    }

    /// <summary>Element showing one cell; its DataContext is the cell's <see cref="GridCellData"/>.</summary>
    public class LightweightCellEditor : ContentControl
    {
    }

    public class GridColumnHeader : Control
    {
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(ColumnBase), typeof(GridColumnHeader));

        public ColumnBase Column { get => (ColumnBase)GetValue(ColumnProperty); set => SetValue(ColumnProperty, value); }
    }

    /// <summary>Hit information read from the elements above the hit element: a column header, or an element whose data is a row or cell.</summary>
    public class GridViewHitInfoBase
    {
        internal GridViewHitInfoBase(DataViewBase view, DependencyObject d)
        {
            RowHandle = DataControlBase.InvalidRowHandle;
            for (var current = d; current != null && current != view; current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current))
            {
                if (current is GridColumnHeader header)
                {
                    Column = header.Column;
                    InColumnHeader = true;
                    return;
                }
                var data = (current as FrameworkElement)?.DataContext;
                if (data is GridCellData cell)
                {
                    Column = Column ?? cell.Column;
                    data = cell.RowData;
                }
                if (data is RowData row && row.View == view)
                {
                    RowHandle = row.RowHandle;
                    InRow = true;
                    return;
                }
            }
        }

        public int RowHandle { get; }
        public ColumnBase Column { get; }
        public bool InRow { get; }
        public bool InColumnHeader { get; }
        public bool InRowCell => InRow && Column != null;
    }

    public class TableViewHitInfo : GridViewHitInfoBase
    {
        internal TableViewHitInfo(TableView view, DependencyObject d) : base(view, d) { }

        public new GridColumn Column => base.Column as GridColumn;

        public TableViewHitTest HitTest
            => InColumnHeader ? TableViewHitTest.ColumnHeader : InRowCell ? TableViewHitTest.RowCell : InRow ? TableViewHitTest.Row : TableViewHitTest.None;
    }

    public class TreeListViewHitInfo : GridViewHitInfoBase
    {
        internal TreeListViewHitInfo(TreeListView view, DependencyObject d) : base(view, d) { }

        public TreeListViewHitTest HitTest
            => InColumnHeader ? TreeListViewHitTest.ColumnHeader : InRowCell ? TreeListViewHitTest.RowCell : InRow ? TreeListViewHitTest.Row : TreeListViewHitTest.None;
    }
}
