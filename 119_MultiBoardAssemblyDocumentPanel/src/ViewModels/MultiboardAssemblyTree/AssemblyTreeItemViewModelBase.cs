/*
 * Provides the shared behaviour of every item in the multi-board assembly tree. Lock, visibility,
 * selection and name are read from and written to the wrapped data object, and each setter raises
 * change notifications only when the value really changes. Children live in an observable
 * collection and are shown through a lazily created collection view, sorted by the overridable
 * CompareChildren. The owning tree view model is held weakly and is asked to refresh its context
 * menu commands whenever visibility or selection changes. State reported by the object state
 * controller comes in through UpdateObjectState and is applied through a static table of setters.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using Basic;
using DXP;
using MultiBoardAssembly.DocumentPanel.Common;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Helpers;
using RT_ClientServerInterface;
using RT_MBA.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree {
    public abstract class AssemblyTreeItemViewModelBase : NotifyPropertyChangedBase, IAssemblyTreeItemViewModel, IMultiselectTreeViewItem {
        /// <summary>
        /// Appended by the Caption getter while the data object is not visible, so a hidden item
        /// named "Board1" is shown as "Board1 — hidden".
        /// </summary>
        public const string HiddenItemSuffix = " — hidden";

        /// <summary>
        /// Maps each controller state kind to the property it drives; the setters go through
        /// IsLocked and IsVisible, so the usual change checks and notifications apply, and kinds
        /// missing from this table are ignored by UpdateObjectState.
        /// </summary>
        static readonly Dictionary<RT_MBA.Controller.TMBAObjectStateKind, Action<AssemblyTreeItemViewModelBase, bool>> stateActions =
            new Dictionary<RT_MBA.Controller.TMBAObjectStateKind, Action<AssemblyTreeItemViewModelBase, bool>> {
                { RT_MBA.Controller.TMBAObjectStateKind.Lock, (o, s) => o.IsLocked = s },
                { RT_MBA.Controller.TMBAObjectStateKind.Visibility, (o, s) => o.IsVisible = s }
            };

        private static IClient client;
        /// <summary>
        /// Resolved on first use and shared by all items; a null result is not cached, so the
        /// module lookup is repeated on the next access.
        /// </summary>
        private static IClient Client {
            get { return client ?? (client = GlobalVars.Client.GetServerModuleByName("MultiBoardAssembly").GetClient()); }
        }
        
        /// <summary>
        /// Resource id of the popup menu shown on right click; subclasses override it to show their
        /// own menu.
        /// </summary>
        protected virtual string ContextMenuResourceId { get { return "MNMBATreeViewGenericItem"; } }

        /// <summary>
        /// Held weakly so tree items do not keep their tree view model alive; the getter below
        /// returns null when none was set or it has been collected.
        /// </summary>
        private WeakReference<IAssemblyTreeViewModel> parentTreeViewModelWeakRef;
        public IAssemblyTreeViewModel ParentTreeViewModel {
            get {
                IAssemblyTreeViewModel target;
                if (parentTreeViewModelWeakRef == null || !parentTreeViewModelWeakRef.TryGetTarget(out target))
                    return null;

                return target;
            }
        }
        public IDataObject DataObject { get; private set; }

        /// <summary>
        /// Checks the unfiltered child snapshot rather than the displayed children, so an active
        /// filter does not change the answer; with no recorded children it returns true.
        /// </summary>
        protected bool IsAnyVisibleChildren() {
            if (noFilteredChildren.Any())
                return noFilteredChildren.Any(c => { return c.IsVisible; });
            else return true;
        }

        /// <summary>
        /// Snapshot of the children from the last SetChildren call made without a filter; it starts
        /// empty.
        /// </summary>
        private IAssemblyTreeItemViewModel[] noFilteredChildren = new IAssemblyTreeItemViewModel[]{ };
        protected ObservableItemsCollection<IAssemblyTreeItemViewModel> Children { get; } = new ObservableItemsCollection<IAssemblyTreeItemViewModel>();


        protected AssemblyTreeItemViewModelBase(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel) {
            this.DataObject = dataModel;
            parentTreeViewModelWeakRef = new WeakReference<IAssemblyTreeViewModel>(parentTreeViewModel);

            MouseRightButtonDownCommand = new RelayCommand<object>(ExecuteMouseRightButtonDown, CanExecuteMouseRightButtonDown);
            HideItemCommand = new RelayCommand<object>(ExecuteHideItemCommand, CanHideItemCommand);
            ShowItemCommand = new RelayCommand<object>(ExecuteShowItemCommand, CanShowItemCommand);
        }

        bool isExpanded;
        public bool IsExpanded {
            get {
                return isExpanded;
            }
            set {
                if (isExpanded == value)
                    return;
                isExpanded = value;
                this.OnPropertyChanged("IsExpanded");
            }
        }

        public bool IsLocked {
            get { return DataObject.IsLocked; }
            set {
                if (DataObject.IsLocked == value)
                    return;
                DataObject.IsLocked = value;
                this.OnPropertyChanged("IsLocked");
            }
        }

        /// <summary>
        /// Raises Caption as well because the caption carries the hidden suffix, and refreshes the
        /// tree's context menu commands because Hide and Show availability depends on this value.
        /// </summary>
        public virtual bool IsVisible {
            get { return DataObject.IsVisible; }
            set {
                if (DataObject.IsVisible == value)
                    return;
                DataObject.IsVisible = value;
                this.OnPropertyChanged("IsVisible");
                this.OnPropertyChanged("Caption");
                ParentTreeViewModel.UpdateContextMenuCommands();
            }
        }

        /// <summary>
        /// Selection is stored on the data object; the context menu is refreshed because which
        /// commands apply depends on the selection.
        /// </summary>
        public virtual bool IsSelected {
            get { return DataObject.IsSelected; }
            set {
                if (DataObject.IsSelected == value)
                    return;
                DataObject.IsSelected = value;
                this.OnPropertyChanged("IsSelected");
                ParentTreeViewModel.UpdateContextMenuCommands();
            }
        }

        public bool CanSelectRange(IMultiselectTreeViewItem from, IMultiselectTreeViewItem to) {
            // Allow range selection only within child (same parent) items
            var fromItem = from as AssemblyTreeItemViewModelBase;
            var toItem = to as AssemblyTreeItemViewModelBase;
            // Comparing ParentId alone means any two items reporting the same parent id qualify,
            // whatever their own type; items not derived from this base are refused.
            return fromItem != null && toItem != null && fromItem.ParentId == toItem.ParentId;
        }

        /// <summary>
        /// Walks the parent's sorted ChildrenView, so the range follows the displayed order, not
        /// insertion order: with children shown as A, B, C, D, from C to A yields A, B, C. If the
        /// parent cannot be found among the root items, nothing is yielded.
        /// </summary>
        public IEnumerable<object> GetSelectRange(IMultiselectTreeViewItem from, IMultiselectTreeViewItem to) {
            if (!CanSelectRange(from, to)) yield break;

            var fromItem = from as AssemblyTreeItemViewModelBase;
            var toItem = to as AssemblyTreeItemViewModelBase;
            if (this.ParentTreeViewModel?.RootItems.FindItemById(fromItem.ParentId) is AssemblyTreeItemViewModelBase parentItem) {
                var matchRange = false;
                foreach (var child in parentItem.ChildrenView) {
                    // The first end seen starts the range and the second ends it; if both ends are
                    // the same item only that item is yielded.
                    if (child == fromItem || child == toItem) {
                        if (matchRange || fromItem == toItem) {
                            yield return child;
                            yield break;
                        }
                        matchRange = true;
                    }
                    if (matchRange) {
                        yield return child;
                    }
                }
            }
        }

        #region IContextMenuItemViewModelBase

        
        public ICommand MouseRightButtonDownCommand { get; private set; }
        public ICommand HideItemCommand { get; private set; }
        public ICommand ShowItemCommand { get; private set; }

        /// <summary>
        /// Hide is offered only while the item is visible and Show only while it is hidden; both
        /// act through IsVisible so notifications and menu refresh happen.
        /// </summary>
        protected bool CanHideItemCommand(object parameter) { return IsVisible; }
        protected void ExecuteHideItemCommand(object parameter) { IsVisible = false; }

        protected bool CanShowItemCommand(object parameter) { return !IsVisible; }
        protected void ExecuteShowItemCommand(object parameter) { IsVisible = true; }

        /// <summary>
        /// Default ordering for the children view; because Caption may carry the hidden suffix,
        /// hiding an item changes the string it is sorted by.
        /// </summary>
        protected virtual int CompareChildren(IAssemblyTreeItemViewModel item1, IAssemblyTreeItemViewModel item2) {
            return AlphanumComparer.AlphanumCompare(item1.Caption, item2.Caption);
        }

        /// <summary>
        /// Shows the menu named by ContextMenuResourceId at the current screen position of the
        /// mouse; if the client or its GUI manager is null, nothing is shown.
        /// </summary>
        protected virtual void ExecuteMouseRightButtonDown(object parameter) {
            var mousePosition = System.Windows.Forms.Control.MousePosition;
            Client?.GetGUIManager()?.ShowTreeAsPopupAt(ContextMenuResourceId, new TPoint { X = mousePosition.X, Y = mousePosition.Y });
        }

        protected virtual bool CanExecuteMouseRightButtonDown(object parameter) { return true; }

        public virtual string Caption {
            get {
                var caption = DataObject.Name;
                if (!DataObject.IsVisible) caption += HiddenItemSuffix;
                return caption;
            }
            set {
                // The setter compares against the raw name, not the displayed caption, so setting
                // a caption that includes the hidden suffix stores the suffix in the name.
                if (DataObject.Name == value)
                    return;
                DataObject.Name = value;
                this.OnPropertyChanged("Caption");
            }
        }

        public Guid Id {
            get { return DataObject.Id; }
        }

        public Guid ParentId {
            get { return DataObject.ParentId; }
        }

        /// <summary>
        /// The rebuild runs inside the collection's suppress-change-events block. Only unfiltered
        /// calls refresh the snapshot that IsAnyVisibleChildren reads, so filtering never loses
        /// track of the full child list.
        /// </summary>
        public void SetChildren(IEnumerable<IAssemblyTreeItemViewModel> children, bool isFilter) {
            using (Children.DeclareSuppressChangeEventsBlock()) {
                Children.Clear();
                foreach (var item in children) {
                    Children.Add(item);
                }
            }
            if (!isFilter) {
                noFilteredChildren = Children.ToArray();
            }
        }

        ListCollectionView childrenView;
        /// <summary>
        /// Created once from the default WPF view of Children, with CustomSort bound to the virtual
        /// CompareChildren, so a subclass override decides the display order.
        /// </summary>
        public virtual ICollectionView ChildrenView {
            get {
                if (childrenView == null) {
                    childrenView = (ListCollectionView)CollectionViewSource.GetDefaultView(Children);
                    childrenView.CustomSort = Comparer<IAssemblyTreeItemViewModel>.Create(CompareChildren);
                }
                return childrenView;
            }
        }

        public IEnumerable<IAssemblyTreeItemViewModel> ChildrenCollection {
            get { return Children; }
        }
        

        #endregion IAssemblyTreeItemViewModel

        /// <summary>
        /// Reads the current state for this object's SourceId from the controller and applies it
        /// through the setter table; state kinds without an entry are read but have no effect.
        /// </summary>
        public virtual void UpdateObjectState(RT_MBA.Controller.TMBAObjectStateKind stateKind) {
            DataObject.ObjectStateController.GetState(DataObject.SourceId, stateKind, out bool state);
            if (stateActions.ContainsKey(stateKind))
                stateActions[stateKind](this, state);
        }

        /// <summary>
        /// Empty hook; subclasses call it first and then copy what they need from the source model.
        /// </summary>
        public virtual void UpdateObjectState(IMBA_CoreObjectDataModel source) {
        }

        /// <summary>
        /// Explicit interface member that lets holders of the interface raise change notifications
        /// through the protected base method.
        /// </summary>
        void IAssemblyTreeItemViewModel.RaisePropertyChanged(string propertyName) {
            base.RaisePropertyChanged(propertyName);
        }
    }
}
