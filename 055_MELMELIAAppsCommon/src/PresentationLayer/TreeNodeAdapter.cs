/*
 * Wraps a Windows Forms TreeNode so that tree code written against ITreeNode can drive an ordinary
 * TreeView. If the node sits in a ConfigurableTreeView, selection goes through that view's
 * multi-selection. Sub-node operations map onto the node's Nodes collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// Adaptor class which provides a pure Windows.Forms treenode for the ConfigurableTreeView control
    /// </summary>
    public class TreeNodeAdapter : TreeNode, ITreeNode
    {
        public TreeNodeAdapter(string text) : base(text) { }

        #region ITreeNode members
        public bool Selected
        {
            get { return IsSelected; }
            // Setting false does nothing, and neither does setting true on a node that is not in a
            // tree yet. In a ConfigurableTreeView the node joins the existing selection; in any
            // other TreeView it replaces the single selected node.
            set
            {
                if (value && TreeView != null)
                {
                    if (TreeView is ConfigurableTreeView)
                    {
                        (TreeView as ConfigurableTreeView).AddNodeToSelection(this);
                    }
                    else
                    {
                        TreeView.SelectedNode = this;
                    }
                }
            }
        }

        public List<ITreeNode> SubNodes
        {
            // Each child is cast to TreeNodeAdapter, so a child of any other TreeNode type makes
            // this getter throw InvalidCastException. The list is a fresh copy, so changing it
            // leaves the tree unchanged.
            get { return Nodes.Cast<TreeNodeAdapter>().ToList<ITreeNode>(); }
        }

        public void AddSubNode(ITreeNode subNode)
        {
            if (subNode is TreeNode)
            {
                Nodes.Add(subNode as TreeNode);
            }
            else
            {
                throw new ArgumentException("Only TreeNodes can be added as SubNodes for a TreeNode");
            }
        }

        public void AddSubNodes(List<ITreeNode> subNodesToAdd)
        {
            try
            {
                // ToArray forces every cast before AddRange runs. If any item is not a TreeNode,
                // nothing is added and the cast error is rethrown as ArgumentException, the same
                // as AddSubNode.
                Nodes.AddRange(subNodesToAdd.Cast<TreeNode>().ToArray());
            }
            catch (InvalidCastException ex)
            {
                throw new ArgumentException(ex.Message, ex);
            }
        }

        public void ClearAllSubNodes()
        {
            Nodes.Clear();
        }

        public void ExpandNode()
        {
            Expand();
        }

        public ITreeNode GetSubNodeByName(string name)
        {
            // Looks up the child by its key (Name), not its Text. Returns null when no child has
            // that key or when the match is not a TreeNodeAdapter.
            return Nodes[name] as TreeNodeAdapter;
        }

        /// <summary>
        /// The explicit ITreeNode members forward to the TreeNode's own Name and Tag.
        /// </summary>
        string ITreeNode.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        object ITreeNode.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }
        #endregion
    }
}
