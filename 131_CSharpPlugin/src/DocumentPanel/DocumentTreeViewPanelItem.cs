#region References
using System;
using System.Windows;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using CSharpPlugin.Export.TreeViewPanel;
using Brushes = System.Windows.Media.Brushes;
using CSharpPlugin.Panels.DocumentTreeViewPanel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using CSharpPlugin.Panels.Helpers;
using RT_MBA.Controller;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.Parts;
using CSharpPlugin.PCBLoad;
using CSharpPlugin.PCBLoad.Board.Items;
#endregion

namespace CSharpPlugin.DocumentPanel
{
    /// <summary>
    /// This class represents all TreeItems and contains all logic in
    /// event handling for these items.
    /// </summary> 
    public class DocumentTreeViewPanelItem : DocumentTreeItemBase, IMultiselectTreeViewItem
    {

        // Return value of true indicates that we allow selection of the range between the clicked and target item
        public bool CanSelectRange(IMultiselectTreeViewItem from, IMultiselectTreeViewItem to)
        {
            // A range is allowed only between items of this type that share the same parent node.
            var fromNode = from as DocumentTreeViewPanelItem;
            var toNode = to as DocumentTreeViewPanelItem;
            return fromNode != null && toNode != null && fromNode.ParentNode == toNode.ParentNode;
        }

        // Enumerable with sibling items that should be selected
        public IEnumerable<object> GetSelectRange(IMultiselectTreeViewItem from, IMultiselectTreeViewItem to)
        {
            if (!CanSelectRange(from, to)) yield break;

            var item1 = from as DocumentTreeViewPanelItem;
            var item2 = to as DocumentTreeViewPanelItem;

            var parent = item1.ParentNode;
            // Top-level items share a null parent, which passes CanSelectRange, but there is no
            // sibling list to walk, so nothing is yielded.
            if (parent == null) yield break;

            // Siblings are walked in ChildrenView order, so the range follows display order and
            // not click order. With siblings A, B, C, D, clicking D and then B yields B, C, D.
            bool matchRange = false;
            foreach (var childNode in parent.ChildrenView)
            {
                // The range includes the start and end items in both directions.
                if (childNode == item1 || childNode == item2)
                {
                    // If the range had already been initiated, return the finishing node and break.
                    if (matchRange || item1 == item2)
                    {
                        yield return childNode;
                        yield break;
                    }
                    matchRange = true;
                }
                // If the range is currently initialized
                if (matchRange) yield return childNode;
            }
        }

        public object Icon { get; }

        #region Commands declaration


        public ICommand MouseRightButtonDownCommand { get; }

        //--------------------------------------------------------------------------
        public ICommand HideItemCommand { get; }
        public ICommand ShowItemCommand { get; }


        #endregion

        #region Visibility service methods
        //Called by HideItemCommand internally to determine whether command can execute or not
        protected bool CanHideItemCommand(object parameter)
        {
            return IsVisible;
        }

        //Called by HideItemCommand internally to execute command
        protected void ExecuteHideItemCommand(object parameter)
        {
            IsVisible = false;
        }

        //Called by ShowItemCommand internally to determine whether command can execute or not
        protected bool CanShowItemCommand(object parameter)
        {
            return !IsVisible;
        }

        //Called by ShowItemCommand internally to execute command
        protected void ExecuteShowItemCommand(object parameter)
        {
            IsVisible = true;
        }

        #endregion

        /// <summary>
        /// Create item for the given tree node and add it's children recursively
        /// </summary>
        public DocumentTreeViewPanelItem(DocumentTreeViewPanelRoot rootNode, DocumentTreeItemBase parentNode, TreeViewPanelItem treeItem) : base(rootNode, parentNode, treeItem)
        {
            // Children come only from the data item's children, which are added below.
            Children.Clear();

            //Select icon after setting the parent in case the icon needs to know the nodes context
            Icon = IconsCache.GetIcon(TreeDataModelItem.NodeType);

            Caption = TreeDataModelItem.Name;

            // Each child's constructor builds its own children, so creating one item builds its
            // whole branch.
            foreach (var child in TreeDataModelItem.Children)
            {
                DocumentTreeViewPanelItem childItem = new DocumentTreeViewPanelItem(rootNode, this, child);
                Children.Add(childItem);
            }

            MouseRightButtonDownCommand =
                new RelayCommand<object>(ExecuteMouseRightButtonDown, CanExecuteMouseRightButtonDown);
            HideItemCommand = new RelayCommand<object>(ExecuteHideItemCommand, CanHideItemCommand);
            ShowItemCommand = new RelayCommand<object>(ExecuteShowItemCommand, CanShowItemCommand);

        }

        /// <summary>
        /// Only mating pairs use modal selection.
        /// </summary>
        public bool ModalSelection
        {
            get
            {
                if (TreeDataModelItem.NodeType == TreeViewPanelItem.Type.MatingPair) return true;
                return false;
            }
        }

