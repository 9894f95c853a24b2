/*
 * Adapts TreeListItem to the ITreeNode interface so selector code can work through the interface.
 * Sub-node lists are cast in both directions, so every child must be a TreeListItemAdapter or a
 * TreeListItem; a wrong type becomes an ArgumentException. The explicit interface members forward
 * Name, Tag, Selected, clearing and expanding to the base item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Controls.Selectors;
using MELMELIA.Controls.TreeList;

namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
    public class TreeListItemAdapter : TreeListItem, ITreeNode
    {
        public bool IsExpanded
        {
            get
            {
                return Expanded;
            }
        }

        public List<ITreeNode> SubNodes
        {
            get
            {
                // Builds a new list on each call, so changes made to it don't affect the item.
                // Cast throws InvalidCastException if any child is a plain TreeListItem rather
                // than an adapter.
                return base.SubNodes.Cast<TreeListItemAdapter>().ToList<ITreeNode>();
            }
        }
        
        public TreeListItemAdapter(string[] collapsedNames) : base(collapsedNames) { }
        
        public TreeListItemAdapter(string collapsedName) : base(collapsedName) { }
        
        public void AddSubNodes(List<ITreeNode> subNodesToAdd)
        {
            try
            {
                // ToList runs the whole cast before the base call, so one invalid element means
                // none of the nodes are added.
                base.AddSubNodes(subNodesToAdd.Cast<TreeListItem>().ToList<TreeListItem>());

            }
            catch (InvalidCastException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }

        public void AddSubNode(ITreeNode subNode)
        {
            // A null subNode also fails this check and ends in the ArgumentException.
            if (subNode is TreeListItem)
                base.AddSubNode(subNode as TreeListItem);
            else
                throw new ArgumentException("Only TreeListItems can be added as SubNodes for a TreeListItem");
        }

        public ITreeNode GetSubNodeByName(string name)
        {
            // Null when the base finds no match or the match is not a TreeListItemAdapter.
            return base.GetSubNodeByName(name) as TreeListItemAdapter;
        }

        #region ITreeNode Interface implementation

        string ITreeNode.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        object ITreeNode.Tag
        {
            get
            {
                return Tag;
            }
            set
            {
                Tag = value;
            }
        }

        bool ITreeNode.Selected
        {
            get
            {
                return Selected;
            }
            set
            {
                Selected = value;
            }
        }      

        void ITreeNode.ClearAllSubNodes()
        {
            base.ClearAllSubNodes();
        }

        void ITreeNode.ExpandNode()
        {
            base.ExpandNode();
        }
        #endregion
    }
}
