/*
 * Models one node of a layer tree that a LayersTreeListView shows as a flat list of rows. Each
 * node wraps a data object and keeps its child nodes in a LayerTreeNodeCollection, which maintains
 * their Parent and Index. It listens to the data's child collection through ChildrenSource. Add
 * and remove events are passed to the tree view to insert or drop single nodes and rows. Replace,
 * move and reset events rebuild all children in one pass, carrying over selection, per-row
 * Visibility and expanded groups. The navigation properties walk the tree in row order, which the
 * view uses to count and move the rows of expanded subtrees.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;

    public class LayerTreeNode : INotifyPropertyChanged
    {
        private readonly LayersTreeListView treeListView;

        private bool isExpanded;
        private INotifyCollectionChanged childrenSource;
        private Visibility visibility;

        /// <summary>
        /// Value from the data's GetLayerCollectionSnapshot, taken at construction and refreshed
        /// when a replace, move or reset arrives with a different value; an equal value on such an
        /// event means the existing children are only updated, not rebuilt.
        /// </summary>
        private int currentDataSnapshot;

        public LayerTreeNode(LayersTreeListView treeListView, object data = null)
        {
            Data = data;
            this.treeListView = treeListView;
            this.Children = new LayerTreeNodeCollection(this);
            // Nodes wraps Children directly, so it reflects every later change to Children and
            // both always hold the same nodes.
            this.Nodes = new ReadOnlyCollection<LayerTreeNode>(this.Children);
            this.IsSelectable = true;
            var layerTreeItem = Data as ILayerCollectionTreeItem;
            if(layerTreeItem != null)
            {
                currentDataSnapshot = layerTreeItem.GetLayerCollectionSnapshot();
            }
        }

        public LayersTreeListView Tree
        {
            get { return treeListView; }
        }

        public LayerTreeNode Parent { get; set; }

        public int Index { get; set; }

        public object Data { get; }

        public bool IsSelectable { get; set; }

        public Visibility Visibility
        {
            get { return this.visibility; }
            set
            {
                this.visibility = value;
                OnPropertyChanged(nameof(Visibility));
            }
        }

        /// <summary>
        /// Setting detaches ChildrenChanged from the previous source before attaching it to the new
        /// one, so through this setter a node listens to at most one source; null only detaches.
        /// </summary>
        public INotifyCollectionChanged ChildrenSource
        {
            get { return this.childrenSource; }

            set
            {
                if (this.childrenSource != null)
                {
                    this.childrenSource.CollectionChanged -= this.ChildrenChanged;
                }

                this.childrenSource = value;

                if (this.childrenSource != null)
                {
                    this.childrenSource.CollectionChanged += this.ChildrenChanged;
                }
            }
        }

        private void ChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        // Each new item goes to the next consecutive child position, so a
                        // multi-item add keeps the source order; rowIndex is this node's row in
                        // the flat list, or -1 when it has none.
                        int newIndex = e.NewStartingIndex;
                        int rowIndex = treeListView.Nodes.IndexOf(this);
                        foreach (var newItem in e.NewItems)
                        {
                            treeListView.InsertNewNode(this, newItem, rowIndex, newIndex);
                            newIndex++;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Only the child at OldStartingIndex is removed, and only when that position
                    // exists among the current children.
                    if (this.Children.Count > e.OldStartingIndex)
                    {
                        this.RemoveChildAt(e.OldStartingIndex);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    // Data that is not an ILayerCollectionTreeItem always takes the rebuild path
                    // below.
                    var content = this.Data as ILayerCollectionTreeItem;
                    if(content != null)
                    {
                        if(content.GetLayerCollectionSnapshot() != currentDataSnapshot)
                        {
                            currentDataSnapshot = content.GetLayerCollectionSnapshot();
                        }
                        else
                        {
                            // Same snapshot: the child nodes stay as they are and each child whose
                            // data is IUpdatableTreeItem refreshes itself; returning here also
                            // skips the HasChildren update at the end.
                            foreach(var updateable in this.Nodes.Select(x=>x.Data).OfType<IUpdatableTreeItem>())
                            {
                                updateable.Update();
                            }
                            return;
                        }
                    }
                    // The selected row's data is captured before the rebuild, because the old node
                    // objects leave the row list; the selection is later matched again by data
                    // equality.
                    object selectedData = (this.treeListView.SelectedItem as LayerTreeNode)?.Data;

                    this.treeListView.BeginInit();
                    try
                    {
                        // Visibility is keyed by data object, so a row's Visibility survives the
                        // rebuild when its new node has equal data; with duplicate data the first
                        // node's value wins.
                        var visibiltiyDictionary = new System.Collections.Generic.Dictionary<object, Visibility>();
                        for(int i = 0; i<this.Nodes.Count; i++)
                        {
                            if(!visibiltiyDictionary.ContainsKey(this.Nodes[i].Data))
                            {
                                visibiltiyDictionary.Add(this.Nodes[i].Data, this.Nodes[i].Visibility);
                            }
                        }
                        // Identities of expanded group children, compared case-insensitively, so
                        // new group nodes with a matching identity are expanded again.
                        System.Collections.Generic.HashSet<string> groupsToExpand = new System.Collections.Generic.HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

                        // Removing from the front one child at a time drops each child's rows and
                        // unsubscribes its subtree; the expanded state is read from the returned
                        // node before it is discarded.
                        while(this.Children.Count > 0)
                        {
                            var child = this.RemoveChildAt(0);
                            if (child.IsExpanded && (child.Data as IGroupLayerCollection) is IGroupLayerCollection idGroup && !groupsToExpand.Contains(idGroup.Identity))
                            {
                                groupsToExpand.Add(idGroup.Identity);
                            }
                            
                        }
                        // Group source collections get their group nodes rebuilt only when
                        // restoreGroups is true, which is passed here.
                        this.treeListView.CreateChildrenNodes(this, Data is IGroupLayerSourceCollection);

                        for (int i = 0; i < this.Children.Count; i++)
                        {
                            if(visibiltiyDictionary.ContainsKey(this.Children[i].Data))
                            {
                                this.Children[i].Visibility = visibiltiyDictionary[this.Children[i].Data];
                            }
                        }

                        // The whole row list is searched, so the selection may land on any row
                        // with equal data; when none matches, SelectedItem becomes null.
                        var newFocusableNode = this.treeListView.Nodes.FirstOrDefault(x => Equals(x.Data, selectedData));
                        this.treeListView.SelectedItem = newFocusableNode;
                        // Setting IsExpanded on a fresh node runs the first-expansion path in the
                        // tree view, which builds its children and their rows.
                        foreach (var expandableChild in this.Children.Where(x => x.Data is IGroupLayerCollection && groupsToExpand.Contains(((IGroupLayerCollection)x.Data).Identity)))
                        {
                            expandableChild.IsExpanded = true;
                        }
                        if (newFocusableNode != null)
                        {
                            this.treeListView.PendingFocusNode = newFocusableNode;
                        }

                    }
                    finally
                    {
                        // EndInit runs even if the rebuild throws, so it always pairs with the
                        // BeginInit above.
                        this.treeListView.EndInit();
                    }
                    break;
            }

            // HasChildren follows the actual child count after each change, and IsExpandable is
            // announced because it depends on it.
            this.HasChildren = this.Children.Count > 0;
            this.OnPropertyChanged(nameof(IsExpandable));
        }

        public Collection<LayerTreeNode> Children { get; }

        public ReadOnlyCollection<LayerTreeNode> Nodes { get; }

        public bool HasChildren { get; set; }

        public bool IsExpandedOnce { get; set; }

        public bool IsExpandable
        {
            // True while the data reports children that have not been built yet (HasChildren
            // before the first expansion), or whenever child nodes exist.
            get { return (this.HasChildren && !this.IsExpandedOnce) || this.Nodes.Count > 0; }
        }

        public bool IsExpanded
        {
            get { return this.isExpanded; }
            set
            {
                // The tree view makes the row changes and sets the backing field through
                // AssignIsExpanded; this setter never writes isExpanded itself.
                if (value != this.IsExpanded)
                {
                    treeListView.SetIsExpanded(this, value);
                    this.OnPropertyChanged(nameof(IsExpanded));
                    this.OnPropertyChanged(nameof(IsExpandable));
                }
            }
        }

        public int Level
        {
            get
            {
                // The parentless internal root is level -1, so its children, the top-level rows,
                // are level 0, and each further generation adds one.
                if (Parent == null)
                {
                    return -1;
                }

                return Parent.Level + 1;
            }
        }

        public LayerTreeNode NextNode
        {
            get
            {
                if (Parent != null)
                {
                    // Index is kept by LayerTreeNodeCollection, so the next sibling is found
                    // without a search; the last child returns null.
                    int p = Index;
                    if (p < Parent.Nodes.Count - 1)
                    {
                        return Parent.Nodes[p + 1];
                    }
                }

                return null;
            }
        }

        internal LayerTreeNode BottomNode
        {
            get
            {
                if (Parent != null)
                {
                    // Climbs until some ancestor has a next sibling; that sibling is the row after
                    // this subtree, or null at the end of the tree.
                    return Parent.NextNode ?? Parent.BottomNode;
                }

                return null;
            }
        }

        public LayerTreeNode NextVisibleNode
        {
            get
            {
                // Row order is depth-first: an expanded node with children is followed by its
                // first child, otherwise by its next sibling or the next sibling of the nearest
                // ancestor that has one.
                if (IsExpanded && Nodes.Count > 0)
                {
                    return Nodes[0];
                }

                return NextNode ?? BottomNode;
            }
        }

        public System.Collections.Generic.IEnumerable<LayerTreeNode> AllVisibleChildren
        {
            get
            {
                // Walks forward in row order and stops at the first node no deeper than this one,
                // so it yields the descendants reached through expanded nodes, and none when this
                // node is collapsed. Example: an expanded level-0 node whose expanded child has 2
                // children yields the child and both grandchildren, then stops at the next level-0
                // node.
                int level = Level;
                LayerTreeNode node = this;
                while (true)
                {
                    node = node.NextVisibleNode;
                    if (node == null || node.Level <= level)
                    {
                        break;
                    }
                    yield return node;
                }
            }
        }

        public int VisibleChildrenCount
        {
            get
            {
                // Counted by walking, so the cost grows with the number of visible descendants;
                // the Visibility property plays no part.
                return this.AllVisibleChildren.Count();
            }
        }

        private LayerTreeNode RemoveChildAt(int index)
        {
            LayerTreeNode child = Children[index];
            // Rows are dropped first, while the child still has its Parent and Index, because the
            // walk over its visible descendants uses NextNode and BottomNode; RemoveAt then clears
            // those links.
            treeListView.DropChildrenRows(child, true);
            this.ClearChildren(child);
            this.Children.RemoveAt(index);
            return child;
        }

        private void ClearChildren(LayerTreeNode node)
        {
            // Recursively detaches the node and each descendant from their child sources, so
            // removed nodes no longer react to collection changes.
            node.ChildrenSource = null;
            foreach (var child in node.Children)
            {
                this.ClearChildren(child);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Sets the backing field with no row changes and no notification; SetIsExpanded uses it so
        /// that row insertion and removal see the intended state.
        /// </summary>
        public void AssignIsExpanded(bool value)
        {
            this.isExpanded = value;
        }
    }
}
