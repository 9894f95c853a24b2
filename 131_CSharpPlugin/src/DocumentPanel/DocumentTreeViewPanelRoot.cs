/*
 * Top node of the document tree: it holds the search filter text, offers three commands that ask
 * the host to import a part into the current view, and forwards state changes from tree nodes to
 * the DocumentViewInstance given at construction. Tree items reach that instance through their
 * root, as DocumentTreeViewPanelItem does when it looks up board layers. The Pass methods here are
 * called when selection, locking, layer visibility or transparency change. Each one checks the
 * node's type, forwards only the types the view handles, and adds the owning PCB board's UID when
 * the view needs it to find a child object.
 */
#region References
using System;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.Panels.DocumentTreeViewPanel;
using CSharpPlugin.DocumentPanel;
using CSharpPlugin.Parts;
using RT_MBA.Controller;
#endregion

namespace CSharpPlugin.DocumentPanel
{
    /// <summary>
    /// This is a class that represents the TreeView: it's hierarchy, nodes, etc. It's data context is used to build a physical tree in the DocumentTreeViewPanelView.
    /// </summary>
    public class DocumentTreeViewPanelRoot : DocumentTreeItemBase
    {
        /// <summary>
        /// Starts as an empty string so the filter is never null before the first set.
        /// </summary>
        private string filter = "";

        //--------------------------------------------------------------------------
        public ICommand AddMultiboardCommand { get; }
        public ICommand AddSubAssemblyCommand { get; }
        public ICommand AddComponentCommand { get; }

        public string Filter
        {
            get { return filter; }
            set
            {
                // Setting the same text again does nothing, so there is no redundant change
                // notification and no rebuild of the view.
                if (filter != value)
                {
                    filter = value;
                    OnPropertyChanged(nameof(Filter));
                    // Refresh makes the children collection view run its filtering and sorting
                    // again, so the tree follows the new text at once.
                    ChildrenView.Refresh();
                }
            }
        }

        //--------------------------------------------------------------------------
        public ICommand MouseRightButtonDownCommand { get; }
        public ICommand HideItemCommand { get; }
        public ICommand ShowItemCommand { get; }

        public DocumentViewInstance DocumentViewInstance { get; private set; }

        /// <summary>
        /// The root passes null for root, parent and tree item to the base, because it is the top
        /// of the hierarchy.
        /// </summary>
        public DocumentTreeViewPanelRoot(DocumentViewInstance documentViewInstance) : base(null, null, null)
        {
            this.DocumentViewInstance = documentViewInstance;

            AddMultiboardCommand =
                new RelayCommand<object>(ExecuteAddMutiboard, CanAddMultiboard);

            AddSubAssemblyCommand =
                new RelayCommand<object>(ExecuteAddSubAssemblyCommand, CanAddSubAssemblyCommand);

            AddComponentCommand =
                new RelayCommand<object>(ExecuteAddComponentCommand, CanAddComponentCommand);

            // Unlike DocumentTreeViewPanelItem, this constructor builds no child nodes; the root
            // starts with an empty child list.
            ClearChildren();
            Caption = TreeDataModelItem.Name;

        }

        #region Commands implementation
        bool CanAddMultiboard(object parameter)
        {
            return true;
        }

        void ExecuteAddMutiboard(object parameter)
        {
            // The three add commands send the same ImportPart command and differ only in the Part
            // parameter: MBA here, PCB and STEP below. The ?. operator passes a null view when
            // there is no client, so this call does not throw for that reason.
            DXP.Utils.MessageRouterSendCommandToModule("MultiBoardAssembly:ImportPart", "Part=MBA", DXP.GlobalVars.Client?.GetCurrentView());
        }

        bool CanAddSubAssemblyCommand(object parameter)
        {
            return true;
        }

        void ExecuteAddSubAssemblyCommand(object parameter)
        {
            DXP.Utils.MessageRouterSendCommandToModule("MultiBoardAssembly:ImportPart", "Part=PCB", DXP.GlobalVars.Client?.GetCurrentView());
        }
        bool CanAddComponentCommand(object parameter)
        {
            return true;

        }

