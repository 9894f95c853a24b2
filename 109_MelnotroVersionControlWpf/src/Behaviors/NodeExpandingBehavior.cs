/*
 * When the grid's items source changes and its view is a tree list, walks the nodes depth-first
 * and expands each node that has children, stopping wherever a node's content or its first child's
 * content is a preview tree item. After the grid loads, it also listens for node expansion on that
 * tree view so that expanding a node selects its row. Handlers are added in OnAttached and Loaded
 * and removed in OnDetaching.
 */
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.Tree;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows;

namespace Melnotro.VersionControl.Wpf.Behaviors
{
    public class NodeExpandingBehavior : Behavior<Grid>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.ItemsSourceChanged += OnAssociatedObjectItemsSourceChanged;
            AssociatedObject.Loaded += OnAssociatedObjectLoaded;
        }

        /// <summary>
        /// The tree view is hooked only if the grid's view is a TreeListView when Loaded fires;
        /// other view types get no expansion-driven selection.
        /// </summary>
        private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
            if (AssociatedObject.View is TreeListView treeListView)
            {
                treeListView.NodeExpanding += OnTreeListViewNodeExpanding;
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ItemsSourceChanged -= OnAssociatedObjectItemsSourceChanged;
            AssociatedObject.Loaded -= OnAssociatedObjectLoaded;

            if (AssociatedObject.View is TreeListView treeListView)
            {
                treeListView.NodeExpanding -= OnTreeListViewNodeExpanding;
            }

            base.OnDetaching();
        }

        private void OnAssociatedObjectItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            if (AssociatedObject.View is TreeListView treeListView)
            Expand(treeListView.Nodes);
        }

        private void Expand(TreeListNodeCollection nodes)
        {
            foreach (var node in nodes)
            {
                // HasChildren is tested first, so Nodes[0] is read only for nodes that report
                // children; a skipped node stays collapsed and its subtree is not visited.
                if (!node.HasChildren || node.Content is IPreviewTreeItem || node.Nodes[0].Content is IPreviewTreeItem)
                {
                    continue;
                }

                node.IsExpanded = true;
                // Recursion descends only through nodes just expanded, so each expanded path ends
                // at a leaf or a preview item.
                Expand(node.Nodes);
            }
        }
        
        private void OnTreeListViewNodeExpanding(object sender, TreeListNodeAllowEventArgs e)
        {
            // e.Row is the data item of the node being expanded; it becomes the grid's selected
            // item.
            AssociatedObject.SelectedItem = e.Row;
        }
    }
}
