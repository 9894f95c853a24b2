/*
 * Replaces the TreeView's built-in selection with a list of selected nodes whose contents each
 * subclass decides in GetSelection, and fills the tree from models through SetModel.
 * OnBeforeSelect cancels native selection, while mouse clicks, drags and arrow keys go through
 * ExpandCollapseOrChangeSelection or OnKeyDown to SetSelection. SetSelection asks GetSelection for
 * the new set, moves the shift anchor and CurrentNode, and hands the set to ChangeSelection.
 * ChangeSelection stores the set, resets all node colours, paints the selected nodes and raises
 * SelectionChanged. An Updater from GetUpdater switches that painting off until it is disposed, so
 * a batch of changes is repainted once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.TreeModel;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Abstract: every subclass supplies GetSelection, which turns a click, shift-click or
    /// ctrl-click into the full new selection; the attributes name ConcreteConfigurableTreeView as
    /// a concrete type for it.
    /// </summary>
    [System.ComponentModel.TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteConfigurableTreeView))]
    public abstract class ConfigurableTreeView : TreeView
    {
        /// <summary>
        /// Tells GetSelection which gesture caused the change; arrow keys map to Click, or to
        /// ShiftClick when exactly Shift is held.
        /// </summary>
        public enum NodeSelectionMode
        {
            Click,
            ShiftClick,
            CtrlClick,
        }

        /// <summary>
        /// Raised at the end of every ChangeSelection, including ClearSelection and the automatic
        /// selection on first focus, even when the new set equals the old one.
        /// </summary>
        public event Action SelectionChanged;

        /// <summary>
        /// The node that keyboard navigation moves from; the getter returns null once that node has
        /// left its tree (its TreeView is null), so OnKeyDown's null checks also cover nodes
        /// dropped by SetModel or Nodes.Clear.
        /// </summary>
        protected TreeNode CurrentNode
        {
            get
            {
                if (m_lastCurrentNode == null || m_lastCurrentNode.TreeView == null)
                {
                    return null;
                }
                return m_lastCurrentNode;
            }

            set
            {
                m_lastCurrentNode = value;
            }
        }

        /// <summary>
        /// Read only by SetSelection: when true, a shift selection onto a node under another parent
        /// keeps the existing anchor instead of moving it.
        /// </summary>
        public bool AllowSelectAcrossParents { get; set; }

        /// <summary>
        /// Returns m_selectedNodes itself; because ChangeSelection swaps in a new list, a reference
        /// taken earlier keeps showing the old set.
        /// </summary>
        public IEnumerable<TreeNode> SelectedNodes
        {
            get
            {
                return m_selectedNodes;
            }
        }

        public int SelectedNodesCount
        {
            get
            {
                return m_selectedNodes.Count;
            }
        }

        /// <summary>
        /// Anchor for shift ranges; every selection moves it to the just-selected node except a
        /// shift selection that stays under the anchor's parent or crosses parents with
        /// AllowSelectAcrossParents set.
        /// </summary>
        private TreeNode m_shiftClickStart;
        /// <summary>
        /// Backing field for CurrentNode; ExpandCollapseOrChangeSelection reads it directly, so
        /// there a node removed from the tree still counts as current.
        /// </summary>
        private TreeNode m_lastCurrentNode;
        /// <summary>
        /// GetSelection is handed this same list as previouslySelected and may edit it in place;
        /// ChangeSelection then replaces it with a copy of the result.
        /// </summary>
        protected List<TreeNode> m_selectedNodes = new List<TreeNode>();

        /// <summary>
        /// When true, PaintNodesRecursive also colours every descendant of each selected node.
        /// </summary>
        protected bool m_paintChildNodes;

        /// <summary>
        /// Switches selection painting off from construction until disposal; the flag is static, so
        /// it affects every ConfigurableTreeView, and disposing any one Updater turns painting back
        /// on for all of them.
        /// </summary>
        public class Updater : IDisposable
        {
            private bool m_isDisposed;
            private ConfigurableTreeView m_treeview;
            /// <summary>
            /// Static and shared across all trees; each paint method checks it through
            /// PaintingEnabled before touching any colour.
            /// </summary>
            private static bool m_paintingEnabled = true;

            public Updater(ConfigurableTreeView treeview)
            {
                this.m_treeview = treeview;
                m_paintingEnabled = false;
            }

            public static bool PaintingEnabled
            {
                get
                {
                    return m_paintingEnabled;
                }
            }

            /// <summary>
            /// The finalizer path passes false, which skips re-enabling painting, so an Updater
            /// must be disposed explicitly, for example in a using block.
            /// </summary>
            ~Updater()
            {
                Dispose(false);
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Re-enables painting before repainting, because RemovePaintFromNodes and
            /// PaintSelectedNodes do nothing while the flag is false; selection changes made
            /// meanwhile have already updated m_selectedNodes and raised SelectionChanged, so only
            /// the colours are caught up here.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!this.m_isDisposed)
                {
                    if (disposing)
                    {
                        m_paintingEnabled = true;
                        if (this.m_treeview != null)
                        {
                            m_treeview.RemovePaintFromNodes();
                            m_treeview.PaintSelectedNodes();
                        }
                    }
                }
                // Set on both paths so a second Dispose call does nothing.
                this.m_isDisposed = true;
            }
        }

        /// <summary>
        /// Builds TreeNodes from a model tree while the models accept it: VisitEnter adds a node,
        /// carrying the model's Text and Tag, to the collection on top of the stack and pushes that
        /// node's children, and VisitLeave pops. Example: model A with child B adds A to
        /// tree.Nodes, pushes A.Nodes, adds B there, pushes and pops B.Nodes, then pops A.Nodes.
        /// </summary>
        private class MyVisitor : ITreeModelVisitor
        {
            private Stack<TreeNodeCollection> m_stack = new Stack<TreeNodeCollection>();

            public MyVisitor(TreeView tree)
            {
                this.m_stack.Push(tree.Nodes);
            }

            public bool VisitEnter(ITreeModel model)
            {
                TreeNode new_node = new TreeNode(model.Text);
                new_node.Tag = model.Tag;
                m_stack.Peek().Add(new_node);
                m_stack.Push(new_node.Nodes);
                return true;
            }

            public void VisitLeave(ITreeModel model)
            {
                m_stack.Pop();
            }
        }

        /// <summary>
        /// The result becomes the whole new selection. shiftClickStart is null until a first
        /// selection has been made through SetSelection, and previouslySelected is the live
        /// m_selectedNodes list.
        /// </summary>
        public abstract IEnumerable<TreeNode> GetSelection(TreeNode justSelected, TreeNode shiftClickStart, List<TreeNode> previouslySelected, NodeSelectionMode selectionMode);

        /// <summary>
        /// Clearing Nodes detaches every old node, but m_selectedNodes is left untouched, so it can
        /// still hold detached nodes until the next selection change.
        /// </summary>
        public void SetModel(IEnumerable<ITreeModel> models)
        {
            Nodes.Clear();
            var visitor = new MyVisitor(this);
            models.ForEach(m => m.Accept(visitor));
        }

        /// <summary>
        /// Drops the native SelectedNode and repaints from m_selectedNodes so the built-in
        /// highlight never shows; the selection list itself is unchanged.
        /// </summary>
        protected sealed override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);

            SelectedNode = null;
            RemovePaintFromNodes();
            PaintSelectedNodes();
        }

        /// <summary>
        /// Cancels before base raises BeforeSelect, so handlers see the request already cancelled;
        /// selection changes come only through SetSelection and ChangeSelection.
        /// </summary>
        protected sealed override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            SelectedNode = null;
            e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        /// <summary>
        /// Dragging a node outside the selection selects it first, so the drag starts from the node
        /// under the pointer; dragging a node already in the selection keeps the whole set unless
        /// exactly Shift is held.
        /// </summary>
        protected sealed override void OnItemDrag(ItemDragEventArgs e)
        {
            if (!m_selectedNodes.Contains(e.Item as TreeNode) ||
                (ModifierKeys == Keys.Shift))
            {
                ExpandCollapseOrChangeSelection(e.Button, e.Item as TreeNode);
            }
            base.OnItemDrag(e);
        }

        /// <summary>
        /// Base raises NodeMouseClick first, so its handlers still see the old selection.
        /// </summary>
        protected sealed override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            ExpandCollapseOrChangeSelection(e.Button, e.Node);
        }

        /// <summary>
        /// With exactly Ctrl held, Ctrl+C copies the selected nodes' texts one per line in
        /// selection order and every other Ctrl key is ignored; otherwise arrow keys move from
        /// CurrentNode, and exactly Shift turns the move into a ShiftClick range from
        /// m_shiftClickStart.
        /// </summary>
        protected sealed override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (ModifierKeys == Keys.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    var examples = string.Join("\r\n", m_selectedNodes.Select(n => n.Text).ToArray());
                    ClipboardUtils.TrySetText(this, examples);
                }
                return;
            }
            var usePrev = ModifierKeys == Keys.Shift;
            var selectionMode = usePrev ? NodeSelectionMode.ShiftClick : NodeSelectionMode.Click;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (CurrentNode == null)
                    {
                        break;
                    }
                    // With Shift the move stays among siblings, so a keyboard range never leaves
                    // the anchor's parent; without it PrevVisibleNode can step into the last
                    // visible child of an expanded sibling or up to the parent.
                    var NodeToSelect = usePrev ? CurrentNode.PrevNode : CurrentNode.PrevVisibleNode;
                    if (NodeToSelect == null)
                    {
                        break;
                    }
                    SetSelection(NodeToSelect, m_shiftClickStart, m_selectedNodes, selectionMode);
                    NodeToSelect.EnsureVisible();
                    break;

                case Keys.Down:
                    if (CurrentNode == null)
                    {
                        break;
                    }
                    // As with Up: the next sibling when Shift is held, otherwise the next visible
                    // node, which is the first child of an expanded node.
                    NodeToSelect = usePrev ? CurrentNode.NextNode : CurrentNode.NextVisibleNode;
                    if (NodeToSelect == null)
                    {
                        break;
                    }
                    SetSelection(NodeToSelect, m_shiftClickStart, m_selectedNodes, selectionMode);
                    NodeToSelect.EnsureVisible();
                    break;

                case Keys.Left:
                    // A collapsed root has nowhere to go; an expanded node with children collapses
                    // first, and only a second Left moves the selection to the parent.
                    if (CurrentNode == null || (CurrentNode.Parent == null && !CurrentNode.IsExpanded))
                    {
                        break;
                    }
                    if (CurrentNode.Nodes.Count > 0 && CurrentNode.IsExpanded)
                    {
                        CurrentNode.Collapse();
                        break;
                    }
                    SetSelection(CurrentNode.Parent, m_shiftClickStart, m_selectedNodes, selectionMode);
                    break;

                case Keys.Right:
                    // Mirrors Left: a leaf is ignored, a collapsed node expands, and only an
                    // already expanded node moves the selection to its first child.
                    if (CurrentNode == null || CurrentNode.Nodes.Count <= 0)
                    {
                        break;
                    }
                    if (CurrentNode.IsExpanded)
                    {
                        this.SetSelection(CurrentNode.Nodes[0], m_shiftClickStart, m_selectedNodes, selectionMode);
                        break;
                    }
                    CurrentNode.Expand();
                    break;

                // Empties the selection and raises SelectionChanged but leaves CurrentNode and the
                // shift anchor as they were.
                case Keys.Escape:
                    ClearSelection();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// On focus with nothing selected, the first root node is selected as a plain click so
        /// keyboard navigation has a CurrentNode; with a selection, it is only repainted because
        /// PaintNodesRecursive's colours depend on Focused.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (m_selectedNodes.Count == 0)
            {
                var node = Nodes.OfType<TreeNode>().FirstOrDefault();
                if (node != null)
                {
                    var selectedNodes = GetSelection(node, node, new List<TreeNode>(), NodeSelectionMode.Click);
                    CurrentNode = node;
                    ChangeSelection(selectedNodes);
                }
            }
            else
            {
                PaintSelectedNodes();
            }
        }

        /// <summary>
        /// Repaints because the selected nodes' colours depend on whether the tree has focus.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            PaintSelectedNodes();
        }

        /// <summary>
        /// Reads the cursor position rather than the event's, ignores hits on the expand/collapse
        /// button, and does nothing until a current node exists from OnGotFocus or an earlier
        /// selection. Ctrl+left goes through CtrlClick even on the current node, and any other
        /// click on the current node is ignored.
        /// </summary>
        private void ExpandCollapseOrChangeSelection(MouseButtons button, TreeNode node)
        {
            var info = this.HitTest(this.PointToClient(Cursor.Position));
            // Currently ignoring clicks on [+] and [-] buttons
            if (info.Location == TreeViewHitTestLocations.PlusMinus)
            {
                return;
            }
            // Don't use IsControlKeyDown here due to instances where external windows that have transferred
            // windows focus (via SwitchToThisWindow) does not have the pressed keyboard states. 
            if (m_lastCurrentNode != null)
            {
                // ModifierKeys is matched exactly, so Ctrl+Shift counts as neither and a left
                // click with both held falls through to a plain Click.
                if (ModifierKeys == Keys.Control &&
                    button == MouseButtons.Left)
                {
                    SetSelection(node, m_shiftClickStart, m_selectedNodes, NodeSelectionMode.CtrlClick);
                }
                
                else if (node != m_lastCurrentNode)
                {
                    if (ModifierKeys == Keys.Shift &&
                        button == MouseButtons.Left)
                    {
                        SetSelection(node, m_shiftClickStart, m_selectedNodes, NodeSelectionMode.ShiftClick);
                    }

                    else if (button == MouseButtons.Right && m_selectedNodes.Contains(node))
                    {
                        // Right-clicking a node inside the selection leaves both the selection and
                        // CurrentNode unchanged.
                        return;
                    }

                    else
                    {
                        // Any other case, including a right click outside the selection, replaces
                        // the selection as a plain click.
                        SetSelection(node, m_shiftClickStart, m_selectedNodes, NodeSelectionMode.Click);
                    }
                }
            }
        }

        /// <summary>
        /// Computes the new set with the old anchor first, then moves the anchor. Example: click B
        /// sets the anchor to B; shift-click D under the same parent selects B..D and keeps the
        /// anchor at B; a following shift-click on A selects A..B.
        /// </summary>
        private void SetSelection(TreeNode justSelected, TreeNode shiftClickStart, List<TreeNode> previouslySelected, NodeSelectionMode selectionMode)
        {
            var nodesToSelect = GetSelection(justSelected, shiftClickStart, previouslySelected, selectionMode);
            if (selectionMode != NodeSelectionMode.ShiftClick ||
                shiftClickStart == null ||
                (shiftClickStart.Parent != justSelected.Parent && !AllowSelectAcrossParents))
            {
                // No shift-clicking between two different nodes.
                m_shiftClickStart = justSelected;
            }

            CurrentNode = justSelected;
            ChangeSelection(nodesToSelect);
        }

        /// <summary>
        /// Copies the result into a new list, so later edits to the list GetSelection was handed or
        /// returned cannot change the stored selection.
        /// </summary>
        private void ChangeSelection(IEnumerable<TreeNode> nodesToSelect)
        {
            m_selectedNodes = new List<TreeNode>(nodesToSelect);
            RemovePaintFromNodes();
            PaintSelectedNodes();
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Collects the node and all its descendants depth-first: for A with children B (which has
        /// child C) and D, the result is A, B, C, D.
        /// </summary>
        protected List<TreeNode> GetAllSubNodes(TreeNode parentNode)
        {
            var allNodesInTree = new List<TreeNode>();
            allNodesInTree.Add(parentNode);
            if (parentNode.Nodes != null)
            {
                foreach (TreeNode node in parentNode.Nodes)
                {
                    allNodesInTree.AddRange(GetAllSubNodes(node));
                }
            }
            return allNodesInTree;
        }

        /// <summary>
        /// Resets every node in the tree to the tree's own colours before PaintSelectedNodes
        /// recolours the selection; skipped while an Updater holds painting off.
        /// </summary>
        private void RemovePaintFromNodes()
        {
            if (Updater.PaintingEnabled)
            {
                foreach (TreeNode node in this.Nodes)
                {
                    RemovePaintFromNodesRecursive(node);
                }
            }
        }

        private void RemovePaintFromNodesRecursive(TreeNode parentNode)
        {
            if (Updater.PaintingEnabled)
            {
                parentNode.BackColor = this.BackColor;
                parentNode.ForeColor = this.ForeColor;
                foreach (TreeNode node in parentNode.Nodes)
                {
                    RemovePaintFromNodesRecursive(node);
                }
            }
        }
        private void PaintSelectedNodes()
        {
            if (Updater.PaintingEnabled)
            {
                foreach (TreeNode node in m_selectedNodes)
                {
                    PaintNodesRecursive(node);
                }
            }
        }

        /// <summary>
        /// Focused tree: system highlight colours; unfocused: Control background with the tree's
        /// own fore colour, so the selection stays visible without focus.
        /// </summary>
        private void PaintNodesRecursive(TreeNode node)
        {
            if (Updater.PaintingEnabled)
            { 
                node.BackColor = this.Focused ? System.Drawing.SystemColors.Highlight : System.Drawing.SystemColors.Control;
                node.ForeColor = this.Focused ? System.Drawing.SystemColors.HighlightText : this.ForeColor;
                if (m_paintChildNodes)
                {
                    foreach (TreeNode n in node.Nodes)
                    {
                        PaintNodesRecursive(n);
                    }
                }
            }
        }

        public void ClearSelection()
        {
            ChangeSelection(new List<TreeNode>());
        }

        public void AddNewNode(TreeNode nodeToAdd)
        {
            Nodes.Add(nodeToAdd);
        }

        /// <summary>
        /// Uses the CtrlClick path, so whether the node is added, toggled off or replaces the
        /// selection depends on the subclass's GetSelection.
        /// </summary>
        public void AddNodeToSelection(TreeNode nodeToAddToSelection)
        {
            SetSelection(nodeToAddToSelection, m_shiftClickStart, m_selectedNodes, NodeSelectionMode.CtrlClick);
        }

        /// <summary>
        /// Dispose the returned object to turn painting back on; see Updater.
        /// </summary>
        public IDisposable GetUpdater()
        {
            return new Updater(this);
        }
    }

    /// <summary>
    /// Has no selection rule: any click, key or first focus that reaches GetSelection throws
    /// NotSupportedException.
    /// </summary>
    class ConcreteConfigurableTreeView : ConfigurableTreeView
    {
        public override IEnumerable<TreeNode> GetSelection(TreeNode justSelected, TreeNode shiftClickStart, List<TreeNode> previouslySelected, NodeSelectionMode selectionMode)
        {
            throw new NotSupportedException();
        }
    }
}
