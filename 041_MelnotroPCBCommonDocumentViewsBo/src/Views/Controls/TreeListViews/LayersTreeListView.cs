/*
 * Shows a hierarchy of layer data as a flat list: the ListView's ItemsSource is a single row
 * collection of LayerTreeNode objects. Expanding a node inserts the rows of its visible
 * descendants right after its own row, and collapsing removes them. A hidden internal root, never
 * a row, owns the top-level nodes built from HierarchicalItemSource, and each node subscribes to
 * its data's child collection to keep its subtree current. Group sources get one subnode per
 * group, and collections with a header get a non-selectable header row first. Selection is
 * mirrored as data through SelectedNode and SelectedNodes, and Search highlights matches and hides
 * non-matching realized rows.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Melnotro.Controls.Wpf;
    using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;

    public class LayersTreeListView : Melnotro.Controls.Wpf.ListView, ISearchable
    {
        public static readonly DependencyProperty HierarchicalItemSourceProperty =
            DependencyProperty.Register(
                "HierarchicalItemSource",
                typeof(IEnumerable),
                typeof(LayersTreeListView),
                new PropertyMetadata(null, OnHierarchicalSourceChanged));

        public static readonly DependencyProperty SelectedNodeProperty =
            DependencyProperty.Register(
                "SelectedNode",
                typeof(object),
                typeof(LayersTreeListView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedNodesProperty =
            DependencyProperty.Register(
                "SelectedNodes",
                typeof(IEnumerable<object>),
                typeof(LayersTreeListView),
                new PropertyMetadata(null));

        /// <summary>
        /// Flat row list in display order; it is the ItemsSource, and the row-index arithmetic
        /// below works on positions in it.
        /// </summary>
        private readonly ObservableCollectionEx<LayerTreeNode> treeViewListNodes;
        /// <summary>
        /// Parent of the top-level nodes; its Level is -1 and it never has a row, so its row index
        /// reads as -1 and its children start at row 0.
        /// </summary>
        private readonly LayerTreeNode internalTreeViewListRoot;

        private LayerTreeNode pendingFocusTreeListNode;

        public LayersTreeListView()
        {
            treeViewListNodes = new ObservableCollectionEx<LayerTreeNode>();
            internalTreeViewListRoot = new LayerTreeNode(this);

            ItemsSource = treeViewListNodes;
            ItemContainerGenerator.StatusChanged += OnContainerChangeStatus;
        }

        public IEnumerable<object> SelectedNodes
        {
            get { return (IEnumerable<object>)GetValue(SelectedNodesProperty); }
            set { SetValue(SelectedNodesProperty, value); }
        }

        public object SelectedNode
        {
            get { return GetValue(SelectedNodeProperty); }
            set { SetValue(SelectedNodeProperty, value); }
        }

        public IEnumerable HierarchicalItemSource
        {
            get { return (IEnumerable)GetValue(HierarchicalItemSourceProperty); }
            set { SetValue(HierarchicalItemSourceProperty, value); }
        }

        private static void OnHierarchicalSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tree = d as LayersTreeListView;
            if (tree == null)
            {
                return;
            }

            // Existing rows and nodes are cleared on every change, and a null source leaves the
            // view empty.
            tree.ClearNodes();
            if (e.NewValue != null)
            {
                tree.CreateHierarchy();
            }
        }

        public void CreateHierarchy()
        {
            CreateHierarchy(internalTreeViewListRoot);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var itemControl = element as TreeListViewItem;
            var node = item as LayerTreeNode;
            if (itemControl != null && node != null)
            {
                // The base preparation receives the layer data rather than the node, while Node
                // keeps the container's link back to the tree node.
                base.PrepareContainerForItemOverride(element, node.Data);
                itemControl.Node = node;
                itemControl.SetBinding(VisibilityProperty, "Visibility");
                // Header nodes are created non-selectable, so their rows cannot take focus.
                if (!node.IsSelectable)
                {
                    itemControl.Focusable = false;
                }
            }
        }

        private void OnContainerChangeStatus(object sender, EventArgs e)
        {
            var container = ItemContainerGenerator;
            // A pending focus node is kept only until the generator next reports that containers
            // are generated; then it is discarded.
            if (container.Status == GeneratorStatus.ContainersGenerated && pendingFocusTreeListNode != null)
            {
                pendingFocusTreeListNode = null;
            }
        }

        private void CreateHierarchy(LayerTreeNode root)
        {
            var children = GetChildren(root);
            if (children != null)
            {
                // For the internal root this is -1, so the top-level rows go in from row 0.
                int index = treeViewListNodes.IndexOf(root);
                root.ChildrenSource = children as INotifyCollectionChanged;
                List<LayerTreeNode> enumarableNodes = new List<LayerTreeNode>();

                foreach (var child in children)
                {
                    LayerTreeNode node = new LayerTreeNode(this, child);
                    // Group sources get their group subnodes attached now; those subnodes are
                    // collected so they can be expanded after the top-level rows.
                    if (child as IGroupLayerSourceCollection is IGroupLayerSourceCollection groupSource)
                    {
                        var groups = CreateSubGroups(node, groupSource);
                        enumarableNodes.AddRange(groups);
                    }
                    else
                    {
                        node.HasChildren = HasChildren(node);
                    }

                    root.Children.Add(node);
                }

                using (treeViewListNodes.DeclareSuppressChangeEventsBlock())
                {
                    // Inserting in reverse at one fixed position leaves the rows in child order,
                    // because each insert pushes the ones already placed down.
                    for (int i = root.Children.Count - 1; i >= 0; i--)
                    {
                        treeViewListNodes.Insert(index + 1, root.Children[i]);
                    }
                }

                // A copy is enumerated because each expansion inserts rows into the live list;
                // every row present at this point is expanded, which builds its children.
                foreach (LayerTreeNode node in treeViewListNodes.ToArray())
                {
                    node.IsExpanded = true;
                };

                // Subgroup nodes are not in the copied rows, so they are expanded separately once
                // their parents have been expanded.
                foreach (var node in enumarableNodes)
                {
                    node.IsExpanded = true;
                }
            }
        }

        private List<LayerTreeNode> CreateSubGroups(LayerTreeNode child, IGroupLayerSourceCollection groupSource)
        {
            List<LayerTreeNode> result = new List<LayerTreeNode>();
            var groups = groupSource.GetGroups();
            // A group source with no groups is marked as having no children.
            child.HasChildren = groups.Length > 0;
            foreach (var group in groups)
            {
                // Each group node's data is the layer collection returned for that group; no rows
                // are added here.
                LayerTreeNode groupChild = new LayerTreeNode(this, groupSource.GetLayersForGroup(group));
                result.Add(groupChild);
                child.Children.Add(groupChild);
            }

            return result;
        }

        private bool HasChildren(LayerTreeNode root)
        {
            // Internal treeListViewRoot has children even if not set
            if (root == internalTreeViewListRoot)
            {
                return true;
            }

            // Node has children only if its data is a layer collection
            return root.Data is ILayerCollectionTreeItem;
        }

        private IEnumerable GetChildren(LayerTreeNode treeListNode)
        {
            if (treeListNode == internalTreeViewListRoot)
            {
                // Internal treeListViewRoot will return property ItemSource 
                return HierarchicalItemSource;
            }
            // Nodes whose data is not an ILayerCollectionTreeItem return null, and the create
            // methods then do nothing for them.
            return (treeListNode.Data as ILayerCollectionTreeItem)?.Layers;
        }

        public ObservableCollectionEx<LayerTreeNode> Nodes
        {
            get { return treeViewListNodes; }
        }

        public LayerTreeNode PendingFocusNode
        {
            get { return pendingFocusTreeListNode; }
            set { pendingFocusTreeListNode = value; }
        }

        private void ClearNodes()
        {
            treeViewListNodes.Clear();
            internalTreeViewListRoot.Children.Clear();
        }

        public void SetIsExpanded(LayerTreeNode layerTreeNode, bool value)
        {
            if (value)
            {
                // The first expansion builds the child nodes; the flag is set before
                // CreateChildrenNodes because that method inserts rows only for an expanded node.
                if (!layerTreeNode.IsExpandedOnce)
                {
                    layerTreeNode.IsExpandedOnce = true;
                    layerTreeNode.AssignIsExpanded(true);
                    CreateChildrenNodes(layerTreeNode);
                }
                else
                {
                    // Later expansions reuse the existing nodes and re-insert the rows of every
                    // visible descendant; the flag is set first because the walk descends only
                    // through expanded nodes.
                    layerTreeNode.AssignIsExpanded(true);
                    CreateChildrenRows(layerTreeNode);
                }
            }
            else
            {
                // Rows are dropped while the node still counts as expanded, because the number of
                // rows to remove is taken from its visible descendants.
                DropChildrenRows(layerTreeNode, false);
                layerTreeNode.AssignIsExpanded(false);
            }
        }

        public void CreateChildrenNodes(LayerTreeNode layerTreeNode, bool restoreGroups = false)
        {
            var children = GetChildren(layerTreeNode);
            if (children != null)
            {
                int index = treeViewListNodes.IndexOf(layerTreeNode);
                // Replaces any earlier subscription, so the node listens to its current source.
                layerTreeNode.ChildrenSource = children as INotifyCollectionChanged;
                bool isLayerGroupCollection = layerTreeNode.Data as IGroupLayerSourceCollection != null;

                // Plain layer collections with a header get a non-selectable header node as their
                // first child, with no children of its own.
                if (!isLayerGroupCollection && layerTreeNode.Data as ILayerTreeWithHeader != null)
                {
                    var headerNode = new LayerTreeNode(this, new LayersTreeListHeader(layerTreeNode.Data));
                    headerNode.HasChildren = false;
                    layerTreeNode.Children.Add(headerNode);
                    headerNode.IsSelectable = false;
                }

                if (isLayerGroupCollection)
                {
                    // Group collections keep the group nodes they already have unless
                    // restoreGroups asks for new ones.
                    if (restoreGroups)
                    {
                        CreateSubGroups(layerTreeNode, (IGroupLayerSourceCollection)layerTreeNode.Data);
                    }
                }
                else if (layerTreeNode.Data is IFilterableLayerCollection)
                {
                    // Each item must be an IFilterableLayer, since the loop casts it; hidden
                    // layers get no node at all.
                    foreach (IFilterableLayer child in children)
                    {
                        if (!child.IsHidden)
                        {
                            var childNode = new LayerTreeNode(this, child);
                            childNode.HasChildren = HasChildren(childNode);
                            layerTreeNode.Children.Add(childNode);
                        }
                    }
                }
                else
                {
                    foreach (var child in children)
                    {
                        var childNode = new LayerTreeNode(this, child);
                        childNode.HasChildren = HasChildren(childNode);
                        layerTreeNode.Children.Add(childNode);
                    }
                }
                // A collapsed node keeps its new child nodes but gets no rows for them.
                if (!layerTreeNode.IsExpanded)
                {
                    return;
                }

                // Only direct children get rows here; the fresh child nodes are collapsed, so they
                // have no visible descendants yet.
                var nodeChildren = layerTreeNode.Children.ToArray();

                using (treeViewListNodes.DeclareSuppressChangeEventsBlock())
                {
                    for (int i = nodeChildren.Length - 1; i >= 0; i--)
                    {
                        treeViewListNodes.Insert(index + 1, nodeChildren[i]);
                    }
                }
            }
        }

        private void CreateChildrenRows(LayerTreeNode layerTreeNode)
        {
            int parentIndex = treeViewListNodes.IndexOf(layerTreeNode);
            // A node without a row, other than the internal root, gets no rows for its
            // descendants.
            if (parentIndex >= 0 || layerTreeNode == internalTreeViewListRoot)
            {
                // The descendants are listed before any insert and added in reverse at parentIndex
                // + 1, so they keep row order.
                var visibleChildren = layerTreeNode.AllVisibleChildren.ToArray();
                using (treeViewListNodes.DeclareSuppressChangeEventsBlock())
                {
                    for (int i = visibleChildren.Length - 1; i >= 0; i--)
                    {
                        treeViewListNodes.Insert(parentIndex + 1, visibleChildren[i]);
                    }
                }
            }
        }

        public void InsertNewNode(LayerTreeNode parent, object data, int rowIndex, int index)
        {
            var newNode = new LayerTreeNode(this, data);

            // An index outside the current children appends the node, and index is set to its
            // actual position for the row count below.
            if (index >= 0 && index < parent.Children.Count)
            {
                parent.Children.Insert(index, newNode);
            }
            else
            {
                index = parent.Children.Count;
                parent.Children.Add(newNode);
            }

            // A collapsed parent, or one without a row under a collapsed ancestor, keeps the new
            // node but shows no row for it.
            if (parent != internalTreeViewListRoot && (rowIndex < 0 || !parent.IsExpanded))
            {
                return;
            }

            // rowIndex is the parent's row. The new row follows the parent's row and the rows of
            // each earlier sibling and its visible descendants.
            int newRow = rowIndex + 1;
            // Example: rowIndex 4 and index 2, with a first sibling that has 3 visible descendants
            // and a second with none, give 5 + 4 + 1 = row 10.
            for (int i = 0; i < index; i++)
            {
                newRow += 1 + parent.Children[i].VisibleChildrenCount;
            }

            treeViewListNodes.Insert(newRow, newNode);
        }

        public void DropChildrenRows(LayerTreeNode child, bool removeParent)
        {
            int rowIndex = treeViewListNodes.IndexOf(child);
            if (rowIndex >= 0 || child == internalTreeViewListRoot)
            {
                // The count is taken before any row goes, because the walk over visible
                // descendants needs the tree as it stands.
                int childrenCount = child.VisibleChildrenCount;
                // With removeParent the node's own row goes too and removal starts at it;
                // otherwise removal starts at the row after it.
                if (removeParent)
                {
                    childrenCount++;
                }
                else
                {
                    rowIndex++;
                }

                using (treeViewListNodes.DeclareSuppressChangeEventsBlock())
                {
                    for (int i = 0; i < childrenCount; i++)
                    {
                        // Removing at one fixed position takes consecutive rows, since each
                        // removal moves the next row up. Example: row 3 with 2 visible descendants
                        // and removeParent removes what were rows 3, 4 and 5.
                        treeViewListNodes.RemoveAt(rowIndex);
                    }
                }
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property?.Name == nameof(SelectedItem))
            {
                // SelectedNode exposes the data of the selected row, or null when nothing, or
                // something other than a node, is selected.
                SelectedNode = (SelectedItem as LayerTreeNode)?.Data;
            }
            base.OnPropertyChanged(e);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // SelectedNodes becomes an array of the data behind every selected row.
            SelectedNodes = SelectedItems?.OfType<LayerTreeNode>()?.Select(x => x.Data)?.ToArray();
        }

        public bool Search(string searchText)
        {
            var items = GetListItems();

            // First pass: clears earlier highlighting and makes every realized row visible again,
            // so an empty search text brings all rows back.
            foreach (var item in items)
            {
                List<FrameworkElement> panels = new List<FrameworkElement>();
                panels.AddRange(DependencyObjectHelper.FindVisualChildren<FrameworkElement>(item, PanelProperties.ElementSearchable, PanelProperties.AcceptElementChildrenWhileTraversingVisualTree).ToList());
                PanelProperties.ClearHighlighting(panels);

                item.Node.Visibility = Visibility.Visible;

                UpdateLayout();
            }

            // Second pass: each row whose searchable elements have no match for the text is
            // collapsed.
            if (!string.IsNullOrEmpty(searchText))
            {
                foreach (var item in items)
                {
                    List<FrameworkElement> panels = new List<FrameworkElement>();
                    panels.AddRange(DependencyObjectHelper.FindVisualChildren<FrameworkElement>(item, PanelProperties.ElementSearchable, PanelProperties.AcceptElementChildrenWhileTraversingVisualTree).ToList());
                    PanelProperties.ClearHighlighting(panels);
                    var matches = PanelProperties.FilterWithHighlight(panels, searchText);
                    if (matches.Count == 0)
                    {
                        item.Node.Visibility = Visibility.Collapsed;
                    }
                }


                // Header rows are then made visible again when any child row of the same parent is
                // still visible, so a group with matches keeps its header.
                var headerNodes = items.Where((TreeListViewItem x) => x.Node?.Data is LayersTreeListHeader).Select(x => new { HeaderNode = x.Node, Parent = x.Node.Parent }).ToArray();
                foreach (var item in headerNodes)
                {
                    var children = item.Parent.Nodes;

                    foreach (var child in children)
                    {
                        // Only realized containers count; a child without one is treated as not
                        // visible.
                        if ((ItemContainerGenerator.ContainerFromItem(child) as TreeListViewItem)?.Visibility == Visibility.Visible)
                        {
                            if ((ItemContainerGenerator.ContainerFromItem(item.HeaderNode) as TreeListViewItem) is TreeListViewItem headerViewItem)
                            {
                                headerViewItem.Node.Visibility = Visibility.Visible;
                            }
                            break;
                        }
                    }
                }
            }

            // The result is true whatever matched.
            return true;
        }

        private List<TreeListViewItem> GetListItems()
        {
            List<TreeListViewItem> listViewItems = new List<TreeListViewItem>();

            // Only items with a generated container are returned, so rows without one are left out
            // of the search.
            foreach (LayerTreeNode item in Items)
            {
                TreeListViewItem listViewItem =
                this.ItemContainerGenerator.ContainerFromItem(item) as TreeListViewItem;
                if (listViewItem != null)
                    listViewItems.Add(listViewItem);
            }

            return listViewItems;
        }

        public bool CanHighlightSearchResults => true;
    }
}
