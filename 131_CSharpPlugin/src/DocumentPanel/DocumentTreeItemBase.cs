/*
 * Models one node of a document tree panel that mirrors a TreeViewPanelItem: it copies the item's
 * selected, locked, visible and transparent flags, holds child nodes, and exposes a sorted,
 * filtered child view for WPF binding. Lock, transparency and visibility changes are forwarded to
 * the root node, which is reached through a weak reference shared by every node in the tree. Most
 * queries walk the subtree recursively, and CollectByCheckMethod is the common engine that groups
 * matching nodes by node type. The selection commands (lock, visibility, transparency) all start
 * from CollectSelected and then act on the selected nodes, or on the direct children of selected
 * group nodes.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Collections.Generic;
using System.ComponentModel;
using Melnotro.Controls.Wpf;
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.Utils;

namespace CSharpPlugin.DocumentPanel
{
    public class DocumentTreeItemBase : NotifyPropertyChangedBase
    {
        #region fields;
        /// <summary>
        /// Weak, so a child node does not keep the root alive; it is read only through
        /// RootTreeViewModel, which yields null once the root is collected.
        /// </summary>
        private WeakReference<DocumentTreeViewPanelRoot> rootNode;
        private bool isLocked;
        private bool isTransparent;
        private bool isSelected;
        private string caption;
        /// <summary>
        /// Created lazily on first read of ChildrenView and reused afterwards, so the sort comparer
        /// is attached only once.
        /// </summary>
        private ListCollectionView childrenView;
        private bool isExpanded;
        private bool isVisible;
        public TreeViewPanelItem TreeDataModelItem { get; private set; }
        public ObservableItemsCollection<DocumentTreeViewPanelItem> Children { get; } = new ObservableItemsCollection<DocumentTreeViewPanelItem>();
        #endregion

        #region ctor;
        /// <summary>
        /// The flag setters below run before this.rootNode is assigned, so RootTreeViewModel is
        /// still null and no Pass* notifications reach the root while a node is being built.
        /// </summary>
        public DocumentTreeItemBase(DocumentTreeViewPanelRoot rootNode, DocumentTreeItemBase parentNode, TreeViewPanelItem ownTreeNode)
        {
            ParentNode = parentNode;
            // With no model item, a placeholder root-type item with an empty name is used, so
            // TreeDataModelItem is never null afterwards.
            if (ownTreeNode == null)
            {
                ownTreeNode = new TreeViewPanelItem(0, TreeViewPanelItem.Type.RootNode, true, false, false, false);
                ownTreeNode.Name = "";
            }

            TreeDataModelItem = ownTreeNode;
            IsSelected = ownTreeNode.IsSelected;
            IsLocked = ownTreeNode.IsLocked;
            IsVisible = ownTreeNode.IsVisible;
            IsTransparent = ownTreeNode.IsTransparent;
            // When no root is given, this node becomes the root if it is a
            // DocumentTreeViewPanelRoot; otherwise the stored target is null and RootTreeViewModel
            // returns null.
            if (rootNode == null) { rootNode = this as DocumentTreeViewPanelRoot; }
            this.rootNode = new WeakReference<DocumentTreeViewPanelRoot>(rootNode);
        }
        #endregion

        #region properties;
        public DocumentTreeItemBase ParentNode { get; private set; }
        public DocumentTreeViewPanelRoot RootTreeViewModel
        {
            get
            {
                DocumentTreeViewPanelRoot foundNode;
                if (rootNode == null || !rootNode.TryGetTarget(out foundNode)) { return null; }
                return foundNode;
            }
        }
        /// <summary>
        /// Pre-order walk: this node comes first if selected, then each child's selected subtree in
        /// Children order, not in sorted view order.
        /// </summary>
        public List<DocumentTreeItemBase> GetAllSelectedChildren()
        {
            List<DocumentTreeItemBase> result = new List<DocumentTreeItemBase>();
            if (IsSelected) { result.Add(this); }
            foreach (var childNode in Children) { result.AddRange(childNode.GetAllSelectedChildren()); }
            return result;
        }
        public bool IsLocked
        {
            get
            {
                return isLocked;
            }
            set
            {
                // Returning on an unchanged value means the root is told only about real lock
                // changes.
                if (isLocked == value) { return; }
                isLocked = value;
                OnPropertyChanged("IsLocked");
                if (RootTreeViewModel != null) { RootTreeViewModel.PassLockingChanges(this); }
            }
        }
        public bool IsTransparent
        {
            get
            {
                return isTransparent;
            }
            set
            {
                // Caption and IsLitUp are raised too, because both are computed from the
                // transparency flag.
                SetAndNotifyChangedProperties(ref isTransparent, value, "IsTransparent", "Caption", "IsLitUp");
                // The root is notified on every assignment, whether or not the value changed;
                // callers such as TurnTransparencyForSelected compare first to avoid redundant
                // notifications.
                if (RootTreeViewModel != null) { RootTreeViewModel.PassTransparentChanges(this); }
            }
        }
        public virtual bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected == value) { return; }
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        public virtual string Caption
        {
            get
            {
                // Hidden takes precedence over transparent, and either suffix replaces the child
                // count shown for component lists.
                if (!IsVisible) { return $"{caption} - hidden"; }
                if (IsTransparent) { return $"{caption} - transparent"; }
                if (TreeDataModelItem.NodeType.AnyOf(TreeViewPanelItem.Type.BottomSideComponentsList, TreeViewPanelItem.Type.TopSideComponentsList, TreeViewPanelItem.Type.UnknownSideComponentsList))
                {
                    // The count comes from the filtered view, so it shows only the children that
                    // pass the current filter; for example 12 components with 3 matching give "Top
                    // (3)" when caption is "Top".
                    int count = (ChildrenView as ListCollectionView).Count;
                    return $"{caption} ({count})";
                }
                return caption;
            }
            set
            {
                caption = value;
                OnPropertyChanged("Caption");
            }
        }
        /// <summary>
        /// Builds the key used for alphanumeric sorting: a one-letter prefix pushes nets,
        /// bottom-side component lists and step files ("Y") and then mate lists ("Z") after
        /// everything else ("A"). For example "AResistors" sorts before "YBottom", whatever the
        /// captions.
        /// </summary>
        public string SortableName
        {
            get
            {
                string leadingStickItem = "A";
                switch (TreeDataModelItem.NodeType)
                {
                    case TreeViewPanelItem.Type.Net:
                    case TreeViewPanelItem.Type.BottomSideComponentsList:
                    case TreeViewPanelItem.Type.Stepfile:
                        leadingStickItem = "Y"; break;
                    case TreeViewPanelItem.Type.MatesList:
                        leadingStickItem = "Z"; break;
                }
                // Caption includes the hidden, transparent or count suffix, so those suffixes take
                // part in the ordering.
                return leadingStickItem + Caption;
            }
        }
        protected virtual int CompareChildren(DocumentTreeViewPanelItem item1, DocumentTreeViewPanelItem item2)
        {
            // Two layers are ordered by their model SortIndex; any other pair, including a layer
            // compared with a non-layer, falls back to comparing SortableName values.
            if (item1.TreeDataModelItem.NodeType == TreeViewPanelItem.Type.Layer && item2.TreeDataModelItem.NodeType == TreeViewPanelItem.Type.Layer)
            {
                return item1.TreeDataModelItem.SortIndex.CompareTo(item2.TreeDataModelItem.SortIndex);
            }
            return AlphanumComparer.AlphanumCompare(item1.SortableName, item2.SortableName);
        }
        /// <summary>
        /// View filter for a child: it is kept when the child itself or any of its descendants has
        /// a caption that passes IContains against the root's trimmed Filter text. A collapsed
        /// parent therefore stays visible when only a deep descendant matches.
        /// </summary>
        public bool AcceptedByFilter(object obj)
        {
            DocumentTreeViewPanelItem childNode = obj as DocumentTreeViewPanelItem;
            Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> foundItems = new Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>>();
            // Captions carry the hidden, transparent and count suffixes, so filter text can match
            // those suffixes as well as the name.
            childNode.CollectByCheckMethod(item => item.Caption.IContains(RootTreeViewModel.Filter.Trim()), foundItems);
            return foundItems.Count > 0;
        }
        public virtual ICollectionView ChildrenView
        {
            get
            {
                if (childrenView == null)
                {
                    // The default view of Children is shared by any binding to the same
                    // collection, so the comparer and filter set here apply to all of them.
                    childrenView = (ListCollectionView)CollectionViewSource.GetDefaultView(Children);
                    childrenView.CustomSort = Comparer<DocumentTreeViewPanelItem>.Create(CompareChildren);
                }
                // The filter is assigned on every read, not only at creation; assigning Filter on
                // a ListCollectionView refreshes it, so each read re-evaluates the filter against
                // the current Filter text.
                childrenView.Filter = new Predicate<object>(AcceptedByFilter);
                return childrenView;
            }
        }
        #endregion

        #region methods;
        public void ClearChildren()
        {
            Children.Clear();
        }
        /// <summary>
        /// Clears selection on this node and every descendant, depth first.
        /// </summary>
        public void UnselectAll()
        {
            IsSelected = false;
            foreach (DocumentTreeViewPanelItem item in Children) { item.UnselectAll(); }
        }
        /// <summary>
        /// Checks direct children only and returns the first one of the given type in Children
        /// order, or null.
        /// </summary>
        public DocumentTreeViewPanelItem FindChild(TreeViewPanelItem.Type childType)
        {
            foreach (DocumentTreeViewPanelItem item in Children)
            {
                if (item.TreeDataModelItem.NodeType == childType) { return item; }
            }
            return null;
        }
        public List<DocumentTreeViewPanelItem> FindChildren(TreeViewPanelItem.Type childType)
        {
            List<DocumentTreeViewPanelItem> result = new List<DocumentTreeViewPanelItem>();
            foreach (DocumentTreeViewPanelItem item in Children)
            {
                if (item.TreeDataModelItem.NodeType == childType) { result.Add(item); }
            }
            return result;
        }
        /// <summary>
        /// Depth-first over the whole subtree below this node (this node itself is excluded); each
        /// child is added before its own matching descendants.
        /// </summary>
        public List<DocumentTreeViewPanelItem> FindRecursiveChildren(TreeViewPanelItem.Type childType)
        {
            var result = new List<DocumentTreeViewPanelItem>();
            foreach (DocumentTreeViewPanelItem item in Children)
            {
                if (item.TreeDataModelItem.NodeType == childType) { result.Add(item); }
                result.AddRange(item.FindRecursiveChildren(childType));
            }
            return result;
        }
        public DocumentTreeViewPanelItem AddChild(DocumentTreeViewPanelRoot root, TreeViewPanelItem childNode)
        {
            DocumentTreeViewPanelItem result = new DocumentTreeViewPanelItem(root, this, childNode);
            Children.Add(result);
            return result;
        }
        /// <summary>
        /// Removes only the first direct child with the given UID; returning right after Remove
        /// keeps the foreach from continuing over a collection that has just been changed.
        /// </summary>
        public void RemoveChildren(int itemNodeUID)
        {
            foreach (DocumentTreeViewPanelItem item in Children)
            {
                if (item.TreeDataModelItem.InternalItemUID != itemNodeUID)
                {
                    continue;
                }
                Children.Remove(item);
                return;
            }
        }
        public void RemoveChild(DocumentTreeViewPanelItem child)
        {
            Children.Remove(child);
        }
        public bool IsExpanded
        {
            get { return isExpanded; }
            set { Set(ref isExpanded, value, "IsExpanded"); }
        }
        public bool IsLitUp
        {
            // True only when the node is both visible and not transparent; the IsVisible and
            // IsTransparent setters raise IsLitUp for that reason.
            get { return IsVisible && !IsTransparent; }
        }
        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                SetAndNotifyChangedProperties(ref isVisible, value, "IsVisible", "Caption", "IsLitUp");
                // As with IsTransparent, the root's layer-visibility handler runs on every
                // assignment, changed or not.
                if (RootTreeViewModel != null) { RootTreeViewModel.PassLayerVisibilityChanges(this); }
            }
        }
        public DocumentTreeItemBase FindChild(int internalUID)
        {
            foreach (DocumentTreeItemBase item in Children)
            {
                if (item.TreeDataModelItem.InternalItemUID != internalUID) { continue; }
                return item;
            }
            return null;
        }
        public DocumentTreeItemBase FindChild(int internalUID, TreeViewPanelItem.Type type)
        {
            foreach (DocumentTreeItemBase item in Children)
            {
                if (item.TreeDataModelItem.InternalItemUID != internalUID) { continue; }
                if (item.TreeDataModelItem.NodeType != type) { continue; }
                return item;
            }
            return null;
        }

        /// <summary>
        /// Checks all direct children before going deeper, so a direct child with the UID wins over
        /// a deeper match; below that, the search runs depth first in Children order.
        /// </summary>
        public DocumentTreeItemBase FindRecursiveChild(int internalUID)
        {
            DocumentTreeItemBase result = FindChild(internalUID);
            if (result != null) { return result; }
            foreach (DocumentTreeViewPanelItem item in Children)
            {
                result = item.FindRecursiveChild(internalUID);
                if (result != null) { return result; }
            }
            return null;
        }
        public DocumentTreeItemBase FindRecursiveChild(int internalUID, TreeViewPanelItem.Type type)
        {
            DocumentTreeItemBase result = FindChild(internalUID, type);
            if (result != null) { return result; }
            foreach (DocumentTreeViewPanelItem item in Children)
            {
                result = item.FindRecursiveChild(internalUID, type);
                if (result != null) { return result; }
            }
            return null;
        }
        /// <summary>
        /// Walks ancestors only, nearest first; the node's own type is not checked, and the walk
        /// ends with null at the root.
        /// </summary>
        public DocumentTreeItemBase FindParentByType(TreeViewPanelItem.Type type)
        {
            if (ParentNode == null) { return null; }
            if (ParentNode.TreeDataModelItem.NodeType == type) { return ParentNode; }
            return ParentNode.FindParentByType(type);
        }
        /// <summary>
        /// Pre-order walk that adds this node and every matching descendant to the shared
        /// dictionary, grouped under each node's type. Lists are created on first match, so only
        /// types with at least one match appear as keys, and an empty dictionary means nothing
        /// matched.
        /// </summary>
        public void CollectByCheckMethod(Predicate<DocumentTreeItemBase> checkMethod, Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> resultCollection)
        {
            if (checkMethod(this))
            {
                if (!resultCollection.ContainsKey(TreeDataModelItem.NodeType))
                {
                    resultCollection.Add(TreeDataModelItem.NodeType, new List<DocumentTreeItemBase>());
                }
                resultCollection[TreeDataModelItem.NodeType].Add(this);
            }

            foreach (DocumentTreeViewPanelItem item in Children)
            {
                item.CollectByCheckMethod(checkMethod, resultCollection);
            }
        }
        /// <summary>
        /// Returns the first match in pre-order, testing this node before its children, or null
        /// when nothing in the subtree matches.
        /// </summary>
        public DocumentTreeItemBase FindByCheckMethod(Predicate<DocumentTreeItemBase> checkMethod)
        {
            if (checkMethod(this))
            {
                return this;
            }

            foreach (DocumentTreeViewPanelItem item in Children)
            {
                var itemReturned = item.FindByCheckMethod(checkMethod);
                if (itemReturned != null) { return itemReturned; }
            }
            return null;
        }
        public Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> CollectSelected()
        {
            var result = new Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>>();
            CollectByCheckMethod(item => item.IsSelected, result);
            return result;
        }
        public Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> CollectLocked()
        {
            var result = new Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>>();
            CollectByCheckMethod(item => item.IsLocked, result);
            return result;
        }
        public Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> CollectInvisible()
        {
            var result = new Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>>();
            CollectByCheckMethod(item => !item.IsVisible, result);
            return result;
        }

        /// <summary>
        /// Forwarded to the root, which decides what a double click on this node does.
        /// </summary>
        public void OnMouseDoubleClick()
        {
            RootTreeViewModel.OnMouseDoubleClick(this);
        }

        /// <summary>
        /// Empty hook that subclasses override to react to a right-button release.
        /// </summary>
        public virtual void OnMouseRightButtonUp() { }
        /// <summary>
        /// Returns true when nothing is selected, since no selected node can then be unlocked.
        /// </summary>
        public bool AllSelectedLocked()
        {
            foreach (var selectedGroup in CollectSelected().Values)
            {
                foreach (var item in selectedGroup)
                {
                    if (!item.IsLocked) { return false; }
                }
            }
            return true;
        }
        /// <summary>
        /// Selected nodes that are not DocumentTreeViewPanelItem instances, such as the root, are
        /// skipped; each change goes through IsLocked, so the root is notified for each real
        /// change.
        /// </summary>
        public void SetSelectedItemsLocked(bool isLocked)
        {
            foreach (var selectedGroup in CollectSelected().Values)
            {
                foreach (var selectedItem in selectedGroup)
                {
                    var item = selectedItem as DocumentTreeViewPanelItem;
                    if (item == null) { continue; }
                    item.IsLocked = isLocked;
                }
            }
        }

        /// <summary>
        /// Like AllSelectedLocked, this is true when nothing in the subtree is selected.
        /// </summary>
        public bool AllSelectedVisible()
        {
            foreach (var selectedGroup in CollectSelected().Values)
            {
                foreach (var item in selectedGroup)
                {
                    if (!item.IsVisible) { return false; }
                }
            }
            return true;
        }
        /// <summary>
        /// Nodes whose CanSetVisibility is false keep their current visibility.
        /// </summary>
        public void SetSelectedItemsVisibility(bool visible)
        {
            foreach (var selectedGroup in CollectSelected().Values)
            {
                foreach (var selectedItem in selectedGroup)
                {
                    var item = selectedItem as DocumentTreeViewPanelItem;
                    if (item == null) { continue; }
                    if (item.CanSetVisibility) { item.IsVisible = visible; }
                }
            }
        }

        /// <summary>
        /// Makes this node and every descendant visible; each assignment also reaches the root
        /// through the IsVisible setter.
        /// </summary>
        public void FullResetVisibility()
        {
            IsVisible = true;
            foreach (DocumentTreeViewPanelItem item in Children) { item.FullResetVisibility(); }
        }
        /// <summary>
        /// A null array clears selection on every node; otherwise only nodes whose type is listed
        /// are cleared. Calling with no arguments passes an empty array, not null, so it clears
        /// nothing.
        /// </summary>
        public void FullResetSelect(params TreeViewPanelItem.Type[] nodeTypes)
        {
            if (nodeTypes == null || nodeTypes.Contains(TreeDataModelItem.NodeType)) { IsSelected = false; }
            foreach (DocumentTreeViewPanelItem child in Children) { child.FullResetSelect(nodeTypes); }
        }
        /// <summary>
        /// Counts ancestors above the parent: children of the root give 0, their children give 1.
        /// For example in Root &gt; A &gt; B, B starts at A, steps once to Root and returns 1.
        /// </summary>
        public int GetLevel()
        {
            int counter = 0;
            var item = ParentNode;
            while (item.ParentNode != null)
            {
                counter++;
                item = item.ParentNode;
            }
            return counter;
        }
        /// <summary>
        /// Uses this node's own InternalItemUID as the key into the owning board's LayerStack; null
        /// when there is no board ancestor or no layer with that key.
        /// </summary>
        public CSharpPlugin.PCBLoad.Board.Items.BoardLayer AsBoardLayer()
        {
            var board = FindParentBoard();
            if (board == null) { return null; }
            var internalUID = TreeDataModelItem.InternalItemUID;
            CSharpPlugin.PCBLoad.Board.Items.BoardLayer layer;
            if (!board.LayerStack.TryGetValue(internalUID, out layer))
            {
                return null;
            }
            return layer;
        }
        /// <summary>
        /// Resolves the board part from this node's UID when the node itself is a PCBBoard,
        /// otherwise from the nearest PCBBoard ancestor's UID; null when there is no such ancestor.
        /// </summary>
        public CSharpPlugin.PCBLoad.PartDesignData FindParentBoard()
        {
            if (TreeDataModelItem.NodeType != TreeViewPanelItem.Type.PCBBoard)
            {
                var parentBoardNode = FindParentByType(TreeViewPanelItem.Type.PCBBoard);
                if (parentBoardNode == null) { return null; }
                return RootTreeViewModel.DocumentViewInstance.Document.FindPart(parentBoardNode.TreeDataModelItem.InternalItemUID);
            }
            return RootTreeViewModel.DocumentViewInstance.Document.FindPart(TreeDataModelItem.InternalItemUID);
        }
        /// <summary>
        /// A selected top or bottom component list applies the change to its direct Component
        /// children, not to the list node; selected components and step files are changed directly,
        /// and all other selected types are ignored.
        /// </summary>
        public void TurnTransparencyForSelected(bool turnOn)
        {
            Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> foundItems = CollectSelected();
            var document = RootTreeViewModel.DocumentViewInstance.Document;
            foreach (TreeViewPanelItem.Type key in foundItems.Keys)
            {
                switch (key)
                {
                    case TreeViewPanelItem.Type.BottomSideComponentsList:
                    case TreeViewPanelItem.Type.TopSideComponentsList:
                        foreach (DocumentTreeItemBase componentsListNode in foundItems[key])
                        {
                            foreach (DocumentTreeViewPanelItem componentNode in componentsListNode.FindChildren(TreeViewPanelItem.Type.Component))
                            {
                                // Skipping nodes that already have the value avoids the root
                                // notification that the IsTransparent setter sends on every
                                // assignment.
                                if (componentNode.IsTransparent == turnOn) { continue; }
                                componentNode.IsTransparent = turnOn;
                            }
                        }
                        break;
                    case TreeViewPanelItem.Type.Component:
                    case TreeViewPanelItem.Type.Stepfile:
                        foreach (DocumentTreeItemBase itemNode in foundItems[key])
                        {
                            if (itemNode.IsTransparent == turnOn) { continue; }
                            itemNode.IsTransparent = turnOn;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// True as soon as one node that TurnTransparencyForSelected(true) would change is still
        /// opaque; it follows the same type rules, so an opaque node of any other type does not
        /// count.
        /// </summary>
        public bool CanTurnTransparencyOnForSelected()
        {
            Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> foundItems = CollectSelected();
            var document = RootTreeViewModel.DocumentViewInstance.Document;
            foreach (TreeViewPanelItem.Type key in foundItems.Keys)
            {
                switch (key)
                {
                    case TreeViewPanelItem.Type.BottomSideComponentsList:
                    case TreeViewPanelItem.Type.TopSideComponentsList:
                        foreach (DocumentTreeItemBase componentsListNode in foundItems[key])
                        {
                            foreach (DocumentTreeViewPanelItem componentNode in componentsListNode.FindChildren(TreeViewPanelItem.Type.Component))
                            {
                                if (!componentNode.IsTransparent) { return true; }
                            }
                        }
                        break;
                    case TreeViewPanelItem.Type.Component:
                    case TreeViewPanelItem.Type.Stepfile:
                        foreach (DocumentTreeItemBase itemNode in foundItems[key])
                        {
                            if (!itemNode.IsTransparent) { return true; }
                        }
                        break;
                }
            }
            return false;
        }
        /// <summary>
        /// A selected LayersGroup applies the change to its direct Layer children; selected Layer
        /// nodes are changed directly; any other selected type is skipped.
        /// </summary>
        public void TurnVisibleForSelectedLayers(bool turnOn)
        {
            Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> foundItems = CollectSelected();
            var document = RootTreeViewModel.DocumentViewInstance.Document;
            foreach (TreeViewPanelItem.Type key in foundItems.Keys)
            {
                switch (key)
                {
                    case TreeViewPanelItem.Type.LayersGroup:
                        foreach (DocumentTreeItemBase componentsListNode in foundItems[key])
                        {
                            foreach (DocumentTreeViewPanelItem componentNode in componentsListNode.FindChildren(TreeViewPanelItem.Type.Layer))
                            {
                                // The equality check avoids the root notification the IsVisible
                                // setter sends even when the value is unchanged.
                                if (componentNode.IsVisible == turnOn) { continue; }
                                componentNode.IsVisible = turnOn;
                            }
                        }
                        break;
                    case TreeViewPanelItem.Type.Layer:
                        foreach (DocumentTreeItemBase layerNode in foundItems[key])
                        {
                            if (layerNode.IsVisible == turnOn) { continue; }
                            layerNode.IsVisible = turnOn;
                        }
                        break;
                    default:
                        continue;
                }
            }
        }
        /// <summary>
        /// Returns true when at least one layer affected by TurnVisibleForSelectedLayers is hidden;
        /// with nothing selected it returns false at once.
        /// </summary>
        public bool CanTurnOnVisibleForSelectedLayers()
        {
            Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> foundItems = CollectSelected();
            if (foundItems.Count == 0) { return false; }
            foreach (TreeViewPanelItem.Type key in foundItems.Keys)
            {
                switch (key)
                {
                    case TreeViewPanelItem.Type.LayersGroup:
                        foreach (DocumentTreeItemBase layersGroupNode in foundItems[key])
                        {
                            foreach (DocumentTreeViewPanelItem layerNode in layersGroupNode.FindChildren(TreeViewPanelItem.Type.Layer))
                            {
                                if (!layerNode.IsVisible) { return true; }
                            }
                        }
                        break;
                    case TreeViewPanelItem.Type.Layer:
                        foreach (DocumentTreeItemBase layerNode in foundItems[key])
                        {
                            if (!layerNode.IsVisible) { return true; }
                        }
                        break;
                    default:
                        continue;
                }
            }
            return false;
        }
        /// <summary>
        /// Stricter than the other checks: any selected node that is neither a Layer nor a
        /// LayersGroup makes the whole selection ineligible.
        /// </summary>
        public bool CanSwitchVisibleForSelectedLayers()
        {
            Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> foundItems = CollectSelected();
            if (foundItems.Count == 0) { return false; }
            List<DocumentTreeItemBase> foundLayers = new List<DocumentTreeItemBase>();
            foreach (TreeViewPanelItem.Type key in foundItems.Keys)
            {
                switch (key)
                {
                    case TreeViewPanelItem.Type.LayersGroup:
                        foreach (DocumentTreeItemBase layersGroupNode in foundItems[key])
                        {
                            foundLayers.AddRange(layersGroupNode.FindChildren(TreeViewPanelItem.Type.Layer));
                        }
                        break;
                    case TreeViewPanelItem.Type.Layer:
                        foundLayers.AddRange(foundItems[key]);
                        break;
                    default:
                        return false;
                }
            }
            // A selection of only layer groups that have no Layer children gives an empty list and
            // so false.
            if (foundLayers.Count == 0) { return false; }
            foreach (DocumentTreeViewPanelItem layerNode in foundLayers)
            {
                var layer = layerNode.AsBoardLayer();
                // Every collected layer must resolve to a board layer that allows hiding; one
                // layer that cannot be resolved or hidden rejects the whole selection.
                if (layer == null || !layer.CanBeHide()) { return false; }
            }
            return true;
        }
        /// <summary>
        /// True only when there is a selection and every selected node is a top or bottom component
        /// list, a component or a step file; UnknownSideComponentsList nodes, for example, make it
        /// false.
        /// </summary>
        public bool CanUseTransparencyForSelected()
        {
            Dictionary<TreeViewPanelItem.Type, List<DocumentTreeItemBase>> foundItems = CollectSelected();
            if (foundItems.Count == 0) { return false; }
            foreach (TreeViewPanelItem.Type key in foundItems.Keys)
            {
                switch (key)
                {
                    case TreeViewPanelItem.Type.TopSideComponentsList:
                    case TreeViewPanelItem.Type.BottomSideComponentsList:
                    case TreeViewPanelItem.Type.Component:
                    case TreeViewPanelItem.Type.Stepfile:
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }
        #endregion
    }

}
