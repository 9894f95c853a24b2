using System.Collections.Generic;

namespace MELMELIA.Controls.TreeList
{
    /// <summary>Visits the rows of a tree-list model, tables and plain rows alike.</summary>
    public interface ITreeListComboVisitor
    {
        void Visit(TreeListComboRow row);
        void Visit(TreeListComboTable table);
    }

    /// <summary>One row of a tree-list model: its column texts and how it is shown.</summary>
    public class TreeListComboRow
    {
        public TreeListComboRow(IEnumerable<string> rowData)
        {
            RowData = new List<string>(rowData);
        }

        public TreeListComboRow(params string[] rowData) : this((IEnumerable<string>)rowData)
        {
        }

        public IList<string> RowData { get; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool FlagItem { get; set; }
        public bool DimItem { get; set; }
        public string DataValue { get; set; }
        public bool ExpandedHeaderFontBold { get; set; }
        public IList<string> ToolTips { get; } = new List<string>();

        /// <summary>Sets the tooltip of one column; columns before it without one get none.</summary>
        public void SetToolTip(int index, string text)
        {
            if (index < 0 || index >= RowData.Count)
                throw new System.IndexOutOfRangeException();

            while (ToolTips.Count <= index)
                ToolTips.Add(null);
            ToolTips[index] = text;
        }

        public virtual void Accept(ITreeListComboVisitor visitor) => visitor.Visit(this);
    }

    /// <summary>A header row holding nested rows, shown expandable.</summary>
    public class TreeListComboTable : TreeListComboRow
    {
        public TreeListComboTable(string name, IEnumerable<string> rowData) : base(rowData)
        {
            Name = name;
            ExpandedTableColumnNames = RowData;
        }

        public TreeListComboTable(string name, params string[] rowData) : this(name, (IEnumerable<string>)rowData)
        {
        }

        /// <summary>Comparers per column of the table's own list (TreeListComboGroup gives them to it).</summary>
        public MELMELIA.Common.IndexedProperty<int, IComparer<string>> ColumnSorters { get; } = ColumnSortersFactory.Create();

        public IList<string> ExpandedTableColumnNames { get; set; }
        public bool ExpandOnAdd { get; set; }
        public List<TreeListComboRow> TableRows { get; } = new List<TreeListComboRow>();

        public void AddTableRow(TreeListComboRow row) => TableRows.Add(row);

        public override void Accept(ITreeListComboVisitor visitor) => visitor.Visit(this);
    }

    /// <summary>The saved expanded state and sort order of one node (null key: the list itself).</summary>
    public class ExpandAndSortData
    {
        public ExpandAndSortData(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public bool ItemExpanded { get; set; }
        public int Column { get; set; }
        public bool Ascending { get; set; } = true;
        public int SecondaryColumn { get; set; } = -1;
        public bool SecondaryAscending { get; set; } = true;
        public bool CanSort { get; set; } = true;
    }

    /// <summary>Stores the expanded state and sort order of the nodes of a tree list.</summary>
    public interface IDisplayDataCollection
    {
        void SetExpanded(string key, bool expanded);
        void SetExpanded(ExpandAndSortData expandData, bool expanded);
        void SetSortCriteria(string key, int column);
        void SetSortCriteria(ExpandAndSortData sortData, int column);
        ExpandAndSortData GetExpandAndSortData(string key);
        IEnumerable<ExpandAndSortData> SortData { get; }
    }
}

namespace MELMELIA.Controls.TreeList
{
    public enum TreeListComboHighlightState
    {
        None,
        Active,
        Inactive,
    }

    /// <summary>An indexer made of a getter only.</summary>
    public sealed class ReadonlyIndexedProperty<TKey, TValue>
    {
        private readonly System.Func<TKey, TValue> m_get;

        public ReadonlyIndexedProperty(System.Func<TKey, TValue> get)
        {
            m_get = get;
        }

        public TValue this[TKey key] => m_get(key);
    }

    /// <summary>Sorts tree-list items by the sort order of their group.</summary>
    public class TreeListComboSorter : ListViewSorter
    {
        public TreeListComboSorter(ListViewSortOrder order, IComparer<string> comparer1 = null, IComparer<string> comparer2 = null)
            : base(order, comparer1, comparer2)
        {
        }
    }

    /// <summary>Makes the per-column comparers of a tree list; a column without one sorts as text.</summary>
    public static class ColumnSortersFactory
    {
        public static MELMELIA.Common.IndexedProperty<int, IComparer<string>> Create()
        {
            var sorters = new Dictionary<int, IComparer<string>>();
            return new MELMELIA.Common.IndexedProperty<int, IComparer<string>>(
                column => sorters.TryGetValue(column, out var sorter) ? sorter : null,
                (column, sorter) => sorters[column] = sorter);
        }
    }
}

namespace MELMELIA.Controls.TreeList
{
    /// <summary>Tree-list icons, in the order TreeListCombo.GetImageList adds them; Clear shows none.</summary>
    public enum FolderIconIndex
    {
        Clear = -1,
        ClosedFolder = 0,
        OpenFolder = 1,
        InTree = 2,
        LastInTree = 3,
        EmptyExpanded = 4,
    }
}
