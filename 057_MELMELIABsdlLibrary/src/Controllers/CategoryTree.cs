/*
 * Branch node for a hierarchy category, built from a Hierarchy row like the leaf, that holds its
 * child nodes in the order they are added.
 */
using System.Collections.Generic;
using System.Data;
using MELMELIA.Controls.Trees.Model;
using MELMELIA.Controls.TreeModel;

namespace MELMELIA.BsdlLibrary.Controllers 
{
    class CategoryTree : ITreeModel
    {
        private List<ITreeModel> m_children = new List<ITreeModel>();

        public CategoryTree(DataRow hierarchyDataRow)
        {
            Text = (string)hierarchyDataRow["Name"];
            Tag = (long)hierarchyDataRow["HierarchyID"];
        }

        public void AddChild(ITreeModel child)
        {
            m_children.Add(child);
        }

        public string Text { get; private set; }
        public object Tag { get; private set; }
        public bool DimItem { get; set; }
        public bool Flagged { get; set; }

        public IEnumerable<ITreeModel> Children
        {
            get { return m_children; }
        }

        /// <summary>
        /// Visits depth-first: enter, then every child in the order added, then leave. When
        /// VisitEnter returns false, the whole subtree is skipped and VisitLeave is not called.
        /// </summary>
        public void Accept(ITreeModelVisitor visitor)
        {
            if (visitor.VisitEnter(this))
            {
                if (m_children != null)
                {
                    foreach (ITreeModel child in m_children)
                        child.Accept(visitor);
                }
                visitor.VisitLeave(this);
            }
        }
    }
}
