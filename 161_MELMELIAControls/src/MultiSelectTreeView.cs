/*
 * Multi-selection rules for ConfigurableTreeView: GetSelection turns a click, shift-click or
 * ctrl-click into the new set of nodes. Through SelectionOf, ParentNodeSelectsAll decides whether
 * each chosen node brings its whole subtree. The same flag is stored in m_paintChildNodes, so it
 * also controls whether the base class paints descendants. The ITreeControl members forward to the
 * control's own drag, drop, double-click and coordinate members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class MultiSelectTreeView : ConfigurableTreeView, ITreeControl
    {
        private System.ComponentModel.IContainer components;

        public MultiSelectTreeView()
        {
            // By default whole subtrees are both selected and painted.
            m_paintChildNodes = true;
        }

        /// <summary>
        /// True (the default) selects a node with its whole subtree; false selects the clicked node alone.
        /// </summary>
        public bool ParentNodeSelectsAll
        {
            get => m_paintChildNodes;
            set => m_paintChildNodes = value;
        }

        /// <summary>
        /// Example: with the flag on, node A with children B and C yields A, B, C; with it off,
        /// only A.
        /// </summary>
        private List<TreeNode> SelectionOf(TreeNode node) => ParentNodeSelectsAll ? GetAllSubNodes(node) : new List<TreeNode> { node };

        /// <summary>
        /// Returns either a new list or, for ctrl-clicks, the caller's previouslySelected (the base
        /// class's m_selectedNodes) edited in place; ChangeSelection copies whichever comes back.
        /// </summary>
        public override IEnumerable<TreeNode> GetSelection(TreeNode justSelected, TreeNode shiftClickStart, List<TreeNode> previouslySelected, NodeSelectionMode selectionMode)
        {
            // A plain click, an empty earlier selection or a missing anchor starts a fresh
            // selection of justSelected.
            if ((selectionMode == NodeSelectionMode.Click) ||
                previouslySelected == null ||
                !previouslySelected.Any() ||
                shiftClickStart == null)
            {
                return SelectionOf(justSelected);
            }

            if (selectionMode == NodeSelectionMode.ShiftClick)
            {
                if (shiftClickStart.Parent == justSelected.Parent)
                {
                    var nodesToSelect = new List<TreeNode>();
                    // Covers the sibling indices between anchor and target inclusive, in index
                    // order whichever end was clicked. Example: anchor index 4 and clicked index 1
                    // select siblings 1, 2, 3 and 4, each with its subtree when
                    // ParentNodeSelectsAll is on.
                    var startIndex = Math.Min(shiftClickStart.Index, justSelected.Index);
                    var stopIndex = Math.Max(shiftClickStart.Index, justSelected.Index);
                    for (var i = startIndex; i <= stopIndex; i++)
                    {
                        // Root nodes have a null Parent, so their siblings come from the tree's
                        // own Nodes.
                        var addFromNode = shiftClickStart.Parent == null ? Nodes[i] : justSelected.Parent.Nodes[i];
                        nodesToSelect.AddRange(SelectionOf(addFromNode));
                    }
                    return nodesToSelect;
                }

                // Something like multi-selecting two different levels shouldn't be allowed, so just clear selection and make only the
                // selected node in selected.
                return SelectionOf(justSelected);
            }

            if (selectionMode == NodeSelectionMode.CtrlClick)
            {
                // Ctrl-clicking a node already in the selection removes it, and its subtree when
                // the flag is on, from the live list.
                if (previouslySelected.Contains(justSelected))
                {
                    // Counts nodes, not picks: with the flag on and A, B, C selected by clicking
                    // A, the count is 3, so this branch removes all three and returns an empty
                    // list.
                    if (previouslySelected.Count > 1)
                    {
                        foreach (var nodeToRemove in SelectionOf(justSelected))
                        {
                            previouslySelected.Remove(nodeToRemove);
                        }
                        return previouslySelected;
                    }
                    else
                    {
                        // The only selected node was clicked again - deselect it, leaving nothing selected.
                        return Enumerable.Empty<TreeNode>();
                    }
                }
                // Level compares depth, not parent, so a ctrl-click can add a node from another
                // branch at the anchor's depth; a different depth restarts the selection at the
                // clicked node.
                if (shiftClickStart.Level == justSelected.Level)
                {
                    previouslySelected.AddRange(SelectionOf(justSelected));
                    return previouslySelected;
                }
                else
                {
                    // Do not multi-select between different levels.
                    return SelectionOf(justSelected);
                }
            }
            // Reached only by a mode value outside the three named ones, since every named mode
            // has already returned.
            return SelectionOf(justSelected);
        }

        /// <summary>
        /// Removes the nodes only; the base class's selection list and anchor are left as they
        /// were.
        /// </summary>
        public void Clear()
        {
            Nodes.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        event ItemDragEventHandler ITreeControl.ItemDrag
        {
            add { ItemDrag += value; }
            remove { ItemDrag -= value; }
        }

        event DragEventHandler ITreeControl.DragDrop
        {
            add { this.DragDrop += value; }
            remove { this.DragDrop -= value; }
        }

        event DragEventHandler ITreeControl.DragEnter
        {
            add { this.DragEnter += value; }
            remove { this.DragEnter -= value; }
        }

        event EventHandler ITreeControl.DoubleClick
        {
            add { this.DoubleClick += value; }
            remove { this.DoubleClick -= value; }
        }

        System.Drawing.Point ITreeControl.PointToClient(System.Drawing.Point p)
        {
            return PointToClient(p);
        }
    }
}
