/*
 * Defines two ITreeModel node types that are walked with a visitor: MultiLevelTree holds an
 * ordered list of children, and TreeLeaf holds none. Accept first calls VisitEnter on the node.
 * Only when that returns true does it pass the visitor to each child in insertion order and then
 * call VisitLeave. Returning false therefore skips the whole subtree, including its VisitLeave.
 */
namespace MELMELIA.Controls.TreeModel
{
    using System.Collections.Generic;

    public class MultiLevelTree : ITreeModel
    {
        List<ITreeModel> m_children = new List<ITreeModel>();

        public MultiLevelTree(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Children are visited in the order they are added, and duplicates are not rejected.
        /// </summary>
        public void AddChild(ITreeModel item)
        {
            m_children.Add(item);
        }

        public string Text { get; private set; }
        public object Tag { get; set; }
        public bool DimItem { get; set; }
        public bool Flagged { get; set; }

        public void Accept(ITreeModelVisitor visitor)
        {
            // The traversal is depth-first: every descendant's VisitLeave runs before this node's
            // VisitLeave.
            if (visitor.VisitEnter(this) == true)
            {
                if (m_children != null)
                {
                    foreach (ITreeModel item in m_children)
                    {
                        item.Accept(visitor);
                    }
                }

                visitor.VisitLeave(this);
            }
        }
    };

    public class TreeLeaf : ITreeModel
    {
        public TreeLeaf(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
        public object Tag { get; set; }
        public bool DimItem { get; set; }
        public bool Flagged { get; set; }

        /// <summary>
        /// A leaf has no children, so an accepted visit is just VisitEnter followed immediately by
        /// VisitLeave.
        /// </summary>
        public void Accept(ITreeModelVisitor visitor)
        {
            if (visitor.VisitEnter(this) == true)
            {
                visitor.VisitLeave(this);
            }
        }
    };
}
