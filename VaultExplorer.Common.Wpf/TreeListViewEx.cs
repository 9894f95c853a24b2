using DevExpress.Xpf.Grid;

namespace VaultExplorer.Common.Wpf
{
    /// <summary>
    /// The explorer's tree-list view of its item grids.
    /// </summary>
    public class TreeListViewEx : TreeListView
    {
    }
}