        /// <summary>
        /// Boards, STEP parts and components can change visibility. All other types return false.
        /// </summary>
        public bool CanSetVisibility
        {
            get
            {
                switch (TreeDataModelItem.NodeType)
                {
                    case TreeViewPanelItem.Type.PCBBoard:
                    case TreeViewPanelItem.Type.Stepfile:
                    case TreeViewPanelItem.Type.Component:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Only boards and STEP parts can be locked.
        /// </summary>
        public bool CanSetLocked
        {
            get
            {
                switch (TreeDataModelItem.NodeType)
                {
                    case TreeViewPanelItem.Type.PCBBoard:
                    case TreeViewPanelItem.Type.Stepfile:
                        return true;
                }
                return false;
            }
        }

        #region Event handlers

        public virtual void UpdateObjectState(TMBAObjectStateKind stateKind)
        {
        }

        public virtual void UpdateObjectState(RT_MBA.DataModel.IMBA_CoreObjectDataModel source)
        {
        }

        /// <summary>
        /// This method is called when the user does a right click on a TreeItem
        /// </summary>
        public override void OnMouseRightButtonUp()
        {
        }

        #endregion

        #region Individual Node specific methods
        /// <summary>
        /// Checks whether the Node contains a Layer or a LayerGroup child containing selected layers
        /// </summary>
        private bool IsLayerOrHidableLayersGroup
        {
            get
            {
                List<DocumentTreeViewPanelItem> selectedLayers = new List<DocumentTreeViewPanelItem>();

                if (TreeDataModelItem.NodeType == TreeViewPanelItem.Type.Layer)
                {
                    selectedLayers.Add(this);
                }
                if (TreeDataModelItem.NodeType == TreeViewPanelItem.Type.LayersGroup)
                {
                    selectedLayers.AddRange(FindChildren(TreeViewPanelItem.Type.Layer));
                }

                //if no layers are selected, context menu should not appear
                if (selectedLayers.Count == 0) return false;

                //look up the layers in the part of the parent board
                DocumentTreeItemBase parentNode = FindParentByType(TreeViewPanelItem.Type.PCBBoard);
                // The part belongs to the nearest board ancestor, because layer UIDs are looked up
                // in that board's layer stack.
                PartDesignData part = RootTreeViewModel.DocumentViewInstance.Document.FindPart(parentNode.TreeDataModelItem.InternalItemUID);

                foreach (var layer in selectedLayers)
                {
                    BoardLayer boardLayer;
                    // If any layer is missing from the board's stack, the whole selection is
                    // rejected.
                    if (!part.LayerStack.TryGetValue(layer.TreeDataModelItem.InternalItemUID, out boardLayer))
                    {
                        return false;
                    }

                    // Every layer must be hidable. For example, a group of three copper layers and
                    // one dielectric layer returns false.
                    if (boardLayer.LayerGroup == LayerGroup.DielectricLayers || boardLayer.LayerGroup == LayerGroup.Other)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Checks whether this node is a top or bottom surface mounted components list
        /// </summary>
        private bool IsTopBottomComponentsList
        {
            get
            {
                if (TreeDataModelItem.NodeType == TreeViewPanelItem.Type.TopSideComponentsList) return true;
                if (TreeDataModelItem.NodeType == TreeViewPanelItem.Type.BottomSideComponentsList) return true;
                return false;
            }
        }

        #endregion

        #region Commands implementation 

        /// <summary>
        /// shows tree view context menu,
        /// with selection of the right click,
        /// no matter of prev. selection
        /// </summary>
        /// <param name="parameter"></param>
        protected virtual void ExecuteMouseRightButtonDown(object parameter)
        {
            // The first match wins. Boards and STEP parts satisfy both CanSetLocked and
            // CanSetVisibility, so checking CanSetLocked first gives them the lockable menu. That
            // leaves the non-lockable menu for components. Types that match no branch get no menu.
            if (IsLayerOrHidableLayersGroup)
            {
                DXP.GlobalVars.Client.GetGUIManager().ShowTreeAsPopup("MNMBATreeViewSelectedLayersGroupItem");
            }
            else if (IsTopBottomComponentsList)
            {
                DXP.GlobalVars.Client.GetGUIManager().ShowTreeAsPopup("MNMBATreeViewComponentsGroupItem");
            }
            else if (CanSetLocked)
            {
                DXP.GlobalVars.Client.GetGUIManager().ShowTreeAsPopup("MNMBATreeViewLockableItem");
            }
            else if (CanSetVisibility)
            {
                DXP.GlobalVars.Client.GetGUIManager().ShowTreeAsPopup("MNMBATreeViewNonLockableItem");
            }
            else if (TreeDataModelItem.NodeType == TreeViewPanelItem.Type.MatingPair)
            {
                DXP.GlobalVars.Client.GetGUIManager().ShowTreeAsPopup("MNMBATreeViewMatingPairItem");
            }
        }

        /// <summary>
        /// The right-click command is always enabled.
        /// </summary>
        protected virtual bool CanExecuteMouseRightButtonDown(object parameter)
        {
            return true;
        }
        #endregion
    }
}
