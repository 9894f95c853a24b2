/*
 * Drives the assembly tree panel: it keeps a flat list of item view models linked by ParentId,
 * rebuilds the displayed tree from it, and reacts to document notifications. SetServerDocument
 * supplies the document, its controllers and the command service, so commands, the context menu
 * and notifications depend on it having run. SetViewModels creates the flat list, so
 * AddViewModels, the Find methods and item removal depend on it. UpdateHierarchy turns the flat
 * list into per-item children and a RootItems list, optionally narrowed by Filter, then refreshes
 * the context menu. ReceiveNotification selects, rebuilds, prunes or marks items out of date
 * according to the notification kind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using MultiBoardAssembly.DocumentPanel.Properties;
using MultiBoardAssembly.DocumentPanel.Services;
using RT_MBA;
using RT_MBA.Controller;
using RT_MBA.DataModel;
using RT_MBA.Notifications;
using RT_MBA.Types;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class AssemblyTreeViewModel : NotifyPropertyChangedBase, IAssemblyTreeViewModel, IMBA_NotificationSubscriber
    {
        private IMBA_ServerDocument serverDocument;
        private MultiboardAssemblyCommandService commandService;
        public IMBA_DocumentController DocumentController { get; set; }
        public IMBA_ObjectStateController ObjectStateController { get; set; }
        /// <summary>
        /// Starts empty rather than null because the Filter setter calls Trim on it.
        /// </summary>
        private string filter = "";

        /// <summary>
        /// Commands and both bound collections are created here, while Items stays null until
        /// SetViewModels; UpdateHierarchyInternal returns early while it is null.
        /// </summary>
        public AssemblyTreeViewModel()
        {
            AddMultiboardCommand = new RelayCommand<object>(ExecuteAddMutiboard, CanAddMultiboard);
            AddSubAssemblyCommand = new RelayCommand<object>(ExecuteAddSubAssemblyCommand, CanAddSubAssemblyCommand);
            AddComponentCommand = new RelayCommand<object>(ExecuteAddComponentCommand, CanAddComponentCommand);
            SelectedVisibilityCommand = new RelayCommand<object>(SelectedVisibilityCommandExecute, CanShowSelectedVisibilityCommand);
            ContextCommands = new ObservableItemsCollection<ContextCommandViewModel>();
            RootItems = new ObservableItemsCollection<IAssemblyTreeItemViewModel>();
        }

        private void SelectedVisibilityCommandExecute(object parameter)
        {
            // Runs the ObjectVisibility command with selected scope through the command service,
            // which exists only after SetServerDocument.
            this.commandService.RunCommand("ObjectVisibility", "Scope=Selected");
        }

        private bool CanShowSelectedVisibilityCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The menu is cleared and refilled with change events held back, and it stays empty until
        /// a server document is set. The null check also covers commandService, because
        /// SetServerDocument assigns both.
        /// </summary>
        public void UpdateContextMenuCommands()
        {
            using(ContextCommands.DeclareSuppressChangeEventsBlock())
            {
                ContextCommands.Clear();
                if (serverDocument != null)
                {
                    foreach (var ctxCmd in GetCurrentCommands())
                        ContextCommands.Add(ctxCmd);
                }
            }
        }

        /// <summary>
        /// Yields a single Visible entry whose checked mark mirrors the ObjectVisibility state for
        /// the selection. Because this is an iterator, the state is read only when the caller
        /// enumerates it.
        /// </summary>
        protected virtual IEnumerable<ContextCommandViewModel> GetCurrentCommands()
        {
            var cmdParams = "Scope=Selected";
            var state = commandService.GetCommandState("ObjectVisibility", cmdParams);
            yield return new ContextCommandViewModel("Visible", SelectedVisibilityCommand, state.Checked);
        }

        /// <summary>
        /// The object state controller comes from the document controller, so this order is
        /// required.
        /// </summary>
        public void SetServerDocument(IMBA_ServerDocument serverDocument)
        {
            this.serverDocument = serverDocument;
            DocumentController = serverDocument.GetState_Controller();
            ObjectStateController = DocumentController.GetObjectStateController();
            commandService = new MultiboardAssemblyCommandService(serverDocument);
        }

        public string Filter
        {
            get { return filter; }
            // Values that are equal after trimming are ignored, so adding surrounding spaces does
            // not rebuild the tree. A real change stores the untrimmed value and runs a filtered
            // rebuild.
            set { if (filter.Trim() != value.Trim())
                {
                    filter = value;
                    UpdateHierarchy(true);
                } }
        }

        /// <summary>
        /// Replaces the whole flat list with a new observable collection built from the given
        /// items, then rebuilds the tree.
        /// </summary>
        public void SetViewModels(ICollection<IAssemblyTreeItemViewModel> viewModels)
        {
            Items = new ObservableItemsCollection<IAssemblyTreeItemViewModel>(viewModels);
            UpdateHierarchy();
        }

        public void AddViewModels(IEnumerable<IAssemblyTreeItemViewModel> viewModels)
        {
            // Items are appended with change events held back, and the tree is rebuilt once at the
            // end rather than once per item.
            using (var suppress = Items.DeclareSuppressChangeEventsBlock())
            {
                foreach (var child in viewModels)
                {
                   Items.Add(child);
                }
            }

            UpdateHierarchy();
        }

        private ObservableItemsCollection<IAssemblyTreeItemViewModel> Items { get; set; }

        public ObservableItemsCollection<IAssemblyTreeItemViewModel> RootItems { get; }

        public ObservableItemsCollection<ContextCommandViewModel> ContextCommands { get; }

        public ICommand AddMultiboardCommand { get; }

        public ICommand AddSubAssemblyCommand { get; }

        public ICommand AddComponentCommand { get; }

        /// <summary>
        /// Linear scan for the first item whose data object has this source id, which is the id
        /// that document notifications carry; returns null when nothing matches.
        /// </summary>
        public IAssemblyTreeItemViewModel FindItemBySourceId(Guid itemSourceId)
        {
            foreach (var item in Items)
            {
                if (item.DataObject.SourceId == itemSourceId)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan keyed on the view model's own Id, which ParentId refers to; used to climb from
        /// an item to its ancestors.
        /// </summary>
        public IAssemblyTreeItemViewModel FindItem(Guid itemId)
        {
            foreach (var item in Items)
            {
                if (item.Id == itemId)
                {
                    return item;
                }
            }
            return null;
        }

        private bool CanAddMultiboard(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The three add commands differ only in the Part argument passed to ImportPart: MBA, PCB
        /// or STEP.
        /// </summary>
        private void ExecuteAddMutiboard(object parameter)
        {
            commandService.RunCommand("ImportPart", "Part=MBA");
        }

        private bool CanAddSubAssemblyCommand(object parameter)
        {
            return true;
        }

        private void ExecuteAddSubAssemblyCommand(object parameter)
        {
            commandService.RunCommand("ImportPart", "Part=PCB");
        }

        private bool CanAddComponentCommand(object parameter)
        {
            return true;
        }

        private void ExecuteAddComponentCommand(object parameter)
        {
            commandService.RunCommand("ImportPart", "Part=STEP");
        }

        private ICommand SelectedVisibilityCommand { get; }

        /// <summary>
        /// Returns the first item with an empty ParentId, or null when there is none.
        /// </summary>
        private IAssemblyTreeItemViewModel FindRootItem()
        {
            foreach (var item in Items.Where(i => i.ParentId == Guid.Empty))
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// A plain rebuild shows the full tree first. When filter text is set, a second, filtered
        /// pass follows; it cannot recurse again because isFilter is then true.
        /// </summary>
        public void UpdateHierarchy(bool isFilter = false)
        {
            UpdateHierarchyInternal(isFilter);
            if (!isFilter && !String.IsNullOrEmpty(Filter))
            {
                UpdateHierarchy(isFilter: true);
            }
        }

        private void UpdateHierarchyInternal(bool isFilter = false)
        {
            if (Items == null) return;
            var stopwatch = Stopwatch.StartNew();
            ICollection<IAssemblyTreeItemViewModel> filteredSources = null;
            ILookup<Guid, IAssemblyTreeItemViewModel> sourceLookup;
            // Unfiltered passes, and filtered passes with empty text, use every item.
            if (String.IsNullOrEmpty(Filter) || !isFilter)
            {
                filteredSources = Items;
            }
            else
            {
                // Matching is a case-insensitive substring test, done by upper-casing both the
                // caption and the filter.
                string filterMask = Filter.ToUpper();
                var guidLookup = Items.ToLookup(item => item.Id);
                var results = new Dictionary<Guid, IAssemblyTreeItemViewModel>(Items.Count);
                var matches = Items.Where(i => i.Caption.ToUpper().Contains(filterMask)).ToArray();
                // Matches go in first, so the ancestor walk below skips items whose parent already
                // matched on its own.
                foreach (var item in matches)
                {
                    results[item.Id] = item;
                }
                foreach (var item in matches)
                {
                    // Each match keeps its whole ancestor chain so it stays reachable from a root.
                    // Example: root R, board A under R, and component C under A, with filter "cap"
                    // matching only C. C is added, then A, then R, and the walk stops when R's
                    // parent id is not found among item ids. The direct parent is read with First,
                    // so it must be in Items; higher ancestors are checked with Contains.
                    if (item.ParentId != Guid.Empty && !results.ContainsKey(item.ParentId))
                    {
                        var currentItem = guidLookup[item.ParentId].First();
                        while (currentItem != null)
                        {
                            results[currentItem.Id] = currentItem;
                            if (guidLookup.Contains(currentItem.ParentId))
                            {
                                currentItem = guidLookup[currentItem.ParentId].First();
                            }
                            else
                            {
                                currentItem = null;
                            }
                        }
                    }
                }

                filteredSources = results.Values.ToArray();
            }

            // Children are grouped by parent id from the possibly filtered set. Every item,
            // whether filtered out or not, has its child list replaced, and isFilter is passed
            // through.
            sourceLookup = filteredSources.ToLookup(c => c.ParentId);
            foreach (var item in Items)
            {
                item.SetChildren(sourceLookup.Contains(item.Id) ? sourceLookup[item.Id] : Enumerable.Empty<IAssemblyTreeItemViewModel>(), isFilter);
            }
            // RootItems is refilled with only the parentless items of that set, with change events
            // held back during the clear and refill.
            using (RootItems.DeclareSuppressChangeEventsBlock())
            {
                RootItems.Clear();

                foreach (var child in filteredSources.Where(i => i.ParentId == Guid.Empty))
                {
                    RootItems.Add(child);
                }
            }

            stopwatch.Stop();
            // The context menu is refreshed after every rebuild so its checked state follows the
            // current tree.
            UpdateContextMenuCommands();
        }

        /// <summary>
        /// Descendants are removed depth first, before the item itself. The child query is copied
        /// to a list so Items is not changed while it is being enumerated.
        /// </summary>
        private void RemoveItemsRecursive(IAssemblyTreeItemViewModel item)
        {
            Items.Where(i => i.ParentId == item.Id).ToList().ForEach(RemoveItemsRecursive);
            Items.Remove(item);
        }

        public void ReceiveNotification(
            [In, MarshalAs(UnmanagedType.Interface)] IMBA_Notification argNotification)
        {
            // The affected item is looked up once, before the kind is known. Cases that need it
            // check for null, and the bulk case looks up each of its ids itself.
            Guid itemSourceId = argNotification.GetAffectedObjectID();
            IAssemblyTreeItemViewModel treeViewModel = FindItemBySourceId(itemSourceId);
            switch (argNotification.GetKind())
            {
                case TMBA_NotificationKind.ObjectSelected:
                    if (treeViewModel != null)
                        SelectItem(treeViewModel);
                    break;
                case TMBA_NotificationKind.ObjectDeselected:
                    if (treeViewModel != null)
                        DeselectItem(treeViewModel);
                    break;
                case TMBA_NotificationKind.ModelReBuilt:
                case TMBA_NotificationKind.BuildModel:
                    // The rebuild is skipped when the returned model is not a document data model.
                    // The builder is given this view model as well as the document.
                    IMBA_DataModel remoteDataModel = this.serverDocument.GetState_DataModel();
                    var builder = new AssemblyTreeViewModelBuilder(serverDocument, this);
                    // The whole tree is built again from the document's data model.
                    if (remoteDataModel is IMBA_DocumentDataModel dataModel)
                    {
                        builder.Build(dataModel);
                    }
                    break;
                case TMBA_NotificationKind.ModelChanged:
                case TMBA_NotificationKind.ModelStateChanged:
                    if (treeViewModel != null)
                    {
                        // The changed object is dropped together with all of its descendants, and
                        // then the tree is rebuilt from what remains.
                        RemoveItemsRecursive(treeViewModel);
                        UpdateHierarchy();
                    }
                    break;
                case TMBA_NotificationKind.ObjectStateChanged:
                    // A bulk notification carries many ids, and each matching item is marked out
                    // of date. In both branches, items without a parent are left unmarked.
                    if (argNotification is IMBA_BulkNotification)
                    {
                        IMBA_ObjectIDArray array = (argNotification as IMBA_BulkNotification).GetAffectedObjectIDArray();
                        for (int index = 0; index < array.GetCount(); index++)
                        {
                            Guid itemId = array.GetItems(index);
                            treeViewModel = FindItemBySourceId(itemId);
                            if (treeViewModel != null && treeViewModel.ParentId != Guid.Empty)
                            {
                                treeViewModel.UpdateObjectState(TMBAObjectStateKind.TMBA_STATE_OUTOFDATE);
                            }
                        }

                    }
                    else if (treeViewModel != null && treeViewModel.ParentId != Guid.Empty)
                    {
                        treeViewModel.UpdateObjectState(TMBAObjectStateKind.TMBA_STATE_OUTOFDATE);
                    }
                    break;
                case TMBA_NotificationKind.DestroyModel:
                    {

                        // DestroyModel changes only the root's caption, setting it to the
                        // document's file name without its folder.
                        var rootItemViewModel = FindRootItem();
                        if (rootItemViewModel != null)
                        {
                            rootItemViewModel.Caption = Path.GetFileName(serverDocument.GetFileName());
                        }
                    }
                    break;
                case TMBA_NotificationKind.SelectionChanged:
                    if (treeViewModel != null)
                    {
                        this.serverDocument.GetState_DataModel();
                    }
                    break;
                case TMBA_NotificationKind.BuildCompleted:
                case TMBA_NotificationKind.BuildStarted:
                default:
                    break;
            }
        }

        private void SelectItem(IAssemblyTreeItemViewModel itemViewModel)
        {
            // For layers, the selection flag is set on the data object rather than on the view
            // model. Afterwards, every ancestor reached through FindItem is expanded so the
            // selected item can be seen.
            if (itemViewModel is LayerViewModel)
            {
                itemViewModel.DataObject.IsSelected = true;
            }
            else
            {
                itemViewModel.IsSelected = true;
            }
            IAssemblyTreeItemViewModel treeViewModel = FindItem(itemViewModel.ParentId);
            while (treeViewModel != null)
            {
                treeViewModel.IsExpanded = true;
                treeViewModel = FindItem(treeViewModel.ParentId);
            }
        }

        private void DeselectItem(IAssemblyTreeItemViewModel itemViewModel)
        {
            // Deselecting a layer clears both of its flags and the view model flags of its parent
            // and grandparent, found through ParentId. Any other item clears only its own flag.
            if(itemViewModel is LayerViewModel)
            {
                itemViewModel.IsSelected = false;
                itemViewModel.DataObject.IsSelected = false;
                IAssemblyTreeItemViewModel pcbViewModel = FindItem(itemViewModel.ParentId);
                if(pcbViewModel != null)
                {
                    pcbViewModel.IsSelected = false;
                    IAssemblyTreeItemViewModel assemblyViewModel = FindItem(pcbViewModel.ParentId);
                    if(assemblyViewModel != null)
                    {
                        assemblyViewModel.IsSelected = false;
                    }
                }
            }
            else
            {
                itemViewModel.IsSelected = false;
            }
        }
    }
}
