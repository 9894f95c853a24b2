/*
 * Adapts a WinForms TreeNode to ITreeNode so the selector can build trees without knowing the
 * concrete node type. Methods that add sub-nodes accept only TreeNode-based nodes and report any
 * other type as an ArgumentException. Setting Selected routes through a ConfigurableTreeView's
 * multi-selection when the node belongs to one, and otherwise sets the view's single SelectedNode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls.Trees;

namespace MELMELIA.Controls.Selectors
{
   public class TreeNodeAdapter : TreeNode, ITreeNode
   {
      public TreeNodeAdapter(string text)
         : base(text)
      {
      }

      public void AddSubNode(ITreeNode subNode)
      {
         if (subNode is TreeNode treeNode)
         {
            Nodes.Add(treeNode);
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
            // ToArray casts every item before AddRange runs, so one bad node means none are added.
            Nodes.AddRange(subNodesToAdd.Cast<TreeNode>().ToArray());
         }
         catch (InvalidCastException ice)
         {
            throw new ArgumentException(ice.Message, ice);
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
         // Returns null when no child has that name or when the child is not an adapter.
         return Nodes[name] as TreeNodeAdapter;
      }
      /// <summary>
      /// Builds a new list on each access and throws InvalidCastException if any child is not a
      /// TreeNodeAdapter.
      /// </summary>
      public List<ITreeNode> SubNodes => Nodes.Cast<TreeNodeAdapter>().ToList<ITreeNode>();
      public bool Selected
      {
         get => IsSelected;
         set
         {
            // Setting false, or setting true on a node not yet in a view, does nothing.
            if(value && TreeView != null)
            {
               if (TreeView is ConfigurableTreeView configurableTree)
               {
                  configurableTree.AddNodeToSelection(this);
               }
               else
               {
                  TreeView.SelectedNode = this;
               }
            }
         }
      }
      string ITreeNode.Name { get => Name; set => Name = value; }
      bool ITreeNode.IsExpanded => IsExpanded;
      object ITreeNode.Tag { get => Tag; set => Tag = value; }
   }
}
