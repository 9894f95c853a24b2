using System.Collections.Generic;
using System.Data;
using System.Linq;
using MELMELIA.Controls.TreeModel;

namespace MELMELIA.BsdlLibrary.Controllers
{
    /// <summary>
    /// The category tree from the library's hierarchy table: the top categories (parent 0) with
    /// their sub-categories, in their stored order.
    /// </summary>
    internal class BsdlCategories : IBsdlCategories
    {
        private readonly IBsdlLibraryController m_controller;

        public BsdlCategories(IBsdlLibraryController controller)
        {
            m_controller = controller;
        }

        public IEnumerable<ITreeModel> GetCategories()
        {
            var rows = m_controller.HierarchyTable.AsEnumerable()
                .Where(r => r.RowState != DataRowState.Deleted)
                .OrderBy(r => r.Field<int>("HierarchyPosition"))
                .ToList();
            return CreateNodes(rows, 0L);
        }

        private static List<ITreeModel> CreateNodes(List<DataRow> rows, long parentId)
        {
            var nodes = new List<ITreeModel>();
            foreach (var row in rows.Where(r => r.Field<long>("Parent") == parentId))
            {
                long id = row.Field<long>("HierarchyID");
                var children = id == parentId ? new List<ITreeModel>() : CreateNodes(rows, id);
                if (children.Count == 0)
                {
                    nodes.Add(new CategoryLeaf(row));
                }
                else
                {
                    var tree = new CategoryTree(row);
                    children.ForEach(tree.AddChild);
                    nodes.Add(tree);
                }
            }
            return nodes;
        }
    }
}
