// Stand-in for DevExpress.Xpf.Grid (DevExpress.Xpf.Grid.TreeList): the data of a tree list row element.
namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListRowData : RowData
    {
        /// <summary>The depth of the row's node (0 for a root node).</summary>
        public int Level { get; set; }
    }
}
