/*
 * Adds owner-drawn node annotations and rule-based multi-selection to a configurable tree view.
 * After the base draws each node, AnnotateNode subscribers get the node, its Graphics and a point
 * just right of the node, so they can paint extra marks. GetSelection turns each click into a
 * single, ctrl-toggle or shift-range selection. Both multi modes need MultiSelectEnabled, and the
 * nodes involved must pass IsNodeMultiSelectable. Shift ranges and shift-arrow navigation walk the
 * same node order from GetAllNodes, keeping only multi-selectable nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.Controls.Trees
{
    public class AnnotatedTreeView : ConfigurableTreeView
    {
        /// <summary>
        /// The bold font is built from the control's Font the first time BoldFont is read and then
        /// cached, so later Font changes are not reflected.
        /// </summary>
        private readonly Lazy<Font> m_boldFont;

        public event EventHandler<AnnotateNodeEventArgs> AnnotateNode;

        /// <summary>
        /// Complimentary predicate to MultiSelectEnabled: if a node is NOT treated as multi-selectable, then it
        /// cannot be multi-selected.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Func<TreeNode, bool> IsNodeMultiSelectable { get; set; } = _ => false;

        [DefaultValue(false)]
        [Browsable(true)]
        [Description("True to enable multi-select for this treeview. Also requires IsNodeMultiSelectable predicate to be set.")]
        public bool MultiSelectEnabled { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Font BoldFont => m_boldFont.Value;

        public AnnotatedTreeView()
        {
            m_boldFont = new Lazy<Font>(() => new Font(Font, FontStyle.Bold));
        }

        protected override void Dispose(bool disposing)
        {
            // Only a font that was actually created is disposed; reading Value otherwise would
            // build a font just to dispose it.
            if (disposing && m_boldFont.IsValueCreated)
            {
                m_boldFont.Value.Dispose();
            }
            base.Dispose(disposing);
        }

        public bool SingleNodeSelected(out TreeNode selectedNode)
        {
            // Try-style result: true with the node when exactly one node is selected, otherwise
            // false with null.
            selectedNode = SelectedNodesCount == 1 ? SelectedNodes.Single() : null;
            return SelectedNodesCount == 1;
        }

        public void SetSelectedNodes(IEnumerable<TreeNode> nodes)
        {
            // An empty sequence clears the selection; otherwise the first node goes to
            // ChangeSelection with the full set. The sequence can be enumerated more than once, so
            // a materialized collection keeps the results consistent.
            if (!nodes.Any())
            {
                ClearSelection();
            }
            else
            {
                ChangeSelection(nodes, nodes.First(), true);
            }
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);

            if (AnnotateNode != null)
            {
                var bounds = e.Node.Bounds;
                // The annotation starts 6 pixels past the node's right edge, level with its top:
                // bounds X=10, Width=50 gives x=66.
                var annotatePoint = new Point(bounds.X + bounds.Width + 6, bounds.Y);
                AnnotateNode(this, new AnnotateNodeEventArgs(e.Node, annotatePoint, e.Graphics));
            }
        }

        protected override IEnumerable<TreeNode> GetSelection(TreeNode justSelected, List<TreeNode> previouslySelected, NodeSelectionMode selectionMode)
        {
            // If any of these checks fails, the result falls back to plain single selection, so
            // Ctrl and Shift act like a click until there is a prior selection and a shift anchor.
            if (!MultiSelectEnabled || previouslySelected == null || previouslySelected.Count == 0 || ShiftClickStart == null)
            { 
                return new[] { justSelected };
            }
            switch (selectionMode)
            {
                case NodeSelectionMode.CtrlClick:
                    return GetCtrlClickSelection(justSelected, previouslySelected);
                case NodeSelectionMode.ShiftClick:
                    return GetShiftClickSelection(justSelected);
                case NodeSelectionMode.Click:
                    return new[] { justSelected };
                default:
                    throw new NotSupportedException("Unsupported selection mode.");
            }
        }

        private IEnumerable<TreeNode> GetCtrlClickSelection(TreeNode justSelected, List<TreeNode> previouslySelected)
        {
            // The caller's list is changed in place and returned; ctrl-clicking an already
            // selected node removes it.
            if (previouslySelected.Contains(justSelected))
            {
                // Toggle off
                previouslySelected.Remove(justSelected);
                return previouslySelected;
            }
            // A node is added only if it and at least one already selected node pass
            // IsNodeMultiSelectable; otherwise the selection restarts with just this node.
            if (previouslySelected.Any(n => IsNodeMultiSelectable(n)) && IsNodeMultiSelectable(justSelected))
            {
                // Toggle on
                previouslySelected.Add(justSelected);
                return previouslySelected;
            }

            return new[] { justSelected };
        }

        private IEnumerable<TreeNode> GetShiftClickSelection(TreeNode justSelected)
        {
            // A range needs both the anchor and the clicked node to be multi-selectable; otherwise
            // the click selects one node.
            if (IsNodeMultiSelectable(ShiftClickStart) && IsNodeMultiSelectable(justSelected))
            {
                return GetMultiSelectNodeRange(ShiftClickStart, justSelected);
            }
            return new[] { justSelected };
        }

        /// <summary>
        /// Get all nodes between a and b. a and b defined in a depth first way in the tree.
        /// This will also include nodes between a and b at different parent levels
        /// </summary>
        private IEnumerable<TreeNode> GetMultiSelectNodeRange(TreeNode a, TreeNode b)
        {
            if (!IsNodeMultiSelectable(a) || !IsNodeMultiSelectable(b))
            {
                throw new InvalidOperationException("Can only select ranges of multi-selectable nodes.");
            }
            if (a == b)
            {
                yield return a;
                yield break;
            }
            var start = (TreeNode)null;
            var yielding = false;

            // Only multi-selectable nodes are walked, in GetAllNodes order, so other nodes in
            // between are skipped. Example: with order n1, n2, n3, n4 and a=n3, b=n1, yielding
            // starts at n1, emits n1, n2, n3 and stops.
            foreach (var node in GetAllNodes().Where(n => IsNodeMultiSelectable(n)))
            {
                if (!yielding && (node == a || node == b))
                {
                    start = node; // Starting point is whichever comes first in the sequence
                    yielding = true;
                }
                if (yielding)
                {
                    yield return node;
                }
                // start holds whichever endpoint came first, so meeting the other one ends the
                // range; it is yielded before stopping, which makes both ends inclusive.
                if ((node == a || node == b) && node != start)
                {
                    // We've found both a and b
                    yield break;
                }
            }
        }

        protected override TreeNode GetNextNode(Keys keys, NodeSelectionMode mode)
        {
            // Shift-arrow extension moves among multi-selectable nodes only; every other case uses
            // the base navigation.
            if (mode == NodeSelectionMode.ShiftClick && MultiSelectEnabled && IsNodeMultiSelectable(CurrentNode))
            {
                // Keys.Up walks backwards through the order; any other key walks forwards.
                return GetNextMultiSelectNode(keys == Keys.Up);
            }
            return base.GetNextNode(keys, mode);
        }

        private TreeNode GetNextMultiSelectNode(bool previous)
        {
            var candidates = GetAllNodes().Where(n => IsNodeMultiSelectable(n));
            if (previous)
            {
                candidates = candidates.Reverse();
            }
            // The flag marks that CurrentNode was passed, so the next candidate is returned. The
            // result is null when CurrentNode is last in that direction or not a candidate.
            var nextReturnNext = false;
            foreach (var candidate in candidates)
            {
                if (nextReturnNext)
                {
                    return candidate;
                }
                if (candidate == CurrentNode)
                {
                    nextReturnNext = true;
                }
            }
            return null;
        }

        private IEnumerable<TreeNode> GetAllNodes()
        {
            // Each root is followed by the nodes from GetAllSubNodes, giving the one ordering that
            // range selection and navigation share.
            foreach (TreeNode node in Nodes)
            {
                foreach (var candidate in GetAllSubNodes(node))
                {
                    yield return candidate;
                }
            }
        }
    }

    public class AnnotateNodeEventArgs : EventArgs
    {
        private readonly TreeNode m_node;
        private readonly Point m_point;
        private readonly Graphics m_graphics;

        public TreeNode Node => m_node;

        public Point Point => m_point;

        public Graphics Graphics => m_graphics;

        public AnnotateNodeEventArgs(TreeNode treeNode, Point point, Graphics graphics)
        {
            m_node = treeNode;
            m_point = point;
            m_graphics = graphics;
        }
    }
}
