namespace VaultExplorer.Common.Classes
{
    /// <summary>Which page of a folder's items is shown: page size, page number and a step to the next.</summary>
    public struct FolderItemsShowPageInfo
    {
        public int Size { get; set; }
        public int Number { get; set; }
        public int Delta { get; set; }
    }

    public struct FolderItemsShowInfo
    {
        public bool AllPages { get; set; }
        public bool HiddenItems { get; set; }
        public bool LatestRevisions { get; set; }
    }

    /// <summary>Sort of a folder's items by a column: Order is "ASC" or "DESC"; ColumnType the parameter type of the column.</summary>
    public struct FolderItemsSortInfo
    {
        /// <summary>Sorts by the column (field name) in the grid's order: "ASC" or "DESC".</summary>
        public FolderItemsSortInfo(string columnName, VaultExplorer.Common.Wpf.ViewModels.Columns.GridColumnSortOrder order)
        {
            ColumnName = columnName;
            Order = order == VaultExplorer.Common.Wpf.ViewModels.Columns.GridColumnSortOrder.Descending ? "DESC" : "ASC";
            ColumnType = null;
        }

        public string ColumnName { get; set; }
        public string Order { get; set; }
        public string ColumnType { get; set; }
    }
}

namespace VaultExplorer.Common.Wpf.ViewModels.Columns
{
    // Declared here (the grids' namespace) so the search requests can carry a grid's sort order.
    public enum GridColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }
}