        void ExecuteAddComponentCommand(object parameter)
        {
            DXP.Utils.MessageRouterSendCommandToModule("MultiBoardAssembly:ImportPart", "Part=STEP", DXP.GlobalVars.Client?.GetCurrentView());
        }
        #endregion

        //--------------------------------------------------------------------------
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

        #region Event handlers

        /// <summary>
        /// Both UpdateObjectState overloads are empty virtual hooks that a subclass can override to
        /// react to state changes.
        /// </summary>
        public virtual void UpdateObjectState(TMBAObjectStateKind stateKind)
        {
        }

        public virtual void UpdateObjectState(RT_MBA.DataModel.IMBA_CoreObjectDataModel source)
        {
        }

        /// <summary>
        /// When object has been selected in the tree, pass selection notifications to the view
        /// </summary>
        public void PassSelectionFromTreeView()
        {
            DocumentViewInstance.UpdateSelectionFromTreeView(false);
        }

        /// <summary>
        /// Display documents properties via the properties panel
        /// </summary>
        public void DisplayPropertiesPanel()
        {
            DocumentViewInstance.DisplayPropertiesPanel();
        }

        /// <summary>
        /// Pass a locked state change to the DocumentViewInstance
        /// </summary>
        public void PassLockingChanges(DocumentTreeItemBase treeNode)
        {
            // Only boards and STEP parts send a lock state to the view, which matches CanSetLocked
            // on the tree items; other node types are ignored. The node's current IsLocked value
            // is sent, so call this after that value has changed.
            if (treeNode.TreeDataModelItem.NodeType == TreeViewPanelItem.Type.PCBBoard || treeNode.TreeDataModelItem.NodeType == TreeViewPanelItem.Type.Stepfile)
            {
                DocumentViewInstance.PartLockingChangedFromTreeView(treeNode.TreeDataModelItem.InternalItemUID, treeNode.IsLocked);
            }
        }

        /// <summary>
        /// Passes a layer visible state change to the DocumentViewInstance
        /// </summary>
        public void PassLayerVisibilityChanges(DocumentTreeItemBase treeNode)
        {
            // Only Layer nodes are forwarded. The view identifies a layer by its board's UID plus
            // its own UID, so the code walks up to the nearest PCBBoard ancestor to get the board.
            switch (treeNode.TreeDataModelItem.NodeType)
            {
                case TreeViewPanelItem.Type.Layer:
                    DocumentViewInstance.LayerVisibleChangedFromTreeView(
                        treeNode.FindParentByType(TreeViewPanelItem.Type.PCBBoard).TreeDataModelItem.InternalItemUID, 
                        treeNode.TreeDataModelItem.InternalItemUID, 
                        treeNode.IsVisible);
                    break;
            }
        }

        /// <summary>
        /// Passes a transparency state change to the DocumentViewInstance
        /// </summary>
        public void PassTransparentChanges(DocumentTreeItemBase treeNode)
        {
            // A component is found within its board, so it needs the ancestor board's UID as well
            // as its own. A STEP part is identified by its UID alone. Other node types are
            // ignored.
            switch (treeNode.TreeDataModelItem.NodeType)
            {
                case TreeViewPanelItem.Type.Component:
                    DocumentViewInstance.ComponentTransparentChangedFromTreeView(
                        treeNode.FindParentByType(TreeViewPanelItem.Type.PCBBoard).TreeDataModelItem.InternalItemUID, 
                        treeNode.TreeDataModelItem.InternalItemUID, 
                        treeNode.IsTransparent);
                    break;
                case TreeViewPanelItem.Type.Stepfile:
                    DocumentViewInstance.PartTransparentChangedFromTreeView(
                        treeNode.TreeDataModelItem.InternalItemUID,
                        treeNode.IsTransparent);
                    break;
            }
        }
        
        /// <summary>
        /// A double click on a node is accepted but has no effect at the root.
        /// </summary>
        public void OnMouseDoubleClick(DocumentTreeItemBase treeNode)
        {
        }

        #endregion
    }
}
