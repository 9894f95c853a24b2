using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;

namespace Melnotro.Controls.Wpf
{
    /// <summary>A control whose content can be searched.</summary>
    public interface ISearchable
    {
        /// <summary>Filters or highlights the content by the text; true when something matches.</summary>
        bool Search(string searchText);

        bool CanHighlightSearchResults { get; }
    }

    /// <summary>The library's data grid: searchable through its view's search string.</summary>
    public class Grid : GridControl, ISearchable
    {
        /// <summary>When set, the grid's own search highlighting is left to custom adorners.</summary>
        public bool IsHighlightCustomSearchAdorners { get; set; }

        public bool CanHighlightSearchResults => !IsHighlightCustomSearchAdorners;

        /// <summary>Raised after any of the grid's properties changes, with the property's name.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(e.Property.Name));
        }

        /// <summary>Sets the view's search string; true when a row shows a cell containing the text.</summary>
        public virtual bool Search(string searchText)
        {
            searchText = searchText ?? string.Empty;
            if (View != null)
            {
                View.SearchPanelHighlightResults = !IsHighlightCustomSearchAdorners;
                View.SearchString = searchText;
            }
            if (searchText.Length == 0)
                return true;
            var columns = View?.VisibleColumns ?? Columns.Cast<ColumnBase>().ToList();
            for (var row = 0; row < VisibleRowCount; row++)
            {
                foreach (var column in columns)
                {
                    var text = Convert.ToString(GetCellValue(row, column.FieldName));
                    if (text != null && text.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                        return true;
                }
            }
            return false;
        }
    }

    public class GridFocusedRowChangingArgs : EventArgs
    {
        public GridFocusedRowChangingArgs(int oldRowHandle, int newRowHandle, object oldRowData, object newRowData)
        {
            OldRowHandle = oldRowHandle;
            NewRowHandle = newRowHandle;
            OldRowData = oldRowData;
            NewRowData = newRowData;
        }

        public int OldRowHandle { get; }

        public int NewRowHandle { get; }

        public object OldRowData { get; }

        public object NewRowData { get; }

        /// <summary>Set to keep the focus on the current row.</summary>
        public bool Cancel { get; set; }
    }

    /// <summary>The library's table view: lets handlers refuse a change of the focused row.</summary>
    public class GridTableView : TableView
    {
        static GridTableView()
        {
            FocusedRowHandleProperty.OverrideMetadata(typeof(GridTableView), new FrameworkPropertyMetadata(
                DataControlBase.InvalidRowHandle, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceFocusedRowHandle));
        }

        public event EventHandler<GridFocusedRowChangingArgs> FocusedRowChanging;

        private static object CoerceFocusedRowHandle(DependencyObject d, object value)
        {
            var view = (GridTableView)d;
            var newHandle = (int)value;
            var oldHandle = view.FocusedRowHandle;
            if (newHandle == oldHandle || view.FocusedRowChanging == null)
                return value;
            var grid = view.Grid;
            var args = new GridFocusedRowChangingArgs(oldHandle, newHandle, grid?.GetRow(oldHandle), grid?.GetRow(newHandle));
            view.FocusedRowChanging(view, args);
            return args.Cancel ? oldHandle : newHandle;
        }
    }

    public class GridTreeView : TreeListView
    {
    }
}
