/*
 * Shows a lazily loaded tree whose contents come from an asynchronous model. SetModelAsync stores
 * the model and fills the top level with the root's children. Each AsyncNode whose model reports
 * children gets a single "Loading..." placeholder, so it shows an expand button. Expanding the
 * node runs ExpandAsync once, and that reaches CreateNodesAsync. CreateNodesAsync awaits
 * GetChildrenAsync with the control-wide cancellation token, then replaces the collection's
 * contents. Load failures go to LoadError subscribers, Dispose cancels the token so pending loads
 * end quietly, and node text is owner-drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Controls.Controllers;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Controls;
using System.Threading.Tasks;
using System.Linq;
using System.Threading;

namespace MELMELIA.Controls
{
    #region EventArgs, Delegates & Interfaces

    /// <summary>
    /// Custom EventArgs class used in the AnnotatedTreeView.
    /// </summary>
    public class AnnotateNodeEventArgs : EventArgs
    {
        /// <summary>
        /// Event data holding a node, a point and a Graphics, all fixed at construction and exposed
        /// read-only.
        /// </summary>
        public AnnotateNodeEventArgs(TreeNode treeNode, Point point, Graphics graphics)
        { 
            m_node = treeNode;
            m_point = point;
            m_graphics = graphics;
        }

        public TreeNode Node { get { return m_node; } }
        public Point Point { get { return m_point; } } 
        public Graphics Graphics { get { return m_graphics; }}

        private readonly TreeNode m_node;
        private readonly Point m_point;
        private readonly Graphics m_graphics;
    }

    #endregion

    /// <summary>
    /// Passed to LoadError for each load failure; a handler sets Handled to true to mark the
    /// exception as dealt with, otherwise it keeps propagating.
    /// </summary>
    public class AsyncLoadErrorEventArgs : EventArgs
    {
        public Exception Exception { get; }
        public bool Handled { get; set; }

        public AsyncLoadErrorEventArgs(Exception e)
        {
            Exception = e;
        }

        public override string ToString()
        {
            return Exception.Dump();
        }
    }

    public class AsyncTreeView : TreeView
    {
        /// <summary>
        /// Never returns null: whenever m_model is null it falls back to the shared empty model.
        /// </summary>
        public IAsyncTreeViewModel Model => m_model ?? NullAsyncTreeViewModel.Instance;
        public event EventHandler<AsyncLoadErrorEventArgs> LoadError;

        public AsyncTreeView()
        {
            // OwnerDrawText makes the control call OnDrawNode for each node's text, while the
            // system still draws lines and expand buttons.
            DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Cancelling the shared token lets any GetChildrenAsync still pending end with
                    // OperationCanceledException, which CreateNodesAsync swallows.
                    m_cancellation.Cancel();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Walks the path level by level from the top-level nodes, matching each model by reference
        /// identity rather than Equals, and loads each matched node's children before searching the
        /// next level. It stops at the first model it cannot find and selects the deepest match.
        /// Example: for path [A, B, C] where C is not under B, A and B are loaded and B is
        /// selected. If A is not found, the selection is unchanged.
        /// </summary>
        public async Task SelectNodeAsync(IEnumerable<IAsyncTreeViewNode> path)
        {
            TreeNodeCollection nodes = Nodes;
            AsyncNode currentNode = null;

            foreach (IAsyncTreeViewNode nodeModel in path)
            {
                AsyncNode treeNode = nodes
                    .OfType<AsyncNode>()
                    .FirstOrDefault(n => ReferenceEquals(n.Model, nodeModel));

                if (treeNode == null)
                {
                    break;
                }

                nodes = treeNode.Nodes;
                currentNode = treeNode;

                // Returns at once if this node was already marked populated, even while its first
                // load is still running; in that case the next level holds only the placeholder,
                // which OfType filters out, so the walk stops.
                await treeNode.ExpandAsync();
            }

            if (currentNode != null)
            {
                SelectedNode = currentNode;
            }
        }

        /// <summary>
        /// The model is stored before loading, so Model already reflects it while the top-level
        /// nodes are being replaced.
        /// </summary>
        public async Task SetModelAsync(IAsyncTreeViewModel model)
        {
            m_model = model;
            await CreateNodesAsync(Nodes, m_model.Root);
        }

        /// <summary>
        /// Shared by the top level and by every node expansion. It fetches the children first and
        /// only then touches the collection. It checks IsDisposed because the control may have been
        /// disposed during the await. BeginUpdate/EndUpdate wrap the refill so the tree repaints
        /// once, and the finally still runs EndUpdate if building a child throws.
        /// </summary>
        private async Task CreateNodesAsync(TreeNodeCollection collection, IAsyncTreeViewNode model)
        {
            try
            {
                IEnumerable<IAsyncTreeViewNode> children = await model.GetChildrenAsync(m_cancellation.Token);

                if (IsDisposed)
                {
                    return;
                }

                BeginUpdate();

                try
                {
                    // Clearing removes the placeholder child, or any earlier children, before the
                    // real ones are added.
                    collection.Clear();

                    foreach (IAsyncTreeViewNode childModel in children)
                    {
                        var childNode = new AsyncNode(this, childModel);
                        collection.Add(childNode);
                    }
                }
                finally
                {
                    EndUpdate();
                }
            }
            catch (OperationCanceledException)
            {
                // The tree view has been released, so the task associated with the operation was cancelled.
            }
            catch (AggregateException e)
            {
                // Handle runs TryHandleException on each inner exception and throws a new
                // AggregateException holding only the ones left unhandled.
                e.Handle(TryHandleException);
            }

            // Only handle exceptions that we haven't already handles within the operation.
            catch (Exception e) when (TryHandleException(e))
            {
            }
        }

        /// <summary>
        /// Returns true only when there is a LoadError subscriber and it set Handled. Used as the
        /// exception filter above, a false result lets the exception propagate to whoever awaits
        /// CreateNodesAsync.
        /// </summary>
        private bool TryHandleException(Exception e)
        {
            if (LoadError != null)
            {
                var args = new AsyncLoadErrorEventArgs(e);
                LoadError(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }

            return false;
        }

        private IAsyncTreeViewModel m_model = NullAsyncTreeViewModel.Instance;
        /// <summary>
        /// One token source for the control's whole lifetime; every load uses its token.
        /// </summary>
        private readonly CancellationTokenSource m_cancellation = new CancellationTokenSource();

        /// <summary>
        /// Being async void, this returns to WinForms at the first incomplete await, so the node
        /// expands at once showing the placeholder until the children arrive.
        /// </summary>
        protected override async void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            await ((AsyncNode)e.Node).ExpandAsync();
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);

            Rectangle bounds = e.Node.Bounds;

            // If the height or width are zero or negative then there is nothing to draw.
            if (bounds.Height < 1 || bounds.Width < 1)
            {
                return;
            }

            // Selected nodes get the highlight background; all others get the window background,
            // painted over the node's full bounds.
            Brush backgroundBrush = (e.State & TreeNodeStates.Selected) != 0 ? SystemBrushes.Highlight : SystemBrushes.Window;

            e.Graphics.FillRectangle(backgroundBrush, bounds);

            Font nodeFont = e.Node.NodeFont ?? Font;
            Color textColour = GetNodeTextColour(e);

            // Shifts the text 2 pixels right and 1 up while keeping its size: bounds (10, 20, 50,
            // 16) give (12, 19, 50, 16).
            var textBounds = new Rectangle(bounds.X + 2, bounds.Y - 1, bounds.Width, bounds.Height);

            // Draw text to avoid extra space around text
            TextRenderer.DrawText(
                e.Graphics,
                e.Node.Text,
                nodeFont,
                textBounds,
                textColour,
                TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding
            );
        }

        /// <summary>
        /// Grayed takes priority over Selected, and Selected over the node's own colour, so a red
        /// error node is drawn in highlight text while selected.
        /// </summary>
        private static Color GetNodeTextColour(DrawTreeNodeEventArgs e)
        {
            if ((e.State & TreeNodeStates.Grayed) != 0)
            {
                return SystemColors.GrayText;
            }

            if ((e.State & TreeNodeStates.Selected) != 0)
            {
                return SystemColors.HighlightText;
            }

            return e.Node.ForeColor;
        }

        /// <summary>
        /// A TreeNode tied to its model and owning tree; Tag also holds the model.
        /// </summary>
        private class AsyncNode : TreeNode
        {
            public IAsyncTreeViewNode Model { get; }

            public AsyncNode(AsyncTreeView tree, IAsyncTreeViewNode model)
            {
                m_tree = tree;
                Model = model;

                Text = model.Text;
                Tag = model;

                if (model.IsError)
                {
                    ForeColor = Color.Red;
                }

                // The placeholder makes the expand button appear, so BeforeExpand fires before any
                // real children exist.
                if (model.HasChildren)
                {
                    Nodes.Add(CreateTemporaryNode());
                }
            }

            /// <summary>
            /// The flag is set before awaiting, so a second expansion during loading starts no new
            /// load. Children load at most once per node, and collapsing then re-expanding does not
            /// refresh them.
            /// </summary>
            public async Task ExpandAsync()
            {
                if (m_isPopulated)
                {
                    return;
                }

                m_isPopulated = true;
                await m_tree.CreateNodesAsync(Nodes, Model);
            }

            private static TreeNode CreateTemporaryNode()
            {
                return new TreeNode("Loading...")
                {
                    ForeColor = SystemColors.GrayText
                };
            }

            private readonly AsyncTreeView m_tree;
            private bool m_isPopulated;
        }

        /// <summary>
        /// Acts as both the model and its own childless root, so loading it leaves the tree empty.
        /// </summary>
        private class NullAsyncTreeViewModel : IAsyncTreeViewModel, IAsyncTreeViewNode
        {
            public static readonly NullAsyncTreeViewModel Instance = new NullAsyncTreeViewModel();

            private NullAsyncTreeViewModel()
            {
            }

            public IAsyncTreeViewNode Root => this;
            public Uri Uri => new Uri("", UriKind.Relative);
            public string Text => "";
            public bool IsError => false;
            public bool HasChildren => false;

            public Task<IEnumerable<IAsyncTreeViewNode>> GetChildrenAsync(CancellationToken token)
            {
                return Task.FromResult(Enumerable.Empty<IAsyncTreeViewNode>());
            }
        }
    }
}
